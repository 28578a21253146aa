/*
 * On start, stores the mask cloakroom's world Y rotation in degrees; GetComponentInParent finds
 * the object's own Transform first.
 */
using UnityEngine;

public class TransformPosToCloakroom : MonoBehaviour {

    public GameObject realCloakroom;
    public GameObject maskCloakroom;
    public float maskRotation;

	// Use this for initialization
	void Start () {
        maskRotation = maskCloakroom.GetComponentInParent<Transform>().rotation.eulerAngles.y;
	}
}
