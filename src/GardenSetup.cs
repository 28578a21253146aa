/*
 * Sets up the garden scene when it loads. Awake binds the input player. Start then stops the party
 * ambience, paints the camera background and ambient colours white, sets the lighting time, writes
 * save data and marks the scene state as GARDEN. A coroutine dissolves the white cloud vignette
 * over about five seconds. Over the same time it raises the controller's walk speed from zero to
 * 4.5, so the player speeds up as the screen clears.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityStandardAssets.Characters.FirstPerson;

public class GardenSetup : MonoBehaviour {

    #region Variables
    public Camera cam;
    public LightingCycles lc;
    public FirstPersonController fpc;
    public GameObject cloudVignette;
    public DisplayMemories_FPC displayMemories;
    public SceneTransitions sceneTransitions;
    #endregion

    public void Awake() {
        // Runs in Awake so that InputReference.player is set before any Start or Update in this
        // scene reads input.
        InputReference.GetPlayerID();
    }

    // Use this for initialization
    void Start() {
        AudioManager.instance.StopEventInstance(AudioManager.instance.PartyAmbience, FMOD.Studio.STOP_MODE.IMMEDIATE, true);

        // Vector4 converts implicitly to Color, so these four assignments are all opaque white.
        cam.backgroundColor = new Vector4(1f, 1f, 1f, 1f);
        lc.ambientEquatorColour = new Vector4(1, 1, 1, 1);
        lc.ambientGroundColour = new Vector4(1, 1, 1, 1);
        lc.ambientSkyColour = new Vector4(1, 1, 1, 1);
        lc.convertAndSetTime(TimeDate.gardenHour, TimeDate.gardenMinute, TimeDate.dayFive_16, TimeDate.startMonth, TimeDate.startYear);
        lc.ChangeLighting();

        StartCoroutine(fadeOutWhiteScreen());

        SaveManager.Save_ClimaxHallway(fpc.transform.position, 3);
        SaveManager.Save_Garden(fpc.transform.position);
        SaveManager.Load_MainMenuOptions(displayMemories, fpc);

        sceneTransitions.SceneState = subSceneState.GARDEN;
        sceneTransitions.UpdateSceneState(sceneTransitions.SceneState);
    }

    public IEnumerator fadeOutWhiteScreen() {

        // The dissolve starts at 1 so the vignette is fully visible on the first frame, before the
        // loop begins lowering it.
        cloudVignette.GetComponent<Image>().material.SetFloat("_DissolveAmount", 1.0f);
        float i = 0.0f;
        while (i < 1.0f) {
            // At 0.2 per second, i reaches 1 after about five seconds. The last step can pass 1,
            // but Mathf.Lerp clamps, so the dissolve ends at 0 and the speed at 4.5.
            i += Time.deltaTime * 0.2f;
            cloudVignette.GetComponent<Image>().material.SetFloat("_DissolveAmount", Mathf.Lerp(1.0f, 0.0f, i));
            fpc.m_WalkSpeed = Mathf.Lerp(0.0f, 4.5f, i);
            yield return new WaitForEndOfFrame();
        }
    }
}
