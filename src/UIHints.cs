using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class UIHints : MonoBehaviour
{
    //public image/text for all hints
    public Image backImage;
    public TextMeshProUGUI backText;
    public Image subtitleImage;
    public TextMeshProUGUI subtitleText;
    public Image rotateImage;
    public TextMeshProUGUI rotateText;
    public Image exitInterludeImage;
    public TextMeshProUGUI exitInterludeText;
    public Image controlsImage;

    //to quit instantly
    private bool forceQuit;

    //running fade ins, stopped when the hints are hidden
    private Coroutine hintsFadeIn;
    private Coroutine controlsFadeIn;

    //delay in case a scene happens to close too quickly
    public bool hintsFullyFadedIn;
    public bool controlsHintsFullyFadedIn;

    //fade in rate
    public float fadeInRate = 1;

    //lists of all images and texts to fade in based on if they are turned on or off based on variables
    public List<Image> imagesToFade = new List<Image>();
    public List<TextMeshProUGUI> textsToFade = new List<TextMeshProUGUI>();

    //if we can hide hints instantly
    public bool hintsFullyFadedOut = true;
    public bool controlsHintsFullyFadedOut = true;

    /// <summary>
    /// function for when we fade in hints, will fade in hints (pass true) based on variables passed in
    /// </summary>
    /// <param name="canReturn"></param>
    /// <param name="subtitle"></param>
    /// <param name="rotate"></param>
    /// <param name="interlude"></param>
    /// <param name="controls"></param>
    public void FadeInHints(bool canReturn, bool subtitle, bool rotate, bool interlude, bool controls)
    {
        //set to false until done, so that we can tell if it's safe to fade out hints
        hintsFullyFadedOut = false;
        hintsFullyFadedIn = false;

        //stop forcing quit
        forceQuit = false;

        //clear lists
        imagesToFade.Clear();
        textsToFade.Clear();

        //fade in all hints
        if (canReturn)
        {
            imagesToFade.Add(backImage);
            textsToFade.Add(backText);
        }
        if (subtitle)
        {
            imagesToFade.Add(subtitleImage);
            textsToFade.Add(subtitleText);
        }
        if (rotate)
        {
            imagesToFade.Add(rotateImage);
            textsToFade.Add(rotateText);
        }
        if (interlude)
        {
            imagesToFade.Add(exitInterludeImage);
            textsToFade.Add(exitInterludeText);
        }
        if(controls && controlsImage)
        {
            imagesToFade.Add(controlsImage);
        }

        hintsFadeIn = StartCoroutine(fadeIn(imagesToFade, textsToFade));
    }
    
    /// <summary>
    /// function for hiding hints, will hide hints (pass true) based on variables passed in, fade variable tells us if
    /// we are going to fade basic hints out, or if we're going to force quit
    /// </summary>
    /// <param name="canReturn"></param>
    /// <param name="subtitle"></param>
    /// <param name="rotate"></param>
    /// <param name="interlude"></param>
    /// <param name="controls"></param>
    /// <param name="fade"></param>
    public void FadeOutHints(bool canReturn, bool subtitle, bool rotate, bool interlude, bool controls, bool fade = true)
    {
        //set to false until done, so we know not to fade in hints
        hintsFullyFadedOut = false;
        hintsFullyFadedIn = false;

        //immedietely set everything to invisible without a fade effect
        if (!fade)
        {
            hintsFullyFadedOut = true;
            forceQuit = true;

            backImage.color = new Color(1, 1, 1, 0);
            subtitleImage.color = new Color(1, 1, 1, 0);
            rotateImage.color = new Color(1, 1, 1, 0);
            exitInterludeImage.color = new Color(1, 1, 1, 0);
            if (controlsImage)
            {
                controlsImage.color = new Color(1, 1, 1, 0);
            }
                

            backText.color = new Color(1, 1, 1, 0);
            subtitleText.color = new Color(1, 1, 1, 0);
            rotateText.color = new Color(1, 1, 1, 0);
            exitInterludeText.color = new Color(1, 1, 1, 0);
        }
        //fade out certain hints
        else
        {
            //clear lists
            imagesToFade.Clear();
            textsToFade.Clear();

            //fade out selected hints
            if (canReturn)
            {
                imagesToFade.Add(backImage);
                textsToFade.Add(backText);
            }
            if (subtitle)
            {
                imagesToFade.Add(subtitleImage);
                textsToFade.Add(subtitleText);
            }
            if (rotate)
            {
                imagesToFade.Add(rotateImage);
                textsToFade.Add(rotateText);
            }
            if (interlude)
            {
                imagesToFade.Add(exitInterludeImage);
                textsToFade.Add(exitInterludeText);
            }
            if (controls && controlsImage)
            {
                imagesToFade.Add(controlsImage);
            }

            //a fade in still running would bring back the hints faded out here
            if (hintsFadeIn != null)
            {
                StopCoroutine(hintsFadeIn);
            }
            StartCoroutine(fadeOut(imagesToFade, textsToFade));
        }
    }

    /// <summary>
    /// fade in function for given images and texts, with a condition of force quit
    /// </summary>
    /// <param name="images"></param>
    /// <param name="texts"></param>
    /// <returns></returns>
    private IEnumerator fadeIn(List<Image> images, List<TextMeshProUGUI> texts)
    {
        //fade progress
        float t = 0f;

        //small pause for ux
        bool done = false;
        while (!done && !forceQuit)
        {
            yield return new WaitForSeconds(1f);
            done = true;
        }

        //fade in all visible images / text
        while (t < 1.0f && !forceQuit)
        {
            t += Time.deltaTime * fadeInRate;
            if (images != null)
            {
                foreach(Image image in images)
                {
                    image.color = Color.Lerp(new Color(1, 1, 1, 0), new Color(1, 1, 1, 1), t);
                }
            }
            if (texts != null)
            {
                foreach(TextMeshProUGUI text in texts)
                {
                    text.color = Color.Lerp(new Color(1, 1, 1, 0), new Color(1, 1, 1, 1), t);
                }
            }
                
            yield return new WaitForEndOfFrame();
        }

        //set to invisible for Force Quit
        if (forceQuit)
        {
            backImage.color = new Color(1, 1, 1, 0);
            subtitleImage.color = new Color(1, 1, 1, 0);
            rotateImage.color = new Color(1, 1, 1, 0);
            exitInterludeImage.color = new Color(1, 1, 1, 0);
            if (controlsImage)
            {
                controlsImage.color = new Color(1, 1, 1, 0);
            }

            backText.color = new Color(1, 1, 1, 0);
            subtitleText.color = new Color(1, 1, 1, 0);
            rotateText.color = new Color(1, 1, 1, 0);
            exitInterludeText.color = new Color(1, 1, 1, 0);

            forceQuit = false;
            hintsFullyFadedOut = true;
        }
        hintsFullyFadedIn = true;
    }

    /// <summary>
    /// fade out function for given images and texts
    /// </summary>
    /// <param name="images"></param>
    /// <param name="texts"></param>
    /// <returns></returns>
    private IEnumerator fadeOut(List<Image> images, List<TextMeshProUGUI> texts)
    {
        // local copy
        float t = 0;

        //fade out all visible images / text
        while (t < 1.0f && !forceQuit)
        {
            t += Time.deltaTime * fadeInRate;
            if (images != null)
            {
                foreach (Image image in images)
                {
                    image.color = Color.Lerp(new Color(1, 1, 1, 1), new Color(1, 1, 1, 0), t);
                }
            }
            if (texts != null)
            {
                foreach (TextMeshProUGUI text in texts)
                {
                    text.color = Color.Lerp(new Color(1, 1, 1, 1), new Color(1, 1, 1, 0), t);
                }
            }

            yield return new WaitForEndOfFrame();
        }

        //set everything to invisible
        backImage.color = new Color(1, 1, 1, 0);
        subtitleImage.color = new Color(1, 1, 1, 0);
        rotateImage.color = new Color(1, 1, 1, 0);
        exitInterludeImage.color = new Color(1, 1, 1, 0);
        if (controlsImage)
        {
            controlsImage.color = new Color(1, 1, 1, 0);
        }

        backText.color = new Color(1, 1, 1, 0);
        subtitleText.color = new Color(1, 1, 1, 0);
        rotateText.color = new Color(1, 1, 1, 0);
        exitInterludeText.color = new Color(1, 1, 1, 0);

        forceQuit = false;
        hintsFullyFadedOut = true;
    }

    //fade in controls
    public void FadeInControlsHints()
    {
        //set to false until done, so that we can tell if it's safe to fade out hints
        controlsHintsFullyFadedOut = false;
        controlsHintsFullyFadedIn = false;

        //fade in the control hints
        controlsFadeIn = StartCoroutine(fadeInControls());
    }

    //fade out controls
    public void FadeOutControlsHints(bool fade)
    {
        //set to false until done, so we know not to fade in hints
        controlsHintsFullyFadedOut = false;
        controlsHintsFullyFadedIn = false;

        //if we don't wanna fade them after
        if (!fade)
        {
            //stop a running fade in and set to fully invisible
            if (controlsFadeIn != null)
            {
                StopCoroutine(controlsFadeIn);
            }
            controlsImage.color = new Color(1, 1, 1, 0);
            controlsHintsFullyFadedOut = true;
        }
        //fade out controls
        else
        {
            //fade out the control hints
            StartCoroutine(fadeOutControls());
        }
    }

    /// <summary>
    /// fade in function for controls
    /// </summary>
    /// <returns></returns>
    private IEnumerator fadeInControls()
    {
        //fade progress
        float t = 0f;

        //small pause for ux
        bool done = false;
        while (!done)
        {
            yield return new WaitForSeconds(1f);
            done = true;
        }

        //fade in the controls image
        while (t < 1.0f)
        {
            t += Time.deltaTime * fadeInRate;

            controlsImage.color = Color.Lerp(new Color(1, 1, 1, 0), new Color(1, 1, 1, 1), t);

            yield return new WaitForEndOfFrame();
        }
        controlsHintsFullyFadedIn = true;
    }

    /// <summary>
    /// fade out function for controls
    /// </summary>
    /// <returns></returns>
    private IEnumerator fadeOutControls()
    {
        //fade progress
        float t = 0f;
        
        //fade out the controls image
        while (t < 1.0f)
        {
            t += Time.deltaTime * fadeInRate;
            
            controlsImage.color = Color.Lerp(new Color(1, 1, 1, 1), new Color(1, 1, 1, 0), t);
             
            yield return new WaitForEndOfFrame();
        }

        //set to invisible
        controlsImage.color = new Color(1, 1, 1, 0);

        controlsHintsFullyFadedOut = true;
    }
}
