/*
 * Drives the game through Host and checks that reverb snapshots, the bicycle's occlusion and
 * several scene objects change as the player moves and time passes. A command's output is cut from
 * the full transcript either by splitting on its echo or with Host.After, which takes the last run
 * of that command.
 */
using System.Text.RegularExpressions;
using Xunit;

public class EffectsTests
{
    /// <summary>
    /// Captures the number after Intensity= on the PLAYING line of the BikeOcclusion event for the
    /// given side. With no such line the group's value is empty, so two absent events compare as
    /// equal.
    /// </summary>
    static string Intensity(string audio, string side)
    {
        return Regex.Match(audio, "BikeOcclusion" + side + " PLAYING .*Intensity=([0-9.]+)").Groups[1].Value;
    }

    [Fact]
    public void ReverbZonesSetTheirRoomAndOccludedEmittersFollowThePlayer()
    {
        using (Host host = new Host())
        {
            // Continue then resumes from this saved position.
            host.Saved("saveExists=1", "playerPosX=-45", "playerPosY=5.5", "playerPosZ=36");
            // Splitting on the audio echo leaves the text before the first audio command at index
            // 0. Indices 1 to 3 hold the three audio reports, and each runs on through the
            // commands typed after it.
            string[] audio = host.Run("click continueButton", "wait 1", "goto StudyReverbZone", "goto PorchReverbZone", "goto PorchTrigger", "audio",
                "goto PorchWallLeft", "audio", "goto BicycleOcclusionStop", "goto PorchReverbZone", "audio").Split("> audio\n");

            // the porch's reverb replaced the study's; the porch trigger started the bicycle behind the porch wall
            Assert.Contains("playing snapshot:/ReverbZones/Porch", audio[1]);
            Assert.DoesNotContain("ReverbZones/Study", audio[1]);
            Assert.Contains("event:/SFX/Non-Player/Bicycle PLAYING", audio[1]);
            Assert.NotEqual(Intensity(audio[1], "Left"), Intensity(audio[1], "Right"));
            // Moving from the porch trigger to the left of the porch wall must change the left
            // occlusion intensity.
            Assert.NotEqual(Intensity(audio[1], "Left"), Intensity(audio[2], "Left"));
            Assert.Matches("OcclusionPathDistance=1[0-9]", audio[2]);

            // past the stop trigger, moving no longer changes the occlusion
            Assert.Equal(Intensity(audio[2], "Left"), Intensity(audio[3], "Left"));
        }
    }

    [Fact]
    public void SceneEffectsChangeTheirObjectsAsTheFramesRun()
    {
        using (Host host = new Host())
        {
            host.Saved("saveExists=1");
            string output = host.Run("click continueButton", "wait 1", "inspect FlickeringLamp", "inspect SpinningRecord", "inspect Bauble",
                "key Space", "wait 2", "state", "goto PorchTrigger", "inspect MirrorCamera", "goto DoorBlocker", "inspect DoorBlocker",
                "inspect TranslatedSign", "inspect MirrorCamera", "wait 40", "state");
            // A second run in the same Host reuses its prefs folder, so this Continue starts from
            // the same save. The effects are inspected after 3 seconds instead of 1, which gives
            // different states to compare.
            string later = host.Run("click continueButton", "wait 3", "inspect FlickeringLamp", "inspect SpinningRecord", "inspect Bauble");
            // Saved appends to the prefs file, so the earlier saveExists entry stays alongside the
            // new hallway step.
            host.Saved("climaxHallway=2");
            string lounge = host.Run("click continueButton", "wait 1", "goto LoungeBegin", "wait 5", "look RecordPlayer", "press INTERACT CONTINUE",
                "wait 12", "look RemembranceCard", "press INTERACT CONTINUE", "wait 2", "press INTERACT CONTINUE", "wait 13",
                "look ArgumentPhoto", "press INTERACT CONTINUE", "wait 2", "press INTERACT CONTINUE", "wait 20", "inspect RainWindow");

            foreach (string effect in new[] { "FlickeringLamp", "SpinningRecord", "Bauble" })
                Assert.NotEqual(Host.After(output, "inspect " + effect), Host.After(later, "inspect " + effect));
            // Index 1 is the text after the first state echo, read while the note is still
            // jumbled; Host.After further down reads the last state instead.
            string jumbled = output.Split("> state\n")[1];
            Assert.Contains("text JumbledNote:", jumbled);
            Assert.DoesNotContain("The words will not stay where I left them", jumbled);
            // once unjumbled the note reads as written, though "the" stands inside "them" and "there", and "on" turned about is the "no" of "not"
            Assert.Contains("text JumbledNote: The words will not stay where I left them, there on the page", Host.After(output, "state"));
            Assert.Contains("collider BoxCollider enabled False", Host.After(output, "inspect DoorBlocker"));
            Assert.Contains("active False", Host.After(output, "inspect TranslatedSign"));
            // the mirror's camera turns as the player moves along its wall
            string[] mirror = output.Split("> inspect MirrorCamera\n");
            // Each piece holds one MirrorCamera inspection, the first taken at the porch trigger
            // and the second at the door blocker; the first rotation line of each is compared.
            Assert.NotEqual(Regex.Match(mirror[1], "rotation .*").Value, Regex.Match(mirror[2], "rotation .*").Value);
            // after the argument's end, drops darken the lounge window's rain texture
            Assert.Matches("material _CutTex mean 0\\.", Host.After(lounge, "inspect RainWindow"));
        }
    }
}
