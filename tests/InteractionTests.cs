using Xunit;

public class InteractionTests
{
    // a saved game with the glasses on, standing in one of the house's rooms
    static Host SavedIn(float x, float z, params string[] prefs)
    {
        Host host = new Host();
        host.Saved("saveExists=1", "gotGlasses=1", "playerPosX=" + x, "playerPosY=5.5", "playerPosZ=" + z);
        host.Saved(prefs);
        return host;
    }

    // what each run of a command printed, in order (index 1 is the first)
    static string[] Each(string output, string command) { return output.Split("> " + command + "\n"); }

    [Fact]
    public void MovementAxesWalkAndLookAxesTurnInverted()
    {
        using (Host host = SavedIn(-56, 28, "invertX=-1"))
        {
            string output = host.Run("click continueButton", "wait 2", "axis FORWARD MOVEMENT 1", "wait 1", "axis FORWARD MOVEMENT 0", "audio",
                "axis LOOK HORIZONTAL 1", "wait 0.1", "axis LOOK HORIZONTAL 0", "state");

            Assert.Contains("event:/SFX/Player/PlayerFootsteps", Host.After(output, "audio"));
            Assert.Contains("player: (-56.00, 5.50, 32.50) yaw 354.0", Host.After(output, "state"));
        }
    }

    [Fact]
    public void AimingShowsLabelAndPulsingCursorUseCoolsDownAndCalendarShowsItsDay()
    {
        using (Host host = SavedIn(-56, 20, "textContrast=1"))
        {
            string[] states = Each(host.Run("click continueButton", "wait 2", "look ChristmasTree", "wait 0.1", "state",
                "press INTERACT CONTINUE", "wait 0.1", "state", "wait 0.5", "state", "goto Hallway", "look Calendar", "state"), "state");

            Assert.Contains("text hoverTextHighlight: <mark=#000000>Look at tree", states[1]);
            Assert.Matches(@"cursor: hoverCursor scale 1\.(0[1-9]|[1-9])", states[1]);
            // used: its memory shows, and the cooldown hides label and hover cursor for a moment
            Assert.Contains("text memorySection1: Every year the tree goes up too early.", states[2]);
            Assert.DoesNotContain("hoverText", states[2]);
            Assert.Contains("cursor: cursor scale 1.00", states[2]);
            Assert.Contains("Look at tree", states[3]);
            // looking away at the calendar: its day's text, no label, the cursor back to normal
            Assert.Contains("text environmentalText: Thursday 12 July: bins out", states[4]);
            Assert.DoesNotContain("hoverText", states[4]);
            Assert.Contains("cursor: cursor scale 1.00", states[4]);
        }
    }

    [Fact]
    public void DoorsDrawerAndSwitchesOpenCloseAndToggle()
    {
        // in the hallway: the bedroom door is aimed at through the bedroom's reverb zone round it
        using (Host host = SavedIn(-56, 36))
        {
            string output = host.Run("click continueButton", "wait 2",
                "look Door-Bedroom", "press INTERACT CONTINUE", "wait 1", "state", "press INTERACT CONTINUE", "wait 1", "state",
                "look WallSwitch", "press INTERACT CONTINUE", "wait 0.1", "state",
                "goto Hallway", "look Door-Locked", "press INTERACT CONTINUE", "wait 0.1", "state", "audio",
                "look SlidingDoor", "press INTERACT CONTINUE", "wait 1", "state",
                "look Door-MBedroom", "press INTERACT CONTINUE", "wait 1", "audio", "press INTERACT CONTINUE", "wait 3",
                "press INTERACT CONTINUE", "wait 0.1", "audio", "prefs",
                "goto Kitchen", "look FridgeDoor", "press INTERACT CONTINUE", "wait 1.5", "press INTERACT CONTINUE", "wait 0.1", "audio",
                "look MusicBox", "state", "look Drawer", "press INTERACT CONTINUE", "wait 1.5", "look MusicBox", "state");
            string[] states = Each(output, "state"), audio = Each(output, "audio");

            Assert.Contains("text hoverText: Close door", states[1]);
            Assert.Contains("text hoverText: Open door", states[2]);
            Assert.Contains("text hoverText: Switch light off", states[3]);
            Assert.Contains("text memorySection1: Locked. It has been locked for a long time.", states[4]);
            Assert.Contains("Doors/DoorHandle", audio[1]);
            Assert.Contains("text hoverText: Close door", states[5]);
            // the master bedroom door starts the theme the first time only
            Assert.Contains("event:/Music/Music3D/Programme PLAYING", audio[2]);
            Assert.DoesNotContain("Programme", audio[3]);
            Assert.Contains("dylanThemeMBed = 1", Host.After(output, "prefs"));
            Assert.Contains("Fridge Door Open", audio[4]);
            Assert.Contains("Fridge Door Close", audio[4]);
            // the drawer makes the music box in it usable
            Assert.DoesNotContain("Wind music box", states[6]);
            Assert.Contains("text hoverText: Wind music box", states[7]);
        }
    }

    [Fact]
    public void GlassesCloseUpThenPutOnSharpenTheViewAndAreSaved()
    {
        using (Host host = new Host())
        {
            string[] states = Each(host.Run("click newGameButton", "click areYouSureYesButton", "wait 1", "click beginButton", "wait 2",
                "look Door-Bedroom", "state", "look Glasses", "state", "press INTERACT CONTINUE", "wait 1", "state",
                "press INTERACT CONTINUE", "wait 0.5", "state", "wait 5.5", "state", "inspect PlayerCamera", "look Door-Bedroom", "state", "prefs"), "state");

            Assert.DoesNotContain("hoverText", states[1]);
            Assert.Contains("text hoverText: Pick up glasses", states[2]);
            Assert.Contains("walk 2.25", states[2]);
            Assert.Contains("paused True", states[3]);
            Assert.DoesNotContain("hoverText", states[3]);
            // put on: the memory shows section by section, the blur goes, the player walks at full speed and the bedroom door can be used
            Assert.Contains("text memorySection1: Where did I leave them?", states[4]);
            Assert.DoesNotContain("memorySection2", states[4]);
            Assert.DoesNotContain("memoryHighlight", states[4]);
            Assert.Contains("text memorySection2: There. Everything has edges again.", states[5]);
            Assert.Contains("blur enabled False size 0.000 iterations 0", states[5]);
            Assert.Contains("walk 4.50", states[5]);
            Assert.Contains("paused False", states[5]);
            Assert.Contains("text hoverText: Open door", states[6]);
            Assert.Contains("gotGlasses = 1", states[6]);
        }
    }
}
