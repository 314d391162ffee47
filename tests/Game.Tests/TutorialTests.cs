/*
 * Walks the tutorial with the Next tap, checking each step's pointer image and text until the
 * final Next loads StageSelect. Two more tests check that Back, and Escape, clear
 * GlobalData.g_bFirst and load StageSelect. In one, the Logo scene sets the flag before
 * Runner.Start opens the tutorial.
 */
using Xunit;

namespace Game.Tests
{
    public class TutorialTests
    {
        /// <summary>
        /// Screen point of the tutorial's Next button, tapped repeatedly to advance steps.
        /// </summary>
        const string Next = "tap 1170 60";

        [Fact]
        public void NextWalksTheStepsWithTheirPointerAndTheLastNextLeavesForStageSelect()
        {
            using (Play play = new Play("Tutorial"))
            {
                string screen = play.Run("wait 1.3");
                Assert.Contains("UIIMAGE_4 [620,280 - 660,320]", screen);
                Assert.Contains("\"Hold your device level\\nto set the tilt control.\"", screen);
                Assert.Contains("\"Tilt your device to fly the aircraft.\\nHold it level to fly straight.\"", screen);

                // Five Nexts reach the button step, and the 1.3-second wait lets its pointer
                // settle at (1160,180).
                screen = play.Run(Next, Next, Next, Next, Next, "wait 1.3");
                Assert.Contains("UIIMAGE_4 [1160,180 - 1200,220]", screen);
                Assert.Contains("\"Use the buttons to fire guns and rockets\\nand to boost.\"", screen);
                Assert.Contains("\"BOOST speeds the aircraft up\\nfor a short time.\"", screen);

                // Eight more Nexts reach the last step, which shows no pointer and does not leave
                // yet.
                screen = play.Run(Next, Next, Next, Next, Next, Next, Next, Next);
                Assert.DoesNotContain("UIIMAGE_4", screen);
                Assert.Contains("\"Tutorial complete.\\nGood luck pilot!\"", screen);
                Assert.Contains("\"You are ready to fly.\\nPress Back to choose a mission.\"", screen);
                Assert.DoesNotContain("'StageSelect'", play.Output.ToString());

                play.Run(Next);
                Assert.Contains("scene 'StageSelect'", play.Output.ToString());
            }
        }

        [Fact]
        public void BackEndsTheFirstRunStartedByTheLogoAndLoadsStageSelect()
        {
            using (Play play = new Play("Logo"))
            {
                // Running the Logo scene for a second sets g_bFirst, marking a first run.
                play.Run("wait 1");
                Assert.True(GlobalData.g_bFirst);
                // Runner.Start swaps to the tutorial mid-play so that g_bFirst carries over.
                Assert.True(play.Runner.Start("Tutorial"));
                Assert.Contains("\"Tutorial\"", play.Run("wait 0.1"));

                // (110,660) is the Back button, which ends the first run.
                play.Run("tap 110 660");
                Assert.False(GlobalData.g_bFirst);
                Assert.Contains("scene 'StageSelect'", play.Output.ToString());
            }
        }

        [Fact]
        public void EscapeLeavesLikeBack()
        {
            using (Play play = new Play("Tutorial"))
            {
                // The tutorial was started directly here, so the test sets g_bFirst itself for
                // Escape to clear.
                GlobalData.g_bFirst = true;
                play.Run("wait 0.1", "key Escape");
                Assert.False(GlobalData.g_bFirst);
                Assert.Contains("'StageSelect'", play.Output.ToString());
            }
        }
    }
}
