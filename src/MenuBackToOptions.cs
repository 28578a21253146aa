/*
 * Returns from a submenu to the options panel, focuses its controller button and rechecks reset
 * availability.
 */
using System.Linq;
using Rewired;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class MenuBackToOptions : MonoBehaviour
{
    public GameObject currentMenu;
    public GameObject optionsMenu;
    public Button optionsController;
    public ResetOptions resetOptions;

    public void BackButton()
    {
        optionsMenu.gameObject.SetActive(true);
        currentMenu.gameObject.SetActive(false);
        optionsController.Select();
        resetOptions.CheckReset();
    }
}
