/*
 * A memory trigger that, on its first entry, shows its memory and subtitle and plays the emitter's
 * FMOD event, handing the event instance to AudioManager. It then pulls the player toward a fixed
 * point while turning the camera to face lookAtPos. Update drives the walk for as long as
 * movePlayer is set, and the lerpLookAtY coroutine drives the turn. When the turn ends, the
 * coroutine clears movePlayer, saves the trigger by object name and releases the pause menu.
 */
using System.Collections;
using UnityEngine;
using FMODUnity;

public class Dylan70sAudioEndTrigger : MemoryTrigger {

    public PauseMenu pauseMenu;
    [Header("Pull Player")]
    public GameObject moveToPos;
    public GameObject lookAtPos;
    public Vector3 moveTo;
    public bool movePlayer;
    public StudioEventEmitter dylanAudio;

    void Start () {
        // The target keeps moveToPos's x and z but uses a fixed height of 5.5, so the walk never
        // lifts or sinks the player.
        moveTo = moveToPos.transform.position;
        moveTo.y = 5.5f;
    }

    void Update () {
        if (movePlayer) {
            // MoveTowards moves at most 2 units per second and stops exactly on moveTo, so it can
            // run every frame without overshooting until lerpLookAtY turns movePlayer off.
            fpc.gameObject.transform.position = Vector3.MoveTowards (fpc.gameObject.transform.position, moveTo, Time.deltaTime * 2f);
        }
    }

    public override void EnterInteraction(bool loadFromSave)
    {
        if (!done)
        {
            done = true;
            if (!loadFromSave)
            {
                if (memoryToDisplay != 0) {
                    displayMemories.memoryDisplay(memoryToDisplay, true, 0.2f);
                }
            }
            audioSubtitle.seventiesFlashback = true;
            audioSubtitle.showAudioSub(subBox, audioSubIndex, audioSubWaitForSeconds, false, string.Empty);
            // With no event name set, nothing plays, and forceQuit and the jump-cut coroutine are
            // skipped as well.
            if (!string.IsNullOrEmpty(dylanAudio.Event))
            {
                displayMemories.forceQuit = true;
                dylanAudio.Play();
                AudioManager.instance.Dylan70s = dylanAudio.EventInstance;
                StartCoroutine(AudioManager.instance.WaitToJumpCut70s());
            }
            movePlayer = true;
            StartCoroutine (lerpLookAtY ());
        }
    }

    public override void ExitInteraction()
    {
        
    }

    IEnumerator lerpLookAtY () {
        pauseMenu.canPause = false;
        pauseMenu.paused = true;
        pauseMenu.focusPaused = true;
        GameObject fpcCamera = fpc.GetComponentInChildren<Camera> ().gameObject;
        Quaternion lerpRotation = fpcCamera.transform.rotation;
        Quaternion startLerpRotation = fpcCamera.transform.rotation;
        float i = 0f;

        while (i < 1.0f) {
            // At 0.5 per second the turn lasts about two seconds; i may pass 1 on the last frame,
            // and Quaternion.Lerp clamps it.
            i += Time.deltaTime * 0.5f;

            lerpRotation = Quaternion.Lerp (startLerpRotation, lookAtPos.transform.rotation, i);
            fpc.m_MouseLook.ManualRotationUpdate (fpc.transform, fpc.GetComponentInChildren<Camera> ().transform, lerpRotation.eulerAngles.x, lerpRotation.eulerAngles.y);
            yield return new WaitForEndOfFrame ();
        }
        // Mouse look is re-initialised from the transforms as the turn left them, so free look
        // continues from the new facing.
        fpc.m_MouseLook.Init (fpc.transform, fpc.GetComponentInChildren<Camera> ().transform);
        movePlayer = false;
        SaveManager.Save_MemoryTriggers (gameObject.name);
        pauseMenu.canPause = true; 
        pauseMenu.paused = false;
        pauseMenu.focusPaused = false; 
    }
}
