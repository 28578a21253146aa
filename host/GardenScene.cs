// "Garden": the end of the story, entered from the lounge or on Continue once the garden was reached.
using UnityEngine;

static partial class Scenes
{
    static GardenSetup gardenSetup;

    static void Garden()
    {
        AudioManagerObject();
        // first: its Start applies the options while the in-game menu is still open
        gardenSetup = Build.Obj<GardenSetup>("GardenSetup");
        // the in-game start-up without the house's: it closes the menu and sets the commentary
        StartupSettings startup = Build.Obj<StartupSettings>("StartupSettings");
        startup.ignoreStartupSettings = true;
        Core();
        WireStartup(startup);
        gardenSetup.cam = playerCamera;
        gardenSetup.lc = lightingCycles;
        gardenSetup.fpc = fpc;
        gardenSetup.cloudVignette = cloudVignette;
        gardenSetup.displayMemories = displayMemories;
        gardenSetup.sceneTransitions = sceneTransitions;
        fpc.transform.position = new Vector3(0, 5.5f, 0);

        // the garden turning to colour in the rain, which falls from the start under the turning clouds
        GardenRainRate rain = Build.Obj<GardenRainRate>("GardenRain");
        ParticleSystem rainParticles = rain.gameObject.Add<ParticleSystem>();
        rainParticles.Play();
        SkyboxEffect clouds = Build.Obj<SkyboxEffect>("GardenClouds");
        for (int i = 0; i < 3; i++)
        {
            GameObject plant = Build.Obj("GardenPlant" + i).At(i * 4 - 4, 5, 12);
            plant.Add<MeshRenderer>();
            FadeToGrey fade = plant.Add<FadeToGrey>();
            fade.fadeOnStart = true;
            fade.gardenRainRate = rain;
            fade.maxCutoff = 1;
        }

        // footsteps and garden sounds stop on the lawn
        StopGardenSFXTrigger lawn = Build.Obj<StopGardenSFXTrigger>("StopGardenSFXTrigger");
        lawn.gameObject.At(0, 5.5f, 10).Box(10, 4, 2);
        lawn.fpc = fpc;
        lawn.hasEnterAction = lawn.hasExitAction = true;

        // birds: a one-shot emitter with an animation, made every few seconds
        GameObject bird = Build.Obj("BirdOneShot");
        FMODUnity.StudioEventEmitter birdSong = bird.Add<FMODUnity.StudioEventEmitter>();
        birdSong.Event = "event:/Ambience/Garden/Bird";
        birdSong.PlayEvent = FMODUnity.EmitterGameEvent.ObjectStart;
        bird.Add<Animation>();
        Engine.MakeAsset(bird);
        OutDoorAmbienceManager ambience = Build.Obj<OutDoorAmbienceManager>("OutDoorAmbience");
        ambience.Prefabs = new[] { bird };
        ambience.Animations = new[] { (AnimationClip)Build.Blank(typeof(AnimationClip), "BirdFlight") };

        // the final memory on the way to Dylan: once its dialogue ends, the ambience and sounds stop, the rain
        // pauses and the clouds halt
        MemoryTrigger finalMemory = Build.Obj<MemoryTrigger>("FinalMemoryTrigger");
        finalMemory.gameObject.At(0, 5.5f, 20).Box(6, 4, 2);
        finalMemory.hasEnterAction = true;
        finalMemory.displayMemories = displayMemories;
        finalMemory.memoryToDisplay = 70;
        finalMemory.rainPS = rainParticles;
        finalMemory.clouds = clouds;

        // the end: walking to Dylan rolls the credits, then New Game and Quit on the credits' own menu
        GameObject credits = Build.Obj("credits", null, false);
        Menu menu = credits.Add<Menu>();
        menu.UICanvasMainMenu = credits.Add<Canvas>();
        EndCreditsScroll scroll = credits.Add<EndCreditsScroll>();
        scroll.creditsPanel = Build.Obj("creditsPanel", credits);
        scroll.pauseMenu = pauseMenu;
        scroll.endPosition = new Vector2(0, 2000);
        scroll.speed = 0.1f;
        EndGame end = Build.Obj<EndGame>("EndGameTrigger");
        end.gameObject.At(0, 5.5f, 30).Box(6, 4, 2);
        end.hasEnterAction = true;
        end.fpc = fpc;
        end.lookAtPos = Build.Obj("DylanLookAt").At(0, 5.5f, 40);
        end.moveToPos = Build.Obj("DylanMoveTo").At(0, 5.5f, 36);
        end.credits = credits;
        end.blurScript = playerCamera.GetComponent<UnityStandardAssets.ImageEffects.BlurOptimized>();
        end.endCreditscroll = scroll;
        end.pauseMenu = pauseMenu;
        end.sceneTransitions = sceneTransitions;
        end.cursor = crosshair;
        end.cloudVignette = cloudVignette;
        end.creditsImages.Add(Build.Obj<UnityEngine.UI.Image>("FadedBackground", credits));
        end.creditsTMPros.Add(Build.MenuText("creditsRollText", scroll.creditsPanel, (int)MenuText.CreditsText));
        scroll.newGameButton = MenuButton("creditsNewGameButton", credits, menu.NewGameButton, MenuText.NewGame, false).gameObject;
        scroll.quitButton = MenuButton("creditsQuitButton", credits, menu.QuitButton, MenuText.Quit, false).gameObject;
        menu.beginButton = MenuButton("beginButton", credits, menu.BeginButton, MenuText.Begin, false);
    }
}
