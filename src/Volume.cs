using UnityEngine;
using UnityEngine.UI;

public class Volume : MonoBehaviour
{
    //volume references
    public Slider vol;

    //reset options button
    public Button resetOptions;

    //apply values to overall volume, save it to the file too
    public void AdjustVolume()
    {
        AudioListener.volume = vol.value; //set to volume for player options
        SaveManager.Save_Menu_AudioVolume(vol.value);
        
        //turn on option reset
        resetOptions.interactable = true;
    }
}
