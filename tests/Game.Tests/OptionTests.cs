/*
 * Drives the Option scene: the language switch, the on/off toggles, the sliders and Default, and
 * saving through Back or Escape. A later Play on the same data folder reads the saved options
 * again. The Play constructor puts the options back to fixed values, so a value that survives into
 * a second Play came from UserOption.json.
 */
using System.IO;
using UserInfo;
using Xunit;

namespace Game.Tests
{
    public class OptionTests
    {
        [Fact]
        public void TheLanguageButtonsSwitchTheLabelsAtOnceBothWays()
        {
            using (Play play = new Play("Option"))
            {
                // Play sets m_bKor to false, so the first tap switches to Korean and the second
                // switches back to English.
                string screen = play.Run("wait 0.1", "tap 620 600");
                Assert.Contains("(640,680) \"옵션\"", screen);
                Assert.Contains("(620,390) \"끄기\"", screen);
                Assert.True(CUserInfoOption.m_bKor);

                screen = play.Run("tap 620 600");
                Assert.Contains("(640,680) \"Option\"", screen);
                Assert.Contains("(620,390) \"Off\"", screen);
                Assert.False(CUserInfoOption.m_bKor);
            }
        }

        [Fact]
        public void TogglesFlipAndSlidersShowTheirValuesUntilDefaultPutsBackTheSavedGyroRow()
        {
            using (Play play = new Play("Option"))
            {
                // Set after the Play constructor, since that constructor sets m_iGyro to 1.
                CUserInfoOption.m_iGyro = CUserInfoGyro.GYRO_0;
                // The taps at y 530, 460 and 390 flip the BGM, FX and joystick toggles, as the
                // later tests' saved values show. The drags move two sliders.
                string screen = play.Run("wait 0.1", "tap 620 530", "tap 620 460", "tap 620 390",
                    "drag 553 320 900 320", "drag 620 80 500 80");
                Assert.Contains("UIBUTTON_2 ", screen);
                Assert.Contains("UIBUTTON_3 ", screen);
                Assert.Contains("UIBUTTON_14 ", screen);
                Assert.DoesNotContain("UIBUTTON_5 ", screen);
                Assert.Contains("(900,320) \"35\"", screen);
                Assert.Contains("(900,80) \"144\"", screen);
                // The y 200 row shows the portrait dead zone times ten, so Play's 1.5 reads as 15.
                Assert.Contains("(900,200) \"15\"", screen);

                // Default at 1100,80 resets the sliders and sets the landscape dead zone to 2.
                screen = play.Run("tap 1100 80");
                Assert.Contains("(900,320) \"20\"", screen);
                Assert.Contains("(900,260) \"50\"", screen);
                Assert.Contains("(900,80) \"150\"", screen);
                Assert.Equal(2f, CUserInfoOption.m_fGyro_LandScpae_DeadZone);
            }
        }

        [Fact]
        public void BackSavesTheOptionsForTheNextRunAndLoadsTheMainMenu()
        {
            using (Play play = new Play("Option"))
            {
                play.Run("wait 0.1", "tap 620 530", "tap 620 390", "drag 553 200 820 200", "tap 1160 660");
                Assert.Contains("'MainMenu'", play.Output.ToString());
                Assert.False(CUserInfoOption.m_bBGM);

                // Starting at Logo with the same folder reloads the saved options over the
                // constructor's defaults.
                using (Play again = new Play("Logo", play.Data))
                {
                    again.Run("wait 0.1");
                    Assert.False(CUserInfoOption.m_bBGM);
                    Assert.True(CUserInfoOption.m_bFX);
                    Assert.True(CUserInfoOption.m_bJoyMode);
                    // Dragging the y 200 slider to 820 showed 35, which is saved as 3.5.
                    Assert.Equal(3.5f, CUserInfoOption.m_fGyro_Portrait_DeadZone);
                }
            }
        }

        [Fact]
        public void AStartAtOptionShowsTheSavedValuesAndEscapeSavesTheEditsShown()
        {
            using (Play play = new Play("Option"))
            {
                play.Run("wait 0.1", "drag 553 200 820 200", "key Escape");
                using (Play again = new Play("Option", play.Data))
                {
                    // Started directly at Option, the scene reads the saved 3.5 and shows 35. The
                    // drag to 420 then shows 5, which is saved as 0.5.
                    Assert.Contains("(900,200) \"35\"", again.Run("wait 0.1"));
                    Assert.Contains("(900,200) \"5\"", again.Run("drag 820 200 420 200"));
                    again.Run("key Escape");
                    Assert.Contains("\"m_fGyro_Portrait_DeadZone\":0.5", File.ReadAllText(Path.Combine(play.Data, "UserOption.json")));
                }
            }
        }

        [Fact]
        public void EscapeSavesAsBackDoes()
        {
            using (Play play = new Play("Option"))
            {
                play.Run("wait 0.1", "tap 620 460", "key Escape");
                Assert.Contains("'MainMenu'", play.Output.ToString());
                Assert.Contains("\"m_bFX\":false", File.ReadAllText(Path.Combine(play.Data, "UserOption.json")));
            }
        }
    }
}
