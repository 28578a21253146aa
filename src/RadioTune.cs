/*
 * Lets the player tune a radio by turning the mouse or a stick. Horizontal input accumulates into
 * a 0–360 slider value, which maps to an FM frequency between 87.6 and about 109.6. Each frame the
 * frequency is sorted into a station band, and UpdateAudioSub shows that station's subtitle list
 * only when the band changes. Pressing interact while tuning calls ExitRadio, which unpauses,
 * swaps back to the game canvas and stops the kitchen clock snapshot.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.Characters.FirstPerson;
using UnityEngine.SceneManagement;
using FMODUnity;

public enum RadioStation {NONE, GARDENMUSIC, RAIN, RADIOPLAY, BOSSAMUSIC}

public class RadioTune : MonoBehaviour {

    //PUBLIC
    [Range(87.6f, 110)]
    public float FMFrequency;
    public Slider slider;
    public RadioStation radioStation = RadioStation.NONE;
    /// <summary>
    /// Holds last frame's station so a change can be detected.
    /// </summary>
    public RadioStation previousRadioStation = RadioStation.NONE;
    public FirstPersonController fpc;
    public PauseMenu pauseMenu;
    public Canvas radioCanvas;
    public Canvas UIGameCanvas;
    public AudioSubManager audioSubtitle;
    public int subBox;
    public List<int> audioSubIndexGarden = new List<int>();
    public List<int> audioSubWaitForSecondsGarden = new List<int>();
    public List<int> audioSubIndexRain = new List<int>();
    public List<int> audioSubWaitForSecondsRain = new List<int>();
    public List<int> audioSubIndexRadioPlay = new List<int>();
    public List<int> audioSubWaitForSecondsRadioPlay = new List<int>();
    public List<int> audioSubIndexBossa = new List<int>();
    public List<int> audioSubWaitForSecondsBossa = new List<int>();

    //PRIVATE
    float xRot;
    float leftStickXRot;
    float rightStickXRot;
    /// <summary>
    /// While true, input is ignored and the frequency stays where it is, but station detection
    /// still runs.
    /// </summary>
    public bool frequencyFound;

    #region Initialisation
   
    public void Start()
    {
        // xRot also starts at 0, so the slider and the accumulated rotation agree at start.
        slider.value = 0;
    }

    #endregion

    private void Update()
    {
        if (!frequencyFound)
        {
            if (InputReference.GetActiveController() == Rewired.ControllerType.Joystick)
            {
                // Each stick's input is clamped to ±1, then scaled by the saved sensitivity (1 if
                // none is saved); whichever stick moved further this frame wins, so the two sticks
                // never add together.
                leftStickXRot = Mathf.Clamp(InputReference.GetHorizontalMovementInput() * fpc.m_MouseLook.XSensitivityGAMEPAD * fpc.m_MouseLook.xRotInvert, -1, 1) * (PlayerPrefs.HasKey("sensitivity") ? PlayerPrefs.GetFloat("sensitivity") : 1);
                rightStickXRot = Mathf.Clamp(InputReference.GetHorizontalLookInput() * fpc.m_MouseLook.XSensitivityGAMEPAD * fpc.m_MouseLook.xRotInvert, -1, 1) * (PlayerPrefs.HasKey("sensitivity") ? PlayerPrefs.GetFloat("sensitivity") : 1);
                xRot += Mathf.Abs(leftStickXRot) > Mathf.Abs(rightStickXRot) ? leftStickXRot : rightStickXRot;
            }
            else
            {
                xRot += Mathf.Clamp(InputReference.GetHorizontalLookInput() * fpc.m_MouseLook.XSensitivityMOUSE * fpc.m_MouseLook.xRotInvert, -1, 1) * (PlayerPrefs.HasKey("sensitivity") ? PlayerPrefs.GetFloat("sensitivity") : 1);
            }

            // Clamping at both ends stops the dial from wrapping or building up hidden turn past
            // the limits.
            xRot = Mathf.Clamp(xRot, 0, 360);
            slider.value = xRot;

            // Slider 100 gives 87.6 + 6.1 = 93.7, inside the rain band; slider 360 gives 109.56.
            FMFrequency = (slider.value * 0.061f) + 87.6f;

            if (InputReference.HasPressedInteract()) //EXIT)
            {
                ExitRadio();
            }
        }

        previousRadioStation = radioStation;

        // Bands: below 90 is garden, 93 up to 97 is rain, 98 up to 102 is radio play, and above
        // 105 is bossa; the gaps 90–93, 97–98 and 102–105 (105 included) give NONE.
        if (FMFrequency < 90) //garden music (FRM)
        {
            radioStation = RadioStation.GARDENMUSIC; //89ish is tune
        }
        else if ((FMFrequency >= 93) && (FMFrequency < 97)) //rain (TnH)
        {
            radioStation = RadioStation.RAIN; //95ish is tune
        }
        else if ((FMFrequency >= 98) && (FMFrequency < 102)) //radio play (WT)
        {
            radioStation = RadioStation.RADIOPLAY; //100 is tune
        }
        else if ((FMFrequency > 105)) //bossa nova (ATB)
        {
            radioStation = RadioStation.BOSSAMUSIC; //108ish is tune
        }
        else
        {
            radioStation = RadioStation.NONE;
        }

        //once radio station changes show new sub
        if (previousRadioStation != radioStation)
        {
            UpdateAudioSub(radioStation);
        }
    }
            
    #region Manual Radio Control

    /// <summary>
    /// Each station passes its own index and wait lists to the shared subBox; NONE shows nothing
    /// new.
    /// </summary>
    void UpdateAudioSub(RadioStation station)
    {
        switch(station)
        {
            case RadioStation.GARDENMUSIC:
                audioSubtitle.showAudioSub(subBox, audioSubIndexGarden, audioSubWaitForSecondsGarden, false, string.Empty);
            break;

            case RadioStation.RAIN:
                audioSubtitle.showAudioSub(subBox, audioSubIndexRain, audioSubWaitForSecondsRain, false, string.Empty);
            break;

            case RadioStation.RADIOPLAY:
                audioSubtitle.showAudioSub(subBox, audioSubIndexRadioPlay, audioSubWaitForSecondsRadioPlay, false, string.Empty);
            break;

            case RadioStation.BOSSAMUSIC:
                audioSubtitle.showAudioSub(subBox, audioSubIndexBossa, audioSubWaitForSecondsBossa, false, string.Empty);
                break;

            case RadioStation.NONE:
               break;
            
            default:
                break;
        }
    }

    public void ExitRadio()
    {
        pauseMenu.paused = false;
        pauseMenu.focusPaused = false;
        pauseMenu.inAnotherUI = false;
        pauseMenu.canPause = true;
        radioCanvas.gameObject.SetActive(false);
        UIGameCanvas.gameObject.SetActive(true);
        // The snapshot instance is stopped with a fade-out and then released.
        AudioManager.instance.GetSnapshotInstance(AudioManager.Snapshots.TurnKitchenClockDown).stop(FMOD.Studio.STOP_MODE.ALLOWFADEOUT);
        AudioManager.instance.GetSnapshotInstance(AudioManager.Snapshots.TurnKitchenClockDown).release();
    }

    #endregion

}
