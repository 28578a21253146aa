using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using UnityEngine.SceneManagement;

public class TextSizeAndContrast : MonoBehaviour
{
    //reference to move memories
    public DisplayMemories_FPC displayMemories;
    public DisplayMemories stargazingOneDisplayMemories;
    public DisplayMemories stargazingTwoDisplayMemories;
    public DisplayMemories stargazingThreeDisplayMemories;
    public PlayerDetectAndInteract playerDetectAndInteract;

    //size setup
    [Header("Size")]
    public Slider textSizeSlider;

    //reset options button
    public Button resetOptions;

    [Header("Contrast")]
    public Toggle highContrastToggle;

    [Header("Text")]
    public TextMeshProUGUI textSizeExample;
    //get memory thoughts and positional memory text that will need to update when text size is adjusted
    public List<TextMeshProUGUI> tmpro_memoryThoughts = new List<TextMeshProUGUI>();
    public List<TextMeshProUGUI> tmpro_detectAndInteract = new List<TextMeshProUGUI>();
    public List<TextMeshProUGUI> tmpro_RainScenes = new List<TextMeshProUGUI>();
    public List<TextMeshProUGUI> tmpro_StargazingScenes = new List<TextMeshProUGUI>();
    public List<TextMeshProUGUI> tmpro_AudioSubs = new List<TextMeshProUGUI>();
    public List<TextMeshProUGUI> tmpro_EnvironmentalSubtitles = new List<TextMeshProUGUI>();

    [Header("Text Highlights")]
    //get highlight text
    public List<TextMeshProUGUI> tmpro_memoryThoughtsHighlight = new List<TextMeshProUGUI>();
    public List<TextMeshProUGUI> tmpro_detectAndInteractHighlight = new List<TextMeshProUGUI>();
    public List<TextMeshProUGUI> tmpro_RainScenesHighlight = new List<TextMeshProUGUI>();
    public List<TextMeshProUGUI> tmpro_StargazingScenesHighlight = new List<TextMeshProUGUI>();
    public List<TextMeshProUGUI> tmpro_AudioSubsHighlight = new List<TextMeshProUGUI>();
    public List<TextMeshProUGUI> tmpro_EnvironmentalSubtitlesHighlight = new List<TextMeshProUGUI>();

    public void ChangeTextSize()
    {
        //get slider value and save it to text size in savemanager
        SaveManager.Save_Menu_TextSize(textSizeSlider.value);

        //apply text size to example in settings menu
        textSizeExample.fontSize = textSizeSlider.value;

        //update text size for all already initialized memory thoughts
        if (SceneManager.GetActiveScene().name != "Loading")
        {
            UpdateTextSize();
        }
        //turn on option reset
        resetOptions.interactable = true;
    }

    //changes contrast
    public void ChangeTextContrast()
    {
        //save toggle value to saveManager
        if (highContrastToggle.isOn)
        {
            SaveManager.Save_Menu_TextContrast(1);
        }
        else
        {
            SaveManager.Save_Menu_TextContrast(0);
        }
        
        //update change if not on main menu because changes happen in each scene
        if (SceneManager.GetActiveScene().name != "Loading")
        {
            //check contrast for memory thought manager
            if (PlayerPrefs.GetInt("textContrast") == 0)
            {
                UpdateTextContrast(false);
            }
            else if (PlayerPrefs.GetInt("textContrast") == 1)
            {
                UpdateTextContrast(true);
            }
        }
        
        //turn on option reset
        resetOptions.interactable = true;
    }

    public void UpdateTextSize()
    {
        //if in memory thoughts
        if(tmpro_memoryThoughts != null)
        {
            foreach(TextMeshProUGUI g in tmpro_memoryThoughts)
            {
                g.fontSize = PlayerPrefs.GetFloat("textSize");
            }
            foreach (TextMeshProUGUI g in tmpro_memoryThoughtsHighlight)
            {
                g.fontSize = PlayerPrefs.GetFloat("textSize");
            }
        }

        //if in detect and interact text size
        if(tmpro_detectAndInteract != null)
        {
            foreach (TextMeshProUGUI g in tmpro_detectAndInteract)
            {
                g.fontSize = PlayerPrefs.GetFloat("textSize") * 0.75f;
            }
            foreach (TextMeshProUGUI g in tmpro_detectAndInteractHighlight)
            {
                g.fontSize = PlayerPrefs.GetFloat("textSize") * 0.75f;
            }
        }

        //if in environmental subtitle text size
        if (tmpro_EnvironmentalSubtitles != null)
        {
            foreach (TextMeshProUGUI g in tmpro_EnvironmentalSubtitles)
            {
                g.fontSize = PlayerPrefs.GetFloat("textSize") * 0.75f;
            }
            foreach (TextMeshProUGUI g in tmpro_EnvironmentalSubtitlesHighlight)
            {
                g.fontSize = PlayerPrefs.GetFloat("textSize") * 0.75f;
            }
        }

        //if in Rain scene text size
        if (tmpro_RainScenes != null)
        {
            foreach (TextMeshProUGUI g in tmpro_RainScenes)
            {
                g.fontSize = PlayerPrefs.GetFloat("textSize");
            }
            foreach (TextMeshProUGUI g in tmpro_RainScenesHighlight)
            {
                g.fontSize = PlayerPrefs.GetFloat("textSize");
            }
        }

        //if in stargazing scene text size
        if (tmpro_StargazingScenes != null)
        {
            foreach (TextMeshProUGUI g in tmpro_StargazingScenes)
            {
                g.fontSize = PlayerPrefs.GetFloat("textSize");
            }
            foreach (TextMeshProUGUI g in tmpro_StargazingScenesHighlight)
            {
                g.fontSize = PlayerPrefs.GetFloat("textSize");
            }
        }

        //if in audio subs scene
        if (tmpro_AudioSubs != null)
        {
            foreach (TextMeshProUGUI g in tmpro_AudioSubs)
            {
                g.fontSize = PlayerPrefs.GetFloat("textSize") * 0.75f;
            }
            foreach (TextMeshProUGUI g in tmpro_AudioSubsHighlight)
            {
                g.fontSize = PlayerPrefs.GetFloat("textSize") * 0.75f;
            }
        }
    }

    public void UpdateTextContrast(bool highContrast)
    {
        //if displaymemories is not null
        if (displayMemories)
        {
            displayMemories.highContrast = highContrast;
        }

        if (stargazingOneDisplayMemories)
        {
            stargazingOneDisplayMemories.highContrast = highContrast;
        }

        if (stargazingTwoDisplayMemories)
        {
            stargazingTwoDisplayMemories.highContrast = highContrast;
        }

        if (stargazingThreeDisplayMemories)
        {
            stargazingThreeDisplayMemories.highContrast = highContrast;
        }

        //same for player detect and interact
        if (playerDetectAndInteract)
        {
            playerDetectAndInteract.highContrast = highContrast;
        }

        //if enviromental subtitles are turned on
        if (tmpro_EnvironmentalSubtitles != null)
        {
            //if high contrast is true set all to active
            if(highContrast == true)
            {
                foreach (TextMeshProUGUI g in tmpro_EnvironmentalSubtitles)
                {
                    g.gameObject.SetActive(true);
                }
            }
            //otherwise hide all for language 1
            else if (GlobalReferences.language == 1)
            {
                foreach (TextMeshProUGUI g in tmpro_EnvironmentalSubtitles)
                {
                    g.gameObject.SetActive(false);
                }
            }
        }
        if (tmpro_EnvironmentalSubtitlesHighlight != null)
        {
            //if high contrast is true set all to active
            if (highContrast == true)
            {
                foreach (TextMeshProUGUI g in tmpro_EnvironmentalSubtitlesHighlight)
                {
                    g.gameObject.SetActive(true);
                }
            }
            //otherwise hide all for language 1
            else if (GlobalReferences.language == 1)
            {
                foreach (TextMeshProUGUI g in tmpro_EnvironmentalSubtitlesHighlight)
                {
                    g.gameObject.SetActive(false);
                }
            }
        }
    }
}
