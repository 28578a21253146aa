/*
 * Saves the full-screen toggle as 1 or 0, applies it to Screen.fullScreen and enables the reset
 * button.
 */
using UnityEngine;
using UnityEngine.UI;
public class FullScreen : MonoBehaviour
{
	public Toggle fullScreenToggle;
	public Button resetOptions;
	public void ChangeFullScreen()
	{
		if (fullScreenToggle.isOn)
		{
			SaveManager.Save_Menu_FullScreen(1);
		}
		else
		{
			SaveManager.Save_Menu_FullScreen(0);
		}

		if (fullScreenToggle.isOn)
		{
			Screen.fullScreen = true;
		}
		else
		{
			Screen.fullScreen = false;
		}
		resetOptions.interactable = true;
	}
}
