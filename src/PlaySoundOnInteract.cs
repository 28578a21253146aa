/*
 * Plays the assigned FMOD emitter when Interact is called.
 */
using UnityEngine;
using FMODUnity;

public class PlaySoundOnInteract : InteractableObject
{
    public StudioEventEmitter audioEmitter;

    public override void Interact()
    {
        audioEmitter.Play();
    }

}
