/*
 * Drives the Profile scene: the totals it shows from the in-memory save, and Save and Load against
 * a slot file in the data folder, with their popups. It also checks the ranking buttons, which
 * print one leaderboard each. A tap at 640,250 closes a popup before the next button is pressed.
 */
using System.IO;
using Xunit;

namespace Game.Tests
{
    public class ProfileTests
    {
        static UserInfo.CUserInfoBase Save()
        {
            return Singleton<UserInfo.UserInfoItem>.Instance.GetUserInfo();
        }

        [Fact]
        public void ShowsTheSaveSavesItToTheSlotAndLoadBringsItBack()
        {
            using (Play play = new Play("Profile"))
            {
                Save().SetTotalScore(1234567);
                Save().SetDestroyUnit(42);
                string screen = play.Run("wait 0.1");
                // The total score is shown with thousands separators, so 1234567 reads 1,234,567.
                Assert.Contains("(600,400) \"1,234,567\"", screen);
                Assert.Contains("(600,300) \"42\"", screen);
                Assert.Contains("\"Mission Points\"", screen);

                screen = play.Run("tap 440 130");
                Assert.Contains("\"The game was saved.\"", screen);
                // Save at 440,130 writes the slot file under SavedGames in the data folder.
                Assert.True(File.Exists(Path.Combine(play.Data, "SavedGames", "AirShip_Hunter_SAVE.json")));
                play.Run("tap 640 250");

                using (Play again = new Play("Profile", play.Data))
                {
                    // The new Play cleared the in-memory save, yet the total still shows, so it is
                    // read back from the folder.
                    Assert.Contains("(600,400) \"1,234,567\"", again.Run("wait 0.1"));
                    Save().SetTotalScore(5);
                    Save().SetDestroyUnit(6);
                    // Load at 840,130 replaces the scores set to 5 and 6 with the slot's 1234567
                    // and 42.
                    screen = again.Run("tap 840 130");
                    Assert.Contains("\"The saved game was loaded.\"", screen);
                    Assert.Contains("(600,400) \"1,234,567\"", screen);
                    Assert.Contains("(600,300) \"42\"", screen);

                    again.Run("tap 640 250", "tap 100 650");
                    Assert.Contains("'MainMenu'", again.Output.ToString());
                }
            }
        }

        [Fact]
        public void LoadWithNoSavedGameShowsTheErrorAndEscapeGoesBack()
        {
            using (Play play = new Play("Profile"))
            {
                // Without a slot file, Load shows the error popup.
                string screen = play.Run("wait 0.1", "tap 840 130");
                Assert.Contains("\"Could not load the saved game.\"", screen);
                play.Run("tap 640 250", "key Escape");
                Assert.Contains("'MainMenu'", play.Output.ToString());
            }
        }

        [Fact]
        public void EachRankingButtonPrintsTheBoardOfItsRow()
        {
            using (Play play = new Play("Profile"))
            {
                Singleton<GooglePlayGameService>.Instance.ReportTotalScore(500);
                Singleton<GooglePlayGameService>.Instance.ReportDestroyUnitScore(7);
                string screen = play.Run("wait 0.1");
                Assert.Contains("UIBUTTON_" + (int)Profile.enUIButton.enBTN_TOTAL_SCORE + " [940,365 - 1140,435]", screen);
                Assert.Contains("UIBUTTON_" + (int)Profile.enUIButton.enBTN_DESTROY_SCORE + " [940,265 - 1140,335]", screen);
                // The point 1040,400 lies inside the total score button's 940..1140 by 365..435,
                // and only that board prints.
                play.Run("tap 1040 400");
                Assert.Contains("Leaderboard TotalScore: 500", play.Output.ToString());
                Assert.DoesNotContain("DestroyUnit", play.Output.ToString());
                // The point 1040,300 lies inside the destroy score button's 265..335.
                play.Run("tap 1040 300");
                Assert.Contains("Leaderboard DestroyUnit: 7", play.Output.ToString());
            }
        }
    }
}
