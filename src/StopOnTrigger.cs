/*
 * Acts only while the emitter is playing. It sends a stop through the audio manager and saves this
 * object's name as a memory trigger unless PlayerPrefs already has that key. It then deactivates
 * this object and optionally plays an end emitter.
 */
using UnityEngine;

public class StopOnTrigger : MonoBehaviour {

    public GameObject AudioEmitter;
    public bool hasEndEventAudio;
    public FMODUnity.StudioEventEmitter EndEmitter;

    public void stopAudio(bool release)
    {
        if (AudioEmitter.GetComponent<FMODUnity.StudioEventEmitter>().IsPlaying())
        {
            if (AudioEmitter)
            {
                AudioManager.instance.SendStopTrigger(AudioEmitter, release);
            }

            if (!PlayerPrefs.HasKey(gameObject.name))
            {
                SaveManager.Save_MemoryTriggers(gameObject.name);
            }

            gameObject.SetActive(false);

            if (hasEndEventAudio) { EndEmitter.Play(); }
        }
    }
}
