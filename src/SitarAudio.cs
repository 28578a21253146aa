/*
 * Each interaction plays the sitar event at the next progress step, creating the instance and
 * attaching it to this object the first time.
 */
using UnityEngine;

public class SitarAudio : InteractableObject
{
    private float timesInteracted;
    public override void Interact()
    {
        if (!AudioManager.instance.Sitar.hasHandle())
        {
            AudioManager.instance.Sitar = AudioManager.instance.CreateEventInstance(AudioManager.Events.Sitar);
            AudioManager.instance.Attach(AudioManager.instance.Sitar, gameObject.transform);
        }
        // The step wraps modulo the parameter's maximum. With a maximum of 3, interactions 0 to 4
        // send 0, 1, 2, 0, 1.
        AudioManager.instance.SetParameterValue(AudioManager.instance.Sitar, "SitarProgress", timesInteracted % AudioManager.instance.GetParameterMaxValue(AudioManager.instance.Sitar,"SitarProgress"));
        AudioManager.instance.PlayEvent(AudioManager.instance.Sitar);
        timesInteracted++;
    }
}
