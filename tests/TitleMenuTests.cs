/*
 * Exercises the title menu through Host. It covers starting a new game over an existing save,
 * continuing into the house or the garden, switching the language, moving through every panel with
 * back buttons and CANCEL, the developer-commentary toggle, and memory photos shown on the title.
 * Several tests call Run more than once on one Host. Each call starts again from the title screen,
 * so a stored option or progress value can be checked after a restart.
 */
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

public class TitleMenuTests
{
    [Fact]
    public void NewGameOverASaveAsksFirstClearsProgressKeepsOptionsAndBeginsFresh()
    {
        using (Host host = new Host())
        {
            host.Saved("saveExists=1", "gotGlasses=1", "playerPosX=-50", "playerPosY=5.5", "playerPosZ=30", "audioVolume=0.5", "commentary=1");
            // A new game asks for confirmation first. The prefs sample is taken after confirming
            // and before Begin, to show what the confirmation cleared and what it kept.
            string output = host.Run("click newGameButton", "names", "click areYouSureYesButton", "wait 1", "prefs", "click beginButton", "wait 2", "state", "audio", "inspect PlayerCamera");

            // The names output lists the confirmation's yes and no buttons next to each other, in
            // that order.
            Assert.Contains("areYouSureYesButton, areYouSureNoButton", Host.After(output, "names"));
            string prefs = Host.After(output, "prefs");
            Assert.DoesNotContain("saveExists", prefs);
            Assert.DoesNotContain("gotGlasses", prefs);
            Assert.Contains("audioVolume = 0.5", prefs);
            Assert.Contains("commentary = 1", prefs);
            string state = Host.After(output, "state");
            Assert.Contains("scene: Main", state);
            // A fresh game always starts at this position and yaw, whatever position the old save
            // held.
            Assert.Contains("player: (-62.00, 5.50, 36.00) yaw 250.0 pitch 0.0 walk 2.25", state);
            string audio = Host.After(output, "audio");
            Assert.Contains("RoomNoise PLAYING", audio);
            Assert.DoesNotContain("MenuMusic", audio);
            Assert.Contains("blur enabled True", Host.After(output, "inspect PlayerCamera"));
        }
    }

    [Fact]
    public void ContinueLoadsTheHouseOrTheGardenWithTheSave()
    {
        using (Host host = new Host())
        {
            // The saved language 2 must turn the pause menu's resume label German, and menuPhoto01
            // must show photo1.
            host.Saved("saveExists=1", "playerPosX=-50", "playerPosY=5.5", "playerPosZ=30", "language=2", "menuPhoto01=1");
            string output = host.Run("click continueButton", "wait 1", "press OPEN MENU", "wait 0.1", "state");
            Assert.DoesNotContain("Exception", output);
            string state = Host.After(output, "state");
            Assert.Contains("player: (-50.00, 5.50, 30.00)", state);
            Assert.Contains("text resumeButtonText: Weiter", state);
            Assert.Contains("photos: photo1", state);

            // With garden stored, Continue loads the Garden scene and never the house.
            host.Saved("garden=1");
            output = host.Run("click continueButton", "wait 1", "state");
            Assert.Contains("[scene] Garden", output);
            Assert.DoesNotContain("[scene] Main", output);
        }
    }

    [Fact]
    public void ChoosingTheSecondLanguageStoresItAndTheMenuSpeaksIt()
    {
        using (Host host = new Host())
        {
            // Deutsch is the second language button. The back button appears under a clone's name,
            // so it is clicked by that name.
            string output = host.Run("click languagesButton", "names", "click Deutsch", "click languagesBack(Clone)", "wait 0.1", "state", "prefs");
            Assert.Contains("buttons: English, Deutsch, languagesBack(Clone)", Host.After(output, "names"));
            string state = Host.After(output, "state");
            Assert.Contains("panels: UICanvasMainMenu, mainMenu", state);
            Assert.Contains("text newGameButtonText: Neues Spiel", state);
            Assert.Contains("language = 2", Host.After(output, "prefs"));

            // started again: the title and a new game speak it
            output = host.Run("state", "click newGameButton", "click areYouSureYesButton", "wait 1", "click beginButton", "wait 2",
                "look Glasses", "press INTERACT CONTINUE", "wait 1", "press INTERACT CONTINUE", "wait 3", "state");
            Assert.Contains("text newGameButtonText: Neues Spiel", output);
            Assert.Contains("text memorySection1: Wo habe ich sie hingelegt?", Host.After(output, "state"));
        }
    }

    [Fact]
    public void EveryPanelOpensAndClosesWithBackAndCancelAndQuitEnds()
    {
        using (Host host = new Host())
        {
            // Each state after a click or CANCEL records which panels are open, so the sequence
            // shows where every back path leads. For example, controlsBack returns to settings,
            // and the CANCEL after it returns to the main menu.
            string output = host.Run("click settingsButton", "state", "click audioButton", "state", "click audioBack", "state",
                "click graphicsButton", "state", "press CANCEL", "state", "click controlsButton", "state", "click controlsBack", "press CANCEL", "state",
                "click settingsButton", "click settingsBack", "state", "click languagesButton", "state", "press CANCEL", "wait 0.1", "state",
                "click creditsButton", "state", "click specialThanksButton", "state", "click specialThanksBack", "click attributionsButton", "state",
                "press CANCEL", "state", "click creditsBack", "state", "click creditsButton", "press CANCEL", "state", "click quitButton");

            // Captures whatever follows the root canvas on each panels line, one entry per state
            // command, in order.
            string[] panels = Regex.Matches(output, "panels: UICanvasMainMenu, (.*)").Select(m => m.Groups[1].Value).ToArray();
            // A sub-panel is listed after the credits panel that holds it.
            Assert.Equal(new[] { "settingsMenu", "audioMenu", "settingsMenu", "graphicsMenu", "settingsMenu", "controlsMenu", "mainMenu", "mainMenu",
                "languagesMenu", "mainMenu", "creditsMenu", "creditsMenu, specialThanksMenu", "creditsMenu, attributionsMenu", "creditsMenu", "mainMenu", "mainMenu" }, panels);
            // Quit prints [quit] as the last line of the transcript.
            Assert.EndsWith("[quit]\n", output);
        }
    }

    [Fact]
    public void CommentaryToggleSurvivesNewGameAndItsBubblesPlayAndStop()
    {
        using (Host host = new Host())
        {
            // The toggle is set on the title screen before the new game, so the bubbles in the
            // house show that the new game kept it.
            string output = host.Run("set developerCommentaryToggle on", "click newGameButton", "click areYouSureYesButton", "wait 1", "click beginButton", "wait 2",
                "names", "look CommentaryBubble1", "state", "press INTERACT CONTINUE", "audio", "press INTERACT CONTINUE", "wait 0.1", "audio");

            Assert.Contains("CommentaryBubble1, CommentaryBubble2, CommentaryBubble3", Host.After(output, "names"));
            Assert.Contains("text hoverText: Commentary", Host.After(output, "state"));
            // This lookup key spans a press and the audio command right after it, which only the
            // first press has here, so it reads the audio while the bubble plays.
            Assert.Contains("playing source CommentaryBubble1", Host.After(output, "press INTERACT CONTINUE\n> audio"));
            // The last audio sample is taken after the second press, when the bubble's source has
            // stopped.
            Assert.DoesNotContain("playing source", Host.After(output, "audio"));
        }
    }

    [Fact]
    public void AFinishedMemoryPhotoShowsOnTheTitleMenu()
    {
        using (Host host = new Host())
        {
            // The photo memory is finished in the house, then the pause menu exits to the title,
            // where the state lists the photo.
            string output = host.Run("click newGameButton", "click areYouSureYesButton", "wait 1", "click beginButton", "wait 2", "goto PhotoAlbum", "look PhotoFrame",
                "press INTERACT CONTINUE", "wait 2.5", "press INTERACT CONTINUE", "wait 1", "press OPEN MENU", "wait 0.1", "click exitToMainButton", "wait 1", "state");
            Assert.Contains("[scene] Loading", Host.After(output, "click exitToMainButton"));
            // The trailing newline shows that photo0 is the only photo listed.
            Assert.Contains("photos: photo0\n", Host.After(output, "state"));
        }
    }
}
