/*
 * Tests the pause menu of a started mission through screen taps. 1220 660 opens the menu, and 940
 * 200, 640 200 and 340 200 continue, exit and reset. Items along y 560 are picked, 1000 400 asks
 * to buy, 520 250 confirms and 640 250 closes the message. A frozen game shows up as the same
 * MYCHAR line in two dumps taken a wait apart. Purchases are checked in the save singleton and in
 * the JSON files written under the Play's data folder. CUserInfoOption.m_bJoyMode is static, so
 * each start sets it again rather than inheriting the previous test's mode.
 */
using System.IO;
using System.Text.RegularExpressions;
using UserInfo;
using Xunit;

namespace Game.Tests
{
    public class InGamePauseTests
    {
        static CUserInfoBase Save()
        {
            return Singleton<UserInfoItem>.Instance.GetUserInfo();
        }

        /// <summary>The aircraft's line of a dump.</summary>
        static string Aircraft(string screen)
        {
            // Comparing the whole line compares position and heading at once, so equal lines
            // across a wait mean the aircraft did not move.
            return Regex.Match(screen, @"MYCHAR .*").Value;
        }

        /// <summary>A mission on the save's stage, started by a tap and flown for 6 seconds.</summary>
        static Play Started(bool joyMode = false)
        {
            Play play = new Play("InGame");
            // The mode is set before the start tap so that the mission starts in tilt or stick
            // mode as asked.
            CUserInfoOption.m_bJoyMode = joyMode;
            play.Run("tilt 0 0 -1", "wait 1.5", "tap 640 360", "wait 6");
            return play;
        }

        [Fact]
        public void ThePauseButtonStopsTheGameContinueResumesItAndExitLoadsTheMainMenu()
        {
            using (Play play = Started())
            {
                string screen = play.Run("tap 1220 660");
                Assert.Contains("\"Pause\"", screen);
                Assert.Contains("\"Select an item to buy.\\nEach item is used once.\"", screen);
                // Two seconds in the pause menu leave the aircraft where it was.
                Assert.Equal(Aircraft(screen), Aircraft(play.Run("wait 2")));

                screen = play.Run("tap 940 200");
                Assert.DoesNotContain("\"Pause\"", screen);
                Assert.NotEqual(Aircraft(screen), Aircraft(play.Run("wait 1")));

                // Exit from the pause menu loads the main menu scene.
                play.Run("tap 1220 660", "tap 640 200");
                Assert.Contains("'MainMenu'", play.Output.ToString());
            }
        }

        [Fact]
        public void EscapeDuringPlayPausesAndResetTiltRecalibratesForFourSeconds()
        {
            using (Play play = Started())
            {
                // The Escape key opens the same pause menu as the button.
                string screen = play.Run("key Escape");
                Assert.Contains("\"Reset Tilt\"", screen);
                screen = play.Run("tap 340 200", "wait 2");
                Assert.DoesNotContain("\"Pause\"", screen);
                Assert.Contains("\"Hold your device steady  ", screen);
                // During recalibration the aircraft holds still for at least 3.5 seconds. One
                // second later the message is gone and it flies again.
                Assert.Equal(Aircraft(screen), Aircraft(play.Run("wait 1.5")));

                screen = play.Run("wait 1");
                Assert.DoesNotContain("Hold your device steady", screen);
                Assert.NotEqual(Aircraft(screen), Aircraft(play.Run("wait 1")));
            }
        }

        [Fact]
        public void InStickModeTheResetIsHiddenUntilAGamepadIsConfirmedThenResetStickRecalibrates()
        {
            using (Play play = Started(true))
            {
                // In stick mode the reset button is missing until a gamepad is confirmed. The
                // confirmation comes from Fire1 and the tap on the Gamepad Found dialog's button.
                Assert.DoesNotContain("UIBUTTON_1 [230,160", play.Run("tap 1220 660"));
                play.Run("tap 940 200", "key Fire1", "tap 520 250");

                string screen = play.Run("tap 1220 660");
                Assert.Contains("\"Reset Stick\"", screen);
                Assert.Contains("\"Hold your device steady  ", play.Run("tap 340 200", "wait 1"));
            }
        }

        [Fact]
        public void ARocketPackBoughtWithMissionMoneyIsChargedSavedAndReachesTheAircraft()
        {
            using (Play play = Started())
            {
                // 600 mission money against a 500 price leaves 100, which the HUD shows and
                // UserInfo.json stores.
                Save().SetMissionMoney(600);
                string screen = play.Run("tap 1220 660", "tap 340 560");
                Assert.Contains("\"Adds 5 rockets.\"", screen);
                Assert.Contains("UIIMAGE_14 [275,495 - 405,625]", screen);
                Assert.Contains("Buy Rocket Pack?\\nMission Money: 600  Price: 500", play.Run("tap 1000 400"));

                Assert.Contains("\"Purchase complete.\"", play.Run("tap 520 250"));
                Assert.Contains("TEXT UITEXT_6 (1080,610) \"100\"", play.Run("tap 640 250"));
                Assert.Contains("\"m_lMissionMoney\":100,", File.ReadAllText(Path.Combine(play.Data, "UserInfo.json")));

                // After Continue, the rocket count reads 15, the 10 from the start plus the pack's
                // 5.
                Assert.Contains("TEXT UITEXT_1 (1050,90) \"15\"", play.Run("tap 940 200", "wait 2"));
            }
        }

        [Fact]
        public void ARepairKitBoughtWithTheExactGoldWhenSignedInHealsSavesToTheCloudAndContinueDodgesUp()
        {
            using (Play play = Started())
            {
                // Signed in, the purchase is written to the saved-games file, not UserInfo.json.
                Singleton<GooglePlayGameService>.Instance.m_bAuthenticate = true;
                // Eight gold is exactly the kit's price, so the balance drops to 0.
                Save().SetCashPoint(8);
                Singleton<CInGameStageMgr>.Instance.GetMyChar().SetHitDamage(60);
                // Sixty damage removes the gauge segment at x 229; the kit's repair brings it
                // back.
                Assert.DoesNotContain("UIIMAGE_20 [229,668", play.Run("wait 0.5"));

                play.Run("tap 1220 660", "tap 540 560", "tap 1000 400", "tap 520 250", "tap 640 250");
                Assert.Equal(0, Save().GetCashPoint());
                Assert.Contains("\"m_iCashPoint\":0,", File.ReadAllText(Path.Combine(play.Data, "SavedGames", "AirShip_Hunter_SAVE.json")));

                string screen = play.Run("tap 940 200", "wait 1");
                Assert.Contains("UIIMAGE_20 [229,668", screen);
                // Continue ends with the aircraft dodged up to y 95.
                Assert.Contains("MYCHAR (500.0,95", screen);
            }
        }

        [Fact]
        public void AShieldBoughtWithGoldAndFuelWithMissionMoneyReachTheBombsAndTheClock()
        {
            using (Play play = Started())
            {
                // Ten gold pays exactly for the shield and 500 money exactly for the fuel, so both
                // balances end at 0.
                Save().SetCashPoint(10);
                Save().SetMissionMoney(500);
                play.Run("tap 1220 660", "tap 740 560", "tap 1000 400", "tap 520 250", "tap 640 250");
                play.Run("tap 940 560", "tap 1000 400", "tap 520 250", "tap 640 250");
                Assert.Equal(0, Save().GetCashPoint());
                Assert.Equal(0, Save().GetMissionMoney());

                string screen = play.Run("tap 940 200", "wait 2");
                Assert.Contains("TEXT UITEXT_0 (200,330) \"4\"", screen);
                // The fuel shows as extra time on the clock.
                Assert.Contains("\"TIME 3:36:", screen);
            }
        }

        [Fact]
        public void NothingSelectedOpensNothingAndAGoldBalanceOneShortShowsThePurchaseError()
        {
            using (Play play = Started())
            {
                Save().SetCashPoint(9);
                // Buying with no item selected opens no message at (640,360).
                Assert.DoesNotContain("UITEXT_1 (640,360)", play.Run("tap 1220 660", "tap 1000 400"));

                // Nine gold is one short of the shield's price.
                string screen = play.Run("tap 740 560", "tap 1000 400");
                Assert.Contains("\"Purchase Error\"", screen);
                Assert.Contains("\"Not enough Gold.\"", screen);
                play.Run("tap 640 250");
                Assert.Equal(9, Save().GetCashPoint());
                // A refused purchase writes no save file and keeps the gold.
                Assert.False(File.Exists(Path.Combine(play.Data, "UserInfo.json")));
            }
        }
    }
}
