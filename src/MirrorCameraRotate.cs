/*
 * Keeps a mirror camera aimed opposite the player's x offset and narrows its view as the player
 * moves away.
 */
using UnityEngine;

public class MirrorCameraRotate : MonoBehaviour
{
    public Transform player;
    public Transform mirrorCamera;
    Vector3 lookTarget;
    Vector3 newLook;
    float dist;

    // Use this for initialization
    void Start()
    {
        lookTarget = mirrorCamera.position + 4.0f * mirrorCamera.right;
        newLook = lookTarget;
    }

    // Update is called once per frame
    void Update()
    {
        // The target's y and z stay as set in Start; only x follows the player, mirrored.
        newLook.x = lookTarget.x - (player.position.x - mirrorCamera.position.x);

        mirrorCamera.LookAt(newLook, Vector3.up);


        dist = Vector3.Distance(player.transform.position, mirrorCamera.transform.position);
		// At 10 units away: 80 - 2 * 10 = 60 degrees.
		mirrorCamera.GetComponent<Camera>().fieldOfView = 80.0f - (dist * 2.0f);

	}
}
