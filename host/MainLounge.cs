// The climax hallway, the lounge and the way out to the garden: shown by SceneTransitions.startHallwayScene.
using System.Collections.Generic;
using UnityEngine;
using UnityStandardAssets.ImageEffects;

static partial class Scenes
{
    /// <summary>
    /// Builds the hallway root with no parent and inactive; the lounge and the pre-lounge are its
    /// children, so the whole climax stays hidden until it is switched on.
    /// </summary>
    static partial void MainLounge()
    {
        GameObject hallway = Build.Obj("ClimaxHallway", null, false);
        sceneTransitions.hallwayObjects.Add(hallway);
        sceneTransitions.hallwayStartPosition = new Vector3(100, 5.5f, 0);
        // One Fisheye, taken from the camera, is shared by the radio and the surrealism trigger.
        Fisheye fisheye = playerCamera.GetComponent<Fisheye>();

        // the radio at the hallway's end: using it dissolves the wall and starts the jump cuts
        OcclusionEmitter radioAudio = Build.Obj<OcclusionEmitter>("HallwayRadioAudio", hallway);
        radioAudio.Event = "event:/SFX/Non-Player/Radio";
        radioAudio.ListenerPos = playerCamera.transform;
        // The radio's sound path runs from the radio at z 5 back to the hallway start at z 0.
        radioAudio.EmitterPath.Add(Build.Obj("HallwayRadioPath0", hallway).At(100, 5.5f, 5).transform);
        radioAudio.EmitterPath.Add(Build.Obj("HallwayRadioPath1", hallway).At(100, 5.5f, 0).transform);
        sceneTransitions.radioAudio = radioAudio;
        RadioHallway radio = Build.Obj<RadioHallway>("HallwayRadio", hallway);
        radio.gameObject.At(100, 5.5f, 5).Box(1, 1, 1, false);
        // Set directly; memory objects instead get 100 plus their memory index.
        radio.hoverUIIndex = 195;
        radio.fpc = fpc;
        radio.pauseMenu = pauseMenu;
        radio.fisheye = fisheye;
        radio.lc = lightingCycles;
        radio.radioAudio = radioAudio;
        radio.pickUpSound = radio.gameObject.Add<FMODUnity.StudioEventEmitter>();
        radio.pickUpSound.Event = "event:/SFX/Non-Player/House Interaction/PickUp";
        // The wall is at z 7, two units past the radio, and is 4 by 4 by 0.2.
        radio.wall = Build.Obj("HallwayWall", hallway).At(100, 5.5f, 7);
        radio.wall.Box(4, 4, 0.2f, false);
        radio.wallRenderer = radio.wall.Add<MeshRenderer>();
        // The wall and skirting get FadeToGrey with its own settings, not the rate and cutoff
        // Interlude sets.
        radio.wall.Add<FadeToGrey>();
        GameObject skirting = Build.Obj("HallwaySkirting", radio.wall);
        radio.skirtingRenderer = skirting.Add<MeshRenderer>();
        skirting.Add<FadeToGrey>();
        // Both points lie beyond the wall, at z 8 and 9.
        radio.moveToPos = Build.Obj("HallwayWallMoveTo", hallway).At(100, 5.5f, 8);
        radio.lookAtPos = Build.Obj("HallwayWallLookAt", hallway).At(100, 5.5f, 9);
        radio.invisibleWall = Build.Obj("HallwayInvisibleWall", hallway, false);
        string[] parts = { "PartOne", "PartTwo", "PartThree", "PartFour", "PartFive" };
        // Five sections, each with a 10-unit jump-cut time; only PartOne starts active.
        for (int i = 0; i < parts.Length; i++)
        {
            radio.jumpCutTimes.Add(10);
            radio.hallwaySectionsGameObjects.Add(Build.Obj("Hallway" + parts[i], hallway, i == 0));
            // Only parts two to five get a start point, at z 40, 60, 80 and 100, so
            // sectionStartPos has four entries against five sections and its index 0 is PartTwo.
            if (i > 0) radio.sectionStartPos.Add(Build.Obj("HallwayStart" + parts[i], hallway).At(100, 5.5f, 20 + i * 20));
        }

        // the hallway's rain, its slamming door, the moving light, surrealism and the go-back field of view
        MemoryRain rain = Build.Obj<MemoryRain>("HallwayRain", hallway);
        rain.rainType = RainType.HALLWAY;
        rain.gameObject.Add<ParticleSystem>();
        rain.rend = rain.gameObject.Add<ParticleSystemRenderer>();
        rain.fpc = fpc;
        // Listed in sceneTransitions.rainObjects, and given to both lounge entrances through
        // hallwayRain.
        sceneTransitions.rainObjects.Add(rain);

        HallwayDoorSlam slam = Build.Obj<HallwayDoorSlam>("HallwayDoorSlam", hallway);
        // The slam trigger sits at the hallway start, z 0, with the door two units behind it at z
        // -2, starting open.
        slam.gameObject.At(100, 5.5f, 0).Box(3, 4, 2);
        slam.hasExitAction = true;
        slam.door = Door("HallwayDoor", hallway, 100, 5.5f, -2, 0);
        slam.door.isOpen = true;

        HallwayLightMove lightMove = Build.Obj<HallwayLightMove>("HallwayLightMove", hallway);
        // The trigger at z 45 moves the light hung five units further on, at (100, 8, 50).
        lightMove.gameObject.At(100, 5.5f, 45).Box(3, 4, 2);
        lightMove.lightObject = Build.Obj("HallwayLight", hallway).At(100, 8, 50);
        lightMove.lightObject.Add<Light>();

        Surrealism surrealism = Build.Obj<Surrealism>("Surrealism", hallway);
        surrealism.gameObject.At(100, 5.5f, 65).Box(3, 4, 2);
        surrealism.lc = lightingCycles;
        surrealism.fisheye = fisheye;

        GoBackFOV goBack = Build.Obj<GoBackFOV>("GoBackFOV", hallway);
        // The zone is 10 deep around z 80, with its centre object further on at z 90.
        goBack.gameObject.At(100, 5.5f, 80).Box(3, 4, 10);
        goBack.hasEnterAction = goBack.hasExitAction = true;
        goBack.goBackFOVCentre = Build.Obj("GoBackFOVCentre", hallway).At(100, 5.5f, 90);
        goBack.player = player.GetComponent<CharacterController>();

        // the lounge, entered at the hallway's end: the argument, then the record player, the card and the
        // sheet music bring its parts back, and the newspaper ends it and opens the doors to the garden
        GameObject lounge = Build.Obj("Lounge", hallway);
        // Parts two and three are created inactive; part two holds the card and the sheet music,
        // part three the newspaper and the argument photo.
        Lounge loungeParts = Build.Obj<Lounge>("LoungeParts", lounge);
        loungeParts.pauseMenu = pauseMenu;
        GameObject part2 = Build.Obj("LoungePartTwo", lounge, false);
        GameObject part3 = Build.Obj("LoungePartThree", lounge, false);
        loungeParts.loungePt2.Add(part2);
        loungeParts.loungePt3.Add(part3);

        // The record player is built with the lounge but starts with canInteractWith false.
        RecordPlayer record = LoungeMemory<RecordPlayer>("RecordPlayer", 90, lounge, 116, 98);
        record.lounge = loungeParts;
        record.canInteractWith = false;
        // The record spins on y, and the newspaper is given the same spin.
        RecordSpin spin = Build.Obj<RecordSpin>("LoungeRecord", record.gameObject);
        spin.axis = "y";
        // The service card carries the same "ServiceCard" tag LoungeMemory gives, so it belongs to
        // the lounge's colour group.
        GameObject serviceCard = Build.Obj("ServiceCard", part2).Tagged("ServiceCard").At(118, 6.5f, 104);
        serviceCard.Add<MeshRenderer>();
        // The curve rises from 0 to 1 with flat ends; it goes on the card's FadeToGrey together
        // with the record player's music event.
        AudioAnimation animation = new AudioAnimation { EventName = AudioManager.Events.LoungeRecordPlayerMusic, frequenciesCurve = AnimationCurve.EaseInOut(0, 0, 1, 1) };
        serviceCard.Add<FadeToGrey>().audioAnimation = animation;
        // Part two is created inactive, so LoungeMemory leaves the card's and the sheet music's
        // colliders disabled.
        RemembranceCard card = LoungeMemory<RemembranceCard>("RemembranceCard", 91, part2, 116, 102);
        card.lounge = loungeParts;
        SheetMusic sheet = LoungeMemory<SheetMusic>("SheetMusic", 92, part2, 114, 104);
        sheet.lounge = loungeParts;
        loungeParts.loungePt2Interactables.AddRange(new[] { card.gameObject, sheet.gameObject });

        Newspaper newspaper = LoungeMemory<Newspaper>("Newspaper", 93, part3, 117, 100);
        newspaper.audioSubtitle = audioSubTop;
        newspaper.audioSubIndex.Add(65);
        newspaper.audioSubWaitForSeconds.Add(3);
        newspaper.recordSpin = spin;
        // The two garden doors stand two units apart at x 139 and 141, both locked; only the first
        // gets the swing-open sound.
        newspaper.finalDoor1 = Door("Door-Garden1", lounge, 139, 5.5f, 102, 0);
        newspaper.finalDoor2 = Door("Door-Garden2", lounge, 141, 5.5f, 102, 0);
        newspaper.finalDoor1.locked = newspaper.finalDoor2.locked = true;
        Emitter(newspaper.finalDoor1.gameObject, "event:/SFX/Non-Player/House Interaction/Doors/DoorSwingOpen");
        newspaper.finalDoor1Anim = newspaper.finalDoor1.door;
        newspaper.finalDoor2Anim = newspaper.finalDoor2.door;
        newspaper.gardenLight = Build.Obj<Light>("GardenLight", lounge);
        // The garden light starts with range 0.
        newspaper.gardenLight.range = 0;
        loungeParts.loungePt3Interactables.Add(newspaper.gameObject);

        // the argument's end: after its clip, memory 16, then the final doors open in the rain
        ArgumentEnd argumentEnd = LoungeMemory<ArgumentEnd>("ArgumentPhoto", 94, part3, 114, 96);
        // The argument end plays through a Unity AudioSource rather than an FMOD emitter.
        argumentEnd.audioSource = argumentEnd.gameObject.Add<AudioSource>();
        argumentEnd.finalDoor1 = newspaper.finalDoor1;
        argumentEnd.finalDoor2 = newspaper.finalDoor2;
        argumentEnd.loungeDoor1 = Door("Door-Lounge1", lounge, 118, 5.5f, 96, 0);
        argumentEnd.loungeDoor2 = Door("Door-Lounge2", lounge, 118, 5.5f, 94, 0);
        // The rain window is tagged "Rain" and carries the RainTexture the argument end drives.
        GameObject window = Build.Obj<MeshRenderer>("RainWindow", lounge).gameObject.Tagged("Rain").At(130, 6.5f, 104);
        argumentEnd.rainTex = window.Add<RainTexture>();
        argumentEnd.particle = Build.Obj<ParticleSystem>("LoungeRain", lounge);
        loungeParts.loungePt3Interactables.Add(argumentEnd.gameObject);

        // two ways in: whichever the player takes starts the argument and retires the other
        Lightswitch_Cord loungeLight = CordLight("LoungeLightCord", "LoungeLamp", lounge);
        // The lounge light cord hangs at (120, 8, 100), a small 0.2 cube.
        loungeLight.gameObject.At(120, 8, 100).Box(0.2f, 0.2f, 0.2f, false);
        FMODUnity.StudioEventEmitter argument = Build.Obj<FMODUnity.StudioEventEmitter>("ArgumentAudio", lounge);
        argument.Event = "event:/Dialogue/Argument Part 1";
        // The block wall and the fire start inactive; the pre-lounge starts active under the
        // hallway.
        GameObject blockWall = Build.Obj("LoungeBlockWall", lounge, false), fire = Build.Obj("LoungeFire", lounge, false), preLounge = Build.Obj("PreLounge", hallway);
        DoorSlidey loungeDoor = Build.Obj<DoorSlidey>("Door-Lounge", lounge);
        loungeDoor.gameObject.At(110, 5.5f, 100).Box(0.2f, 4, 2, false);
        loungeDoor.door = loungeDoor.gameObject.Add<Animator>();
        // The cast gives null, not an exception, if no resource named "DoorSlidey" exists.
        loungeDoor.door.runtimeAnimatorController = (RuntimeAnimatorController)Resources.Load("DoorSlidey");
        loungeDoor.isLoungeDoor = true;
        loungeDoor.displayMemories = displayMemories;
        Link(() => loungeDoor.bathroomConfusion = Named<BathroomConfusion>("BathroomConfusion"));
        LoungeBegin begin = Build.Obj<LoungeBegin>("LoungeBegin", lounge);
        // The two entrances are at (112, 5.5, 100) inside the sliding door and at (120, 5.5, 92)
        // to the side.
        begin.gameObject.At(112, 5.5f, 100).Box(3, 4, 3);
        LoungeBegin side = Build.Obj<LoungeBegin>("LoungeBeginSide", lounge);
        side.gameObject.At(120, 5.5f, 92).Box(3, 4, 3);
        foreach (LoungeBegin way in new[] { begin, side })
        {
            // For begin the other is side, and for side it is begin, so each trigger holds exactly
            // the one it must retire.
            LoungeBegin other = way == begin ? side : begin;
            way.loungeTriggers.Add(other.gameObject);
            way.loungeBegins.Add(other);
            way.audioSubtitle = audioSubTop;
            way.audioSubIndex.Add(61);
            way.audioSubWaitForSeconds.Add(3);
            way.loungeDoor = loungeDoor;
            way.hallwayLights.Add(lightMove.lightObject);
            way.loungeLight = loungeLight;
            way.lc = lightingCycles;
            way.hallwayRain.Add(rain);
            way.blockWall = blockWall;
            way.recordPlayer = record;
            way.emitter = argument;
            way.fire = fire;
            way.preLounge = preLounge;
        }

        ExitLoungeToGarden exit = Build.Obj<ExitLoungeToGarden>("ExitLoungeToGarden", lounge);
        // The exit trigger sits at x 140, between the two garden doors.
        exit.gameObject.At(140, 5.5f, 104).Box(4, 4, 2);
        exit.fpc = fpc;
        exit.cloudVignette = cloudVignette;
    }

    /// <summary>A memory object of the lounge, in the lounge's colour group, usable once its part shows.</summary>
    static T LoungeMemory<T>(string name, int index, GameObject parent, float x, float z) where T : MemoryObject
    {
        // Memory parents the object to mainScene, so it is moved under the lounge part right
        // after; a photo ID of 0 with no photos or rain means nothing is recorded or rained.
        T memory = Memory<T>(name, index, FTGObjects.None, 0, null, null);
        memory.transform.SetParent(parent.transform);
        // The height is fixed at 5.5, and "ServiceCard" replaces the name tag Memory gave, so
        // every lounge memory shares one colour group.
        memory.gameObject.At(x, 5.5f, z).tag = "ServiceCard";
        // These undo three settings Memory turns on.
        memory.saveFTG = memory.saveMenuPhoto = memory.hasSubtitle = false;
        // The collider follows the parent's own active flag, so objects in part two or three
        // cannot be used until their part is shown.
        memory.GetComponent<Collider>().enabled = parent.activeSelf;
        return memory;
    }
}
