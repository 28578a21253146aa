/*
 * Drives a wake-up sequence around an alarm clock, pulsing its emission until the player presses
 * it. Interact stops the alarm, swaps the player animator to the "FPSController" controller and
 * unlocks the photo, note, pause and door. LateUpdate then waits for that animator to reach
 * "EndWakeUp", hands control back under the "Player" controller and starts StartVoicemail.
 * StartVoicemail plays the voicemail and shows its subtitles after a short delay. The
 * emissionCurveRunning flag is shared between EmissionCurve and Interact.
 */
using System.Collections;
using UnityEngine;
using UnityStandardAssets.Characters.FirstPerson;

public class AlarmClock : InteractableObject
{
    public Animator fpcAnimator;
    public FirstPersonController fpc;
    public string FMODEvent;
    public MemoryObject photo;
    public MemoryObject note;
    public GameObject tapRunnningTrigger;
    public GameObject MariaVoicemail;
    public GameObject voicemailAudioSubTrigger;
    public AudioSubVoicemail phone;
    public PauseMenu pauseMenu;
    public DoorAnimated sBedDoor;
    private GameObject audioTarget;
    private FMODUnity.StudioEventEmitter audioEmitter;
    public AudioSubManager audioSubtitle;
    public AnimationCurve alarmClockEmissionCurve;
    public bool emissionCurveRunning;
    private Renderer rend;
    public StarGazing1_StarMap starmap;

    /// <summary>
    /// Passed with audioSubWaitForSeconds to showAudioSub, starting at index 0 of both lists.
    /// </summary>
    public System.Collections.Generic.List<int> audioSubIndex = new System.Collections.Generic.List<int>();
    public System.Collections.Generic.List<int> audioSubWaitForSeconds = new System.Collections.Generic.List<int>();
    public int subBox = 1;


    private void Start()
    {
        audioEmitter = GetComponent<FMODUnity.StudioEventEmitter>();
    }

    private void Update()
    {
        // Keeps camera rotation on each frame while the clock is still interactable and the normal
        // "Player" controller is active.
        if (canInteractWith && fpcAnimator.runtimeAnimatorController.name == "Player")
        {
            fpc.canRotate = true;
        }
    }

    void LateUpdate()
    {
        // Swapping to the "Player" controller below makes this check fail on later frames, so the
        // block runs once per wake-up.
        if (fpcAnimator.runtimeAnimatorController.name == "FPSController")
        {
            if (fpcAnimator.GetCurrentAnimatorStateInfo(0).IsName("EndWakeUp"))
            {
                fpcAnimator.runtimeAnimatorController = Resources.Load("Player") as RuntimeAnimatorController;
                fpc.m_MouseLook.ManualRotationUpdate(fpc.transform, fpc.GetComponentInChildren<Camera>().transform, 0, 126.1f);
                fpc.transform.position = new Vector3(-97.076f, 5.5f, 28.975f);
                fpc.GetComponentInChildren<Camera>().transform.localPosition = new Vector3 (0, 0, 0);

                // The tap trigger is enabled only when "starmap" is saved and "TapRunningTrigger"
                // is not.
                if (PlayerPrefs.HasKey("starmap") && !PlayerPrefs.HasKey("TapRunningTrigger"))
                {
                    tapRunnningTrigger.SetActive(true);
                }
            
                fpc.m_WalkSpeed = fpc.maxWalkSpeed;
                fpc.canMove = true;
                StartCoroutine(StartVoicemail());
            }
        }
    }

    public override void Interact()
    {
        // Clearing the flag ends the EmissionCurve loop on its next iteration, and the strength is
        // zeroed so the glow does not stay at the curve's last value.
        emissionCurveRunning = false;
        GetComponentInChildren<FadeToGrey>().gameObject.GetComponent<Renderer>().material.SetFloat("_EmitStrength", 0f);
        // Loading this controller starts the wake-up animation that LateUpdate watches for.
        fpcAnimator.runtimeAnimatorController = Resources.Load("FPSController") as RuntimeAnimatorController;
        canInteractWith = false;
        audioEmitter.Stop();
        photo.canInteractWith = true;
        note.canInteractWith = true;
        pauseMenu.canPause = true;

        if (sBedDoor)
        {
            sBedDoor.openMe = true;
        }

        SaveManager.Save_GotVoicemail(1);
        AudioManager.instance.MenuMusic.setParameterValue("MenuSection", 1f);
        SaveManager.Save_MenuMusic(1);

        audioTarget = GetComponent<AudioTarget>().audioTarget;
        if (audioTarget)
        {
            AudioManager.instance.SendPlayTrigger(audioTarget);
        }
        audioSubtitle.alarmClockPressed = true;
    }

    public IEnumerator StartVoicemail()
    {
        SaveManager.Save_GotVoicemail(1);

        if (sBedDoor)
        {
            sBedDoor.openMe = true;
        }
        voicemailAudioSubTrigger.SetActive(true);
       
        // The returned instance is stored on AudioManager so that other code can reach the playing
        // voicemail.
        AudioManager.instance.MariaVoicemail = AudioManager.instance.SendPlayTrigger(MariaVoicemail);
        phone.GetComponent<AudioSubVoicemail>().StartCoroutine(phone.GetComponent<AudioSubVoicemail>().EmissionCurve());
        starmap.canInteractWith = false;

        // The subtitle appears 0.2 seconds after the voicemail trigger and the phone's emission
        // start.
        yield return new WaitForSeconds(0.2f);
        audioSubtitle.showAudioSub(0, audioSubIndex, audioSubWaitForSeconds, true, "phoneRinging");
    }

    public IEnumerator EmissionCurve()
    {
        rend = GetComponentInChildren<FadeToGrey>().gameObject.GetComponent<Renderer>();
        emissionCurveRunning = true;
        float f = 0f;

        while (emissionCurveRunning == true)
        {
            // f rises 0.75 per second and wraps past 1, so one pulse lasts about 1.33 seconds; at
            // 60 fps that is about 80 frames.
            f += Time.deltaTime * 0.75f;
            if (f > 1)
            {
                f = 0;
            }
            rend.material.SetFloat("_EmitStrength", alarmClockEmissionCurve.Evaluate(f));
            yield return new WaitForEndOfFrame();
        }
    }
}
