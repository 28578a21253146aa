/*
 * Runs a seated interlude at the kitchen window. Interact pauses the menu and starts the cutscene
 * animator and audio. Update then pulls the player toward a fixed point while lerpLookAtY turns
 * the camera toward a target. When the turn ends the coroutine sets sitting, and Update then waits
 * for the interact input once the hints have faded in. endSit undoes the pause and audio state and
 * sets breakOut to halt the movement and any running coroutine loops. It then plays closing audio
 * and subtitles, fades tagged objects and saves the fade. Start must run first, because it fills
 * moveTo and the ambience emitter that Interact and endSit use.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityStandardAssets.Characters.FirstPerson;

public class KitchenWindow : InteractableObject
{
    public PauseMenu pauseMenu;
    public Animator cutsceneAnimator;
    public Animator fpcAnimator;
    public FirstPersonController fpc;
    public RecordSpin hourHand;
    public RecordSpin minuteHand;
    public AudioSubManager audioSubtitle;
    /// <summary>
    /// Subtitle indices passed, with the matching wait list, to showAudioSub once the light has
    /// finished growing; the StartTrying pair below is shown by endSit instead.
    /// </summary>
    public List<int> audioSubIndexCars = new List<int>();
    public List<int> audioSubWaitForSecondsCars = new List<int>();
    public List<int> audioSubIndexStartTrying = new List<int>();
    public List<int> audioSubWaitForSecondsStartTrying = new List<int>();
    /// <summary>
    /// Subtitle box index handed to every showAudioSub call in this class.
    /// </summary>
    public int subBox = 1;
    public LightingCycles lc;
    public SunSpin sunSpin;
    public SkyboxEffect cloudSpin;
    public UIHints uiHints;

    [Header("Pull Player")]
    public GameObject moveToPos;
    public GameObject lookAtPos;
    public Vector3 moveTo;
    public bool movePlayer;
    /// <summary>
    /// Set by Interact and read by Update, which starts lerpLookAtY; the coroutine clears it before
    /// its first yield, so it starts only once per interaction.
    /// </summary>
    private bool movePlayerStarted;
    /// <summary>
    /// True from the end of lerpLookAtY until the interact press in Update, and gates that press
    /// check.
    /// </summary>
    private bool sitting;

    public Light sBedLight;

    public Lightswitch_Cord diningRoomLight;

    /// <summary>
    /// Set by endSit to stop Update moving the player and to end the loops in lerpLookAtY and
    /// increaseLight early; Interact clears it again.
    /// </summary>
    bool breakOut;

    private FMODUnity.StudioEventEmitter ambience;
    [Header("Audio")]
    public FMODUnity.StudioEventEmitter clock;
    public FMODUnity.StudioEventEmitter endAudio;

    public GameObject[] fadeMaterials;

    public string tagName;
    [Header("Save Manager")]
    public bool saveFTG;
    public FTGObjects FTGobject;

    private void Start()
    {
        // The target keeps moveToPos's X and Z at a fixed height of 5.5, and Update walks the
        // player toward it at 2 units per second.
        moveTo = moveToPos.transform.position;
        moveTo.y = 5.5f;
        ambience = GetComponent<FMODUnity.StudioEventEmitter>();
        CheckForFadeOnStart();
    }


    /// <summary>
    /// When saving is enabled and PlayerPrefs already has a key named after FTGobject, replays the
    /// grey fade on every object sharing this object's tag, so a loaded game shows the state endSit
    /// left.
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

    private void Update()
    {
        if (movePlayer)
        {
            if (!breakOut)
            {
                fpc.gameObject.transform.position = Vector3.MoveTowards(fpc.gameObject.transform.position, moveTo, Time.deltaTime * 2);
            }
        }
        if (movePlayerStarted)
        {
            // The coroutine runs up to its first yield within this call and clears
            // movePlayerStarted there, so it is not restarted on the next frame.
            StartCoroutine(lerpLookAtY());
        }
        if (sitting)
        {
            // Input is ignored until the hints are fully visible; sitting is cleared first so this
            // branch cannot fire twice.
            if (uiHints.hintsFullyFadedIn && InputReference.HasPressedInteract())
            {
                sitting = false;
                hourHand.run = false;
                minuteHand.run = false;
                // Snaps the lighting to the kettle end time, the same target lerpLighting was
                // heading toward, so leaving early skips the rest of the transition.
                lc.convertAndSetTime(TimeDate.kettleEndHour, TimeDate.kettleEndMinute, TimeDate.currentDay, TimeDate.startMonth, TimeDate.startYear);
                uiHints.FadeOutHints(false, false, false, true, false);
                endSit();
            }

        }
    }

    override
    public void Interact()
    {
        breakOut = false;
        movePlayer = true;
        movePlayerStarted = true;
        pauseMenu.canPause = false;
        pauseMenu.paused = true;
        pauseMenu.focusPaused = true;
        cutsceneAnimator.SetBool("go", true);
        ambience.Play();
        clock.SetParameter("KitchenClockIntensity", 1);

        AudioManager.instance.GetSnapshotInstance(AudioManager.Snapshots.SeatedInterlude).start();
        AudioManager.instance.PlayEvent(AudioManager.instance.InterludeMusic);

        // The top subtitle box is hidden for the cutscene and shown again at the end of endSit
        // under the same check.
        if (audioSubtitle && audioSubtitle.subtitleBox0Showing)
        {
            audioSubtitle.subBoxTop.SetActive(false);
        }
    }

    public void endSit()
    {
        // Stops the player pull in Update and makes both coroutines leave their loops on their
        // next frame.
        breakOut = true;
        sunSpin.StopSpinning();
        cloudSpin.StopSpinning();
        cutsceneAnimator.SetBool("go", false);
        pauseMenu.paused = false;
        pauseMenu.focusPaused = false;
        pauseMenu.canPause = true;
        // Restores the starting range that increaseLight grows from.
        sBedLight.range = 12f;
        ambience.Stop();
        clock.SetParameter("KitchenClockIntensity", 0);

        AudioManager.instance.StopEventInstance(AudioManager.instance.InterludeMusic);

        // The closing event is optional; only when one is set is its instance handed to
        // AudioManager and the start-trying dialogue scheduled after 4 seconds.
        if (!string.IsNullOrEmpty(endAudio.Event))
        {
            endAudio.Play();

            AudioManager.instance.SeatedInterludeEnd = endAudio.EventInstance;

            StartCoroutine(AudioManager.instance.WaitToPlayStartTryingDialogue(4f));
        }

        ShowAudioSub();

        fadeMaterials = GameObject.FindGameObjectsWithTag(this.gameObject.tag);

        foreach (GameObject fadeObj in fadeMaterials)
        {
            if (fadeObj.GetComponent<FadeToGrey>())
                fadeObj.GetComponent<FadeToGrey>().StartFade(fadeObj.GetComponent<FadeToGrey>().rate);
        }
        diningRoomLight.TurnOnLights();

        // Records the fade through SaveManager with the same FTGobject value that
        // CheckForFadeOnStart looks up.
        if (saveFTG)
            SaveManager.Save_FTGObject(FTGobject);

        fpc.canInteract = false;

        if (audioSubtitle && audioSubtitle.subtitleBox0Showing)
        {
            audioSubtitle.subBoxTop.SetActive(true);
        }
    }

    public void ShowAudioSub()
    {
        audioSubtitle.showAudioSub(subBox, audioSubIndexStartTrying, audioSubWaitForSecondsStartTrying, false);
    }

    IEnumerator lerpLookAtY()
    {
        movePlayerStarted = false;

        // The camera rotation at this moment is captured as a fixed origin, so the turn runs
        // linearly on a 0 to 1 scale toward lookAtPos.
        GameObject fpcCamera = fpc.GetComponentInChildren<Camera>().gameObject;

        Quaternion lerpRotation = fpcCamera.transform.rotation;
        Quaternion startLerpRotation = fpcCamera.transform.rotation;

        float i = 0;
        StartCoroutine(increaseLight());
        // Lighting moves from the current time to the kettle end time in parallel with the camera
        // turn.
        lc.StartCoroutine(lc.lerpLighting(TimeDate.currentHour, TimeDate.currentMinute, TimeDate.kettleEndHour, TimeDate.kettleEndMinute, 0.1f, TimeDate.dayThree_14, TimeDate.startMonth, TimeDate.startYear, false));
        while (i < 1 && !breakOut)
        {
            // At 0.5 per second the turn takes about two seconds, for example around 120 frames at
            // 60 fps.
            i += Time.deltaTime * 0.5f;
            lerpRotation = Quaternion.Lerp(startLerpRotation, lookAtPos.transform.rotation, i);

            fpc.m_MouseLook.ManualRotationUpdate(fpc.transform, fpc.GetComponentInChildren<Camera>().transform, lerpRotation.eulerAngles.x, lerpRotation.eulerAngles.y);
            yield return new WaitForEndOfFrame();
        }
        // Re-initializes mouse look from the new camera pose so that player control continues from
        // where the turn ended.
        fpc.m_MouseLook.Init(fpc.transform, fpc.GetComponentInChildren<Camera>().transform);

        movePlayer = false;
        sitting = true;
        sunSpin.StartSpinning(3f);
        cloudSpin.StartSpinning(50f);
    }

    IEnumerator increaseLight()
    {
        float i = 0f;
        bool clockDone = false;
        while (i < 1f && !breakOut)
        {
            // At 0.35 per second the range climbs from 12 to 100 over about 2.9 seconds. The clock
            // hands start once i passes 0.8, roughly 2.3 seconds in, and clockDone limits that to
            // one call.
            i += Time.deltaTime * 0.35f;
            sBedLight.range = Mathf.Lerp(12, 100, i);
            if (i > 0.8f && !clockDone) {
                clockDone = true;
                hourHand.run = true;
                minuteHand.run = true;

            }

            yield return new WaitForEndOfFrame();
        }
        // These steps run even when the loop ended early through breakOut.
        if (uiHints)
        {
            uiHints.FadeInHints(false, false, false, true, false);
        }

        audioSubtitle.showAudioSub(subBox, audioSubIndexCars, audioSubWaitForSecondsCars, false);
    }
}
