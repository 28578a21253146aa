/*
 * Keeps a single menu audio object alive across scene loads and destroys later copies. Each copy's
 * Awake sets the global listener volume from the saved value, or 1 when none is saved.
 */
using UnityEngine;

// Audio script for the Main Menu scene

public class MenuAudio : MonoBehaviour {

    private static MenuAudio menuAudioInstance;

    private void Awake() {
        if (menuAudioInstance == null) {
            menuAudioInstance = this;
            DontDestroyOnLoad(this);
        } else {
            Destroy(gameObject);
        }

        AudioListener.volume = PlayerPrefs.GetFloat("audioVolume", 1f);
    }
}
