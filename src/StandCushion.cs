/*
 * Stands the player back up from the cushion. Interacting locks the four letters and the pause
 * menu, may show a memory, and starts a fade on every object with the tag that has a FadeToGrey
 * component. The camera turns toward lookAtPos and rises back to local zero over one second. The
 * player then slides to a fixed point over two seconds, and the cupboard light range shrinks from
 * 60 to 12, starting a quarter of the way in. Finally, movement, pausing and the sit cushion are
 * restored and every StandCushion in allTriggers is deactivated.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityStandardAssets.Characters.FirstPerson;

public class StandCushion : InteractableObject {
    public PauseMenu pauseMenu;
    public FirstPersonController fpc;
    public DisplayMemories_FPC displayMemories;
    public int memory;
    public Transform standingPosition;
    [Header("Pull Player")]
    public GameObject moveToPos;
    public GameObject lookAtPos;
    public Vector3 moveTo;
    [Header("Cushion")]
    public GameObject floor;
    public GameObject lights;
    public Light cupboardLight;
    public GameObject cam;
    public SitCushion cushion;
    public GameObject[] fadeMaterials;
    public MemoryObject letter1, letter2, letter3, letter4;
    Vector3 newHeight = new Vector3(0f, 0f, 0f);
    public string tagName;
    public List<StandCushion> allTriggers = new List<StandCushion>();

    void Start () {
        moveTo = moveToPos.transform.position;
        moveTo.y = 5.5f;
    }

    public override void Interact () {

        letter1.canInteractWith = false;
        letter2.canInteractWith = false;
        letter3.canInteractWith = false;
        letter4.canInteractWith = false;
        newHeight = new Vector3 (0f, 0f, 0f);
        StartCoroutine (lerpLookAtY ());
        // The memory is shown only if at least one of the four letters has been interacted with.
        if (letter1.interacted || letter2.interacted || letter3.interacted || letter4.interacted) {
            displayMemories.memoryDisplay (memory, false, 0.2f);
        }
        pauseMenu.canPause = false;
        pauseMenu.paused = true;
        pauseMenu.focusPaused = true;

        // Objects carrying tagName are looked up again on each interaction, and those without
        // FadeToGrey are skipped.
        fadeMaterials = GameObject.FindGameObjectsWithTag (tagName);
        foreach (GameObject GO in fadeMaterials) {
            if (GO.GetComponent<FadeToGrey> ()) {
                GO.GetComponent<FadeToGrey> ().StartFade (GO.GetComponent<FadeToGrey> ().rate);
            }
        }
        AudioManager.instance.PlayOneShot (AudioManager.Events.StandUpFloor, Vector3.zero);
    }
    
    IEnumerator lerpLookAtY () {
        GameObject fpcCamera = fpc.GetComponentInChildren<Camera> ().gameObject;
        Quaternion lerpRotation = fpcCamera.transform.rotation;
        Vector3 startCam = cam.transform.localPosition;
        Quaternion startLerpRotation = fpcCamera.transform.rotation;
        float i = 0f;

        while (i < 1.0f) {
            i += Time.deltaTime;

            lerpRotation = Quaternion.Lerp (startLerpRotation, lookAtPos.transform.rotation, i);
            fpc.m_MouseLook.ManualRotationUpdate (fpc.transform, fpc.GetComponentInChildren<Camera> ().transform, lerpRotation.eulerAngles.x, lerpRotation.eulerAngles.y);

            cam.transform.localPosition = Vector3.Lerp (startCam, newHeight, i);

            yield return new WaitForEndOfFrame ();
        }
        // Mouse look is re-initialised here after the turn and again at the end of the slide.
        StartCoroutine (moveAwayFromCushion ());
        fpc.m_MouseLook.Init (fpc.transform, fpc.GetComponentInChildren<Camera> ().transform);
    }

    IEnumerator moveAwayFromCushion () {
        float i = 0f;
        bool done = false;

        Vector3 startPos = fpc.gameObject.transform.position;
        while (i < 1.0f) {
            i += Time.deltaTime * 0.5f;
            fpc.gameObject.transform.position = Vector3.Lerp (startPos, moveTo, i);
            
            // Once i passes 0.25, about half a second into the two-second slide, decreaseLight
            // starts exactly once.
            if (i > 0.25f && !done) {
                done = true;
                StartCoroutine (decreaseLight ());
            } 
            yield return new WaitForEndOfFrame ();
        }

        fpc.m_MouseLook.Init (fpc.transform, fpc.GetComponentInChildren<Camera> ().transform);
        pauseMenu.paused = false;
        pauseMenu.focusPaused = false;
        pauseMenu.canPause = true;
        // Re-enabling the sit cushion and movement here ends the seated state that SitCushion set
        // up.
        cushion.canInteractWith = true;
        fpc.canMove = true;
        
        foreach (StandCushion t in allTriggers)
        {
            // Deactivation comes last and may include this object, which stops its coroutines.
            // decreaseLight starts about 0.5 s in and lasts about 1 s, so it has finished by the
            // 2-second mark.
            t.gameObject.SetActive(false);
        }
    }

    IEnumerator decreaseLight () {
        float i = 0f;
        while (i < 1f) {
            // At full delta time the range falls from 60 to 12 in about one second.
            i += Time.deltaTime;
            cupboardLight.range = Mathf.Lerp (60f, 12f, i);
            yield return new WaitForEndOfFrame ();
        }
    }
}
