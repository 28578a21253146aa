/*
 * Switches between the house and its stargazing, hallway and rain sub-scenes by turning
 * inspector-assigned GameObject lists on and off, and keeps FMOD ambience in step with the current
 * sub-scene. Callers set the state through UpdateSceneState. For the three stargazing states it
 * also hides the house and shows that sub-scene's objects before playing the stargazing snapshot,
 * and the matching endSG methods restore the house afterwards. The AudioManager singleton holds
 * the shared event and snapshot handles. Each case creates a handle only when none exists, so
 * repeated calls reuse the same instance. startHallwayScene stands apart: it moves the player,
 * sets the clock and lighting, starts rain, saves and starts the radio.
 */
using UnityEngine;
using UnityStandardAssets.Characters.FirstPerson;
using System.Collections.Generic;

public class SceneTransitions : MonoBehaviour
{
    /// <summary>
    /// Current sub-scene, starting as MAIN; UpdateSceneState writes it before acting on it.
    /// </summary>
    public subSceneState SceneState = subSceneState.MAIN;

    /// <summary>
    /// These objects are hidden whenever a stargazing sub-scene starts, and shown again by every
    /// endSG method and by startHallwayScene.
    /// </summary>
    [Header("Main Scene")]
    public List<GameObject> mainSceneObjects = new List<GameObject>();
    /// <summary>
    /// Extra house objects hidden by startStarGazing1Scene and switched back on by endSG1.
    /// </summary>
    public List<GameObject> mainSceneS1ExtraObjects = new List<GameObject>();
    /// <summary>
    /// Extra house objects hidden when the second or third stargazing scene starts, and switched
    /// back on by endSG2 and endSG3Normal.
    /// </summary>
    public List<GameObject> mainSceneStargazing2_3ExtraObjects = new List<GameObject>();
    /// <summary>
    /// Player controller that startHallwayScene moves and re-aims.
    /// </summary>
    public FirstPersonController fpc;
    /// <summary>
    /// Sets the clock and lighting for the hallway.
    /// </summary>
    public LightingCycles lc;

    /// <summary>
    /// Root object that is deactivated when the hallway starts, after the list toggles.
    /// </summary>
    public GameObject mainScene;

    [Header("Radio & Flashback")]
    public GameObject radio;
    public GameObject radioTrigger;
    public GameObject postFlashbackObject;
    private float i, j;
    private bool running;

    [Header("Stargazing1")]
    public List<GameObject> starSceneStarMap = new List<GameObject>();
    private AnimationCurve animCurve = AnimationCurve.EaseInOut(0, 0, 1, 1);

    public List<GameObject> starScene2Objects = new List<GameObject>();
    [Header("Stargazing2")]
    public StarGazing2_Telescope telescopeScript;
    /// <summary>
    /// Radio emitter started in the hallway; its event instance is also assigned to
    /// AudioManager.instance.Radio.
    /// </summary>
    public OcclusionEmitter radioAudio;

    [HideInInspector]
    public bool dylanThemeTriggerDone;

    /// <summary>
    /// endSG2 calls EndSceneTelescope(true) on this after restoring the house.
    /// </summary>
    public EndStarGazingScene endStarGazingScene;

    [Header("Stargazing3")]
    public List<GameObject> starScene3Objects = new List<GameObject>();

    [Header("Hallway")]
    public List<GameObject> hallwayObjects = new List<GameObject>();
    /// <summary>
    /// World position the player is placed at when the hallway starts; defaults to the origin.
    /// </summary>
    public Vector3 hallwayStartPosition = new Vector3(0, 0, 0);
    /// <summary>
    /// Each entry has StartRain called on it when the hallway starts.
    /// </summary>
    public List<MemoryRain> rainObjects = new List<MemoryRain>();

    /// <summary>
    /// Shows the radio trigger, then starts its MemoryTrigger interaction at once by calling
    /// EnterInteraction(true).
    /// </summary>
    public void SeventiesFlashbackPre()
    {
        radioTrigger.SetActive(true);
        radioTrigger.GetComponent<MemoryTrigger>().EnterInteraction(true);
    }

    /// <summary>
    /// Shows the radio with canInteractWith set to false on the first FlashbackController found in
    /// it or its children.
    /// </summary>
    public void SeventiesFlashbackPost()
    {
        radio.SetActive(true);
        radio.GetComponentInChildren<FlashbackController>().canInteractWith = false;
    }

    public void EnableDinnerInterlude()
    {
        postFlashbackObject.SetActive(true);
    }

    /// <summary>
    /// Records the new state, then adjusts FMOD for it; the three stargazing cases also swap the
    /// visible objects. Handles are tested with hasHandle so that an existing instance is reused
    /// instead of being created a second time.
    /// </summary>
    public void UpdateSceneState(subSceneState state)
    {
        SceneState = state;
        switch (SceneState)
        {
            // LOADING and CREDITS only create the instance and store it in MenuMusic; nothing here
            // starts it.
            case subSceneState.LOADING:
                AudioManager.instance.MenuMusic = AudioManager.instance.CreateEventInstance(AudioManager.Events.MenuMusic);
                break;
            // Back in the house, room noise is created and played only when no handle exists yet,
            // so an instance already held is left as it is.
            case subSceneState.MAIN:
                if (!AudioManager.instance.RoomNoise.hasHandle())
                {
                    AudioManager.instance.RoomNoise = AudioManager.instance.CreateEventInstance(AudioManager.Events.RoomNoise);
                    AudioManager.instance.PlayEvent(AudioManager.instance.RoomNoise);
                }
                // Any stargazing or rain snapshot that is still playing is faded out with
                // ALLOWFADEOUT, not cut.
                if (AudioManager.instance.StarGazingSnapshot.hasHandle() && AudioManager.instance.IsEventPlaying(AudioManager.instance.StarGazingSnapshot))
                    AudioManager.instance.StopEventInstance(AudioManager.instance.StarGazingSnapshot, FMOD.Studio.STOP_MODE.ALLOWFADEOUT, false);
                if (AudioManager.instance.RainSceneSnapshot.hasHandle() && AudioManager.instance.IsEventPlaying(AudioManager.instance.RainSceneSnapshot))
                    AudioManager.instance.StopEventInstance(AudioManager.instance.RainSceneSnapshot, FMOD.Studio.STOP_MODE.ALLOWFADEOUT, false);
                break;
            // Each stargazing state swaps the objects first, gets the snapshot only once, and
            // plays it on every entry.
            case subSceneState.STARGAZING1:
                startStarGazing1Scene();
                if (!AudioManager.instance.StarGazingSnapshot.hasHandle())
                    AudioManager.instance.StarGazingSnapshot = AudioManager.instance.GetSnapshotInstance(AudioManager.Snapshots.Stargazing);
                AudioManager.instance.PlayEvent(AudioManager.instance.StarGazingSnapshot);
                break;
            case subSceneState.STARGAZING2:
                startStarGazing2Scene();
                if (!AudioManager.instance.StarGazingSnapshot.hasHandle())
                    AudioManager.instance.StarGazingSnapshot = AudioManager.instance.GetSnapshotInstance(AudioManager.Snapshots.Stargazing);
                AudioManager.instance.PlayEvent(AudioManager.instance.StarGazingSnapshot);
                break;
            case subSceneState.STARGAZING3:
                startStarGazing3();
                if (!AudioManager.instance.StarGazingSnapshot.hasHandle())
                    AudioManager.instance.StarGazingSnapshot = AudioManager.instance.GetSnapshotInstance(AudioManager.Snapshots.Stargazing);
                AudioManager.instance.PlayEvent(AudioManager.instance.StarGazingSnapshot);
                break;
            // Unlike MAIN, the hallway plays room noise even when the handle already exists.
            case subSceneState.HALLWAY:
                if (!AudioManager.instance.RoomNoise.hasHandle())
                {
                    AudioManager.instance.RoomNoise = AudioManager.instance.CreateEventInstance(AudioManager.Events.RoomNoise);
                }
                AudioManager.instance.PlayEvent(AudioManager.instance.RoomNoise);
                break;
            // Room noise fades out; the trailing true is passed through to StopEventInstance.
            case subSceneState.GARDEN:
                AudioManager.instance.StopEventInstance(AudioManager.instance.RoomNoise, FMOD.Studio.STOP_MODE.ALLOWFADEOUT, true);
                break;
            case subSceneState.CREDITS:
                AudioManager.instance.MenuMusic = AudioManager.instance.CreateEventInstance(AudioManager.Events.CreditsMusic);
                break;
            // The rain snapshot is created once and played on every entry; the MAIN case is where
            // it gets stopped.
            case subSceneState.RAINSCENE:
                if (!AudioManager.instance.RainSceneSnapshot.hasHandle())
                {
                    AudioManager.instance.RainSceneSnapshot = AudioManager.instance.GetSnapshotInstance(AudioManager.Snapshots.RainScene);
                }
                AudioManager.instance.PlayEvent(AudioManager.instance.RainSceneSnapshot);
               break;
        }
    }

    /// <summary>
    /// Hides the house and its first-scene extras and shows the star map, the reverse of endSG1. An
    /// empty list simply skips its loop.
    /// </summary>
    public void startStarGazing1Scene()
    {
        for (int i = 0; i < mainSceneS1ExtraObjects.Count; i++)
        {
            mainSceneS1ExtraObjects[i].SetActive(false);
        }

        for (int i = 0; i < mainSceneObjects.Count; i++)
        {
            mainSceneObjects[i].SetActive(false);
        }

        for (int i = 0; i < starSceneStarMap.Count; i++)
        {
            starSceneStarMap[i].SetActive(true);
        }
    }

    /// <summary>
    /// Same pattern as the first scene, using the Stargazing2_3 extras and starScene2Objects;
    /// endSG2 hides those objects again.
    /// </summary>
    public void startStarGazing2Scene()
    {
        for (int i = 0; i < mainSceneStargazing2_3ExtraObjects.Count; i++)
        {
            mainSceneStargazing2_3ExtraObjects[i].SetActive(false);
        }

        for (int i = 0; i < mainSceneObjects.Count; i++)
        {
            mainSceneObjects[i].SetActive(false);
        }

        for (int i = 0; i < starScene2Objects.Count; i++)
        {
            starScene2Objects[i].SetActive(true);
        }
    }

    /// <summary>
    /// Third-scene variant that shares the Stargazing2_3 extras with the second scene; endSG3Normal
    /// and startHallwayScene both hide starScene3Objects again.
    /// </summary>
    public void startStarGazing3()
    {
        for (int i = 0; i < mainSceneStargazing2_3ExtraObjects.Count; i++)
        {
            mainSceneStargazing2_3ExtraObjects[i].SetActive(false);
        }

        for (int i = 0; i < mainSceneObjects.Count; i++)
        {
            mainSceneObjects[i].SetActive(false);
        }

        for (int i = 0; i < starScene3Objects.Count; i++)
        {
            starScene3Objects[i].SetActive(true);
        }
    }

    /// <summary>
    /// Changes only objects: SceneState and the stargazing snapshot stay as they are until
    /// UpdateSceneState is called.
    /// </summary>
    public void endSG1()
    {
        for (int i = 0; i < mainSceneObjects.Count; i++)
        {
            mainSceneObjects[i].SetActive(true);
        }

        for (int i = 0; i < mainSceneS1ExtraObjects.Count; i++)
        {
            mainSceneS1ExtraObjects[i].SetActive(true);
        }

        for (int i = 0; i < starSceneStarMap.Count; i++)
        {
            starSceneStarMap[i].SetActive(false);
        }
    }

    /// <summary>
    /// Restores the house, hides the second scene's objects, then calls
    /// EndStarGazingScene.EndSceneTelescope(true).
    /// </summary>
    public void endSG2()
    {
        for (int i = 0; i < mainSceneObjects.Count; i++)
        {
            mainSceneObjects[i].SetActive(true);
        }

        for (int i = 0; i < mainSceneStargazing2_3ExtraObjects.Count; i++)
        {
            mainSceneStargazing2_3ExtraObjects[i].SetActive(true);
        }

        for (int i = 0; i < starScene2Objects.Count; i++)
        {
            starScene2Objects[i].SetActive(false);
        }

        endStarGazingScene.EndSceneTelescope(true);
    }

    public void endSG3Normal()
    {
        for (int i = 0; i < mainSceneObjects.Count; i++)
        {
            mainSceneObjects[i].SetActive(true);
        }

        for (int i = 0; i < mainSceneStargazing2_3ExtraObjects.Count; i++)
        {
            mainSceneStargazing2_3ExtraObjects[i].SetActive(true);
        }

        for (int i = 0; i < starScene3Objects.Count; i++)
        {
            starScene3Objects[i].SetActive(false);
        }
    }

    /// <summary>
    /// Runs in a fixed order: toggle objects, set hallway time on dayFive_16 and apply lighting,
    /// move the player, start rain, save, then start the radio.
    /// </summary>
    public void startHallwayScene()
    {
        for (int i = 0; i < hallwayObjects.Count; i++)
        {
            hallwayObjects[i].SetActive(true);
        }

        for (int i = 0; i < mainSceneObjects.Count; i++)
        {
            mainSceneObjects[i].SetActive(true);
        }

        for (int i = 0; i < starScene3Objects.Count; i++)
        {
            starScene3Objects[i].SetActive(false);
        }

        mainScene.SetActive(false);

        // The time is set first and ChangeLighting applied after it, so the lighting uses hallway
        // time.
        lc.convertAndSetTime(TimeDate.hallwayHour, TimeDate.hallwayMinute, TimeDate.dayFive_16, TimeDate.startMonth, TimeDate.startYear);
        lc.ChangeLighting();

        // The transform is written directly, then MouseLook is re-initialised from the player
        // transform and its child camera.
        fpc.transform.position = hallwayStartPosition;
        fpc.m_MouseLook.Init(fpc.transform, fpc.GetComponentInChildren<Camera>().transform);

        foreach (MemoryRain r in rainObjects)
        {
            r.StartRain();
        }

        // The save takes the position just assigned, so it has to come after the move.
        SaveManager.Save_ClimaxHallway(fpc.transform.position, 1);

        // Starts the emitter, assigns its instance to AudioManager.instance.Radio, then sets the
        // RadioFreq parameter to 97.4.
        radioAudio.Play();
        AudioManager.instance.Radio = radioAudio.EventInstance;
        radioAudio.SetParameter("RadioFreq", 97.4f);
    }
}
