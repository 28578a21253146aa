/*
 * Plays from a new game or a resumed save through close-up objects and memory triggers. It checks
 * hints, rotation, subtitles, memory text, colour and the prefs that keep each memory spent on the
 * next start. Runs that repeat a command are read with Nth, which cuts out one chosen run's
 * output.
 */
using System.Linq;
using Xunit;

public class MemoryTests
{
    static string[] NewGame(params string[] commands)
    {
        return new[] { "click newGameButton", "click areYouSureYesButton", "wait 1", "click beginButton", "wait 2" }.Concat(commands).ToArray();
    }

    /// <summary>What the n-th (from 1) of several runs of one command printed.</summary>
    static string Nth(string output, string command, int n)
    {
        // Splitting on the echo puts the text before the first run at index 0, so index n is the
        // n-th run. An n beyond the number of runs throws.
        string part = output.Split("> " + command + "\n")[n];
        int next = part.IndexOf("\n> ");
        // Cuts at the next echo, keeping the newline that ends the last output line; with no later
        // command the piece is returned whole. For example, "> state\nA\n> wait 1\n" with n = 1
        // gives "A\n".
        return next < 0 ? part : part.Substring(0, next + 1);
    }

    [Fact]
    public void MemoryObjectClosesUpTurnsShowsItsSubtitleAndOnPutDownShowsItsMemoryAndKeepsItsColour()
    {
        using (Host host = new Host())
        {
            string output = host.Run(NewGame("goto PhotoAlbum", "look PhotoFrame", "press INTERACT CONTINUE", "wait 2.5", "state",
                "axis LOOK HORIZONTAL 1", "wait 0.5", "axis LOOK HORIZONTAL 0", "press SHOW HIDE SUBTITLES", "state",
                "press SHOW HIDE SUBTITLES", "state", "press INTERACT CONTINUE", "wait 0.5", "state", "wait 1", "audio", "prefs"));

            // The hints must be reported as seen in this order, and the list ends with a
            // separator.
            Assert.Contains("seen: backHint, subtitleHint, rotateHint, controlsHint, ", Nth(output, "state", 1));
            Assert.Contains("close-up PhotoFrame roll 0", Nth(output, "state", 1));
            Assert.Contains("text objectSubtitleText: The two of us at the lake", Nth(output, "state", 2));
            // Half a second of full horizontal look has turned the frame from roll 0 to roll 330.
            Assert.Contains("close-up PhotoFrame roll 330", Nth(output, "state", 2));
            // The second subtitle toggle hides the subtitle again.
            Assert.DoesNotContain("objectSubtitleText", Nth(output, "state", 3));
            Assert.Contains("event:/Dialogue/Voiceover/043_00 PLAYING", Host.After(output, "audio"));
            string putDown = Nth(output, "state", 4);
            Assert.Contains("text memorySection1: We took this photo on the first warm day.", putDown);
            foreach (string seen in new[] { "particles MemoryRain", "colour PhotoFrame", "colour PhotoAlbum", "light StudyLamp" }) Assert.Contains(seen, putDown);
            string prefs = Host.After(output, "prefs");
            Assert.Contains("PhotoFrameFTG = 1", prefs);
            Assert.Contains("menuPhoto00 = 1", prefs);
            Assert.Contains("playerPosX = -37", prefs);

            // started again, Continue finds the frame and its group in colour
            output = host.Run("click continueButton", "wait 2", "state");
            // The second run reuses the prefs folder, so Continue loads the flags saved by the
            // first.
            Assert.Contains("colour PhotoFrame, colour PhotoAlbum", Host.After(output, "state"));
        }
    }

    [Fact]
    public void MemoryTriggersShowTheirLinesAndMemoryStartSoundsAndStaySpent()
    {
        using (Host host = new Host())
        {
            // Stored before the new game so the trigger lines also show as subtitles.
            host.Saved("audioSubtitles=1");
            string output = host.Run(NewGame("goto WhereAmITrigger", "wait 1", "state", "goto VoicemailAudioSubTrigger", "goto ClockChimeTrigger",
                "audio", "goto PhotoAlbum", "state", "prefs", "wait 10", "state", "inspect cloudVignette"));

            Assert.Contains("text memorySection1: This room feels familiar.", Nth(output, "state", 1));
            Assert.Contains("text subTextBottom: Which room is this?", Nth(output, "state", 1));
            Assert.Contains("event:/SFX/ClockChime PLAYING", Host.After(output, "audio"));
            // the voicemail line waits for the phone to ring
            Assert.Contains("text subTextBottom: You have one new message.", Nth(output, "state", 2));
            Assert.Contains("WhereAmITrigger = 1", Host.After(output, "prefs"));
            // once the memory has ended its text fades out and the cloud vignette clears
            Assert.DoesNotContain("This room feels familiar.", Nth(output, "state", 3));
            Assert.Contains("_DissolveAmount 0.000", Host.After(output, "inspect cloudVignette"));

            // Marks a save so the next run can use Continue, which must then leave the spent
            // trigger out of the scene.
            host.Saved("saveExists=1");
            output = host.Run("click continueButton", "wait 2", "names");
            Assert.DoesNotContain("WhereAmITrigger", Host.After(output, "names"));
        }
    }

    [Fact]
    public void MemoryTriggersReachedDuringAMemoryShowTheirMemoriesInTurn()
    {
        using (Host host = new Host())
        {
            // The three triggers are reached one after another while the first memory is still
            // showing.
            string output = host.Run(NewGame("goto WhereAmITrigger", "goto DylanAreYouHereTrigger", "goto WhatWasIDoingTrigger",
                "wait 7", "state", "wait 6", "state"));

            // Seven seconds in, the second memory has replaced the first; six seconds more bring
            // the third.
            Assert.Contains("text memorySection1: Dylan? Are you here?", Nth(output, "state", 1));
            Assert.Contains("text memorySection1: What was I doing in here?", Nth(output, "state", 2));
        }
    }

    [Fact]
    public void SavingThePositionShowsTheAutosaveIconForAMoment()
    {
        using (Host host = new Host())
        {
            string output = host.Run(NewGame("goto StudyDylanThemeTrigger", "goto PhotoAlbum", "state", "prefs", "audio", "wait 3", "state"));

            Assert.Contains("autosaveIcon", Nth(output, "state", 1));
            Assert.Contains("saveExists = 1", Host.After(output, "prefs"));
            Assert.Contains("playerPosZ = 13", Host.After(output, "prefs"));
            Assert.Contains("event:/Music/Music3D/Programme", Host.After(output, "audio"));
            // Three seconds later the autosave icon has gone again.
            Assert.DoesNotContain("autosaveIcon", Nth(output, "state", 2));
        }
    }
}
