/*
 * Slider callback that applies the slider value to the chosen VCA, saves it as the menu audio
 * volume, and enables the reset button.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class SetVCA : MonoBehaviour {

    public AudioManager.VCA VCA;
    public Button resetOptions;

    public Slider slider;

	public void SetVCAVolume()
    {
        float vol = slider.value;
        AudioManager.instance.SetVCA(VCA, vol);
        
        SaveManager.Save_Menu_AudioVolume(vol);

        resetOptions.interactable = true;
    }
}
