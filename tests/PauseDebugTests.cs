/*
 * Drives the game through Host with scripted commands and checks two in-game menus: the pause
 * menu, and a debug menu that jumps to story chapters. Each test seeds a save with Host.Saved and
 * then plays one command list. It then checks slices of the returned transcript. In that
 * transcript each command appears as a "> command" line followed by what it printed.
 */
using Xunit;

public class PauseDebugTests
{
    [Fact]
    public void PauseMenuPausesAppliesOptionsAtOnceResumesAndExitsToTheTitle()
    {
        using (Host host = new Host())
        {
            host.Saved("saveExists=1", "playerPosX=-45", "playerPosY=5.5", "playerPosZ=36");
            // The commands pause the game, back out of three panels with CANCEL, look right, pause
            // again, resume, pause once more, exit to the title and continue. The first audio and
            // state commands sample the paused game, and the later ones sample the resumed game.
            string output = host.Run("click continueButton", "wait 3", "press OPEN MENU", "audio", "state",
                "click settingsButton", "click controlsButton", "set invertX on", "press CANCEL", "press CANCEL", "press CANCEL",
                "axis LOOK HORIZONTAL 1", "wait 0.5", "axis LOOK HORIZONTAL 0", "audio", "state",
                "press OPEN MENU", "click resumeButton", "names", "press OPEN MENU", "click exitToMainButton", "click continueButton");

            // Removing everything from the settings click onward leaves only the first pause's
            // output, so the audio and state lookups on paused see the paused game and not the
            // later resumed samples.
            string paused = output.Remove(output.IndexOf("> click settingsButton"));
            // While paused, the menu music plays with the Pause parameter at 10.
            Assert.Matches("MenuMusic PLAYING .*Pause=10", Host.After(paused, "audio"));
            Assert.Contains("playing snapshot:/State/Pause", Host.After(paused, "audio"));
            Assert.Contains("paused bus bus:/Master/Main/Dialogue", Host.After(paused, "audio"));
            Assert.Contains("mainMenu", Host.After(paused, "state"));
            Assert.Contains("paused True", Host.After(paused, "state"));

            // CANCEL backs out of the panels and resumes; invert X applied at once: looking right turns left
            Assert.DoesNotContain("Pause", Host.After(output, "audio"));
            Assert.DoesNotContain("paused bus", Host.After(output, "audio"));
            Assert.Contains("yaw 330.0", Host.After(output, "state"));
            Assert.Contains("paused False", Host.After(output, "state"));
            Assert.DoesNotContain("resumeButton", Host.After(output, "names"));
            Assert.Contains("[scene] Loading", Host.After(output, "click exitToMainButton"));
            Assert.Contains("[scene] Main", Host.After(output, "click continueButton"));
        }
    }

    [Fact]
    public void DebugMenuChapterButtonsStoreTheChapterAndReloadMainAtIt()
    {
        using (Host host = new Host())
        {
            host.Saved("saveExists=1");
            // Key M opens the debug menu twice, once for each chapter button, and a state sample
            // follows each jump.
            string output = host.Run("click continueButton", "wait 1", "key M", "names", "click TestStudy", "wait 1", "prefs", "state",
                "key M", "click TestMasterBedroomPreBathroomLoop", "wait 1", "state");

            Assert.Contains("TestStudy", Host.After(output, "names"));
            Assert.Contains("RestartGame", Host.After(output, "names"));
            Assert.Contains("[scene] Main", Host.After(output, "click TestStudy"));
            Assert.Contains("rainOneDone = 1", Host.After(output, "prefs"));
            Assert.Contains("gotGlasses = 1", Host.After(output, "prefs"));
            // Cutting the transcript where the second debug-menu trip begins keeps only the state
            // taken after the TestStudy jump, so this position belongs to the study chapter and
            // not the bedroom one.
            Assert.Contains("player: (-30.00, 5.50, 50.00)", Host.After(output.Remove(output.IndexOf("> key M\n> click TestMaster")), "state"));
            Assert.DoesNotContain("DebugMenu", Host.After(output, "state"));
            Assert.Contains("[scene] Main", Host.After(output, "click TestMasterBedroomPreBathroomLoop"));
            // The untrimmed transcript ends with the state after the second jump, so the bedroom
            // chapter's start position is read here.
            Assert.Contains("player: (-62.00, 5.50, 36.00)", Host.After(output, "state"));
        }
    }
}
