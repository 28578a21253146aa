// The scenes the game loads by name, built from the game's components as the Inspector wires them.
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

static partial class Scenes
{
    public static void Register()
    {
        Engine.RegisterScene("Loading", Loading);
        Engine.RegisterScene("Main", MainHouse);
        Engine.RegisterScene("Garden", Garden);
        Controller("Player", new AnimatorState { name = "Idle" });
        foreach (string font in new[] { "SunitaRainFont", "DylanRainFont" }) Resources.Register(font, Build.Blank(typeof(TMP_FontAsset), font));
    }

    /// <summary>Registers an animator controller under its Resources name.</summary>
    static RuntimeAnimatorController Controller(string name, params AnimatorState[] states)
    {
        RuntimeAnimatorController controller = new RuntimeAnimatorController { name = name };
        controller.states.AddRange(states);
        Resources.Register(name, controller);
        return controller;
    }

    /// <summary>Kept across scenes (DontDestroyOnLoad): a second one made by a later scene destroys itself.</summary>
    static void AudioManagerObject()
    {
        GameObject go = Build.Obj("AudioManager").Tagged("TAGAudioManager");
        AudioManager audio = go.Add<AudioManager>();
        audio.PartyAmbienceTransform = Build.Obj("PartyAmbience", go, false).transform;
        audio.radioObjects = new[] { Build.Obj("RadioObjectKitchen", go).transform, Build.Obj("RadioObjectHallway", go).transform };
        Build.Obj<MenuAudio>("MenuAudio");
        Build.Obj<EventSystem>("EventSystem");
    }

    static void Loading()
    {
        AudioManagerObject();
        GameObject camera = Build.Obj("MainCamera").Tagged("MainCamera");
        camera.Add<Camera>();
        Build.Obj<GlobalReferencesSceneSetup>("GlobalReferences");
        SceneTransitions transitions = Build.Obj<SceneTransitions>("SceneTransitions");

        // before the menu, so that the menu music it makes is the one the menu starts
        LoadingStartupSettings startup = Build.Obj<LoadingStartupSettings>("LoadingStartupSettings");
        MenuParts parts = MenuCanvas(false);
        Menu menu = parts.menu;

        startup.continueButton = menu.continueButton;
        startup.newGameButton = menu.newGameButton;
        startup.menu = menu;
        startup.sceneTransitions = transitions;

        // the loading screen, with Begin once Main is ready
        GameObject loading = Build.Obj("LoadingCanvas", null, false);
        menu.LoadingCanvas = loading.Add<Canvas>();
        Build.MenuText("loadingText", loading, (int)MenuText.Loading);
        menu.ellipsis = Build.Text("ellipsis", loading, "...");
        menu.beginButton = MenuButton("beginButton", loading, menu.BeginButton, MenuText.Begin, false);

        // developer commentary toggle on the main menu
        Menu_DevCommentary commentary = menu.gameObject.Add<Menu_DevCommentary>();
        commentary.allowDevCommentary = true;
        commentary.developerCommentary = Build.Obj("developerCommentary", menu.mainMenu);
        Build.MenuText("developerCommentaryText", commentary.developerCommentary, (int)MenuText.DeveloperCommentary);
        menu.developerCommentary = commentary.developerCommentaryToggle = Build.Toggle("developerCommentaryToggle", commentary.developerCommentary, false, on => menu.DeveloperCommenary());
    }
}
