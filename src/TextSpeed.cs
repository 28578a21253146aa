using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using UnityEngine.SceneManagement;

public class TextSpeed : MonoBehaviour
{
    //unity slider ref
    public Slider slider;

    //reference for text adjustment
    public DisplayMemories_FPC displayMemories;    
    public GameObject text;
    public AnimationCurve fadeIn;
    public AnimationCurve fadeOut;

    //reset options button
    public Button resetOptions;

    private float duration = 0.5f;              // how long to run the animation for
    private float rate = 0.4f;                  // how fast to run through animation
    public float durationMultiplier = 16;      // duration multiplier used for calculating length of text onscreen

    public TextMeshProUGUI adjustSliderText;    // Text in settings menu used to dynamically change slider
    public bool isRunning;                      // used to determine if the example text is animating

    void Start()
    {
        //initialize text aplha
        text.GetComponent<TextMeshProUGUI>().fontMaterial.SetFloat("_FaceDilate", -1);
        StartCoroutine(animateText(duration));
    }

    void Update()
    {
        if (!isRunning)
        {
            StartCoroutine(animateText(duration));
        }            
    }

    /// <summary>
    /// function to control text animation speed - called from unity event accessed from text speed slider, in menu scene
    /// </summary>
    public void ChangeTextSpeed()
    {
        //convert text slider value to text speed multiplier float
        durationMultiplier = slider.value;

        //convert it into text speed in seconds
        duration = adjustSliderText.text.Length / durationMultiplier;

        //check we've already loaded into game (alt reason for function)
        if (SceneManager.GetActiveScene().name != "Loading")
        {
            //update text speed multiplier for displaymemories...
            displayMemories.durationMultiplier = durationMultiplier;
        }

        //turn on reset setttings option
        resetOptions.interactable = true;
    }

    /// <summary>
    /// co-routine for animating text, using face dilation to fade text in, wait, and fade out
    /// </summary>
    /// <param name="seconds"> text speed </param>
    /// <returns></returns>
    public IEnumerator animateText(float seconds)
    {
        //determine if text is animating
        isRunning = true;

        // local copy
        float i = 0;

        //curve for fade up and fade out
        float up = 0f;
        float down = 0f;

        //fade in
        while (i < 1.0f)
        {
            i += Time.deltaTime * rate;
            up = fadeIn.Evaluate(i);

            //change text dilation
            text.GetComponent<TextMeshProUGUI>().fontMaterial.SetFloat("_FaceDilate", Mathf.Lerp(-1, 0.11f, up));
            yield return new WaitForEndOfFrame();
        }

        //ensure the value is set to 1
        i = 1f;

        //... wait duration
        yield return new WaitForSeconds(seconds);

        //do fade out
        while (i > 0f)
        {
            i -= Time.deltaTime * rate;
            down = fadeOut.Evaluate(i);

            //change text dilation
            text.GetComponent<TextMeshProUGUI>().fontMaterial.SetFloat("_FaceDilate", Mathf.Lerp(0.11f, -1, down));
            yield return new WaitForEndOfFrame();
        }

        //animation complete
        isRunning = false;
    }
}
