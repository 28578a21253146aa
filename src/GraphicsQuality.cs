/*
 * Outside the Loading scene, applies the slider's quality level. In every scene it saves the level
 * and enables the reset button.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class GraphicsQuality : MonoBehaviour
{
	public Slider slider;
	public Button resetOptions;

	public void ChangeGQ()
	{
		// if in a level, change graphics as well
		if (SceneManager.GetActiveScene().name != "Loading")
		{
			string[] names = QualitySettings.names;
			for (int i = 0; i < names.Length; i++)
			{
				// Only level (int)slider.value is applied, so a value outside the quality list
				// changes nothing.
				if (i == (int)slider.value)
				{
					QualitySettings.SetQualityLevel(i, false);
				}
			}
		} // if (SceneManager.GetActiveScene().name != "Loading")
		SaveManager.Save_Menu_GraphicsQuality((int)slider.value);
		resetOptions.interactable = true;
	}
}
