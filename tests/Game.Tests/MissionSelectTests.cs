/*
 * Drives the mission select scene: paging episodes, picking a mission row and the detail shown for
 * it. It also checks the rule that Start needs the previous mission cleared, plus the Rank,
 * Tutorial, Back and Escape buttons. Each test edits the in-memory save from Play before its first
 * wait, so the scene shows those values.
 */
using Xunit;

namespace Game.Tests
{
    public class MissionSelectTests
    {
        /// <summary>
        /// Returns the save that the Play constructor has just cleared.
        /// </summary>
        static UserInfo.CUserInfoBase Save()
        {
            return Singleton<UserInfo.UserInfoItem>.Instance.GetUserInfo();
        }

        [Fact]
        public void PagingAndPickingShowTheMissionWithItsBestScore()
        {
            using (Play play = new Play("StageSelect"))
            {
                Save().GetMissionInfo()[8].m_iMaxScore = 4200;
                // The tap at 420,560 pages to the next episode, and the tap at 240,355 picks a row
                // there.
                string screen = play.Run("wait 0.1", "tap 420 560", "tap 240 355");
                Assert.Contains("\"Episode 2\"", screen);
                Assert.Contains("(240,495) \"Mission 7\"", screen);
                Assert.Contains("\"Drachen Wall\"", screen);
                Assert.Contains("\"Destroy the balloons\"", screen);
                Assert.Contains("\"2600 Mission Money\"", screen);
                Assert.Contains("\"Episode 2 - Mission 3.\\nThe enemy moves along the coast.\\nDestroy the balloons.\"", screen);
                Assert.Contains("\"Best Score: 4200\"", screen);
                // The frame UIIMAGE_3 encloses the tapped point: 240,355 lies inside 85..395 by
                // 321..389.
                Assert.Contains("UIIMAGE_3 [85,321 - 395,389]", screen);
                Assert.DoesNotContain("UIBUTTON_9 ", screen);

                screen = play.Run("tap 60 560");
                Assert.Contains("\"Episode 1\"", screen);
                Assert.Contains("\"First Flight\"", screen);
                // Of the two pages visited here, UIBUTTON_9 shows on the Episode 1 page only.
                Assert.Contains("UIBUTTON_9 ", screen);
            }
        }

        [Fact]
        public void StartNeedsThePreviousMissionClearedThenLoadsInGame()
        {
            using (Play play = new Play("StageSelect"))
            {
                Save().m_iStageIndex = 16;
                Save().GetMissionInfo()[14].m_bStageClear = true;
                // With index 16 and only mission 14 cleared, Start brings up nothing: no UIIMAGE_2
                // and no scene change.
                string screen = play.Run("wait 0.1", "tap 1120 70");
                Assert.Contains("\"Episode 3\"", screen);
                Assert.Contains("UIIMAGE_3 [85,181 - 395,249]", screen);
                Assert.DoesNotContain("UIBUTTON_9 ", screen);
                Assert.DoesNotContain("UIIMAGE_2 ", screen);

                // Picking the row at y 285 sets the index to 15, whose previous mission, 14, is
                // cleared. Start now shows UIIMAGE_2, and InGame loads only after a further 0.5
                // seconds.
                screen = play.Run("tap 240 285", "tap 1120 70");
                Assert.Equal(15, Save().m_iStageIndex);
                Assert.Contains("UIIMAGE_2 [340,345 - 940,375]", screen);
                Assert.DoesNotContain("'InGame'", play.Output.ToString());
                play.Run("wait 0.5");
                Assert.Contains("scene 'InGame'", play.Output.ToString());
            }
        }

        [Fact]
        public void RankPrintsTheMissionLeaderboardAndTutorialLoadsTheTutorial()
        {
            using (Play play = new Play("StageSelect"))
            {
                play.Run("wait 0.1", "tap 240 425", "tap 880 70");
                Assert.Contains("Leaderboard Mission2: no scores", play.Output.ToString());
                play.Run("tap 640 70");
                Assert.Contains("scene 'Tutorial'", play.Output.ToString());
            }
        }

        [Fact]
        public void BackAndEscapeGoToTheMainMenu()
        {
            using (Play play = new Play("StageSelect"))
            {
                play.Run("wait 0.1", "tap 90 670");
                Assert.Contains("scene 'MainMenu'", play.Output.ToString());
            }
            // A second Play is needed, since Back has already left the scene.
            using (Play play = new Play("StageSelect"))
            {
                play.Run("wait 0.1", "key Escape");
                Assert.Contains("scene 'MainMenu'", play.Output.ToString());
            }
        }
    }
}
