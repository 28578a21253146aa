/*
 * Runs the seated study interlude at the chessboard. Interact starts ChessboardInteract, which
 * locks the pause menu and blinks to black. At the blink's peak it seats the player under a
 * sitting animator controller and starts the sun, lighting, light ramp and audio. increaseLight
 * brightens the study light, allows standing after its first tenth, starts the clock hands
 * halfway, then shows hints and subtitles. Update turns an interact press into the animator's
 * endSit bool. LateUpdate sees the PlayerStandUp state and calls endSit, which restores the normal
 * controller, controls, light and audio.
 */
using FMODUnity;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Chessboard : InteractableObject
{
    public PauseMenu pauseMenu;
    public Animator cutsceneAnimator;
    public Animator fpcAnimator;
    public UnityStandardAssets.Characters.FirstPerson.FirstPersonController fpc;
    public Transform sittingPosition;
    public LightingCycles lc;
    public SunSpin sunSpin;
    public UIHints uiHints;
    public RecordSpin hourHand;
    public RecordSpin minuteHand;
    public Blink blink;
    public AudioSubManager audioSubtitle;
    /// <summary>
    /// Set by increaseLight once its progress passes 0.1 and cleared by Update, which bounds when
    /// the stand-up press is read.
    /// </summary>
    bool sitting = false;

    [Header("Study")]
    public GameObject chessboard;
    public Light studyLight;
    public DisplayMemories_FPC displayMemories;
    public int memoryToDisplay = 0;
    public int memoryToDisplay2 = 0;
    StudioEventEmitter ambience;

    [Header("Audio")]
    public StudioEventEmitter clock;
    public GameObject[] fadeMaterials;

    [Header("Save Manager")]
    public bool saveFTG = false;
    public FTGObjects FTGobject = new FTGObjects();
    public List<int> audioSubIndex = new List<int>();
    public List<int> audioSubWaitForSeconds = new List<int>();
    public int subBox = 1;
    /// <summary>
    /// Ramp progress from 0 to 1, advanced by increaseLight.
    /// </summary>
    float lightProgress;
    void Start()
    {
        ambience = GetComponent<StudioEventEmitter>();
        CheckForFadeOnStart();
    }

    /// <summary>
    /// When saveFTG is set and PlayerPrefs holds the key built from FTGobject's string form, each
    /// object sharing this object's tag that has a FadeToGrey starts fading at its own rate.
    /// </summary>
    public void CheckForFadeOnStart()
    {
        if (saveFTG && PlayerPrefs.HasKey(FTGobject.ToString()))
        {
            fadeMaterials = GameObject.FindGameObjectsWithTag(gameObject.tag);
            foreach (GameObject g in fadeMaterials)
            {
                if (g.GetComponent<FadeToGrey>() != null)
                {
                    g.GetComponent<FadeToGrey>().StartFade(g.GetComponent<FadeToGrey>().rate);
                }
            }
        }
    }

    private void LateUpdate()
    {
        // Matching the controller name limits this to the time the study sit controller is loaded;
        // endSit swaps in the Player controller, so the stand-up is handled once.
        if (fpcAnimator.runtimeAnimatorController.name == "PlayerSit-Study")
        {
            if (fpcAnimator.GetCurrentAnimatorStateInfo(0).IsName("PlayerStandUp"))
            {
                endSit();
            }
        }
    }

    void Update()
    {
        // increaseLight fades the hints in only after its loop ends; clearing sitting first stops
        // a later press from running this again.
        if (sitting && uiHints.hintsFullyFadedIn && InputReference.HasPressedInteract())
        {
            sitting = false;
            hourHand.run = false;
            minuteHand.run = false;
            lc.convertAndSetTime(TimeDate.currentHour, TimeDate.currentMinute, TimeDate.currentDay, TimeDate.currentMonth, TimeDate.currentYear);
            uiHints.FadeOutHints(false, false, false, true, false, true);
            // Standing is animator-driven: this bool leads toward the PlayerStandUp state that
            // LateUpdate watches for.
            fpcAnimator.SetBool("endSit", true);
            AudioManager.instance.PlayOneShot(AudioManager.Events.StandUpSofa);
        }
    }

    public override void Interact()
    {
        StartCoroutine(ChessboardInteract());
        // The top subtitle box stays hidden while seated; endSit shows it again if box 0 is still
        // showing.
        if (audioSubtitle != null && audioSubtitle.subtitleBox0Showing)
        {
            audioSubtitle.subBoxTop.SetActive(false);
        }
    }

    IEnumerator ChessboardInteract()
    {
        pauseMenu.canPause = false;
        pauseMenu.paused = true;
        pauseMenu.focusPaused = true;
        // The blink runs as its own coroutine; this one polls each frame until peak black, so the
        // move and controller swap happen unseen.
        blink.StartCoroutine(blink.DoBlinkBlack(0, 0.75f));
        while (blink.peakBlink == false)
        {
            yield return new WaitForEndOfFrame();
        }

        fpc.transform.position = sittingPosition.position;
        fpcAnimator.runtimeAnimatorController = Resources.Load("PlayerSit-Study") as RuntimeAnimatorController;
        fpcAnimator.SetBool("endSit", false);
        sunSpin.StartSpinning(2);
        StartCoroutine(increaseLight());
        lc.StartCoroutine(lc.lerpLighting(TimeDate.currentHour, TimeDate.currentMinute, TimeDate.chessboardEndHour, TimeDate.chessboardEndMinute, 0.1f, TimeDate.currentDay, TimeDate.startMonth, TimeDate.startYear, true));
        cutsceneAnimator.SetBool("dropPetal1", true);
        
        ambience.Play();
        // ClockIntensity goes to 1 here and back to 0 in endSit, as do the ambience, interlude
        // music and seated snapshot.
        clock.SetParameter("ClockIntensity", 1);
        AudioManager.instance.PlayEvent(AudioManager.instance.InterludeMusic);
        AudioManager.instance.GetSnapshotInstance(AudioManager.Snapshots.SeatedInterlude).start();
        AudioManager.instance.PlayOneShot(AudioManager.Events.SitDownSofa);
    }

    public void endSit()
    {
        sunSpin.StopSpinning();
        // An unfinished increaseLight loop exits at its next check, then still fades in hints and
        // subtitles.
        lightProgress = 1;
        fpcAnimator.runtimeAnimatorController = Resources.Load("Player") as RuntimeAnimatorController;
        fpc.m_MouseLook.ManualRotationUpdate(fpc.transform, fpc.GetComponentInChildren<Camera>().transform, 0, -192.403f);
        pauseMenu.paused = false;
        pauseMenu.focusPaused = false;
        pauseMenu.canPause = true;
        studyLight.range = 0;
        displayMemories.memoryDisplay(memoryToDisplay2, false, 0.2f);
        ambience.Stop();
        clock.SetParameter("ClockIntensity", 0);
        AudioManager.instance.StopEventInstance(AudioManager.instance.InterludeMusic);
        AudioManager.instance.GetSnapshotInstance(AudioManager.Snapshots.SeatedInterlude).stop(FMOD.Studio.STOP_MODE.ALLOWFADEOUT);

        if (audioSubtitle != null && audioSubtitle.subtitleBox0Showing)
        {
            audioSubtitle.subBoxTop.SetActive(true);
        }
    }

    IEnumerator increaseLight()
    {
        // At 0.1 per second the ramp takes about ten seconds. Near one second (0.1) sitting is
        // allowed and the memory shows; near five (0.5) the range is 12.5, local x is 0 and the
        // hands start. Only x moves, from 5 to -5.
        lightProgress = 0;
        Vector3 startVector = new Vector3(studyLight.gameObject.transform.localPosition.x, studyLight.gameObject.transform.localPosition.y, studyLight.gameObject.transform.localPosition.z);
        bool done = false;
        bool clockDone = false;

        while (lightProgress < 1)
        {
            if (lightProgress > 0.1f && done == false)
            {
                done = true;
                sitting = true;
                displayMemories.memoryDisplay(memoryToDisplay, true, 0.2f);
            }
            if (lightProgress > 0.5f && clockDone == false)
            {
                clockDone = true;
                hourHand.run = true;
                minuteHand.run = true;
            }
            lightProgress += Time.deltaTime * 0.1f;
            studyLight.range = Mathf.Lerp(0, 25, lightProgress);
            startVector.x = Mathf.Lerp(5, -5, lightProgress);
            studyLight.gameObject.transform.localPosition = startVector;
            yield return new WaitForEndOfFrame();
        }
        if (uiHints != null)
        {
            uiHints.FadeInHints(false, false, false, true, false);
        }
        if (audioSubtitle != null)
        {
            audioSubtitle.showAudioSub(subBox, audioSubIndex, audioSubWaitForSeconds);
        }
    }
}
