using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityStandardAssets.ImageEffects;

/// <summary>
/// Glasses pickup built on MemoryObject. The first click enters the object inspection view: it
/// pauses, switches renderers, shows hints and plays effects. The next click, while that camera is
/// on, runs EndInteraction, which marks the glasses as picked up, saves, and starts glassesOn.
/// glassesOn restores walking speed, unlocks the door, envelope and note, and fades the blur out
/// before destroying the object. Once pickedUp is set, Interact does nothing.
/// </summary>
public class Glasses : MemoryObject {

    public BlurOptimized blurScript;
    public StartupSettings walkSpeedScript;

    public GameObject door;
    public GameObject envelope;
    public GameObject note;

    public Collider dylanNote;

    bool pickedUp;

    /// <summary>
    /// Blur fade progress for glassesOn, starting at 0.
    /// </summary>
    float i;


    public override void Interact()
    {
        if(!pickedUp)
        {
            // rendCamera being enabled means the inspection view is open, so this click finishes
            // the pickup.
            if (rendCamera.enabled == true && canClickAgain)
            {
                EndInteraction();
            }
            else if (canClickAgain)
            {
                StartCoroutine(clickAgain());

                pauseMenu.canPause = false;
                pauseMenu.paused = true;
                pauseMenu.focusPaused = true;

                StartCoroutine(Focus());


                if (uiHints)
                {
                    uiHints.FadeInHints(true, false, true, false, false);
                }
                if (rendCamera != null)
                {
                    rendCamera.enabled = true;
                }
                rendMain.enabled = false;

                // The fade to grey only plays on the first inspection, since interacted is set
                // true below.
                if (!interacted && objectCamera != null)
                {
                    objectCamera.GetComponent<FadeToGrey>().StartFade(objectCamera.GetComponent<FadeToGrey>().rate);
                }

                if(lightSwitch && lightSwitch.lightOn)
                {
                    lightSwitch.TurnOffLights();
                }

                if (PickupSound != null)
                {
                    PickupSound.Play();
                }

                interacted = true;
            }

        }
    }

    public override void EndInteraction()
    {
        if (uiHints)
        {
            uiHints.FadeOutHints(true, false, true, false, false, false);
        }

        pickedUp = true;

        StartCoroutine(glassesOn());
        StartCoroutine(clickAgain());

        // The memory is shown only for an inspection not yet completed, and only when memoryIndex
        // is above 0. The inspection camera is turned off either way.
        if (interacted && !complete)
        {
            rendCamera.enabled = false;

            if(memoryIndex > 0)
            {
                displayMemories.memoryDisplay(memoryIndex, true, 0.2f);
            }

            complete = true;
        }
        else
        {
            rendCamera.enabled = false;
        }

        pauseMenu.canPause = true;
        pauseMenu.paused = false;
        pauseMenu.focusPaused = false;

        // Disables the collider so the glasses cannot be clicked again before glassesOn destroys
        // objectMain.
        objectMain.GetComponent<Collider>().enabled = false;

        // Records the pickup together with the player's current position.
        SaveManager.Save_GotGlasses(fpc.transform.position);

    }

    public IEnumerator glassesOn()
    {
        objectMain.GetComponent<MeshRenderer>().enabled = false;
        objectMain.GetComponent<MemoryObject>().canInteractWith = false;

        fpc.m_WalkSpeed = walkSpeedScript.normalWalkSpeed;
        fpc.maxWalkSpeed = walkSpeedScript.normalWalkSpeed;

        // Each of the three objects is reached through GetComponentInChildren, so the component
        // may sit on a child.
        door.GetComponentInChildren<DoorAnimated>().canInteractWith = true;
        envelope.GetComponentInChildren<MemoryObject>().canInteractWith = true;
        note.GetComponentInChildren<MemoryObject>().canInteractWith = true;

        dylanNote.enabled = true;

        float startBlur = blurScript.blurSize;
        float startBlurIt = blurScript.blurIterations;

        // At 0.5 per second the blur clears in about 2 seconds. Iterations are floored, so a start
        // of 3 gives 1 at i = 0.5 (1.5 floored) and reaches 0 at the end.
        while (i < 1)
        {
            i += Time.deltaTime * 0.5f;
            blurScript.blurSize = Mathf.Lerp(startBlur, 0f, i);
            blurScript.blurIterations = Mathf.FloorToInt(Mathf.Lerp(startBlurIt, 0f, i));
            yield return new WaitForEndOfFrame();
        }

        // The effect is disabled once the fade completes, and objectMain is destroyed after it.
        blurScript.enabled = false;

        Destroy(objectMain);
    }


}
