/*
 * Runs the Logo scene twice: once from a fresh data folder and once from a folder an earlier run
 * left behind. It checks the save files written, the sign-in error and when the scene moves on to
 * MainMenu.
 */
using System.IO;
using Xunit;

namespace Game.Tests
{
    public class LogoTests
    {
        [Fact]
        public void FirstRunWritesTheSaveAndShowsTheSignInErrorAfterTwelveSeconds()
        {
            using (Play play = new Play("Logo"))
            {
                string screen = play.Run("wait 3.5");
                Assert.Contains("UIIMAGE_1", screen);
                Assert.Contains("\"Signing in", screen);
                Assert.True(File.Exists(Path.Combine(play.Data, "UserInfo.json")));
                Assert.True(File.Exists(Path.Combine(play.Data, "UserOption.json")));
                Assert.DoesNotContain("UIBUTTON_0", screen);

                // At 12.5 seconds in total the sign-in failure shows, and the tap at 640,250 then
                // leads to MainMenu.
                screen = play.Run("wait 9");
                Assert.Contains("Google Play sign-in failed.", screen);
                Assert.StartsWith("scene MainMenu", play.Run("tap 640 250"));
            }
        }

        [Fact]
        public void ALaterRunLoadsTheSaveAndGoesOnWhenTheSecondLogoHasFadedIn()
        {
            using (Play first = new Play("Logo"))
            {
                first.Run("wait 1");
                string save = Path.Combine(first.Data, "UserInfo.json");
                // Changes the cash point in the written save so the second run can prove that it
                // reads the file.
                File.WriteAllText(save, File.ReadAllText(save).Replace("\"m_iCashPoint\":0", "\"m_iCashPoint\":77"));
                // This Play shares the first run's folder, so it does not delete it. Its
                // constructor clears the in-memory save, so the 77 can only come from the file.
                using (Play again = new Play("Logo", first.Data))
                {
                    Assert.StartsWith("scene Logo", again.Run("wait 2"));
                    Assert.Equal(77, Singleton<UserInfo.UserInfoItem>.Instance.GetUserInfo().GetCashPoint());
                    Assert.StartsWith("scene MainMenu", again.Run("wait 2"));
                }
            }
        }
    }
}
