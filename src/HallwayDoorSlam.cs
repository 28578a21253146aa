/*
 * When the player leaves the trigger, closes the door, plays a close sound on this object and
 * disables the box collider so it fires once. After 0.8 seconds it stops the linked emitter if
 * that emitter is still playing.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class HallwayDoorSlam : InteractableTrigger
{

    public DoorAnimated door;
    public GameObject AudioEmitter;

    public override void ExitInteraction()
    {
        door.closeMe = true;
        AudioManager.instance.PlayOneShotAttached(AudioManager.Events.DoorSwingClose, this.gameObject);
        StartCoroutine(waitForSlam());
        this.GetComponent<BoxCollider>().enabled = false;
    }
    IEnumerator waitForSlam()
    {
        yield return new WaitForSeconds(0.8f);
        if (AudioEmitter && AudioEmitter.GetComponent<FMODUnity.StudioEventEmitter>().IsPlaying())
        {
            AudioManager.instance.SendStopTrigger(AudioEmitter, true);
        }
    }
}
