// "Main": the memory objects (a photo frame and the concert programme with its study trigger), the memory
// triggers the save reads, the audio-subtitle and sound triggers, and the menu photos the objects record.
using FMODUnity;
using UnityEngine;

static partial class Scenes
{
    static partial void MainMemories()
    {
        MenuPhotos photos = menuParts.menu.GetComponentInChildren<MenuPhotos>();
        MemoryRain rain = Build.Obj<MemoryRain>("MemoryRain", mainScene);
        rain.gameObject.At(-33, 8, 10).Add<ParticleSystem>();
        rain.rend = rain.gameObject.Add<ParticleSystemRenderer>();

        // the photo frame: turns on the study lamp
        MemoryObject frame = Memory<MemoryObject>("PhotoFrame", 43, FTGObjects.PhotoFrameFTG, 0, photos, rain);
        frame.gameObject.At(-36, 5.5f, 12);
        frame.cursor = crosshair;
        ColourGroup("PhotoAlbum", frame).At(-37, 5.5f, 13);
        Lightswitch_Cord lamp = CordLight("StudyLampCord", "StudyLamp", mainScene);
        lamp.gameObject.At(-36, 6.5f, 9).Box(0.2f, 0.2f, 0.2f, false);
        lamp.hoverUIIndex = 144;
        frame.lightSwitch = lamp;

        // the concert programme: its music, the programme's memory while it plays, and Dylan's theme
        ConcertProgramme programme = Memory<ConcertProgramme>("ConcertProgramme", 41, FTGObjects.ConcertProgrammeFTG, 1, photos, rain);
        programme.gameObject.At(-30, 5.5f, 12);
        ColourGroup("ConcertPoster", programme).At(-31, 6.5f, 13);
        programme.IsAudioTrigger = true;
        programme.triggerTarget = Emitter("ConcertProgrammeAudio", "event:/Music/Music3D/Programme", programme.gameObject);
        programme.audioTarget = Emitter("DylanThemeAudio", "event:/Music/Music3D/Programme", mainScene);
        programme.concertProgrammeMemoryInt = 42;
        programme.audioSubManager = audioSubTop;
        programme.audioSubIndexProgramme.Add(41);
        programme.audioSubWaitForSecondsProgramme.Add(3);
        programme.audioSubIndex.Add(42);
        programme.audioSubWaitForSeconds.Add(3);
        Link(() =>
        {
            programme.door = Named<DoorAnimated>("Door-MBedroom");
            programme.door.concertProgramme = programme;
        });
        StudyDylanThemeTrigger study = Build.Obj<StudyDylanThemeTrigger>("StudyDylanThemeTrigger", mainScene);
        study.gameObject.At(-30, 5.5f, 9).Box(2, 2, 2);
        study.hasExitAction = true;
        study.concertProgramme = programme;
        study.audioSubManager = audioSubTop;
        study.audioSubIndex.Add(43);
        study.audioSubWaitForSeconds.Add(3);

        // memory triggers, named and tagged as the save reads them
        MemoryTrigger whereAmI = MemoryTrigger("WhereAmITrigger", -50, 44, 44);
        whereAmI.gameObject.Tagged("TAGWhereAmI");
        MemoryTrigger areYouHere = MemoryTrigger("DylanAreYouHereTrigger", -46, 45, 0);
        areYouHere.gameObject.Tagged("TAGAreYouHere");
        areYouHere.dylanAreYouHere = true;
        areYouHere.bathroomConfusionTrigger = startupSettings.bathroomTrigger;
        MemoryTrigger voicemail = MemoryTrigger("VoicemailAudioSubTrigger", -42, 0, 45);
        voicemail.condition = true;
        voicemail.audioSubCondition = "phoneRinging";
        MemoryTrigger("WhatWasIDoingTrigger", -38, 46, 0);

        // the tap: its trigger starts the tap and wakes the trigger that stops it
        GameObject tapAudio = Emitter("TapRunningAudio", "event:/SFX/TapRunning", mainScene);
        MemoryTrigger tapOn = MemoryTrigger("TapRunningTrigger", -34, 0, 0);
        tapOn.gameObject.SetActive(false);
        startupSettings.tapRunningTrigger = tapOn.gameObject;
        MemoryTrigger tapOff = MemoryTrigger("TapRunningOffTrigger", -30, 0, 47);
        tapOff.gameObject.SetActive(false);
        tapOff.gameObject.Add<StopOnTrigger>().AudioEmitter = tapAudio;
        tapOff.rainScene = rainScene;
        tapOff.fpc = fpc;
        tapOn.tapRunningAudio = tapAudio;
        tapOn.tapRunningOffTrigger = tapOff.gameObject;
        tapOn.tapRunningHallucination = tapOff.tapRunningOff = true;
        Link(() =>
        {
            tapOn.bathroomDoor = Named<DoorAnimated>("Door-Bathroom");
            tapOn.pillbox = Named<MemoryObject>("Pillbox");
            tapOff.goBackTrigger = Named<GoBack>("GoBack").gameObject;
        });
        MemoryTrigger rugOff = MemoryTrigger("BlackHoleRugOffTrigger", -26, 0, 0);
        rugOff.gameObject.Tagged("TAGBlackHoleRugOff");
        Link(() =>
        {
            // the rug, its go-back zone and the lounge door, which the trigger ends
            rugOff.blackHoleRug = true;
            rugOff.bhr = Named<BlackHoleRug>("BlackHoleRug");
            rugOff.goBack = Named<GoBack>("GoBack").gameObject;
            rugOff.loungeDoor = Named<DoorSlidey>("Door-Lounge");
        });

        // a spoken line on entering the hallway, and the kitchen clock's chime
        ShowAudioSub hallway = Build.Obj<ShowAudioSub>("HallwayAudioSubTrigger", mainScene);
        hallway.gameObject.At(-50, 5.5f, 24).Box(2, 2, 2);
        hallway.audioSubtitle = audioSubBottom;
        hallway.audioSubIndex.Add(46);
        hallway.audioSubWaitForSeconds.Add(3);
        SendPlayTrigger chime = Build.Obj<SendPlayTrigger>("ClockChimeTrigger", mainScene);
        chime.gameObject.At(-46, 5.5f, 24).Box(2, 2, 2);
        chime.AudioEmitter = Emitter("ClockChimeAudio", "event:/SFX/ClockChime", chime.gameObject);
    }

    /// <summary>A memory object with its close-up, hover label, subtitle, colour key, photo and rain.</summary>
    static T Memory<T>(string name, int index, FTGObjects colourKey, int photoID, MenuPhotos photos, MemoryRain rain) where T : MemoryObject
    {
        GameObject go = Build.Obj(name, mainScene).Tagged(name);
        go.Box(0.3f, 0.3f, 0.3f, false);
        go.Add<MeshRenderer>();
        go.Add<FadeToGrey>().maxCutoff = 1;
        T memory = go.Add<T>();
        memory.objectMain = go;
        memory.fpc = fpc;
        memory.objectCamera = Build.Obj(name + "CloseUp", playerCamera.gameObject);
        memory.objectCamera.transform.localPosition = new Vector3(0, 0, 0.5f);
        memory.objectCamera.Add<MeshRenderer>().enabled = false;
        memory.memoryIndex = index;
        memory.hoverUIIndex = 100 + index;
        memory.hasSubtitle = true;
        memory.subtitleIndex = index;
        memory.saveFTG = true;
        memory.FTGobject = colourKey;
        memory.menuPhotos = photos;
        memory.saveMenuPhoto = true;
        memory.photoID = photoID;
        memory.memoryRain = rain;
        return memory;
    }

    /// <summary>Another object of a memory object's colour group: it fades with it.</summary>
    static GameObject ColourGroup(string name, MemoryObject memory)
    {
        GameObject go = Build.Obj(name, mainScene).Tagged(memory.tag);
        go.Add<MeshRenderer>();
        go.Add<FadeToGrey>().maxCutoff = 1;
        return go;
    }

    /// <summary>A trigger that shows a memory and/or spoken lines on entry and is spent when the player leaves.</summary>
    static MemoryTrigger MemoryTrigger(string name, float x, int memory, int audioSub)
    {
        MemoryTrigger trigger = Build.Obj<MemoryTrigger>(name, mainScene);
        trigger.gameObject.At(x, 5.5f, 30).Box(2, 2, 2);
        trigger.hasEnterAction = trigger.hasExitAction = true;
        trigger.displayMemories = displayMemories;
        trigger.memoryToDisplay = memory;
        if (audioSub > 0)
        {
            trigger.audioSubtitle = audioSubTop;
            trigger.audioSubIndex.Add(audioSub);
            trigger.audioSubWaitForSeconds.Add(3);
        }
        return trigger;
    }

    static GameObject Emitter(string name, string path, GameObject parent)
    {
        GameObject go = Build.Obj(name, parent);
        go.Add<StudioEventEmitter>().Event = path;
        return go;
    }
}
