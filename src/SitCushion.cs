/*
 * Seats the player on the cushion. Interacting locks movement and the pause menu, then slides the
 * player to a fixed point over two seconds. Next, the camera turns toward lookAtPos while dropping
 * to a local height of -2.5 over one second. Halfway through that turn the cupboard lights switch
 * on and their range grows from 12 to 60. Once seated, the pause menu is released, every
 * StandCushion in allTriggers is activated and the four letters become interactable, while
 * movement stays locked until a StandCushion restores it.
 */
using System.Collections;
using UnityEngine;
using UnityStandardAssets.Characters.FirstPerson;

public class SitCushion : InteractableObject {
    public PauseMenu pauseMenu;
    public FirstPersonController fpc;
    public Transform sittingPosition;
    [Header("Pull Player")]
    public GameObject moveToPos;
    public GameObject lookAtPos;
    public Vector3 moveTo;
    [Header ("Cushion")]
    public GameObject cushion;
    public GameObject lights;
    public Light cupboardLight;
    public GameObject cam;
    public MemoryObject letter1, letter2, letter3, letter4;
    /// <summary>
    /// This is the camera's target local position; Interact sets it before the coroutines read it.
    /// </summary>
    Vector3 newHeight = new Vector3 (0f, 0f, 0f);
    public System.Collections.Generic.List<StandCushion> allTriggers = new System.Collections.Generic.List<StandCushion>();
    
    void Start () {
        moveTo = moveToPos.transform.position;
        moveTo.y = 5.5f;
    }

    public override void Interact () {
        // Interaction is disabled first so a second press cannot start overlapping movement
        // coroutines.
        canInteractWith = false;
        fpc.canMove = false;
        newHeight = new Vector3 (0f, -2.5f, 0f);
        StartCoroutine (moveTowardsCushion ());
        pauseMenu.canPause = false;
        pauseMenu.paused = true;
        pauseMenu.focusPaused = true;
        AudioManager.instance.PlayOneShot (AudioManager.Events.SitDownFloor, Vector3.zero);
    }

    public void endSit () {
        canInteractWith = true;
        pauseMenu.paused = false;
        pauseMenu.focusPaused = false;
        pauseMenu.canPause = true;
        cupboardLight.range = 12f;
    }

    IEnumerator moveTowardsCushion () {
        float i = 0f;
        Vector3 startPos = fpc.gameObject.transform.position;
        while (i < 1.0f) {
            // At 0.5 per second the slide lasts about two seconds from the captured start
            // position.
            i += Time.deltaTime * 0.5f;
            fpc.gameObject.transform.position = Vector3.Lerp (startPos, moveTo, i);
            yield return new WaitForEndOfFrame ();
        }
        StartCoroutine (lerpLookAtY ());
    }
    
    IEnumerator lerpLookAtY () {
        GameObject fpcCamera = fpc.GetComponentInChildren<Camera> ().gameObject;
        Quaternion lerpRotation = fpcCamera.transform.rotation;
        Vector3 startCam = cam.transform.localPosition;
        Quaternion startLerpRotation = fpcCamera.transform.rotation;
        float i = 0f;
        bool done = false;

        while (i < 1.0f) {
            // Rotation and camera height advance together at full delta time, taking about one
            // second. Past i = 0.5, the done flag lets increaseLight start exactly once.
            i += Time.deltaTime;

            lerpRotation = Quaternion.Lerp (startLerpRotation, lookAtPos.transform.rotation, i);
            fpc.m_MouseLook.ManualRotationUpdate (fpc.transform, fpc.GetComponentInChildren<Camera> ().transform, lerpRotation.eulerAngles.x, lerpRotation.eulerAngles.y);

            cam.transform.localPosition = Vector3.Lerp (startCam, newHeight, i);

            if (i > 0.5f && !done) {
                done = true;
                StartCoroutine (increaseLight ());
            } 
            yield return new WaitForEndOfFrame ();
        }
        fpc.m_MouseLook.Init (fpc.transform, fpc.GetComponentInChildren<Camera> ().transform);
        // The pause menu is released, but fpc.canMove stays false, which keeps the player seated.
        pauseMenu.paused = false;
        pauseMenu.focusPaused = false;
        pauseMenu.canPause = true;

        foreach (StandCushion t in allTriggers)
        {
            t.gameObject.SetActive(true);
        }

        letter1.canInteractWith = true;
        letter2.canInteractWith = true;
        letter3.canInteractWith = true;
        letter4.canInteractWith = true;

    }

    IEnumerator increaseLight () {
        float i = 0f;
        lights.SetActive(true);
        while (i < 1f) {
            // At 1.5 per second the range grows from 12 to 60 in about 0.67 seconds; Mathf.Lerp
            // clamps, so an overshooting i still ends at 60.
            i += Time.deltaTime * 1.5f;
            cupboardLight.range = Mathf.Lerp (12f, 60f, i);
            yield return new WaitForEndOfFrame ();
        }
    }
}
