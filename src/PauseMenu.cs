/*
 * Each frame, watches for the menu input and opens either the full or the demo pause menu, chosen
 * by GlobalReferences.demo. Opening clears canPause, puts audio into the pause snapshot, pauses
 * the dialogue bus, starts the menu music and shows the menu with paused set. Update then keeps
 * the cursor in step with paused, focusPaused and the active controller. While the main menu shows
 * on a gamepad, Update also keeps a button selected so navigation always has a starting point.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityStandardAssets.Characters.FirstPerson;
using UnityEngine.EventSystems;
using Rewired;

public class PauseMenu : MonoBehaviour
{
    // Keep a reference to the menu canvas.
    public Canvas UICanvas;
    public Canvas UICanvasDemo;
    public GameObject mainMenu;
    public GameObject mainMenuDemo;

    // Keep a reference to the player controller.
    public FirstPersonController fpc;

    /// <summary>
    /// Both open methods clear this, so the menu input is ignored until something sets it true
    /// again.
    /// </summary>
    public bool canPause = true;
    public Button resumeButton, resumeButtonDemo;

    /// <summary>
    /// Update shows or frees the cursor only when paused is true and focusPaused is false; any
    /// other combination locks and hides it.
    /// </summary>
    public bool paused;
    public bool focusPaused;
    public bool inAnotherUI;

    private void Update()
    {
        // Open the pause menu when it is allowed and not already open.
        if (InputReference.HasPressedOpenMenu() && !UICanvas.gameObject.activeSelf && canPause)
        {
            if (GlobalReferences.demo == false)
            {
                PauseMenuOpen();
            }
            else
            {
                PauseMenuOpenDemo();
            }
        }

        if (paused == true && focusPaused == false)
        {
            // A gamepad navigates through the selected button, so the cursor is locked and hidden;
            // with a mouse it is confined to the window and shown.
            if (InputReference.GetActiveController() == ControllerType.Joystick)
            {
                Cursor.lockState = CursorLockMode.Confined;
                Cursor.lockState = CursorLockMode.Locked;
                Cursor.visible = false;
            }
            else
            {
                Cursor.lockState = CursorLockMode.None;
                Cursor.lockState = CursorLockMode.Confined;
                Cursor.visible = true;
            }
        }
        else
        {
            // Covers gameplay, and also a pause with focusPaused set.
            Cursor.lockState = CursorLockMode.Confined;
            Cursor.lockState = CursorLockMode.Locked;
            Cursor.visible = false;
        }

        // While this flag stays set, the player's CharacterController is re-enabled every frame,
        // so anything that disables it is undone on the next Update.
        if (startupSettings.checkCollider)
        {
            if (fpc)
            {
                if (!fpc.GetComponent<CharacterController>().enabled)
                {
                    fpc.GetComponent<CharacterController>().enabled = true;
                }
            }
        }

        // The demo build shows its own menu and Resume button.
        GameObject shownMenu = GlobalReferences.demo ? mainMenuDemo : mainMenu;
        Button shownResumeButton = GlobalReferences.demo ? resumeButtonDemo : resumeButton;
        if (shownMenu.gameObject.activeSelf)
        {
            if (InputReference.GetActiveController() == ControllerType.Joystick)
            {
                // If nothing is selected, Resume is selected again so the stick has a focus, and
                // OnSelect(null) shows the button's selected look at once.
                if (EventSystem.current.currentSelectedGameObject == null)
                {
                    shownResumeButton.Select();
                    shownResumeButton.OnSelect(null);
                }
            }
        }
    }

    public StartupSettings startupSettings;

    public void PauseMenuOpen()
    {
        // Cleared first so the check in Update cannot open the menu again while it is up.
        canPause = false;

        if (AudioManager.instance)
        {
            AudioManager.instance.SetPauseSnapshot(true);
        }

        if (AudioManager.instance)
            AudioManager.instance.SetPauseBus(AudioManager.instance.GetBusPath(AudioManager.Busses.Dialogue), true);

        if (AudioManager.instance && AudioManager.instance.MenuMusic.hasHandle())
        {
            AudioManager.instance.PlayEvent(AudioManager.instance.MenuMusic);
            AudioManager.instance.MenuMusic.setParameterValue("Pause", 10f);

            // Starts the music 6 past the stored timeline position; for example, a stored 20 gives
            // 26.
            AudioManager.instance.SetEventTimeLinePosition(AudioManager.instance.MenuMusic, AudioManager.instance.MenuMusicTimelinePos + 6f);
        }

        paused = true;
        focusPaused = false;

        UICanvas.gameObject.SetActive(true);
        mainMenu.gameObject.SetActive(true);

        if (InputReference.GetActiveController() == ControllerType.Joystick)
        {
            resumeButton.Select();
            resumeButton.OnSelect(null);
        }
    }

    public void PauseMenuOpenDemo()
    {
        canPause = false;

        if (AudioManager.instance)
        {
            AudioManager.instance.SetPauseSnapshot(true);
        }

        if (AudioManager.instance)
            AudioManager.instance.SetPauseBus(AudioManager.instance.GetBusPath(AudioManager.Busses.Dialogue), true);

        if (AudioManager.instance && AudioManager.instance.MenuMusic.hasHandle())
        {
            AudioManager.instance.PlayEvent(AudioManager.instance.MenuMusic);
            AudioManager.instance.MenuMusic.setParameterValue("Pause", 10f);

            AudioManager.instance.SetEventTimeLinePosition(AudioManager.instance.MenuMusic, AudioManager.instance.MenuMusicTimelinePos + 6f);
        }

        paused = true;
        focusPaused = false;

        UICanvasDemo.gameObject.SetActive(true);
        mainMenuDemo.gameObject.SetActive(true);

        if (InputReference.GetActiveController() == ControllerType.Joystick)
        {
            resumeButtonDemo.Select();
            resumeButtonDemo.OnSelect(null);
        }
    }
}
