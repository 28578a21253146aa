using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.ImageEffects;

public class GoBack : InteractableTrigger {

    [Header("Specific: Go Back")]
    public GameObject goBackCentre;
    public Collider player;

    public VignetteAndChromaticAberration vignetteScript;

    public GameObject cloudVignette;
    [SerializeField]
    public float distance;
    private bool startGoBack;
    public int triggerNumber;

    public BlackHoleRug blackHoleRug;

    public bool turnOffGoBack;
    private bool forceQuit;

    public float divider = 2f;
    public float divider2 = 4f;

    public float startLerpValue = 0.4f;

    void Start()
    {
        // Initialise cloud vignette to 0
        cloudVignette.GetComponent<Image>().material.SetFloat("_DissolveAmount", 0f);

        startGoBack = false;
    }

    void Update()
    {
        if (goBackCentre && startGoBack)
        {
            distance = Mathf.Sqrt(1.0f / (Vector3.Distance(player.transform.position, goBackCentre.transform.position) / divider2)) / divider;
            cloudVignette.GetComponent<Image>().material.SetFloat("_DissolveAmount", distance);

            // Clamp to 0.8f as the vignette effect breaks above this.
            // 0.8f is max for shader this is seperate from the test
            // distance shader being used.
            if (cloudVignette.GetComponent<Image>().material.GetFloat("_DissolveAmount") > 0.8f)
            {
                cloudVignette.GetComponent<Image>().material.SetFloat("_DissolveAmount", 0.8f);
            }
            if (cloudVignette.GetComponent<Image>().material.GetFloat("_DissolveAmount") < 0.0f)
            {
                cloudVignette.GetComponent<Image>().material.SetFloat("_DissolveAmount", 0.0f);
            }

            // BLACK HOLE RUG PROCESSING
            AudioManager.instance.BlackHoleRug.setParameterValue("BHRDistance", distance);
        }
    }

    public override void EnterInteraction(bool loadFromSave)
    {
        if (!AudioManager.instance.IsEventPlaying(AudioManager.instance.BlackHoleRug))
        {
            AudioManager.instance.BlackHoleRug.setParameterValue("BHRDistance", distance);
            AudioManager.instance.GetSnapshotInstance(AudioManager.Snapshots.BlackHoleRug).start();
            AudioManager.instance.PlayEvent(AudioManager.instance.BlackHoleRug);
        }

        // NOTE: ASSUME THAT TRIGGERING GO BACKS WILL REMAIN CORRECT, WON'T HAPPEN ON REPLAYS FORWARD

        if (triggerNumber == 0)
        {
            StartCoroutine(fadeEffectIn(distance));
        }
        triggerNumber += 1;
    }

    public override void ExitInteraction()
    {
        triggerNumber -= 1;
        if (triggerNumber == 0)
        {

            // BLACK HOLE RUG PROCESSING
            if (AudioManager.instance.IsEventPlaying(AudioManager.instance.BlackHoleRug))
            {
                AudioManager.instance.GetSnapshotInstance(AudioManager.Snapshots.BlackHoleRug).stop(FMOD.Studio.STOP_MODE.ALLOWFADEOUT);
                AudioManager.instance.StopEventInstance(AudioManager.Events.BlackHoleRug, FMOD.Studio.STOP_MODE.ALLOWFADEOUT, false);
            }

            startGoBack = false;
            StartCoroutine(fadeBackToNormal(distance, turnOffGoBack));
        }
        else if (turnOffGoBack)
        {
            StartCoroutine(fadeBackToNormal(distance, turnOffGoBack));
        }
    }

    public IEnumerator fadeBackToNormal(float intensity, bool turnOff)
    {
        // hang on, we need to quit the rug blinking here, doesn't have a flag to be notified.
        forceQuit = true;
        // ok, sort out the state of the running rug here
        if (blackHoleRug.gameObject.activeSelf)
        {
            blackHoleRug.running = false;
            blackHoleRug.StartCoroutine(blackHoleRug.CloseRug());
        }
        
        

        float i = 0;
        while (i < 1)
        {
            i += Time.deltaTime;

            cloudVignette.GetComponent<Image>().material.SetFloat("_DissolveAmount", Mathf.Lerp(intensity, 0f, i));

            yield return new WaitForEndOfFrame();
        }

        cloudVignette.GetComponent<Image>().material.SetFloat("_DissolveAmount", 0f);

        if (turnOff)
        {
            this.gameObject.SetActive(false);
        }
        forceQuit = false;

    }

    IEnumerator fadeEffectIn(float intensity)
    {
        float i = 0;
        while (i < 1 && !forceQuit)
        {
            i += Time.deltaTime;

            cloudVignette.GetComponent<Image>().material.SetFloat("_DissolveAmount", Mathf.Lerp(0f, startLerpValue, i));

            yield return new WaitForEndOfFrame();
        }
        if (!forceQuit)
        {
            // Need to start animating the vignette as soon as we complete
            // the initial lerp - stops getting stuck animating on one frame.
            startGoBack = true;
            blackHoleRug.running = true;
            blackHoleRug.StartCoroutine(blackHoleRug.OpenRug());
            blackHoleRug.StartCoroutine(blackHoleRug.blackHoleVision());
        }
    }
}
