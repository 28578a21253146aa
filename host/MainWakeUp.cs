// "Main": waking up (alarm clock, get-up animation, voicemail and phone), the bathroom loop (slidey doors,
// mask rooms, lights) and the go-back zone with the black-hole rug.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.ImageEffects;

static partial class Scenes
{
    static partial void MainWakeUp()
    {
        // lying under the covers; at its end the "Player" controller takes over and the player may look round
        if (Resources.Load("WakeUpInBed") == null)
            Controller("WakeUpInBed", new AnimatorState { name = "InBed", length = 3f, events = { new KeyValuePair<float, string>(3f, "endAnimator") } });
        // The FPSController controller is built only when no resource of that name loads: GetUp
        // lasts 4 seconds, fires animatorDisplayMemory at 1 second and then transitions to
        // EndWakeUp, which gets no length, events or transitions of its own here.
        if (Resources.Load("FPSController") == null)
            Controller("FPSController",
                new AnimatorState { name = "GetUp", length = 4f, events = { new KeyValuePair<float, string>(1f, "animatorDisplayMemory") }, transitions = { new AnimatorTransition { to = "EndWakeUp" } } },
                new AnimatorState { name = "EndWakeUp" });
        // A loaded CloakroomSlideyDoor resource is used when there is one, otherwise Controller
        // builds it. DoorClosed goes to DoorOpen on wantsToOpen, and DoorOpen returns on
        // wantsToOpen with value false. This one controller is passed to every slidey door built
        // below.
        RuntimeAnimatorController slidey = (RuntimeAnimatorController)Resources.Load("CloakroomSlideyDoor")
            ?? Controller("CloakroomSlideyDoor",
                new AnimatorState { name = "DoorClosed", transitions = { new AnimatorTransition { to = "DoorOpen", parameter = "wantsToOpen" } } },
                new AnimatorState { name = "DoorOpen", transitions = { new AnimatorTransition { to = "DoorClosed", parameter = "wantsToOpen", value = false } } });
        // WakeUpAnimations is given the same fpcAnimator, fpc and displayMemories instances that
        // the alarm, the bathroom loop and the doors below also hold.
        WakeUpAnimations wakeUp = player.Add<WakeUpAnimations>();
        wakeUp.fpcAnimator = fpcAnimator;
        wakeUp.displayMemories = displayMemories;
        wakeUp.fpc = fpc;

        // the bathroom loop's trigger, in the cloakroom, named for what the other areas look it up by; the
        // "Dylan, are you here?" trigger enables its collider
        GameObject trigger = startupSettings.bathroomTrigger.At(-80f, 5.5f, 20f);
        trigger.name = "BathroomConfusion";
        // The object is active but its collider is off, so it is in the scene under its lookup
        // name without being able to fire until the collider is switched on.
        trigger.GetComponent<SphereCollider>().enabled = false;
        trigger.SetActive(true);
        // Created before the clock and phone so that every later section, including
        // WakeUpSlideyDoor, can be handed this one BathroomConfusion.
        BathroomConfusion bathroom = trigger.Add<BathroomConfusion>();

        // the alarm clock by the bed, its glow and the sound that stops it
        GameObject clock = Build.Obj("AlarmClock", mainScene).At(-100.5f, 3.5f, 31f);
        clock.Box(0.4f, 0.3f, 0.3f, false);
        clock.Add<FMODUnity.StudioEventEmitter>().Event = "event:/SFX/Non-Player/AlarmClock";
        Build.Obj<MeshRenderer>("AlarmClockGlow", clock).gameObject.Add<FadeToGrey>();
        GameObject clockOff = Build.Obj("AlarmClockOff", clock);
        clockOff.Add<FMODUnity.StudioEventEmitter>().Event = "event:/SFX/Non-Player/AlarmClockOff";
        // The ringing emitter sits on the clock itself, while AudioTarget points at the
        // AlarmClockOff child, whose emitter holds the stop sound.
        clock.Add<AudioTarget>().audioTarget = clockOff;
        AlarmClock alarm = clock.Add<AlarmClock>();
        alarm.hoverUIIndex = 150;
        // The alarm starts non-interactive.
        alarm.canInteractWith = false;
        alarm.fpcAnimator = fpcAnimator;
        alarm.fpc = fpc;
        alarm.pauseMenu = pauseMenu;
        alarm.audioSubtitle = audioSubTop;
        // audioSubIndex and audioSubWaitForSeconds are parallel lists, one wait per subtitle index
        // by position; here subtitle 151 pairs with a 0-second wait.
        alarm.audioSubIndex.Add(151);
        alarm.audioSubWaitForSeconds.Add(0);
        alarm.tapRunnningTrigger = startupSettings.tapRunningTrigger;

        // the phone: walking up to it (the memories' voicemail trigger) plays the voicemail, using it later replays it
        GameObject voicemail = Named<MemoryTrigger>("VoicemailAudioSubTrigger").gameObject;
        // The phone point is offset from the voicemail trigger by 0.5 down and 2 along z. For
        // example, a trigger at (x, 5, 10) puts both MariaVoicemail and Phone at (x, 4.5, 12).
        Vector3 phoneAt = voicemail.transform.position + new Vector3(0f, -0.5f, 2f);
        alarm.MariaVoicemail = Build.Obj("MariaVoicemail", mainScene).At(phoneAt.x, phoneAt.y, phoneAt.z);
        alarm.MariaVoicemail.Add<FMODUnity.StudioEventEmitter>().Event = "event:/Dialogue/MariaVoicemail";
        // The chained assignment stores the new AudioSubVoicemail both in alarm.phone and in the
        // local. Its subtitles 152 and 153 each pair with a 2-second wait.
        AudioSubVoicemail phone = alarm.phone = voicemail.Add<AudioSubVoicemail>();
        alarm.voicemailAudioSubTrigger = voicemail;
        phone.fpc = fpc;
        phone.audioSubtitle = audioSubTop;
        phone.audioSubIndex.AddRange(new[] { 152, 153 });
        phone.audioSubWaitForSeconds.AddRange(new[] { 2, 2 });
        GameObject phoneObject = Build.Obj("Phone", mainScene).At(phoneAt.x, phoneAt.y, phoneAt.z);
        phoneObject.Box(0.4f, 0.3f, 0.3f, false);
        phoneObject.Add<MeshRenderer>();
        // Replay and voicemail point at each other through replayVoicemail and audiosubVoicemail,
        // and replay also holds the alarm. Like the alarm, it starts non-interactive.
        PhoneReplayVoicemail replay = phone.replayVoicemail = phoneObject.Add<PhoneReplayVoicemail>();
        replay.hoverUIIndex = 151;
        replay.canInteractWith = false;
        replay.audiosubVoicemail = phone;
        replay.alarmClock = alarm;

        // the rooms the loop swaps for their masked copies, its doors and lights
        bathroom.displayMemories = displayMemories;
        bathroom.audioSubtitle = audioSubTop;
        // The alarm list and the three loop lists each hold one subtitle with its wait: 150 with 0
        // seconds, then 154, 155 and 156 with 3 seconds each.
        bathroom.audioSubIndexAlarm.Add(150);
        bathroom.audioSubWaitForSeconds.Add(0);
        bathroom.audioSubIndexLoop1.Add(154);
        bathroom.audioSubWaitForSecondsLoop1.Add(3);
        bathroom.audioSubIndexLoop2.Add(155);
        bathroom.audioSubWaitForSecondsLoop2.Add(3);
        bathroom.audioSubIndexLoop3.Add(156);
        bathroom.audioSubWaitForSecondsLoop3.Add(3);
        bathroom.fpc = fpc;
        bathroom.fpcAnimator = fpcAnimator;
        bathroom.pauseMenu = pauseMenu;
        bathroom.lc = lightingCycles;
        bathroom.alarmclock = alarm;
        bathroom.cloudVignette = cloudVignette;
        // Fisheye is fetched from the camera with GetComponent, so the field is null if the camera
        // has none.
        bathroom.fisheye = playerCamera.GetComponent<Fisheye>();
        bathroom.blink = blink;
        bathroom.cloudVignetteBlack = Build.Obj<CloudVignetteBlack>("cloudVignetteBlack", gameCanvas, false);
        bathroom.cloudVignetteBlack.gameObject.Add<Image>();
        // The hallway and bedside lamps are wall switches and the others are cord switches.
        bathroom.hallwayLamp = WakeUpSwitch("Lightswitch-Hallway", -84f, 6f, 18f);
        bathroom.bedsideLamp = WakeUpSwitch("Lamp-Bedside", -100.5f, 4f, 29f);
        bathroom.masterBedroomLight = WakeUpCord("Lightswitch-MBedroom", -98f, 6f, 32f);
        bathroom.wardrobeLight = WakeUpCord("Lightswitch-Wardrobe", -96f, 6f, 33f);
        bathroom.porchLight = WakeUpCord("Lightswitch-Porch", -60f, 6f, 10f);
        bathroom.porchLamp = WakeUpCord("Lamp-Porch", -60f, 6f, 8f);
        // masterBedroomLight is the same instance as the first entry of lightswitches, so it can
        // be reached both ways.
        bathroom.lightswitches.AddRange(new[] { bathroom.masterBedroomLight, WakeUpCord("Lightswitch-Cloakroom", -80f, 7f, 20f), WakeUpCord("Lightswitch-Landing", -86f, 7f, 20f) });
        bathroom.porchDoor = WakeUpDoor("Door-Porch", -60f, 5.5f, 12f);
        bathroom.wardrobeDoor = WakeUpDoor("Door-Wardrobe", -96f, 5.5f, 34f);
        // the kitchen's, locked until the second rain scene is over
        WakeUpDoor("Door-Kitchen", -70f, 5.5f, 30f).locked = true;
        string[] rooms = { "Study", "Bedroom1", "Bedroom2" };
        // the master bedroom's door is the hallway's (MainInteraction)
        DoorAnimated[] normal = { WakeUpDoor("Door-Study", -83f, 5.5f, 17f), Named<DoorAnimated>("Door-MBedroom"), WakeUpDoor("Door-SBedroom", -79f, 5.5f, 17f), WakeUpDoor("Door-Bathroom", -77f, 5.5f, 17f) };
        foreach (DoorAnimated door in normal)
        {
            // doors holds the components and normalDoors their GameObjects, kept in the same
            // order.
            bathroom.doors.Add(door);
            bathroom.normalDoors.Add(door.gameObject);
        }
        bathroom.bathroomDoorReal = bathroom.doors[3];
        // Each room name makes three objects: the real room, plus a masked copy and a bathroom
        // mask that are both created inactive. The three lists stay index-aligned; for example, i
        // = 1 gives Room-Bedroom1, Room-Bedroom1-Mask and Bathroom-Mask-Bedroom1.
        for (int i = 0; i < rooms.Length; i++)
        {
            bathroom.realRooms.Add(Build.Obj("Room-" + rooms[i], mainScene));
            bathroom.maskRooms.Add(Build.Obj("Room-" + rooms[i] + "-Mask", mainScene, false));
            bathroom.bathroomMasks.Add(Build.Obj("Bathroom-Mask-" + rooms[i], mainScene, false));
        }
        bathroom.bathroomObject = Build.Obj("Room-Bathroom", mainScene);
        bathroom.pillbox = Build.Obj<MemoryObject>("Pillbox", mainScene).gameObject;
        // Chained assignment gives the alarm and the bathroom loop the same photo and note
        // objects.
        alarm.photo = bathroom.photo = Build.Obj<MemoryObject>("BedsidePhoto", mainScene);
        alarm.note = bathroom.note = Build.Obj<MemoryObject>("BedsideNote", mainScene);
        MemoryTrigger thisIsntRight = Build.Obj<MemoryTrigger>("ThisIsntRightTrigger", mainScene, false);
        // The trigger is created inactive and placed 3 units along z from the bathroom trigger (20
        // to 23).
        thisIsntRight.gameObject.At(-80f, 5.5f, 23f).Box(2f, 2f, 1f);
        bathroom.thisIsntRight = thisIsntRight.gameObject;

        // the cloakroom's slidey doors all lead into the mask cloakroom, which puts the player back in the real one
        TransformPosToCloakroom cloakroom = Build.Obj<TransformPosToCloakroom>("TransformPosToCloakroom", mainScene);
        cloakroom.realCloakroom = Build.Obj("Cloakroom", mainScene).At(-80f, 0f, 20f);
        cloakroom.maskCloakroom = Build.Obj("MaskCloakroom", mainScene).At(-80f, 0f, 26f);
        string[] slideyNames = { "Door-Study-Slidey", "Door-Bedroom1-Slidey", "Door-Bedroom2-Slidey", "Door-Bathroom-Slidey" };
        for (int i = 0; i < slideyNames.Length; i++)
        {
            // x = -83 + 2 * i places the Study, Bedroom1, Bedroom2 and Bathroom slidey doors at x
            // -83, -81, -79 and -77 on z 22. Each is built inactive, and each moveTo point lies
            // one unit nearer, at z 21.
            DoorSlidey door = WakeUpSlideyDoor(slideyNames[i], slidey, bathroom, -83f + 2 * i, 5.5f, 22f, false);
            door.gameObject.Tagged("Door-Slidey");
            door.tptc = cloakroom;
            door.transformPos = cloakroom.maskCloakroom;
            door.moveToPos = Build.Obj(slideyNames[i] + "-MoveTo", mainScene).At(-83f + 2 * i, 5.5f, 21f);
            door.lookAtPos = door.gameObject;
            bathroom.slideyDoors.Add(door.gameObject);
        }
        // slideyDoors[3] is the bathroom slidey, because slideyNames ends with it. It is the only
        // slidey door that gets the real bathroom door, a panel child and a MeshRenderer stored as
        // bathroomDoorSlidey.
        DoorSlidey bathroomSlidey = bathroom.slideyDoors[3].GetComponent<DoorSlidey>();
        bathroomSlidey.realBathroomDoorParent = bathroom.bathroomDoorReal.gameObject;
        bathroomSlidey.thisDoor = Build.Obj("Door-Bathroom-Slidey-Panel", bathroomSlidey.gameObject);
        bathroom.bathroomDoorSlidey = bathroomSlidey.gameObject.Add<MeshRenderer>();
        // The cloakroom slidey is built active (last argument true), and it is neither tagged nor
        // added to slideyDoors.
        bathroom.cloakroomDoor = WakeUpSlideyDoor("Door-Cloakroom-Slidey", slidey, bathroom, -78f, 5.5f, 18f, true);

        // the go-back zone round the black-hole rug, on once the second rain scene is over
        GameObject goBackZone = rainScene.goBackTrigger = Build.Obj("GoBack", mainScene, false).At(-75f, 5.5f, 45f);
        goBackZone.Box(6f, 4f, 6f);
        GoBack goBack = goBackZone.Add<GoBack>();
        bathroom.goBack = goBackZone;
        goBack.hasEnterAction = goBack.hasExitAction = true;
        goBack.goBackCentre = Build.Obj("GoBackCentre", mainScene).At(-75f, 5.5f, 45f);
        goBack.player = player.GetComponent<CharacterController>();
        goBack.vignetteScript = playerCamera.GetComponent<VignetteAndChromaticAberration>();
        goBack.cloudVignette = cloudVignette;
        BlackHoleRug rug = goBack.blackHoleRug = Build.Obj<BlackHoleRug>("BlackHoleRug", mainScene);
        rug.rug = Build.Obj<MeshRenderer>("Rug", rug.gameObject);
        rug.blackHole = Build.Obj<MeshRenderer>("BlackHole", rug.gameObject);
        // opening dissolves the rug away (1 to 0); closing brings it back (the default 0 to 1)
        rug.rugCurveOpen = AnimationCurve.EaseInOut(0f, 1f, 1f, 0f);
        rug.fpc = fpc;
        rug.lookAt = Build.Obj("RugLookAt", mainScene);
        // lookAt is tilted 60 degrees about x, and moveTo sits 1.5 units short of the rug's centre
        // along z (45 to 43.5).
        rug.lookAt.transform.rotation = Quaternion.Euler(60f, 0f, 0f);
        rug.moveTo = Build.Obj("RugMoveTo", mainScene).At(-75f, 5.5f, 43.5f);

        // These four references are filled in only when the Link callback runs, so nothing earlier
        // in this method can read them.
        Link(() =>
        {
            bathroom.umbrella = Named<MemoryObject>("Umbrella");
            alarm.starmap = phone.starmap = Named<StarGazing1_StarMap>("StarMap");
            bathroom.loungeDoor = Named<DoorSlidey>("Door-Lounge");
            bathroom.dylanTrigger = Named<StudyDylanThemeTrigger>("StudyDylanThemeTrigger").gameObject;
        });
    }

    /// <summary>A plain hinged door.</summary>
    static DoorAnimated WakeUpDoor(string name, float x, float y, float z)
    {
        // The Animator goes on the door's own object, which also serves as the frame. The moving
        // leaf is a child named with a -Leaf suffix.
        GameObject go = Build.Obj(name, mainScene).At(x, y, z);
        go.Box(1f, 2f, 0.2f, false);
        DoorAnimated door = go.Add<DoorAnimated>();
        door.door = go.Add<Animator>();
        door.doorFrameTransform = go.transform;
        door.doorTransform = Build.Obj(name + "-Leaf", go).transform;
        door.playerTransform = player.transform;
        door.displayMemories = displayMemories;
        door.fpc = fpc;
        door.sceneTransitions = sceneTransitions;
        return door;
    }

    /// <summary>
    /// active is passed straight to Build.Obj. Every slidey door gets hover text 152, the shared
    /// controller and a reference back to the same BathroomConfusion.
    /// </summary>
    static DoorSlidey WakeUpSlideyDoor(string name, RuntimeAnimatorController controller, BathroomConfusion bathroom, float x, float y, float z, bool active)
    {
        GameObject go = Build.Obj(name, mainScene, active).At(x, y, z);
        go.Box(1f, 2f, 0.2f, false);
        Animator animator = go.Add<Animator>();
        animator.runtimeAnimatorController = controller;
        DoorSlidey door = go.Add<DoorSlidey>();
        door.door = animator;
        door.hoverUIIndex = 152;
        door.bathroomConfusion = bathroom;
        door.displayMemories = displayMemories;
        return door;
    }

    /// <summary>A plain wall switch.</summary>
    static Lightswitch WakeUpSwitch(string name, float x, float y, float z)
    {
        GameObject go = Build.Obj(name, mainScene).At(x, y, z);
        go.Box(0.2f, 0.2f, 0.1f, false);
        Lightswitch light = go.Add<Lightswitch>();
        // The lamp is a child created inactive and carries a Light.
        light.lamp = Build.Obj(name + "-Light", go, false);
        light.lamp.Add<Light>();
        return light;
    }

    /// <summary>A plain cord switch.</summary>
    static Lightswitch_Cord WakeUpCord(string name, float x, float y, float z)
    {
        // CordLight makes the switch, and it is only afterwards placed and given its 0.2 by 0.4 by
        // 0.2 box.
        Lightswitch_Cord light = CordLight(name, name + "-Light", mainScene);
        light.gameObject.At(x, y, z).Box(0.2f, 0.4f, 0.2f, false);
        return light;
    }
}
