/*
 * Lets child colliders act as one reverb zone by reporting Player entries and exits to the parent
 * ReverbTrigger and adjusting its shared count.
 */
using UnityEngine;

public class PassReverbTriggerToParent : MonoBehaviour
{
    ReverbTrigger parentReverbTrigger;
    bool isColliding;
    private void Start()
    {
        parentReverbTrigger = transform.parent.gameObject.GetComponent<ReverbTrigger>();
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player") && !isColliding)
        {
            // Calling before the increment sets the room only when no other child holds the
            // player.
            parentReverbTrigger.TriggerEnter(other);
            parentReverbTrigger.currentTriggerCount += 1;
            isColliding = true;

        }
    }
    private void OnTriggerExit(Collider other)
    {
        if (other.CompareTag("Player") && isColliding)
        {
            // Decrementing first unsets the room only when this was the last occupied child.
            parentReverbTrigger.currentTriggerCount -= 1;
            parentReverbTrigger.TriggerExit(other);
            isColliding = false;

        }
    }
}
