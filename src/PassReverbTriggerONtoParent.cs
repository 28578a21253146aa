/*
 * Forwards the first Player entry into this child trigger to the parent ReverbTrigger, then raises
 * its count. Exits are not reported and isColliding is never reset, so each instance forwards only
 * once.
 */
using UnityEngine;

public class PassReverbTriggerONtoParent : MonoBehaviour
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
            parentReverbTrigger.TriggerEnter(other);
            parentReverbTrigger.currentTriggerCount += 1;
            isColliding = true;

        }
    }
}
