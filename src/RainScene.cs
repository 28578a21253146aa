/*
 * Runs a remembered scene from start to finish. startRainScene pauses input and hides the cursor,
 * but waits through waitForTextToEnd while memory text is still showing. fadeInWhite then picks
 * the audio and overlay art for the snippet, dissolves the overlay in, blurs the view, swaps the
 * memory sections to their rain-scene set and starts the scene's memory text and subtitles.
 * EndRainScene reverses this: it marks the scene done, restores pause, cursor and the main
 * sections, stops the audio, starts the refocus and saves. currentRainScene, set at the end of the
 * fade, tells EndRainScene which scene is finishing.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.Characters.FirstPerson;

public class RainScene : MonoBehaviour
{
    public RainSceneSnippet rainSceneSnippet;
    public FirstPersonController fpc;
    public DisplayMemories_FPC displayMemories;
    public int memoryToDisplayAfterRS2;

    public AudioSubManager audioSubtitle;
    public PauseMenu pauseMenu;
    public Image cursor;

    public GameObject rainOverlay;
    public Material rainMat;
    public AnimationCurve rainCurve;

    public FlashbackController flashbackController;

    [Header("Textures")]
    public Texture2D fadeInTex;
    public Texture2D rainDissolveTex;
    public Texture2D breakfastDissolveTex;
    public Texture2D rain1Tex;
    public Texture2D rain2Tex;
    public Texture2D rain3Tex;
    public Texture2D breakfastTex;

    public Image memoryVignette;
    public AnimationCurve cloudVignetteCurveIn;
    public AnimationCurve cloudVignetteCurveOut;

    /// <summary>
    /// Memory ids for ONE, TWO, THREE and BREAKFAST at indexes 0 to 3; fadeInWhite reads them by
    /// index, so the list needs four entries.
    /// </summary>
    public List<int> memoryInt = new List<int>();
    public List<int> audioSubIndexRain = new List<int>();
    public int subBox = 1;

    public float rainSpeed = 0.3f;

    public bool rainOneDone;
    public bool rainTwoDone;
    public bool rainThreeDone;
    public bool breakfastDone;

    /// <summary>
    /// Holds 1 to 4 for ONE, TWO, THREE and BREAKFAST; it stays zero until a fade reaches its final
    /// step.
    /// </summary>
    int currentRainScene;

    public List<int> audioSubIndexCafe = new List<int>();
    public List<int> audioSubIndexBiB = new List<int>();
    public List<int> audioSubWaitForSeconds = new List<int>();

    public UnityStandardAssets.ImageEffects.BlurOptimized blurScript;

    public DoorAnimated kitchenDoor;
    public Lightswitch_Cord kitchenLight;

    public SceneTransitions sceneTransitions;
    public MemoryObject pillbox;
    public bool tapOffWhileMariaTalking;
    public GameObject goBackTrigger;

    void Start()
    {
        // Starts the overlay with no dissolve applied.
        rainMat.SetFloat("_DissolveAmount", 0.0f);
    }

    public void startRainScene(RainSceneSnippet rainScene)
    {
        
        // If memory text is still running, the scene is retried after the text ends, so pausing
        // and the fade begin only once it is gone.
        if (!displayMemories.isRunning)
        {
            pauseMenu.paused = true;
            pauseMenu.focusPaused = true;
            cursor.enabled = false;
            displayMemories.inRainScene = true;

            StartCoroutine(fadeInWhite(rainScene));
        }
        else
        {
            StartCoroutine(waitForTextToEnd(rainScene));
        }
    }

    public IEnumerator waitForTextToEnd(RainSceneSnippet rainScene)
    {
        bool done = false;

        while (!done)
        {
            if (!displayMemories.isRunning)
            {
                done = true;
                break;
            }
            yield return new WaitForEndOfFrame();
        }

        // Re-enters startRainScene, which checks isRunning again before fading.
        startRainScene(rainScene);
    }

    public IEnumerator fadeInWhite(RainSceneSnippet rainScene)
    {
        rainOverlay.SetActive(true);

        // fadeInTex is the dissolve pattern only for the fade-in; it is replaced by
        // rainDissolveTex once the fade finishes.
        rainMat.SetTexture("_DissolveTexture", fadeInTex);

        if (rainScene == RainSceneSnippet.ONE)
        {
            AudioManager.instance.RainSceneAudio = AudioManager.instance.CreateEventInstance(AudioManager.Events.UmbrellaRainScene);
            AudioManager.instance.PlayEvent(AudioManager.instance.RainSceneAudio);

            rainMat.SetTexture("_MainTex", rain1Tex);
        }
        else if (rainScene == RainSceneSnippet.TWO)
        {
            AudioManager.instance.RainSceneAudio = AudioManager.instance.CreateEventInstance(AudioManager.Events.UmbrellaRainScene);
            AudioManager.instance.PlayEvent(AudioManager.instance.RainSceneAudio);

            rainMat.SetTexture("_MainTex", rain2Tex);
        }
        else if (rainScene == RainSceneSnippet.THREE)
        {
            AudioManager.instance.RainSceneAudio = AudioManager.instance.CreateEventInstance(AudioManager.Events.CafeRainScene);
            AudioManager.instance.PlayEvent(AudioManager.instance.RainSceneAudio);

            rainMat.SetTexture("_MainTex", rain3Tex);
        }
        else if (rainScene == RainSceneSnippet.BREAKFAST)
        {
            AudioManager.instance.RainSceneAudio = AudioManager.instance.CreateEventInstance(AudioManager.Events.BreakfastRainScene);
            AudioManager.instance.PlayEvent(AudioManager.instance.RainSceneAudio);

            rainMat.SetTexture("_MainTex", breakfastTex);
        }

        memoryVignette.material.SetFloat("_DissolveAmount", 0.0f);

        float i = 0.0f;

        // Each frame adds deltaTime × 0.35, so the dissolve runs for about 2.9 seconds (1 / 0.35)
        // along cloudVignetteCurveIn.
        while (i < 1.0f)
        {
            i += Time.deltaTime * 0.35f;
            rainMat.SetFloat("_DissolveAmount", cloudVignetteCurveIn.Evaluate(i));

            yield return new WaitForEndOfFrame();
        }

        sceneTransitions.SceneState = subSceneState.RAINSCENE;
        sceneTransitions.UpdateSceneState(sceneTransitions.SceneState);

        rainMat.SetTexture("_DissolveTexture", rainDissolveTex);

        // Size 5 and 4 iterations are the starting point that focusScreen later ramps down to
        // zero.
        blurScript.enabled = true;
        blurScript.blurSize = 5.0f;
        blurScript.blurIterations = 4;

        // Copies by index up to sectionsA.Count, so rainSceneSections, sectionsHighlight and
        // rainSceneHighlight must each be at least that long.
        for (int j = 0; j < displayMemories.sectionsA.Count; j++)
        {
            displayMemories.sectionsA[j] = displayMemories.rainSceneSections[j];
        }

        for (int j = 0; j < displayMemories.sectionsA.Count; j++)
        {
            displayMemories.sectionsHighlight[j] = displayMemories.rainSceneHighlight[j];
        }

        if (rainScene == RainSceneSnippet.ONE)
        {
            currentRainScene = 1;
            displayMemories.memoryDisplay(memoryInt[0], false, 0.1f);
            audioSubtitle.showAudioSub(subBox, audioSubIndexRain, audioSubWaitForSeconds, false, string.Empty);
        }
        else if (rainScene == RainSceneSnippet.TWO)
        {
            currentRainScene = 2;
            displayMemories.memoryDisplay(memoryInt[1], false, 0.1f);
            audioSubtitle.showAudioSub(subBox, audioSubIndexRain, audioSubWaitForSeconds, false, string.Empty);
        }
        else if (rainScene == RainSceneSnippet.THREE)
        {
            currentRainScene = 3;
            // Scene three also calls FlashbackReturnToPresent before its memory text appears.
            flashbackController.FlashbackReturnToPresent();
            displayMemories.memoryDisplay(memoryInt[2], false, 0.1f);
            audioSubtitle.showAudioSub(subBox, audioSubIndexCafe, audioSubWaitForSeconds, false, string.Empty);
        }
        else if (rainScene == RainSceneSnippet.BREAKFAST)
        {
            currentRainScene = 4;
            displayMemories.memoryDisplay(memoryInt[3], false, 0.1f);
            audioSubtitle.showAudioSub(subBox, audioSubIndexBiB, audioSubWaitForSeconds, false, string.Empty);
        }
    }

    public void EndRainScene()
    {
        // Runs first, while currentRainScene still names the scene being left, so its done flag
        // and unlocks apply before the save below records the same number.
        CompleteRainScene(currentRainScene);
        displayMemories.rainEnd = true;
        pauseMenu.paused = false;
        pauseMenu.focusPaused = false;
        pauseMenu.canPause = true;
        cursor.enabled = true;

        // ALLOWFADEOUT lets the scene audio fade out instead of cutting off.
        AudioManager.instance.StopEventInstance(AudioManager.instance.RainSceneAudio, FMOD.Studio.STOP_MODE.ALLOWFADEOUT, true);

        for (int j = 0; j < displayMemories.sectionsA.Count; j++)
        {
            displayMemories.sectionsA[j] = displayMemories.mainSceneSections[j];
        }

        for (int j = 0; j < displayMemories.sectionsA.Count; j++)
        {
            displayMemories.sectionsHighlight[j] = displayMemories.mainSceneHighlight[j];
        }

        displayMemories.inRainScene = false;

        // The refocus runs as a coroutine, so the save and the state change below happen straight
        // away, while the view is still blurred.
        StartCoroutine(focusScreen());
        SaveManager.Save_RainSceneDone(fpc.transform.position, currentRainScene);

        sceneTransitions.SceneState = subSceneState.MAIN;
        sceneTransitions.UpdateSceneState(sceneTransitions.SceneState);
    }

    /// <summary>
    /// Sets the done flag for scenes 1 to 4, and any other number changes nothing. Scene 2 also
    /// unlocks the kitchen door, lights the kitchen, lets the pillbox be used and turns
    /// goBackTrigger on.
    /// </summary>
    public void CompleteRainScene(int rainScene)
    {
        if (rainScene == 1)
        {
            rainOneDone = true;
        }
        else if (rainScene == 2)
        {
            rainTwoDone = true;
            kitchenDoor.locked = false;
            kitchenLight.TurnOnLights();
            pillbox.canInteractWith = true;
            tapOffWhileMariaTalking = false;
            goBackTrigger.SetActive(true);
        }
        else if (rainScene == 3)
        {
            rainThreeDone = true;
        }
        else if (rainScene == 4)
        {
            breakfastDone = true;
        }
    }

    public IEnumerator focusScreen()
    {
        blurScript.enabled = true;
        float startBlur = 5.0f;
        float startBlurIt = 4.0f;

        float i = 0.0f;

        // After scene two an extra memory is shown while the view clears.
        if (currentRainScene == 2)
        {
            displayMemories.memoryDisplay(memoryToDisplayAfterRS2, false, 0.2f);
        }
        
        while (i < 1.0f)
        {
            // Adding deltaTime × 0.15 makes the refocus last about 6.7 seconds.
            i += Time.deltaTime * 0.15f;

            blurScript.blurSize = Mathf.Lerp(startBlur, 0.0f, i);
            // Iterations fall in whole steps: at i = 0.3 the lerp gives 2.8, which floors to 2,
            // and they reach 0 once i passes 0.75.
            blurScript.blurIterations = Mathf.FloorToInt(Mathf.Lerp(startBlurIt, 0.0f, i));
            yield return new WaitForEndOfFrame();
        }

        blurScript.enabled = false;
    }
}
