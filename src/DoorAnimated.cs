/*
 * Drives a hinged door through Animator bool parameters and keeps its hover label in step.
 * Interact works out which side of the frame the door leaf and the player are on, then either
 * reports a locked door or sets the openMe or closeMe request flag. Update consumes those flags on
 * the next frame: it writes the Animator parameters, updates isOpen and schedules the label
 * change. The trigger callbacks track whether the player stands in the doorway, so Update can turn
 * off the BoxCollider while a swing animation plays. OnTriggerExit turns it back on.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityStandardAssets.Characters.FirstPerson;


public class DoorAnimated : InteractableObject {

    /// <summary>
    /// Copied to the Animator's "opensClockwise" parameter in Start, OnEnable and Interact, so a
    /// change here takes effect at the next of those calls.
    /// </summary>
    public bool opensClockwise;
    /// <summary>
    /// Becomes true when Update applies an open request and false when it applies a close request.
    /// Interact reads it together with sideDoor to choose between opening and closing.
    /// </summary>
    public bool  isOpen;
    /// <summary>
    /// One-shot request flags that Update clears after applying them. Other objects can set openMe
    /// to open the door from outside, and OnEnable sets it for a door that was left open.
    /// </summary>
    public bool openMe;
    public bool closeMe;
    public Animator door;

    public Transform doorFrameTransform;
    public Transform doorTransform;
    public Transform playerTransform;

    public bool locked;

    [HideInInspector]
    public float sideDoor;
    [HideInInspector]
    public float sidePlayer;
    /// <summary>
    /// Written only by the trigger callbacks, and read by Update to decide whether to disable the
    /// collider.
    /// </summary>
    bool playerInDoor;

    public BathroomConfusion bathroomConfusion;
    public DisplayMemories_FPC displayMemories;
    public FirstPersonController fpc;
    public SceneTransitions sceneTransitions;

    public ConcertProgramme concertProgramme;

    public int CloseDoorStringIndex = 37;


    public void Start()
    {
        door.SetBool("opensClockwise", opensClockwise);

        // Takes the vector from the player to the frame and measures its sideways sign relative to
        // the frame's forward axis.
        sidePlayer = PlayerToDoorDirection(doorFrameTransform.forward, doorFrameTransform.position - playerTransform.transform.position, doorFrameTransform.up);
    }


    public void Update()
    {
        if (openMe)
        {
            // "isClosed" true and "isOpen" false describe the state being left, set alongside
            // wantsToOpen. The close block below writes the mirror values.
            door.SetBool("interacted", true);
            door.SetBool("wantsToOpen", true);
            door.SetBool("wantsToClose", false);
            door.SetBool("isClosed", true);
            door.SetBool("isOpen", false);

            // Uses the close-label text so the hover prompt offers closing once the door has
            // started to open.
            StartCoroutine(delayedNameChange(HoverUI.GetText(CloseDoorStringIndex)));

            isOpen = true;

            openMe = false;
        }

        if (closeMe)
        {
            door.SetBool("wantsToOpen", false);
            door.SetBool("wantsToClose", true);
            door.SetBool("isClosed", false);
            door.SetBool("isOpen", true);

            StartCoroutine(delayedNameChange(HoverUI.GetText(hoverUIIndex)));

            closeMe = false;
            isOpen = false;
        }

            // Runs every frame. While the base layer is in any of the four swing states and the
            // player is in the trigger, the BoxCollider is disabled so the moving leaf and the
            // player do not collide. Only OnTriggerExit re-enables it.
            if (door.GetCurrentAnimatorStateInfo(0).IsName("DoorClose-Clockwise") || door.GetCurrentAnimatorStateInfo(0).IsName("DoorOpen-Clockwise") || door.GetCurrentAnimatorStateInfo(0).IsName("DoorOpen-AntiClockwise") || door.GetCurrentAnimatorStateInfo(0).IsName("DoorClose-AntiClockwise"))
            {
                if (playerInDoor)
                {
                    GetComponent<BoxCollider>().enabled = false;
                }        
            }
    }


    public void OnEnable()
    {
        // Re-applies the direction parameter on reactivation. For a door that was open, it queues
        // openMe so Update replays the opening.
        door.SetBool("opensClockwise", opensClockwise);

        if (isOpen)
        {
            openMe = true;
        }
    }


    private void OnTriggerEnter(Collider col)
    {
        if (col.gameObject.CompareTag("Player"))
        {
            playerInDoor = true;
        }
    }


    private void OnTriggerStay(Collider col)
    {
        if (col.gameObject.CompareTag("Player"))
        {
            playerInDoor = true;
        }
    }


    private void OnTriggerExit(Collider col)
    {
        if (col.gameObject.CompareTag("Player"))
        {
            playerInDoor = false;

            // Restores the collider that Update may have switched off during a swing.
            GetComponent<BoxCollider>().enabled = true;
        }
    }
    public override void Interact()
    {
        door.SetBool("opensClockwise", opensClockwise);

        // Only the object with this exact name checks the PlayerPrefs key and, when it is absent,
        // starts the concert programme theme.
        if(gameObject.name == ("Door-MBedroom"))
        {
            //Check if dylan wasn't set off
            if(!PlayerPrefs.HasKey("dylanThemeMBed"))
            {
                concertProgramme.BeginDylanTheme(true);
            }
        }

        // Cleared on every click. It becomes true again only when a closed door is clicked from a
        // nonzero player side.
        door.SetBool("interacted", false);

        // Both vectors point from the object to the frame, so their signs show which side of the
        // frame's forward line the leaf and the player are on.
        sideDoor = DoorOpenDirection(doorFrameTransform.forward, doorFrameTransform.position - doorTransform.transform.position, doorFrameTransform.up);
        sidePlayer = PlayerToDoorDirection(doorFrameTransform.forward, doorFrameTransform.position - playerTransform.transform.position, doorFrameTransform.up);

            // A closed leaf opens the same way whichever side the player is on. The two branches
            // differ only in the sign test, and sidePlayer == 0 falls through with no effect.
            if (sideDoor == 0 && isOpen == false)
            {
                if (sidePlayer < 0)
                {
                    door.SetBool("interacted", true);
                    if(locked)
                    {
                        // A locked door plays the handle sound and shows memory 71 instead of
                        // opening.
                        AudioManager.instance.PlayOneShot(AudioManager.Events.DoorHandle, transform.position);
                        displayMemories.memoryDisplay(71, false, 0.2f);
                    }
                    if(!locked)
                    {
                        AudioManager.instance.PlayOneShotAttached(AudioManager.Events.DoorSwingOpen, gameObject);
                        openMe = true;
                    }
                }
                else if (sidePlayer > 0)
                {
                    door.SetBool("interacted", true);
                    if(locked)
                    {
                        AudioManager.instance.PlayOneShot(AudioManager.Events.DoorHandle, transform.position);
                        displayMemories.memoryDisplay(71, false, 0.2f);
                    }
                    if(!locked)
                    {
                        AudioManager.instance.PlayOneShotAttached(AudioManager.Events.DoorSwingOpen, gameObject);
                        openMe = true;
                    }
                }
            }
            else if (sideDoor == 0 && isOpen)
            {
                openMe = true;
            }
            else if (sideDoor > 0 && isOpen)
            {
                if (!locked)
                {
                    closeMe = true;
                    AudioManager.instance.PlayOneShotAttached(AudioManager.Events.DoorSwingClose, gameObject);
                }
            }
            else if (sideDoor < 0 && isOpen)
            {
                if (!locked)
                {
                    closeMe = true;
                    AudioManager.instance.PlayOneShotAttached(AudioManager.Events.DoorSwingClose, gameObject);
                } 
            }
    }



    /// <summary>
    /// The sign of Dot(Cross(forward, targetDir), up) tells whether targetDir lies left or right of
    /// forward about the up axis. With forward (0,0,1), up (0,1,0) and targetDir (1,0,0), the cross
    /// product is (0,1,0), the dot is 1 and the method returns 1. A unit forward makes the value
    /// the lateral offset in world units, so a leaf within 0.1 units counts as 0.
    /// </summary>
    public float DoorOpenDirection(Vector3 forward, Vector3 targetDir, Vector3 up)
    {
        Vector3 perp = Vector3.Cross(forward, targetDir);

        float dir = Vector3.Dot(perp, up);

        if(dir > 0.1)
        {
            return 1;
        }
        else if (dir < -0.1)
        {
            return -1;
        }
        else
        {
            return 0;
        }
    }
    /// <summary>
    /// Same test without a dead zone: any positive value returns 1, any negative value returns -1,
    /// and 0 is returned only for an exact zero.
    /// </summary>
    public float PlayerToDoorDirection(Vector3 forward, Vector3 targetDir, Vector3 up)
    {
        Vector3 perp = Vector3.Cross(forward, targetDir);

        float dir = Vector3.Dot(perp, up);

        if (dir > 0.0)
        {
            return 1;
        }
        else if (dir < -0.0)
        {
            return -1;
        }
        else
        {
            return 0;
        }
    }

    /// <summary>
    /// The loop body runs once. It waits 0.6 seconds, then swaps hoverDisplayName, so the label
    /// changes after the animation has begun.
    /// </summary>
    public IEnumerator delayedNameChange(string dName)
    {
        float i = 0f;

        while(i < 1)
        {
            i = 1;
            yield return new WaitForSeconds(0.6f);
        }

        hoverDisplayName = dName;
    }
}
