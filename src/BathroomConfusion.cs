/*
 * Runs a looping sequence that a player-tagged trigger starts. After the player enters, the next
 * Update calls the setup, which stops the programme audio, starts the loop audio and snapshot and
 * closes the normal doors; a second later the real rooms are swapped for masked copies reached
 * through slidey doors. Each ContinueBathroomConfusion call applies the current loop level, and
 * EndBathroomConfusion picks a wake-up path from the demo flag and the stored "bathroomLoop"
 * value. Every wake-up path finishes in wakeUp_LoadAllTimesAfter, which restores interactables and
 * the two dimmed lightswitches. Save calls pass state 1 at setup and state 2 once the player is in
 * bed.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.Characters.FirstPerson;
using UnityStandardAssets.ImageEffects;

public class BathroomConfusion : MonoBehaviour
{
    public DisplayMemories_FPC displayMemories;
    public AudioSubManager audioSubtitle;
    public int audioSubIndexRain;
    /// <summary>
    /// Set by OnTriggerEnter and cleared by Update just before it runs the setup, so the setup
    /// happens once for each time this is set, on the next frame.
    /// </summary>
    public bool startBathroomConfusion;
    public bool bathroomConfusionHasStarted;
    public GameObject thisIsntRight;
    /// <summary>
    /// Glow level for the bathroom door. Each ContinueBathroomConfusion call adds 0.015 while the
    /// value is below 0.2, so from 0 it stops growing after 14 calls, at about 0.21.
    /// </summary>
    public float cloakroomCounter;
    /// <summary>
    /// Loop level passed to loopIntensity and to the ToiletLoopProgress audio parameter; nothing in
    /// this class changes it.
    /// </summary>
    public int cloakroomCounterInt;
    public Lightswitch hallwayLamp;
    public Lightswitch_Cord masterBedroomLight;
    public Lightswitch_Cord wardrobeLight;
    public Lightswitch_Cord porchLight;
    public Lightswitch_Cord porchLamp;
    public Lightswitch bedsideLamp;
    public DoorAnimated porchDoor;
    public DoorSlidey cloakroomDoor;
    public GameObject bathroomObject;
    public bool canEnd;
    public bool hasEnded;
    /// <summary>
    /// Keeps OnTriggerEnter from starting the sequence again after the first player entry.
    /// </summary>
    bool done;
    public GameObject dylanTrigger;
    public GameObject cloudVignette;
    public AnimationCurve cloudVignetteCurveIn;
    public Canvas endDemo;
    public FirstPersonController fpc;
    public PauseMenu pauseMenu;
    public Button newGameButton;
    public MemoryObject umbrella;
    public Renderer bathroomDoorSlidey;
    public DoorAnimated bathroomDoorReal;
    [HideInInspector]
    public bool cutScene;
    public bool cutsceneHold;
    /// <summary>
    /// Whether the umbrella had been interacted with when the setup ran; it stays false if the
    /// setup has not run on this instance.
    /// </summary>
    bool umbrellaInteracted;
    public AnimationCurve wakeUpCurve;
    public AlarmClock alarmclock;
    public GameObject goBack;
    public DoorSlidey loungeDoor;
    public GameObject pillbox;
    public MemoryObject photo;
    public MemoryObject note;
    public LightingCycles lc;
    public Animator fpcAnimator;
    public DoorAnimated wardrobeDoor;
    public Fisheye fisheye;
    public Blink blink;
    public CloudVignetteBlack cloudVignetteBlack;
    /// <summary>
    /// Each index list below is passed to showAudioSub together with the wait list that follows it,
    /// for the alarm line and for loop levels 1 to 3.
    /// </summary>
    public List<int> audioSubIndexAlarm = new List<int>();
    public List<int> audioSubWaitForSeconds = new List<int>();
    public List<int> audioSubIndexLoop1 = new List<int>();
    public List<int> audioSubWaitForSecondsLoop1 = new List<int>();
    public List<int> audioSubIndexLoop2 = new List<int>();
    public List<int> audioSubWaitForSecondsLoop2 = new List<int>();
    public List<int> audioSubIndexLoop3 = new List<int>();
    public List<int> audioSubWaitForSecondsLoop3 = new List<int>();
    public int subBox = 1;
    public int cloakroomCountMax = 3;
    /// <summary>
    /// Only the element at index 1 is used, closed when the player is put in bed, so the list needs
    /// at least two entries.
    /// </summary>
    public List<DoorAnimated> doors = new List<DoorAnimated>();
    public List<GameObject> normalDoors = new List<GameObject>();
    public List<GameObject> slideyDoors = new List<GameObject>();
    public List<GameObject> realRooms = new List<GameObject>();
    public List<GameObject> maskRooms = new List<GameObject>();
    public List<GameObject> bathroomMasks = new List<GameObject>();
    /// <summary>
    /// Tags searched for FadeToGrey objects whose material _Cutoff is set to 0, both at setup and
    /// at each loop step.
    /// </summary>
    public List<string> cloakroomTags = new List<string>();
    /// <summary>
    /// Every entry is switched off at setup and on wake-up; entries 1 and 2 are also re-dimmed by
    /// loopIntensity and reset by wakeUp_LoadAllTimesAfter, so at least three entries are needed.
    /// </summary>
    public List<Lightswitch_Cord> lightswitches = new List<Lightswitch_Cord>();
    /// <summary>
    /// World position the player is moved to when placed in bed.
    /// </summary>
    public Vector3 wakeUpPosition = new Vector3(-99, 5.5f, 30);

    void Update()
    {
        if (startBathroomConfusion == true)
        {
            startBathroomConfusion = false;
            BathroomConfusionSetupInitial();
        }
    }

    /// <summary>
    /// Puts the house into the loop state. Most changes apply at once, but disabling the normal
    /// doors and swapping the real rooms for masked ones waits a second in wait1second, which
    /// resumes only after the rest of this method has finished.
    /// </summary>
    public void BathroomConfusionSetupInitial()
    {
        // Stops the programme audio
        if (AudioManager.instance.IsEventPlaying(AudioManager.instance.Programme3d))
        {
            AudioManager.instance.StopEventInstance(AudioManager.instance.Programme3d, FMOD.Studio.STOP_MODE.ALLOWFADEOUT, true);
        }

        // Starts the loop audio and snapshot
        AudioManager.instance.ToiletLoopAudio = AudioManager.instance.CreateEventInstance(AudioManager.Events.ToiletLoop);
        AudioManager.instance.ToiletLoopSnapshot = AudioManager.instance.GetSnapshotInstance(AudioManager.Snapshots.ToiletLoop);
        // The end event is created here but only played by wakeUp_LoadFirstTime when the loop
        // ends.
        AudioManager.instance.ToiletLoopEnd = AudioManager.instance.CreateEventInstance(AudioManager.Events.ToiletLoopEnd);
        AudioManager.instance.PlayEvent(AudioManager.instance.ToiletLoopAudio);
        AudioManager.instance.PlayEvent(AudioManager.instance.ToiletLoopSnapshot);

        // Sets the audio sub manager to only be Alarm and loops
        if (audioSubtitle)
        {
            audioSubtitle.dylanTheme = true;
        }

        // Stops the umbrella from being interacted with the first time
        umbrella.canInteractWith = false;
        // Records whether the umbrella has been collected to bring back later
        umbrellaInteracted = umbrella.interacted;

        displayMemories.memoryDisplay(22, false, 0.2f);


        // Remove interactables from their normal positions
        loungeDoor.canInteractWith = false;
        pillbox.GetComponent<MemoryObject>().canInteractWith = false;
        foreach (GameObject gameObj in normalDoors) // Close the normal doors
        {
            // This only asks each door to close; the door objects themselves are disabled a second
            // later in wait1second.
            gameObj.GetComponentInChildren<DoorAnimated>().closeMe = true;
        }
        // The porch door is marked closed, asked to close and has any open request cleared, and it
        // cannot be used until wakeUp_LoadAllTimesAfter re-enables it.
        porchDoor.isOpen = false;
        porchDoor.closeMe = true;
        porchDoor.openMe = false;
        porchDoor.canInteractWith = false;

        // Turn on the slidey doors
        foreach (GameObject gameObj in slideyDoors)
        {
            gameObj.gameObject.SetActive(true);
            // Slidey doors are shown now but stay unusable until wait1second enables them, after
            // the normal doors are gone.
            gameObj.GetComponentInChildren<DoorSlidey>().canInteractWith = false;
        }

        // The coroutine runs alongside this method, so the lines below all run in this same frame
        // before it resumes.
        StartCoroutine(wait1second()); // Coroutine to wait 1 second and then run the rest of code

        foreach (string str in cloakroomTags) // For each object that fades from colour to grey, find all with that tag
        {
            GameObject[] fadeToGreyObjects;
            fadeToGreyObjects = GameObject.FindGameObjectsWithTag(str);
            foreach (GameObject gameObj in fadeToGreyObjects)
            {
                if (gameObj.GetComponent<FadeToGrey>())
                {
                    // A cutoff of 0 puts each tagged object back to its grey look;
                    // ContinueBathroomConfusion repeats this on every loop step.
                    gameObj.GetComponent<Renderer>().material.SetFloat("_Cutoff", 0);
                }
            }
        }

        // Interact toggles the light, so it is called only when the light is on; either way the
        // porch light ends off and locked until wakeUp_LoadAllTimesAfter.
        if (porchLight.lightOn == true)
        {
            porchLight.Interact();
        }
        porchLight.canInteractWith = false;

        if (porchLamp.lightOn == true)
        {
            porchLamp.Interact();
        }
        porchLamp.canInteractWith = false;

        foreach (Lightswitch_Cord lightSwitch in lightswitches) // Turns off lightswitches
        {
            lightSwitch.TurnOffLights();
        }

        // Updates the lighting time
        if (TimeDate.currentDay == TimeDate.dayOne_12)
        {
            // If the current day is day one, the loop time is set on day two, otherwise on day
            // three; ChangeLighting then applies the new time.
            lc.convertAndSetTime(TimeDate.bathroomLoopHour, TimeDate.bathroomLoopMinute, TimeDate.dayTwo_13, TimeDate.startMonth, TimeDate.startYear);
        }
        else
        {
            lc.convertAndSetTime(TimeDate.bathroomLoopHour, TimeDate.bathroomLoopMinute, TimeDate.dayThree_14, TimeDate.startMonth, TimeDate.startYear);
        }
        lc.ChangeLighting();

        // Save that this room has started - replace dylan theme if still in save
        SaveManager.Save_DylanThemeMasterBedroom(fpc.transform.position, 2);
        // States 1 here and 2 in wakeUp_LoadStillInBed are the same values EndBathroomConfusion
        // compares with the "bathroomLoop" preference.
        SaveManager.Save_BathroomLoop(fpc.transform.position, 1);
    }

    /// <summary>
    /// Advances the loop by one step. It opens the cloakroom door, applies the current level's
    /// effects, raises the audio intensity and the door glow, re-arms the message trigger, quietly
    /// closes any open slidey doors and resets the grey cutoff.
    /// </summary>
    public void ContinueBathroomConfusion()
    {
        if (cloakroomCounter < 0.2f)
        {
            cloakroomCounter += 0.015f;
        }

        cloakroomDoor.openMe = true;

        // loopIntensity acts only on levels 1 to 3; any other value leaves the fisheye, the lights
        // and the subtitles unchanged.
        loopIntensity(cloakroomCounterInt);

        // Plays the audio and snapshot effects
        AudioManager.instance.SetParameterValue(AudioManager.instance.ToiletLoopAudio, "ToiletLoopProgress", cloakroomCounterInt);
        // Intensity rises by 0.33 per call from whatever the snapshot already holds, so from 0 it
        // reaches about 0.99 after three calls.
        AudioManager.instance.SetParameterValue(AudioManager.instance.ToiletLoopSnapshot, "Intensity",
            AudioManager.instance.GetParameterValue(AudioManager.instance.ToiletLoopSnapshot, "Intensity") + 0.33f);

        // Makes the bathroom door glow stronger
        bathroomDoorSlidey.GetComponent<DoorSlidey>().baseEmitStrength = cloakroomCounter;
        bathroomDoorSlidey.material.SetFloat("_EmitStrength", cloakroomCounter);

        // Turns on the door saying "This wasn't right", and turns on it's animator
        thisIsntRight.SetActive(true);
        // Clearing done resets the trigger for this loop step.
        thisIsntRight.GetComponent<MemoryTrigger>().done = false;

        // Looks for the slidey doors and plays the closing and reopening without anyone seeing
        foreach (GameObject gameObj in slideyDoors)
        {
            // Only slidey doors whose animator base layer is in the DoorOpen state are touched;
            // justTeleported is true only for the length of the Interact call and is cleared
            // straight after it.
            if (gameObj.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("DoorOpen") == true)
            {
                gameObj.GetComponentInChildren<DoorSlidey>().closeMe = true;
                gameObj.GetComponentInChildren<DoorSlidey>().justTeleported = true;
                gameObj.GetComponentInChildren<DoorSlidey>().Interact();
                gameObj.GetComponentInChildren<DoorSlidey>().justTeleported = false;
            }
        }

        // Sets the cutoff back to 0 so the scene returns to colorless
        foreach (string str in cloakroomTags)
        {
            GameObject[] fadeToGreyObjects;
            fadeToGreyObjects = GameObject.FindGameObjectsWithTag(str);
            foreach (GameObject gameObj in fadeToGreyObjects)
            {
                if (gameObj.GetComponent<FadeToGrey>())
                {
                    gameObj.GetComponent<Renderer>().material.SetFloat("_Cutoff", 0);
                }
            }
        }
    }

    /// <summary>
    /// Ends the loop and chooses a wake-up path. Demo builds play the end-of-demo sequence, a
    /// stored "bathroomLoop" of 1 runs the full wake-up with a blink, 2 restores the in-bed state
    /// directly with a fade from black, and any other value applies only the after-effects.
    /// </summary>
    public void EndBathroomConfusion()
    {
        hasEnded = true;

        // Stops the audio from fading away
        GameObject[] fadeToGreyObjects;
        fadeToGreyObjects = GameObject.FindGameObjectsWithTag("ConcertProgramme");
        foreach (GameObject gameObj in fadeToGreyObjects)
        {
            if (gameObj.GetComponent<FadeToGrey>())
            {
                FadeToGrey fg = gameObj.GetComponent<FadeToGrey>();
                if (fg.audioFade == true)
                {
                    fg.audioFade = false;
                    fg.currentCutoff = 0;
                    fg.running = false;
                }
            }
        }

        if (GlobalReferences.demo == true)
        {
            // Both the demo path and state 1 first stop the loop audio and hide every room; the
            // coroutine started next decides what follows.
            wakeUp_LoadFirstTime();
            StartCoroutine(endSetup());
        }
        else if (PlayerPrefs.GetInt("bathroomLoop") == 1)
        {
            wakeUp_LoadFirstTime();
            StartCoroutine(wakeUpInBed());
        }
        else if (PlayerPrefs.GetInt("bathroomLoop") == 2)
        {
            wakeUp_LoadStillInBed(true);
        }
        else
        {
            wakeUp_LoadAllTimesAfter();
        }
    }

    /// <summary>
    /// Starts the sequence only once: forceQuit is raised on displayMemories, the flags are set for
    /// Update to pick up, and the SphereCollider is turned off so the trigger cannot fire again.
    /// </summary>
    void OnTriggerEnter(Collider col)
    {
        if (col.CompareTag("Player") && done == false)
        {
            displayMemories.forceQuit = true;
            startBathroomConfusion = true;
            bathroomConfusionHasStarted = true;
            done = true;
            GetComponent<SphereCollider>().enabled = false;
        }
    }

    /// <summary>
    /// Waits 7 seconds, then dissolves the cloud vignette along its curve, then pauses the game,
    /// turns off canPause, shows the end-of-demo canvas and selects the new game button.
    /// </summary>
    IEnumerator endSetup()
    {
        bool done = false;
        // The loop body yields once and then ends the loop, so this is a single 7 second wait.
        while (done == false)
        {
            yield return new WaitForSeconds(7.0f);
            done = true;
        }

        float timer = 0;
        while (timer < 1.0f)
        {
            // The timer grows by a quarter of deltaTime per frame, so the dissolve takes about 4
            // seconds to reach 1.
            timer += Time.deltaTime * 0.25f;
            cloudVignette.GetComponent<Image>().material.SetFloat("_DissolveAmount", cloudVignetteCurveIn.Evaluate(timer));
            yield return new WaitForEndOfFrame();
        }
        pauseMenu.canPause = false;
        pauseMenu.paused = true;
        cloudVignette.GetComponent<Image>().material.SetFloat("_DissolveAmount", 0);
        endDemo.gameObject.SetActive(true);
        newGameButton.Select();
    }

    /// <summary>
    /// Resumes one second after the setup began, so the normal doors have had that long to act on
    /// their close requests before their objects are disabled.
    /// </summary>
    IEnumerator wait1second()
    {
        bool done = false;
        while (done == false)
        {
            yield return new WaitForSeconds(1.0f);
            done = true;
        }

        // Turns off the normal doors and lets the slidey doors be used
        foreach (GameObject room in normalDoors)
        {
            room.gameObject.SetActive(false);
        }
        foreach (GameObject room in slideyDoors)
        {
            room.GetComponentInChildren<DoorSlidey>().canInteractWith = true;
        }

        // Turns off all the normal non-masked rooms
        foreach (GameObject room in realRooms)
        {
            room.SetActive(false);
        }
        bathroomObject.SetActive(false);
        
        // Turns on the masked versions of the rooms (which are in a different position)
        foreach (GameObject room in maskRooms)
        {
            room.SetActive(true);
        }

    }

    /// <summary>
    /// First wake-up after the loop: 7.5 seconds after the loop ends, a blink starts, and the bed
    /// state is loaded as soon as the blink reports peakBlink. It passes false because
    /// wakeUp_LoadFirstTime has already scheduled the alarm trigger.
    /// </summary>
    IEnumerator wakeUpInBed()
    {
        bool done = false;
        while (done == false)
        {
            yield return new WaitForSeconds(7.5f);
            done = true;
        }
        blink.StartCoroutine(blink.DoBlinkBlack(0, 0.5f));

        // Polls once per frame; if peakBlink never becomes true, the bed state is never loaded.
        while (blink.peakBlink == false)
        {
            yield return new WaitForEndOfFrame();
        }

        wakeUp_LoadStillInBed(false);
    }

    /// <summary>
    /// Shared first step of the demo path and the first wake-up. It stops the loop audio with a
    /// fadeout, plays the end event, schedules the alarm clock's play trigger, hides both the real
    /// and the masked rooms and locks the slidey doors.
    /// </summary>
    public void wakeUp_LoadFirstTime()
    {
        // Stop the loop audio
        AudioManager.instance.StopEventInstance(AudioManager.instance.ToiletLoopAudio, FMOD.Studio.STOP_MODE.ALLOWFADEOUT, false);
        AudioManager.instance.PlayEvent(AudioManager.instance.ToiletLoopEnd);
        // With 7 seconds here against the 7.5 second wait in wakeUpInBed, the alarm trigger comes
        // just before the blink starts.
        StartCoroutine(AudioManager.instance.WaitToSendPlayTrigger(7.0f, alarmclock.gameObject));

        foreach (GameObject room in realRooms) // Turn off all normal (non-masked rooms)
        {
            room.SetActive(false);
        }
        foreach (GameObject room in maskRooms) // Turn off all the masked rooms from loop
        {
            room.SetActive(false);
        }

        foreach (GameObject gameObj in slideyDoors) // Stop the slidey doors being interacted with
        {
            gameObj.GetComponentInChildren<DoorSlidey>().canInteractWith = false;
        }
    }

    /// <summary>
    /// Puts the player in bed with the house back to normal. With loadFromSave true it also fades
    /// from black and triggers the alarm at once. It ends by calling wakeUp_LoadAllTimesAfter and
    /// saving state 2.
    /// </summary>
    public void wakeUp_LoadStillInBed(bool loadFromSave)
    {
        if (loadFromSave == true)
        {
            cloudVignetteBlack.gameObject.SetActive(true);
            cloudVignetteBlack.StartCoroutine(cloudVignetteBlack.fadeFromBlack());
            AudioManager.instance.SendPlayTrigger(alarmclock.gameObject);
        }

        foreach (GameObject room in normalDoors) // Turn on all doors
        {
            room.gameObject.SetActive(true);
        }

        foreach (GameObject room in slideyDoors) // Turn off all slidey doors
        {
            room.gameObject.SetActive(false);
        }

        foreach (GameObject room in realRooms) // Turn on all normal (non-masked rooms)
        {
            room.SetActive(true);
        }
        // The real bathroom comes back and its masks are hidden before the real bathroom door is
        // asked to open.
        bathroomObject.SetActive(true);
        foreach (GameObject room in bathroomMasks) // Turn off all the masked rooms
        {
            room.SetActive(false);
        }
        bathroomDoorReal.openMe = true;
        // Some necessary pause menu stuff
        pauseMenu.paused = true;
        // Both values are set back to false by wakeUp_LoadAllTimesAfter at the end of this method;
        // canPause, set below, stays false.
        pauseMenu.focusPaused = true;

        // Sets the lights in the masterbedroom
        masterBedroomLight.TurnOffLights();
        wardrobeLight.TurnOnLights();


        // Starts alarm clock accordingly
        alarmclock.StartCoroutine(alarmclock.EmissionCurve());
        // LightSwitch is called only when the lamp is on, so the bedside lamp always ends off.
        if (bedsideLamp.lightOn == true)
        {
            bedsideLamp.LightSwitch();
        }

        // Moves the player OUT of the wardrobe collider
        fpc.transform.position = wakeUpPosition;
        // Overrides the player's default movement and rotation
        fpc.canMove = false;
        // Movement and rotation are blocked and walk speed is set to zero; nothing in this class
        // restores them.
        fpc.canRotate = false;
        // Disables the pause ability
        pauseMenu.canPause = false;
        // The player cannot move
        fpc.m_WalkSpeed = 0;
        // Flips the player under the covers
        fpc.GetComponentInChildren<Camera>().gameObject.transform.localPosition = new Vector3(0, -2.5f, 0);
        // After the camera is lowered 2.5 units and tilted, MouseLook is initialised again from
        // these transforms so that its stored rotations start from the new pose.
        fpc.GetComponentInChildren<Camera>().gameObject.transform.localRotation = new Quaternion(1, 0, 0, -1);
        fpc.m_MouseLook.Init(fpc.transform, fpc.GetComponentInChildren<Camera>().transform);
        // Changes the player animator
        fpcAnimator.runtimeAnimatorController = Resources.Load("WakeUpInBed") as RuntimeAnimatorController;
        // Lets the alarm clock be interacted with
        alarmclock.canInteractWith = true;

        // The alarm subtitles pass "alarmClockPressed" as the last argument, where the loop-level
        // subtitles pass an empty string.
        audioSubtitle.showAudioSub(subBox, audioSubIndexAlarm, audioSubWaitForSeconds, true, "alarmClockPressed");

        // Same day rule as in the setup, but using the alarm clock time.
        if (TimeDate.currentDay == TimeDate.dayOne_12) // Updates the lighting time
        {
            lc.convertAndSetTime(TimeDate.alarmClockHour, TimeDate.alarmClockMinute, TimeDate.dayTwo_13, TimeDate.startMonth, TimeDate.startYear);
        }
        else
        {
            lc.convertAndSetTime(TimeDate.alarmClockHour, TimeDate.alarmClockMinute, TimeDate.dayThree_14, TimeDate.startMonth, TimeDate.startYear);
        }
        lc.ChangeLighting();

        pillbox.GetComponent<MemoryObject>().canInteractWith = true;
        photo.canInteractWith = false;
        note.canInteractWith = false;
        wardrobeDoor.openMe = true;

        doors[1].closeMe = true;
        doors[1].isOpen = false;

        wakeUp_LoadAllTimesAfter();
        SaveManager.Save_BathroomLoop(fpc.transform.position, 2);
    }

    /// <summary>
    /// Runs on every ending path. It unpauses, disables this trigger and dylanTrigger, hides the
    /// door message, turns off the fisheye, unlocks the wardrobe, brings back the umbrella and
    /// porch interactables and resets lightswitches 1 and 2 to 0.9 on and 0.7 off.
    /// </summary>
    public void wakeUp_LoadAllTimesAfter()
    {
        // Some necessary pause menu stuff
        pauseMenu.paused = false;
        pauseMenu.focusPaused = false;

        GetComponent<SphereCollider>().enabled = false;
        dylanTrigger.SetActive(false);

        thisIsntRight.SetActive(false);

        fisheye.enabled = false;

        wardrobeDoor.locked = false;

        // Turns the umbrella back to normal, if it's already been interacted with
        if (umbrellaInteracted == true)
        {
            // This line of code lets the Umbrella know which objects should start fading
            umbrella.fadeMaterials = GameObject.FindGameObjectsWithTag(umbrella.tagName);
            // This code actually starts the fading process
            foreach (GameObject gameObj in umbrella.fadeMaterials)
            {
                // Runs only if the umbrella had been interacted with at setup; each tagged object
                // that has a FadeToGrey starts fading at its own rate.
                if (gameObj.GetComponent<FadeToGrey>())
                {
                    gameObj.GetComponent<FadeToGrey>().StartFade(gameObj.GetComponent<FadeToGrey>().rate);
                }
            }
        }
        // Lets the umbrella be interacted with again
        umbrella.canInteractWith = true;

        porchLight.canInteractWith = true;
        porchLamp.canInteractWith = true;
        porchDoor.canInteractWith = true;


        // Reset the lightswitches
        foreach (Lightswitch_Cord lightSwitch in lightswitches)
        {
            lightSwitch.TurnOffLights();
        }
        // Restores the brighter values that loopIntensity lowered; switches 1 and 2 are turned off
        // again after the change, the same order of off, change, then switch that loopIntensity
        // uses.
        lightswitches[1].lightnessOn = 0.9f;
        lightswitches[1].lightnessOff = 0.7f;
        lightswitches[2].lightnessOn = 0.9f;
        lightswitches[2].lightnessOff = 0.7f;

        lightswitches[1].TurnOffLights();
        lightswitches[2].TurnOffLights();
    }

    /// <summary>
    /// Applies loop level 1, 2 or 3. Each level strengthens the fisheye (0.1, 0.2, 0.35), dims
    /// lightswitches 1 and 2 (on/off lightness 0.5/0.3, 0.3/0.1, 0.1/0) and shows that level's
    /// subtitles. Level 1 also enables the fisheye and level 2 makes sure the hallway lamp is on;
    /// any other level does nothing.
    /// </summary>
    public void loopIntensity(int level)
    {
        if (level == 1)
        {
            fisheye.enabled = true;
            fisheye.strengthX = 0.1f;
            fisheye.strengthY = 0.1f;
            lightswitches[1].TurnOffLights();
            lightswitches[2].TurnOffLights();
            lightswitches[1].lightnessOn = 0.5f;
            lightswitches[1].lightnessOff = 0.3f;
            lightswitches[2].lightnessOn = 0.5f;
            lightswitches[2].lightnessOff = 0.3f;
            lightswitches[1].TurnOnLights();
            lightswitches[2].TurnOnLights();
            audioSubtitle.showAudioSub(subBox, audioSubIndexLoop1, audioSubWaitForSecondsLoop1, false, string.Empty);
        }
        else if (level == 2)
        {
            fisheye.strengthX = 0.2f;
            fisheye.strengthY = 0.2f;
            // Interact toggles the lamp, so it is called only when the lamp is off.
            if (hallwayLamp.lightOn == false)
            {
                hallwayLamp.Interact();
            }
            lightswitches[1].TurnOffLights();
            lightswitches[2].TurnOffLights();
            lightswitches[1].lightnessOn = 0.3f;
            lightswitches[1].lightnessOff = 0.1f;
            lightswitches[2].lightnessOn = 0.3f;
            lightswitches[2].lightnessOff = 0.1f;
            lightswitches[1].TurnOnLights();
            lightswitches[2].TurnOnLights();
            audioSubtitle.showAudioSub(subBox, audioSubIndexLoop2, audioSubWaitForSecondsLoop2, false, string.Empty);
        }
        else if (level == 3)
        {
            fisheye.strengthX = 0.35f;
            fisheye.strengthY = 0.35f;
            lightswitches[2].TurnOnLights();
            lightswitches[1].TurnOffLights();
            lightswitches[2].TurnOffLights();
            lightswitches[1].lightnessOn = 0.1f;
            lightswitches[1].lightnessOff = 0f;
            lightswitches[2].lightnessOn = 0.1f;
            lightswitches[2].lightnessOff = 0f;
            lightswitches[1].TurnOnLights();
            lightswitches[2].TurnOnLights();
            audioSubtitle.showAudioSub(subBox, audioSubIndexLoop3, audioSubWaitForSecondsLoop3, false, string.Empty);

        }
    }
}
