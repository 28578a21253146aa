/*
 * Saves the subtitles toggle as 1 or 0. Outside the Loading scene it also pushes the same on/off
 * value to every listed AudioSubManager. Any change enables the reset button.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System.Collections.Generic;

public class AudioSubtitles : MonoBehaviour
{
	public Toggle audioSubToggle;

	//Variable for if this needs disabling
    public Button resetOptions;

	public List<AudioSubManager> audioSubManager = new List<AudioSubManager>();

	public void AudioSubsToggle()
	{
		if (audioSubToggle.isOn)
		{
			SaveManager.Save_Menu_AudioSubs(1);
		}
		else
		{
			SaveManager.Save_Menu_AudioSubs(0);
		}
		// In the Loading scene only the saved preference changes.
		if (SceneManager.GetActiveScene().name != "Loading")
		{
			if (audioSubToggle.isOn)
			{
				for (int i = 0; i < audioSubManager.Count; i++)
				{
					audioSubManager[i].audioSubsOn = true;
				}
			}
			else
			{
				for (int i = 0; i < audioSubManager.Count; i++)
				{
					audioSubManager[i].audioSubsOn = false;
				}
			}
		}
		resetOptions.interactable = true;
	}
}
