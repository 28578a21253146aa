/*
 * Ends three first-person set pieces (star map, telescope, teacup) and returns the player to the
 * house. The end methods save progress, move and re-aim the player, change the clock and props,
 * and start coroutines on this component that ease the view back. focusScreen fades a blur out,
 * fadeOutUI fades the telescope sprite and may then show a memory, and FadeOutCloudVignette
 * dissolves a material overlay. fadeOutUI holds pauseMenu.paused and focusPaused true while it
 * runs and clears them when done, while EndStarMapScene clears them straight away.
 */
using System.Collections;
using System.Collections.Generic;
using FMODUnity;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityStandardAssets.Characters.FirstPerson;
using UnityStandardAssets.ImageEffects;

public class EndStarGazingScene : MonoBehaviour
{
    public FirstPersonController fpc;
    public PauseMenu pauseMenu;
    public SpriteRenderer telescopeScreen;
    public DisplayMemories_FPC displayMemories;

    public GameObject chessboard;
    public GameObject primrose;
    public GameObject radioTrigger;
    public GameObject tapRunnningTrigger;
    public MeshRenderer telescopeFPC;
    public MeshRenderer teacupFPC;
    public UnityEngine.UI.Image cursor;
    public BlurOptimized blurScript;
    public GameObject whatWasIDoingTrigger;

    public Vector3 wakeUpPositionStarMap = new Vector3(-74, 5.5f, 33);
    public Vector3 wakeUpPositionTelescope = new Vector3(-74, 5.5f, 33);
    public Vector3 wakeUpPositionTeacup = new Vector3(-74, 5.5f, 33);

    public List<int> audioSubIndex = new List<int>();
    public List<int> audioSubWaitForSeconds = new List<int>();
    public AudioSubManager audioSubtitle;

    //for telescope scene
    public GameObject[] fadeMaterials;
    public string telescopeTag;
    public GameObject telescopeObject;
    public DoorAnimated doorStudy, doorMBedroom, doorSBedroom, doorBathroom, doorKitchen;

    public LightingCycles lc;
    public Blink blink;

    public Material cloudVignette;

    public StarGazing1_StarMap starMap;
    public StarGazing2_Telescope telescopeScript;
    public SceneTransitions sceneTransitions;

    /// <summary>
    /// firstTime gates the save, teleport and clock change; the tap trigger, star map lock and
    /// subtitle restore run on every call.
    /// </summary>
    public void EndStarMapScene(bool firstTime)
    {
        if (firstTime)
        {
            // Saves the player's position before it is overwritten with the wake-up point below.
            SaveManager.Save_StarmapScene(fpc.transform.position, 2);
            SaveManager.Save_FTGObject(FTGObjects.StarmapFTG);
            fpc.GetComponentInChildren<Camera>().GetComponent<Camera>().fieldOfView = 65;
            fpc.transform.position = wakeUpPositionStarMap;
            fpc.GetComponentInChildren<Camera>().gameObject.transform.localRotation = new Quaternion(0, 0, 0, 0);
            // Re-initialises mouse look from the new body and camera rotations so looking carries
            // on from the reset pose.
            fpc.m_MouseLook.Init(fpc.transform, fpc.GetComponentInChildren<Camera>().transform);

            whatWasIDoingTrigger.SetActive(true);
            AudioManager.instance.StarGazingAmbience.stop(FMOD.Studio.STOP_MODE.ALLOWFADEOUT);
            pauseMenu.paused = false;
            pauseMenu.focusPaused = false;
            StartCoroutine(FadeOutCloudVignette());
            StartCoroutine(focusScreen());
            starMap.EndInteraction();
            // Moves the clock to the next day while keeping the hour and minute: day one goes to
            // day two, and any other day goes to day three.
            if (TimeDate.currentDay == TimeDate.dayOne_12)
                lc.convertAndSetTime(TimeDate.currentHour, TimeDate.currentMinute, TimeDate.dayTwo_13, TimeDate.startMonth, TimeDate.startYear);
            else
                lc.convertAndSetTime(TimeDate.currentHour, TimeDate.currentMinute, TimeDate.dayThree_14, TimeDate.startMonth, TimeDate.startYear);
        }

        // The tap trigger is enabled only once the bathroomLoop key exists and the
        // TapRunningTrigger key does not.
        if(PlayerPrefs.HasKey("bathroomLoop") && !PlayerPrefs.HasKey("TapRunningTrigger"))
            tapRunnningTrigger.SetActive(true);

        if (starMap)
            starMap.canInteractWith = false;


        // If the top subtitle box was showing, it is shown again and the subtitle list restarts in
        // box 0.
        if (audioSubtitle && audioSubtitle.subtitleBox0Showing)
        {
            audioSubtitle.subBoxTop.SetActive(true);
            audioSubtitle.showAudioSub(0, audioSubIndex, audioSubWaitForSeconds, true, "dylanTheme");
        }
    }

    /// <summary>
    /// Unlike the star map, the telescope end resets the house on every call: four doors are forced
    /// shut, the kitchen door is told to open, and the clock jumps to the post-telescope time on
    /// day four.
    /// </summary>
    public void EndSceneTelescope(bool firstTime)
    {
        if (firstTime)
        {
            SaveManager.Save_TelescopeScene(fpc.transform.position, 2);
            SaveManager.Save_FTGObject(FTGObjects.TelescopeFTG);
            StartCoroutine(focusScreen());

            fpc.transform.position = wakeUpPositionTelescope;
            fpc.GetComponentInChildren<Camera>().gameObject.transform.localRotation = new Quaternion(0, 0, 0, 0);
            fpc.m_MouseLook.Init(fpc.transform, fpc.GetComponentInChildren<Camera>().transform);

            // After the sprite fades, fadeOutUI displays memory 54; EndSceneTeacup passes 0, which
            // skips the memory.
            StartCoroutine(fadeOutUI(telescopeScreen, 54));
        }

        doorStudy.isOpen = false;
        doorStudy.closeMe = true;
        doorStudy.openMe = false;
        doorMBedroom.isOpen = false;
        doorMBedroom.closeMe = true;
        doorMBedroom.openMe = false;
        doorSBedroom.isOpen = false;
        doorSBedroom.closeMe = true;
        doorSBedroom.openMe = false;
        doorBathroom.isOpen = false;
        doorBathroom.closeMe = true;
        doorBathroom.openMe = false;
        doorKitchen.openMe = true;

        lc.convertAndSetTime(TimeDate.postTelescopeHour, TimeDate.postTelescopeMinute, TimeDate.dayFour_15, TimeDate.startMonth, TimeDate.startYear);
        lc.ChangeLighting();

        chessboard.SetActive(true);
        primrose.SetActive(true);
        telescopeFPC.enabled = false;
        teacupFPC.enabled = false;
        cursor.enabled = true;
        if (telescopeScript)
            telescopeScript.canInteractWith = false;

        // Every object carrying telescopeTag is collected; those with a FadeToGrey start fading at
        // their own rate, and the others are ignored.
        fadeMaterials = GameObject.FindGameObjectsWithTag(telescopeTag);
        foreach (GameObject go in fadeMaterials)
        {

            if (go.GetComponent<FadeToGrey>())
            {
                go.GetComponent<FadeToGrey>().StartFade(go.GetComponent<FadeToGrey>().rate);
            }
        }

        telescopeObject.SetActive(true);
        telescopeObject.GetComponent<MeshRenderer>().enabled = true;

        // The radio trigger is offered only while the 70sFlashback key has not been saved.
        if (!PlayerPrefs.HasKey("70sFlashback"))
            radioTrigger.SetActive(true);

        if (audioSubtitle && audioSubtitle.subtitleBox0Showing)
            audioSubtitle.subBoxTop.SetActive(true);

    }

    /// <summary>
    /// Re-shows whichever subtitle box was showing, with the top box taking priority, then saves
    /// and starts the hallway scene without waiting for the fade coroutines.
    /// </summary>
    public void EndSceneTeacup()
    {
        StartCoroutine(focusScreen());
        cursor.enabled = true;
        teacupFPC.enabled = false;
        telescopeFPC.enabled = false;
        if (audioSubtitle)
        {
            if (audioSubtitle.subtitleBox0Showing)
                audioSubtitle.subBoxTop.SetActive(true);
            else if (audioSubtitle.subtitleBox1Showing)
                audioSubtitle.subBoxBottom.SetActive(true);
        }
        StartCoroutine(fadeOutUI(telescopeScreen, 0));
        SaveManager.Save_TeacupScene(2);

        sceneTransitions.startHallwayScene();
    }

    /// <summary>
    /// Pauses the game while the sprite's alpha goes from 1 to 0; i grows by a quarter per second,
    /// so the fade takes about 4 seconds whatever the frame rate.
    /// </summary>
    public IEnumerator fadeOutUI(SpriteRenderer sprite, int memory)
    {
        pauseMenu.paused = true;
        pauseMenu.focusPaused = true;
        float i = 0;
        sprite.gameObject.SetActive(true);

        while(i < 1)
        {
            i += Time.deltaTime * 0.25f;

            Color c = new Color(1, 1, 1, 1);
            c.a = Mathf.Lerp(1, 0, i);
            sprite.color = c;

            yield return new WaitForEndOfFrame();
        }

        sprite.gameObject.SetActive(false);

        // A memory of 0 means no memory is shown.
        if (memory != 0)
        {
            displayMemories.memoryDisplay(memory, true, 0.2f);
        }

        AudioManager.instance.StarGazingAmbience.stop(FMOD.Studio.STOP_MODE.ALLOWFADEOUT);

        pauseMenu.paused = false;
        pauseMenu.focusPaused = false;
    }

    /// <summary>
    /// Eases the blur from size 5 and 4 iterations down to none over about 6.7 seconds, then
    /// disables it; iterations step down by flooring, so at i = 0.3 the lerp gives 2.8 and 2
    /// iterations are used.
    /// </summary>
    public IEnumerator focusScreen()  //this makes the screen go to the player's vision like the 'focus' ravi in mgs2 says
    {
        blurScript.enabled = true;
        float startBlur = 5;
        float startBlurIt = 4;
        float i = 0;

        while (i < 1)
        {
            i += Time.deltaTime * 0.15f;
            blurScript.blurSize = Mathf.Lerp(startBlur, 0, i);
            blurScript.blurIterations = Mathf.FloorToInt(Mathf.Lerp(startBlurIt, 0, i));

            yield return new WaitForEndOfFrame();
        }

        blurScript.enabled = false;
    }

    /// <summary>
    /// Dissolves the cloud vignette material from 1 to 0 over about 2.5 seconds and only then shows
    /// the cursor again.
    /// </summary>
    public IEnumerator FadeOutCloudVignette()
    {
        float i = 0;

        while (i < 1)
        {
            i += Time.deltaTime * 0.4f;
            cloudVignette.SetFloat("_DissolveAmount", Mathf.Lerp(1, 0, i));

            yield return new WaitForEndOfFrame();
        }

        cloudVignette.SetFloat("_DissolveAmount", 0);
        cursor.enabled = true;
    }
}
