/*
 * Toggles an occlusion emitter on or off each time a collider with the configured tag enters this
 * trigger. An empty tag accepts any collider.
 */
using UnityEngine;
public class AudioOcclusionSwitch : MonoBehaviour
{
    public OcclusionEmitter OcclusionEmitter;
    public string CollisionTag;
    private void OnTriggerEnter(Collider other)
    {
        if (string.IsNullOrEmpty(CollisionTag) || other.CompareTag(CollisionTag))
        {
            if (OcclusionEmitter.isOccluding)
            {
                OcclusionEmitter.StopOccluding();
            }
            else
            {
                OcclusionEmitter.StartOccluding();
            }
        }

    }
}
