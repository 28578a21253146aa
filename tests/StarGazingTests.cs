/*
 * Covers the three star scenes: the star map, the telescope and the teacup. Each one is started by
 * looking at an object and interacting with it. The look axis is then held until every shape in
 * the sky is found, and the player wakes back in the house. The transcript is split at each echoed
 * state or prefs command, so each numbered piece holds what happened between two samples. The
 * Chapter helper starts a fresh Host for each stored chapter value, so the saved states do not
 * leak into one another.
 */
using System.Linq;
using Xunit;

public class StarGazingTests
{
    [Fact]
    public void StarMapZoomsIntoTheSkyAndWakesInTheHouseOnceEveryStarIsFound()
    {
        using (Host host = new Host())
        {
            host.Saved("saveExists=1");
            // The player walks to the map, hovers over it, interacts, waits through the intro,
            // then holds the look axis to sweep the sky until every star is found.
            string output = host.Run("click continueButton", "wait 2", "goto StarMapMoveTo", "look StarMap", "state",
                "press INTERACT CONTINUE", "wait 12", "state", "wait 8", "axis LOOK HORIZONTAL 1", "wait 36", "state", "wait 24", "state", "prefs");

            Assert.DoesNotContain("Exception", output);
            // Piece 0 is everything before the first state command. Piece n runs from the n-th
            // state to the next one, so it also holds the output of any commands between the two.
            string[] states = output.Split("> state\n");
            Assert.Contains("text hoverText: Star map", states[1]);
            Assert.Contains("text textPre1: Here is the map of the night sky.", states[2]);
            Assert.Contains("text textPost1: Every star on the map is found.", states[3]);
            // The fourth piece also takes in the final prefs output, but the position and the
            // missing star canvas come from the wake-up state.
            Assert.Contains("player: (-74.00, 5.50, 33.00)", states[4]);
            Assert.DoesNotContain("StarCanvas", states[4]);
            Assert.Contains("starmap = 2", Host.After(output, "prefs"));
            Assert.Contains("StarmapFTG = 1", Host.After(output, "prefs"));
        }
    }

    [Fact]
    public void TelescopeRolledLevelShowsTwoSkiesAndWakesInTheHouse()
    {
        using (Host host = new Host())
        {
            host.Saved("saveExists=1");
            string output = host.Run("click continueButton", "wait 2", "goto TelescopeMoveTo", "look Telescope", "state",
                "press INTERACT CONTINUE", "wait 2", "axis LOOK HORIZONTAL 1", "wait 1", "axis LOOK HORIZONTAL 0", "wait 8", "prefs",
                "wait 16", "axis LOOK HORIZONTAL 1", "wait 55", "state", "wait 15", "state", "prefs");

            Assert.DoesNotContain("Exception", output);
            // Three state samples: hover, the end of the second sky, and back in the study.
            string[] states = output.Split("> state\n");
            Assert.Contains("text hoverText: Telescope", states[1]);
            // Piece 1 of the prefs split is the output between the first and second prefs
            // commands, that is, the telescope value while the first sky is still running.
            Assert.Contains("telescope = 1", output.Split("> prefs\n")[1]);
            Assert.Contains("text textPost1: All four shapes are found.", states[2]);
            Assert.Contains("text memorySection1: The study is quiet again.", states[3]);
            Assert.Contains("player: (-74.00, 5.50, 33.00)", states[3]);
            Assert.Contains("telescope = 2", Host.After(output, "prefs"));
            Assert.Contains("TelescopeFTG = 1", Host.After(output, "prefs"));
        }
    }

    [Fact]
    public void TeacupTurnedStartsTheThirdSkyWhoseEndStartsTheHallway()
    {
        using (Host host = new Host())
        {
            host.Saved("saveExists=1", "dinnerInterlude=1", "playerPosX=10", "playerPosY=5.5", "playerPosZ=40");
            // Turning the teacup means holding the look axis at -1 for a second, and the first
            // prefs sample is taken mid-scene.
            string output = host.Run("click continueButton", "wait 2", "look Teacup", "state", "press INTERACT CONTINUE", "wait 1",
                "axis LOOK HORIZONTAL -1", "wait 1", "axis LOOK HORIZONTAL 0", "wait 9", "prefs",
                "axis LOOK HORIZONTAL 1", "wait 33", "state", "wait 20", "prefs");

            Assert.Contains("text hoverText: Teacup", output.Split("> state\n")[1]);
            Assert.DoesNotContain("Exception", output);
            Assert.Contains("teacup = 1", output.Split("> prefs\n")[1]);
            Assert.Contains("text textPost1: The cup is empty now.", Host.After(output, "state"));
            Assert.Contains("teacup = 2", Host.After(output, "prefs"));
            Assert.Contains("climaxHallway = 1", Host.After(output, "prefs"));
        }
    }

    [Fact]
    public void SavedStarGazingChaptersContinueWhereTheyWere()
    {
        // as the debug menu's chapter buttons store them: 1 in the star scene, 2 just back, 3 back and moved on
        Assert.Contains("text textPre1: Here is the map of the night sky.", Chapter("starmap=1", "wait 8", "state"));
        string back = Chapter("starmap=2", "wait 2", "state", "prefs");
        Assert.Contains("player: (-74.00, 5.50, 33.00)", back);
        Assert.Contains("StarmapFTG = 1", back);
        Assert.DoesNotContain("hoverText", Chapter("starmap=3", "wait 2", "goto StarMapMoveTo", "look StarMap", "state"));

        Assert.Contains("text textPre1: The lens shows a darker sky.", Chapter("telescope=1", "wait 8", "state"));
        back = Chapter("telescope=2", "wait 6", "state", "prefs");
        Assert.Contains("text memorySection1: The study is quiet again.", back);
        Assert.Contains("TelescopeFTG = 1", back);
        // At telescope=3 the object no longer hovers and the study memory does not replay, while
        // the stored day counter reads 15.
        string later = Chapter("telescope=3", "wait 6", "goto TelescopeMoveTo", "look Telescope", "state", "prefs");
        Assert.DoesNotContain("hoverText", later);
        Assert.DoesNotContain("memorySection1", later);
        Assert.Contains("timeDay = 15", later);

        Assert.Contains("text textPre1: The tea swirls into a sky.", Chapter("teacup=1", "wait 8", "state"));
    }

    static string Chapter(string saved, params string[] commands)
    {
        using (Host host = new Host())
        {
            host.Saved("saveExists=1", saved);
            // Every chapter starts by continuing from the title, so that click is placed ahead of
            // the given commands.
            string output = host.Run(new[] { "click continueButton" }.Concat(commands).ToArray());
            Assert.DoesNotContain("Exception", output);
            return output;
        }
    }
}
