/*
 * Plays the assigned Unity audio source whenever a Player-tagged collider enters this trigger.
 */
using UnityEngine;

public class AudioSourcePlayOnTrigger : MonoBehaviour
{
    public AudioSource audioSource;
    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.CompareTag("Player"))
        {
            audioSource.Play();
        }
    }
}
