/*
 * Runs a seated interlude at the bed. Interact pauses the menu, disables the computer's email
 * interaction and starts the cutscene, while Update pulls the player toward a fixed point and
 * lerpLookAtY turns the camera. When the turn finishes, the coroutine swaps the player's animator
 * to a sitting controller and sets sitting, then starts the light, lighting, clock and music
 * changes. An interact press while sitting sets the animator's endSit bool, and LateUpdate calls
 * endSit once that controller reports its PlayerStandUp state. endSit loads the normal controller
 * back and reverses the pause, audio and computer changes.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityStandardAssets.Characters.FirstPerson;

public class Sit : InteractableObject
{
    public PauseMenu pauseMenu;
    public Animator cutsceneAnimator;
    public Animator fpcAnimator;
    public FirstPersonController fpc;
    public DisplayMemories_FPC displayMemories;
    /// <summary>
    /// Memory shown after sitting down; 0 means none.
    /// </summary>
    public int memoryToDisplay;
    public LightingCycles lc;
    public AudioSubManager audioSubtitle;
    /// <summary>
    /// Subtitle indices shown with the matching wait list once the light has finished growing.
    /// </summary>
    public List<int> audioSubIndex = new List<int>();
    public List<int> audioSubWaitForSeconds = new List<int>();
    public int subBox = 1;
    public SunSpin sunSpin;
    public SkyboxEffect cloudSpin;
    public UIHints uiHints;

    [Header("Pull Player")]
    public GameObject moveToPos;
    public GameObject lookAtPos;
    public Vector3 moveTo;
    public bool movePlayer;
    /// <summary>
    /// Set by Interact; lerpLookAtY clears it before its first yield, so Update starts the
    /// coroutine once per interaction.
    /// </summary>
    private bool movePlayerStarted;

    private FMODUnity.StudioEventEmitter ambience;
    [Header("Audio")]
    public FMODUnity.StudioEventEmitter clock;

    /// <summary>
    /// Set when the turn completes; it gates the stand-up input check in Update, and endSit clears
    /// it.
    /// </summary>
    private bool sitting;

    [Header("SBed")]
    public GameObject computer;
    public Light sBedLight;

    public GameObject[] fadeMaterials;

    [Header("Save Manager")]
    public bool saveFTG;
    public FTGObjects FTGobject;

    private void Start()
    {
        moveTo = moveToPos.transform.position;
        // The target keeps moveToPos's X and Z at a fixed height of 5.5, and Update moves the
        // player there at 2 units per second until the turn finishes.
        moveTo.y = 5.5f;
        ambience = GetComponent<FMODUnity.StudioEventEmitter>();
        CheckForFadeOnStart();
    }


    /// <summary>
    /// With saving enabled and a PlayerPrefs key named after FTGobject present, reapplies the grey
    /// fade to every object sharing this object's tag.
    /// </summary>
    public void CheckForFadeOnStart()
    {
        if (saveFTG)
        {
            if (PlayerPrefs.HasKey(FTGobject.ToString()))
            {
                fadeMaterials = GameObject.FindGameObjectsWithTag(this.gameObject.tag);

                foreach (GameObject fadeObj in fadeMaterials)
                {
                    if (fadeObj.GetComponent<FadeToGrey>())
                        fadeObj.GetComponent<FadeToGrey>().StartFade(fadeObj.GetComponent<FadeToGrey>().rate);
                }
            }
        }
    }

    void LateUpdate()
    {
        // Checking the controller name first means this fires only while the sitting controller
        // set by lerpLookAtY is active; endSit swaps that controller out, so the call does not
        // repeat on later frames.
        if (fpcAnimator.runtimeAnimatorController.name == "PlayerSit-SBed")
        {
            if (fpcAnimator.GetCurrentAnimatorStateInfo(0).IsName("PlayerStandUp"))
            {
                endSit();
            }
        }
    }

    private void Update()
    {
        if (movePlayer)
        {
            fpc.gameObject.transform.position = Vector3.MoveTowards(fpc.gameObject.transform.position, moveTo, Time.deltaTime * 2);
        }
        if (movePlayerStarted)
        {
            StartCoroutine(lerpLookAtY());
        }
        if (sitting)
        {
            // Input counts only once the hints are fully shown; this only asks the animator to
            // stand up, and endSit follows from LateUpdate.
            if(uiHints.hintsFullyFadedIn && InputReference.HasPressedInteract())
            {
                uiHints.FadeOutHints(false, false, false, true, false);
                fpcAnimator.SetBool("endSit", true);
                AudioManager.instance.PlayOneShotAttached(AudioManager.Events.StandUpChair, this.gameObject);
            }        

        }
    }

    override
    public void Interact()
    {
        if (computer)
        {
            // Email interaction is blocked while seated and restored in endSit.
            computer.GetComponent<ComputerEmail>().canInteractWith = false;
        }

        movePlayer = true;
        movePlayerStarted = true;
        pauseMenu.canPause = false;
        pauseMenu.paused = true;
        pauseMenu.focusPaused = true;
        cutsceneAnimator.SetBool("go", true);
        ambience.Play();

        AudioManager.instance.PlayOneShotAttached(AudioManager.Events.SitDownChair, this.gameObject);

        // The top subtitle box is hidden during the cutscene and shown again by endSit under the
        // same check.
        if (audioSubtitle && audioSubtitle.subtitleBox0Showing)
        {
            audioSubtitle.subBoxTop.SetActive(false);
        }
    }

    public void endSit()
    {
        sitting = false;

        sunSpin.StopSpinning();
        cloudSpin.StopSpinning();

        // Loads the standard controller back, which also keeps LateUpdate from matching the
        // sitting controller again.
        fpcAnimator.runtimeAnimatorController = Resources.Load("Player") as RuntimeAnimatorController;
        cutsceneAnimator.SetBool("go", false);
        if (computer)
        {
            computer.GetComponent<ComputerEmail>().canInteractWith = true;
        }

        pauseMenu.paused = false;
        pauseMenu.focusPaused = false;
        pauseMenu.canPause = true;
        // Returns the light to the starting range that increaseLight grows from.
        sBedLight.range = 12f;
        ambience.Stop();
        clock.SetParameter("ClockIntensity", 0);

        AudioManager.instance.StopEventInstance(AudioManager.instance.InterludeMusic);
        // The seated snapshot started in lerpLookAtY is stopped here with a fade-out.
        AudioManager.instance.GetSnapshotInstance(AudioManager.Snapshots.SeatedInterlude).stop(FMOD.Studio.STOP_MODE.ALLOWFADEOUT);
        if (audioSubtitle && audioSubtitle.subtitleBox0Showing)
        {
            audioSubtitle.subBoxTop.SetActive(true);
        }
    }

    IEnumerator lerpLookAtY()
    {
        movePlayerStarted = false;

        GameObject fpcCamera = fpc.GetComponentInChildren<Camera>().gameObject;

        // The start rotation is captured once as the lerp origin, so the turn moves linearly from
        // 0 to 1 toward lookAtPos.
        Quaternion lerpRotation = fpcCamera.transform.rotation;
        Quaternion startLerpRotation = fpcCamera.transform.rotation;

        float i = 0f;

        while (i < 1f)
        {
            // At 0.6 per second the turn lasts about 1.7 seconds.
            i += Time.deltaTime * 0.6f;
            lerpRotation = Quaternion.Lerp(startLerpRotation, lookAtPos.transform.rotation, i);

            fpc.m_MouseLook.ManualRotationUpdate(fpc.transform, fpc.GetComponentInChildren<Camera>().transform, lerpRotation.eulerAngles.x, lerpRotation.eulerAngles.y);
            yield return new WaitForEndOfFrame();
        }
        // Mouse look is re-initialized from the new camera pose so control resumes without a jump.
        fpc.m_MouseLook.Init(fpc.transform, fpc.GetComponentInChildren<Camera>().transform);

        movePlayer = false;
        // Loaded by name from Resources; LateUpdate checks for a controller with this same name.
        fpcAnimator.runtimeAnimatorController = Resources.Load("PlayerSit-SBed") as RuntimeAnimatorController;
        sitting = true;
        sunSpin.StartSpinning(0.5f);
        cloudSpin.StartSpinning(50f);

        StartCoroutine(increaseLight());
        // Lighting moves from the current time to the birdbath end time while the player is
        // seated.
        lc.StartCoroutine(lc.lerpLighting(TimeDate.currentHour, TimeDate.currentMinute, TimeDate.birdbathEndHour, TimeDate.birdbathEndMinute, 0.1f, TimeDate.currentDay, TimeDate.startMonth, TimeDate.startYear, true));
        clock.SetParameter("ClockIntensity", 1);
        AudioManager.instance.PlayEvent(AudioManager.instance.InterludeMusic);
        AudioManager.instance.GetSnapshotInstance(AudioManager.Snapshots.SeatedInterlude).start();

        // A memory index of 0 shows nothing.
        if (memoryToDisplay != 0)
            displayMemories.memoryDisplay(memoryToDisplay, false, 0.2f);
    }

    IEnumerator increaseLight()
    {
        float i = 0f;
        while (i < 1f)
        {
            // At 0.2 per second the range grows from 12 to 60 over about five seconds, after which
            // the hints fade in and the subtitles start.
            i += Time.deltaTime * 0.2f;
            sBedLight.range = Mathf.Lerp(12, 60, i);
            yield return new WaitForEndOfFrame();
        }
        if (uiHints)
        {
            uiHints.FadeInHints(false, false, false, true, false);
        }
        audioSubtitle.showAudioSub(subBox, audioSubIndex, audioSubWaitForSeconds, false);
    }
}
