/*
 * Checks the title screen on first start and again with a save: menu texts, the selected button,
 * menu music with the Pause parameter, default options written to prefs, and whether Continue is
 * enabled. The second Run on the same Host restarts from the title after Host.Saved stores
 * saveExists.
 */
using Xunit;

public class TitleScreenTests
{
    [Fact]
    public void TitleScreenShowsMenuTextsPlaysMenuMusicAndStoresDefaultOptions()
    {
        using (Host host = new Host())
        {
            // With no save seeded, the prefs sample shows the defaults the title stores.
            string output = host.Run("state", "names", "audio", "prefs");

            string state = Host.After(output, "state");
            Assert.Contains("scene: Loading", state);
            Assert.Contains("text newGameButtonText: New Game", state);
            Assert.Contains("selected: newGameButton", state);
            Assert.Contains("continueButton(off)", Host.After(output, "names"));
            Assert.Contains("event:/Music/Music2D/MenuMusic PLAYING", Host.After(output, "audio"));
            Assert.Contains("Pause=10", Host.After(output, "audio"));
            Assert.Contains("textSize = 48", Host.After(output, "prefs"));
            Assert.Contains("sensitivity = 2", Host.After(output, "prefs"));

            // with a save, Continue is the selected button
            host.Saved("saveExists=1");
            output = host.Run("state", "names");
            Assert.Contains("selected: continueButton", Host.After(output, "state"));
            Assert.DoesNotContain("continueButton(off)", Host.After(output, "names"));
        }
    }
}
