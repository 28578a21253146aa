/*
 * Asks the audio manager to play the given emitter object when a Player-tagged collider enters
 * this trigger.
 */
using UnityEngine;
using FMODUnity;

public class SendPlayTrigger : MonoBehaviour {

    public GameObject AudioEmitter;

    private void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            AudioManager.instance.SendPlayTrigger(AudioEmitter);
        }
    }
}
