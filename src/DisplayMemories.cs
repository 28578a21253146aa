/*
 * Shows a "memory" as a timed sequence of up to eight captions, each read from one row of a
 * per-language CSV file in StreamingAssets. memoryDisplay picks the row (queuing behind any memory
 * still playing), Continue fills the paired caption objects and picks fonts and alignment from
 * speaker prefixes, and masterText starts the chain. animateText then fades each section in,
 * starts its voice-over, holds for the clip length, fades out and starts the next section. The
 * isRunning flag is shared by all three stages and gates new requests. An optional cloud vignette
 * dissolves in at the start of a memory and out after the last section.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System.IO;
using TMPro;
public class DisplayMemories : MonoBehaviour
{
    public PauseMenu pauseMenu;
    /// <summary>
    /// sectionsA and sectionsHighlight are indexed in parallel, one slot per CSV column 1 to 8, and
    /// Continue writes slots 0 to 7 unconditionally, so both lists need at least eight entries. A
    /// section whose object name contains "Pre" gets top alignment, and the name of sectionsA[0]
    /// decides which vignette plays.
    /// </summary>
    public List<GameObject> sectionsA;
    public List<GameObject> sectionsHighlight;


    public VoiceOver voiceOver;

    public AnimationCurve cloudVignetteCurveIn;
    public AnimationCurve cloudVignetteCurveOut;
    public AnimationCurve fadeIn;
    public AnimationCurve fadeOut;


    /// <summary>
    /// Fade progress per second of unpaused time; at 0.4 each fade-in and each fade-out of a
    /// section takes 2.5 seconds.
    /// </summary>
    public float rate = 0.4f;

    public GameObject cloudVignettePre;
    public GameObject cloudVignettePost;

    /// <summary>
    /// One flag per slot, set true when that CSV column is empty; Start fills the eight entries
    /// that Continue indexes, so Start must run before any memoryDisplay call.
    /// </summary>
    private List<bool> sDone = new List<bool>();
    public bool highContrast;
    /// <summary>
    /// 99 is a sentinel for "not yet found"; Continue replaces it with the index of the first empty
    /// slot, or 8 when all eight columns hold text.
    /// </summary>
    public int endIndex = 8;
    public bool isRunning = false;
    /// <summary>
    /// Row key of the memory on screen, also passed to voiceOver.PlayVOClip to pick each section's
    /// clip.
    /// </summary>
    public int currentMemoryIndex;

    /// <summary>
    /// Count of non-empty columns in the loaded row; animateText ends the run after section
    /// numberOfSections - 1 instead of chaining further.
    /// </summary>
    private int numberOfSections;
    private float sum;
    private Color startColor;
    private Color endColor;

    /// <summary>
    /// Reference resolution divided by the actual screen size, e.g. a 1920x1080 reference on a
    /// 3840x2160 screen gives (0.5, 0.5); returns (1, 1) when no CanvasScaler is assigned or found
    /// on this object.
    /// </summary>
    private Vector2 ScreenScale
    {
        get
        {

            if (canvasScaler == null)
            {
                canvasScaler = GetComponent<CanvasScaler>();
            }
            if (canvasScaler)
            {
                return new Vector2(canvasScaler.referenceResolution.x / Screen.width, canvasScaler.referenceResolution.y / Screen.height);
            }
            else
            {
                return Vector2.one;
            }
        }
    }
    /// <summary>
    /// Per-slot face dilation and outline width reached at full fade-in, set by speaker in
    /// Continue; a slot whose text has no speaker prefix keeps whatever value it last held,
    /// starting at 0.
    /// </summary>
    private float[] dilations = new float[8];
    private float[] outlines = new float[8];

    public CanvasScaler canvasScaler;



    float x = 0;
    float y = 0;
    public float cloudVignetteMultiplier = 1;

    private bool go;
    private bool increaseWalkSpeed;
    private float walkSpeedX;
    public bool starGazingScene;
    /// <summary>
    /// Font of the most recent speaker-tagged section, reused for the untagged sections after it
    /// and kept from one memory to the next.
    /// </summary>
    private TMP_FontAsset currentFont;
    public string auntieFont;
    public string sunitaFont;
    public string dylanFont;

    /// <summary>
    /// Puts every section into its hidden state: face alpha 0, dilation -1 and outline 0. Outline
    /// softness is set only outside high-contrast mode.
    /// </summary>
    void Start()
    {
        sDone.Add(false);
        sDone.Add(false);
        sDone.Add(false);
        sDone.Add(false);
        sDone.Add(false);
        sDone.Add(false);
        sDone.Add(false);
        sDone.Add(false);
        for (int i = 0; i < sDone.Count; i++)
        {
            sDone[i] = false;
        }


        // Both vignettes start with a dissolve amount of zero, before any fade has run.
        if(cloudVignettePre)
        {
            cloudVignettePre.GetComponent<Image>().material.SetFloat("_DissolveAmount", 0);
        }
        if(cloudVignettePost)
        {
            cloudVignettePost.GetComponent<Image>().material.SetFloat("_DissolveAmount", 0);
        }
        
        foreach (GameObject section in sectionsA)
        {
            startColor = section.GetComponent<TextMeshProUGUI>().fontMaterial.GetColor("_FaceColor");
            startColor.a = 0;
            section.GetComponent<TextMeshProUGUI>().fontMaterial.SetColor("_FaceColor", startColor);
            section.GetComponent<TextMeshProUGUI>().fontMaterial.SetFloat("_FaceDilate", -1);
            section.GetComponent<TextMeshProUGUI>().fontMaterial.SetFloat("_OutlineWidth", 0);
            
            if (!highContrast)
            {
              section.GetComponent<TextMeshProUGUI>().fontMaterial.SetFloat("_OutlineSoftness", .35f);
            }
        }
    }

    void Update()
    {
        // go latches true on the first interact press made while the pause menu is closed; nothing
        // here resets it.
        if (!go && InputReference.HasPressedInteract() && !pauseMenu.paused)
        {
            go = true;
        }
    }

    /// <summary>
    /// Entry point for showing a memory. A request for the memory already running is ignored. A
    /// request for a different memory waits in waitForPrevious until the current one finishes.
    /// </summary>
    public void memoryDisplay(int memoryIndex)
    {
        if (isRunning)
        {
            if (currentMemoryIndex != memoryIndex)
            {
                StartCoroutine(waitForPrevious(memoryIndex));
            }
        }
        else if (!isRunning)
        {
            // The sentinel is reset before every load so that Continue records the first empty
            // slot of this row and not one left from an earlier row.
            endIndex = 99;
            currentMemoryIndex = memoryIndex;
            Continue(memoryIndex);
        }
    }

    /// <summary>
    /// Loads the CSV row for memoryIndex into the section objects, resets their materials to
    /// hidden, starts the vignette fade-in and launches masterText.
    /// </summary>
    void Continue(int memoryIndex)
    {
        numberOfSections = 0;
        for (int i = 0; i < 8; i++)
        {
            sDone[i] = false;
        }

        // The file name includes GlobalReferences.language, so each language reads its own CSV;
        // StreamReader throws if that file is absent.
        string sPath = Path.Combine(Application.streamingAssetsPath, "BIF-MemoryText - Language-" + GlobalReferences.language + ".csv");
        StreamReader strReader = new StreamReader(sPath);
        string line = string.Empty;
        while ((line = strReader.ReadLine()) != null)
        {
            // Each line goes through CSVParser.FormatCSV and is then split on ';'. Field 0 is the
            // memory key and fields 1 to 8 are the section texts, so a matching row needs at least
            // nine fields or the indexing below throws.
            string[] data = CSVParser.FormatCSV(line).Split(';');

            if (data[0] == memoryIndex.ToString())
            {
                for (int i = 1; i < 9; i++)
                {
                    if (data[i] != string.Empty && data[i] != null)
                    {
                        numberOfSections++;
                    }

                    // Surrounding quote characters are trimmed. The highlight text written here is
                    // replaced at the end of this iteration by the speaker-stripped version.
                    sectionsA[i - 1].GetComponent<TextMeshProUGUI>().text = data[i].TrimStart('"').TrimEnd('"');
                    sectionsHighlight[i - 1].GetComponent<TextMeshProUGUI>().text = data[i].TrimStart('"').TrimEnd('"');
                    // Speaker prefixes are tested in order Leela Auntie, Sunita, Dylan, and the
                    // first match wins. The prefix and its following space are removed, and the
                    // font is loaded from Resources using the path held in the matching inspector
                    // field.
                    if (sectionsA[i - 1].GetComponent<TextMeshProUGUI>().text.Contains("Leela Auntie:"))
                    {
                        sectionsA[i - 1].GetComponent<TextMeshProUGUI>().text = sectionsA[i - 1].GetComponent<TextMeshProUGUI>().text.Replace("Leela Auntie: ", string.Empty);
                        sectionsA[i - 1].GetComponent<TextMeshProUGUI>().font = Resources.Load(auntieFont, typeof(TMP_FontAsset)) as TMP_FontAsset;
                        sectionsHighlight[i - 1].GetComponent<TextMeshProUGUI>().font = Resources.Load(auntieFont, typeof(TMP_FontAsset)) as TMP_FontAsset;
                        if (sectionsA[i - 1].name.Contains("Pre"))
                        {
                            sectionsA[i - 1].GetComponent<TextMeshProUGUI>().alignment = TextAlignmentOptions.TopLeft;
                            sectionsHighlight[i - 1].GetComponent<TextMeshProUGUI>().alignment = TextAlignmentOptions.TopLeft;
                        }
                        else
                        {
                            sectionsA[i - 1].GetComponent<TextMeshProUGUI>().alignment = TextAlignmentOptions.BottomLeft;
                            sectionsHighlight[i - 1].GetComponent<TextMeshProUGUI>().alignment = TextAlignmentOptions.BottomLeft;
                        }

                        currentFont = Resources.Load(auntieFont, typeof(TMP_FontAsset)) as TMP_FontAsset;
                        // Each speaker gets its own full-visibility dilation and outline: Leela
                        // Auntie 0.25/0.16, Sunita 0.1/0.2, Dylan 0.2/0.16.
                        dilations[i - 1] = 0.25f;
                        outlines[i - 1] = .16f;

                    }

                    else if (sectionsA[i - 1].GetComponent<TextMeshProUGUI>().text.Contains("Sunita:"))
                    {
                        sectionsA[i - 1].GetComponent<TextMeshProUGUI>().text = sectionsA[i - 1].GetComponent<TextMeshProUGUI>().text.Replace("Sunita: ", string.Empty);
                        sectionsA[i - 1].GetComponent<TextMeshProUGUI>().font = Resources.Load(sunitaFont, typeof(TMP_FontAsset)) as TMP_FontAsset;
                        sectionsHighlight[i - 1].GetComponent<TextMeshProUGUI>().font = Resources.Load(sunitaFont, typeof(TMP_FontAsset)) as TMP_FontAsset;
                        if (sectionsA[i - 1].name.Contains("Pre"))
                        {
                            // Sunita is the only speaker aligned to the right; the others and
                            // untagged text align left.
                            sectionsA[i - 1].GetComponent<TextMeshProUGUI>().alignment = TextAlignmentOptions.TopRight;
                            sectionsHighlight[i - 1].GetComponent<TextMeshProUGUI>().alignment = TextAlignmentOptions.TopRight;
                        }
                        else
                        {
                            sectionsA[i - 1].GetComponent<TextMeshProUGUI>().alignment = TextAlignmentOptions.BottomRight;
                            sectionsHighlight[i - 1].GetComponent<TextMeshProUGUI>().alignment = TextAlignmentOptions.BottomRight;
                        }

                        currentFont = Resources.Load(sunitaFont, typeof(TMP_FontAsset)) as TMP_FontAsset;
                        dilations[i - 1] = 0.1f;
                        outlines[i - 1] = .2f;
                    }

                    else if (sectionsA[i - 1].GetComponent<TextMeshProUGUI>().text.Contains("Dylan:"))
                    {
                        sectionsA[i - 1].GetComponent<TextMeshProUGUI>().text = sectionsA[i - 1].GetComponent<TextMeshProUGUI>().text.Replace("Dylan: ", string.Empty);
                        sectionsA[i - 1].GetComponent<TextMeshProUGUI>().font = Resources.Load(dylanFont, typeof(TMP_FontAsset)) as TMP_FontAsset;
                        sectionsHighlight[i - 1].GetComponent<TextMeshProUGUI>().font = Resources.Load(dylanFont, typeof(TMP_FontAsset)) as TMP_FontAsset;
                        if (sectionsA[i - 1].name.Contains("Pre"))
                        {
                            sectionsA[i - 1].GetComponent<TextMeshProUGUI>().alignment = TextAlignmentOptions.TopLeft;
                            sectionsHighlight[i - 1].GetComponent<TextMeshProUGUI>().alignment = TextAlignmentOptions.TopLeft;
                        }
                        else
                        {
                            sectionsA[i - 1].GetComponent<TextMeshProUGUI>().alignment = TextAlignmentOptions.BottomLeft;
                            sectionsHighlight[i - 1].GetComponent<TextMeshProUGUI>().alignment = TextAlignmentOptions.BottomLeft;
                        }

                        currentFont = Resources.Load(dylanFont, typeof(TMP_FontAsset)) as TMP_FontAsset;
                        dilations[i - 1] = 0.2f;
                        outlines[i - 1] = .16f;
                    }

                    else
                    {
                        // An untagged section continues in the previous speaker's font; before any
                        // tagged section has been seen, currentFont is null.
                        sectionsA[i - 1].GetComponent<TextMeshProUGUI>().font = currentFont;
                        sectionsHighlight[i - 1].GetComponent<TextMeshProUGUI>().font = currentFont;
                        if (sectionsA[i - 1].name.Contains("Pre"))
                        {
                            sectionsA[i - 1].GetComponent<TextMeshProUGUI>().alignment = TextAlignmentOptions.TopLeft;
                            sectionsHighlight[i - 1].GetComponent<TextMeshProUGUI>().alignment = TextAlignmentOptions.TopLeft;
                        }
                        else
                        {
                            sectionsA[i - 1].GetComponent<TextMeshProUGUI>().alignment = TextAlignmentOptions.BottomLeft;
                            sectionsHighlight[i - 1].GetComponent<TextMeshProUGUI>().alignment = TextAlignmentOptions.BottomLeft;
                        }
                    }

                    // High contrast forces a white face colour; animateText still drives its alpha
                    // from 0 to 1 and back.
                    if (highContrast)
                    {
                        sectionsA[i - 1].GetComponent<TextMeshProUGUI>().fontMaterial.SetColor("_FaceColor", Color.white);
                        sectionsHighlight[i - 1].GetComponent<TextMeshProUGUI>().fontMaterial.SetColor("_FaceColor", Color.white);
                    }

                    sectionsA[i-1].GetComponent<TextMeshProUGUI>().text = sectionsA[i - 1].GetComponent<TextMeshProUGUI>().text;
                    // The highlight copy gets the speaker-stripped text, preceded by a TextMeshPro
                    // mark tag with colour #000000.
                    sectionsHighlight[i - 1].GetComponent<TextMeshProUGUI>().text = "<mark=#000000>" + sectionsA[i - 1].GetComponent<TextMeshProUGUI>().text;


                    // An empty column marks its slot done, and endIndex takes the first such slot.
                    // For example, the row "3;A;B;C;;;;;" gives numberOfSections 3, endIndex 3 and
                    // sDone[3] to sDone[7] true.
                    if ((data[i] == null) || (data[i].Length == 0))
                    {
                        sDone[i - 1] = true;
                        if (endIndex == 99)
                        {
                            endIndex = i - 1;
                        }

                    }

                }

                // No empty column was found, so all eight slots are in use.
                if (endIndex == 99)
                {
                    endIndex = 8;
                }

                // Hides every section again before animating. Dilation is reset to 0 here where
                // Start uses -1, but animateText sets it from -1 on its first frame.
                foreach (GameObject section in sectionsA)
                {
                    startColor = section.GetComponent<TextMeshProUGUI>().fontMaterial.GetColor("_FaceColor");
                    startColor.a = 0;
                    section.GetComponent<TextMeshProUGUI>().fontMaterial.SetColor("_FaceColor", startColor);
                    section.GetComponent<TextMeshProUGUI>().fontMaterial.SetFloat("_FaceDilate", 0);
                    section.GetComponent<TextMeshProUGUI>().fontMaterial.SetFloat("_OutlineWidth", 0);

                    if (!highContrast)
                    {
                      section.GetComponent<TextMeshProUGUI>().fontMaterial.SetFloat("_OutlineSoftness", .35f);
                    }
                }

                // Only the first row whose key matches is used; the rest of the file is not read.
                break;
            }
        }
        strReader.Close();

        // The vignette is chosen by the name of sectionsA[0]; when both vignettes are assigned and
        // the name matches "Pre", the Post vignette is not faded in.
        if ((cloudVignettePre) && (sectionsA[0].name.Contains("Pre")))
        {
            StartCoroutine(cloudVignetteFadeNew(true, cloudVignettePre));
        }
        else if ((cloudVignettePost) && (sectionsA[0].name.Contains("Post")))
        {
            StartCoroutine(cloudVignetteFadeNew(true, cloudVignettePost));
        }

        // masterText starts whether or not a matching row was found.
        StartCoroutine(masterText());
    }

    /// <summary>
    /// Polls once per frame until the running memory clears isRunning, then loads the queued one.
    /// Setting currentMemoryIndex after Continue still reaches the voice-over, because animateText
    /// reads it only once its fade passes halfway.
    /// </summary>
    IEnumerator waitForPrevious(int memoryIndex)
    {
        while (isRunning)
        {
            yield return new WaitForEndOfFrame();
        }

        endIndex = 99;
        Continue(memoryIndex);
        currentMemoryIndex = memoryIndex;
    }

    /// <summary>
    /// Sets the isRunning flag that gates memoryDisplay and starts section 0 exactly once. It then
    /// loops until the last animateText clears the flag, adding unpaused frame time to x.
    /// </summary>
    IEnumerator masterText()
    {
        isRunning = true;
        bool s0Running = false;
        while (isRunning == true)
        {
            // Time advances unless the pause menu is open without focusPaused; animateText uses
            // the same test for its fades.
            if ((pauseMenu.paused && pauseMenu.focusPaused) || !pauseMenu.paused)
            {
                x += Time.deltaTime;
            }

            if (s0Running == false)
            {
                s0Running = true;
                StartCoroutine(animateText(0));
            }
            yield return new WaitForEndOfFrame();
        }
    }

    /// <summary>
    /// Animates one section: fade in, start its voice-over, hold for the clip length, fade out,
    /// then either start section Index + 1 or end the memory.
    /// </summary>
    IEnumerator animateText(int Index)
    {
        float j = 0;
        float i = 0;
        float c = 0;
        bool VOClipStarted = false;
        float VOLength = 0f;

        // The highlight copy is visible only in high-contrast mode and is hidden again after the
        // fade-out.
        if (highContrast)
        {
            sectionsHighlight[Index].gameObject.SetActive(true);
        }

        while (j < 1)
        {
            if ((pauseMenu.paused && pauseMenu.focusPaused) || !pauseMenu.paused)
            {
                j += Time.deltaTime * rate;
            }

            c = fadeIn.Evaluate(j);

            // The voice-over starts once the fade-in passes halfway, about 1.25 s in at rate 0.4.
            // The returned value is divided by 1000 and used as the hold in seconds.
            if (j > 0.5f && VOClipStarted == false)
            {
                VOClipStarted = true;
                VOLength = voiceOver.PlayVOClip(currentMemoryIndex, Index) / 1000f;
            }

            // Both colours are read from the current face colour, so only alpha changes: it goes
            // from 0 to 1 following the fadeIn curve value c, and the RGB (white in high contrast)
            // is kept.
            startColor = sectionsA[Index].GetComponent<TextMeshProUGUI>().fontMaterial.GetColor("_FaceColor");
            startColor.a = 0;
            endColor = sectionsA[Index].GetComponent<TextMeshProUGUI>().fontMaterial.GetColor("_FaceColor");
            endColor.a = 1;
            sectionsA[Index].GetComponent<TextMeshProUGUI>().fontMaterial.SetColor("_FaceColor", Color.Lerp(startColor, endColor, c));
            sectionsHighlight[Index].GetComponent<TextMeshProUGUI>().fontMaterial.SetColor("_FaceColor", Color.Lerp(startColor, endColor, c));

            sectionsA[Index].GetComponent<TextMeshProUGUI>().fontMaterial.SetFloat("_FaceDilate", Mathf.Lerp(-1, dilations[Index], c));
            sectionsHighlight[Index].GetComponent<TextMeshProUGUI>().fontMaterial.SetFloat("_FaceDilate", Mathf.Lerp(-1, dilations[Index], c));
            sectionsA[Index].GetComponent<TextMeshProUGUI>().fontMaterial.SetFloat("_OutlineWidth", Mathf.Lerp(0, outlines[Index], c));
            sectionsHighlight[Index].GetComponent<TextMeshProUGUI>().fontMaterial.SetFloat("_OutlineWidth", Mathf.Lerp(0, outlines[Index], c));
            
            if(!highContrast)
            {
              sectionsA[Index].GetComponent<TextMeshProUGUI>().fontMaterial.SetFloat("_OutlineSoftness", Mathf.Lerp(.35f, 0f, c));
            }
            

            // Glyphs drawn by a TMP_SubMeshUI child use its fallback material, which gets fixed
            // targets (dilation 0, outline 0.1) instead of the speaker values. Only the first such
            // child found is driven, and the highlight object is expected to have one whenever
            // sectionsA does.
            if (sectionsA[Index].GetComponentInChildren<TMP_SubMeshUI>())
            {
                sectionsA[Index].GetComponentInChildren<TMP_SubMeshUI>().gameObject.GetComponent<TMP_SubMeshUI>().fallbackMaterial.SetFloat("Border Dilate", -1);
                sectionsHighlight[Index].GetComponentInChildren<TMP_SubMeshUI>().gameObject.GetComponent<TMP_SubMeshUI>().fallbackMaterial.SetFloat("Border Dilate", -1);
                sectionsA[Index].GetComponentInChildren<TMP_SubMeshUI>().gameObject.GetComponent<TMP_SubMeshUI>().fallbackMaterial.SetColor("_FaceColor", Color.Lerp(startColor, endColor, c));
                sectionsHighlight[Index].GetComponentInChildren<TMP_SubMeshUI>().gameObject.GetComponent<TMP_SubMeshUI>().fallbackMaterial.SetColor("_FaceColor", Color.Lerp(startColor, endColor, c));

                sectionsA[Index].GetComponentInChildren<TMP_SubMeshUI>().gameObject.GetComponent<TMP_SubMeshUI>().fallbackMaterial.SetFloat("_FaceDilate", Mathf.Lerp(-1, 0, c));
                sectionsHighlight[Index].GetComponentInChildren<TMP_SubMeshUI>().gameObject.GetComponent<TMP_SubMeshUI>().fallbackMaterial.SetFloat("_FaceDilate", Mathf.Lerp(-1, 0, c));
                sectionsA[Index].GetComponentInChildren<TMP_SubMeshUI>().gameObject.GetComponent<TMP_SubMeshUI>().fallbackMaterial.SetFloat("_OutlineWidth", Mathf.Lerp(0, .1f, c));
                sectionsHighlight[Index].GetComponentInChildren<TMP_SubMeshUI>().gameObject.GetComponent<TMP_SubMeshUI>().fallbackMaterial.SetFloat("_OutlineWidth", Mathf.Lerp(0, .1f, c));
                
                if(!highContrast)
                {
                  sectionsA[Index].GetComponentInChildren<TMP_SubMeshUI>().gameObject.GetComponent<TMP_SubMeshUI>().fallbackMaterial.SetFloat("_OutlineSoftness", Mathf.Lerp(0.35f, 0f, c));
                }
            }
            
            // Forces both meshes to rebuild this frame so the material changes show at once.
            sectionsA[Index].GetComponent<TextMeshProUGUI>().ForceMeshUpdate();
            sectionsHighlight[Index].GetComponent<TextMeshProUGUI>().ForceMeshUpdate();
            yield return new WaitForEndOfFrame();
        }

        // Holds the fully visible text for the clip length; WaitForSeconds counts scaled time and
        // does not check the pause menu.
        yield return new WaitForSeconds(VOLength);

        j = 1;
        // In the fade-out, j runs from 1 down to 0. The Lerp gives full alpha where the fadeOut
        // curve returns 0 and none where it returns 1, so the text disappears when the curve rises
        // as j falls.
        while (j > 0)
        {
            if ((pauseMenu.paused && pauseMenu.focusPaused) || !pauseMenu.paused)
            {
                j -= Time.deltaTime * rate;
            }

            i = fadeOut.Evaluate(j);
            startColor = sectionsA[Index].GetComponent<TextMeshProUGUI>().fontMaterial.GetColor("_FaceColor");
            startColor.a = 1;
            endColor = sectionsA[Index].GetComponent<TextMeshProUGUI>().fontMaterial.GetColor("_FaceColor");
            endColor.a = 0;
            sectionsA[Index].GetComponent<TextMeshProUGUI>().fontMaterial.SetColor("_FaceColor", Color.Lerp(startColor, endColor, i));
            sectionsHighlight[Index].GetComponent<TextMeshProUGUI>().fontMaterial.SetColor("_FaceColor", Color.Lerp(startColor, endColor, i));

            sectionsA[Index].GetComponent<TextMeshProUGUI>().fontMaterial.SetFloat("_FaceDilate", Mathf.Lerp(dilations[Index], -1, i));
            sectionsHighlight[Index].GetComponent<TextMeshProUGUI>().fontMaterial.SetFloat("_FaceDilate", Mathf.Lerp(dilations[Index], -1, i));
            sectionsA[Index].GetComponent<TextMeshProUGUI>().fontMaterial.SetFloat("_OutlineWidth", Mathf.Lerp(outlines[Index], 0, i));
            sectionsHighlight[Index].GetComponent<TextMeshProUGUI>().fontMaterial.SetFloat("_OutlineWidth", Mathf.Lerp(outlines[Index], 0, i));
            if(!highContrast)
            {
              sectionsA[Index].GetComponent<TextMeshProUGUI>().fontMaterial.SetFloat("_OutlineSoftness", Mathf.Lerp(0f, .35f, i));
            }


            if (sectionsA[Index].GetComponentInChildren<TMP_SubMeshUI>())
            {
                sectionsA[Index].GetComponentInChildren<TMP_SubMeshUI>().gameObject.GetComponent<TMP_SubMeshUI>().fallbackMaterial.SetFloat("Border Dilate", -1);
                sectionsHighlight[Index].GetComponentInChildren<TMP_SubMeshUI>().gameObject.GetComponent<TMP_SubMeshUI>().fallbackMaterial.SetFloat("Border Dilate", -1);
                sectionsA[Index].GetComponentInChildren<TMP_SubMeshUI>().gameObject.GetComponent<TMP_SubMeshUI>().fallbackMaterial.SetColor("_FaceColor", Color.Lerp(startColor, endColor, i));
                sectionsHighlight[Index].GetComponentInChildren<TMP_SubMeshUI>().gameObject.GetComponent<TMP_SubMeshUI>().fallbackMaterial.SetColor("_FaceColor", Color.Lerp(startColor, endColor, i));

                sectionsA[Index].GetComponentInChildren<TMP_SubMeshUI>().gameObject.GetComponent<TMP_SubMeshUI>().fallbackMaterial.SetFloat("_FaceDilate", Mathf.Lerp(0, -1, i));
                sectionsHighlight[Index].GetComponentInChildren<TMP_SubMeshUI>().gameObject.GetComponent<TMP_SubMeshUI>().fallbackMaterial.SetFloat("_FaceDilate", Mathf.Lerp(0, -1, i));
                sectionsA[Index].GetComponentInChildren<TMP_SubMeshUI>().gameObject.GetComponent<TMP_SubMeshUI>().fallbackMaterial.SetFloat("_OutlineWidth", Mathf.Lerp(.1f, 0, i));
                sectionsHighlight[Index].GetComponentInChildren<TMP_SubMeshUI>().gameObject.GetComponent<TMP_SubMeshUI>().fallbackMaterial.SetFloat("_OutlineWidth", Mathf.Lerp(.1f, 0, i));
                if(!highContrast)
                {
                  sectionsA[Index].GetComponentInChildren<TMP_SubMeshUI>().gameObject.GetComponent<TMP_SubMeshUI>().fallbackMaterial.SetFloat("_OutlineSoftness", Mathf.Lerp(0f, 0.35f, i));
                }
            }
            
            yield return new WaitForEndOfFrame();
        }
        
        if (highContrast)
        {
            sectionsHighlight[Index].gameObject.SetActive(false);
        }

        // Sections play in slot order 0, 1, 2 and so on. Finishing slot numberOfSections - 1
        // clears isRunning, which ends masterText and frees memoryDisplay, and it also fades the
        // same vignette out.
        if (Index == (numberOfSections - 1))
        {
            isRunning = false;
            if ((cloudVignettePre) && (sectionsA[0].name.Contains("Pre")))
            {
                StartCoroutine(cloudVignetteFadeNew(false, cloudVignettePre));
            }
            else if ((cloudVignettePost) && (sectionsA[0].name.Contains("Post")))
            {
                StartCoroutine(cloudVignetteFadeNew(false, cloudVignettePost));
            }

        }

        else
        {
            StartCoroutine(animateText(Index + 1));
        }
    }

    /// <summary>
    /// Enables the cursor image and fades it from transparent to opaque white over about one second
    /// of scaled time, ignoring the pause menu.
    /// </summary>
    IEnumerator clickIconFadeIn(GameObject cursor)
    {
        float i = 0f;

        cursor.GetComponent<Image>().color = new Color(1f, 1f, 1f, 0f); //for fade in
        cursor.GetComponent<Image>().enabled = true;

        while (i < 1f)
        {
            i += Time.deltaTime;
            cursor.GetComponent<Image>().color = Color.Lerp(new Color(1f, 1f, 1f, 0f), new Color(1f, 1f, 1f, 1f), i);
            yield return new WaitForEndOfFrame();
        }

    }

    /// <summary>
    /// Drives the vignette material's _DissolveAmount as curve value times cloudVignetteMultiplier
    /// while c goes from 0 to 1. The fade-in advances at 0.6 per second (about 1.67 s) using
    /// cloudVignetteCurveIn, and the fade-out at 1 per second using cloudVignetteCurveOut.
    /// </summary>
    IEnumerator cloudVignetteFadeNew(bool fadeIn, GameObject cloudVignette)
    {
        float c = 0;

        while (c < 1)
        {

            if (fadeIn == true)
            {
                c += (Time.deltaTime * .6f);

                cloudVignette.GetComponent<Image>().material.SetFloat("_DissolveAmount", cloudVignetteCurveIn.Evaluate(c) * cloudVignetteMultiplier);
            }
            else
            {
                c += Time.deltaTime;
                cloudVignette.GetComponent<Image>().material.SetFloat("_DissolveAmount", cloudVignetteCurveOut.Evaluate(c) * cloudVignetteMultiplier);

            }

            // Negative results from the curve or multiplier are clamped to 0; there is no upper
            // clamp.
            if (cloudVignette.GetComponent<Image>().material.GetFloat("_DissolveAmount") < 0)
            {
                cloudVignette.GetComponent<Image>().material.SetFloat("_DissolveAmount", 0);
            }

            yield return new WaitForEndOfFrame();
        }

    }
}
