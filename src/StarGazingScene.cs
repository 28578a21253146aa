/*
 * Runs the star-gazing sequence as a state machine over sceneState. updateSceneState does the work
 * for the current state and starts coroutines. Those coroutines later move to the next state,
 * either through changeStateAfterDelay or by passing it to telescopeMove.returnSky. textManager
 * shows lists of memory texts one at a time, and its prePost code decides what follows. The
 * animation coroutines step once per frame on a 0 to 1 progress value. The starmapScene,
 * telescopeScene and teacupScene flags choose between branches, and the scene ends by handing
 * control to sceneTransitions and endStarGazingScene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.ImageEffects;
using FMODUnity;

public class StarGazingScene : MonoBehaviour
{
    public PauseMenu pauseMenu;
    /// <summary>
    /// State the sequence starts from. Start copies it into SceneState before dispatching.
    /// </summary>
    public sceneState debugStartAt;

    public bool starmapScene;
    public bool telescopeScene;
    public bool teacupScene;
    public GameObject overlay;
    public GameObject overlayMagGlass;
    public TelescopeMove telescopeMove;
    public Fisheye fisheye;
    public GameObject sky;
    public SpriteRenderer fadeOverlay;
    public Animator starAnim;
    public Image compass;
    public AudioSubManager audioSubtitle;
    /// <summary>
    /// Chooses the path after each constellation: above 1 continues to part two, above 2 continues
    /// to part three, and otherwise the ending follows.
    /// </summary>
    public int numberOfConstellations = 3;
    /// <summary>
    /// Objects that introPositions slides into place during the intro.
    /// </summary>
    public List<GameObject> bringIntoView = new List<GameObject>();
    /// <summary>
    /// Peak fisheye strength reached when zoomScope zooms in; zooming out brings it back to 0.
    /// </summary>
    public float fisheEyeIntensity = 0.5f;
    public float lensOverlayIntensity = 2;

    [Header("Text")]
    public DisplayMemories displayMemories;
    /// <summary>
    /// Current state. updateSceneState switches on this field, not on its argument.
    /// </summary>
    public sceneState SceneState;

    /// <summary>
    /// Ease-in-out curve from 0 to 1 that shapes the overlay scale and the intro movement; the
    /// other lerps stay linear.
    /// </summary>
    AnimationCurve smooth = AnimationCurve.EaseInOut(0, 0, 1, 1);

    public GameObject cloudVignetteTop;
    public GameObject cloudVignetteBottom;
    public AnimationCurve cloudVignetteCurve;
    public float cloudCurveMultiplier = 1.0f;

    //VISUAL - handles all instructions for obtaining constellations
    public List<int> audioSubIndex = new List<int>();
    /// <summary>
    /// Passed together with audioSubIndex and subBox to showAudioSub during the intro.
    /// </summary>
    public List<int> audioSubWaitForSeconds = new List<int>();
    public int subBox = 1;

    public string StarGazingAmbience;

    /// <summary>
    /// Material whose _DissolveAmount fadeInBlack drives from 1 to 0, or from 0 to 1.
    /// </summary>
    public Material cloudVignette;

    //TEXT - handles all the text for dialogue
    public List<GameObject> textSectionsPre = new List<GameObject>();
    /// <summary>
    /// textManager copies the first 8 entries of each of these four lists into displayMemories, so
    /// each list needs at least 8 entries.
    /// </summary>
    public List<GameObject> textSectionsPreHighlight = new List<GameObject>();
    public List<GameObject> textSectionsPost = new List<GameObject>();
    public List<GameObject> textSectionsPostHighlight = new List<GameObject>();
    /// <summary>
    /// Memory indices that textManager shows in order for each text step. An empty list skips
    /// straight to that step's follow-up actions.
    /// </summary>
    public List<int> partOneTextPre = new List<int>();
    public List<int> partOneTextDuring1 = new List<int>();
    public List<int> partOneTextDuring2 = new List<int>();
    public List<int> partOneTextDuring3 = new List<int>();
    public List<int> partOneTextPost = new List<int>();
    public List<int> partTwoTextPre = new List<int>();
    public List<int> partTwoTextDuring1 = new List<int>();
    public List<int> partTwoTextDuring2 = new List<int>();
    public List<int> partTwoTextPost = new List<int>();
    public List<int> partThreeTextPre = new List<int>();
    public List<int> partThreeTextDuring1 = new List<int>();
    public List<int> partThreeTextDuring2 = new List<int>();
    public List<int> partThreeTextPost = new List<int>();


    /// <summary>
    /// Outlines faded in by fadeInOutline. Indices 0 and 1 are used, for the first and second
    /// constellation.
    /// </summary>
    public List<SpriteRenderer> constellationOutlines = new List<SpriteRenderer>();

    public SceneTransitions sceneTransitions;
    public AutosaveIcon autosaveIcon;
    public EndStarGazingScene endStarGazingScene;

    public List<GameObject> mainScene = new List<GameObject>();
    public List<GameObject> starScene = new List<GameObject>();
    public List<GameObject> climaxHallwayScene = new List<GameObject>();


    // Use this for initialization
    void Start ()
    {
        // Must be set before updateSceneState runs, because that method reads SceneState rather
        // than its parameter.
        SceneState = debugStartAt;
        // The ambience, found and searching instances are created first, because the intro zoom
        // and later states stop, attach and play them.
        AudioManager.instance.StarGazingAmbience = AudioManager.instance.CreateEventInstance(StarGazingAmbience);
        AudioManager.instance.ConstellationFound = AudioManager.instance.CreateEventInstance(AudioManager.Events.ConstellationFound);
        AudioManager.instance.Searching = AudioManager.instance.CreateEventInstance(AudioManager.Events.Searching);
        AudioManager.instance.PlayEvent(AudioManager.instance.StarGazingAmbience);
        updateSceneState(debugStartAt);

        pauseMenu.paused = false;
        pauseMenu.focusPaused = false;

        if (overlay)
            overlay.SetActive(true);

        // updateSceneState has already run the first frame of any coroutine it started. In the
        // telescope or teacup intro, the zoom therefore overwrites these values from its next
        // frame on. In the starmap scene nothing changes them before the first zoom-in.
        fisheye.strengthX = 0;
        fisheye.strengthY = 0;

        if (cloudVignetteTop)
            cloudVignetteTop.GetComponent<Image>().material.SetFloat("_DissolveAmount", 0);
        if (cloudVignetteBottom)
            cloudVignetteBottom.GetComponent<Image>().material.SetFloat("_DissolveAmount", 0);
    }
	
    //TEXT - an attempt to make all the scenes elegantly sequential
    public void updateSceneState(sceneState state)
    {
        // Each case starts its work and coroutines, then returns at once; the next state arrives
        // later from a coroutine.
        switch (SceneState)
        {
            
            case sceneState.INTRO:
                lensOverlayIntensity = 0;
                if (overlayMagGlass)
                {
                    // fadeInBlack(true) dissolves the cloud vignette from 1 to 0 over about two
                    // seconds.
                    StartCoroutine(fadeInBlack(true));
                }

                // The telescope and teacup intro zooms the overlay out from 0.25 to 3.5. A start
                // value of 0.25 also tells zoomScope to leave the compass and the magnifier alpha
                // alone.
                if (telescopeScene || teacupScene)
                    StartCoroutine(zoomScope(0.25f, 3.5f, false, false));
                //tutorial box
                if (audioSubtitle)
                {
                    audioSubtitle.showAudioSub(subBox, audioSubIndex, audioSubWaitForSeconds, false, string.Empty);
                }
                // introPositions moves the scene into view, then schedules TEXTONEBEGIN one second
                // later.
                StartCoroutine(introPositions());

                break;
            case sceneState.TEXTONEBEGIN:
                //magnifying glass overlay
                lensOverlayIntensity = 0.65f;

                // Pausing becomes possible only once the first text begins.
                pauseMenu.canPause = true;
                StartCoroutine(textManager(partOneTextPre, 0, sceneState.CONSTONEBEGIN));
                break;
            case sceneState.CONSTONEBEGIN:
                //initiate constellations thing to change the star scene
                telescopeMove.pulseGo = false;
                // The first constellation always uses pulsingStars[0]; later ones use
                // currentConstellation.
                telescopeMove.pulsingStars[0].GetComponent<StarPulse>().pulse = true;

                // Zooms in: the overlay goes from 3.5 to 1.6, the fisheye and compass fade in, and
                // the sky grows to 1.5. Movement is enabled only when the roughly two-second zoom
                // ends.
                StartCoroutine(zoomScope(3.5f, 1.6f, true, true));

                // Code 3 switches to the post text sections, turns pulsing on and plays
                // MagnifierIn. textManager does not itself advance the state for codes 2, 3 and 5.
                StartCoroutine(textManager(partOneTextDuring1, 3, sceneState.CONSTONEDURING));

                break;
            case sceneState.CONSTONEDURING:
                telescopeMove.pulseGo = false;

                telescopeMove.canMove = false;
                //after a while bring in the magnifying glass
                if (overlayMagGlass)
                {
                    // Code 2 re-enables movement and pulses the current constellation's star once
                    // the texts finish.
                    StartCoroutine(textManager(partOneTextDuring2, 2, sceneState.CONSTONEDURING2));
                }
                else
                {
                    StartCoroutine(textManager(partOneTextDuring2, 2, sceneState.CONSTONEDONE));
                }
                break;
            case sceneState.CONSTONEDURING2:
                telescopeMove.pulseGo = false;
                telescopeMove.canMove = false;
                StartCoroutine(textManager(partOneTextDuring3, 5, sceneState.CONSTONEDONE));
                StartCoroutine(fadeInOutline(0));
                break;
            case sceneState.CONSTONEDONE:
                AudioManager.instance.StopEventInstance(AudioManager.instance.Searching);

                telescopeMove.canMove = false;
                // With only one constellation, telescope and teacup scenes pass ENDING to
                // returnSky through code 4. The starmap uses code 6 instead, which zooms out,
                // pulls the camera back and reaches ENDING two seconds later.
                if (numberOfConstellations >1)
                {
                    // Code 1 plays MagnifierOut and lets telescopeMove.returnSky switch to
                    // TEXTTWOBEGIN.
                    StartCoroutine(textManager(partOneTextPost, 1, sceneState.TEXTTWOBEGIN));
                    StartCoroutine(fadeInOutline(0));
                }
                else
                {
                    if (telescopeScene || teacupScene)
                    {
                        StartCoroutine(fadeInOutline(0));
                        StartCoroutine(textManager(partOneTextPost, 4, sceneState.ENDING));
                    }
                    else
                        StartCoroutine(textManager(partOneTextPost, 6, sceneState.ENDING));
                }
                break;
            case sceneState.TEXTTWOBEGIN:
                StartCoroutine(textManager(partTwoTextPre, 0, sceneState.CONSTTWOBEGIN));
                break;
            case sceneState.CONSTTWOBEGIN:
               
                telescopeMove.pulseGo = false;
                // From the second constellation on, telescopeMove.currentConstellation picks which
                // star pulses.
                telescopeMove.pulsingStars[telescopeMove.currentConstellation].GetComponent<StarPulse>().pulse = true;

                StartCoroutine(zoomScope(3.5f, 1.6f, true, true));

                StartCoroutine(textManager(partTwoTextDuring1, 3, sceneState.CONSTTWODURING));
                
                break;
            case sceneState.CONSTTWODURING:
               
                telescopeMove.pulseGo = false;

                telescopeMove.canMove = false;
                StartCoroutine(textManager(partTwoTextDuring2, 2, sceneState.CONSTTWODONE));
                break;
            case sceneState.CONSTTWODONE:
                
                telescopeMove.canMove = false;
                // Part three follows only when more than two constellations are set.
                if (numberOfConstellations > 2)
                {
                    StartCoroutine(textManager(partTwoTextPost, 1, sceneState.TEXTTHREEBEGIN));
                    StartCoroutine(fadeInOutline(1));
                }
                else
                {
                    StartCoroutine(textManager(partTwoTextPost, 4, sceneState.ENDING));
                    StartCoroutine(fadeInOutline(1));
                }
                break;
            case sceneState.TEXTTHREEBEGIN:
                StartCoroutine(textManager(partThreeTextPre, 0, sceneState.CONSTTHREEBEGIN));
                break;
            case sceneState.CONSTTHREEBEGIN:
                telescopeMove.pulseGo = false;
                telescopeMove.pulsingStars[telescopeMove.currentConstellation].GetComponent<StarPulse>().pulse = true;
                StartCoroutine(zoomScope(3.5f, 1.6f, true, true));
                StartCoroutine(textManager(partThreeTextDuring1, 3, sceneState.CONSTTWODURING));
                break;
            case sceneState.CONSTTHREEDURING:
                
                telescopeMove.pulseGo = false;

                telescopeMove.canMove = false;
                StartCoroutine(textManager(partThreeTextDuring2, 2, sceneState.CONSTTHREEDONE));
                break;
            case sceneState.CONSTTHREEDONE:

                telescopeMove.canMove = false;
                StartCoroutine(textManager(partThreeTextPost, 4, sceneState.ENDING));
                break;
            case sceneState.ENDING:
                // Every branch here schedules OUTRO three seconds later. A scene with none of the
                // three flags set stays in ENDING.
                if (telescopeScene || teacupScene)
                {
                    if (PlayerPrefs.GetInt("telescope") == 3)
                    {
                        StartCoroutine(changeStateAfterDelay(sceneState.OUTRO, 3));
                    }
                    else
                    {
                        StartCoroutine(changeStateAfterDelay(sceneState.OUTRO, 3));
                    }
                }
                else if(starmapScene)
                {
                    StartCoroutine(changeStateAfterDelay(sceneState.OUTRO, 3));
                }
                break;
            case sceneState.OUTRO:
                // Started on autosaveIcon, so the coroutine runs on that component.
                autosaveIcon.StartCoroutine(autosaveIcon.AnimateIcon());
                //fade out the starmap only if it's the therapist's dialogue
                if (starmapScene)
                {
                    // The starmap ends only after the dissolve finishes; fadeInBlack(false) then
                    // hands off to sceneTransitions and endStarGazingScene.
                    StartCoroutine(fadeInBlack(false));
                    
                }
                else if(telescopeScene)
                {
                    sceneTransitions.SceneState = subSceneState.MAIN;
                    sceneTransitions.UpdateSceneState(sceneTransitions.SceneState);
                    sceneTransitions.endSG2();

                }
                else if(teacupScene)
                {
                    sceneTransitions.SceneState = subSceneState.HALLWAY;
                    sceneTransitions.UpdateSceneState(sceneTransitions.SceneState);
                    endStarGazingScene.EndSceneTeacup();
                }
                // Stopped with a fade-out in every branch, including the starmap, whose
                // fade-to-black is still running at this point.
                AudioManager.instance.StarGazingAmbience.stop(FMOD.Studio.STOP_MODE.ALLOWFADEOUT);
                break;
            default:
                break;
        }
    }

    //FADE-STUFF - the sequence responsible for fading OUT and IN
    public IEnumerator fadeInBlack(bool fadeIN)
    {
        Color startColor = new Color(1.0f, 1.0f, 1.0f, 1.0f);
        Color endColor = new Color(1.0f, 1.0f, 1.0f, 0);
        float startAlpha = 1.0f;
        float endAlpha = 0.0f;

        // Fading out reverses the range, going from 0 to 1.
        if (!fadeIN)
        {
            startColor = new Color(1.0f, 1.0f, 1.0f, 0);
            endColor = new Color(1.0f, 1.0f, 1.0f, 1.0f);
            startAlpha = 0.0f;
            endAlpha = 1.0f;
        }

        float i = 0f;
        while (i < 1f)
        {
            // A rate of 0.5 gives about two seconds. Mathf.Lerp clamps i to 1, so an overshoot on
            // the last frame still lands exactly on endAlpha.
            i += Time.deltaTime * 0.5f;
            cloudVignette.SetFloat("_DissolveAmount", Mathf.Lerp(startAlpha, endAlpha, i));
            yield return new WaitForEndOfFrame();
        }

        // Only the fade-out ends the scene: it switches sceneTransitions to MAIN, then calls
        // endSG1 and EndStarMapScene(true).
        if (!fadeIN)
        {
            sceneTransitions.SceneState = subSceneState.MAIN;
            sceneTransitions.UpdateSceneState(sceneTransitions.SceneState);
            sceneTransitions.endSG1();
            endStarGazingScene.EndStarMapScene(true);
        }
    }

    //SCOPE-RELATED
    public IEnumerator zoomScope(float start, float end, bool hideObjects, bool zoomIn)
    {
        // hideObjects runs as a coroutine on telescopeMove, alongside this zoom.
        if(hideObjects)
            telescopeMove.StartCoroutine(telescopeMove.hideObjects(true));

        //LENSOVERLAY
        Color magGlassTemp = new Color(1.0f, 1.0f, 1.0f, 0);
        // In any zoom-out other than the intro, the magnifier starts fully visible so that it can
        // fade from 1 to 0.
        if (overlayMagGlass && !zoomIn && start != 0.25f)
        {
            magGlassTemp =  new Color(1.0f, 1.0f, 1.0f, 1.0f);
        }
       
        if (!zoomIn)
        {
            // Zooming out stops the searching sound. Zooming in first attaches that sound to the
            // current star, then starts it.
            AudioManager.instance.StopEventInstance(AudioManager.Events.Searching);
            
        }
        else
        {
            telescopeMove.AttachSoundToCurrentStar();
            AudioManager.instance.PlayEvent(AudioManager.instance.Searching);
        }


        float i = 0f;
        while (i < 1f)
        {
            // i rises by half of deltaTime each frame, so a zoom takes about two seconds. Example:
            // zoomScope(3.5, 1.6, ...) gives an overlay scale of 3.5 at i = 0, 2.55 at i = 0.5 and
            // 1.6 at the end.
            i += Time.deltaTime * 0.5f;
            if (overlay)
            {
                overlay.transform.localScale = new Vector3(Mathf.Lerp(start, end, smooth.Evaluate(i)), Mathf.Lerp(start, end, smooth.Evaluate(i)), 1);
            }

            //MAG GLASS
            if (starmapScene && zoomIn && start != 0.25f)
            {
                // These branches read overlayMagGlass with no null check, so the starmap scene
                // needs it assigned.
                magGlassTemp.a = i;
                overlayMagGlass.GetComponent<Image>().color = magGlassTemp;
            }
            else if(starmapScene && !zoomIn && start != 0.25f)
            {
                magGlassTemp.a = 1-i;
                overlayMagGlass.GetComponent<Image>().color = magGlassTemp;
            }
            // The fisheye, compass and sky change linearly in i, while the overlay follows the
            // eased curve.
            if (!zoomIn)
            {
                fisheye.strengthX = Mathf.Lerp(fisheEyeIntensity, 0, i);
                fisheye.strengthY = Mathf.Lerp(fisheEyeIntensity, 0, i);
                // The intro zoom-out, which starts at 0.25, leaves the compass as it is.
                if(start != 0.25f && compass)
                    compass.color = new Color(1.0f, 1.0f, 1.0f, 1 - i);

                sky.transform.localScale = new Vector3(Mathf.Lerp(1.5f, 1, i), Mathf.Lerp(1.5f, 1.0f, i), 1);
            }
            else
            {
                fisheye.strengthX = Mathf.Lerp(0, fisheEyeIntensity, i);
                fisheye.strengthY = Mathf.Lerp(0, fisheEyeIntensity, i);
                if (compass)
                    compass.color = new Color(1.0f, 1.0f, 1.0f, 0 + i);

                // Zooming in enlarges the sky from 1 to 1.5; zooming out shrinks it back.
                sky.transform.localScale = new Vector3(Mathf.Lerp(1, 1.5f, i), Mathf.Lerp(1, 1.5f, i), 1);
            }

            yield return new WaitForEndOfFrame();
        }

        // Movement resumes only after a zoom-in completes; a zoom-out leaves canMove unchanged.
        if(zoomIn)
            telescopeMove.canMove = true;
    }

    //INTRO - moves objects/scene into view
    IEnumerator introPositions()
    {
        float i = 0f;
        while (i < 1f)
        {
            // A rate of 0.3 makes the intro last about 3.3 seconds.
            i += Time.deltaTime * 0.3f;
            foreach (GameObject obj in bringIntoView)
            {
                if (telescopeScene || teacupScene)
                {
                    // Each object is placed at x = 0 and z = 0 and rises from y = -10 to 0, so all
                    // of them end at the origin.
                    obj.transform.position = new Vector3(0, Mathf.Lerp(-10, 0, smooth.Evaluate(i)), 0);
                }
                //STARMAP SCENE
                else if (overlayMagGlass)
                {
                    // In the magnifying-glass scene, each object moves diagonally from the origin
                    // to (-6, -6).
                    obj.transform.position = new Vector3(Mathf.Lerp(0, -6f, smooth.Evaluate(i)), Mathf.Lerp(0, -6f, smooth.Evaluate(i)), 0);
                }
            }
            yield return new WaitForEndOfFrame();
        }

        // Records the sky's final position so that telescopeMove starts from where the intro left
        // it.
        telescopeMove.x = telescopeMove.sky.position.x;
        telescopeMove.y = telescopeMove.sky.position.y;

        // SceneState is set here and then passed on; changeStateAfterDelay sets it again before
        // dispatching.
        SceneState = sceneState.TEXTONEBEGIN;
        StartCoroutine(changeStateAfterDelay(SceneState, 1));

    }

    IEnumerator changeStateAfterDelay(sceneState state, int seconds)
    {
        // The loop runs only once, as a single wait of the given whole seconds.
        bool done = false;
        while(!done)
        {
            yield return new WaitForSeconds(seconds);
            done = true;
        }

        // Set before updateSceneState, because its switch reads this field.
        SceneState = state;
        updateSceneState(state);
    }

    //DISPLAY MEMORIES - sets up, starts and updates text
    IEnumerator textManager(List<int> textIndices, int prePost, sceneState nextSceneState)
    {
        // Code 0 loads the pre text sections, and codes 1 to 6 load the post ones. Exactly 8
        // entries are copied, so both source lists and displayMemories' sections need at least 8
        // slots.
        if (prePost == 0)
        {
            for (int i = 0; i < 8; i++)
            {
                displayMemories.sectionsA[i] = textSectionsPre[i];
                displayMemories.sectionsHighlight[i] = textSectionsPreHighlight[i];
            }
        }
        else if (prePost == 1 || prePost == 2 || prePost == 3 || prePost  == 4 || prePost == 5 || prePost == 6)
        {
            for (int i = 0; i < 8; i++)
            {
                displayMemories.sectionsA[i] = textSectionsPost[i];
                displayMemories.sectionsHighlight[i] = textSectionsPostHighlight[i];
            }
        }

        if (prePost == 3)
        {
            if (!telescopeMove.pulseGo)
                telescopeMove.pulseGo = true;

            AudioManager.instance.PlayOneShot(AudioManager.Events.MagnifierIn, new Vector3());
        }


        for (int i = 0; i < textIndices.Count; i++)
        {
            int memory = textIndices[i];
            // Texts are shown one at a time through the DisplayMemories component on this
            // GameObject. The inner loop yields each frame until isRunning reads false.
            GetComponent<DisplayMemories>().memoryDisplay(memory);

            bool running = true;
            while (running)
            {
                running = GetComponent<DisplayMemories>().isRunning;
                yield return new WaitForEndOfFrame();
            }
        }

        // Code 0 advances the state itself after one second. Codes 1 and 4 leave the next state to
        // telescopeMove.returnSky, and code 6 advances after two seconds.
        if (prePost == 0)
        {
            StartCoroutine(changeStateAfterDelay(nextSceneState, 1));
        }
        else if (prePost == 1 || prePost == 4)
        {
            AudioManager.instance.PlayOneShot(AudioManager.Events.MagnifierOut, new Vector3());
            telescopeMove.StartCoroutine(telescopeMove.returnSky(nextSceneState));
        }

        if(prePost == 2)
        {
            telescopeMove.canMove = true;
            telescopeMove.pulsingStars[telescopeMove.currentConstellation].GetComponent<StarPulse>().pulse = true; 
        }
        else if(prePost == 3)
        {
        }
        else if(prePost == 5)
        {
            // Code 5 also moves the camera from size 17 at (0, -8) to size 5 at (-6, -6), over
            // about two seconds.
            telescopeMove.canMove = true;
            telescopeMove.pulsingStars[telescopeMove.currentConstellation].GetComponent<StarPulse>().pulse = true;

            //prepare for next scene state
            StartCoroutine(lerpCamera(17, 5f, new Vector3(0f, -8f, -10), new Vector3(-6f, -6f, -10), 0.5f));
            AudioManager.instance.PlayOneShot(AudioManager.Events.MagnifierIn, new Vector3());

        }
        else if(prePost == 6)
        {
            AudioManager.instance.PlayOneShot(AudioManager.Events.MagnifierOut, new Vector3());
            // Code 6 zooms the overlay back out from 1.6 to 3.5 and pulls the camera from size 5
            // to 11.5 over about 1.3 seconds, before moving on.
            StartCoroutine(zoomScope(1.6f, 3.5f, false, false));
            StartCoroutine(lerpCamera(5f, 11.5f, new Vector3(-6f, -6f, -10), new Vector3(12.15f, -10.65f, -10), 0.75f));
            StartCoroutine(changeStateAfterDelay(nextSceneState, 2));
        }

        // If nothing has turned pulsing on yet, it is turned on here, and the searching sound is
        // attached to the current constellation and started. Code 3 sets pulseGo at its start, so
        // this step is skipped in that case unless pulseGo was reset in the meantime.
        if (!telescopeMove.pulseGo)
        {
            telescopeMove.pulseGo = true;
            AudioManager.instance.Attach(AudioManager.instance.Searching, telescopeMove.currentConstellationPos);
            AudioManager.instance.PlayEvent(AudioManager.instance.Searching);
        }

    }

    //OUTLINE - just simply fades the dang constellation in or out
    public IEnumerator fadeInOutline(int outlineIndex)
    {
        float i = 0;
        // The outline object is activated first. Its alpha then climbs from 0 to 1 over about one
        // second, keeping the colour's RGB.
        constellationOutlines[outlineIndex].gameObject.SetActive(true);
        while (i < 1f)
        {
            i += Time.deltaTime * 1f;

            Color c = constellationOutlines[outlineIndex].color;
            c.a = Mathf.Lerp(0, 1, i);
            constellationOutlines[outlineIndex].color = c;
            yield return new WaitForEndOfFrame();
        }
    }

    //LERP CAMERA STUFF - moves and zooms the main camera
    public IEnumerator lerpCamera(float startSize, float endSize, Vector3 startLocation, Vector3 endLocation, float rate)
    {
        // Takes about 1/rate seconds. The camera position is overwritten every frame, so anything
        // else that moves the main camera during the lerp is undone.
        float i = 0f;
        while (i < 1f)
        {
            i += Time.deltaTime * rate;
            Camera.main.orthographicSize = Mathf.Lerp(startSize, endSize, i);
            Camera.main.transform.position = Vector3.Lerp(startLocation, endLocation, i);
            yield return new WaitForEndOfFrame();
        }
    }

}
