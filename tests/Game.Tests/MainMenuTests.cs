/*
 * Drives the main menu through taps, drags and keys on a fresh save. It covers paging between
 * aircraft, the lock on an unowned one, turning the model, Start and the other buttons, the
 * leaderboards and quitting. Taps use points inside the layout given below, and each test begins
 * with a short wait so the menu has drawn.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class MainMenuTests
    {
        // Layout Table/UI/ASHMainMenu: Left 300,360; Right 820,360; Start 1000..1250,40..120;
        // Profile, Shop, Rank, Option from x 40, 240, 440, 640 at y 630..690; model area 360..760,210..510.

        [Fact]
        public void ShowsAircraftZeroWithItsStatsAndPlaysTheBgm()
        {
            using (Play play = new Play("MainMenu"))
            {
                string screen = play.Run("wait 0.2");
                Assert.Contains("\"Sparrow\"", screen);
                // The three stat labels sit at x 1180, one above another, 40 px apart.
                Assert.Contains("(1180,480) \"+10\"", screen);
                Assert.Contains("(1180,440) \"100\"", screen);
                Assert.Contains("(1180,400) \"35\"", screen);
                Assert.Contains("x100\"", screen);
                Assert.Contains("x10\"", screen);
                Assert.Contains("UIBUTTON_2", screen);
                Assert.DoesNotContain("UIIMAGE_13", screen);
                Assert.Contains(GameObject.Find("MainCamera").GetComponents<AudioSource>(), a => a.isPlaying && a.clip != null);
            }
        }

        [Fact]
        public void AnAircraftNotOwnedShowsTheLockAndHidesStartUntilOwned()
        {
            using (Play play = new Play("MainMenu"))
            {
                string screen = play.Run("wait 0.2", "tap 820 360");
                Assert.Contains("\"Hawk\"", screen);
                Assert.Contains("UIIMAGE_13", screen);
                Assert.DoesNotContain("UIBUTTON_2", screen);

                // AddAirPlane(0) is what lets the Hawk show as owned here. Paging left and back
                // makes the menu show it again with the new ownership.
                Singleton<UserInfo.UserInfoItem>.Instance.GetUserInfo().AddAirPlane(0);
                screen = play.Run("tap 300 360");
                Assert.Contains("\"Sparrow\"", screen);
                screen = play.Run("tap 820 360");
                Assert.Contains("\"Hawk\"", screen);
                Assert.DoesNotContain("UIIMAGE_13", screen);
                Assert.Contains("UIBUTTON_2", screen);
            }
        }

        [Fact]
        public void ADragOnTheModelAreaTurnsTheAircraft()
        {
            using (Play play = new Play("MainMenu"))
            {
                play.Run("wait 0.2");
                float before = GameObject.Find("MYCHAR0").transform.localEulerAngles.y;
                // The drag runs 200 px across the model area, inside 360..760 by 210..510.
                play.Run("drag 400 300 600 300");
                float turned = Mathf.DeltaAngle(before, GameObject.Find("MYCHAR0").transform.localEulerAngles.y);
                // The 200 px drag turns the model by -140 degrees, 0.7 degrees per pixel against
                // the drag. DeltaAngle keeps the result in -180..180 across the wrap at 0/360, and
                // the check allows one decimal.
                Assert.Equal(-140f, turned, 1);
            }
        }

        [Fact]
        public void StartSavesTheChoiceAndGoesToStageSelect()
        {
            using (Play play = new Play("MainMenu"))
            {
                Singleton<UserInfo.UserInfoItem>.Instance.GetUserInfo().AddAirPlane(0);
                play.Run("wait 0.2", "tap 820 360", "tap 1100 80");
                Assert.Contains("scene 'StageSelect'", play.Output.ToString());
                // Choosing the Hawk writes 1 for the aircraft, with gun, bomb and rocket also at
                // 1.
                Assert.Contains("\"m_iAirPlane\":1,\"m_iGun\":1,\"m_iBomb\":1,\"m_iRocket\":1", File.ReadAllText(Path.Combine(play.Data, "UserInfo.json")));
            }
        }

        [Fact]
        public void StartOnAFirstRunGoesToTheTutorial()
        {
            using (Play play = new Play("MainMenu"))
            {
                // Set after the Play constructor, since that constructor resets g_bFirst to false.
                GlobalData.g_bFirst = true;
                play.Run("wait 0.2", "tap 1100 80");
                Assert.Contains("scene 'Tutorial'", play.Output.ToString());
            }
        }

        [Fact]
        public void ProfileShopAndOptionLoadTheirScenes()
        {
            // Each x lies 30 px into its button from the layout, at y 650 inside 630..690. Each
            // button gets a fresh Play, because each tap leaves for another scene.
            foreach (var (x, scene) in new[] { (70, "Profile"), (270, "Shop"), (670, "Option") })
                using (Play play = new Play("MissionStart"))
                {
                    play.Run("wait 0.2", "tap " + x + " 650");
                    Assert.Contains("scene '" + scene + "'", play.Output.ToString());
                }
        }

        [Fact]
        public void RankShowsEveryLeaderboardWithTheScoresItHolds()
        {
            using (Play play = new Play("MainMenu"))
            {
                // A score reported before Rank is pressed shows on the TotalScore board, while
                // Mission30 is listed with no scores.
                Singleton<GooglePlayGameService>.Instance.ReportTotalScore(1234);
                play.Run("wait 0.2", "tap 470 650");
                string output = play.Output.ToString();
                Assert.Contains("Leaderboard TotalScore: 1234", output);
                Assert.Contains("Leaderboard Mission30: no scores", output);
            }
        }

        [Fact]
        public void EscapeAsksTheJavaSideToQuit()
        {
            using (Play play = new Play("MainMenu"))
            {
                play.Run("wait 0.2", "key Escape");
                Assert.Contains("Application.Quit", play.Output.ToString());
                // After the quit request the runner refuses further commands. The next Play
                // constructor sets QuitRequested back to false.
                Assert.False(play.Runner.Command("wait 0.1"));
            }
        }
    }
}
