// The house's things to look at and use: doors, cupboards, drawer, switches, calendar, sitar, piano, painting, tree, glasses.
using UnityEngine;
using UnityStandardAssets.ImageEffects;

static partial class Scenes
{
    static partial void MainInteraction()
    {
        if (Resources.Load("Door") == null)
        {
            // a hinged door swings a quarter turn about its hinge; DoorAnimated asks for the swing states by name
            Controller("Door",
                new AnimatorState { name = "DoorClosed", transitions = { new AnimatorTransition { to = "DoorOpen-Clockwise", parameter = "wantsToOpen" } } },
                new AnimatorState { name = "DoorOpen-Clockwise", length = 0.6f, rotation = new Vector3(0, 90, 0), transitions = { new AnimatorTransition { to = "DoorOpen" } } },
                new AnimatorState { name = "DoorOpen", transitions = { new AnimatorTransition { to = "DoorClose-Clockwise", parameter = "wantsToClose" } } },
                new AnimatorState { name = "DoorClose-Clockwise", length = 0.6f, rotation = Vector3.zero, transitions = { new AnimatorTransition { to = "DoorClosed" } } });
            Controller("DoorSlidey",
                new AnimatorState { name = "DoorClosed", transitions = { new AnimatorTransition { to = "DoorOpening", parameter = "wantsToOpen" } } },
                new AnimatorState { name = "DoorOpening", transitions = { new AnimatorTransition { to = "DoorOpen" } } },
                new AnimatorState { name = "DoorOpen", transitions = { new AnimatorTransition { to = "DoorClosing", parameter = "wantsToOpen", value = false } } },
                new AnimatorState { name = "DoorClosing", transitions = { new AnimatorTransition { to = "DoorClosed" } } });
        }
        FMODUnity.RuntimeManager.SetParameterRange("event:/SFX/Non-Player/House Interaction/Sitar", "SitarProgress", 0, 4);

        // the bedroom the game starts in: the glasses, its door (usable once the glasses are on) and the wall switch
        GameObject bedroom = Room("Bedroom", -62, 5.5f, 36);
        DoorAnimated bedroomDoor = Door("Door-Bedroom", bedroom, 3, 0, 0, 0);
        bedroomDoor.canInteractWith = false;
        Lightswitch wallSwitch = Thing<Lightswitch>("WallSwitch", bedroom, 40, 2.8f, 0.3f, -1, 0.1f, 0.15f, 0.1f);
        wallSwitch.lightswitch = Build.Obj("Toggle", wallSwitch.gameObject).transform;
        wallSwitch.lamp = Lamp("BedroomLamp", bedroom, false, out wallSwitch.lightBulb);
        Emitter(wallSwitch.gameObject, "event:/SFX/Non-Player/House Interaction/Lightswitches/MediumRoomLightswitch");

        Glasses glasses = Thing<Glasses>("Glasses", bedroom, 49, 1, -0.5f, 1.5f, 0.3f, 0.1f, 0.2f);
        CloseUp(glasses, 1);
        glasses.blurScript = playerCamera.GetComponent<BlurOptimized>();
        glasses.walkSpeedScript = startupSettings;
        glasses.door = bedroomDoor.gameObject;
        glasses.dylanNote = Build.Obj("DylanNoteTrigger", bedroom).Box(1, 2, 1);
        glasses.dylanNote.transform.localPosition = new Vector3(-2, 0, -2);
        glasses.dylanNote.enabled = false;
        glasses.envelope = LockedMemoryObject("Envelope", bedroom, -1, -0.5f, 1.5f).gameObject;
        glasses.note = LockedMemoryObject("Note", bedroom, -1.5f, -0.5f, -1).gameObject;

        // the hallway: the master bedroom door, a locked door, the sliding door, the calendar and the sitar
        GameObject hallway = Room("Hallway", -56, 5.5f, 36);
        Door("Door-MBedroom", hallway, 0, 0, 3, 90);
        Door("Door-Locked", hallway, 0, 0, -3, 90).locked = true;

        DoorSlidey slidingDoor = Thing<DoorSlidey>("SlidingDoor", hallway, 36, 3, 0, 0, 0.2f, 2.2f, 1.2f);
        slidingDoor.door = slidingDoor.gameObject.Add<Animator>();
        slidingDoor.door.runtimeAnimatorController = (RuntimeAnimatorController)Resources.Load("DoorSlidey");
        slidingDoor.displayMemories = displayMemories;
        Link(() => slidingDoor.bathroomConfusion = Named<BathroomConfusion>("BathroomConfusion"));

        GameObject calendar = Build.Obj("Calendar", hallway);
        calendar.transform.localPosition = new Vector3(-1.5f, 0.8f, -2.5f);
        calendar.Box(0.4f, 0.5f, 0.05f, false);
        calendar.Add<MeshRenderer>();
        CalenderDate date = calendar.Add<CalenderDate>();
        for (int day = 12; day <= 16; day++) date.calenderDates.Add((Texture2D)Build.Blank(typeof(Texture2D), "calendar" + day));
        calendar.Add<HasEnvironmentalText>();
        lightingCycles.calenderDates.Add(date);

        Thing<SitarAudio>("Sitar", hallway, 44, 1.5f, -0.5f, -2, 0.4f, 1.2f, 0.3f);

        // the kitchen: cupboard, fridge, a drawer (its front) with a music box behind it, and the cord switch of the ceiling
        // lamp, the kitchen light that the rain scene, the flashback and the dinner switch too
        GameObject kitchen = Room("Kitchen", -56, 5.5f, 28);
        DoorCupboard cupboard = Thing<DoorCupboard>("CupboardDoor", kitchen, 42, -2, 0.5f, -1.5f, 0.6f, 0.8f, 0.05f);
        cupboard.doorTransform = cupboard.transform;
        cupboard.audioEvent = AudioManager.Events.KitchenCupboardOpen;
        DoorCupboard fridge = Thing<DoorCupboard>("FridgeDoor", kitchen, 43, 0, 0.3f, -2.5f, 0.7f, 1.6f, 0.05f);
        fridge.doorTransform = fridge.transform;
        fridge.audioEvent = AudioManager.Events.FridgeDoorOpen;

        Drawer drawer = Thing<Drawer>("Drawer", kitchen, 38, 2, -0.3f, -1.5f, 0.5f, 0.2f, 0.05f);
        drawer.drawer = drawer.transform;
        drawer.axis = "z";
        drawer.offset = 0.4f;
        drawer.closeDrawerStringInt = 39;
        drawer.openDrawerSound = Emitter(drawer.gameObject, "event:/SFX/Non-Player/House Interaction/Drawers/DresserDrawerOpen");
        drawer.closeDrawerSound = Emitter(drawer.gameObject, "event:/SFX/Non-Player/House Interaction/Drawers/DresserDrawerClose");
        PlaySoundOnInteract musicBox = Thing<PlaySoundOnInteract>("MusicBox", drawer.gameObject, 47, 0, 0, -0.25f, 0.15f, 0.1f, 0.15f);
        musicBox.canInteractWith = false;
        musicBox.audioEmitter = Emitter(musicBox.gameObject, "event:/SFX/Non-Player/MusicBox");
        drawer.interactableObjectInsideDrawer.Add(musicBox);

        Lightswitch_Cord cordSwitch = Thing<Lightswitch_Cord>("KitchenLight", kitchen, 40, -2, 1.2f, 1, 0.05f, 0.6f, 0.05f);
        cordSwitch.cord = true;
        cordSwitch.lightswitch = Build.Obj("Cord", cordSwitch.gameObject).transform;
        // the cord goes down halfway through a pull and comes back up
        cordSwitch.wave = new AnimationCurve(new Keyframe(0f, 0f), new Keyframe(0.5f, 1f), new Keyframe(1f, 0f));
        cordSwitch.lamp = Lamp("KitchenLamp", kitchen, true, out cordSwitch.lightBulb);
        cordSwitch.shadowParent = kitchen;
        Emitter(cordSwitch.gameObject, "event:/SFX/Non-Player/House Interaction/Lightswitches/LightPull");

        // the dining room: the Christmas tree, the piano and a painting that warps back and forth
        GameObject diningRoom = Room("DiningRoom", -56, 5.5f, 20);
        ChristmasTree tree = Thing<ChristmasTree>("ChristmasTree", diningRoom, 48, -2, 0, -2, 1, 2, 1);
        tree.objectMain = tree.gameObject;
        tree.memoryIndex = 58;
        PlaySoundOnInteract piano = Thing<PlaySoundOnInteract>("Piano", diningRoom, 46, 2, -0.3f, -2, 1.4f, 1, 0.5f);
        piano.audioEmitter = Emitter(piano.gameObject, "event:/SFX/Non-Player/PianoNotes");
        MeshWarp painting = Thing<MeshWarp>("WarpedPainting", diningRoom, 45, 0, 0.8f, -3, 1, 0.8f, 0.05f);
        painting.gameObject.Add<MeshFilter>().mesh = Quad(0.1f);
        painting.warped = Build.Obj<MeshFilter>("Warped", painting.gameObject);
        painting.warped.mesh = Quad(0.1f);
        painting.normal = Build.Obj<MeshFilter>("Normal", painting.gameObject);
        painting.normal.mesh = Quad(0);

        foreach (GameObject room in new[] { bedroom, hallway, kitchen, diningRoom }) room.SetActive(true);
    }

    /// <summary>A room of the house, inactive until its things are wired, as the Inspector would have them before Awake.</summary>
    static GameObject Room(string name, float x, float y, float z)
    {
        return Build.Obj(name, mainScene, false).At(x, y, z);
    }

    /// <summary>An interactable with its hover label and a box collider, at a place in its room.</summary>
    static T Thing<T>(string name, GameObject room, int hoverUIIndex, float x, float y, float z, float width, float height, float depth) where T : InteractableObject
    {
        GameObject go = Build.Obj(name, room);
        go.transform.localPosition = new Vector3(x, y, z);
        go.Box(width, height, depth, false);
        go.Add<MeshRenderer>();
        T thing = go.Add<T>();
        thing.hoverUIIndex = hoverUIIndex;
        return thing;
    }

    /// <summary>
    /// A hinged door: the frame (turned by yaw) holds the solid collider it is aimed at (let go while the player stands
    /// in the swinging door) and a trigger of the same size that tells it so, its hinge the animator, and the far edge
    /// shows which way it swung.
    /// </summary>
    static DoorAnimated Door(string name, GameObject room, float x, float y, float z, float yaw)
    {
        DoorAnimated door = Thing<DoorAnimated>(name, room, 36, x, y, z, 0.2f, 2.2f, 1);
        door.gameObject.Box(0.2f, 2.2f, 1);
        door.transform.localRotation = Quaternion.Euler(0, yaw, 0);
        GameObject hinge = Build.Obj("Hinge", door.gameObject);
        hinge.transform.localPosition = new Vector3(0, 0, -0.5f);
        door.door = hinge.Add<Animator>();
        door.door.runtimeAnimatorController = (RuntimeAnimatorController)Resources.Load("Door");
        door.opensClockwise = true;
        door.doorFrameTransform = door.transform;
        door.doorTransform = Build.Obj("Edge", hinge).transform;
        door.doorTransform.localPosition = new Vector3(0, 0, 1);
        door.playerTransform = player.transform;
        door.displayMemories = displayMemories;
        door.fpc = fpc;
        door.sceneTransitions = sceneTransitions;
        return door;
    }

    /// <summary>A ceiling lamp with its bulb, whose glow the switch sets.</summary>
    static GameObject Lamp(string name, GameObject room, bool on, out Renderer bulb)
    {
        GameObject lamp = Build.Obj(name, room, on);
        lamp.transform.localPosition = new Vector3(0, 2.5f, 0);
        lamp.Add<Light>();
        bulb = Build.Obj<MeshRenderer>(name + "Bulb", room);
        bulb.transform.localPosition = lamp.transform.localPosition;
        return lamp;
    }

    static FMODUnity.StudioEventEmitter Emitter(GameObject go, string path)
    {
        FMODUnity.StudioEventEmitter emitter = go.Add<FMODUnity.StudioEventEmitter>();
        emitter.Event = path;
        return emitter;
    }

    /// <summary>A memory object's close-up: itself as the object in the room, and a copy held before the player's camera, hidden until picked up.</summary>
    static void CloseUp(MemoryObject memoryObject, int memoryIndex)
    {
        memoryObject.objectMain = memoryObject.gameObject;
        memoryObject.fpc = fpc;
        memoryObject.memoryIndex = memoryIndex;
        memoryObject.objectCamera = Build.Obj(memoryObject.name + "CloseUp", playerCamera.gameObject);
        memoryObject.objectCamera.transform.localPosition = new Vector3(0, 0, 0.4f);
        memoryObject.objectCamera.Add<MeshRenderer>().enabled = false;
        memoryObject.objectCamera.Add<FadeToGrey>();
    }

    /// <summary>A memory object that the glasses make usable.</summary>
    static MemoryObject LockedMemoryObject(string name, GameObject room, float x, float y, float z)
    {
        MemoryObject memoryObject = Thing<MemoryObject>(name, room, 50, x, y, z, 0.3f, 0.05f, 0.2f);
        CloseUp(memoryObject, 0);
        memoryObject.canInteractWith = false;
        return memoryObject;
    }

    static Mesh Quad(float warp)
    {
        Mesh mesh = new Mesh();
        mesh.vertices = new[] { new Vector3(-0.5f, -0.5f, warp), new Vector3(0.5f, -0.5f, -warp), new Vector3(-0.5f, 0.5f, -warp), new Vector3(0.5f, 0.5f, warp) };
        mesh.uv = new[] { new Vector2(0, 0), new Vector2(1, 0), new Vector2(0, 1), new Vector2(1, 1 - warp) };
        return mesh;
    }
}
