/*
 * Resumes saves at the late hallway and lounge steps and plays through the argument, the hallway
 * radio and the garden ending. It checks subtitles, memories, lights, camera and audio in each
 * report. Every test also requires that no exception text appears anywhere in the transcript.
 */
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

public class LoungeGardenTests
{
    [Fact]
    public void TheArgumentThenRecordCardAndNewspaperBringTheLoungeBackToItsLastMemory()
    {
        using (Host host = new Host())
        {
            // climaxHallway=2 resumes at the lounge stage, and audioSubtitles=1 makes the spoken
            // lines appear as subTextBottom text.
            host.Saved("saveExists=1", "climaxHallway=2", "audioSubtitles=1");
            string output = host.Run("click continueButton", "wait 1", "goto LoungeBegin", "wait 1", "state", "wait 4",
                "look RecordPlayer", "press INTERACT CONTINUE", "wait 12", "look RemembranceCard", "press INTERACT CONTINUE", "wait 2",
                "press INTERACT CONTINUE", "wait 1", "state", "names", "wait 12", "look Newspaper", "press INTERACT CONTINUE", "wait 2",
                "press INTERACT CONTINUE", "wait 19", "state", "wait 6", "state", "wait 10", "audio", "inspect GardenLight",
                "look ArgumentPhoto", "press INTERACT CONTINUE", "wait 2", "press INTERACT CONTINUE", "wait 20", "inspect RainWindow", "wait 5", "inspect RainWindow");
            // Collects every _CutTex mean value in transcript order, one per RainWindow
            // inspection. It parses with the invariant culture so a dot is read as the decimal
            // point on any machine. The first value must exceed the second by more than 0.01 after
            // the five-second wait.
            float[] wipe = Regex.Matches(output, "_CutTex mean ([0-9.]+)").Select(m => float.Parse(m.Groups[1].Value, CultureInfo.InvariantCulture)).ToArray();

            Assert.Contains("text subTextBottom: Dylan: You never listen to me.", output);
            Assert.Contains("text memorySection1: So many people came to say goodbye.", output);
            Assert.Contains("Newspaper", Host.After(output, "names"));
            Assert.Contains("text subTextBottom: Sunita: Then go. Just go.", output);
            // Host.After reads the last state, taken six seconds after the one that follows the
            // newspaper.
            Assert.Contains("text memorySection1: I wish I had said sorry.", Host.After(output, "state"));
            // then the garden doors swing open and the garden's light comes up
            Assert.Contains("event:/SFX/Non-Player/House Interaction/Doors/DoorSwingOpen PLAYING", Host.After(output, "audio"));
            Assert.DoesNotContain("range 0.000", Host.After(output, "inspect GardenLight"));
            // after the argument's photo the window's rain wipe spreads, each drop growing to its own size
            Assert.True(wipe[0] - wipe[1] > 0.01f, string.Join(" ", wipe));
            Assert.DoesNotContain("Exception", output);
        }
    }

    [Fact]
    public void TheHallwayRadioDissolvesTheWallAndJumpCutsThroughToPartFive()
    {
        using (Host host = new Host())
        {
            // climaxHallway=1 resumes one step earlier, before the radio; the prefs dump must then
            // show the step advanced to 2.
            host.Saved("saveExists=1", "climaxHallway=1");
            string output = host.Run("click continueButton", "wait 1", "look HallwayRadio", "press INTERACT CONTINUE", "audio",
                "wait 6", "state", "names", "wait 40", "state", "prefs", "goto HallwayLightMove", "wait 1", "inspect HallwayLight",
                "goto GoBackFOV", "look GoBackFOVCentre", "axis FORWARD MOVEMENT 1", "wait 1", "inspect PlayerCamera");

            Assert.Contains("FinalHallwayScene/HallwayMusic", Host.After(output, "audio"));
            Assert.DoesNotContain("event:/SFX/Non-Player/Radio", Host.After(output, "audio"));
            // walked through where the wall stood, then cut to part five
            Assert.Contains("player: (100.00, 5.50, 8.00)", output);
            // The last state, forty seconds after the first, must show the player at the part-five
            // position.
            Assert.Contains("player: (100.00, 5.50, 100.00)", Host.After(output, "state"));
            Assert.Contains("climaxHallway = 2", Host.After(output, "prefs"));
            // the door slammed behind the player, the light ran off, the field of view widens towards the end
            Assert.DoesNotContain("HallwayDoorSlam", Host.After(output, "names"));
            Assert.Contains("active False", Host.After(output, "inspect HallwayLight"));
            Assert.Contains("camera fov 84.25", Host.After(output, "inspect PlayerCamera"));
            Assert.DoesNotContain("Exception", output);
        }
    }

    [Fact]
    public void LeavingTheLoungeLoadsTheGardenWhoseEndRollsTheCreditsToNewGameAndQuit()
    {
        using (Host host = new Host())
        {
            host.Saved("saveExists=1", "climaxHallway=2");
            string output = host.Run("click continueButton", "wait 1", "goto ExitLoungeToGarden", "wait 8", "prefs",
                "goto FinalMemoryTrigger", "wait 2.5", "audio", "wait 2", "audio", "state",
                "goto EndGameTrigger", "wait 17", "audio", "wait 17", "names", "click creditsQuitButton");
            // Each piece runs on through the commands typed after its audio, up to the next audio
            // echo. That is why audio[2] is cut at its first following echo before the bird check.
            string[] audio = output.Split("> audio\n");

            Assert.Contains("[scene] Garden", output);
            Assert.Contains("garden = 1", Host.After(output, "prefs"));
            // the plants took colour in the rain; no hint shows without a close-up
            Assert.Contains("colour GardenPlant0", Host.After(output, "state"));
            // This is the last state, taken after the final memory's dialogue, when no close-up is
            // active.
            Assert.DoesNotContain("Hint", Host.After(output, "state"));
            // a bird sings while the final memory's dialogue plays; its end stops the ambience and the rain
            Assert.Contains("event:/Dialogue/Voiceover/070_00 PLAYING", audio[1]);
            Assert.Contains("event:/Ambience/Garden/Bird PLAYING", audio[1]);
            Assert.DoesNotContain("event:/Ambience/Garden/Bird", audio[2].Split("\n> ")[0]);
            Assert.DoesNotContain("particles GardenRain", Host.After(output, "state"));
            // The last audio report, seventeen seconds after the end trigger, must have the
            // credits music playing.
            Assert.Contains("event:/Music/Music2D/CreditsMusic PLAYING", Host.After(output, "audio"));
            Assert.Contains("creditsNewGameButton, creditsQuitButton", Host.After(output, "names"));
            // The host's [quit] mark shows that the credits quit button ended the session.
            Assert.Contains("[quit]", output);
            Assert.DoesNotContain("Exception", output);
        }
    }
}
