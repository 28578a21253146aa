// The climax hallway, the lounge and the way out to the garden: shown by SceneTransitions.startHallwayScene.
using System.Collections.Generic;
using UnityEngine;
using UnityStandardAssets.ImageEffects;

static partial class Scenes
{
    static partial void MainLounge()
    {
        GameObject hallway = Build.Obj("Hallway", null, false);
        sceneTransitions.hallwayObjects.Add(hallway);
        sceneTransitions.hallwayStartPosition = new Vector3(100, 5.5f, 0);
        Fisheye fisheye = playerCamera.GetComponent<Fisheye>();

        // the radio at the hallway's end: using it dissolves the wall and starts the jump cuts
        OcclusionEmitter radioAudio = Build.Obj<OcclusionEmitter>("HallwayRadioAudio", hallway);
        radioAudio.Event = "event:/SFX/Non-Player/Radio";
        radioAudio.ListenerPos = playerCamera.transform;
        radioAudio.EmitterPath.Add(Build.Obj("HallwayRadioPath0", hallway).At(100, 5.5f, 5).transform);
        radioAudio.EmitterPath.Add(Build.Obj("HallwayRadioPath1", hallway).At(100, 5.5f, 0).transform);
        sceneTransitions.radioAudio = radioAudio;
        RadioHallway radio = Build.Obj<RadioHallway>("HallwayRadio", hallway);
        radio.gameObject.At(100, 5.5f, 5).Box(1, 1, 1, false);
        radio.hoverUIIndex = 60;
        radio.fpc = fpc;
        radio.pauseMenu = pauseMenu;
        radio.fisheye = fisheye;
        radio.lc = lightingCycles;
        radio.radioAudio = radioAudio;
        radio.pickUpSound = radio.gameObject.Add<FMODUnity.StudioEventEmitter>();
        radio.pickUpSound.Event = "event:/SFX/Non-Player/House Interaction/PickUp";
        radio.wall = Build.Obj("HallwayWall", hallway).At(100, 5.5f, 7);
        radio.wall.Box(4, 4, 0.2f, false);
        radio.wallRenderer = radio.wall.Add<MeshRenderer>();
        radio.wall.Add<FadeToGrey>();
        GameObject skirting = Build.Obj("HallwaySkirting", radio.wall);
        radio.skirtingRenderer = skirting.Add<MeshRenderer>();
        skirting.Add<FadeToGrey>();
        radio.moveToPos = Build.Obj("HallwayWallMoveTo", hallway).At(100, 5.5f, 8);
        radio.lookAtPos = Build.Obj("HallwayWallLookAt", hallway).At(100, 5.5f, 9);
        radio.invisibleWall = Build.Obj("HallwayInvisibleWall", hallway, false);
        string[] parts = { "PartOne", "PartTwo", "PartThree", "PartFour", "PartFive" };
        for (int i = 0; i < parts.Length; i++)
        {
            radio.jumpCutTimes.Add(10);
            radio.hallwaySectionsGameObjects.Add(Build.Obj("Hallway" + parts[i], hallway, i == 0));
            if (i > 0) radio.sectionStartPos.Add(Build.Obj("HallwayStart" + parts[i], hallway).At(100, 5.5f, 20 + i * 20));
        }

        // the hallway's rain, its slamming door, the moving light, surrealism and the go-back field of view
        MemoryRain rain = Build.Obj<MemoryRain>("HallwayRain", hallway);
        rain.rainType = RainType.HALLWAY;
        rain.gameObject.Add<ParticleSystem>();
        rain.rend = rain.gameObject.Add<ParticleSystemRenderer>();
        rain.fpc = fpc;
        sceneTransitions.rainObjects.Add(rain);

        HallwayDoorSlam slam = Build.Obj<HallwayDoorSlam>("HallwayDoorSlam", hallway);
        slam.gameObject.At(100, 5.5f, 0).Box(3, 4, 2);
        slam.hasExitAction = true;
        slam.door = HingedDoor("HallwayDoor", hallway, 100, 5.5f, -2);
        slam.door.isOpen = true;

        HallwayLightMove lightMove = Build.Obj<HallwayLightMove>("HallwayLightMove", hallway);
        lightMove.gameObject.At(100, 5.5f, 45).Box(3, 4, 2);
        lightMove.lightObject = Build.Obj("HallwayLight", hallway).At(100, 8, 50);
        lightMove.lightObject.Add<Light>();

        Surrealism surrealism = Build.Obj<Surrealism>("Surrealism", hallway);
        surrealism.gameObject.At(100, 5.5f, 65).Box(3, 4, 2);
        surrealism.lc = lightingCycles;
        surrealism.fisheye = fisheye;

        GoBackFOV goBack = Build.Obj<GoBackFOV>("GoBackFOV", hallway);
        goBack.gameObject.At(100, 5.5f, 80).Box(3, 4, 10);
        goBack.hasEnterAction = goBack.hasExitAction = true;
        goBack.goBackFOVCentre = Build.Obj("GoBackFOVCentre", hallway).At(100, 5.5f, 90);
        goBack.player = player.GetComponent<CharacterController>();

        // the lounge, entered at the hallway's end, and its doors out to the garden
        GameObject lounge = Build.Obj("Lounge", hallway);
        ExitLoungeToGarden exit = Build.Obj<ExitLoungeToGarden>("ExitLoungeToGarden", lounge);
        exit.gameObject.At(140, 5.5f, 100).Box(4, 4, 2);
        exit.fpc = fpc;
        exit.cloudVignette = cloudVignette;
    }

    /// <summary>A hinged door whose animator reports its open and closed states.</summary>
    static DoorAnimated HingedDoor(string name, GameObject parent, float x, float y, float z)
    {
        if (Resources.Load("Door") == null)
            Controller("Door",
                new AnimatorState { name = "DoorClosed", transitions = { new AnimatorTransition { to = "DoorOpen", parameter = "wantsToOpen" } } },
                new AnimatorState { name = "DoorOpen", transitions = { new AnimatorTransition { to = "DoorClosed", parameter = "wantsToClose" } } });
        GameObject go = Build.Obj(name, parent).At(x, y, z);
        go.Box(1, 4, 0.2f, false);
        DoorAnimated door = go.Add<DoorAnimated>();
        door.door = go.Add<Animator>();
        door.door.runtimeAnimatorController = (RuntimeAnimatorController)Resources.Load("Door");
        door.doorFrameTransform = door.doorTransform = go.transform;
        door.playerTransform = player.transform;
        door.fpc = fpc;
        door.displayMemories = displayMemories;
        door.sceneTransitions = sceneTransitions;
        return door;
    }
}
