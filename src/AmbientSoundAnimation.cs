/*
 * Plays the Animation component on the same game object.
 */
using UnityEngine;

public class AmbientSoundAnimation : MonoBehaviour
{    
    void Play()
    {
        Animation animation = GetComponent<Animation>();
        animation.Play();
    }
}
