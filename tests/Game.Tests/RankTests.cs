/*
 * Checks the ranking screen by driving the "Rank" scene through Play with scripted waits, taps and
 * drags, and matching the returned screen text against expected rows and coordinates. One test
 * walks the list from first display through two drags to the Back tap that loads MainMenu. The
 * other checks that the first page cannot scroll above its top.
 */
using Xunit;

namespace Game.Tests
{
    public class RankTests
    {
        [Fact]
        public void RankShowsTheRowsScrollsThemOnADragAndGoesBackToTheMainMenu()
        {
            using (Play play = new Play("Rank"))
            {
                // Half a second lets the rows appear before the first screen snapshot is read.
                string screen = play.Run("wait 0.5");
                Assert.Contains("UIIMAGE_2 [280,575 - 330,610]", screen);
                Assert.Contains("TEXT UITEXT_0 (230,588) \"1\"", screen);
                Assert.Contains("TEXT UITEXT_1 (350,588) \"Korea\"", screen);
                Assert.Contains("TEXT UITEXT_4 (990,588) \"999,999\"", screen);
                Assert.Contains("TEXT UITEXT_3 (610,588) \"Test nick Name_0\"", screen);
                Assert.Contains("TEXT UITEXT_1 (350,536) \"United States\"", screen);

                // A tap on the list does not scroll it; each drag scrolls by its own movement.
                Assert.Contains("TEXT UITEXT_0 (230,588) \"1\"", play.Run("tap 640 400"));
                // A 200-pixel upward drag is expected to bring row "4" into view at y 608, 20
                // above where row "1" sat.
                screen = play.Run("drag 640 500 640 300");
                Assert.Contains("TEXT UITEXT_0 (230,608) \"4\"", screen);
                Assert.Contains("TEXT UITEXT_3 (610,608) \"Test nick Name_3\"", screen);
                // A 20-pixel drag, from 200 to 180, moves the same row by 20, from 608 to 628.
                Assert.Contains("TEXT UITEXT_0 (230,628) \"4\"", play.Run("drag 640 200 640 180"));

                // The tap at (90,670) hits the Back button, and Output must then show MainMenu
                // loading.
                play.Run("tap 90 670");
                Assert.Contains("'MainMenu'", play.Output.ToString());
            }
        }

        [Fact]
        public void TheFirstPageDoesNotScrollPastTheTop()
        {
            using (Play play = new Play("Rank"))
            {
                // A downward drag on the first page leaves row "1" at its starting y of 588.
                string screen = play.Run("wait 0.5", "drag 640 300 640 500");
                Assert.Contains("TEXT UITEXT_0 (230,588) \"1\"", screen);
            }
        }
    }
}
