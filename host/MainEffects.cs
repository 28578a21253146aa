// Main's sound and scene effects: a reverb zone for each room of AudioManager.Rooms, the occluded bicycle outside
// with its path, waypoints, walls and switches, the kitchen radio's wall and occlusion switch, and the scene effects.
using UnityEngine;
using UnityEngine.UI;
using Rooms = AudioManager.Rooms;

static partial class Scenes
{
    /// <summary>Where each room of AudioManager.Rooms lies, by its index; each is 8 by 8 metres.</summary>
    static readonly Vector3[] roomCentres =
    {
        new Vector3(-45, 5.5f, 20), new Vector3(-62, 5.5f, 36), new Vector3(-45, 5.5f, 36), new Vector3(-45, 5.5f, 50),
        new Vector3(-30, 5.5f, 50), new Vector3(0, 5.5f, 55), new Vector3(30, 5.5f, 40), new Vector3(20, 5.5f, 60),
        new Vector3(-20, 5.5f, 60), new Vector3(10, 5.5f, 40),
    };

    static Vector3 RoomCentre(Rooms room) { return roomCentres[(int)room]; }

    static partial void MainEffects()
    {
        // reverb zones: the room's volume passes entry and exit to its ReverbTrigger; the lounge's doorway only
        // passes entry, so the lounge keeps its reverb once reached
        foreach (Rooms room in System.Enum.GetValues(typeof(Rooms)))
        {
            ReverbTrigger reverb = Build.Obj<ReverbTrigger>(room + "Reverb", mainScene);
            reverb.reverbZone = room;
            reverb.roomSize = room == Rooms.Cupboard || room == Rooms.Bathroom ? 0.2f : 0.6f;
            Effect<PassReverbTriggerToParent>(room + "ReverbZone", reverb.gameObject, RoomCentre(room)).gameObject.Box(8, 4, 8);
            if (room == Rooms.Lounge) Effect<PassReverbTriggerONtoParent>("LoungeDoorway", reverb.gameObject, RoomCentre(room) + new Vector3(-5, 0, 0)).gameObject.Box(1, 4, 2);
        }

        // the bicycle in the street, heard through the porch's front wall; stepping onto the porch rings the
        // chime and starts it, and the hallway stops its occlusion
        OcclusionEmitter bicycle = Emitter("Bicycle", "event:/SFX/Non-Player/Bicycle", Rooms.Porch, new Vector3(0, 0, -12), new Vector3(0, 0, -4), new Vector3(0, 0, 8));
        bicycle.OcclusionLeftSnapshot = AudioManager.Snapshots.BikeOcclusionLeft;
        bicycle.OcclusionRightSnapshot = AudioManager.Snapshots.BikeOcclusionRight;
        Wall("PorchWallLeft", RoomCentre(Rooms.Porch) + new Vector3(-2.5f, 0, -4), 3, Density.Heavy);
        Wall("PorchWallRight", RoomCentre(Rooms.Porch) + new Vector3(2.5f, 0, -4), 3, Density.Medium);
        SendPlayTrigger porch = Effect<SendPlayTrigger>("PorchTrigger", mainScene, RoomCentre(Rooms.Porch) + new Vector3(3, 0, 2));
        porch.AudioEmitter = bicycle.gameObject;
        porch.gameObject.Box(2, 4, 2);
        porch.gameObject.Add<AudioSourcePlayOnTrigger>().audioSource = Build.Obj<AudioSource>("PorchChime", porch.gameObject);
        StopAudioOcclusionTrigger stop = Effect<StopAudioOcclusionTrigger>("BicycleOcclusionStop", mainScene, RoomCentre(Rooms.Hallway) + new Vector3(0, 0, 3));
        stop.OcclusionEmitter = bicycle;
        stop.CollisionTag = "Player";
        stop.gameObject.Box(2, 4, 1);

        // the kitchen radio's sound (on the radio, MainRain), which the story starts; walking through the kitchen door
        // switches its occlusion
        Wall("KitchenWall", RoomCentre(Rooms.Kitchen) + new Vector3(0, 0, -5), 8, Density.Light);
        AudioOcclusionSwitch radioSwitch = Effect<AudioOcclusionSwitch>("RadioOcclusionSwitch", mainScene, RoomCentre(Rooms.Kitchen) + new Vector3(0, 0, -5.5f));
        Link(() => radioSwitch.OcclusionEmitter = Named<OcclusionEmitter>("RadioAudio"));
        radioSwitch.CollisionTag = "Player";
        radioSwitch.gameObject.Box(2, 4, 0.5f);

        // scene effects, each on an object of its own
        LightFlickerEffect flicker = Effect<LightFlickerEffect>("FlickeringLamp", mainScene, RoomCentre(Rooms.Hallway) + new Vector3(0, 2, 0));
        flicker.lightSource = flicker.gameObject.Add<Light>();
        flicker.minIntensity = 0.5f;
        flicker.maxIntensity = 1.5f;
        flicker.minRange = 3;
        flicker.maxRange = 5;
        Effect<MeshRenderer>("Bauble", mainScene, RoomCentre(Rooms.Lounge) + new Vector3(2, 0, 2)).gameObject.Add<BaubleLight>();
        Effect<ParticleSystem>("MemoryParticles", mainScene, RoomCentre(Rooms.Study)).gameObject.Add<ParticleEffectSpin>();
        // the mirror hangs on the bathroom's far wall; its camera's right points out of the wall into the room
        MirrorCameraRotate mirror = Effect<MirrorCameraRotate>("BathroomMirror", mainScene, RoomCentre(Rooms.Bathroom) + new Vector3(0, 1, 4));
        mirror.transform.rotation = Quaternion.Euler(0, 90, 0);
        mirror.player = player.transform;
        mirror.mirrorCamera = Build.Obj<Camera>("MirrorCamera", mirror.gameObject).transform;
        GameObject wall = Effect<MeshRenderer>("TiledWall", mainScene, RoomCentre(Rooms.Hallway) + new Vector3(4, 0, 0)).gameObject;
        wall.transform.localScale = new Vector3(0.2f, 6, 8);
        wall.Add<WallTiling>().tile = true;
        Effect<SunSpin>("SunOrnament", mainScene, RoomCentre(Rooms.SecondBedroom) + new Vector3(0, 2, 3));
        Effect<SkyboxEffect>("SkyDome", mainScene, Vector3.zero);
        Effect<RecordSpin>("SpinningRecord", mainScene, RoomCentre(Rooms.Lounge) + new Vector3(-2, 0, 3)).axis = "y";
        Text note = Effect<Text>("JumbledNote", mainScene, RoomCentre(Rooms.Study) + new Vector3(3, 0, 3));
        note.gameObject.Add<JumbleText>().mainContent = note.text = "The words will not stay where I left them, there on the page";
        FadeToGreyAudio speaker = Effect<MeshRenderer>("Speaker", mainScene, RoomCentre(Rooms.Lounge) + new Vector3(3, 0, 3)).gameObject.Add<FadeToGreyAudio>();
        speaker.fpc = fpc;
        GameObject blocker = Effect<CheckIfPlayerInCollider>("DoorBlocker", mainScene, RoomCentre(Rooms.Bathroom) + new Vector3(0, 0, -4.5f)).gameObject;
        blocker.Box(1.5f, 3, 0.2f, false);
        blocker.Box(2, 3, 1.5f);
        Effect<LocalisationActivateObject>("TranslatedSign", mainScene, RoomCentre(Rooms.Kitchen) + new Vector3(3, 0, 3)).gameObject.Add<MeshRenderer>();
    }

    static T Effect<T>(string name, GameObject parent, Vector3 position) where T : Component
    {
        T effect = Build.Obj<T>(name, parent);
        effect.transform.position = position;
        return effect;
    }

    /// <summary>A wall that occludes sound by its density.</summary>
    static void Wall(string name, Vector3 position, float width, Density density)
    {
        OcclusionDensity wall = Effect<OcclusionDensity>(name, mainScene, position);
        wall.Density = density;
        wall.gameObject.Box(width, 4, 0.3f, false);
    }

    /// <summary>An occluded emitter in a room whose path runs through waypoints set off from the room's centre; a
    /// waypoint trigger at each bend moves it on to the next leg.</summary>
    static OcclusionEmitter Emitter(string name, string path, Rooms room, params Vector3[] waypoints)
    {
        OcclusionEmitter emitter = Effect<OcclusionEmitter>(name, mainScene, RoomCentre(room) + waypoints[0]);
        emitter.Event = path;
        emitter.ListenerPos = playerCamera.transform;
        for (int i = 0; i < waypoints.Length; i++)
        {
            emitter.EmitterPath.Add(Build.Obj(name + "Path" + i, mainScene).transform);
            emitter.EmitterPath[i].position = RoomCentre(room) + waypoints[i];
            if (i == 0 || i == waypoints.Length - 1) continue;
            OcclusionWaypoint waypoint = Effect<OcclusionWaypoint>(name + "Waypoint" + i, mainScene, emitter.EmitterPath[i].position);
            waypoint.gameObject.Box(2, 4, 2);
            waypoint.hasEnterAction = true;
            waypoint.occlusionEmitter = emitter;
            waypoint.SetCurrentWayPointTo = i;
            waypoint.SetNextWayPointTo = i + 1;
        }
        return emitter;
    }
}
