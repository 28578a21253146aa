/*
 * Shows one memory's text sections, read from a per-language CSV in streaming assets, one after
 * another with material fades and voice-over. memoryDisplay either starts Continue at once or, if
 * another memory is still playing, queues it through waitForPrevious. Continue fills the text
 * objects, then starts masterText, which chains animateText for each section. Depending on flags,
 * it also starts coroutines that ramp player speed and camera sensitivity, fade a rain overlay,
 * and fade a cloud vignette. The coroutines share isRunning, forceQuit, numberOfSections and
 * currentMemoryIndex, and the last section's animateText clears isRunning to end the sequence.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TMPro;
using UnityEngine.UI;
using System.IO;

using UnityStandardAssets.Characters.FirstPerson;

//Script responsible for the bits of text scripting that appear in the scene after a user completes or ignores an interactable
public class DisplayMemories_FPC : MonoBehaviour
{
    public FirstPersonController fpc;
    public PauseMenu pauseMenu;
    /// <summary>
    /// Section i-1 receives CSV field i for i from 1 to 7, so this list and sectionsHighlight need
    /// at least seven entries in matching order.
    /// </summary>
    public List<GameObject> sectionsA;
    public List<GameObject> sectionsHighlight;
    public List<GameObject> mainSceneSections;
    public List<GameObject> mainSceneHighlight;
    public List<GameObject> rainSceneSections;
    public List<GameObject> rainSceneHighlight;
    public VoiceOver voiceOver;
    /// <summary>
    /// fadeIn and fadeOut are sampled with each section's timer (0 to 1, then 1 back to 0);
    /// walkSpeedFlow and cameraSpeedFlow are sampled with lerpCameraSpeed's timer.
    /// </summary>
    public AnimationCurve walkSpeedFlow, cloudVignetteCurve, cloudVignetteCurveIn, cloudVignetteCurveOut, fadeIn, fadeOut, cameraSpeedFlow;
    public float cloudVignetteMultiplier = 1f;
    public Sensitivity sensitivity;
    public GameObject cloudVignette;
    public bool highContrast;
    /// <summary>
    /// masterText sets this to true and the final animateText sets it to false; while it is true,
    /// memoryDisplay queues a different memory instead of starting it.
    /// </summary>
    public bool isRunning;
    /// <summary>
    /// When true, text fades advance 100 times faster, lerpCameraSpeed advances 10 times faster,
    /// and the section chain stops after the current section; each memoryDisplay call resets it to
    /// false.
    /// </summary>
    public bool forceQuit;
    /// <summary>
    /// Read by animateText when it starts the voice-over clip for a section, so it must name the
    /// memory whose text is on screen.
    /// </summary>
    public int currentMemoryIndex;
    private bool changeFPCSpeed;
    private float walkSpeed;
    public float cameraRate = 0.1f;
    /// <summary>
    /// Count of non-empty CSV fields; animateText treats index numberOfSections-1 as the last
    /// section, so non-empty fields are expected to come first.
    /// </summary>
    private int numberOfSections;
    private float sum;
    private Color startColor;
    private Color endColor;
    /// <summary>
    /// Base fade speed: 0.4 * 1.5 = 0.6 per second gives a fade-in of about 1.67 s, and 0.4 * 2 =
    /// 0.8 per second gives a fade-out of 1.25 s.
    /// </summary>
    private float rate =0.4f;
    public CanvasScaler canvasScaler;
    /// <summary>
    /// Ratio of the CanvasScaler reference resolution to the screen size, fetching the scaler on
    /// first use; for example, 1920x1080 on a 3840x2160 screen gives (0.5, 0.5), and with no scaler
    /// it falls back to (1, 1).
    /// </summary>
    private Vector2 ScreenScale{
        get{
            if(canvasScaler == null){
                canvasScaler = GetComponent<CanvasScaler>();
            }
            if(canvasScaler){
                return new Vector2(canvasScaler.referenceResolution.x/Screen.width,canvasScaler.referenceResolution.y/Screen.height);
            }else{
                return Vector2.one;
            }
        }
    }
    private float x;
    private float y;
    public bool inRainScene;
    public RainScene rainScene;
    /// <summary>
    /// Sum over sections of text length / durationMultiplier, so a 48-character section adds 48 /
    /// 16 = 3; lerpRainFade divides by this total so longer memories keep the rain longer.
    /// </summary>
    public float totalMemoryCharacters, durationMultiplier = 16f;
    public GameObject mainMenu;
    public bool rainEnd;
    /// <summary>
    /// Font from the last speaker-tagged section, reused for rain-scene sections that carry no
    /// speaker prefix.
    /// </summary>
    private TMP_FontAsset currentFont;
    public string SunitaRainFont, DylanRainFont;

    public AudioSubManager audioSubtitle;

    /// <summary>
    /// Per-section target face dilation in the rain scene, set from the speaker prefix in Continue;
    /// only indices 0 to 6 are written.
    /// </summary>
    private float[] rainDilations = new float[8];

    // Start is called before the first frame update
    public void Start()
    {
        // Clears the vignette dissolve and hides every section (face alpha 0, face dilate -1) so
        // nothing shows before the first memory plays.
        if(cloudVignette){
            cloudVignette.GetComponent<Image>().material.SetFloat("_DissolveAmount",0f);
        }

        foreach(GameObject s in sectionsA){
            startColor = s.GetComponent<TextMeshProUGUI>().fontMaterial.GetColor("_FaceColor");
            startColor.a = 0f;
            s.GetComponent<TextMeshProUGUI>().fontMaterial.SetColor("_FaceColor",startColor);
            s.GetComponent<TextMeshProUGUI>().fontMaterial.SetFloat("_FaceDilate", -1 );
            if(!inRainScene && !highContrast){
                s.GetComponent<TextMeshProUGUI>().fontMaterial.SetFloat("_UnderlayDilate", -1 );
                s.GetComponent<TextMeshProUGUI>().fontMaterial.SetFloat("_OutlineSoftness",0.35f);
                s.GetComponent<TextMeshProUGUI>().fontMaterial.SetFloat("_OutlineWidth",0f);
            }
        }

    }

    /// <summary>
    /// cameraLerpRate sets how fast lerpCameraSpeed ramps the player back up. A request for the
    /// memory that is already playing is ignored, and a different one waits until the current
    /// sequence ends.
    /// </summary>
    public void memoryDisplay(int memoryIndex, bool changeSpeed, float cameraLerpRate){
        changeFPCSpeed = changeSpeed;
        cameraRate = cameraLerpRate;
        forceQuit = false;

        if(isRunning){
            if(currentMemoryIndex != memoryIndex){
                StartCoroutine(waitForPrevious(memoryIndex));
            }
        }else if(!isRunning){
            currentMemoryIndex = memoryIndex;
            Continue(memoryIndex);
        }
    }

    /// <summary>
    /// Loads the row for memoryIndex, writes each section's text and style, then starts the
    /// playback coroutines; it assumes no sequence is running.
    /// </summary>
    private void Continue(int memoryIndex){

        // Counters are rebuilt from the row just read, so values from the previous memory must not
        // carry over.
        totalMemoryCharacters = 0;
        numberOfSections = 0;

        // Resets every section's material to hidden, since the previous memory's fades may have
        // left some sections visible.
        foreach(GameObject s in sectionsA){
            startColor = s.GetComponent<TextMeshProUGUI>().fontMaterial.GetColor("_FaceColor");
            startColor.a = 0f;
            s.GetComponent<TextMeshProUGUI>().fontMaterial.SetColor("_FaceColor",startColor);
            s.GetComponent<TextMeshProUGUI>().fontMaterial.SetFloat("_FaceDilate", -1 );
            if(!inRainScene && !highContrast){
                s.GetComponent<TextMeshProUGUI>().fontMaterial.SetFloat("_UnderlayDilate", -1 );
                s.GetComponent<TextMeshProUGUI>().fontMaterial.SetFloat("_OutlineSoftness",0.35f);
                s.GetComponent<TextMeshProUGUI>().fontMaterial.SetFloat("_OutlineWidth",0f);
            }
        }
        
        StreamReader str;
        // The file name depends on GlobalReferences.language, so each language needs its own CSV
        // in streaming assets.
        str = new StreamReader(Path.Combine(Application.streamingAssetsPath, "BIF-MemoryText - Language-" + GlobalReferences.language + ".csv"));
        string line = string.Empty;
        string[] data_values = new string[8];
        while ((line = str.ReadLine()) != null)
        {
            // After CSVParser.FormatCSV, fields are split on ';', with field 0 as the memory index
            // and fields 1 to 7 as sections; a matching row needs at least eight fields or
            // indexing below will fail.
            data_values = CSVParser.FormatCSV(line).Split(';');
            if (data_values[0] == memoryIndex.ToString())
            {
                for (int i = 1; i < 8; i++)
                {
                    // Only non-empty fields count, but all seven slots are still written, so empty
                    // ones get empty text.
                    if (data_values[i] != string.Empty && data_values[i] != null)
                    {
                        numberOfSections++;
                    }

                    sectionsA[(i - 1)].GetComponent<TextMeshProUGUI>().fontStyle = FontStyles.Normal;
                    sectionsHighlight[(i - 1)].GetComponent<TextMeshProUGUI>().fontStyle = FontStyles.Normal;

                    // Surrounding double quotes are stripped; a field containing '*' also loses
                    // its leading asterisks and is shown in italics on both text objects.
                    string trimmed = data_values[i].TrimStart('"').TrimEnd('"');
                    if(data_values[i].Contains("*")){
                        trimmed = trimmed.TrimStart('*');
                        sectionsA[(i - 1)].GetComponent<TextMeshProUGUI>().fontStyle = FontStyles.Italic;
                        sectionsHighlight[(i - 1)].GetComponent<TextMeshProUGUI>().fontStyle = FontStyles.Italic;
                    }

                    // In the rain scene, a "Sunita: " or "Dylan: " prefix is removed and chooses
                    // the font, alignment (left or right) and target dilation (0 or 0.15) for that
                    // section.
                    if(inRainScene){
                        if(trimmed.Contains("Sunita: ")){
                            trimmed = trimmed.Replace("Sunita: ",string.Empty);
                            sectionsA[(i-1)].GetComponent<TextMeshProUGUI>().font = Resources.Load(SunitaRainFont, typeof(TMP_FontAsset)) as TMP_FontAsset;
                            sectionsHighlight[(i-1)].GetComponent<TextMeshProUGUI>().font = Resources.Load(SunitaRainFont, typeof(TMP_FontAsset)) as TMP_FontAsset;
                            currentFont = Resources.Load(SunitaRainFont, typeof(TMP_FontAsset)) as TMP_FontAsset;
                            sectionsA[(i-1)].GetComponent<TextMeshProUGUI>().alignment = TextAlignmentOptions.Left;
                            sectionsHighlight[(i-1)].GetComponent<TextMeshProUGUI>().alignment = TextAlignmentOptions.Left;
                            rainDilations[i-1] = 0f;
                        }else if(trimmed.Contains("Dylan: ")){
                            trimmed = trimmed.Replace("Dylan: ",string.Empty);
                            sectionsA[(i-1)].GetComponent<TextMeshProUGUI>().font = Resources.Load(DylanRainFont, typeof(TMP_FontAsset)) as TMP_FontAsset;
                            sectionsHighlight[(i-1)].GetComponent<TextMeshProUGUI>().font = Resources.Load(DylanRainFont, typeof(TMP_FontAsset)) as TMP_FontAsset;
                            currentFont = Resources.Load(DylanRainFont, typeof(TMP_FontAsset)) as TMP_FontAsset;
                            sectionsA[(i-1)].GetComponent<TextMeshProUGUI>().alignment = TextAlignmentOptions.Right;
                            sectionsHighlight[(i-1)].GetComponent<TextMeshProUGUI>().alignment = TextAlignmentOptions.Right;
                            rainDilations[i-1] = 0.15f;
                        }else{
                            // An untagged section keeps the font and alignment of the most recent
                            // tagged one, so a speaker's lines can continue without repeating the
                            // prefix.
                            sectionsA[(i-1)].GetComponent<TextMeshProUGUI>().font = currentFont;
                            sectionsHighlight[(i-1)].GetComponent<TextMeshProUGUI>().font = currentFont;
                        }

                        // High contrast forces white text before the section is hidden again with
                        // face dilate -1 below.
                        if(highContrast){
                            sectionsA[(i-1)].GetComponent<TextMeshProUGUI>().fontMaterial.SetColor("_FaceColor",Color.white);
                            sectionsHighlight[(i-1)].GetComponent<TextMeshProUGUI>().fontMaterial.SetColor("_FaceColor",Color.white);
                        }

                        sectionsA[(i-1)].GetComponent<TextMeshProUGUI>().fontMaterial.SetFloat("_FaceDilate", -1 );
                        sectionsHighlight[(i-1)].GetComponent<TextMeshProUGUI>().fontMaterial.SetFloat("_FaceDilate", -1 );
                    }
                    // The raw field length is tested but the trimmed length is summed, so quotes,
                    // asterisks and speaker prefixes add no time.
                    if(data_values[i].Length > 0){
                        totalMemoryCharacters += (trimmed.Length/ durationMultiplier);
                    }
                    sectionsA[(i - 1)].GetComponent<TextMeshProUGUI>().text = trimmed;
                    // The highlight copy uses a TextMeshPro mark tag to draw a black background
                    // behind the same text.
                    sectionsHighlight[(i - 1)].GetComponent<TextMeshProUGUI>().text = "<mark=#000000>" + trimmed;
                }
                // Only the first row with a matching index is used.
                break;
            }
        }
        str.Close();

        // masterText must start before lerpCameraSpeed, because masterText caches walkSpeed, which
        // lerpCameraSpeed ramps toward.
        StartCoroutine(masterText());     
        if (changeFPCSpeed){
            StartCoroutine(lerpCameraSpeed());
        }
        if (inRainScene){
            StartCoroutine(lerpRainFade());
        }

        if(cloudVignette && !inRainScene){
            StartCoroutine(cloudVignetteFadeNew(true));
        }
    }

    /// <summary>
    /// Polls each frame until the running sequence ends, then plays the queued memory.
    /// </summary>
    private IEnumerator waitForPrevious(int memoryIndex){
        while(isRunning){
            yield return new WaitForEndOfFrame();
        }
        // Continue runs before currentMemoryIndex changes, but animateText reads it only after its
        // first fade passes halfway, which is several frames later.
        Continue(memoryIndex);
        currentMemoryIndex = memoryIndex;
    }

    // fade cloud vignette in/out
    private IEnumerator cloudVignetteFadeNew(bool fadeIn)
    {
        // set the initial time to 0
        float t = 0f;
        // The parameter fadeIn hides the AnimationCurve field of the same name inside this method.
        // Fading in takes about 1/0.6 = 1.67 s, and fading out takes 1 s.
        while (t < 1f)
        {
            if(fadeIn){
                // increment the timer
                t += Time.deltaTime * .6f;
                //change the vignette's material's fade
                cloudVignette.GetComponent<Image>().material.SetFloat("_DissolveAmount", cloudVignetteCurveIn.Evaluate(t) * cloudVignetteMultiplier);
            }else{
                t += Time.deltaTime;
                cloudVignette.GetComponent<Image>().material.SetFloat("_DissolveAmount", cloudVignetteCurveOut.Evaluate(t) * cloudVignetteMultiplier);
            }
            // Negative curve values are clamped so the dissolve amount never goes below 0.
            if(cloudVignette.GetComponent<Image>().material.GetFloat("_DissolveAmount") < 0){
                cloudVignette.GetComponent<Image>().material.SetFloat("_DissolveAmount", 0 );
            }
            // return on the next frame
            yield return new WaitForEndOfFrame();
        }
    }

    /// <summary>
    /// Marks the sequence as running and keeps looping until the last animateText clears isRunning,
    /// then restores walk speed and the subtitle box.
    /// </summary>
    private IEnumerator masterText(){
        isRunning = true;

        bool s0Running = false;

        // Outside the rain scene, this caches the full walk speed for lerpCameraSpeed; in the rain
        // scene, it shows the rain overlay fully undissolved instead.
        if (fpc && !inRainScene){
            walkSpeed = fpc.maxWalkSpeed;
        }else if(inRainScene){
            rainScene.rainOverlay.SetActive(true);
            rainScene.rainMat.SetFloat("_DissolveAmount",1f);
        }

        // The top subtitle box is hidden while memory text is on screen and shown again after the
        // loop.
        if(audioSubtitle && audioSubtitle.subtitleBox0Showing){
            audioSubtitle.subBoxTop.SetActive(false);
        }

        while(isRunning){

            if(forceQuit){
                // Time advances unless the pause menu is paused without focusPaused; the same test
                // gates the text fades.
                if((pauseMenu.paused && pauseMenu.focusPaused) || !pauseMenu.paused){
                    x += Time.deltaTime * 100;
                }
            }else{
                if((pauseMenu.paused && pauseMenu.focusPaused) || !pauseMenu.paused){
                    x += Time.deltaTime;
                }
            }

            // animateText(0) is started only once; later sections are started by animateText
            // itself.
            if(!s0Running && !forceQuit){
                s0Running = true;
                StartCoroutine(animateText(0));
            }

            yield return new WaitForEndOfFrame();
        }

        //set speed back to normal
        if(fpc && !inRainScene){
            // Walk speed snaps to the maximum on exit, even if lerpCameraSpeed has not finished
            // its ramp.
            fpc.m_WalkSpeed = fpc.maxWalkSpeed;
        }

        if(audioSubtitle && audioSubtitle.subtitleBox0Showing){
            audioSubtitle.subBoxTop.SetActive(true);
        }
    }

    /// <summary>
    /// Fades one section in, plays its voice-over, waits for the clip, fades it out, then starts
    /// the next section or ends the sequence.
    /// </summary>
    private IEnumerator animateText(int Index){

        float t = 0;
        float fadeInValue = 0, fadeOutValue = 0;

        bool VOClipStarted = false;
        float VOLength = 0f;

        startColor = sectionsA[Index].GetComponent<TextMeshProUGUI>().fontMaterial.GetColor("_FaceColor");
        endColor = sectionsA[Index].GetComponent<TextMeshProUGUI>().fontMaterial.GetColor("_FaceColor");

        // In high contrast, the highlight object for this section is shown (the rain version in
        // the rain scene); otherwise, the plain highlight is hidden.
        if(highContrast){
            if(inRainScene){
                rainSceneHighlight[Index].gameObject.SetActive(true);
            }else{
                sectionsHighlight[Index].gameObject.SetActive(true);
            }
        }else{
            sectionsHighlight[Index].gameObject.SetActive(false);
        }

        // The fade is frozen while the pause menu is paused without focusPaused; forceQuit raises
        // the rate to 40 per second, so the fade finishes almost at once.
        while(t < 1f){

            if((pauseMenu.paused && pauseMenu.focusPaused) || !pauseMenu.paused ){
                if(forceQuit){
                    t += Time.deltaTime * rate * 100f;
                }else{
                    t += Time.deltaTime * rate * 1.5f;
                }
            }

            // The voice-over starts halfway through the fade-in and is skipped under forceQuit.
            // PlayVOClip's result is divided by 1000 to give seconds for the wait after the fade.
            if(t > .5f && !VOClipStarted && !forceQuit){
                VOClipStarted = true;
                // If developer commentary is on, any playing commentary bubble is ended so it does
                // not overlap the voice-over.
                VOLength = voiceOver.PlayVOClip(currentMemoryIndex, Index) / 1000f;
                if(GlobalReferences.developerCommentaryEnabled){
                    foreach(CommentaryBubble bubble in FindObjectsOfType<CommentaryBubble>()){
                        if(bubble.isPlaying){
                            bubble.EndInteraction();
                        }
                    }
                }
            }

            fadeInValue = fadeIn.Evaluate(t);

            // Start and end colours are read from the current face colour each frame, so only
            // alpha is animated and the RGB (for example, white in high contrast) is kept.
            startColor = sectionsA[Index].GetComponent<TextMeshProUGUI>().fontMaterial.GetColor("_FaceColor");
            startColor.a = 0f;
            endColor = sectionsA[Index].GetComponent<TextMeshProUGUI>().fontMaterial.GetColor("_FaceColor");
            endColor.a = 1f;

            sectionsA[Index].GetComponent<TextMeshProUGUI>().fontMaterial.SetColor("_FaceColor", Color.Lerp(startColor,endColor, fadeInValue));
            sectionsHighlight[Index].GetComponent<TextMeshProUGUI>().fontMaterial.SetColor("_FaceColor", Color.Lerp(startColor,endColor, fadeInValue));
            if(inRainScene){
                sectionsA[Index].GetComponent<TextMeshProUGUI>().fontMaterial.SetFloat("_FaceDilate", Mathf.Lerp( -1, rainDilations[Index] ,fadeInValue ));
                sectionsHighlight[Index].GetComponent<TextMeshProUGUI>().fontMaterial.SetFloat("_FaceDilate", Mathf.Lerp( -1, rainDilations[Index] ,fadeInValue ));
                sectionsA[Index].GetComponent<TextMeshProUGUI>().fontMaterial.SetFloat("_OutlineWidth",Mathf.Lerp(0f,0.16f,fadeInValue));
            }else{
                sectionsA[Index].GetComponent<TextMeshProUGUI>().fontMaterial.SetFloat("_FaceDilate", Mathf.Lerp( -1, 0 ,fadeInValue ));
                sectionsHighlight[Index].GetComponent<TextMeshProUGUI>().fontMaterial.SetFloat("_FaceDilate", Mathf.Lerp( -1, 0 ,fadeInValue ));
                sectionsA[Index].GetComponent<TextMeshProUGUI>().fontMaterial.SetFloat("_OutlineWidth",Mathf.Lerp(0f,0.16f,fadeInValue));
                if(!highContrast){
                    sectionsA[Index].GetComponent<TextMeshProUGUI>().fontMaterial.SetFloat("_UnderlayDilate", -1 );
                    sectionsA[Index].GetComponent<TextMeshProUGUI>().fontMaterial.SetFloat("_OutlineSoftness",Mathf.Lerp(0.35f,0f,fadeInValue));
                }
            }

            // Fallback glyphs drawn by a TMP_SubMeshUI child are faded through its sharedMaterial,
            // with a thinner outline (0.1) than the main text (0.16).
            if(sectionsA[Index].GetComponentInChildren<TMP_SubMeshUI>()){
                sectionsA[Index].GetComponentInChildren<TMP_SubMeshUI>().gameObject.GetComponent<TMP_SubMeshUI>().sharedMaterial.SetColor("_FaceColor",Color.Lerp(startColor,endColor, fadeInValue));
                sectionsA[Index].GetComponentInChildren<TMP_SubMeshUI>().gameObject.GetComponent<TMP_SubMeshUI>().sharedMaterial.SetFloat("_FaceDilate", Mathf.Lerp( -1, 0 ,fadeInValue ));
                sectionsA[Index].GetComponentInChildren<TMP_SubMeshUI>().gameObject.GetComponent<TMP_SubMeshUI>().sharedMaterial.SetFloat("_OutlineWidth",Mathf.Lerp(0f,0.1f,fadeInValue));
                if(!inRainScene && !highContrast){
                    sectionsA[Index].GetComponentInChildren<TMP_SubMeshUI>().gameObject.GetComponent<TMP_SubMeshUI>().sharedMaterial.SetFloat("_UnderlayDilate", Mathf.Lerp( 0, -1 ,fadeInValue ));
                    sectionsA[Index].GetComponentInChildren<TMP_SubMeshUI>().gameObject.GetComponent<TMP_SubMeshUI>().sharedMaterial.SetFloat("_OutlineSoftness",Mathf.Lerp(0.35f,0f,fadeInValue));
                }
            }
            yield return new WaitForEndOfFrame();
        }
        // t is clamped to exactly 1 so the fade-out starts from the fully shown state.
        t = 1f;

        // Under forceQuit, VOLength stays 0 when the clip was never started, so there is no wait.
        if(!forceQuit){
            yield return new WaitForSeconds(VOLength);
        }
        
        // t runs from 1 down to 0 and fadeOutValue is the lerp weight toward hidden, so the
        // fadeOut curve should give 0 at t=1 and 1 at t=0 for the text to end invisible.
        while(t > 0f){

            if((pauseMenu.paused && pauseMenu.focusPaused) || !pauseMenu.paused ){
                if(forceQuit){
                    t -= Time.deltaTime * rate * 100f;
                }else{
                    t -= Time.deltaTime * rate * 2f;
                }
            }

            fadeOutValue = fadeOut.Evaluate(t);

            startColor = sectionsA[Index].GetComponent<TextMeshProUGUI>().fontMaterial.GetColor("_FaceColor");
            startColor.a = 1f;
            endColor = sectionsA[Index].GetComponent<TextMeshProUGUI>().fontMaterial.GetColor("_FaceColor");
            endColor.a = 0f;

            sectionsA[Index].GetComponent<TextMeshProUGUI>().fontMaterial.SetColor("_FaceColor", Color.Lerp(startColor,endColor, fadeOutValue));
            sectionsHighlight[Index].GetComponent<TextMeshProUGUI>().fontMaterial.SetColor("_FaceColor", Color.Lerp(startColor,endColor, fadeOutValue));
            if(inRainScene){
                sectionsA[Index].GetComponent<TextMeshProUGUI>().fontMaterial.SetFloat("_FaceDilate", Mathf.Lerp( rainDilations[Index], -1 ,fadeOutValue ));
                sectionsHighlight[Index].GetComponent<TextMeshProUGUI>().fontMaterial.SetFloat("_FaceDilate", Mathf.Lerp( rainDilations[Index], -1 ,fadeOutValue ));
                sectionsA[Index].GetComponent<TextMeshProUGUI>().fontMaterial.SetFloat("_OutlineWidth",Mathf.Lerp(0.16f,0f,fadeOutValue));
            }else{
                sectionsA[Index].GetComponent<TextMeshProUGUI>().fontMaterial.SetFloat("_FaceDilate", Mathf.Lerp( 0, -1 ,fadeOutValue ));
                sectionsHighlight[Index].GetComponent<TextMeshProUGUI>().fontMaterial.SetFloat("_FaceDilate", Mathf.Lerp( 0, -1 ,fadeOutValue ));
                sectionsA[Index].GetComponent<TextMeshProUGUI>().fontMaterial.SetFloat("_OutlineWidth",Mathf.Lerp(0.16f,0f,fadeOutValue));
                if(!highContrast){
                    sectionsA[Index].GetComponent<TextMeshProUGUI>().fontMaterial.SetFloat("_UnderlayDilate", Mathf.Lerp( 0, -1 ,fadeOutValue ));
                    sectionsA[Index].GetComponent<TextMeshProUGUI>().fontMaterial.SetFloat("_OutlineSoftness",Mathf.Lerp(0f,0.35f,fadeOutValue));
                }
            }

            if(sectionsA[Index].GetComponentInChildren<TMP_SubMeshUI>()){
                sectionsA[Index].GetComponentInChildren<TMP_SubMeshUI>().gameObject.GetComponent<TMP_SubMeshUI>().sharedMaterial.SetColor("_FaceColor",Color.Lerp(startColor,endColor, fadeOutValue));
                sectionsA[Index].GetComponentInChildren<TMP_SubMeshUI>().gameObject.GetComponent<TMP_SubMeshUI>().sharedMaterial.SetFloat("_FaceDilate", Mathf.Lerp( 0, -1 ,fadeOutValue ));
                sectionsA[Index].GetComponentInChildren<TMP_SubMeshUI>().gameObject.GetComponent<TMP_SubMeshUI>().sharedMaterial.SetFloat("_OutlineWidth",Mathf.Lerp(0.1f,0f,fadeOutValue));
                if(!inRainScene && !highContrast){
                    sectionsA[Index].GetComponentInChildren<TMP_SubMeshUI>().gameObject.GetComponent<TMP_SubMeshUI>().sharedMaterial.SetFloat("_UnderlayDilate", Mathf.Lerp( 0, -1 ,fadeOutValue ));
                    sectionsA[Index].GetComponentInChildren<TMP_SubMeshUI>().gameObject.GetComponent<TMP_SubMeshUI>().sharedMaterial.SetFloat("_OutlineSoftness",Mathf.Lerp(0f,0.35f,fadeOutValue));
                }
            }

            yield return new WaitForEndOfFrame();
        }

        // Highlight objects turned on at the start are turned off again, but only in high
        // contrast.
        if(highContrast){
            if(inRainScene){
                rainSceneHighlight[Index].gameObject.SetActive(false);
            }else{
                sectionsHighlight[Index].gameObject.SetActive(false);
            }
        }

        // The last section, or any section under forceQuit, ends the sequence: it clears
        // isRunning, then either ends the rain scene or fades the cloud vignette out.
        if (forceQuit || Index == numberOfSections -1){
            isRunning = false;
            if(inRainScene){
                rainScene.EndRainScene();
            }else{
                if(cloudVignette && !inRainScene){
                    StartCoroutine(cloudVignetteFadeNew(false));
                }
            }
        }else{
            StartCoroutine(animateText(Index + 1));
        }
    }

    /// <summary>
    /// Ramps camera sensitivity and walk speed from 0 back to their normal values; with cameraRate
    /// 0.1, this takes 10 s, or 1 s under forceQuit. It needs fpc to be set.
    /// </summary>
    private IEnumerator lerpCameraSpeed(){
        float t = 0f;
        while(t < 1f){
            // Progress is frozen while the main menu is active.
            if(!forceQuit && !mainMenu.gameObject.activeSelf){
                t += Time.deltaTime * cameraRate;
            }else if(!mainMenu.gameObject.activeSelf){
                t += Time.deltaTime * 10f * cameraRate;
            } 
            // The saved "sensitivity" preference is the target, read again each frame.
            fpc.AdjustSensitivity(Mathf.Lerp(0f, PlayerPrefs.GetFloat("sensitivity") , cameraSpeedFlow.Evaluate(t)));
            fpc.m_WalkSpeed = Mathf.Lerp(0f, walkSpeed, walkSpeedFlow.Evaluate(t));
            yield return new WaitForEndOfFrame();
        }
    }

    /// <summary>
    /// Fades the rain overlay away over the memory's length; for example, with rainSpeed 3 and
    /// totalMemoryCharacters 6, a drops 0.5 per second and the fade takes 2 s.
    /// </summary>
    private IEnumerator lerpRainFade(){
        float a = 1;
        rainEnd = false;
        while(a > 0){
            // rainEnd is reset to false at the start of this coroutine; once set true, the fade
            // runs 10 times faster. The fade is frozen while the main menu is active.
            if(!mainMenu.gameObject.activeSelf && rainEnd){
                a -= Time.deltaTime * 10f * rainScene.rainSpeed / totalMemoryCharacters;
            }else if(!mainMenu.gameObject.activeSelf){
                a -= Time.deltaTime * rainScene.rainSpeed / totalMemoryCharacters;
            }
            // With totalMemoryCharacters at 0, the float division gives infinity, so a drops below
            // 0 on the first frame and the loop ends.
            rainScene.rainMat.SetFloat("_DissolveAmount", Mathf.Lerp(1f,0f,rainScene.rainCurve.Evaluate(a)));
            yield return new WaitForEndOfFrame();
        }
        // The overlay ends fully dissolved and is then deactivated, whatever the curve's final
        // value.
        rainScene.rainMat.SetFloat("_DissolveAmount",0f);
        rainScene.rainOverlay.SetActive(false);
    }
}
