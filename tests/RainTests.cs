/*
 * Checks the rain scenes and the 1970s flashback. Each scene is started either by an interaction
 * in the house or by a stored progress value that Continue restores. Each test plays one command
 * list. It samples state, audio and prefs between timed waits. The local First helper then picks
 * out one command's output at a chosen point in the transcript. That is needed when a command such
 * as state runs several times and a middle occurrence matters, for example the overlay while it is
 * still showing.
 */
using Xunit;

public class RainTests
{
    [Fact]
    public void UmbrellaPutDownPlaysRainSceneOneThenRefocusesAndSaves()
    {
        using (Host host = new Host())
        {
            host.Saved("saveExists=1", "audioSubtitles=1", "playerPosX=-40", "playerPosY=5.5", "playerPosZ=32");
            // Interacting twice puts the umbrella down. The timed waits then sample the rain scene
            // while its two text sections play, and again after it ends.
            string output = host.Run("click continueButton", "wait 1", "look Umbrella", "press INTERACT CONTINUE", "wait 1", "press INTERACT CONTINUE",
                "wait 7", "audio", "wait 3", "state", "wait 7", "state", "wait 13", "state", "prefs");

            Assert.Contains("event:/Ambience/Rain Scenes/Umbrella PLAYING", Host.After(output, "audio"));
            // The first state sample falls inside the rain scene, while the game is paused and the
            // overlay is up.
            string rain = First(output, "state");
            Assert.Contains("rainOverlay", rain);
            Assert.Contains("text rainSection1: It was pouring and I had nothing to cover my head\n", rain);
            Assert.Contains("text subTextBottom: [Rain drumming on an umbrella]", rain);
            Assert.Contains("paused True", rain);
            // the second section fades in after the first
            Assert.Contains("text rainSection2: Then stand under mine for a while\n", Host.After(output, "wait 7"));
            Assert.DoesNotContain("rainOverlay", Host.After(output, "state"));
            Assert.Contains("paused False", Host.After(output, "state"));
            Assert.Contains("rainOneDone = 1", Host.After(output, "prefs"));
            Assert.DoesNotContain("Exception", output);
        }
    }

    [Fact]
    public void RadioTunedTo106StartsTheFlashbackAndDylanCutsToRainSceneThree()
    {
        using (Host host = new Host())
        {
            // as the debug menu's KitchenPreFlashback stores it: the radio is on in the kitchen
            host.Saved("saveExists=1", "audioSubtitles=1", "70sFlashback=1", "playerPosX=0", "playerPosY=5.5", "playerPosZ=23");
            // The radio is tuned by holding the look axis in two bursts. Then the player jumps to
            // Dylan's trigger, and the flashback, the cut and the return to the present are
            // sampled over about forty seconds.
            string output = host.Run("click continueButton", "wait 1", "look Radio", "press INTERACT CONTINUE", "wait 0.5", "state",
                "axis LOOK HORIZONTAL 1", "wait 2", "axis LOOK HORIZONTAL 0", "state", "axis LOOK HORIZONTAL 1", "wait 4", "axis LOOK HORIZONTAL 0",
                "wait 1.5", "audio", "wait 9", "prefs", "goto Dylan70sAudioTrigger", "state", "wait 3", "audio", "wait 4", "state", "wait 26", "state", "names");

            // The first state sample is taken half a second after the radio is turned on, so the
            // canvas and the first station's subtitle are still showing.
            string radio = First(output, "state");
            Assert.Contains("RadioCanvas", radio);
            Assert.Contains("text subTextBottom: [Radio: soft guitar music]", radio);
            // Searching from the first axis command skips the first sample, so this is the state
            // after two seconds of turning, when the radio is on another station.
            Assert.Contains("text subTextBottom: [Radio: a storm warning for the coast]", First(output, "state", output.IndexOf("axis")));
            Assert.Contains("event:/Ambience/Indoor Ambience/Party Ambience PLAYING", First(output, "audio"));
            Assert.Contains("70sFlashback = 2", Host.After(output, "prefs"));
            // The state right after the jump to Dylan's trigger shows his line.
            Assert.Contains("text subTextBottom: Dylan: Come and dance with me", First(output, "state", output.IndexOf("> goto")));
            Assert.Contains("event:/Ambience/Rain Scenes/Cafe PLAYING", Host.After(output, "audio"));
            // The first state after the last audio sample falls inside rain scene three.
            Assert.Contains("text rainSection1: Two teas and the last slice of cake please", First(output, "state", output.LastIndexOf("> audio")));
            string present = Host.After(output, "state");
            Assert.Contains("player: (-48.00, 5.50, 1.00)", present);
            Assert.Contains("paused False", present);
            Assert.DoesNotContain("Dylan70sAudioTrigger", Host.After(output, "names"));
            Assert.DoesNotContain("Exception", output);
        }
    }

    [Fact]
    public void SavedRainAndFlashbackStatesRestoreOnContinue()
    {
        using (Host host = new Host())
        {
            // rain scene one done: the umbrella brings no rain again; the tap turned off starts rain scene two, then the kitchen's memory
            host.Saved("saveExists=1", "TapRunningTrigger=1", "rainOneDone=1", "playerPosX=-40", "playerPosY=5.5", "playerPosZ=32");
            // The umbrella is used as in the first rain test, but with rainOneDone already stored.
            // The tap is then turned on and off by walking through its two triggers.
            string output = host.Run("click continueButton", "wait 1", "look Umbrella", "press INTERACT CONTINUE", "wait 1", "press INTERACT CONTINUE", "wait 12", "audio",
                "goto TapRunningTrigger", "goto TapRunningOffTrigger", "wait 3", "state", "wait 14", "state", "prefs");
            Assert.DoesNotContain("Rain Scenes", Host.After(output, "audio"));
            Assert.Contains("text rainSection1: The kettle is on and the tap will not stop dripping", First(output, "state"));
            Assert.Contains("text memorySection1: The tap is quiet now. The kitchen smells of rain", Host.After(output, "state"));
            Assert.Contains("rainTwoDone = 1", Host.After(output, "prefs"));
            Assert.Contains("TapRunningOffTrigger = 1", Host.After(output, "prefs"));

            // mid-flashback: the party is back on and Dylan waits
            host.Saved("70sFlashback=2");
            // Each later Run restarts from the title and continues with the newly saved flashback
            // chapter.
            output = host.Run("click continueButton", "wait 3", "audio", "names");
            Assert.Contains("Party Ambience PLAYING", Host.After(output, "audio"));
            Assert.Contains("Dylan70sAudioTrigger", Host.After(output, "names"));

            // left at the jump cut: rain scene three runs again
            host.Saved("70sFlashback=3");
            output = host.Run("click continueButton", "wait 4", "state");
            Assert.Contains("rainOverlay", Host.After(output, "state"));
            Assert.Contains("player: (-48.00, 5.50, 1.00)", Host.After(output, "state"));
            Assert.DoesNotContain("Exception", output);
        }
    }

    /// <summary>What the first such command from the given point printed.</summary>
    static string First(string output, string command, int from = 0)
    {
        // Skips the "> ", the command and its newline, which is three characters besides the
        // command. For example, with "> state\nA\nB\n> audio\n" and command "state", the output
        // starts at index 0 + 5 + 3 = 8, at "A".
        string rest = output.Substring(output.IndexOf("> " + command + "\n", from) + command.Length + 3);
        // Cuts at the next echoed command and keeps the newline before it. In the example, "\n> "
        // is found at 3, so "A\nB\n" is returned. If no command follows, the search gives -1,
        // which becomes 0, and the result is empty.
        return rest.Substring(0, rest.IndexOf("\n> ") + 1);
    }
}
