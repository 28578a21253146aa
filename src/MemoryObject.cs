using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using UnityStandardAssets.ImageEffects;
using UnityStandardAssets.Characters.FirstPerson;
using Object = UnityEngine.Object;

public class MemoryObject : InteractableObject
{
    public StartupSettings startupSettings;

    [Header("General: Memory Object")]
    public GameObject objectMain;                                       // The object the kid will click on to interact.
    public GameObject objectCamera;                                     // The nested object used for viewing the collectable.
    public int memoryIndex;                                             // Index number to align the object with the correct memory in DisplayMemories_FPC.
    public bool hasSubtitle;                                                  // Does the collectable subtitle show?
    public int subtitleIndex;                                           // Which subtitle to show for this collectable?
    private bool subtitlesShowing;                                      // Are the subtitles currently showing?
    [Tooltip("Used for objects such as letters that have content hidden from view in main game")]
    public bool highlightFade;                                          // For objects such as the letters on mum's office board that have hidden content
    public bool canReturnToMainGame = true;
    public bool canRotate = true;
    public bool hideMainObject = true;
    [Tooltip("For objects that have a colour spread, slows down speed on interact")]
    public bool changeSpeedOnFade = true;                               // Defined how the camera will interact with the fade speed.
    public UIHints uiHints;
    private Subtitles subtitles;

    [Header("Optional: Extras")]
    [Tooltip("Turn this light on")]
    public Lightswitch_Cord lightSwitch;
    public AudioSubManager audioSubtitle;
    public List<int> audioSubIndex = new List<int>();
    public List<int> audioSubWaitForSeconds = new List<int>();
    public int subBox = 1;

    [Header("Audio")]
    public FMODUnity.StudioEventEmitter PickupSound;                    // Sound for picking up the object.
    public FMODUnity.StudioEventEmitter PutDownSound;                   // Sound for putting down the object-- also defaults for rotating objects.
    public AudioManager.Snapshots InteractionSnapshot;                  // Trigger this FMOD Snapshot
    public bool IsAudioTrigger;
    public GameObject triggerTarget;

    [Header("")]
    public GameObject setThisActive;                                    // For photo camera -- teacup
    public DoorAnimated openDoor;                                       // Linked to the AV phone in Mark's room -- advances game to Part 3.
    protected DisplayMemories_FPC displayMemories;                      // Used to display the actual memories on screens.
    protected VignetteAndChromaticAberration vignetteScript;            // Used to manipulate the blur/intensity of the image when kid is interacting with collectables.
    protected Renderer rendMain;                                        // The renderer attached to the gameObject to show the main object.
    protected Renderer rendCamera;                                      // The renderer attached to the gameObject to show the camera object.
    public bool interacted;                                                   // Has the kid interacted with this object before?
    public bool complete;                                               // Has the kid interacted with, and completed the object?
    public Image cursor;                                                // Hide the cursor during interaction. Used with photos.
    public MemoryRain memoryRain;                                       // Slows memory rain down while kid is interacting with the object.

    // Teacup Specific
    protected bool teacupRotatingStarted;                               // Has the rotation started?
    protected bool rotatedToFront;                                      // Rotation has been restarted -- facing screen.
    private bool finalRotationReached;
    public SceneTransitions sceneTransitions;

    [Header("Lunch Note")]
    public DoorCupboard fridgeDoor;                                     // Open this door after note read

    [HideInInspector]
    public PauseMenu pauseMenu;                                         // Reference to the pause menu
    public FirstPersonController fpc;
    [HideInInspector]
    public GameObject[] fadeMaterials;                                  // Find all fadeable objects in the scene associated with this object
    [HideInInspector]
    public string tagName;                                              // Tag name of the object used for colour line swap
    public bool canClickAgain = true;                                   // Prevent being able to click on an object again until fade is complete

    // Save manager
    [Header("Save Manager")]
    public bool saveFTG;                                                // Save this FTG object
    public FTGObjects FTGobject;                                        // Assign an enum value if the object is to be saved as Found-to-grey
    public MenuPhotos menuPhotos;                                       // If this object exists in the photos menu
    public bool saveMenuPhoto;                                          // If it's a FTG photo and has found
    public int photoID;

    public float cameraLerpRate = 0.1f;                                 // Lerp camera position when interacting.

    public void Start()
    {
        if (GameObject.FindGameObjectWithTag("Player"))
        {
            fpc = GameObject.FindGameObjectWithTag("Player").GetComponent<FirstPersonController>();
        }
        pauseMenu = fpc.pauseMenu;

        tagName = tag;
        startupSettings = FindObjectOfType<StartupSettings>();
        displayMemories = startupSettings.displayMemories;
        vignetteScript = startupSettings.vignetteScript;
        uiHints = startupSettings.uiHints;
        subtitles = startupSettings.subtitles;

        if (objectMain != null)
        {
            rendMain = objectMain.GetComponent<Renderer>();
        }
        if (objectCamera != null)
        {
            rendCamera = objectCamera.GetComponentInChildren<Renderer>();
        }

        if (objectMain && objectMain.gameObject.CompareTag("Teacup"))
        {
            gameObject.GetComponent<Renderer>().material.SetFloat("_Cutoff", 0);
        }

        if (objectMain != null && highlightFade)
        {
            objectMain.GetComponent<Renderer>().sharedMaterial.SetTexture("_MainTex", objectMain.GetComponent<FadeToGrey>().greyTexture);
            objectMain.GetComponent<Renderer>().sharedMaterial.SetTexture("_SecondTex", objectMain.GetComponent<FadeToGrey>().highlightTeture);
        }

        CheckForFadeOnStart();
    }

    public void CheckForFadeOnStart()
    {
        // FTG check and found picture settings, start objects faded on Awake so player can see them from the beginning
        if (saveFTG && PlayerPrefs.HasKey(FTGobject.ToString()))
        {
            fadeMaterials = GameObject.FindGameObjectsWithTag(gameObject.tag);
            foreach (GameObject fM in fadeMaterials)
            {
                if (fM.GetComponent<FadeToGrey>())
                {
                    fM.GetComponent<FadeToGrey>().StartFade(fM.GetComponent<FadeToGrey>().rate);
                }
            }

            if (objectMain != null && highlightFade)
            {
                objectMain.GetComponent<Renderer>().sharedMaterial.SetTexture("_MainTex", objectMain.GetComponent<FadeToGrey>().highlightTeture);
                objectMain.GetComponent<Renderer>().sharedMaterial.SetTexture("_SecondTex", objectMain.GetComponent<FadeToGrey>().colourTexture);
            }

            if (objectCamera != null && highlightFade)
            {
                objectCamera.GetComponentInChildren<Renderer>().sharedMaterial.SetTexture("_MainTex", objectMain.GetComponent<FadeToGrey>().highlightTeture);
                objectCamera.GetComponentInChildren<Renderer>().sharedMaterial.SetTexture("_SecondTex", objectMain.GetComponent<FadeToGrey>().colourTexture);
            }
        }
        
    }

    public void Update()
    {        
        try
        {
            if (pauseMenu.paused && rendCamera != null && rendCamera.enabled == true)
            {
                ScreenControl(rendCamera);
            }

            if (teacupRotatingStarted == true)
            {
                if (objectCamera.transform.localEulerAngles.z > 45f)
                {
                    if (objectCamera.transform.localEulerAngles.z < 55f)
                    {
                        rotatedToFront = true;
                        if (uiHints)
                        {
                            uiHints.FadeOutHints(canReturnToMainGame, hasSubtitle, canRotate, false, false, false);
                        }
                        StartCoroutine(lerpTeacupToCentre(objectCamera.transform.localEulerAngles));
                    }
                }
            }
        }
        catch (System.NullReferenceException) {}
    }

    public void ScreenControl(Renderer rendCamera)
    {
        if (canRotate)
        {
            // Check for XBox Controller, speed up movement if so using Rewired.
            if (InputReference.GetActiveController() == Rewired.ControllerType.Joystick)
            {
                objectCamera.transform.Rotate(0, 0, (InputReference.GetHorizontalLookInput() * -7));
            }
            else objectCamera.transform.Rotate(0, 0, (InputReference.GetHorizontalLookInput() * -2f));
        }

        if (canClickAgain && InputReference.HasPressedInteract())
        {
            StartCoroutine(DeFocus());
            EndInteraction();
        }

        if (hasSubtitle && InputReference.HasPressedShowSubtitles())
        {
            if (!subtitlesShowing)
            {
                subtitlesShowing = true;
                subtitles.TurnOnSubtitle(subtitleIndex);
            }
            else
            {
                subtitlesShowing = false;
                subtitles.TurnOffSubtitle();
            }
        }
    }

    public override void Interact()
    {
        // If pick up/put down sound has been assigned, play it.
        if (PickupSound)
        {
            PickupSound.Play();
        }

        if (rendCamera.enabled == true && canClickAgain == true && objectMain.gameObject.tag != "Teacup" && objectMain.gameObject.tag != "Telescope")
        {
            EndInteraction();
        }
        else if (canClickAgain == true)
        {
            objectMain.GetComponent<Collider>().enabled = false;
            pauseMenu.canPause = false;

            // Prevent being able to click on it again until the fade has finished.
            StartCoroutine(clickAgain());
            pauseMenu.paused = true;
            pauseMenu.focusPaused = true;
            StartCoroutine(Focus());
            
            if (uiHints)
            {
                uiHints.FadeInHints(canReturnToMainGame, hasSubtitle, canRotate, false, false);
            }

            // If display isRunning but isn't the memory run that has been just clicked on, forceQuit
            // the displayMemories_FPC bool canRun. Prevents the photos fading if you click on one photo
            // while another memory is running.
            if (displayMemories.isRunning && displayMemories.currentMemoryIndex != memoryIndex && memoryIndex != 0)
            {
                displayMemories.forceQuit = true;
            }

            if (audioSubtitle)
            {
                if (audioSubtitle.subtitleBox0Showing)
                {
                    audioSubtitle.subBoxTop.SetActive(false);
                }
                else if (audioSubtitle.subtitleBox1Showing)
                {
                    audioSubtitle.subBoxBottom.SetActive(false);
                }
            }

            if (rendCamera != null)
            {
                rendCamera.enabled = true;
            }
            if (rendMain != null && hideMainObject)
            {
                rendMain.enabled = false;
            }

            if (cursor)
            {
                cursor.enabled = false;
            }

            // Defaults to Kitchen Clock pitching down, could be used for other Snapshots.
            if (interacted == false)
            {
                // Play FMOD snapshots
                if (objectMain.gameObject.CompareTag("Teacup"))
                {
                    AudioManager.instance.GetSnapshotInstance(AudioManager.Snapshots.TurnKitchenClockDown).start();

                    if (audioSubtitle)
                    {
                        if (audioSubtitle.subtitleBox0Showing)
                        {
                            audioSubtitle.subBoxTop.SetActive(false);
                        }
                        else if (audioSubtitle.subtitleBox1Showing)
                        {
                            audioSubtitle.subBoxBottom.SetActive(false);
                        }
                    }

                    StartCoroutine(teacup());
                }

                else
                {
                    if (objectMain != null && highlightFade)
                    {
                        objectMain.GetComponent<Renderer>().sharedMaterial.SetTexture("_MainTex", objectMain.GetComponent<FadeToGrey>().highlightTeture);
                        objectMain.GetComponent<Renderer>().sharedMaterial.SetTexture("_SecondTex", objectMain.GetComponent<FadeToGrey>().colourTexture);
                    }

                    if (objectCamera != null && highlightFade)
                    {
                        objectCamera.GetComponentInChildren<Renderer>().sharedMaterial.SetTexture("_MainTex", objectMain.GetComponent<FadeToGrey>().highlightTeture);
                        objectCamera.GetComponentInChildren<Renderer>().sharedMaterial.SetTexture("_SecondTex", objectMain.GetComponent<FadeToGrey>().colourTexture);
                    }

                    if (objectCamera && objectCamera.GetComponentInChildren<FadeToGrey>())
                    {
                        objectCamera.GetComponentInChildren<FadeToGrey>().StartFade(objectCamera.GetComponentInChildren<FadeToGrey>().rate);
                    }
                }
                if (objectMain.gameObject.CompareTag("Lunch Note"))
                {
                    fridgeDoor.canInteractWith = true;
                }

                if (IsAudioTrigger == true)
                {
                    FMOD.Studio.EventInstance triggeredEvent = AudioManager.instance.SendPlayTrigger(triggerTarget);

                    if (gameObject.CompareTag("Trophy"))
                    {
                        AudioManager.instance.Programme3d = triggeredEvent;
                    }
                }
            }
            if (objectMain.gameObject.tag != "Teacup")
            {
                interacted = true;
            }
        }
    }

    public override void EndInteraction()
    {
        if (uiHints)
        {
            uiHints.FadeOutHints(canReturnToMainGame, hasSubtitle, canRotate, false, false, false);
        }

        if (hasSubtitle)
        {
            subtitles.TurnOffSubtitle();
            subtitlesShowing = false;
        }

        fpc.GetComponent<PlayerDetectAndInteract>().ObjectCooldown();
        
        if (audioSubtitle)
        {
            if (audioSubtitle.subtitleBox0Showing)
            {
                audioSubtitle.subBoxTop.SetActive(true);
            }
            else if (audioSubtitle.subtitleBox1Showing)
            {
                audioSubtitle.subBoxBottom.SetActive(true);
            }
        }

        if (objectMain.gameObject.CompareTag("Teacup"))
        {
            rotatedToFront = true;
            StartCoroutine(lerpTeacupToCentre(objectCamera.transform.localEulerAngles));
        }

        else
        {
            // Remove pause/UI in scene
            pauseMenu.paused = false;
            pauseMenu.focusPaused = false;
            StartCoroutine(clickAgain());
            
            if (memoryRain)
            {
                memoryRain.StartRain();
            }

            // Show cursor again.
            if (cursor)
            {
                cursor.enabled = true;
            }

            // Check for first occurrence of click or not. Triggers are different for both situations.
            if (interacted == true && complete == false)
            {
                rendCamera.enabled = false;
                if (rendMain != null && hideMainObject)
                {
                    rendMain.enabled = true;
                }

                if (memoryIndex > 0)
                {
                    if (changeSpeedOnFade)
                    {
                        displayMemories.memoryDisplay(memoryIndex, true, cameraLerpRate);
                    }
                    else displayMemories.memoryDisplay(memoryIndex, false, cameraLerpRate);
                }
                else if (memoryIndex == 0 && changeSpeedOnFade && GetComponent<FadeToGrey>())
                {
                    // Reset camera speed back to default
                    GetComponent<FadeToGrey>().StartCoroutine(GetComponent<FadeToGrey>().lerpCameraSpeed(cameraLerpRate));
                }

                if (lightSwitch && !lightSwitch.lightOn)
                {
                    lightSwitch.TurnOnLights();
                }

                // Start fade in other objects with same tag
                fadeMaterials = GameObject.FindGameObjectsWithTag(gameObject.tag);
                foreach (GameObject fM in fadeMaterials)
                {
                    if (fM.GetComponent<FadeToGrey>())
                    {
                        fM.GetComponent<FadeToGrey>().StartFade(fM.GetComponent<FadeToGrey>().rate);
                    }
                }
                
                if (setThisActive)
                {
                    setThisActive.gameObject.SetActive(true);
                }

                if (openDoor)
                {
                    openDoor.openMe = true;
                }

                complete = true;
            }
            else
            {
                // Display Memory is called here so that the re-fade of photos and letters is the right speed,
                // i.e. not "time.deltaTime * 0.2f" but just "time.deltaTime".
                if (memoryIndex > 0)
                {
                    if (changeSpeedOnFade)
                    {
                        displayMemories.memoryDisplay(memoryIndex, true, cameraLerpRate);
                    }
                    else displayMemories.memoryDisplay(memoryIndex, false, cameraLerpRate);
                }

                rendCamera.enabled = false;
                if (rendMain != null && hideMainObject)
                {
                    rendMain.enabled = true;
                }
            }
            pauseMenu.canPause = true;
            if (InteractionSnapshot != AudioManager.Snapshots.None)
            {
                FMOD.Studio.EventInstance thecurrentSnapshot = AudioManager.instance.GetSnapshotInstance(InteractionSnapshot);

                if (thecurrentSnapshot.hasHandle())
                {
                    thecurrentSnapshot.start();
                }
            }
        }

        if (PutDownSound)
        {
            PutDownSound.Play();
        }
    }

    public virtual IEnumerator DeFocus()
    {
        float e = 0f;
        while (e < 1f)
        {
            e += Time.deltaTime;

            vignetteScript.intensity = Mathf.Lerp(0.3f, 0, e);
            vignetteScript.blur = Mathf.Lerp(0.9f, 0.25f, e);

            yield return new WaitForEndOfFrame();
        }

        SaveManager.SavePlayerTransform(fpc.transform.position);

        if (saveFTG)
        {
            SaveManager.Save_FTGObject(FTGobject);
        }
        if (saveMenuPhoto)
        {
            menuPhotos.ShowPhoto(photoID);
        }
    }

    public virtual IEnumerator Focus()
    {
        float e = 0f;
        while (e < 1f)
        {
            e += Time.deltaTime;

            vignetteScript.intensity = Mathf.Lerp(0f, 0.3f, e);
            vignetteScript.blur = Mathf.Lerp(0.25f, 0.9f, e);

            yield return new WaitForEndOfFrame();
        }
    }

    public virtual IEnumerator clickAgain()
    {
        canClickAgain = false;
        yield return new WaitForSeconds(0.5f);
        canClickAgain = true;
        objectMain.GetComponent<Collider>().enabled = true;
    }



    // Teacup scene

    private IEnumerator teacup()
    {
        teacupRotatingStarted = true;
        rotatedToFront = false;

        while (rotatedToFront == false && !finalRotationReached)
        {
            yield return new WaitForEndOfFrame();
        }

        teacupRotatingStarted = false;

        canRotate = false;
        StartCoroutine(DeFocus());

        // Scale teacup 1x appearance for rotate scene.
        if (objectCamera != null)
        {
            float e = 0f;
            Vector3 teacupScaleParent = objectCamera.transform.localScale;
            while (e < 1f)
            {
                e += Time.deltaTime * 0.4f;
                teacupScaleParent = Vector3.Lerp(new Vector3(1f, 1f, 1f), new Vector3(3f, 3f, 3f), e);

                objectCamera.transform.localScale = teacupScaleParent;
                yield return new WaitForEndOfFrame(); 
            }
            if (objectCamera.GetComponentInChildren<FadeToGrey>())
            {
                objectCamera.GetComponentInChildren<FadeToGrey>().StartFade(objectCamera.GetComponentInChildren<FadeToGrey>().rate);
            }
            float t = 0f;
            Vector3 teacupScale = objectCamera.transform.GetChild(0).GetComponent<Transform>().localScale;
            while (t < 1f)
            {
                t += Time.deltaTime * 0.2f;
                teacupScale.y = Mathf.Lerp(0.5f, 6f, t);

                objectCamera.transform.GetChild(0).GetComponent<Transform>().localScale = teacupScale;
                yield return new WaitForEndOfFrame();
            }
            // Start Rotate Scene here.
            SaveManager.Save_TeacupScene(1);
            EndInteraction();
            canInteractWith = false;
            sceneTransitions.SceneState = subSceneState.STARGAZING3;
            sceneTransitions.UpdateSceneState(sceneTransitions.SceneState);


        }
    }

    IEnumerator lerpTeacupToCentre(Vector3 startPos)
    {
        float f = 0f;
        Vector3 finalRotation = new Vector3(objectCamera.transform.localEulerAngles.x, objectCamera.transform.localEulerAngles.y, 50f);
        objectCamera.transform.localEulerAngles = finalRotation;

        while (f < 1)
        {
            f += Time.deltaTime;
            objectCamera.transform.localRotation = Quaternion.Lerp(Quaternion.Euler(startPos), Quaternion.Euler(finalRotation), f);

            yield return new WaitForEndOfFrame();
        }

        finalRotationReached = true;
    }

    [Header("Teacup")]
    public List<GameObject> mainScene = new List<GameObject>();
    public List<GameObject> starScene = new List<GameObject>();
}
