using UnityEngine;
using UnityEngine.UI;

public class Menu_DevCommentary : MonoBehaviour
{
    public GameObject developerCommentary;
    public Toggle developerCommentaryToggle;

    //set in editor to allow developer commentary
    public bool allowDevCommentary;

    // Start is called before the first frame update
    void Start()
    {
        //check language and whether commentary is allowed
        if (GlobalReferences.language == 1 && allowDevCommentary == true)
        {
            //set dev commentary to turned on
            developerCommentary.SetActive(true);

            //see if toggle is already on
            if (SaveManager.Load_Commentary())
            {
                developerCommentaryToggle.isOn = true;
            }
            else
            {
                developerCommentaryToggle.isOn = false;
            }
        }
        else
        {
            developerCommentary.SetActive(false);
            //no commentary option otherwise
        }
    }
}
