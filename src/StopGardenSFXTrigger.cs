/*
 * Entering mutes the player's footsteps and fades out sound effects through the audio manager.
 * Leaving makes this object's collider solid, so it stops acting as a trigger.
 */
using UnityEngine;
using UnityStandardAssets.Characters.FirstPerson;

public class StopGardenSFXTrigger : InteractableTrigger
{
    public FirstPersonController fpc;
    Collider audioCollider;


    public void Start()
    {
        audioCollider = GetComponent<Collider>();
    }

    public override void EnterInteraction(bool loadFromSave)
    {
            fpc.FootstepAudio = false;
            AudioManager.instance.StopSFX(FMOD.Studio.STOP_MODE.ALLOWFADEOUT);
    }

    public override void ExitInteraction()
    {
        audioCollider.isTrigger = false;
    }
}
