// "Main": the rain scenes (umbrella, tap, cafe, plane ticket and ring) and the kitchen radio's seventies flashback.
using System.Collections.Generic;
using FMODUnity;
using UnityEngine;
using UnityEngine.UI;

static partial class Scenes
{
    static partial void MainRain()
    {
        // the rain scene: overlay, memories read by index (ONE, TWO, THREE, BREAKFAST) and their subtitles
        Image overlay = rainScene.rainOverlay.Add<Image>();
        // Core builds rainOverlay inactive under the game canvas; this gives it an Image that
        // draws rainScene.rainMat and a Canvas of its own.
        overlay.material = rainScene.rainMat;
        rainScene.rainOverlay.Add<Canvas>();
        // The four indices 120 to 123 follow the order named above, so 120 is ONE and 123 is
        // BREAKFAST; 124 is not in the list but is kept apart in memoryToDisplayAfterRS2.
        rainScene.memoryInt.AddRange(new[] { 120, 121, 122, 123 });
        rainScene.memoryToDisplayAfterRS2 = 124;
        // Each of the three subtitle lists gets one index, 120 to 122, but only one wait value, 4,
        // is added for them.
        rainScene.audioSubIndexRain.Add(120);
        rainScene.audioSubIndexCafe.Add(121);
        rainScene.audioSubIndexBiB.Add(122);
        rainScene.audioSubWaitForSeconds.Add(4);

        // the memory objects that start a rain scene once put down
        Umbrella umbrella = RainMemoryObject<Umbrella>("Umbrella", 120, 125, -40, 5, 30);
        umbrella.rainScene = rainScene;
        umbrella.FTGobject = FTGObjects.UmbrellaFTG;
        PlaneTicket ticket = RainMemoryObject<PlaneTicket>("PlaneTicket", 121, 126, -20, 5, -30);
        ticket.rainScene = rainScene;
        ticket.FTGobject = FTGObjects.PlaneTicketFTG;
        Ring ring = RainMemoryObject<Ring>("Ring", 122, 127, -19, 5, -30);
        ring.rainScene = rainScene;
        ring.FTGobject = FTGObjects.RingFTG;

        // the kitchen radio: hidden until its trigger, then used to tune into the flashback
        GameObject kitchen = Build.Obj("RadioKitchen", mainScene);
        // The radio is built inactive, and its tag matches flashback.tagName below.
        GameObject radio = Build.Obj("Radio", kitchen, false).At(0, 5.5f, 20).Tagged("Radio");
        radio.Box(0.5f, 0.5f, 0.5f, false);
        radio.Add<MeshRenderer>();
        FlashbackController flashback = radio.Add<FlashbackController>();
        // The radio's hover text index, 123, is the same index queued as its seventies subtitle.
        flashback.hoverUIIndex = 123;
        flashback.tagName = "Radio";
        flashback.audioSubtitle = audioSubTop;
        flashback.audioSubIndex70s.Add(123);
        flashback.audioSubWaitForSeconds70s.Add(4);
        flashback.pauseMenu = pauseMenu;
        flashback.UIGameCanvas = gameCanvas.GetComponent<Canvas>();
        flashback.displayMemories = displayMemories;
        flashback.fpc = fpc;
        flashback.lc = lightingCycles;
        flashback.rainScene = rainScene;
        flashback.sceneTransitions = sceneTransitions;
        flashback.saveFTG = true;
        flashback.FTGobject = FTGObjects.RadioFTG;
        // The player is moved to (-10, 5.5, 10) and faces (-10, 5.5, 14), four units further along
        // z; Dylan's trigger reuses the same view point.
        flashback.moveToPos = Build.Obj("FlashbackSpot", kitchen).At(-10, 5.5f, 10);
        flashback.lookAtPos = Build.Obj("FlashbackView", kitchen).At(-10, 5.5f, 14);
        // The lounge light hangs under the house, not the kitchen, and starts inactive with its
        // Light.
        flashback.loungeLight = Build.Obj("LoungeLight", mainScene, false);
        flashback.loungeLight.Add<Light>();
        // The rain scene and the scene transitions keep references back to the flashback and the
        // radio.
        rainScene.flashbackController = flashback;
        sceneTransitions.radio = radio;

        // the radio's dial: the look axis tunes RadioTune, Dial turns its pointer
        flashback.radioCanvas = Build.Obj<Canvas>("RadioCanvas", null, false);
        // The slider runs from 0 to 360 and starts at 0; its callback does nothing, because
        // RadioTune and Dial both read this one slider.
        Slider frequency = Build.Slider("radioFrequency", flashback.radioCanvas.gameObject, 0, 360, 0, value => { });
        // The RadioTune component is also stored as the flashback's dial.
        RadioTune tune = flashback.dial = flashback.radioCanvas.gameObject.Add<RadioTune>();
        tune.slider = frequency;
        tune.fpc = fpc;
        tune.pauseMenu = pauseMenu;
        tune.radioCanvas = flashback.radioCanvas;
        tune.UIGameCanvas = flashback.UIGameCanvas;
        tune.audioSubtitle = audioSubBottom;
        tune.subBox = 1;
        // Each of the four stations gets one subtitle, 124 to 127, and the loop gives each
        // station's wait list a single 3.
        tune.audioSubIndexGarden.Add(124);
        tune.audioSubIndexRain.Add(125);
        tune.audioSubIndexRadioPlay.Add(126);
        tune.audioSubIndexBossa.Add(127);
        foreach (List<int> wait in new[] { tune.audioSubWaitForSecondsGarden, tune.audioSubWaitForSecondsRain, tune.audioSubWaitForSecondsRadioPlay, tune.audioSubWaitForSecondsBossa }) wait.Add(3);
        Dial dial = flashback.radioCanvas.gameObject.Add<Dial>();
        dial.slider = frequency;
        // The pointer that Dial turns is a RectTransform on a child of the radio canvas.
        dial.dial = Build.Obj("radioDial", flashback.radioCanvas.gameObject).AddComponent<RectTransform>();

        // its sound, the post-its beside it and the trigger that switches it on
        OcclusionEmitter radioAudio = Build.Obj("RadioAudio", radio).Tagged("TAGRadioAudioEmitter").Add<OcclusionEmitter>();
        // The sound is an FMOD Studio event path, with the two radio occlusion snapshots for the
        // left and right sides.
        radioAudio.Event = "event:/SFX/Non-Player/Radio";
        radioAudio.OcclusionLeftSnapshot = AudioManager.Snapshots.RadioOcclusionLeft;
        radioAudio.OcclusionRightSnapshot = AudioManager.Snapshots.RadioOcclusionRight;
        radioAudio.ListenerPos = playerCamera.transform;
        // The emitter path runs from the radio at z 20 to a point at the kitchen door at z 28, so
        // the radio trigger at z 24 lies between them.
        radioAudio.EmitterPath.Add(radio.transform);
        radioAudio.EmitterPath.Add(Build.Obj("RadioPathDoor", kitchen).At(0, 5.5f, 28).transform);
        // The AudioTarget sits on the radio but points at the RadioAudio child that holds the
        // emitter.
        flashback.audioTarget = radio.Add<AudioTarget>();
        flashback.audioTarget.audioTarget = radioAudio.gameObject;
        // The trigger starts inactive and is a 3 by 3 by 3 box four units in front of the radio.
        MemoryTrigger radioTrigger = Build.Obj<MemoryTrigger>("RadioTrigger", kitchen, false);
        radioTrigger.gameObject.At(0, 5.5f, 24).Box(3, 3, 3);
        radioTrigger.hasEnterAction = true;
        radioTrigger.radioTrigger = true;
        radioTrigger.radio = radio;
        // The post-its are created inactive.
        radioTrigger.radioPostits = Build.Obj("RadioPostits", kitchen, false);
        radioTrigger.fpc = fpc;
        radioTrigger.displayMemories = displayMemories;
        sceneTransitions.radioTrigger = radioTrigger.gameObject;

        // what the flashback swaps: 1969 furniture fades in over the present, the party and Dylan appear
        GameObject seventies = Build.Obj("Furniture1969", kitchen);
        seventies.Add<MeshRenderer>();
        // FadeToGrey is added directly here, not through Fading, so maxCutoff is not set to 1 for
        // this furniture.
        seventies.Add<FadeToGrey>();
        GameObject present = Build.Obj("FurniturePresent", kitchen);
        present.Add<MeshRenderer>();
        present.Box(1, 1, 1, false);
        // The party starts inactive; Dylan's trigger is its child, so it stays inactive in the
        // hierarchy until the party is enabled.
        GameObject party = Build.Obj("Party1969", kitchen, false);
        GameObject clutter = Build.Obj("ClutterPresent", kitchen);
        flashback.seventiesObjects.Add(seventies);
        flashback.presentDayObjects.Add(present);
        flashback.seventiesObjDisable.Add(party);
        flashback.presentDayObjDisable.Add(clutter);
        Dylan70sAudioEndTrigger dylan = Build.Obj<Dylan70sAudioEndTrigger>("Dylan70sAudioTrigger", party);
        // Dylan's trigger stands at (-14, 5.5, 10), four units along x from the flashback spot,
        // and faces the same view point.
        dylan.gameObject.At(-14, 5.5f, 10).Box(2, 3, 2);
        dylan.hasEnterAction = true;
        dylan.pauseMenu = pauseMenu;
        // The trigger's own object is where the player is moved to.
        dylan.moveToPos = dylan.gameObject;
        dylan.lookAtPos = flashback.lookAtPos;
        dylan.dylanAudio = dylan.gameObject.Add<StudioEventEmitter>();
        dylan.dylanAudio.Event = "event:/Dialogue/Dylan70s";
        dylan.fpc = fpc;
        dylan.displayMemories = displayMemories;
        dylan.audioSubtitle = audioSubTop;
        // Dylan's line is subtitle 128, waited on for 3 seconds.
        dylan.audioSubIndex.Add(128);
        dylan.audioSubWaitForSeconds.Add(3);
        flashback.dylan70sAudioTrigger = dylan.gameObject;

        // what other areas own: the kitchen door and light, the pillbox, memory rain and the bathroom loop
        Link(() =>
        {
            rainScene.kitchenDoor = radioTrigger.kitchenDoor = Named<DoorAnimated>("Door-Kitchen");
            rainScene.kitchenLight = flashback.lightswitch = Named<Lightswitch_Cord>("KitchenLight");
            rainScene.pillbox = Named<MemoryObject>("Pillbox");
            // All three rain objects share one MemoryRain, but only the umbrella gets the bathroom
            // loop.
            umbrella.memoryRain = ticket.memoryRain = ring.memoryRain = Named<MemoryRain>("MemoryRain");
            umbrella.bathroomConfusion = Named<BathroomConfusion>("BathroomConfusion");
        });
    }

    /// <summary>A memory object the player picks up and puts down: itself to aim at, a close-up child shown while held.</summary>
    static T RainMemoryObject<T>(string name, int hoverUIIndex, int memoryIndex, float x, float y, float z) where T : MemoryObject
    {
        // The object is tagged with its own name, so each rain object is found by a tag of that
        // name.
        GameObject go = Build.Obj(name, mainScene).At(x, y, z).Tagged(name);
        go.Box(0.4f, 0.4f, 0.4f, false);
        go.Add<MeshRenderer>();
        T memory = go.Add<T>();
        memory.hoverUIIndex = hoverUIIndex;
        memory.memoryIndex = memoryIndex;
        memory.objectMain = go;
        // The close-up hangs under the player camera and its renderer starts disabled, so it is
        // not drawn until turned on.
        memory.objectCamera = Build.Obj(name + "CloseUp", playerCamera.gameObject);
        memory.objectCamera.Add<MeshRenderer>().enabled = false;
        memory.cursor = crosshair;
        memory.audioSubtitle = audioSubTop;
        // Every rain object is built with saveFTG on.
        memory.saveFTG = true;
        return memory;
    }
}
