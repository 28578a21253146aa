/*
 * Runs a sliding door through Animator parameters and stages the looping bathroom-confusion
 * cutscene that shares state with BathroomConfusion. While the shared counter is below its
 * maximum, each interaction with a "Door-Slidey"-tagged door pauses the menu and walks the player
 * to moveToPos facing lookAtPos, levelling the camera at the same time. Update then clears
 * cutsceneHold, which lets cutsceneOnHoldDoor operate the door, wait a second and start part two.
 * Part two walks the player to transformPos and relocates them from the mask cloakroom into the
 * real one. Once the counter equals the maximum, the next interaction reveals the mask for that
 * door and ends the sequence. Ordinary interactions open or close the door according to the
 * Animator's current state name.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityStandardAssets.Characters.FirstPerson;

public class DoorSlidey : InteractableObject {

    public PauseMenu pauseMenu;

    /// <summary>
    /// Request flags applied and cleared by Update. This class only clears them.
    /// </summary>
    public bool openMe;
    public bool closeMe;
    public Animator door;

    public bool locked;
    /// <summary>
    /// With both flags set, a closed door stays shut without the handle sound or message. With only
    /// locked set, it plays both.
    /// </summary>
    public bool lockedNoText;

    [HideInInspector]
    public float sideDoor;

    public BathroomConfusion bathroomConfusion;
    public DisplayMemories_FPC displayMemories;

    [HideInInspector]
    public bool justTeleported;

    FirstPersonController fpc;

    public GameObject transformPos;
    public GameObject moveToPos;
    public GameObject lookAtPos;

    /// <summary>
    /// Target points copied from the marker objects in Interact, with Y replaced by the player's
    /// height so all cutscene movement stays horizontal.
    /// </summary>
    Vector3 transPos = new Vector3(0, 0, 0);
    Vector3 moveTo = new Vector3(0, 0, 0);
    Vector3 lookAt = new Vector3(0, 0, 0);

    /// <summary>
    /// Mark which cutscene phase this door is driving: part one is the walk-in, part two the walk
    /// to transformPos. They act only while bathroomConfusion.cutScene is true.
    /// </summary>
    public bool thisDoorCutScene;
    public bool thisDoorCutScenePart2;

    public TransformPosToCloakroom tptc;

    public bool isLoungeDoor;
    /// <summary>
    /// Object the lounge record-player sound is attached to, taken from an AudioTarget component on
    /// this object when one exists.
    /// </summary>
    GameObject AudioTarget;

    public GameObject realBathroomDoorParent;

    public GameObject thisDoor;

    public int CloseDoorStringIndex = 37;



    public void Start()
    {
        if(GameObject.FindGameObjectWithTag("Player"))
        {
            // The player is looked up by tag, and pauseMenu is then read from that player's
            // controller.
            fpc = GameObject.FindGameObjectWithTag("Player").GetComponent<FirstPersonController>();
        }

        door.SetBool("isOpen", false);

        pauseMenu = fpc.pauseMenu;

        if (GetComponent<AudioTarget>())
        {
            AudioTarget = GetComponent<AudioTarget>().audioTarget;
        }
    }

    public void Update()
    {
        // Part one: each frame the player is turned toward lookAt and moved toward moveTo at 2
        // units per second. Within 0.1 units, clearing cutsceneHold releases cutsceneOnHoldDoor.
        if(bathroomConfusion.cutScene && thisDoorCutScene)
        {
            fpc.gameObject.transform.LookAt(lookAt);

            fpc.gameObject.transform.position = Vector3.MoveTowards(fpc.gameObject.transform.position, moveTo, Time.deltaTime * 2);

            if(Vector3.Distance(fpc.gameObject.transform.position, moveTo) < 0.1f)
            {
                bathroomConfusion.cutsceneHold = false;

                thisDoorCutScene = false;
            }
        }
        else if(bathroomConfusion.cutScene && thisDoorCutScenePart2)
        {
            // Part two: walks to transPos at the same speed, then gives control back by unpausing
            // and carrying the player into the real cloakroom.
            fpc.gameObject.transform.position = Vector3.MoveTowards(fpc.gameObject.transform.position, transPos, Time.deltaTime * 2);

            if (Vector3.Distance(fpc.gameObject.transform.position, transPos) < 0.1f)
            {
                thisDoorCutScenePart2 = false;

                pauseMenu.paused = false;
                pauseMenu.focusPaused = false;
                pauseMenu.canPause = true;

                // X and Z are offsets from the mask cloakroom, but Y is the player's absolute
                // height. With the player at (5,1,3) and the mask at (4,0,2), the offset is
                // (1,1,1), and a real cloakroom at (10,0,0) puts the player at (11,1,1).
                Vector3 doorPosOffset = new Vector3((fpc.transform.position.x - tptc.maskCloakroom.transform.position.x), fpc.transform.position.y, (fpc.transform.position.z - tptc.maskCloakroom.transform.position.z));

                // GetComponentInParent searches the object itself first, so this is the player's
                // own Transform.
                fpc.GetComponentInParent<Transform>().position = tptc.realCloakroom.transform.position + doorPosOffset;

                // Passes the current pitch and the yaw less maskRotation to mouse look, turning
                // the view by the angle between the two rooms.
                fpc.m_MouseLook.ManualRotationUpdate(fpc.transform, fpc.GetComponentInChildren<Camera>().transform, fpc.GetComponentInParent<Transform>().localRotation.eulerAngles.x, fpc.GetComponentInParent<Transform>().localRotation.eulerAngles.y - tptc.maskRotation);

                bathroomConfusion.cutScene = false;

                bathroomConfusion.ContinueBathroomConfusion();
            }
        }

        if (openMe)
        {
            door.SetBool("wantsToOpen", true);
            door.SetBool("isOpen", false);
            hoverDisplayName = HoverUI.GetText(CloseDoorStringIndex);

            openMe = false;
        }

        if(closeMe)
        {
            door.SetBool("wantsToOpen", false);
            door.SetBool("isOpen", true);
            hoverDisplayName = HoverUI.GetText(hoverUIIndex);

            closeMe = false;
        }
    }
    public override void Interact()
    {
        // Final interaction: the counter has reached its maximum and the sequence has not ended.
        // The door's name selects which mask object to show.
        if(bathroomConfusion.cloakroomCounterInt == bathroomConfusion.cloakroomCountMax && !justTeleported && !bathroomConfusion.hasEnded && door.gameObject.CompareTag("Door-Slidey"))
        {
            if(door.gameObject.name == "Door-Study-Slidey")
            {
                bathroomConfusion.bathroomMasks[0].SetActive(true);
            }
            if(door.gameObject.name == "Door-Bedroom1-Slidey")
            {
                bathroomConfusion.bathroomMasks[1].SetActive(true);
            }
            if(door.gameObject.name == "Door-Bedroom2-Slidey")
            {
                bathroomConfusion.bathroomMasks[2].SetActive(true);
            }
            if(door.gameObject.name == "Door-Bathroom-Slidey")
            {
                bathroomConfusion.bathroomObject.SetActive(true);
            }


            // The bathroom door hands over to the real animated door, queueing its open request
            // before hiding this one. Other doors open in place.
            if(door.gameObject.name == "Door-Bathroom-Slidey")
            {
                realBathroomDoorParent.SetActive(true);
                realBathroomDoorParent.GetComponentInChildren<DoorAnimated>().openMe = true;
                thisDoor.SetActive(false);
            }
            else
            {
                door.SetBool("isOpen", false);
                door.SetBool("wantsToOpen", true);
                StartCoroutine(delayedNameChange(HoverUI.GetText(CloseDoorStringIndex)));
            }

            
            // Cuts off any memory still showing before memory 23 is displayed.
            displayMemories.forceQuit = true;
            displayMemories.memoryDisplay(23, true, 0.2f);

            bathroomConfusion.EndBathroomConfusion();
        }
        else if(door.gameObject.CompareTag("Door-Slidey") && !justTeleported && bathroomConfusion.cloakroomCounterInt < bathroomConfusion.cloakroomCountMax)
        {
            bathroomConfusion.cloakroomCounterInt += 1;

            if(bathroomConfusion.cloakroomCounterInt == bathroomConfusion.cloakroomCountMax)
            {
                bathroomConfusion.canEnd = true;
            }


            pauseMenu.canPause = false;
            pauseMenu.paused = true;
            pauseMenu.focusPaused = true;


            transPos = new Vector3(transformPos.transform.position.x, fpc.transform.position.y, transformPos.transform.position.z);
            moveTo = new Vector3(moveToPos.transform.position.x, fpc.transform.position.y, moveToPos.transform.position.z);
            lookAt = new Vector3(lookAtPos.transform.position.x, fpc.transform.position.y, lookAtPos.transform.position.z);

            bathroomConfusion.cutsceneHold = true;
            bathroomConfusion.cutScene = true;
            thisDoorCutScene = true;

            // cutsceneOnHoldDoor waits on cutsceneHold, and lerpLookAtY levels the camera during
            // the walk.
            StartCoroutine(cutsceneOnHoldDoor());
            StartCoroutine(lerpLookAtY());
        }
        else if (door.GetCurrentAnimatorStateInfo(0).IsName("DoorClosed") || door.GetCurrentAnimatorStateInfo(0).IsName("DSL-Closed"))
        {
            if(locked && !lockedNoText)
            {
                AudioManager.instance.PlayOneShot(AudioManager.Events.DoorHandle, transform.position);
                displayMemories.memoryDisplay(71, false, 0.2f);
            }
            if(!locked)
            {
                door.SetBool("isOpen", false);
                AudioManager.instance.PlayOneShot(AudioManager.Events.SlideDoor, transform.position);

                //Begins Record Player event and attaches it to this
                if(isLoungeDoor && AudioTarget != null)
                {
                    AudioManager.instance.LoungeRecordPlayer = AudioManager.instance.CreateEventInstance(AudioManager.Events.LoungeRecordPlayer);
                    AudioManager.instance.Attach(AudioManager.instance.LoungeRecordPlayer, AudioTarget.transform);
                    AudioManager.instance.PlayEvent(AudioManager.instance.LoungeRecordPlayer);
                }

                door.SetBool("wantsToOpen", true);
                StartCoroutine(delayedNameChange(HoverUI.GetText(CloseDoorStringIndex)));
            }
        }
        else if (door.GetCurrentAnimatorStateInfo(0).IsName("DoorOpen") || door.GetCurrentAnimatorStateInfo(0).IsName("DSL-Open"))
        {
            if(!locked)
            {
                door.SetBool("isOpen", true);
                AudioManager.instance.PlayOneShot(AudioManager.Events.SlideDoor, transform.position);

                door.SetBool("wantsToOpen", false);
                StartCoroutine(delayedNameChange(HoverUI.GetText(hoverUIIndex)));
            }
        }
    }

    /// <summary>
    /// Runs its loop body once, waiting 0.6 seconds before the label swap.
    /// </summary>
    public IEnumerator delayedNameChange(string dName)
    {
        float i = 0f;

        while (i < 1)
        {
            i = 1;
            yield return new WaitForSeconds(0.6f);
        }

        hoverDisplayName = dName;
    }


    /// <summary>
    /// Yields each frame until Update clears cutsceneHold, then repeats the ordinary open or close
    /// logic without the lounge audio.
    /// </summary>
    public IEnumerator cutsceneOnHoldDoor()
    {
        while(bathroomConfusion.cutsceneHold)
        {
            yield return new WaitForEndOfFrame();
        }

        if (door.GetCurrentAnimatorStateInfo(0).IsName("DoorClosed") || door.GetCurrentAnimatorStateInfo(0).IsName("DSL-Closed"))
        {
            if (locked && !lockedNoText)
            {
                AudioManager.instance.PlayOneShot(AudioManager.Events.DoorHandle, transform.position);
                displayMemories.memoryDisplay(71, false, 0.2f);
            }
            if (!locked)
            {
                door.SetBool("isOpen", false);
                door.SetBool("wantsToOpen", true);
                StartCoroutine(delayedNameChange(HoverUI.GetText(CloseDoorStringIndex)));
                AudioManager.instance.PlayOneShot(AudioManager.Events.SlideDoor, transform.position);
            }
        }
        else if (door.GetCurrentAnimatorStateInfo(0).IsName("DoorOpen") || door.GetCurrentAnimatorStateInfo(0).IsName("DSL-Open"))
        {
            if (!locked)
            {
                door.SetBool("isOpen", true);
                door.SetBool("wantsToOpen", false);
                StartCoroutine(delayedNameChange(HoverUI.GetText(hoverUIIndex)));
                AudioManager.instance.PlayOneShot(AudioManager.Events.SlideDoor, transform.position);
            }
        }

        // Waits one second after operating the door before part two begins moving the player.
        bool wait = true;

        while (wait)
        {
            yield return new WaitForSeconds(1f);
            wait = false;
        }

        thisDoorCutScenePart2 = true;
    }

    /// <summary>
    /// Eases the camera's local rotation from its current angles to identity over about 1.25
    /// seconds, which removes any pitch. Quaternion.Lerp clamps progress above 1.
    /// </summary>
    IEnumerator lerpLookAtY()
    {
        GameObject fpcCamera = fpc.GetComponentInChildren<Camera>().gameObject;

        Vector3 startLerpRotation = fpcCamera.transform.localEulerAngles;


        float i = 0;

        while (i < 1)
        {
            i += Time.deltaTime * 0.8f;
            fpcCamera.transform.localRotation = Quaternion.Lerp(Quaternion.Euler(startLerpRotation), Quaternion.identity, i);
            yield return new WaitForEndOfFrame();
        }
    }

}
