/*
 * Starts games either fresh, through the new-game menu clicks, or from saved prefs. It then walks
 * the player into seated interludes, the computer and the clocks, and checks the texts, pause
 * state, position and prefs each one leaves. Story time is read back from the prefs dump and from
 * the computer's clock text, both after a fresh game and after Continue from a saved dinner state.
 */
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

public class InterludeTests
{
    static readonly string[] NewGame = { "click newGameButton", "click areYouSureYesButton", "wait 1", "click beginButton", "wait 2" };

    /// <summary>
    /// Appends the given commands after the new-game clicks, so each run starts from Begin with two
    /// seconds of play.
    /// </summary>
    static string[] Then(params string[] commands) { return NewGame.Concat(commands).ToArray(); }

    [Fact]
    public void SeatedInterludesPassTheTimeAndStandUpWithTheirMemories()
    {
        using (Host host = new Host())
        {
            // the chessboard comes after the telescope, the dinner plate after the flashback: the dinner's chapter has both
            host.Saved("saveExists=1");
            // One run chains the chessboard, kitchen window, cushion and dinner plate interludes.
            // Each state command follows an interaction, so the split below can pick the reports
            // apart in order.
            string output = host.Run("click continueButton", "wait 1", "key M", "click TestDiningRoomDinner", "wait 3",
                "goto ChessboardSeat", "look Chessboard", "press INTERACT CONTINUE", "wait 2", "state", "inspect Blink", "wait 12", "prefs",
                "press INTERACT CONTINUE", "wait 1", "state",
                "goto KitchenWindowView", "look KitchenWindow", "press INTERACT CONTINUE", "wait 6", "press INTERACT CONTINUE", "wait 10",
                "goto CushionView", "look Cushion", "press INTERACT CONTINUE", "wait 3", "look Letter1", "press INTERACT CONTINUE", "wait 1",
                "press INTERACT CONTINUE", "wait 1", "look CushionStandUp1", "press INTERACT CONTINUE", "wait 3", "state",
                "goto DinnerWalk1", "look DinnerPlate", "press INTERACT CONTINUE", "wait 14", "state", "prefs");

            // Index 0 is everything before the first state echo. Index 1 is the chessboard seat,
            // and indices 2 to 4 follow the standing-up, the cushion and the dinner plate.
            string[] states = output.Split("> state\n");
            string sitting = states[1];
            Assert.Contains("text memorySection1: The pieces are where we left them.", sitting);
            Assert.Contains("paused True", sitting);
            // the blink on sitting down has opened again
            Assert.Contains("_DissolveAmount 0.000", Host.After(output, "inspect Blink"));
            // the chessboard's time-lapse runs on to its end time, through midnight from after the flashback
            Assert.Contains("timeHour = 17\ntimeMinute = 40", output);
            Assert.Contains("text memorySection1: One more game, I said.", states[2]);
            Assert.Contains("text memorySection1: I folded the letters away again.", states[3]);
            string dinner = states[4];
            Assert.Contains("text memorySection1: We ate in silence.", dinner);
            Assert.Contains("player: (10.00, 5.50, 40.00)", dinner);
            Assert.Contains("paused False canPause True", dinner);
            // Host.After takes the last prefs dump, so the flags and time checked below are those
            // left after the dinner plate.
            string prefs = Host.After(output, "prefs");
            Assert.Contains("CushionFTG = 1", prefs);
            Assert.Contains("KitchenWindowFTG = 1", prefs);
            Assert.Contains("dinnerInterlude = 1", prefs);
            Assert.Contains("timeDay = 15\ntimeHour = 22\ntimeMinute = 48", prefs);
        }
    }

    [Fact]
    public void ComputerShowsTheFourEmailsAndLogsOutOnce()
    {
        using (Host host = new Host())
        {
            // The names command runs straight after Begin, listing the scene before any story step
            // has made the chessboard or dinner plate appear.
            string output = host.Run(Then("names",
                "goto ChairLookAt", "look Computer", "press INTERACT CONTINUE", "wait 1.5",
                "click emailButton1", "click emailButton2", "click emailButton3", "click emailButton4", "state",
                "axis LOOK HORIZONTAL 1", "axis LOOK VERTICAL 1", "wait 1.2", "axis LOOK HORIZONTAL 0", "axis LOOK VERTICAL 0",
                "press INTERACT CONTINUE", "wait 0.5", "state",
                "look SecondBedroomClock", "press INTERACT CONTINUE", "state", "audio", "prefs"));

            // a new game shows neither the chessboard nor the dinner plate before their story steps
            Assert.DoesNotContain("Chessboard", Host.After(output, "names"));
            Assert.DoesNotContain("DinnerPlate", Host.After(output, "names"));
            // The first state follows the four email clicks, so it holds the email view as the
            // last click left it, alongside the inbox list.
            string email = output.Split("> state\n")[1];
            Assert.Contains("ComputerEmails", email);
            Assert.Contains("text fromText: From: Sunita", email);
            Assert.Contains("text subjectText: Subject: The garden", email);
            Assert.Contains("text sentText: Sent: 12/07/2001 07:55", email);
            Assert.Contains("text toText: To: Sunita", email);
            Assert.Contains("text emailText: The roses are out. Come and see them.", email);
            Assert.Contains("text inboxFrom2: Dr Shah", email);
            Assert.Contains("text memorySection1: So many messages I never answered.", output);
            Assert.Contains("ComputerFTG = 1", Host.After(output, "prefs"));

            // pressing interact again elsewhere leaves the game as it is
            string after = Host.After(output, "state");
            // The last state follows the clock interaction after the computer was left, so the
            // email view must be gone.
            Assert.DoesNotContain("ComputerEmails", after);
            Assert.DoesNotContain("pitch 30.0", after);
            // The last audio report must contain exactly one LogOff: pressing interact again does
            // not repeat the logout.
            Assert.Single(Regex.Matches(Host.After(output, "audio"), "LogOff"));
        }
    }

    [Fact]
    public void ClocksFollowTheStoryTimeAndContinueRestoresIt()
    {
        using (Host host = new Host())
        {
            string output = host.Run(Then(
                "goto ChairLookAt", "look Chair", "press INTERACT CONTINUE", "wait 18", "press INTERACT CONTINUE", "wait 1",
                "look Computer", "press INTERACT CONTINUE", "wait 1", "state"));
            Assert.Contains("text computerTime: 6:24 12/07/2001", Host.After(output, "state"));
            Assert.DoesNotContain("Exception", output);
        }
        // A fresh Host gets a new, empty prefs folder, so nothing from the first game carries
        // over.
        using (Host host = new Host())
        {
            // the dinner's saved state, in German, where the calendar's day shows as text
            host.Saved("saveExists=1", "language=2", "dinnerInterlude=1", "timeHour=22", "timeMinute=48", "timeDay=15", "timeMonth=7", "timeYear=2001");
            string output = host.Run("click continueButton", "wait 2", "look KitchenCalendar", "state", "goto ChairLookAt", "look Computer", "press INTERACT CONTINUE", "wait 1", "state");

            Assert.Contains("player: (10.00, 5.50, 40.00)", output);
            Assert.Contains("text environmentalText: Sonntag 15. Juli", output);
            // The saved hour 22 and minute 48 are expected as 10:48, a twelve-hour reading of the
            // restored time.
            Assert.Contains("text computerTime: 10:48 15/07/2001", Host.After(output, "state"));
        }
    }
}
