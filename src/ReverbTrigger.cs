/*
 * Represents one reverb zone made of this object's colliders and its children's. The audio
 * manager's room is set on entry and unset on exit only while no child triggers are counted as
 * occupied.
 */
using System.Collections.Generic;
using UnityEngine;

public class ReverbTrigger : MonoBehaviour {

    public List<Collider> Colliders;
    public int currentTriggerCount;
    public AudioManager.Rooms reverbZone;
    public float roomSize;
	void Start ()
    {
        currentTriggerCount = 0;
        // Also collects this object's own colliders, appended to whatever the list already holds.
        Component[] temp = GetComponentsInChildren(typeof(Collider));
        foreach (Collider c in temp)
        {
            Colliders.Add(c);
        }
    }
	

	void Update ()
    {
		
	}
    public void TriggerEnter(Collider other)
    {
        if(currentTriggerCount == 0)
        {
            AudioManager.instance.SetRoom(reverbZone, roomSize);
        }
    }
    public void TriggerExit(Collider other)
    {
        if (currentTriggerCount == 0)
        {
            // A NullReferenceException from UnsetRoom is swallowed.
            try
            {
                AudioManager.instance.UnsetRoom(reverbZone);
            }
            catch(System.NullReferenceException)
            {
            }
        }
    }
}
