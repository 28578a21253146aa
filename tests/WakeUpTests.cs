/*
 * Covers the waking-up chapters: the alarm clock and the voicemail, the bathroom loop through the
 * cloakroom doors, the GoBack zone with its rug and vignette, the running tap, and resuming these
 * from stored chapter values. Numbers printed by inspect commands are collected by Values in the
 * order they appear, so a test can compare one number across repeated inspections. The GoBack test
 * also recomputes the player's distance from the zone's centre to check the vignette value against
 * it.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

public class WakeUpTests
{
    [Fact]
    public void AlarmClockGetUpVoicemailAndReplay()
    {
        using (Host host = new Host())
        {
            // as the chapter after the bathroom loop stores it: in bed, the voicemail still to come
            host.Saved("saveExists=1", "bathroomLoop=2", "gotVoicemail=1", "audioSubtitles=1");
            // After switching off the alarm the player gets up. The voicemail starts, its subtitle
            // trigger is walked into, and the phone then replays the message.
            string output = host.Run("click continueButton", "wait 4", "look AlarmClock", "state", "press INTERACT CONTINUE", "wait 2", "state",
                "wait 3", "audio", "state", "goto VoicemailAudioSubTrigger", "wait 1.5", "state", "prefs", "wait 4", "state",
                "look Phone", "press INTERACT CONTINUE", "wait 1.4", "audio");

            Assert.Contains("text hoverText: Switch off alarm", output);
            Assert.Contains("Morning again. Time to get up.", Host.After(output, "wait 2"));
            Assert.Contains("event:/Dialogue/MariaVoicemail PLAYING", Host.After(output, "wait 3"));
            Assert.Contains("player: (-97.08, 5.50, 28.98)", output);
            Assert.Contains("text subTextBottom: Hi, it is me.", Host.After(output, "wait 1.5"));
            Assert.Contains("gotVoicemail = 2", Host.After(output, "prefs"));
            Assert.Contains("I should call her back.", Host.After(output, "wait 4"));
            Assert.Contains("event:/Dialogue/MariaVoicemailReplay PLAYING", Host.After(output, "audio"));
            Assert.DoesNotContain("Exception", output);
        }
    }

    static float[] Values(string output, string pattern)
    {
        // Reads group 1 of every match, in transcript order. Parsing with the invariant culture
        // keeps the dot as the decimal point whatever the machine's locale is.
        return Regex.Matches(output, pattern).Select(m => float.Parse(m.Groups[1].Value, CultureInfo.InvariantCulture)).ToArray();
    }

    [Fact]
    public void BathroomLoopRoundTheCloakroomDoorsEndsInBed()
    {
        using (Host host = new Host())
        {
            // past "Dylan, are you here?", which opens the bathroom trigger
            host.Saved("saveExists=1", "DylanAreYouHereTrigger=1", "dylanThemeMBed=1", "audioSubtitles=1");
            // These two inspections are run after each wrong door, so one test yields three
            // fisheye strengths and three light colours.
            string[] effects = { "inspect PlayerCamera", "inspect Lightswitch-Cloakroom-LightShadow" };
            // The command list is built by concatenation: a wrong door, six seconds, then the two
            // inspections, repeated for the study and both bedroom doors, and finally the bathroom
            // door with its state and prefs samples.
            string output = host.Run(new[] { "click continueButton", "wait 1", "goto BathroomConfusion", "wait 1.5", "state", "audio",
                "look Door-Study-Slidey", "press INTERACT CONTINUE", "wait 6" }.Concat(effects).Concat(new[] { "look Door-Bedroom1-Slidey", "press INTERACT CONTINUE", "wait 6" })
                .Concat(effects).Concat(new[] { "look Door-Bedroom2-Slidey", "press INTERACT CONTINUE", "wait 6", "state" }).Concat(effects).Concat(new[] {
                "look Door-Bathroom-Slidey", "press INTERACT CONTINUE", "wait 1", "state", "wait 9", "state", "prefs" }).ToArray());

            Assert.Contains("The bathroom. I was going to the bathroom.", Host.After(output, "wait 1.5"));
            Assert.Contains("event:/SFX/Non-Player/ToiletLoop PLAYING", Host.After(output, "audio"));
            Assert.Contains("text subTextBottom: [Water rushing]", Host.After(output, "wait 6"));
            Assert.Contains("player: (-79.99, 5.50, 19.93)", Host.After(output, "wait 6"));
            // each loop strengthens the fisheye and dims the cloakroom's light
            Assert.Equal(new[] { 0.1f, 0.2f, 0.35f }, Values(output, "fisheye enabled True strengthX ([0-9.]+)"));
            // The capture is the first channel of the cloakroom shadow's colour, which must fall
            // from 0.5 to 0.1 over the three loops.
            Assert.Equal(new[] { 0.5f, 0.3f, 0.1f }, Values(output, @"material _Color RGBA\(([0-9.]+)"));
            Assert.Contains("There it is. The right door at last.", Host.After(output, "wait 1"));
            Assert.Contains("player: (-99.00, 5.50, 30.00)", Host.After(output, "wait 9"));
            Assert.Contains("bathroomLoop = 2", Host.After(output, "prefs"));
            Assert.DoesNotContain("Exception", output);
        }
    }

    [Fact]
    public void GoBackZoneOpensTheRugAndTheTapRunsAndStops()
    {
        using (Host host = new Host())
        {
            host.Saved("saveExists=1", "rainTwoDone=1");
            // pulled to the rug, then a step back from the zone's centre (-75, 5.5, 45)
            string output = host.Run("click continueButton", "wait 1", "goto GoBack", "wait 1.5", "audio", "wait 2.5", "inspect Rug", "inspect cloudVignette",
                "axis FORWARD MOVEMENT -1", "wait 0.2", "axis FORWARD MOVEMENT 0", "state", "inspect cloudVignette", "goto AlarmClock", "wait 2", "inspect Rug");
            // The rug sound plays with its distance parameter starting with a digit from 1 to 9.
            Assert.Matches("BlackHoleRug PLAYING .* BHRDistance=[1-9]", Host.After(output, "wait 1.5"));
            // the rug opens in the zone and closes after leaving it
            Assert.Equal(new[] { 0f, 1f }, Values(output, @"> inspect Rug\n.*\nmaterial _DissolveAmount ([0-9.]+)"));
            // the vignette deepens with nearness to the centre, at most 0.8
            float[] vignette = Values(output, @"> inspect cloudVignette\n.*\nmaterial _DissolveAmount ([0-9.]+)");
            // Takes the x and z of the player from the state after stepping back. The height is
            // skipped, so the distance below is measured on the floor plane.
            Match at = Regex.Match(Host.After(output, "axis FORWARD MOVEMENT 0"), @"player: \(([-0-9.]+), [-0-9.]+, ([-0-9.]+)\)");
            // For example, a player at (-75, 5.5, 41) gives a distance of 4, so the vignette must
            // read 1/√4 = 0.5.
            double distance = Math.Sqrt(Math.Pow(double.Parse(at.Groups[1].Value, CultureInfo.InvariantCulture) + 75, 2) + Math.Pow(double.Parse(at.Groups[2].Value, CultureInfo.InvariantCulture) - 45, 2));
            // The first vignette sample is taken at the centre, where the value stays at its
            // limit.
            Assert.Equal(0.8f, vignette[0]);
            // The tolerance of 0.002 covers the two-decimal rounding of the printed position that
            // the distance is computed from.
            Assert.Equal(1 / Math.Sqrt(distance), vignette[1], 0.002);
            Assert.DoesNotContain("Exception", output);
        }
        using (Host host = new Host())
        {
            host.Saved("saveExists=1", "TapRunningTrigger=1", "audioSubtitles=1");
            // In a second Host, the tap is turned on and then off by walking through its two
            // triggers.
            string output = host.Run("click continueButton", "wait 1", "goto TapRunningTrigger", "wait 0.4", "audio", "goto TapRunningOffTrigger", "wait 0.5", "audio", "state", "names", "prefs");
            Assert.Contains("TapRunning PLAYING", Host.After(output, "wait 0.4"));
            Assert.Contains("text subTextBottom: The water has stopped.", Host.After(output, "state"));
            Assert.DoesNotContain("TapRunning", Host.After(output, "audio"));
            Assert.DoesNotContain("TapRunningOffTrigger", Host.After(output, "names"));
            Assert.Contains("TapRunningOffTrigger = 1", Host.After(output, "prefs"));
        }
    }

    [Fact]
    public void SavedChaptersResumeTheLoopTheVoicemailAndThePhone()
    {
        using (Host host = new Host())
        {
            // the bathroom loop chapter resumes the loop; waking moved on starts the voicemail; heard, the phone replays it
            host.Saved("saveExists=1", "bathroomLoop=1", "dylanThemeMBed=2");
            // bathroomLoop=1 resumes the loop, so the first wrong door is back in the scene.
            Assert.Contains("Door-Study-Slidey", Host.After(host.Run("click continueButton", "wait 1.5", "names"), "names"));
            host.Saved("bathroomLoop=3", "gotVoicemail=1");
            Assert.Contains("event:/Dialogue/MariaVoicemail PLAYING", Host.After(host.Run("click continueButton", "wait 1", "audio"), "audio"));
            host.Saved("gotVoicemail=2");
            string output = host.Run("click continueButton", "wait 1", "goto VoicemailAudioSubTrigger", "look Phone", "press INTERACT CONTINUE", "wait 0.5", "audio");
            Assert.Contains("event:/Dialogue/MariaVoicemailReplay PLAYING", Host.After(output, "audio"));
        }
    }
}
