/*
 * Swings a cupboard door by rotating its transform in a coroutine between the closed rotation and
 * 80 degrees either way around Y. Interact only starts a swing when none is running and the door
 * is unlocked. The open flag and the hover label flip only after the swing finishes. Each click
 * also steps the sound event to the next enum member on opening and back on closing, so
 * consecutive clicks alternate between two adjacent events.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DoorCupboard : InteractableObject {

   
    public Transform doorTransform;

    public bool locked;
    public bool open;
    bool rotating;

    /// <summary>
    /// Euler angles captured in Start. Each open vector differs from the closed one only by 80
    /// degrees of yaw.
    /// </summary>
    Vector3 closedVector;
    Vector3 openAntiClockwiseVector;
    Vector3 openClockwiseVector;
    public bool openClockwise = true;

    /// <summary>
    /// Maps linear progress to eased progress. The default eases both ends from 0 to 1.
    /// </summary>
    public AnimationCurve curve = AnimationCurve.EaseInOut(0, 0, 1, 1);


    /// <summary>
    /// On opening, this is incremented to the next enum member after it plays, then decremented
    /// back after the closing sound, so the Inspector value must be the open sound with the close
    /// sound directly after it.
    /// </summary>
    public AudioManager.Events audioEvent;

    public int CloseDoorStringIndex = 37;
    






    public void Start()
    {
        // Reads the rotation at scene start, so the door must begin closed for closedVector to
        // hold the closed pose.
        closedVector = doorTransform.rotation.eulerAngles;
        openAntiClockwiseVector = doorTransform.rotation.eulerAngles;
        openAntiClockwiseVector.y -= 80;
        openClockwiseVector = doorTransform.rotation.eulerAngles;
        openClockwiseVector.y += 80;
    }


    public override void Interact()
    {
        // StartCoroutine runs doorOpen up to its first yield at once, so rotating is already true
        // when Interact returns and a second click during the swing is ignored.
        if (!rotating && !open && !locked)
        {
            StartCoroutine(doorOpen(doorTransform.rotation, (openClockwise ? Quaternion.Euler(openClockwiseVector) : Quaternion.Euler(openAntiClockwiseVector))));
            AudioManager.instance.PlayOneShotAttached(audioEvent, gameObject);

            // Enum arithmetic moves to the member declared after this one.
            audioEvent++;
        }
        else if (!rotating && open && !locked)
        {
            StartCoroutine(doorOpen(doorTransform.rotation, Quaternion.Euler(closedVector)));
            AudioManager.instance.PlayOneShotAttached(audioEvent, gameObject);

            audioEvent--;
        }
    }


    private IEnumerator doorOpen(Quaternion start, Quaternion end)
    {

        float i = 0;
        while (i < 1)
        {
            rotating = true;

            float j = curve.Evaluate(i);
            // Snaps the eased value to 1 near the end, so the final frame lands exactly on the
            // target rotation.
            if(j > 0.98)
            {
                j = 1;
            }
            doorTransform.rotation = Quaternion.Lerp(start, end, j);
            // At 0.8 per second the swing takes about 1.25 seconds, and the last step may
            // overshoot 1, which the Lerp clamps.
            i += Time.deltaTime * 0.8f;
            yield return new WaitForEndOfFrame();
        }

        // open toggles here rather than in Interact, so it describes the door's state only once
        // the motion has completed.
        if (open)
        {
            open = false;
            hoverDisplayName = HoverUI.GetText(hoverUIIndex);
        }
        else if (!open)
        {
            open = true;
            hoverDisplayName = HoverUI.GetText(CloseDoorStringIndex);
        }
        rotating = false;
    }
}
