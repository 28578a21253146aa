/*
 * Exposes a public method that plays this object's StudioEventEmitter.
 */
using UnityEngine;

public class Play : MonoBehaviour {

    public void PlayAudio() {
        GetComponent<FMODUnity.StudioEventEmitter>().Play();
    }
}
