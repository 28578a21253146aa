/*
 * Sets options through the settings menus, from the main menu before a new game or from the pause
 * menu during play. It checks the prefs written and the values the game reports. Commands builds
 * each list from reusable pieces, so StartGame and LookRight can follow any set of option clicks.
 */
using System.Linq;
using Xunit;

public class OptionsTests
{
    /// <summary>
    /// The two CANCEL presses come first because the runs that use it after option changes have
    /// left the settings menu and one of its screens open.
    /// </summary>
    static readonly string[] StartGame = { "press CANCEL", "press CANCEL", "click newGameButton", "click areYouSureYesButton", "wait 1", "click beginButton", "wait 2" };
    /// <summary>
    /// Half a second of full right look, then a state report to read the yaw from.
    /// </summary>
    static readonly string[] LookRight = { "axis LOOK HORIZONTAL 1", "wait 0.5", "axis LOOK HORIZONTAL 0", "state" };

    static string[] Commands(params string[][] parts) { return parts.SelectMany(p => p).ToArray(); }

    [Fact]
    public void VolumeSetsTheVCAAndListenerAndIsAppliedOnTheNextStart()
    {
        using (Host host = new Host())
        {
            string output = host.Run("click settingsButton", "click audioButton", "set audioVolume 0.4", "audio", "prefs");
            Assert.Contains("vca vca:/mastervca 0.40", Host.After(output, "audio"));
            Assert.Contains("listener volume 0.40", Host.After(output, "audio"));
            Assert.Contains("audioVolume = 0.4", Host.After(output, "prefs"));

            // This run starts a game without touching the settings, so the 0.40 must come from the
            // stored value.
            output = host.Run(Commands(StartGame, new[] { "audio" }));
            Assert.Contains("vca vca:/mastervca 0.40", Host.After(output, "audio"));
            Assert.Contains("listener volume 0.40", Host.After(output, "audio"));
        }
    }

    [Fact]
    public void AudioSubtitlesFollowTheToggleInGameAndAtOnceFromThePauseMenu()
    {
        using (Host host = new Host())
        {
            string output = host.Run(Commands(new[] { "click settingsButton", "click audioButton", "set audioSubtitles on" }, StartGame, new[] { "state" }));
            Assert.Contains("audio subtitles True", Host.After(output, "state"));

            // Changed from the pause menu, the toggle must take effect in the running game without
            // a restart.
            output = host.Run(Commands(StartGame, new[] { "press OPEN MENU", "click settingsButton", "click audioButton", "set audioSubtitles off", "prefs", "state" }));
            Assert.Contains("audio subtitles False", Host.After(output, "state"));
            Assert.Contains("audioSubtitles = 0", Host.After(output, "prefs"));
        }
    }

    [Fact]
    public void QualityAndFullScreenAreStoredAndApplied()
    {
        using (Host host = new Host())
        {
            // the slider steps by whole levels
            string output = host.Run(Commands(new[] { "click settingsButton", "click graphicsButton", "set graphicsQuality 1.6", "set fullScreen off", "prefs" }, StartGame, new[] { "state" }));
            Assert.Contains("fullScreen = 0", Host.After(output, "prefs"));
            // The slider's 1.6 is stored as 2, rounded to the nearest whole level.
            Assert.Contains("graphicsQuality = 2", Host.After(output, "prefs"));
            Assert.Contains("quality: 2 fullscreen: False", Host.After(output, "state"));

            // Set from the pause menu, quality 4 is reported in the same run.
            output = host.Run(Commands(StartGame, new[] { "press OPEN MENU", "click settingsButton", "click graphicsButton", "set graphicsQuality 4", "state" }));
            Assert.Contains("quality: 4 fullscreen: False", Host.After(output, "state"));
        }
    }

    [Fact]
    public void SensitivityAndInvertChangeTheLookInGame()
    {
        using (Host host = new Host())
        {
            string output = host.Run(Commands(new[] { "click settingsButton", "click controlsButton", "set sensitivity 4", "set invertX on" }, StartGame, LookRight));
            // 190 here and 310 below are 120 degrees apart: the same half-second look at
            // sensitivity 4 turns one way with invert on and the other way with it off.
            Assert.Contains("yaw 190.0", Host.After(output, "state"));

            output = host.Run(Commands(StartGame, new[] { "press OPEN MENU", "click settingsButton", "click controlsButton", "set invertX off", "press CANCEL", "press CANCEL", "press CANCEL" }, LookRight, new[] { "prefs" }));
            Assert.Contains("yaw 310.0", Host.After(output, "state"));
            // Off is stored as 1, not 0 as other on/off options are; sensitivity keeps the 4 set
            // in the first run.
            Assert.Contains("invertX = 1", Host.After(output, "prefs"));
            Assert.Contains("sensitivity = 4", Host.After(output, "prefs"));
        }
    }

    [Fact]
    public void TextSizeContrastAndSpeedReachTheGamesTexts()
    {
        using (Host host = new Host())
        {
            // Stored before the run, since the hover check below aims at a commentary bubble.
            host.Saved("commentary=1");
            string output = host.Run(Commands(new[] { "click settingsButton", "click graphicsButton", "set textSize 60", "set highContrast on", "set textSpeed 20", "state" }, StartGame,
                new[] { "look CommentaryBubble1", "press OPEN MENU", "click settingsButton", "click graphicsButton", "set textSpeed 24", "click graphicsBack", "press CANCEL", "press CANCEL", "wait 0.1", "state" }));
            // The set command prints its own preview line, read here by its echo, showing size 60
            // and speed 20 together.
            Assert.Contains("text size: example 60 speed 20", Host.After(output, "set textSpeed 20"));
            string state = Host.After(output, "state");
            // Hover and subtitle texts are expected at 45 when the memory text is 60, and speed 24
            // comes from the pause-menu change.
            Assert.Contains("text size: memory 60 hover 45 subtitles 45 contrast True speed 24", state);
            // With contrast on, the label is wrapped in a black mark tag in hoverTextHighlight,
            // and the plain hoverText must not show.
            Assert.Contains("text hoverTextHighlight: <mark=#000000>Commentary", state);
            Assert.DoesNotContain("text hoverText:", state);

            // the star map's texts take the contrast style too
            host.Saved("saveExists=1");
            output = host.Run("click continueButton", "wait 2", "goto StarMapMoveTo", "look StarMap", "press INTERACT CONTINUE", "wait 10", "state");
            Assert.Contains("text textPreHighlight1: <mark=#000000>Here is the map of the night sky.", Host.After(output, "state"));
        }
    }

    [Fact]
    public void ResetIsOffUntilAnOptionChangesThenRestoresTheDefaults()
    {
        using (Host host = new Host())
        {
            string output = host.Run("click settingsButton", "names", "click audioButton", "set audioVolume 0.3", "click audioBack",
                "click resetOptionsButton", "names", "prefs", "click audioButton", "names");
            // The key joins two echoes, so Host.After finds the names run straight after the
            // settings click rather than the later ones.
            Assert.Contains("resetOptionsButton(off)", Host.After(output, "click settingsButton\n> names"));
            string prefs = Host.After(output, "prefs");
            Assert.Contains("audioVolume = 1", prefs);
            // Reset removes the optionsSet flag as well as restoring the default volume of 1.
            Assert.DoesNotContain("optionsSet", prefs);
            Assert.Contains("resetOptionsButton(off)", Host.After(output, "click resetOptionsButton\n> names"));
            // The last names report, on the audio screen after the reset, lists the slider and the
            // toggle at their defaults.
            Assert.Contains("values: audioVolume 1, audioSubtitles off", Host.After(output, "names"));
        }
    }
}
