/*
 * Animates the _Cutoff or _DissolveAmount property of this object's materials, either once over
 * time or continuously from audio playback. On start it can run ColourSpread, which raises _Cutoff
 * to maxCutoff, or ColourSpreadTransparent, which raises _DissolveAmount, at a rate taken from
 * this component or from a GardenRainRate. While audioFade is set, Update maps the playback
 * position of one of three audio events through a curve to _Cutoff on every material. Once
 * audioFade is off, SetAudioFloorTo0 resets the materials. The spread coroutines share the field i
 * and the running flag, and stop advancing while the pause menu is open unless focusPaused is set.
 */
using UnityEngine;
using UnityStandardAssets.Characters.FirstPerson;
using System;
using System.Collections;
using System.Collections.Generic;


public class FadeToGrey : MonoBehaviour {

    #region Garden

    [Header("Garden")]

    public bool fadeOnStart;
    public bool gardenMaterialTransparent;
    public GardenRainRate gardenRainRate;

    #endregion

    #region Variables

    #region Common
    public Texture greyTexture;
    public Texture highlightTeture;
    public Texture colourTexture;
    public Texture seventiesTexture;

    public Shader fadeToGreyLit;
    public Shader fadeToGreyLitEditor;
    /// <summary>
    /// Latest audio-driven cutoff, capped at maxCutoff and written to every material on each frame
    /// the audio branch runs.
    /// </summary>
    public float currentCutoff;
    /// <summary>
    /// Target value of the spread coroutines and cap on the audio cutoff.
    /// </summary>
    public float maxCutoff;
    public FirstPersonController fpc;
    public PauseMenu pauseMenu;
    float walkSpeed;
    Renderer rend;
    float CurveProgress;
    public Texture cutoutTexture;
    float i, j;
    /// <summary>
    /// True while a spread coroutine runs; the audio branch also clears it when its fade ends.
    /// </summary>
    public bool running;
    #endregion

    #region Audio

    public bool audioFade;
    public AudioAnimation audioAnimation;
    public AnimationCurve audioFrequenciesCurve;
    public float timelinepos;
    public Lounge lounge;
    MaterialPropertyBlock _propBlock;
    float radioTime;

    #endregion

    #region Interation Simulation

    [Header("Interpolation Simulation")]
    [Range(0, 20)]
    public float spreadInterpolation;
    public GameObject[] fadeObjects;

    #endregion

    #region Transparent Materials

    [Header("Transparent Materials")]
    public Material FTGNormalMaterial;
    public Material FTGTransparentMaterial;

    #endregion

    #endregion
    private void Awake()
    {
        // Needs a Player-tagged object with a FirstPersonController whose pauseMenu is set,
        // because Update and the coroutines read the pause menu every frame.
        fpc = GameObject.FindGameObjectWithTag("Player").GetComponent<FirstPersonController>();
        pauseMenu = fpc.pauseMenu;
        rend = GetComponent<Renderer>();
        rend.material.SetFloat("_Cutoff", 0);

        if (cutoutTexture != null)
        {
            rend.material.SetTexture("_CutTex", cutoutTexture);
        }
    }

    void Start ()
	{
        #region Optimiser

        if(audioAnimation != null)
        {
            if(audioAnimation.EventName != AudioManager.Events.None)
            {
                audioFrequenciesCurve = audioAnimation.frequenciesCurve;
            }
        }

        #endregion

        // With a GardenRainRate and useGlobalGadenRate set, its shared rate is used; otherwise
        // this object's rate is used. Transparent garden materials animate _DissolveAmount instead
        // of _Cutoff.
        if (fadeOnStart)
        {
            if (gardenRainRate)
            {
                if (gardenMaterialTransparent)
                {
                    if (useGlobalGadenRate)
                    {
                        StartCoroutine(ColourSpreadTransparent(gardenRainRate.rate));
                    }
                    else
                    {
                        StartCoroutine(ColourSpreadTransparent(rate));
                    }
                }
                else if (useGlobalGadenRate)
                {
                    StartFade(gardenRainRate.rate);
                }
                else
                {
                    StartFade(rate);
                }
            }
            else
            {
                StartFade(rate);
            }
        }
    }

    private void Update()
    {
        if (audioFade)
        {
            // The audio branch runs when unpaused or when paused in another UI. It acts only
            // within 30 units of the player while one of the three events plays, and the return
            // after it skips the ending check below.
            if ((pauseMenu.paused && pauseMenu.inAnotherUI) || !pauseMenu.paused)
            {
                if (audioAnimation != null)
                {
                    if (AudioManager.instance.IsEventPlaying(AudioManager.instance.Programme3d) ||
                        AudioManager.instance.IsEventPlaying(AudioManager.instance.LoungeRecordPlayerMusic) ||
                        AudioManager.instance.IsEventPlaying(AudioManager.instance.Radio))
                    {
                        if (Vector3.Distance(this.gameObject.transform.position, fpc.gameObject.transform.position) < 30)
                        {
                            try
                            {
                                // Priority is Programme3d, then the record player, then the radio.
                                // Once the record position passes the loop end, the loop end is
                                // subtracted from it. The radio uses a 0 to 1 phase advancing at
                                // radioRate per second, giving one cycle every 2 s at 0.5.
                                if (AudioManager.instance.IsEventPlaying(AudioManager.instance.Programme3d))
                                {
                                    timelinepos = AudioManager.instance.GetEventTimeLinePosition(AudioManager.instance.Programme3d);
                                }
                                else if (AudioManager.instance.IsEventPlaying(AudioManager.instance.LoungeRecordPlayerMusic))
                                {
                                    timelinepos = AudioManager.instance.GetEventTimeLinePosition(AudioManager.instance.LoungeRecordPlayerMusic);
                                    float endpoint = AudioManager.instance.GetEventInstanceLoopEndPoint(AudioManager.instance.LoungeRecordPlayerMusic);
                                    if (timelinepos > endpoint)
                                    {
                                        timelinepos = timelinepos - endpoint;
                                    }
                                }
                                else if (AudioManager.instance.IsEventPlaying(AudioManager.instance.Radio))
                                {
                                    radioTime += Time.deltaTime * radioRate;
                                    if (radioTime > 1)
                                    {
                                        radioTime = 0;
                                    }
                                    timelinepos = radioTime;
                                }

                                // A curve value of 2680 with boost 1 and maxCutoff 2 gives 2680 /
                                // 2 / 1340 = 1, which is below the cap.
                                float curveEval = audioFrequenciesCurve.Evaluate(timelinepos) * audioFadeBoost;
                                currentCutoff = curveEval / maxCutoff / 1340;

                                if (currentCutoff > maxCutoff)
                                {
                                    currentCutoff = maxCutoff;
                                }
                            }
                            catch (Exception e)
                            {
                                // Null, index and invalid-operation errors skip the rest of this
                                // frame; other exceptions fall through with the values computed so
                                // far.
                                if (e is NullReferenceException || e is IndexOutOfRangeException || e is System.InvalidOperationException) { return; }
                            }
                            if (AudioManager.instance.IsEventPlaying(AudioManager.instance.Programme3d))
                            {
                                // Past position 235 of Programme3d, the cutoff drops to 0 and
                                // audioFade turns off, so the next Update starts SetAudioFloorTo0.
                                if (timelinepos > 235)
                                {
                                    currentCutoff = 0;
                                    audioFade = false;
                                    running = false;
                                }
                            }
                            foreach (var material in rend.materials)
                            {
                                material.SetFloat("_Cutoff", currentCutoff);
                            }
                        }
                    }
                }
                return;
            }
        }

        // This runs once, because SetAudioFloorTo0 sets endAudioFade before its first wait.
        if (!audioFade && !endAudioFade)
        {
            if (audioAnimation != null)
            {
                StartCoroutine(SetAudioFloorTo0(0));
            }
        }
    }

    bool endAudioFade;

    /// <summary>
    /// Waits 0.2 s, then zeroes currentCutoff and writes the given cutoff to every material.
    /// audioFade is cleared first, so Update stops writing in the meantime.
    /// </summary>
    public IEnumerator SetAudioFloorTo0(float cutoff)
    {
        endAudioFade = true;
        audioFade = false;
        running = false;
        yield return new WaitForSeconds(0.2f);
        currentCutoff = 0;
        foreach (var material in rend.materials)
        {
            material.SetFloat("_Cutoff", cutoff);
        }
    }

    public bool useGlobalGadenRate = true;

    #region Main

    [Header("Main")]  

    public AnimationCurve animCurve = AnimationCurve.EaseInOut(0, 0, 1, 1);

    public float rate = 0.1f;
    public float audioFadeBoost = 1;
    public float radioRate = 0.5f;

    #endregion

    public void StartFade(float r)
    {
        StartCoroutine(ColourSpread(r));
    }

    /// <summary>
    /// Raises i by r per second while the pause menu allows it, and writes i to _Cutoff on every
    /// material. An overshoot is held in tempI, so the last frame writes exactly maxCutoff before i
    /// is restored and the loop exits. With maxCutoff 1, i at 0.98 and a step of 0.05, the value 1
    /// is written and i becomes 1.03. The spread lasts maxCutoff / r seconds.
    /// </summary>
    private IEnumerator ColourSpread(float r)
    {
        i = 0;
        float tempI = 0;
        running = true;
        while (i < maxCutoff)
        {
            if ((pauseMenu.paused && pauseMenu.focusPaused) || !pauseMenu.paused)
            {
                i += r  * Time.deltaTime;
                if (i > maxCutoff)
                {
                    tempI = i;
                    i = maxCutoff;
                }
            }
            j = animCurve.Evaluate(i);

            if (j < 0)
            {
                j = 0;
            }
            foreach (var material in rend.materials)
            {
                material.SetFloat("_Cutoff", i);
            }

            if (tempI > 0)
            {
                i = tempI;
            }

            yield return new WaitForEndOfFrame();
        }
        running = false;
    }

    /// <summary>
    /// Same timing as ColourSpread, but it writes i to _DissolveAmount.
    /// </summary>
    private IEnumerator ColourSpreadTransparent(float r)
    {
        i = 0;
        float tempI = 0;
        running = true;
        while (i < maxCutoff)
        {
            if ((pauseMenu.paused && pauseMenu.focusPaused) || !pauseMenu.paused)
            {
                i += r  * Time.deltaTime;
                if (i > maxCutoff)
                {
                    tempI = i;
                    i = maxCutoff;
                }
            }
            j = animCurve.Evaluate(i);

            if (j < 0)
            {
                j = 0;
            }
            foreach (var material in rend.materials)
            {
                material.SetFloat("_DissolveAmount", i);
            }

            if (tempI > 0)
            {
                i = tempI;
            }

            yield return new WaitForEndOfFrame();
        }
        running = false;
    }

    /// <summary>
    /// Lowers i from maxCutoff by r per second and writes animCurve(i), clamped at 0, to _Cutoff.
    /// The loop runs while i &gt;= 0, so its last write uses a slightly negative i.
    /// </summary>
    public IEnumerator ColourSpreadBack(float r)
    {
        i = maxCutoff;
        running = true;
        while (i >= 0)
        {
            if ((pauseMenu.paused && pauseMenu.focusPaused) || !pauseMenu.paused)
            {
                i -= r * Time.deltaTime;
            }
            j = animCurve.Evaluate(i);

            if (j < 0)
            {
                j = 0;
            }
            foreach (var material in rend.materials)
            {
                material.SetFloat("_Cutoff", j);
            }
            yield return new WaitForEndOfFrame();
        }
        running = false;

    }

    /// <summary>
    /// Runs over 1 / rate seconds with no pause check. It passes AdjustSensitivity a value lerped
    /// from 0 to the saved sensitivity preference, and lerps walk speed from 0 to the current
    /// maxWalkSpeed, both by cameraSpeedFlow taken from a DisplayMemories_FPC under the player. The
    /// local i shadows the field i.
    /// </summary>
    public IEnumerator lerpCameraSpeed(float rate)
    {
        float i = 0;
        walkSpeed = fpc.maxWalkSpeed;
        while (i < 1)
        {
            i += Time.deltaTime * rate;
            fpc.AdjustSensitivity(Mathf.Lerp(0, PlayerPrefs.GetFloat("sensitivity"),
                fpc.GetComponentInChildren<DisplayMemories_FPC>().cameraSpeedFlow.Evaluate(i)));
            fpc.m_WalkSpeed = Mathf.Lerp(0, walkSpeed,
                fpc.GetComponentInChildren<DisplayMemories_FPC>().cameraSpeedFlow.Evaluate(i));
            yield return new WaitForEndOfFrame();
        }
    }

}
