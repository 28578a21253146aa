/*
 * Shows a memory as a staggered sequence of sprite sections on a UI canvas. memoryDisplay picks a
 * sprite list. Continue then gives each section Image its sprite, its size and a hold time taken
 * from the sprite name's length, and starts masterText. masterText launches one animateText per
 * section as elapsed time passes the earlier sections' fade-in and hold times. Each animateText
 * positions, fades in, holds and fades out its section by setting material properties. The shared
 * isRunning flag keeps new requests waiting until the last section finishes.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

/// <summary>
/// Display memories.
/// </summary>
public class DisplayMemoriesOld : MonoBehaviour {

    [System.Serializable]
    public class MemoryLists
    {
        public List<Sprite> memoryTextSections;
    }

    [System.Serializable]
    public class SectionCoordinates
    {
        public float[] XY;
    }

	public List<MemoryLists> memoryLists = new List<MemoryLists>();
	public List<GameObject> sections = new List<GameObject>();
	public SectionCoordinates[] sectionCoordinates;
	public AnimationCurve fadeIn;
	public AnimationCurve fadeOut;
	/// <summary>
	/// Set by masterText and cleared by the last animateText; while it is true, memoryDisplay
	/// defers new requests.
	/// </summary>
	public bool isRunning = false;
	List<Sprite> currentList;
    List<float> duration = new List<float>();
    float rate = 0.5f;
    /// <summary>
    /// Turns a sprite name's character count into seconds of hold; a 36-character name holds for 2
    /// seconds.
    /// </summary>
    private float durationMultiplier = 18;
    float x, y;

    /// <summary>
    /// Reference resolution divided by screen size, or (1, 1) when no CanvasScaler is found. A
    /// 1920x1080 reference on a 960x540 screen gives (2, 2), so animateText places a coordinate of
    /// (400, 200) at (200, 100).
    /// </summary>
    Vector2 ScreenScale
    {
        get
        {
            if (canvasScaler == null)
                canvasScaler = GetComponent<CanvasScaler>();

            if (canvasScaler)
                return new Vector2(canvasScaler.referenceResolution.x / Screen.width, canvasScaler.referenceResolution.y / Screen.height);

            return Vector2.one;
        }
    }


    /// <summary>
    /// Puts every section material in the state that a fade value of 0 produces, so sections stay
    /// hidden until they are launched.
    /// </summary>
    void Start() {
        foreach (GameObject section in sections) {
            startColor = section.GetComponent<Image>().material.color;
            startColor.a = 0;
            section.GetComponent<Image>().material.SetColor("_Color", startColor);
            section.GetComponent<Image>().material.SetFloat("_Blur", 0.05f);
            section.GetComponent<Image>().material.SetFloat("_DissolveAmount", 0f);
            section.GetComponent<Image>().material.SetFloat("_DissolveAlphaMargin", 0.5f);
        }
    }

    Color startColor;
    Color endColor;
    public CanvasScaler canvasScaler;
	public void memoryDisplay(int memoryIndex) {

        if (isRunning)
        {
            StartCoroutine(waitForPrevious(memoryIndex));
        }
        else
        {
            Continue(memoryIndex);
        }
    }

    void Continue(int memoryIndex)
    {
        currentList = memoryLists[memoryIndex].memoryTextSections;

        //Prep the duration before text is displayed
        duration.Clear();

        // Sections past the list's count keep their previous sprites and are not animated.
        for (int i = 0; i < currentList.Count; i++)
        {
            Image sectionImage = sections[i].GetComponent<Image>();
            sectionImage.sprite = currentList[i];
            sectionImage.rectTransform.sizeDelta = new Vector2(sectionImage.sprite.bounds.size.x * 100, sectionImage.sprite.bounds.size.y * 100);
            //Duration in seconds being onscreen based on number of characters
            duration.Add(currentList[i].name.Length / durationMultiplier);
        }

        StartCoroutine(masterText());
    }


    float sum;
    /// <summary>
    /// Start time of section end + 1: each section up to end adds its hold plus 1 / rate, the
    /// fade-in length. With rate 0.5 and holds [3, 1], section 1 starts at 5 s, just as section 0
    /// begins fading out, and a third section would start at 8 s.
    /// </summary>
    float SumDuration(float end)
    {
        sum = 0;
        for (int i = 0; i <= end; i++)
        {
            sum += duration[i]+(1.0f/rate);
        }
        return sum;
    }

    IEnumerator waitForPrevious(int memoryIndex)
    {
        while (isRunning)
        {
            yield return new WaitForEndOfFrame();
        }
        Continue(memoryIndex);
    }

	/// <summary>
	/// Each flag launches its section once. Only indexes 0 to 7 are checked, so sprites past the
	/// eighth are never animated. The loop ends without clearing isRunning; animateText does that.
	/// </summary>
	IEnumerator masterText ()
	{
        isRunning = true;

        float x = 0;

        bool s0Running = false, s1Running = false, s2Running = false, s3Running = false, s4Running = false, s5Running = false, s6Running = false, s7Running = false;

        while (x < SumDuration(currentList.Count - 1)+ rate)
        {
            x += Time.deltaTime;
            if (!s0Running)
            {
                s0Running = true;
                StartCoroutine(animateText(0));
            }


            if (currentList.Count > 1 && x > SumDuration(0) && !s1Running)
            {
                s1Running = true;
                StartCoroutine(animateText(1));
            }

            if (currentList.Count > 2 && x > SumDuration(1) && !s2Running)
            {
                s2Running = true;
                StartCoroutine(animateText(2));
            }

            if (currentList.Count > 3 && x > SumDuration(2) && !s3Running)
            {
                s3Running = true;
                StartCoroutine(animateText(3));
            }

            if (currentList.Count > 4 && x > SumDuration(3) && !s4Running)
            {
                s4Running = true;
                StartCoroutine(animateText(4));
            }

            if (currentList.Count > 5 && x > SumDuration(4) && !s5Running)
            {
                s5Running = true;
                StartCoroutine(animateText(5));
            }

            if (currentList.Count > 6 && x > SumDuration(5) && !s6Running)
            {
                s6Running = true;
                StartCoroutine(animateText(6));
            }

            if (currentList.Count > 7 && x > SumDuration(6) && !s7Running)
            {
                s7Running = true;
                StartCoroutine(animateText(7));
            }
            yield return new WaitForEndOfFrame();
        }

    }
    IEnumerator animateText(int Index)
    {
        float x = 0;
        float j = 0;
        float i = 0;

        sections[Index].GetComponent<RectTransform>().localPosition = new Vector2(sectionCoordinates[Index].XY[0] / ScreenScale.x, sectionCoordinates[Index].XY[1] / ScreenScale.y);

        // Both colours are rebuilt from the material's current colour each frame, so only alpha
        // changes. Blur, dissolve and alpha margin follow the same fadeIn value over 1 / rate
        // seconds.
        while (x < 1)
        {
            x += Time.deltaTime * rate;
            j = fadeIn.Evaluate(x);
            startColor = sections[Index].GetComponent<Image>().material.color;
            startColor.a = 0;
            endColor = sections[Index].GetComponent<Image>().material.color;
            endColor.a = 1;
            sections[Index].GetComponent<Image>().material.SetColor("_Color", Color.Lerp(startColor, endColor, j));
            sections[Index].GetComponent<Image>().material.SetFloat("_Blur", Mathf.Lerp(0.05f, 0, j));
            sections[Index].GetComponent<Image>().material.SetFloat("_DissolveAmount", Mathf.Lerp(0, 1, j));
            sections[Index].GetComponent<Image>().material.SetFloat("_DissolveAlphaMargin", Mathf.Lerp(0.5f, 0, j));
            yield return new WaitForEndOfFrame();
        }
        x = 1;

        yield return new WaitForSeconds(duration[Index]);

        // x runs from 1 down to 0, so fadeOut is read right to left. A curve of 0 at 1 and 1 at 0
        // fades the section from fully visible back to the hidden state Start sets.
        while (x > 0)
        {
            x -= Time.deltaTime * rate;
            i = fadeOut.Evaluate(x);
            startColor = sections[Index].GetComponent<Image>().material.color;
            startColor.a = 1;
            endColor = sections[Index].GetComponent<Image>().material.color;
            endColor.a = 0;
            sections[Index].GetComponent<Image>().material.SetColor("_Color", Color.Lerp(startColor, endColor, i));
            sections[Index].GetComponent<Image>().material.SetFloat("_Blur", Mathf.Lerp(0, 0.05f, i));
            sections[Index].GetComponent<Image>().material.SetFloat("_DissolveAmount", Mathf.Lerp(1, 0, i));
            sections[Index].GetComponent<Image>().material.SetFloat("_DissolveAlphaMargin", Mathf.Lerp(0, 0.5f, i));
            yield return new WaitForEndOfFrame();
        }

        //masterText starts at most eight sections
        if (Mathf.Min(currentList.Count, 8) - 1 == Index)
        {
            // The last launched section also ends last, because each section starts no earlier
            // than its predecessor's fade-out and every fade takes 1 / rate. Waiting requests
            // therefore resume only once every section is done.
            isRunning = false;
        }
    }
}
