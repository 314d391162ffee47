/*
 * Checks that the Loading scene turns its icon while it waits, then loads the in-game scene.
 */
using Xunit;

namespace Game.Tests
{
    public class LoadingSceneTests
    {
        [Fact]
        public void TheIconSpinsUntilInGameLoads()
        {
            using (Play play = new Play("Loading"))
            {
                Assert.Contains("UIIMAGE_1 [596,316 - 684,404] rot=330", play.Run("wait 0.1"));
                // After 0.3 more seconds the angle has dropped by 90 degrees, from 330 to 240.
                Assert.Contains("rot=240", play.Run("wait 0.3"));
                play.Run("wait 0.2");
                Assert.Contains("scene 'inGame'", play.Output.ToString());
            }
        }
    }
}
