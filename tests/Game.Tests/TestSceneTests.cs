/*
 * Checks that the title image holds the screen for three seconds and that MissionStart loads only
 * after that time.
 */
using Xunit;

namespace Game.Tests
{
    public class TestSceneTests
    {
        [Fact]
        public void TheTitleStaysThreeSecondsThenMissionStartLoads()
        {
            using (Play play = new Play("TestScene"))
            {
                // At 2.9 seconds the full-screen title still shows; 0.2 more crosses three.
                Assert.Contains("UIIMAGE_0 [0,0 - 1280,720]", play.Run("wait 2.9"));
                Assert.DoesNotContain("'MissionStart'", play.Output.ToString());
                play.Run("wait 0.2");
                Assert.Contains("'MissionStart'", play.Output.ToString());
            }
        }
    }
}
