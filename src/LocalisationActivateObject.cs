/*
 * On Start, hides this object when language is 1 and the saved textContrast value isn't 1.
 */
using UnityEngine;

public class LocalisationActivateObject : MonoBehaviour {

	// Use this for initialization
	void Start () {
        if(GlobalReferences.language ==1 && PlayerPrefs.GetInt("textContrast") != 1)
        {
            this.gameObject.SetActive(false);
        }
	}
}
