// "Garden": the end of the story, entered from the lounge or on Continue once the garden was reached.
using UnityEngine;

static partial class Scenes
{
    static GardenSetup gardenSetup;

    static void Garden()
    {
        AudioManagerObject();
        // the in-game start-up without the house's: it closes the menu and sets the commentary
        StartupSettings startup = Build.Obj<StartupSettings>("StartupSettings");
        startup.ignoreStartupSettings = true;
        Core();
        startup.fpc = fpc;
        startup.menu = menuParts.menu;
        startup.cloudVignette = cloudVignette;
        startup.sceneTransitions = sceneTransitions;
        startup.developerCommentary = developerCommentary;
        pauseMenu.startupSettings = startup;
        gardenSetup = Build.Obj<GardenSetup>("GardenSetup");
        gardenSetup.cam = playerCamera;
        gardenSetup.lc = lightingCycles;
        gardenSetup.fpc = fpc;
        gardenSetup.cloudVignette = cloudVignette;
        gardenSetup.displayMemories = displayMemories;
        gardenSetup.sceneTransitions = sceneTransitions;
        fpc.transform.position = new Vector3(0, 1, 0);
        GardenObjects();
        foreach (System.Action link in links) link();
        links.Clear();
    }

    static partial void GardenObjects();
}
