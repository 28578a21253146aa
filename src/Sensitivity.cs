using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityStandardAssets.Characters.FirstPerson;

public class Sensitivity : MonoBehaviour
{
    public Slider sens;
    public FirstPersonController fpc;

    //reset options button
    public Button resetOptions;

    public void ChangeSensitivity()
    {
        SaveManager.Save_Menu_Sensitivity(sens.value);

        //check if not at loading screen
        if(SceneManager.GetActiveScene().name != "Loading")
        {
            fpc.AdjustSensitivity(sens.value);
        }
        
        //turn on option reset
        resetOptions.interactable = true;
    }
}
