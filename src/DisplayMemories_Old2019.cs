/*
 * Shows a memory as staggered lines of UI text read from a CSV file in StreamingAssets, while
 * scaling the player's walk speed and fading a cloud vignette. memoryDisplay resets the section
 * materials and calls Continue. Continue finds the row for the memory index, fills up to seven
 * Text sections, builds per-section hold times, then starts masterText and cloudVignetteFade.
 * masterText advances a pause-aware clock, launches one animateText per section as the earlier
 * sections' times pass, and drives walk speed along a curve. forceQuit cuts the running coroutines
 * short, and isRunning holds new requests until the sequence ends.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine.UI;
using UnityStandardAssets.Characters.FirstPerson;


public class DisplayMemories_Old2019 : MonoBehaviour {

    public FirstPersonController fpc;
    public PauseMenu pauseMenu;

    public List<GameObject> sectionsA = new List<GameObject>();
    public AnimationCurve walkSpeedFlow;
    public AnimationCurve cloudVignetteCurve;
    float x, y;
    List<float> duration = new List<float>();
    public AnimationCurve fadeIn;
    public AnimationCurve fadeOut;
    /// <summary>
    /// Set by masterText and cleared by the last animateText, or as soon as masterText or an ending
    /// animateText sees forceQuit.
    /// </summary>
    public bool isRunning = false;
    /// <summary>
    /// Fade-ins advance at rate * 1.5 per second, taking about 1.67 s, and fade-outs at rate,
    /// taking 2.5 s. SumDuration spaces sections by 1 / rate - 1 = 1.5 s plus each hold.
    /// </summary>
    float rate = 0.4f;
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
    /// Divides the trimmed cell length into seconds of hold; a 32-character cell holds for 2
    /// seconds.
    /// </summary>
    public float durationMultiplier = 16;
    float walkSpeed;
    public Renderer cloudVignette;

    [HideInInspector]
    public bool forceQuit;


    void Start() {

        if (cloudVignette) {
            cloudVignette.material.SetFloat("_DissolveAmount", 0);
        }

        foreach (GameObject section in sectionsA)
        {
            startColor = section.GetComponent<Text>().material.color;
            startColor.a = 0;
            section.GetComponent<Text>().material.SetColor("_Color", startColor);
            section.GetComponent<Text>().material.SetFloat("_Blur", 0.04f);
            section.GetComponent<Text>().material.SetFloat("_DissolveAmount", 0.3f);
            section.GetComponent<Text>().material.SetFloat("_DissolveAlphaMargin", 0);
        }
    }

    Color startColor, endColor;
    public CanvasScaler canvasScaler;
    public void memoryDisplay(int memoryIndex) {

        forceQuit = false;

        // A different memory requested during a run waits for the run to finish; a repeat of the
        // current memory is ignored.
        if (isRunning) {

            if (currentMemoryIndex != memoryIndex) {
                StartCoroutine(waitForPrevious(memoryIndex));
            }
        }
        else if (!isRunning) {
            foreach (GameObject section in sectionsA)
            {
                startColor = section.GetComponent<Text>().material.color;
                startColor.a = 0;
                section.GetComponent<Text>().material.SetColor("_Color", startColor);
                section.GetComponent<Text>().material.SetFloat("_Blur", 0.04f);
                section.GetComponent<Text>().material.SetFloat("_DissolveAmount", 0.3f);
                section.GetComponent<Text>().material.SetFloat("_DissolveAlphaMargin", 0);
            }

            currentMemoryIndex = memoryIndex;

            Continue(memoryIndex);
        }
    }
    [HideInInspector]
    public int currentMemoryIndex;
    string[] mlines;

    /// <summary>
    /// Turns a comma-separated line into a tab-separated one, keeping commas that sit between quote
    /// pairs. Each pair's opening quote is kept and its closing quote dropped, so 1,x,"a, b",c
    /// becomes 1, x, "a, b and c joined by tabs, and Continue trims the stray quote. The loop ends
    /// at the pair whose closing quote is the last quote in the line. Any text after that quote is
    /// converted as well.
    /// </summary>
    string FormatCSV(string line)
    {
        if (!line.Contains("\""))
        {
            line = line.Replace(',', '\t');
        }
        else
        {
           
            int start = 0;
            bool finished = false;
            string lineBuffer = string.Empty;
            
            int start_Idx = 0;
            int stop_Idx = 0;

            while (!finished)
            {
                start_Idx = line.IndexOf('"', start);
                stop_Idx = line.IndexOf('"', start_Idx + 1);
                // Commas before the opening quote become tabs. The quoted part, from the opening
                // quote up to but not including the closing quote, is copied unchanged.
                lineBuffer += line.Substring(start, start_Idx - start).Replace(',', '\t');
                lineBuffer += line.Substring(start_Idx, stop_Idx - start_Idx);
                if (line.LastIndexOf('"', line.Length - 1) != line.IndexOf('"', start_Idx + 1))
                {
                    start = stop_Idx + 1;
                }
                else
                {
                    finished = true;
                }
            }
            if (stop_Idx < line.Length - 1)
            {
                lineBuffer += line.Substring(stop_Idx + 1, line.Length - stop_Idx - 1).Replace(',', '\t');
            }

            line = lineBuffer;
        }

        return line;
    }

    void Continue(int memoryIndex) {

        duration.Clear();

        // Reads line by line and stops at the first row whose first field equals the index written
        // as a string.
        StreamReader reader = new StreamReader((Path.Combine(Application.streamingAssetsPath, "BIF-MemoryText.csv")));
        string line = string.Empty;
        string[] data = new string[8];

        while ((line = reader.ReadLine()) != null)
        {
            data = FormatCSV(line).Split('\t');

            if (data[0] == memoryIndex.ToString())
            {
                // Columns 2 to 8 feed sections 0 to 6, so sectionsA needs at least seven entries
                // and the row at least nine fields.
                for (int i = 2; i < 9; i++)
                {

                    sectionsA[i-2].GetComponent<Text>().text = data[i].TrimStart('"').TrimEnd('"');

                    // Trailing empty cells add no hold, so duration.Count ends one past the last
                    // non-empty cell and masterText animates no further. A cell holding only
                    // quotes passes this check but gets a zero hold.
                    if (data[i].Length > 0)
                    {
                        //an empty section before this one keeps its place with no hold
                        while (duration.Count < i - 2)
                        {
                            duration.Add(0);
                        }
                        duration.Add((data[i].TrimStart('"').TrimEnd('"')).Length / durationMultiplier);
                    }
                }
                break;
            }
        }
        reader.Close();


        // With no matching row, or only empty cells, no text sequence starts, but the vignette
        // fade still runs.
        if (duration.Count > 0)
        {
            StartCoroutine(masterText());
        }



        if (cloudVignette)
        {
            StartCoroutine(cloudVignetteFade());
        }
    }

    float sum;
    /// <summary>
    /// Start time of section end + 1: each section up to end adds its hold plus 1.5 s. Holds [2, 0,
    /// 1] start sections at 0, 3.5 and 5 s, and masterText runs to 7.5 + rate = 7.9 s. Each start
    /// falls about 0.17 s before the previous section's fade-in and hold end.
    /// </summary>
    float SumDuration(float end) {
        sum = 0;
        for (int i = 0; i <= end; i++) {
            sum += duration[i] + (1.0f / rate)-1;
        }
        return sum;
    }

    IEnumerator waitForPrevious(int memoryIndex) {
        while (isRunning) {
            yield return new WaitForEndOfFrame();
        }
        Continue(memoryIndex);
        currentMemoryIndex = memoryIndex;
    }

    /// <summary>
    /// Advances at 0.23 per second and reaches 1 after about 4.3 s, with no pause check. The curve
    /// value goes to _DissolveAmount, and negative values are replaced by 0.
    /// </summary>
    IEnumerator cloudVignetteFade() {

        float i = 0;
        while (i < 1) {
            i += Time.deltaTime*0.23f;
            cloudVignette.material.SetFloat("_DissolveAmount", cloudVignetteCurve.Evaluate(i));

            if (cloudVignette.material.GetFloat("_DissolveAmount") < 0) {
                cloudVignette.material.SetFloat("_DissolveAmount", 0);
            }

            yield return new WaitForEndOfFrame();
        }
    }
    IEnumerator masterText ()
    {
        isRunning = true;
        // The total is fixed at start. Elapsed x grows only while unpaused, or while paused with
        // focusPaused set.
        float x = 0, totalTime = SumDuration(duration.Count - 1) + rate;
        bool s0Running = false, s1Running = false, s2Running = false, s3Running = false, s4Running = false, s5Running = false, s6Running = false, s7Running = false;
        if (fpc)
        {
            walkSpeed = fpc.maxWalkSpeed;
        }

        while (x < totalTime)
        {
            // forceQuit makes the clock run 100 times faster, so the loop ends within a few
            // frames. It also clears isRunning at once and blocks further launches.
            if (forceQuit)
            {
                if ((pauseMenu.paused && pauseMenu.focusPaused) || !pauseMenu.paused)
                {
                    x += Time.deltaTime * 100;
                }
                isRunning = false;
            }
            else
            {
                if ((pauseMenu.paused && pauseMenu.focusPaused) || !pauseMenu.paused)
                {
                    x += Time.deltaTime;
                }
            }

            if (fpc)
            {
                // Walk speed follows walkSpeedFlow over the fraction of the sequence elapsed, from
                // 0 up to the speed captured at start. It is reset to maxWalkSpeed after the loop.
                fpc.m_WalkSpeed = Mathf.Lerp(0, walkSpeed, walkSpeedFlow.Evaluate(x / totalTime));
            }

            if (!s0Running && !forceQuit)
            {
                s0Running = true;
                StartCoroutine(animateText(0));
            }


            if (duration.Count > 1 && x > SumDuration(0) && !s1Running && !forceQuit)
            {
                s1Running = true;
                StartCoroutine(animateText(1));
            }

            if (duration.Count > 2 && x > SumDuration(1) && !s2Running && !forceQuit)
            {
                s2Running = true;
                StartCoroutine(animateText(2));
            }

            if (duration.Count > 3 && x > SumDuration(2) && !s3Running && !forceQuit)
            {
                s3Running = true;
                StartCoroutine(animateText(3));
            }

            if (duration.Count > 4 && x > SumDuration(3) && !s4Running && !forceQuit)
            {
                s4Running = true;
                StartCoroutine(animateText(4));
            }

            if (duration.Count > 5 && x > SumDuration(4) && !s5Running && !forceQuit)
            {
                s5Running = true;
                StartCoroutine(animateText(5));
            }

            if (duration.Count > 6 && x > SumDuration(5) && !s6Running && !forceQuit)
            {
                s6Running = true;
                StartCoroutine(animateText(6));
            }

            if (duration.Count > 7 && x > SumDuration(6) && !s7Running && !forceQuit)
            {
                s7Running = true;
                StartCoroutine(animateText(7));
            }
            yield return new WaitForEndOfFrame();
        }

        if (fpc)
        {
            fpc.m_WalkSpeed = fpc.maxWalkSpeed;
        }
    }

    IEnumerator animateText(int Index) {

        float x = 0;
        float j = 0;
        float i = 0;

        while (x < 1 ) {
            // forceQuit abandons the fade-in where it stands and skips the hold. The fade-out
            // below then runs ten times faster from x = 1.
            if (forceQuit)
            {
                break;
            }
            if ((pauseMenu.paused && pauseMenu.focusPaused) || !pauseMenu.paused)
            {
                x += Time.deltaTime * rate *1.5f;
            }
            j = fadeIn.Evaluate(x);
            startColor = sectionsA[Index].GetComponent<Text>().material.color;
            startColor.a = 0;
            endColor = sectionsA[Index].GetComponent<Text>().material.color;
            endColor.a = 1;
            sectionsA[Index].GetComponent<Text>().material.SetColor("_Color", Color.Lerp(startColor, endColor, j));
            sectionsA[Index].GetComponent<Text>().material.SetFloat("_Blur", Mathf.Lerp(0.04f, 0, j));
            sectionsA[Index].GetComponent<Text>().material.SetFloat("_DissolveAmount", Mathf.Lerp(0.3f, 1, j));
            sectionsA[Index].GetComponent<Text>().material.SetFloat("_DissolveAlphaMargin", Mathf.Lerp(0, 0.06f, j));
            yield return new WaitForEndOfFrame();
        }
        x = 1;

        if (!forceQuit)
        {
            yield return new WaitForSeconds(duration[Index]);
        }

        while (x > 0 ) {
            if ((pauseMenu.paused && pauseMenu.focusPaused) || !pauseMenu.paused)
            { 
                if (forceQuit)
                {
                    x -= Time.deltaTime * rate * 10;

                }
                else
                {
                    x -= Time.deltaTime * rate;
                }
            }
            i = fadeOut.Evaluate(x);

            // Unlike in the fade-in, startColor keeps the material's current alpha, so each frame
            // lerps from the alpha already set toward 0. The result compounds over frames instead
            // of following fadeOut directly.
            startColor = sectionsA[Index].GetComponent<Text>().material.color;

            endColor = sectionsA[Index].GetComponent<Text>().material.color;
            endColor.a = 0;
            sectionsA[Index].GetComponent<Text>().material.SetColor("_Color", Color.Lerp(startColor, endColor, i));
            sectionsA[Index].GetComponent<Text>().material.SetFloat("_Blur", Mathf.Lerp(0, 0.04f, i));
            sectionsA[Index].GetComponent<Text>().material.SetFloat("_DissolveAmount", Mathf.Lerp(1, 0.3f, i));
            sectionsA[Index].GetComponent<Text>().material.SetFloat("_DissolveAlphaMargin", Mathf.Lerp(0.06f, 0, i));
            yield return new WaitForEndOfFrame();
        }

        // With forceQuit, every section clears isRunning as it ends. Otherwise the last launched
        // section clears it; that section also finishes last, because each section starts 1.5 s
        // plus the previous hold after its predecessor.
        if ((duration.Count - 1 == Index) || (forceQuit)) {
            isRunning = false;
        }
    }
}
