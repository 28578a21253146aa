using Xunit;

public class LoungeGardenTests
{
    [Fact]
    public void TheArgumentThenRecordCardAndNewspaperBringTheLoungeBackToItsLastMemory()
    {
        using (Host host = new Host())
        {
            host.Saved("saveExists=1", "climaxHallway=2", "audioSubtitles=1");
            string output = host.Run("click continueButton", "wait 1", "goto LoungeBegin", "wait 1", "state", "wait 4",
                "look RecordPlayer", "press INTERACT CONTINUE", "wait 12", "look RemembranceCard", "press INTERACT CONTINUE", "wait 2",
                "press INTERACT CONTINUE", "wait 1", "state", "names", "wait 12", "look Newspaper", "press INTERACT CONTINUE", "wait 2",
                "press INTERACT CONTINUE", "wait 19", "state", "wait 6", "state");

            Assert.Contains("text subTextBottom: Dylan: You never listen to me.", output);
            Assert.Contains("text memorySection1: So many people came to say goodbye.", output);
            Assert.Contains("Newspaper", Host.After(output, "names"));
            Assert.Contains("text subTextBottom: Sunita: Then go. Just go.", output);
            Assert.Contains("text memorySection1: I wish I had said sorry.", Host.After(output, "state"));
            Assert.DoesNotContain("Exception", output);
        }
    }

    [Fact]
    public void TheHallwayRadioDissolvesTheWallAndJumpCutsThroughToPartFive()
    {
        using (Host host = new Host())
        {
            host.Saved("saveExists=1", "climaxHallway=1");
            string output = host.Run("click continueButton", "wait 1", "look HallwayRadio", "press INTERACT CONTINUE", "audio",
                "wait 6", "state", "names", "wait 40", "state", "prefs", "goto HallwayLightMove", "wait 1", "inspect HallwayLight",
                "goto GoBackFOV", "look GoBackFOVCentre", "axis FORWARD MOVEMENT 1", "wait 1", "inspect PlayerCamera");

            Assert.Contains("FinalHallwayScene/HallwayMusic", Host.After(output, "audio"));
            Assert.DoesNotContain("event:/SFX/Non-Player/Radio", Host.After(output, "audio"));
            // walked through where the wall stood, then cut to part five
            Assert.Contains("player: (100.00, 5.50, 8.00)", output);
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
                "goto EndGameTrigger", "wait 17", "audio", "wait 17", "names", "click creditsQuitButton");

            Assert.Contains("[scene] Garden", output);
            Assert.Contains("garden = 1", Host.After(output, "prefs"));
            Assert.Contains("event:/Music/Music2D/CreditsMusic PLAYING", Host.After(output, "audio"));
            Assert.Contains("creditsNewGameButton, creditsQuitButton", Host.After(output, "names"));
            Assert.Contains("[quit]", output);
            Assert.DoesNotContain("Exception", output);
        }
    }
}
