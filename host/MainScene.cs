// "Main": the house. This file builds what its start-up reads (the player, the game's canvas, the in-game
// menu and the managers); the story's objects are added by the builders in the other Main*.cs files.
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.Characters.FirstPerson;
using UnityStandardAssets.ImageEffects;

static partial class Scenes
{
    // What the story's builders wire their objects to.
    static GameObject player;
    static FirstPersonController fpc;
    static Camera playerCamera;
    static Animator fpcAnimator;
    static PauseMenu pauseMenu;
    static MenuParts menuParts;
    static StartupSettings startupSettings;
    static SceneTransitions sceneTransitions;
    static LightingCycles lightingCycles;
    static DisplayMemories_FPC displayMemories;
    /// <summary>
    /// Two subtitle managers, each holding a top and a bottom box, built by AudioSubBox.
    /// </summary>
    static AudioSubManager audioSubTop, audioSubBottom;
    static UIHints uiHints;
    static Subtitles subtitles;
    static RainScene rainScene;
    /// <summary>
    /// Core fills gameCanvas, cloudVignette and developerCommentary; mainScene is the House root
    /// that MainHouse makes after Core.
    /// </summary>
    static GameObject gameCanvas, cloudVignette, developerCommentary, mainScene;
    static Image crosshair;
    static Blink blink;

    static void MainHouse()
    {
        AudioManagerObject();
        // first, so that its Start places the player before the player's own Start reads the look
        StartupSettings startup = startupSettings = Build.Obj<StartupSettings>("StartupSettings");
        // Core must run before WireStartup and the builders, because they read the fields it sets,
        // such as fpc, menuParts and playerCamera.
        Core();
        mainScene = Build.Obj("House");
        WireStartup(startup);
        // Two roof pieces, Roof0 and Roof1, start inactive under the house.
        for (int i = 0; i < 2; i++) startup.roof.Add(Build.Obj("Roof" + i, mainScene, false));
        startup.bathroomTrigger = Build.Obj("BathroomTrigger", mainScene, false);
        // The bathroom trigger is an inactive sphere set as a trigger collider.
        startup.bathroomTrigger.Add<SphereCollider>().isTrigger = true;
        sceneTransitions.mainScene = mainScene;
        // The scene transitions hold the house both as mainScene and in the list of the main
        // scene's objects.
        sceneTransitions.mainSceneObjects.Add(mainScene);

        // the story's objects, one builder an area
        MainInteraction();
        MainMemories();
        MainDebug();
        MainWakeUp();
        MainInterludes();
        MainStarGazing();
        MainRain();
        MainLounge();
        MainEffects();
        MainCommentary();
        // The queued links run only after every builder, so Named can find objects from any area;
        // the list is then cleared so a later build does not run these links again.
        foreach (System.Action link in links) link();
        links.Clear();
    }

    /// <summary>The in-game start-up wired to the core, as Main and Garden both have it.</summary>
    static void WireStartup(StartupSettings startup)
    {
        // This reads fields that Core sets, so it must follow Core; it also gives the pause menu a
        // reference back to this start-up.
        startup.fpc = fpc;
        startup.menu = menuParts.menu;
        startup.blurScript = playerCamera.GetComponent<BlurOptimized>();
        startup.displayMemories = displayMemories;
        startup.lc = lightingCycles;
        startup.showControls = gameCanvas.GetComponent<ShowControlsHint>();
        startup.cloudVignette = cloudVignette;
        startup.sceneTransitions = sceneTransitions;
        startup.uiHints = uiHints;
        startup.subtitles = subtitles;
        startup.vignetteScript = playerCamera.GetComponent<VignetteAndChromaticAberration>();
        startup.developerCommentary = developerCommentary;
        pauseMenu.startupSettings = startup;
    }

    static partial void MainInteraction();
    static partial void MainMemories();
    static partial void MainDebug();
    static partial void MainWakeUp();
    static partial void MainInterludes();
    static partial void MainStarGazing();
    static partial void MainRain();
    static partial void MainLounge();
    static partial void MainEffects();

    /// <summary>
    /// Holds the deferred wiring from Link until MainHouse runs and clears it.
    /// </summary>
    static readonly List<System.Action> links = new List<System.Action>();

    /// <summary>Wires a reference to an object another builder makes, once every builder has run.</summary>
    static void Link(System.Action link) { links.Add(link); }

    /// <summary>A component on the object of that name in the scene being built (active or not), or null.</summary>
    static T Named<T>(string name) where T : Component
    {
        // A linear scan of every object: the first one whose name matches and that has a T is
        // returned, so duplicate names resolve to whichever comes first.
        foreach (GameObject go in Engine.AllObjects)
            if (go.name == name && go.GetComponent<T>() != null) return go.GetComponent<T>();
        return null;
    }

    /// <summary>A cord light switch with its lamp (a light, off), the lamp's bulb and the parent of the shadows it lightens.</summary>
    static Lightswitch_Cord CordLight(string name, string lampName, GameObject parent)
    {
        // The lamp starts inactive with its Light; the bulb renderer and the shadows parent, with
        // one Shadow renderer, stay active.
        Lightswitch_Cord light = Build.Obj<Lightswitch_Cord>(name, parent);
        light.cord = true;
        light.lamp = Build.Obj(lampName, light.gameObject, false);
        light.lamp.Add<Light>();
        light.lightBulb = Build.Obj<MeshRenderer>(lampName + "Bulb", light.gameObject);
        light.shadowParent = Build.Obj(lampName + "Shadows", light.gameObject);
        Build.Obj<MeshRenderer>(lampName + "Shadow", light.shadowParent);
        return light;
    }

    /// <summary>The player, the game's canvas, the in-game menu and the managers, shared by Main and Garden.</summary>
    static void Core()
    {
        // the player
        player = Build.Obj("Player").Tagged("Player");
        player.Add<CharacterController>();
        fpc = player.Add<FirstPersonController>();
        fpcAnimator = player.Add<Animator>();
        fpcAnimator.runtimeAnimatorController = (RuntimeAnimatorController)Resources.Load("Player");
        GameObject cam = Build.Obj("PlayerCamera", player).Tagged("MainCamera");
        // The camera sits 0.8 units above the player's origin.
        cam.transform.localPosition = new Vector3(0, 0.8f, 0);
        playerCamera = cam.Add<Camera>();
        cam.Add<BlurOptimized>();
        cam.Add<VignetteAndChromaticAberration>();
        cam.Add<Fisheye>();
        blink = Build.Obj<MeshRenderer>("Blink", cam).gameObject.Add<Blink>();
        // The blink draws with the renderer on its own object.
        blink.blink = blink.GetComponent<Renderer>();
        // shut at a quarter of the blink, open again at its end
        blink.anim = new AnimationCurve(new Keyframe(0f, 0f), new Keyframe(0.25f, 1f), new Keyframe(1f, 0f));
        // The four spheres go to the camera's corners: i 0 to (-1, 0, 1), 1 to (1, 0, 1), 2 to
        // (-1, 0, -1) and 3 to (1, 0, -1).
        for (int i = 0; i < 4; i++) Build.Obj<OcclusionSphere>("OcclusionSphere" + i, cam).transform.localPosition = new Vector3(i % 2 == 0 ? -1 : 1, 0, i < 2 ? 1 : -1);
        // The event manager is given the player object.
        Build.Obj<CustomEventManager>("CustomEventManager").Player = player;

        sceneTransitions = Build.Obj<SceneTransitions>("SceneTransitions");
        sceneTransitions.fpc = fpc;
        lightingCycles = Build.Obj<LightingCycles>("LightingCycles");
        // The skybox renderer, the sun pivot and the sun are all children of LightingCycles, with
        // the sun turning under the pivot.
        lightingCycles.skyboxMaterial = Build.Obj<MeshRenderer>("Skybox", lightingCycles.gameObject);
        lightingCycles.sunPivot = Build.Obj("SunPivot", lightingCycles.gameObject);
        lightingCycles.sun = Build.Obj("Sun", lightingCycles.sunPivot);
        lightingCycles.sun.Add<Light>().type = LightType.Directional;
        // read at the time of day over 24: dark at both midnights, brightest at noon
        lightingCycles.ambientSkyCurve = new AnimationCurve(new Keyframe(0f, 0f), new Keyframe(0.5f, 1f), new Keyframe(1f, 0f));
        // The skybox follows the same curve as the ambient sky.
        lightingCycles.skyboxCurve = new AnimationCurve(new Keyframe(0f, 0f), new Keyframe(0.5f, 1f), new Keyframe(1f, 0f));
        sceneTransitions.lc = lightingCycles;

        // the game's canvas: crosshair, hover and environmental texts, memory text, subtitles, hints
        // under the player, where FadeToGrey looks for the memory display
        gameCanvas = Build.Obj("UICanvasGame", player);
        gameCanvas.Add<Canvas>();
        CanvasScaler scaler = gameCanvas.Add<CanvasScaler>();
        crosshair = Build.Obj<Image>("crosshair", gameCanvas);
        crosshair.sprite = (Sprite)Build.Blank(typeof(Sprite), "cursor");
        CursorHoverAnim hover = crosshair.gameObject.Add<CursorHoverAnim>();
        hover.hoverIcon = (Sprite)Build.Blank(typeof(Sprite), "hoverCursor");
        cloudVignette = Build.Obj("cloudVignette", gameCanvas);
        cloudVignette.Add<Image>();

        // The memory display and its voice-over sit on the game canvas itself.
        displayMemories = gameCanvas.Add<DisplayMemories_FPC>();
        displayMemories.fpc = fpc;
        displayMemories.voiceOver = gameCanvas.Add<VoiceOver>();
        displayMemories.cloudVignette = cloudVignette;
        displayMemories.canvasScaler = scaler;
        // both read as their time counts towards the memory's end: the text fades out, the vignette clears
        displayMemories.fadeOut = AnimationCurve.EaseInOut(0f, 1f, 1f, 0f);
        displayMemories.cloudVignetteCurveOut = AnimationCurve.EaseInOut(0f, 1f, 1f, 0f);
        // The fonts are given by name as strings.
        displayMemories.SunitaRainFont = "SunitaRainFont";
        displayMemories.DylanRainFont = "DylanRainFont";
        GameObject memoryText = Build.Obj("memoryText", gameCanvas);
        GameObject rainText = Build.Obj("rainMemoryText", gameCanvas);
        // Seven sections each for main and rain memories; the highlight texts are built empty and
        // inactive.
        for (int i = 1; i <= 7; i++)
        {
            displayMemories.mainSceneSections.Add(Build.Text("memorySection" + i, memoryText).gameObject);
            displayMemories.mainSceneHighlight.Add(Build.Text("memoryHighlight" + i, memoryText, "", false).gameObject);
            displayMemories.rainSceneSections.Add(Build.Text("rainSection" + i, rainText).gameObject);
            displayMemories.rainSceneHighlight.Add(Build.Text("rainHighlight" + i, rainText, "", false).gameObject);
        }
        // The main scene's lists are copied into sectionsA and sectionsHighlight as they stand
        // now, so sections added to the main lists later are not copied.
        displayMemories.sectionsA.AddRange(displayMemories.mainSceneSections);
        displayMemories.sectionsHighlight.AddRange(displayMemories.mainSceneHighlight);

        // These come after displayMemories is set, because AudioSubBox hands it to each manager.
        audioSubTop = AudioSubBox("Top");
        audioSubBottom = AudioSubBox("Bottom");

        uiHints = gameCanvas.Add<UIHints>();
        uiHints.backImage = Build.Obj<Image>("backHint", gameCanvas);
        uiHints.backText = Build.Text("backHintText", uiHints.backImage.gameObject);
        uiHints.subtitleImage = Build.Obj<Image>("subtitleHint", gameCanvas);
        uiHints.subtitleText = Build.Text("subtitleHintText", uiHints.subtitleImage.gameObject);
        uiHints.rotateImage = Build.Obj<Image>("rotateHint", gameCanvas);
        uiHints.rotateText = Build.Text("rotateHintText", uiHints.rotateImage.gameObject);
        uiHints.exitInterludeImage = Build.Obj<Image>("exitInterludeHint", gameCanvas);
        uiHints.exitInterludeText = Build.Text("exitInterludeHintText", uiHints.exitInterludeImage.gameObject);
        uiHints.controlsImage = Build.Obj<Image>("controlsHint", gameCanvas);
        // hints stay hidden until a close-up or the start-up fades them in
        foreach (Image hint in new[] { uiHints.backImage, uiHints.subtitleImage, uiHints.rotateImage, uiHints.exitInterludeImage, uiHints.controlsImage }) hint.color = new Color(1, 1, 1, 0);
        gameCanvas.Add<ShowControlsHint>().uiHints = uiHints;

        subtitles = gameCanvas.Add<Subtitles>();
        subtitles.image = Build.Obj<Image>("objectSubtitle", gameCanvas);
        subtitles.text = Build.Text("objectSubtitleText", subtitles.image.gameObject);

        // The autosave icon's image starts disabled; each star scene later finds this icon under
        // the game canvas.
        AutosaveIcon autosave = Build.Obj<AutosaveIcon>("autosaveIcon", gameCanvas);
        autosave.image = autosave.gameObject.Add<Image>();
        autosave.image.enabled = false;

        developerCommentary = Build.Obj("DeveloperCommentary");

        // the in-game menu
        menuParts = MenuCanvas(true);
        Menu menu = menuParts.menu;
        menu.fpc = fpc;
        menu.displayMemories = displayMemories;
        // One PauseMenu is both the menu's and the shared field, and it points back at the menu's
        // canvas, main menu and resume button.
        pauseMenu = menu.pauseMenu = Build.Obj<PauseMenu>("PauseMenu");
        pauseMenu.UICanvas = menu.UICanvasMainMenu;
        pauseMenu.mainMenu = menu.mainMenu;
        pauseMenu.fpc = fpc;
        pauseMenu.resumeButton = menu.resumeButton;
        // The player controller, the memory display and the controls each get the pause menu.
        fpc.pauseMenu = pauseMenu;
        displayMemories.pauseMenu = pauseMenu;
        displayMemories.mainMenu = menu.UICanvasMainMenu.gameObject;
        displayMemories.sensitivity = menuParts.sensitivity;
        menuParts.sensitivity.fpc = menuParts.controls.fpc = fpc;
        menuParts.controls.pauseMenu = pauseMenu;
        menuParts.textSpeed.displayMemories = displayMemories;
        // The subtitle option drives both subtitle managers.
        menuParts.audioSubtitles.audioSubManager.AddRange(new[] { audioSubTop, audioSubBottom });

        // what text size and contrast apply to
        TextSizeAndContrast text = menuParts.text;
        text.displayMemories = displayMemories;
        // The player's detect-and-interact component is created here and shares this text settings
        // object.
        text.playerDetectAndInteract = player.Add<PlayerDetectAndInteract>();
        text.playerDetectAndInteract.fpc = fpc;
        text.playerDetectAndInteract.playerCamera = playerCamera;
        text.playerDetectAndInteract.textSizeAndContrast = text;
        text.playerDetectAndInteract.cursorHoverAnim = hover;
        text.tmpro_detectAndInteract.Add(Build.Text("hoverText", gameCanvas));
        text.tmpro_detectAndInteractHighlight.Add(Build.Text("hoverTextHighlight", gameCanvas));
        text.tmpro_EnvironmentalSubtitles.Add(Build.Text("environmentalText", gameCanvas));
        text.tmpro_EnvironmentalSubtitlesHighlight.Add(Build.Text("environmentalTextHighlight", gameCanvas));
        // These read the TextMeshProUGUI that Build.Text put on each section, so every section
        // list must be filled before this.
        foreach (GameObject section in displayMemories.mainSceneSections) text.tmpro_memoryThoughts.Add(section.GetComponent<TextMeshProUGUI>());
        foreach (GameObject section in displayMemories.mainSceneHighlight) text.tmpro_memoryThoughtsHighlight.Add(section.GetComponent<TextMeshProUGUI>());
        foreach (GameObject section in displayMemories.rainSceneSections) text.tmpro_RainScenes.Add(section.GetComponent<TextMeshProUGUI>());
        foreach (GameObject section in displayMemories.rainSceneHighlight) text.tmpro_RainScenesHighlight.Add(section.GetComponent<TextMeshProUGUI>());
        // Each manager adds two texts and two highlights, four of each in all across both
        // managers.
        foreach (AudioSubManager sub in new[] { audioSubTop, audioSubBottom })
        {
            text.tmpro_AudioSubs.Add(sub.subTextTop);
            text.tmpro_AudioSubs.Add(sub.subTextBottom);
            text.tmpro_AudioSubsHighlight.Add(sub.subHighlightTextTop);
            text.tmpro_AudioSubsHighlight.Add(sub.subHighlightTextBottom);
        }

        // the rain scene overlay
        rainScene = Build.Obj<RainScene>("RainScene");
        rainScene.fpc = fpc;
        rainScene.displayMemories = displayMemories;
        rainScene.audioSubtitle = audioSubTop;
        rainScene.pauseMenu = pauseMenu;
        rainScene.cursor = crosshair;
        // The overlay starts inactive under the game canvas; MainRain adds its Image and Canvas.
        rainScene.rainOverlay = Build.Obj("rainOverlay", gameCanvas, false);
        // read as the rain counts down from 1 to 0: the overlay dissolves away during the memory
        rainScene.rainCurve = AnimationCurve.EaseInOut(0f, 1f, 1f, 0f);
        rainScene.memoryVignette = Build.Obj<Image>("memoryVignette", gameCanvas);
        rainScene.blurScript = playerCamera.GetComponent<BlurOptimized>();
        rainScene.sceneTransitions = sceneTransitions;
        // The memory display reaches the rain scene and the top subtitle box.
        displayMemories.rainScene = rainScene;
        displayMemories.audioSubtitle = audioSubTop;
    }

    /// <summary>
    /// It reads displayMemories, so it must run after that field is set; both subtitle boxes start
    /// inactive, each with a text and a highlight.
    /// </summary>
    static AudioSubManager AudioSubBox(string name)
    {
        AudioSubManager sub = Build.Obj<AudioSubManager>("audioSubtitles" + name, gameCanvas);
        sub.displayMemories = displayMemories;
        sub.subBoxTop = Build.Obj("subBoxTop", sub.gameObject, false);
        sub.subTextTop = Build.Text("subTextTop", sub.subBoxTop);
        sub.subHighlightTextTop = Build.Text("subHighlightTextTop", sub.subBoxTop);
        sub.subBoxBottom = Build.Obj("subBoxBottom", sub.gameObject, false);
        sub.subTextBottom = Build.Text("subTextBottom", sub.subBoxBottom);
        sub.subHighlightTextBottom = Build.Text("subHighlightTextBottom", sub.subBoxBottom);
        return sub;
    }
}
