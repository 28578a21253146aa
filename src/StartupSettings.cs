/*
 * Prepares the player and the world on scene start, choosing between a fresh game and a saved one.
 * Start wires the main camera into the AudioManager and the radio emitter. Unless
 * ignoreStartupSettings is set, it then either places the player at startPosition on the first
 * day's time or loads the save, and applies menu options, blur, walk speed and the controls hint.
 * Developer commentary, the cloud vignette and the menu are set in every case, and the scene state
 * is finally set to MAIN through SceneTransitions.
 */
using UnityEngine;
using UnityStandardAssets.Characters.FirstPerson;
using UnityStandardAssets.ImageEffects;
using System.Collections.Generic;
using Rewired;

public class StartupSettings : MonoBehaviour
{
    private static StartupSettings instance;

    [Header("Override")]
    public bool ignoreStartupSettings;

    [Header("Player")]
    public FirstPersonController fpc;
    public Vector3 startPosition = new Vector3(-62f, 5.5f, 36f);
    public Menu menu;

    [Header("Turn on Roof")]
    public List<GameObject> roof = new List<GameObject>();

    [Header("Blur at start")]
    public bool turnOff;
    public BlurOptimized blurScript;

    [Header("Main Menu Options")]
    public DisplayMemories_FPC displayMemories;
    public bool checkCollider;
    public LightingCycles lc;
    public ShowControlsHint showControls;
    public GameObject cloudVignette;
    public SceneTransitions sceneTransitions;

    [Header("Walk Speed")]
    public float startWalkSpeed = 2.25f;
    public float normalWalkSpeed = 4.5f;
    
    [Header("Global References")]
    public UIHints uiHints;
    public Subtitles subtitles;
    public VignetteAndChromaticAberration vignetteScript;

    public GameObject bathroomTrigger;
    public GameObject tapRunningTrigger;
    public GameObject developerCommentary;


    public void Awake()
    {
        // Called in Awake, which Unity runs before any Start method, so it comes before the Start
        // logic below.
        InputReference.GetPlayerID();
    }

    public void Start()
    {
        AudioManager.instance.MainCamera = GameObject.FindGameObjectWithTag("MainCamera");
        // The radio emitter is optional; when one is present, its listener position follows the
        // main camera.
        if (GameObject.FindGameObjectWithTag("TAGRadioAudioEmitter"))
            GameObject.FindGameObjectWithTag("TAGRadioAudioEmitter").GetComponent<OcclusionEmitter>().ListenerPos = GameObject.FindGameObjectWithTag("MainCamera").transform;
        Cursor.lockState = CursorLockMode.Confined;

        // With the override on, fpc, blur, walk speed and roof stay as set in the editor, and the
        // controls hint is not started.
        if (ignoreStartupSettings == false)
        {
            //Begin new game when no save exists.
            if (GlobalReferences.demo || !PlayerPrefs.HasKey("saveExists"))
            {
                // Demo builds always take this fresh-start path, even when a save exists.
                lc.convertAndSetTime(TimeDate.startHour, TimeDate.startMinute, TimeDate.dayOne_12, TimeDate.startMonth, TimeDate.startYear);
                lc.ChangeLighting();

                fpc = GameObject.FindGameObjectWithTag("Player").GetComponent<FirstPersonController>();
                // An enabled CharacterController can overwrite a directly set transform position,
                // so it is turned off around the placement.
                fpc.GetComponent<CharacterController>().enabled = false;
                fpc.transform.position = startPosition;

                // Fixed starting yaw of 250 degrees.
                fpc.gameObject.transform.localRotation = Quaternion.Euler(0.0f, 250.0f, 0.0f);

                // NewGameRefresh runs before LoadMemoryTriggers, and both run while the controller
                // is still disabled.
                SaveManager.NewGameRefresh(false);

                SaveManager.LoadMemoryTriggers();

                fpc.GetComponent<CharacterController>().enabled = true;
            }
            else if (PlayerPrefs.HasKey("saveExists"))
            {
                fpc = GameObject.FindGameObjectWithTag("Player").GetComponent<FirstPersonController>();
                fpc.GetComponent<CharacterController>().enabled = false;
                // SaveManager.Load is given the player transform while the controller is disabled.
                SaveManager.Load(fpc.gameObject.transform);
                fpc.GetComponent<CharacterController>().enabled = true;
            }

            checkCollider = true;

            // Relies on fpc as set by whichever branch ran above.
            SaveManager.Load_MainMenuOptions(displayMemories, fpc);

            //Returns blur to normal if "Go Straight To Game" selected.
            blurScript = fpc.GetComponentInChildren<BlurOptimized>();
            // A loaded save counts the same as turnOff: no blur, full walk speed, and hints that
            // look input can dismiss. Only a fresh game (a demo build always starts one) without
            // turnOff gets blur, startWalkSpeed (2.25 against 4.5 by default) and firstTime true.
            if (turnOff || (!GlobalReferences.demo && PlayerPrefs.HasKey("saveExists")))
            {
                blurScript.enabled = false;

                fpc.m_WalkSpeed = normalWalkSpeed;
                fpc.maxWalkSpeed = normalWalkSpeed;

                showControls.StartCoroutine(showControls.showControls(false));
            }
            else
            {
                blurScript.enabled = true;

                fpc.m_WalkSpeed = startWalkSpeed;
                fpc.maxWalkSpeed = startWalkSpeed;

                showControls.StartCoroutine(showControls.showControls(true));
            }
            //Switches on the roof to the house.
            foreach (GameObject r in roof)
            {
                // Roof pieces are switched on for both new and loaded games.
                r.gameObject.SetActive(true);
            }
        }

        //Sets cloud shader.
        if (cloudVignette)
        {
            // Sets the vignette material's _DissolveAmount to 0 on every start, override or not.
            cloudVignette.GetComponent<UnityEngine.UI.Image>().material.SetFloat("_DissolveAmount", 0);
        }

        //Set developer commentary on/off.
        if (SaveManager.Load_Commentary())
        {
            // The commentary object and the global flag are kept in step.
            developerCommentary.SetActive(true);
            GlobalReferences.developerCommentaryEnabled = true;
        }
        else
        {
            developerCommentary.SetActive(false);
            GlobalReferences.developerCommentaryEnabled = false;
        }
        menu.ResumeButton(true);

        //Let SceneTransitions know what scene we are in.
        sceneTransitions.SceneState = subSceneState.MAIN;
        // Going through UpdateSceneState runs the MAIN case, which plays room noise if no handle
        // exists yet and fades out any stargazing or rain snapshot.
        sceneTransitions.UpdateSceneState(sceneTransitions.SceneState);
    }

}
