/*
 * Enables the reset button only while the optionsSet preference exists. Pressing it restores
 * default options, reloads the menu's shown values and removes that key.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class ResetOptions : MonoBehaviour
{
    public Button resetOptionsButton;

    public Button backButton;

    public MenuSetPlayerPrefs menu;

    public void CheckReset()
    {
        if (resetOptionsButton)
        {
            if (PlayerPrefs.HasKey("optionsSet"))
            {
                resetOptionsButton.interactable = true;
            }
            else
            {
                resetOptionsButton.interactable = false;
            }
        }
    }

    public void ResetOptionsButton()
    {
        SaveManager.ResetOptions();
        menu.LoadMenuSettings();

        // With the key gone, CheckReset keeps the button disabled until optionsSet is written
        // again.
        PlayerPrefs.DeleteKey("optionsSet");
        resetOptionsButton.interactable = false;

        backButton.Select();
        backButton.OnSelect(null);
    }
}
