/*
 * Generic Back handler: it puts controller focus on a return button, shows and hides the listed
 * panels, and can reload the Loading scene.
 */
using System.Collections.Generic;
using System.Linq;
using Rewired;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class MenuBack : MonoBehaviour
{
    public Button buttonToSelect;
    public Button alternateButtonToSelect;
    public List<GameObject> panelsToDeactivate = new List<GameObject>();
    public List<GameObject> panelsToActivate = new List<GameObject>();
    public bool languageReload;

    public void BackButton()
    {
        if (buttonToSelect && InputReference.GetActiveController() == ControllerType.Joystick)
        {
            // Without the saveExists key the primary target may be non-interactable, so focus goes
            // to alternateButtonToSelect instead.
            if (SceneManager.GetActiveScene().name == "Loading")
            {
                if (PlayerPrefs.HasKey("saveExists"))
                {
                    buttonToSelect.Select();
                    buttonToSelect.OnSelect(null);
                }
                else
                {
                    alternateButtonToSelect.Select();
                    alternateButtonToSelect.OnSelect(null);
                }
            }
            else
            {
                buttonToSelect.Select();
                buttonToSelect.OnSelect(null);
            }
        }

        // Activation runs before deactivation, so a panel listed in both ends hidden; null lists
        // are skipped.
        if (panelsToActivate != null)
        {
            foreach (GameObject p in panelsToActivate)
            {
                p.SetActive(true);
            }
        }
        if (panelsToDeactivate != null)
        {
            foreach (GameObject p in panelsToDeactivate)
            {
                p.SetActive(false);
            }
        }

        // Reloading the Loading scene runs MenuTextLocalisation.Start again, so menu texts are
        // read anew.
        if (languageReload)
        {
            SceneManager.LoadScene("Loading");
        }
    }
}
