/*
 * Extends the FMOD Studio event emitter with occlusion and path-based positioning. Play casts a
 * ray from the emitter to each occlusion sphere the audio manager lists. It sums the Density of
 * hit OcclusionDensity colliders per ray and uses those sums to set the Intensity of a left and a
 * right snapshot. While occluding, two handlers run on each player-move event. One slides the
 * emitter along a waypoint path toward the listener and updates the path-distance parameter. The
 * other recomputes the densities and resets the snapshot values. The ray buffers are allocated in
 * Play, and the occlusion handler uses them only while the event is playing.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using FMODUnity;
using FMOD.Studio;
using UnityStandardAssets.Characters.FirstPerson;

[AddComponentMenu("FMOD Studio/FMOD Studio Occlusion Event Emitter")]
public class OcclusionEmitter : StudioEventEmitter
{
    /// <summary>
    /// Per-sphere buffers sized in Play, where index i in all three refers to the same sphere: its
    /// ray, everything the ray hit, and the summed density.
    /// </summary>
    RaycastHit[][] raycastHits;
    Ray[] rays;
    int[] totalDensityOnRays;

    /// <summary>
    /// Sphere count captured in Play, which Stop reuses to reallocate the buffers.
    /// </summary>
    int numofOcclusionSpheres;


    /// <summary>
    /// Snapshot instances fetched in Play, whose Intensity parameter carries the occlusion amount
    /// for each side.
    /// </summary>
    EventInstance OcclusionLeft;
    EventInstance OcclusionRight;
    public AudioManager.Snapshots OcclusionLeftSnapshot;
    public AudioManager.Snapshots OcclusionRightSnapshot;

    /// <summary>
    /// True while the move handlers are subscribed. AudioOcclusionSwitch reads it to choose between
    /// starting and stopping.
    /// </summary>
    public bool isOccluding;

    [Header("Occlusion Path")]
    public Transform ListenerPos;
    public List<Transform> EmitterPath;
    /// <summary>
    /// Indices into EmitterPath. The properties below clamp only the upper end.
    /// </summary>
    public int m_nextWayPointIndex = 0;
    public int m_currentWayPointIndex = 0;
    // Setting the next waypoint index, capped at the length of the waypoints -1
    public int NextWayPoint
    {
        get { return m_nextWayPointIndex; }
        set {
            // Example: with 4 waypoints, setting 7 stores 3. An empty path stores -1.
            if(value > EmitterPath.Count - 1)
            {
                m_nextWayPointIndex = EmitterPath.Count - 1;
            }
            else
            {
                m_nextWayPointIndex = value;
            }

        }
    }

    // Setting the current waypoint index, capped at the length of the waypoints -1
    public int CurrentWayPoint
    {
        get { return m_currentWayPointIndex; }
        set 
        {
            if(value > EmitterPath.Count - 1)
            {
                m_currentWayPointIndex = EmitterPath.Count-1;
            }
            else
            {
                m_currentWayPointIndex = value;
            }
        }
    }
    /// <summary>
    /// Sets the next waypoint to 1 whatever the inspector says, so movement begins on the segment
    /// from the current waypoint toward waypoint 1.
    /// </summary>
    private void Start()
    {
        m_nextWayPointIndex = 1;
    }
    /// <summary>
    /// Subscribes on every enable, and OnDisable unsubscribes, so disabling the object halts all
    /// occlusion and path updates.
    /// </summary>
    private void OnEnable()
    {
        StartOccluding();
        if(OcclusionLeftSnapshot != AudioManager.Snapshots.None && OcclusionRightSnapshot == AudioManager.Snapshots.None)
        {
            
        }
    }
    /// <summary>
    /// C# events keep duplicate subscriptions, so a second call without StopOccluding makes each
    /// move event run both handlers twice.
    /// </summary>
    public void StartOccluding()
    {
        CustomEventManager.OnPlayerMove += UpdateEmitterTransform;
        CustomEventManager.OnPlayerMove += UpdateOcclusion;
        isOccluding = true;
    }

    /// <summary>
    /// Removing a handler that is not subscribed has no effect, so calling this while already
    /// stopped changes only the flag.
    /// </summary>
    public void StopOccluding()
    {
        CustomEventManager.OnPlayerMove -= UpdateEmitterTransform;
        CustomEventManager.OnPlayerMove -= UpdateOcclusion;
        isOccluding = false;
    }

    private void OnDisable()
    {
        StopOccluding();
    }


    private void LateUpdate()
    {
    }


    #region ***OCCLUSION METHODS***
    /// <summary>
    /// Acts only while the event plays. Left uses rays 0 and 2 and right uses rays 1 and 3, so at
    /// least four spheres are needed. Each density unit adds 10, clamped to 0..100. When the sides
    /// differ by more than 15, the larger target drops by 80% of the gap. Example: left 60 and
    /// right 20 give diff 40, so left becomes 60 - 32 = 28.
    /// </summary>
    void UpdateOcclusion()
    {
        if (IsPlaying())
        {
            UpdateTotalDensityOnRays();

            if (totalDensityOnRays.Length > 3)
            {
                // Stops earlier parameter coroutines, and any other coroutine on this component,
                // so they cannot write older targets after the new ones.
                StopAllCoroutines();
                float OcclusionLeftTarget = Mathf.Clamp((totalDensityOnRays[0] + totalDensityOnRays[2]) * 10, 0f, 100f);
                float OcclusionRightTarget = Mathf.Clamp((totalDensityOnRays[1] + totalDensityOnRays[3]) * 10, 0f, 100f);
                float diff = Mathf.Abs(OcclusionLeftTarget - OcclusionRightTarget);
                if(diff > 15f)
                {
                    if (OcclusionLeftTarget > OcclusionRightTarget)
                    {
                        OcclusionLeftTarget -= diff* 0.8f;
                    }
                    else
                    {
                        OcclusionRightTarget -= diff* 0.8f;
                    }
                }
                StartCoroutine(UpdateOcclusionParameter(OcclusionLeft, OcclusionLeftTarget, 0.0005f));
                StartCoroutine(UpdateOcclusionParameter(OcclusionRight, OcclusionRightTarget, 0.0005f));
        }
        }
    }

    /// <summary>
    /// For each sphere i, casts from the emitter toward the sphere, limited to the distance to it,
    /// so colliders beyond the sphere are ignored. Each hit collider with OcclusionDensity adds its
    /// Density, cast to int, to that ray's total, and other colliders add nothing. The sphere list
    /// must still hold at least as many positions as Play sized the arrays for. The debug ray is
    /// drawn at a fixed 15 units.
    /// </summary>
    private void UpdateTotalDensityOnRays()
    {
        for (int i = 0; i < rays.Length; i++)
        {
            rays[i] = new Ray(transform.position, (AudioManager.instance.occlusionSpherePositions[i] - transform.position));
            Debug.DrawRay(rays[i].origin, rays[i].direction*15f, Color.red, Time.deltaTime);
            totalDensityOnRays[i] = 0;
            raycastHits[i] = Physics.RaycastAll(rays[i], (AudioManager.instance.occlusionSpherePositions[i] - transform.position).magnitude);
            for (int j = 0; j < raycastHits[i].Length; j++)
            {
                if (raycastHits[i][j].collider.gameObject.GetComponent<OcclusionDensity>() != null)
                {
                    totalDensityOnRays[i] += (int)raycastHits[i][j].collider.gameObject.GetComponent<OcclusionDensity>().Density;
                }
            }
        }
    }
    /// <summary>
    /// Every step runs within one frame, before the single yield. Starting from the parameter's
    /// final value, it writes Intensity at lerp points spaced rate apart and stops once the value
    /// equals the target. Example: from 20 to 30 with rate 0.0005, t reaches 1 near step 2000 and
    /// the loop breaks there, well inside its bound of 20000.
    /// </summary>
    IEnumerator UpdateOcclusionParameter(EventInstance snapshot, float targetValue, float rate)
    {

        float value;
        float finalValue;

        snapshot.getParameterValue("Intensity", out value, out finalValue);
        for (int i = 0; i < Mathf.Abs(((targetValue - finalValue) / rate)); i++)
        {
            float newValue = Mathf.Lerp(finalValue, targetValue, rate * i);
            if (newValue != targetValue)
            {
                snapshot.setParameterValue("Intensity", newValue);
            }
            else
            {
                break;
            }
        }
        yield return null;
    }
    #endregion
    #region ***EMITTER PATH MOVEMENT METHODS***
    /// <summary>
    /// Runs only when a path is set. It moves the emitter first, then sends the remaining path
    /// length to the event.
    /// </summary>
    void UpdateEmitterTransform()
    {
        if(EmitterPath.Count > 0)
        {
            MoveAudioEmitterAlongPath();
            //control occlusion parameter in timeline based on the distance to concert programme along the occlusion path
            EventInstance.setParameterValue("OcclusionPathDistance", CalculatePathDistanceToSource());
        }
    }

    /// <summary>
    /// Adds the listener's distance to the next waypoint to the length of every segment from there
    /// to the last waypoint. Example: a listener 3 units from waypoint 1, with segments 1-2 of 4
    /// and 2-3 of 5, gives 12. With no listener set, it falls back to the first
    /// FirstPersonController in the scene.
    /// </summary>
    float CalculatePathDistanceToSource()
    {
        float distanceAlongTheEntirePath = 0f;
        if(ListenerPos == null)
        {
            ListenerPos = FindObjectOfType<FirstPersonController>().transform;
        }
        float ListenerToNextWaypoint = (ListenerPos.position - EmitterPath[NextWayPoint].position).magnitude;
        for (int i = NextWayPoint; i < (EmitterPath.Count - 1); i++)
        {
            
            distanceAlongTheEntirePath += (EmitterPath[i].position - EmitterPath[i + 1].position).magnitude;
        }
        return ListenerToNextWaypoint + distanceAlongTheEntirePath;
    }

    /// <summary>
    /// distLerp is 1.25 minus the ratio of the listener's distance to the next waypoint over the
    /// segment length. This puts the emitter a quarter segment further along, reaching the next
    /// waypoint when the listener is a quarter segment away. Vector3.Lerp clamps it to 0..1.
    /// Example: segment 8 and listener 6 from next give 0.5, the midpoint. On the final segment the
    /// emitter instead sits halfway between listener and last waypoint, with rotation unchanged.
    /// </summary>
    void MoveAudioEmitterAlongPath()
    {
        if (ListenerPos == null)
        {
            ListenerPos = FindObjectOfType<FirstPersonController>().transform;
        }
        float distanceToNext = (EmitterPath[NextWayPoint].position - ListenerPos.position).magnitude;
        float distanceBetweenWaypoints = (EmitterPath[CurrentWayPoint].position - EmitterPath[NextWayPoint].position).magnitude;
        float distLerp = 1.25f - (distanceToNext / distanceBetweenWaypoints);

        if (NextWayPoint < EmitterPath.Count-1)
        {
            //check for out of bounds errors
            gameObject.transform.position = Vector3.Lerp(EmitterPath[CurrentWayPoint].position, EmitterPath[NextWayPoint].position, distLerp);
            gameObject.transform.rotation = Quaternion.Slerp(EmitterPath[CurrentWayPoint].rotation, EmitterPath[NextWayPoint].rotation, distLerp);
        }       
        else
        {
           gameObject.transform.position = Vector3.Lerp(ListenerPos.position, EmitterPath[NextWayPoint].position, 0.5f);
        }
    }
    #endregion
    #region ***OVERRIDEN FMOD STUDIO EVENT EMITTER METHODS***
    /// <summary>
    /// Fetches sphere positions if none are known and sizes the per-sphere buffers. After creating
    /// and configuring the instance, it starts both side snapshots with Intensity taken straight
    /// from current ray densities, or 30 each with fewer than four spheres, then starts the event.
    /// An IndexOutOfRangeException thrown in the body is swallowed.
    /// </summary>
    public override void Play()
    {
        try
        {
            if (AudioManager.instance.occlusionSpherePositions.Length < 1)
            {
                AudioManager.instance.GetOcclusionSpheres();
            }
            numofOcclusionSpheres = AudioManager.instance.occlusionSpherePositions.Length;
            rays = new Ray[numofOcclusionSpheres];
            raycastHits = new RaycastHit[numofOcclusionSpheres][];
            totalDensityOnRays = new int[numofOcclusionSpheres];

            // The buffers above are reallocated even when this early return is taken.
            if (TriggerOnce && hasTriggered)
            {
                return;
            }

            if (string.IsNullOrEmpty(Event))
            {
                return;
            }

            if (!eventDescription.isValid())
            {
                Lookup();
            }

            bool oneshot = false;
            // Snapshots are not checked for being one shot
            if (!Event.StartsWith("snapshot", System.StringComparison.CurrentCultureIgnoreCase))
            {
                eventDescription.isOneshot(out oneshot);
            }

            bool is3D;
            eventDescription.is3D(out is3D);

            // Clearing an invalid handle lets the validity check below create a fresh instance.
            if (!instance.isValid())
            {
                instance.clearHandle();
            }

            // Release non-retriggerable oneshots
            if (oneshot && instance.isValid())
            {
                instance.release();
                instance.clearHandle();
            }

            if (!instance.isValid())
            {
                eventDescription.createInstance(out instance);

                // 3D events are attached to this object, using its Rigidbody if present and
                // otherwise its Rigidbody2D.
                if (is3D)
                {
                    Rigidbody parentRigidBody = GetComponent<Rigidbody>();
                    Rigidbody2D parentRigidBody2D = GetComponent<Rigidbody2D>();
                    Transform parentTransform = GetComponent<Transform>();
                    if (parentRigidBody)
                    {
                        instance.set3DAttributes(RuntimeUtils.To3DAttributes(gameObject, parentRigidBody));
                        RuntimeManager.AttachInstanceToGameObject(instance, parentTransform, parentRigidBody);
                    }
                    else
                    {
                        instance.set3DAttributes(RuntimeUtils.To3DAttributes(gameObject, parentRigidBody2D));
                        RuntimeManager.AttachInstanceToGameObject(instance, parentTransform, parentRigidBody2D);
                    }
                }
            }

            foreach (var param in Params)
            {
                instance.setParameterValue(param.Name, param.Value);
            }

            if (is3D && OverrideAttenuation)
            {
                instance.setProperty(EVENT_PROPERTY.MINIMUM_DISTANCE, OverrideMinDistance);
                instance.setProperty(EVENT_PROPERTY.MAXIMUM_DISTANCE, OverrideMaxDistance);
            }

            // Sends the path distance before the event starts, so it opens at the listener's
            // current position along the path.
            EventInstance.setParameterValue("OcclusionPathDistance", CalculatePathDistanceToSource());
            OcclusionLeft = AudioManager.instance.GetSnapshotInstance(OcclusionLeftSnapshot);
            OcclusionRight = AudioManager.instance.GetSnapshotInstance(OcclusionRightSnapshot);
            OcclusionLeft.start();
            OcclusionRight.start();

            UpdateTotalDensityOnRays();
            if (totalDensityOnRays.Length > 3)
            {
                // Uses the same left 0+2 and right 1+3 mapping as UpdateOcclusion, but applies the
                // values at once, without clamping or balancing.
                OcclusionLeft.setParameterValue("Intensity", (totalDensityOnRays[0] + totalDensityOnRays[2]) * 10);
                OcclusionRight.setParameterValue("Intensity", (totalDensityOnRays[1] + totalDensityOnRays[3]) * 10);
            }
            else
            {
                OcclusionLeft.setParameterValue("Intensity", 30f);
                OcclusionRight.setParameterValue("Intensity", 30f);
            }

            // hasTriggered is set only after a successful start, so a TriggerOnce emitter that hit
            // a swallowed exception can play again.
            instance.start();
            hasTriggered = true;
        }
        catch(System.IndexOutOfRangeException)
        {
        }
    }

    /// <summary>
    /// Stops the event, replaces the ray and density buffers with fresh arrays of the size Play
    /// used, and lets both side snapshots fade out.
    /// </summary>
    public override void Stop()
    {
        base.Stop();
        rays = new Ray[numofOcclusionSpheres];
        totalDensityOnRays = new int[numofOcclusionSpheres];
        OcclusionLeft.stop(STOP_MODE.ALLOWFADEOUT);
        OcclusionRight.stop(STOP_MODE.ALLOWFADEOUT);
    }
    #endregion
}
