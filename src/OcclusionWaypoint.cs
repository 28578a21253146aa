using UnityEngine;

public class OcclusionWaypoint: InteractableTrigger
{
    // creating this class as the script can be attached to a gameobject that then can be used in timelines
    public int SetCurrentWayPointTo;
    public int SetNextWayPointTo;
    public OcclusionEmitter occlusionEmitter;

    public override void EnterInteraction(bool loadFromSave = false)
    {
        occlusionEmitter.CurrentWayPoint = SetCurrentWayPointTo;
        occlusionEmitter.NextWayPoint = SetNextWayPointTo;
    }
}
