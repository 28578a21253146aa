/*
 * Drives the main and pause menu: it starts the menu music on load, and switches between the top
 * menu and its settings, languages, credits and confirmation panels. Update routes the cancel
 * input to the Back button of whichever panel is open. The menu is left by resuming play, loading
 * a saved scene or starting a new game. A new game clears save state, then loads Main
 * asynchronously; activation is held until BeginButton sets beginPressed, which the loading
 * coroutine polls each frame.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Rewired;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityStandardAssets.Characters.FirstPerson;
using FMOD.Studio;

public class Menu : MonoBehaviour
{
    public FirstPersonController fpc;
    public Canvas LoadingCanvas;
    public TMPro.TextMeshProUGUI ellipsis;
    public Canvas UICanvasMainMenu;
    public GameObject mainMenu, settingsMenu, audioMenu, graphicsMenu, controlsMenu, languagesMenu, creditsMenu, specialThanksMenu, attributionsMenu;
    public GameObject newGameAreYouSureMenu;
    public Button continueButton, resumeButton, newGameButton, creditsButton, exitToMainButton, areYouSureNoButton, areYouSureYesButton;
    public Button settingsController;
    public ResetOptions resetOptions;
    public Button settingsBack, audioBack, graphicsBack, controlsBack, languagesBack, creditsBack, specialThanksBack, attributionsBack;
    public PauseMenu pauseMenu;
    public Button beginButton;
    /// <summary>
    /// Set by BeginButton and polled by AsynchronousLoad; AsynchronousLoad resets it to false when
    /// a load starts.
    /// </summary>
    public bool beginPressed;
    /// <summary>
    /// Keeps BeginButton from setting beginPressed more than once for this component.
    /// </summary>
    bool beginPressedDoneOnce;

    public Toggle developerCommentary;

    public DisplayMemories_FPC displayMemories;

    [Header("Loading Screen")]
    public Material fadeBackground;

    public float rate = 1.0f;

    // Start is called before the first frame update.
    void Start()
    {
        // Demo builds expose New Game and Credits and hide Exit to Main, whatever the authored
        // state of those buttons.
        if (GlobalReferences.demo)
        {
            if (newGameButton)
                newGameButton.gameObject.SetActive(true);
            if (creditsButton)
                creditsButton.gameObject.SetActive(true);
            if (exitToMainButton)
                exitToMainButton.gameObject.SetActive(false);
        }

        if (continueButton)
        {
            // Continue is enabled only when the saveExists key is present; in demo builds with no
            // save, its authored interactable state is kept.
            if (PlayerPrefs.HasKey("saveExists"))
            {
                continueButton.interactable = true;
            }
            else
            {
                if (GlobalReferences.demo == false)
                    continueButton.interactable = false;
            }
        }

        // audio manager is being initalized elsewhere
        if (GameObject.FindGameObjectWithTag("TAGAudioManager"))
        {
            // An existing menu-music instance is reused if it still has a handle. The Pause
            // parameter is set to 10 here and back to 0 on the paths that leave the menu.
            AudioManager.instance.SetPauseSnapshot(true);

            if (AudioManager.instance.MenuMusic.hasHandle() == false)
            {
                AudioManager.instance.MenuMusic = AudioManager.instance.CreateEventInstance(AudioManager.Events.MenuMusic);
            }
            
            AudioManager.instance.MenuMusic.setParameterValue("Pause", 10.0f);
            AudioManager.instance.PlayEvent(AudioManager.instance.MenuMusic);
        }
    }

    void Update()
    {
        // Cancel goes back one level: the first branch whose panel flags match invokes that
        // panel's Back button, so the same handler runs as for a click. Each branch returns, so
        // one press undoes only one level.
        if (InputReference.HasPressedCancel() && mainMenu)
        {
            if (mainMenu.activeSelf == true && settingsMenu.activeSelf == false && creditsMenu.activeSelf == false)
            {
                // On the top menu, cancel resumes play except in the Loading scene, which
                // ExitToMainMenu loads as the front menu.
                if (SceneManager.GetActiveScene().name != "Loading")
                {
                    ResumeButton(false);
                    return;
                }
            }
            else if (mainMenu.activeSelf == false && settingsMenu.activeSelf == true && creditsMenu.activeSelf == false)
            {
                settingsBack.onClick.Invoke();
                return;
            }
            else if (mainMenu.activeSelf == false && settingsMenu.activeSelf == false && creditsMenu.activeSelf == false && audioMenu.activeSelf == true)
            {
                audioBack.onClick.Invoke();
                return;
            }
            else if (mainMenu.activeSelf == false && settingsMenu.activeSelf == false && creditsMenu.activeSelf == false && graphicsMenu.activeSelf == true)
            {
                graphicsBack.onClick.Invoke();
                return;
            }
            else if (mainMenu.activeSelf == false && settingsMenu.activeSelf == false && creditsMenu.activeSelf == false && controlsMenu.activeSelf == true)
            {
                controlsBack.onClick.Invoke();
                return;
            }
            else if (mainMenu.activeSelf == false && settingsMenu.activeSelf == false && creditsMenu.activeSelf == false && languagesMenu.activeSelf == true)
            {
                languagesBack.onClick.Invoke();
                return;
            }
            else if (mainMenu.activeSelf == false && settingsMenu.activeSelf == false && creditsMenu.activeSelf == true)
            {
                // The special-thanks and attributions panels are checked before plain credits,
                // which is the fallback.
                if (specialThanksMenu.activeSelf == true)
                {
                    specialThanksBack.onClick.Invoke();
                    return;
                }
                else if (attributionsMenu.activeSelf == true)
                {
                    attributionsBack.onClick.Invoke();
                    return;
                }
                else
                {
                    creditsBack.onClick.Invoke();
                    return;
                }
            }
        }
    }

    public void ContinueButton()
    {
        // The loading canvas replaces the menu canvas before the scene load starts.
        LoadingCanvas.gameObject.SetActive(true);
        UICanvasMainMenu.gameObject.SetActive(false);

        if (AudioManager.instance)
        {
            AudioManager.instance.SetPauseSnapshot(false);
            AudioManager.instance.SetPauseBus(AudioManager.instance.GetBusPath(AudioManager.Busses.Dialogue), false);
        }

        // save menu music position and stop; continue coroutine is handling fade
        if (AudioManager.instance.MenuMusic.hasHandle())
        {
            // The timeline position is read while the instance still exists and is kept in
            // MenuMusicTimelinePos; the stop then fades out instead of cutting off.
            AudioManager.instance.MenuMusicTimelinePos = AudioManager.instance.GetEventTimeLinePosition(AudioManager.instance.MenuMusic);
            AudioManager.instance.MenuMusic.setParameterValue("Pause", 0.0f);
            AudioManager.instance.StopEventInstance(AudioManager.instance.MenuMusic, STOP_MODE.ALLOWFADEOUT, false);
        }

        // A save that has the garden key continues in Garden; any other continues in Main.
        if (PlayerPrefs.HasKey("garden"))
        {
            SceneManager.LoadScene("Garden");
        }
        else
        {
            SceneManager.LoadScene("Main");
        }
    }

    public void ResumeButton(bool startup)
    {
        if (AudioManager.instance)
        {
            AudioManager.instance.SetPauseSnapshot(false);
            AudioManager.instance.SetPauseBus(AudioManager.instance.GetBusPath(AudioManager.Busses.Dialogue), false);
        }

        // save menu music position and stop; continue coroutine is handling fade
        if (AudioManager.instance.MenuMusic.hasHandle())
        {
            AudioManager.instance.MenuMusicTimelinePos = AudioManager.instance.GetEventTimeLinePosition(AudioManager.instance.MenuMusic);
            AudioManager.instance.MenuMusic.setParameterValue("Pause", 0.0f);
            AudioManager.instance.StopEventInstance(AudioManager.instance.MenuMusic, STOP_MODE.ALLOWFADEOUT, false);
        }

        // The pause state after the menu closes depends on context. With another UI open, the game
        // stays paused without focus pause. In the rain scene, both flags stay on. Otherwise play
        // resumes fully.
        if (pauseMenu && pauseMenu.inAnotherUI == true)
        {
            pauseMenu.paused = true;
            pauseMenu.focusPaused = false;
        }
        else if (displayMemories && displayMemories.inRainScene == true)
        {
            pauseMenu.paused = true;
            pauseMenu.focusPaused = true;
        }
        else if (pauseMenu)
        {
            pauseMenu.paused = false;
            pauseMenu.focusPaused = false;
        }

        // Only when startup is false, as Update passes it, is canPause turned on.
        if (startup == false && pauseMenu)
            pauseMenu.canPause = true;

        UICanvasMainMenu.gameObject.SetActive(false);

        
    }

    public void NewGameButton()
    {
        // The loading canvas is shown here only in the Loading scene; elsewhere the canvases are
        // left as they are.
        if (SceneManager.GetActiveScene().name == "Loading")
            LoadingCanvas.gameObject.SetActive(true);
        DoNewGame();
    }

    public void NewGameDemoButton()
    {
        // The demo new game loads Main directly, skipping the save reset and the held asynchronous
        // load.
        SceneManager.LoadScene("Main");
    }

    public void DoNewGame()
    {
        // Save data is reset and the party ambience object is switched on before the load begins.
        SaveManager.NewGameRefresh(false);
        AudioManager.instance.PartyAmbienceTransform.gameObject.SetActive(true);
        StartCoroutine(AsynchronousLoad());
    }

    public void ExitToMainMenu()
    {
        if (AudioManager.instance.IsMatchingEvent(AudioManager.instance.MenuMusic, AudioManager.Events.CreditsMusic) == false) //credits music is only played when in the credits menu. if so defer held exit until music has finished
        {
            AudioManager.instance.ExitToMainMenu();
            SceneManager.LoadScene("Loading");
        }
        else
        {
            // The credits track is stopped with a fade, and the scene change waits in
            // WaitForCreditsEnd until it has stopped playing.
            AudioManager.instance.StopEventInstance(AudioManager.instance.MenuMusic, STOP_MODE.ALLOWFADEOUT, false);
            StartCoroutine(WaitForCreditsEnd());
        }
    }

    IEnumerator WaitForCreditsEnd() //wait for credits music to end before loading into the main menu
    {
        // Polled every frame, so the length of the fade-out decides how long this waits.
        yield return new WaitUntil(() => AudioManager.instance.IsEventPlaying(AudioManager.instance.MenuMusic) == false);
        // The finished credits instance is released and replaced by a fresh menu-music instance,
        // so the next menu's Start finds a handle and plays menu music.
        AudioManager.instance.MenuMusic.release();
        AudioManager.instance.MenuMusic = AudioManager.instance.CreateEventInstance(AudioManager.Events.MenuMusic);
        AudioManager.instance.ExitToMainMenu();
        SceneManager.LoadScene("Loading");
    }

    public void SettingsButton()
    {
        // Each panel button shows its panel, moves controller focus into it, then hides the top
        // menu; ResetOptions is rechecked each time settings opens.
        settingsMenu.gameObject.SetActive(true);
        resetOptions.CheckReset();
        if (InputReference.GetActiveController() == ControllerType.Joystick)
        {
            // OnSelect(null) puts the button into its selected visual state at once; with mouse or
            // keyboard nothing is preselected.
            settingsController.Select();
            settingsController.OnSelect(null);
        }
        mainMenu.gameObject.SetActive(false);
    }

    public void LanguagesButton()
    {
        languagesMenu.gameObject.SetActive(true);
        if (InputReference.GetActiveController() == ControllerType.Joystick)
        {
            languagesBack.Select();
            languagesBack.OnSelect(null);
        }
        mainMenu.gameObject.SetActive(false);
    }

    public void CreditsButton()
    {
        creditsMenu.gameObject.SetActive(true);
        if (InputReference.GetActiveController() == ControllerType.Joystick)
        {
            creditsBack.Select();
            creditsBack.OnSelect(null);
        }
        mainMenu.gameObject.SetActive(false);
    }

    public void NewGameAreYouSure()
    {
        newGameAreYouSureMenu.gameObject.SetActive(true);
        if (InputReference.GetActiveController() == ControllerType.Joystick)
        {
            // Focus starts on No, so an immediate confirm press on a controller answers No.
            areYouSureNoButton.Select();
            areYouSureNoButton.OnSelect(null);
        }
        mainMenu.gameObject.SetActive(false);
    }

    public void QuitButton()
    {
        // Has no effect in the Unity editor; only a built player exits.
        Application.Quit();
    }

    IEnumerator AsynchronousLoad()
    {
        // The load starts one frame after the coroutine begins.
        yield return null;
        AsyncOperation ao = SceneManager.LoadSceneAsync("Main");
        // With activation held, Unity stops the load at progress 0.9 and isDone stays false, so
        // this loop keeps running until activation is allowed.
        ao.allowSceneActivation = false;
        beginPressed = false;
        bool done = false;

        while (!ao.isDone)
        {
            // [0, 0.9] > [0, 1]
            float progress = Mathf.Clamp01(ao.progress / 0.9f);
            // Example: progress 0.45 gives 0.45 / 0.9 = 0.5; the held 0.9 maps to 1.
            fadeBackground.SetFloat("_DissolveAmount", progress);

            // The done flag shows the begin button, and gives it controller focus, only on the
            // first frame the held point is reached.
            if (ao.progress == 0.9f && !done)
            {
                done = true;
                beginButton.gameObject.SetActive(true);

                if (InputReference.GetActiveController() == ControllerType.Joystick)
                {
                    beginButton.Select();
                    beginButton.OnSelect(null);
                }
            }

            // After begin is pressed, the menu canvas is hidden and activation is allowed; the
            // loop keeps yielding until the scene switch completes.
            if (beginPressed)
            {
                UICanvasMainMenu.gameObject.SetActive(false);
                ao.allowSceneActivation = true;
            }

            yield return null;
        }
    }

    public void BeginButton()
    {
        // The music is stopped and the pause snapshot lifted on every click; setting beginPressed
        // and disabling the button happen only on the first.
        AudioManager.instance.MenuMusicTimelinePos = AudioManager.instance.GetEventTimeLinePosition(AudioManager.Events.MenuMusic);
        AudioManager.instance.MenuMusic.setParameterValue("Pause", 0.0f);
        AudioManager.instance.StopEventInstance(AudioManager.instance.MenuMusic, STOP_MODE.ALLOWFADEOUT, false);
        AudioManager.instance.SetPauseSnapshot(false);

        if (beginPressedDoneOnce == false)
        {
            beginPressedDoneOnce = true;
            beginPressed = true;
            beginButton.interactable = false;
        }
    }

    public void DeveloperCommenary()
    {
        // Only saves the toggle state through SaveManager; nothing else changes here.
        if (developerCommentary.isOn)
        {
            SaveManager.Save_Commentary(true);            
        }
        else
        {
            SaveManager.Save_Commentary(false);
        }
    }
}
