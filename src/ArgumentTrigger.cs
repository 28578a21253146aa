/*
 * Holds an FMOD Studio event emitter reference, assigned in the Inspector.
 */
using UnityEngine;

public class ArgumentTrigger : MonoBehaviour {
    public FMODUnity.StudioEventEmitter emitter;

	
	}
