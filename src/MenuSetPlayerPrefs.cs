/*
 * Fills the audio, graphics and controller widgets from PlayerPrefs on start, and writes a default
 * for each missing key so later reads find one.
 */
using UnityEngine;
using UnityEngine.Rendering;
using UnityEngine.UI;

public class MenuSetPlayerPrefs : MonoBehaviour
{
    [Header("Audio Settings")]
    public Slider audioVolume;
    public Toggle audioSubtitles;

    [Header("Graphics Settings")]
    public Toggle fullScreen;
    public Slider graphicsQuality;
    public Toggle highContrast;
    public Slider textSize;

    [Header("Controller Settings")]
    public Slider sensitivity;
    public Toggle invertX;
    public Toggle invertY;

    // Start is called before the first frame update.
    void Start()
    {
        LoadMenuSettings();
    }

    public void LoadMenuSettings()
    {
        // Assigning a slider value or a toggle isOn raises its change event, so any handlers on
        // these widgets also run during loading.
        if (PlayerPrefs.HasKey("audioVolume"))
        {
            audioVolume.value = PlayerPrefs.GetFloat("audioVolume");
        }
        else
        {
            audioVolume.value = 1f;
            PlayerPrefs.SetFloat("audioVolume", 1f);
        }

        if (PlayerPrefs.HasKey("audioSubtitles"))
        {
            // Booleans are stored as ints: only 1 reads as on, and any other stored value reads as
            // off.
            if (PlayerPrefs.GetInt("audioSubtitles") == 1)
            {
                audioSubtitles.isOn = true;
            }
            else
            {
                audioSubtitles.isOn = false;
            }
        }
        else
        {
            audioSubtitles.isOn = false;
            PlayerPrefs.SetInt("audioSubtitles", 0);
        }

        if (PlayerPrefs.HasKey("graphicsQuality"))
        {
            graphicsQuality.value = PlayerPrefs.GetInt("graphicsQuality");
        }
        else
        {
            // The default quality of 3 is stored as is; the slider clamps its shown value to its
            // own configured range.
            graphicsQuality.value = 3;
            PlayerPrefs.SetInt("graphicsQuality", 3);
        }

        if (PlayerPrefs.HasKey("fullScreen"))
        {
            if (PlayerPrefs.GetInt("fullScreen") == 1)
            {
                fullScreen.isOn = true;
            }
            else
            {
                fullScreen.isOn = false;
            }
        }
        else
        {
            // With no stored choice, both the toggle and the saved key follow the window mode the
            // game started in.
            if (Screen.fullScreen == true)
            {
                fullScreen.isOn = true;
                PlayerPrefs.SetInt("fullScreen", 1);
            }
            else
            {
                fullScreen.isOn = false;
                PlayerPrefs.SetInt("fullScreen", 0);
            }
        }

        if (PlayerPrefs.HasKey("textContrast"))
        {
            if (PlayerPrefs.GetInt("textContrast") == 1)
            {
                highContrast.isOn = true;
            }
            else
            {
                highContrast.isOn = false;
            }
        }
        else
        {
            highContrast.isOn = false;
            PlayerPrefs.SetInt("textContrast", 0);
        }

        if (PlayerPrefs.HasKey("textSize"))
        {
            textSize.value = PlayerPrefs.GetFloat("textSize");
        }
        else
        {
            // The defaults of text size 48 and sensitivity 2 are written only when those keys are
            // absent.
            textSize.value = 48;
            PlayerPrefs.SetFloat("textSize", 48);
        }

        if (PlayerPrefs.HasKey("sensitivity"))
        {
            sensitivity.value = PlayerPrefs.GetFloat("sensitivity");
        }
        else
        {
            sensitivity.value = 2;
            PlayerPrefs.SetFloat("sensitivity", 2);
        }

        // Invert flags use -1 for inverted; a missing key is saved as 1, the not-inverted value,
        // and the toggle shows off.
        if (PlayerPrefs.HasKey("invertX"))
        {
            if (PlayerPrefs.GetInt("invertX") == -1)
            {
                invertX.isOn = true;
            }
            else
            {
                invertX.isOn = false;
            }
        }
        else
        {
            invertX.isOn = false;
            PlayerPrefs.SetInt("invertX", 1);
        }

        if (PlayerPrefs.HasKey("invertY"))
        {
            if (PlayerPrefs.GetInt("invertY") == -1)
            {
                invertY.isOn = true;
            }
            else
            {
                invertY.isOn = false;
            }
        }
        else
        {
            invertY.isOn = false;
            PlayerPrefs.SetInt("invertY", 1);
        }
    }
}
