/*
 * Stops an occlusion emitter's updates when a collider with the configured tag enters, or any
 * collider if the tag is empty.
 */
using UnityEngine;

public class StopAudioOcclusionTrigger : MonoBehaviour
{
    public OcclusionEmitter OcclusionEmitter;
    public string CollisionTag;
    private void OnTriggerEnter(Collider other)
    {
        if (string.IsNullOrEmpty(CollisionTag) || other.CompareTag(CollisionTag))
        {
            OcclusionEmitter.StopOccluding();
        }

    }
}
