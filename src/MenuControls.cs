/*
 * Each invert toggle saves its choice, pushes it to the live mouse look outside the Loading scene,
 * and enables the reset button.
 */
using Rewired;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityStandardAssets.Characters.FirstPerson;
using FMOD.Studio;

public class MenuControls : MonoBehaviour
{
    public FirstPersonController fpc;
    public PauseMenu pauseMenu;
    public Toggle invertXToggle;
    public bool invX;
    public Toggle invertYToggle;
    public bool invY;
    public Button resetOptions;

    public void InvertX()
    {
        invX = invertXToggle.isOn;
        SaveManager.Save_Menu_InvertX(invX);

        if (SceneManager.GetActiveScene().name != "Loading")
        {
            // Reads back the invertX preference written by SaveManager; MenuSetPlayerPrefs treats
            // -1 as inverted and 1 as not.
            fpc.m_MouseLook.xRotInvert = PlayerPrefs.GetInt("invertX");
        }

        resetOptions.interactable = true;
    }

    public void InvertY()
    {
        invY = invertYToggle.isOn;
        SaveManager.Save_Menu_InvertY(invY);

        if (SceneManager.GetActiveScene().name != "Loading")
        {
            fpc.m_MouseLook.yRotInvert = PlayerPrefs.GetInt("invertY");
        }

        resetOptions.interactable = true;
    }
}
