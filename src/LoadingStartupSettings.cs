/*
 * Drives the loading menu. Awake binds the input player and loads the language. Start marks the
 * scene state as LOADING and loads the menu photos. It then selects Continue when the saveExists
 * key is in PlayerPrefs, or New Game when it is not. Each frame, Update locks and hides the cursor
 * while a joystick was the last active controller, and frees and shows it otherwise. With a
 * joystick, it also reselects that same default button whenever nothing is selected.
 */
using List = System.Collections.Generic.List<string>;
using Rewired;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class LoadingStartupSettings : MonoBehaviour {

    #region Variables
    public Button continueButton;
    public Button newGameButton;
    public Menu menu;
    public SceneTransitions sceneTransitions = null;
    #endregion

    public void Awake() {
        InputReference.GetPlayerID();
        // The language is loaded in Awake so it is in place before Start in this scene selects
        // buttons or loads photos.
        SaveManager.LoadLanguage();
    }

    private void Start() {
        sceneTransitions.SceneState = subSceneState.LOADING;
        sceneTransitions.UpdateSceneState(sceneTransitions.SceneState);
        SaveManager.Load_MenuPhotos();
        if (PlayerPrefs.HasKey("saveExists")) {
            continueButton.Select();
            continueButton.OnSelect(null);
        } else if (!PlayerPrefs.HasKey("saveExists")) {
            newGameButton.Select();
            newGameButton.OnSelect(null);
        }
    }

    void Update() {
        // Controls freezing or releasing the cursor
        // when involving the controller.
        if (InputReference.GetActiveController() == ControllerType.Joystick) {
            Cursor.lockState = CursorLockMode.Confined;
            Cursor.lockState = CursorLockMode.Locked;
            Cursor.visible = false;
        } else {
            Cursor.lockState = CursorLockMode.None;
            Cursor.lockState = CursorLockMode.Confined;
            Cursor.visible = true;
        }

        if (InputReference.GetActiveController() == ControllerType.Joystick) {
            // A mouse click on empty space can clear the EventSystem selection. This check
            // restores a starting point so a gamepad user can navigate again.
            if (UnityEngine.EventSystems.EventSystem.current.currentSelectedGameObject == null) {
                if (PlayerPrefs.HasKey("saveExists")) {
                    continueButton.Select();
                    continueButton.OnSelect(null);
                } else {
                    newGameButton.Select();
                    newGameButton.OnSelect(null);
                }
            }
        }


    }

    

}
