/*
 * Plays missions with their enemies through the Play runner and checks both the text dump that
 * Play.Run returns and the game's singletons. Mission and the other helpers set the save's stage
 * index and seed Random before the first Run. They then start the mission with the same level
 * tilt, wait and centre tap, so enemy and item outcomes repeat from run to run. Life and RadarDots
 * turn the dump's image rectangles into counts. Save and Objectives reach the same singleton state
 * that the scene changes as it plays.
 */
using System.IO;
using System.Text.RegularExpressions;
using Xunit;

namespace Game.Tests
{
    /// <summary>Missions with their enemies: mission 2 (index 1) has two balloons ahead at the
    /// aircraft's height, an event balloon and items on its way; mission 3 (index 2) three AA guns
    /// and a tank on the ground.</summary>
    public class InGameMissionTests
    {
        /// <summary>
        /// The screen point of the gun button, appended to "hold x y seconds" lines so that the gun
        /// fires for that many seconds.
        /// </summary>
        const string FireButton = "1150 130";

        /// <summary>
        /// The stage index is zero-based, so Mission(1) plays mission 2. Seeding Random with 1
        /// before any Run keeps random choices such as item rewards the same in every test. The
        /// level tilt held before the start tap becomes the aircraft's rest pose.
        /// </summary>
        static Play Mission(int iMission, params string[] lines)
        {
            Play play = new Play("InGame");
            Save().m_iStageIndex = iMission;
            UnityEngine.Random.seed = 1;
            play.Run("tilt 0 0 -1", "wait 1.5", "tap 640 360");
            play.Run(lines);
            return play;
        }

        static UserInfo.CUserInfoBase Save()
        {
            return Singleton<UserInfo.UserInfoItem>.Instance.GetUserInfo();
        }

        static CInGameMissionInfoMgr Objectives()
        {
            return Singleton<CInGameStageMgr>.Instance.GetInGameMissionInfoMgr();
        }

        /// <summary>Segments of the life gauge shown.</summary>
        static int Life(string screen)
        {
            // Each image whose rectangle starts at y 668 is one gauge segment, so "UIIMAGE_20
            // [229,668 - ..." counts as one.
            return Regex.Matches(screen, @"UIIMAGE_\d+ \[\d+,668 - ").Count;
        }

        /// <summary>The 10 by 10 dots inside the radar.</summary>
        static int RadarDots(string screen)
        {
            int count = 0;
            // The four groups are left, top, right and bottom of each image in the dump.
            foreach (Match m in Regex.Matches(screen, @"UIIMAGE_\d+ \[(\d+),(\d+) - (\d+),(\d+)\]"))
            {
                int[] r = new int[4];
                for (int i = 0; i < 4; i++) r[i] = int.Parse(m.Groups[i + 1].Value);
                // Only images exactly 10 wide and 10 high that lie strictly inside the radar
                // frame's 35..285 by 325..575 box count. For example, [100,400 - 110,410] counts,
                // while a dot at [35,400 - 45,410] does not, because the left edge must exceed 35.
                if (r[2] - r[0] == 10 && r[3] - r[1] == 10 && r[0] > 35 && r[2] < 285 && r[1] > 325 && r[3] < 575) count++;
            }
            return count;
        }

        [Fact]
        public void TheRadarShowsTheBalloonsAndTheGunHitsThemUntilTheyFallForTheObjective()
        {
            // Five seconds in, both balloons of mission 2 are in radar range.
            using (Play play = Mission(1, "wait 5"))
            {
                string screen = play.Run();
                Assert.Contains("TEXT UITEXT_5 (1160,505) \"Destroy the balloons\"", screen);
                Assert.Contains("TEXT UITEXT_7 (1240,505) \"/2\"", screen);
                Assert.Equal(2, RadarDots(screen));

                // Half a second of fire puts a hit number of 5 on a balloon in front of the
                // aircraft, with the number's third coordinate in the 200s.
                screen = play.Run("hold " + FireButton + " 0.5");
                Assert.Matches(@"WORLDTEXT HITNUMBER\(Clone\) \(\d+,\d+,2\d\d\) ""5""", screen);
                CNpcBase balloon = Singleton<CNpcMgr>.Instance.GetGroup(1, 0).GetNpc(0);
                // The balloon is hurt but still alive after the first burst.
                Assert.InRange(balloon.GetNpcHpReal(), 1, 55);

                screen = play.Run("hold " + FireButton + " 0.5");
                Assert.True(balloon.GetDesdRiging());
                Assert.Contains("TEXT UITEXT_4 (50,400) \"Observation Balloon destroyed!\"", screen);
                Assert.Contains("TEXT UITEXT_6 (1195,505) \"1\"", screen);
                // A destroyed balloon stays active while it falls and is deactivated within the
                // next 3 seconds.
                Assert.True(balloon.GetObject().activeSelf);
                play.Run("wait 3");
                Assert.False(balloon.GetObject().activeSelf);
            }
        }

        [Fact]
        public void TheGunsRoundsWearTheAircraftDownUntilItFallsCrashesAndTheMissionFails()
        {
            // Mission 3's AA guns shoot at the aircraft. With 88 damage dealt up front, 3 gauge
            // segments remain, so the guns' rounds bring it to a dead fall within 20 one-second
            // waits.
            using (Play play = Mission(2, "wait 6"))
            {
                CMyChar me = Singleton<CInGameStageMgr>.Instance.GetMyChar();
                me.SetHitDamage(88);
                Assert.Equal(3, Life(play.Run()));
                // The loop stops as soon as the flight type leaves free flight, so the assertion
                // below sees the first state after it.
                for (int i = 0; i < 20 && me.GetFlightType() == enFLIGHTYEP.enFT_FREE; i++) play.Run("wait 1");
                Assert.Equal(enFLIGHTYEP.enFT_DEADFALL, me.GetFlightType());

                // The failure banner UIIMAGE_4 is still absent 4.5 and 5 seconds after the fall
                // starts. The unchanged position between those checks shows the wreck has come to
                // rest, and the banner appears within 2 seconds more.
                Assert.DoesNotContain("UIIMAGE_4 [", play.Run("wait 4.5"));
                UnityEngine.Vector3 wreck = me.GetPos();
                Assert.DoesNotContain("UIIMAGE_4 [", play.Run("wait 0.5"));
                Assert.Equal(wreck, me.GetPos());
                Assert.Contains("UIIMAGE_4 [390,570 - 890,670]", play.Run("wait 2"));
            }
        }

        [Fact]
        public void FlyingThroughTheItemsGivesRocketsFuelRepairMoneyAndPoints()
        {
            using (Play play = Mission(1, "wait 4"))
            {
                // With 60 damage, 8 gauge segments remain; the repair item picked up later raises
                // this to 15..18.
                Singleton<CInGameStageMgr>.Instance.GetMyChar().SetHitDamage(60);
                Assert.Equal(8, Life(play.Run()));

                // Six more seconds fly the aircraft through the items. The rocket count rises from
                // 10 to 15, the clock gains time and the counter at (200,330) reads 4.
                string screen = play.Run("wait 6");
                Assert.Contains("\"TIME 3:14:", screen);
                Assert.Contains("TEXT UITEXT_1 (1050,90) \"15\"", screen);
                Assert.Contains("TEXT UITEXT_0 (200,330) \"4\"", screen);
                Assert.InRange(Life(screen), 15, 18);
                // Each item's points are added once: 10 + 20 + 1000 + 20 + 20 + 20 + 50 + 100 =
                // 1240.
                Assert.Equal(10 + 20 + 1000 + 20 + 20 + 20 + 50 + 100, Objectives().GetItemScore());
                // The money item gives one of four random amounts, so any of them is accepted.
                Assert.Contains(Singleton<CInGameStageMgr>.Instance.GetMissionMoney(), new[] { 0, 100, 200, 300 });
                Assert.InRange(Singleton<CInGameStageMgr>.Instance.GetBounusStarPoint(), 0, 1);

                CMyChar me = Singleton<CInGameStageMgr>.Instance.GetMyChar();
                // The bullet item adds 50 rounds to the 100 in the gun. Three seconds of fire then
                // spend 25 to 35 of them, and the aircraft keeps moving meanwhile.
                Assert.Equal(100 + 50, me.GetBulletCartrige());
                UnityEngine.Vector3 before = me.GetPos();
                play.Run("hold " + FireButton + " 3");
                Assert.InRange(me.GetBulletCartrige(), 115, 125);
                Assert.NotEqual(before, me.GetPos());
            }
        }

        [Fact]
        public void TheLastBalloonDownCompletesTheMissionSavesTheRewardsAndNextLoadsTheNextMission()
        {
            using (Play play = Mission(1, "wait 5", "tap 980 90"))
            {
                // Three seconds of fire downs both balloons, which completes the objective.
                Assert.Contains("TEXT UITEXT_3 (640,650) \"MISSION COMPLETE\"", play.Run("hold " + FireButton + " 3"));
                CInGameMissionInfoMgr scores = Objectives();
                // Each balloon's 20 points plus the objective's 200 give 240, and the two
                // balloons' destroy points give 2 × 60 = 120.
                Assert.Equal(2 * 20 + 200, scores.GetMissionScore());
                Assert.Equal(2 * 60, scores.GetDestroyScore());
                Assert.Equal(10, scores.GetWeaponScore());

                string screen = play.Run("wait 14");
                // The weapon score is shown as -10 and taken off the total. For example, with the
                // item score at 0 the total is 240 + 120 - 10 = 350.
                int total = 240 + 120 + scores.GetItemScore() - 10;
                Assert.Contains("TEXT UITEXT_4 (750,540) \"240\"", screen);
                Assert.Contains("TEXT UITEXT_5 (750,500) \"120\"", screen);
                Assert.Contains("TEXT UITEXT_7 (750,420) \"-10\"", screen);
                Assert.Contains("TEXT UITEXT_8 (700,250) \"" + total + "\"", screen);
                Assert.Contains("TEXT UITEXT_0 (880,90) \"Next Mission\"", screen);

                // Reloading the save means the checks below read what the result screen wrote, not
                // the values in memory.
                Save().Load();
                // The mission money plus the destroy and mission scores is doubled. For example,
                // 100 money gives (100 + 120 + 240) × 2 = 920.
                Assert.Equal((Singleton<CInGameStageMgr>.Instance.GetMissionMoney() + 120 + 240) * 2, Save().GetMissionMoney());
                Assert.Equal(total, Save().GetTotalScore());
                Assert.Equal(Singleton<CInGameStageMgr>.Instance.GetBounusStarPoint(), Save().GetStarPoint());
                Assert.Equal(2, Save().GetDestroyUnit());
                Assert.True(Save().GetMissionInfo()[1].m_bStageClear);
                Assert.Equal(total, Save().GetMissionScore(1));
                // The leaderboard file is written into the same data folder as the save.
                string boards = File.ReadAllText(Path.Combine(play.Data, "Leaderboards.json"));
                Assert.Contains("\"Mission2\":[" + total + "]", boards);
                Assert.Contains("\"TotalScore\":[" + total + "]", boards);

                // Next Mission passes through the Loading scene, advances the stage index to 2 and
                // starts mission 3 with the AA guns objective.
                screen = play.Run("tap 880 90", "wait 2", "tap 640 360", "wait 6");
                Assert.Contains("scene 'Loading'", play.Output.ToString());
                Assert.Equal(2, Save().m_iStageIndex);
                Assert.Contains("TEXT UITEXT_5 (1160,505) \"Destroy the AA guns\"", screen);

                // A second Play on the same data folder reads the save just written. The tap at
                // 240 355 lists UIBUTTON_9, and the tap at 240 285 does not.
                using (Play select = new Play("StageSelect", play.Data))
                {
                    Assert.Contains("UIBUTTON_9 ", select.Run("wait 0.1", "tap 240 355"));
                    Assert.DoesNotContain("UIBUTTON_9 ", select.Run("tap 240 285"));
                }
            }
        }

        [Fact]
        public void TheBombBurstsOnTheGroundAndHurtsLessWithDistanceWithinItsSplash()
        {
            // At 20.8 seconds into mission 3 the bomb button is tapped. The controls stay disabled
            // while the bomb falls and come back once it has burst.
            using (Play play = Mission(2, "wait 20.8", "tap 130 330"))
            {
                CPlayerController controls = Singleton<CInGameStageMgr>.Instance.GetPlayerController();
                Assert.True(controls.m_bControllerDisable);
                string screen = play.Run("wait 7");
                Assert.Contains("TEXT UITEXT_6 (1195,505) \"3\"", screen);
                Assert.Contains("TEXT UITEXT_9 (1195,475) \"0\"", screen);
                // The tank, NPC 3, is hit at the edge of the splash, so it keeps 50..79 HP rather
                // than being destroyed like the three guns.
                Assert.InRange(Singleton<CNpcMgr>.Instance.GetGroup(1, 0).GetNpc(3).GetNpcHpReal(), 50, 79);
                Assert.False(controls.m_bControllerDisable);
            }
        }

        [Fact]
        public void AnEventUnitCountsForNoObjectiveAndADoneObjectiveCountsAndColoursNoMore()
        {
            // No lines are run after the start tap, so the destroys below are scored directly
            // through the objective manager.
            using (Play play = Mission(1))
            {
                CInGameMissionInfoMgr objectives = Objectives();
                CNpcBase supply = Singleton<CNpcMgr>.Instance.GetGroup(1, 2).GetNpc(0);
                // The supply unit's own event flag is passed in, so it earns destroy points but
                // leaves the mission score and the balloon objective as they were.
                objectives.SetDestroyNpc(supply, supply.GetEventUnit());
                Assert.Equal(60, objectives.GetDestroyScore());
                Assert.Equal(0, objectives.GetMissionScore());
                Assert.NotNull(objectives.GetMissionTbl(enNpcType.enCP_AIRBALOON_1));

                CNpcBase balloon = Singleton<CNpcMgr>.Instance.GetGroup(1, 0).GetNpc(0);
                // Three kills on a two-balloon objective give 20 + 20 + 200; the third kill adds
                // no mission points. The four destroys so far, the supply and three balloons, give
                // the count of 4, and the finished objective's table is removed.
                for (int i = 0; i < 3; i++) objectives.SetDestroyNpc(balloon, false);
                Assert.Equal(20 + 20 + 200, objectives.GetMissionScore());
                Assert.Equal(4, objectives.GetDestroyNpcScore());
                Assert.Null(objectives.GetMissionTbl(enNpcType.enCP_AIRBALOON_1));
            }
        }

        [Fact]
        public void TheBombedInfantryPlayTheirDeathClip()
        {
            // Mission 1's bomb run: three soldiers are destroyed, and each plays the death clip on
            // its own animation.
            using (Play play = Mission(0, "wait 20.8", "tap 130 330", "wait 7"))
            {
                Assert.Contains("TEXT UITEXT_6 (1195,505) \"3\"", play.Run());
                for (int i = 0; i < 3; i++)
                {
                    CNpcBase soldier = Singleton<CNpcMgr>.Instance.GetGroup(1, 0).GetNpc(i);
                    Assert.True(soldier.GetObject().animation.IsPlaying("npc_infarny_dead"));
                }
            }
        }

        [Fact]
        public void AnAttackSlotFiresAWholeBurstAfterEachReload()
        {
            AIAttackAttr shot = new AIAttackAttr { m_fAttackDmg = 3, m_fFireTime = 0.2f, m_iFireCount = 3, m_fReloadTime = 1 };
            int shots = 0;
            // 600 frames of 1/60 second simulate 10 seconds. The test adds the time itself and
            // counts each frame on which Update reports a shot.
            for (int frame = 0; frame < 600; frame++)
            {
                shot.m_fAttTime += 1f / 60f;
                if (shot.Update()) shots++;
            }
            // Bursts of 3 shots 0.2 s apart, each followed by a 1 s reload: 6 bursts in 10 s.
            Assert.InRange(shots, 18, 19);
        }

        [Fact]
        public void TheTankTargetedWithinItsAttackRadiusDrivesAway()
        {
            // Twenty-three seconds into mission 3 the tank is within attack radius. Once targeted,
            // it moves more than 5 units in 3 seconds.
            using (Play play = Mission(2, "wait 23"))
            {
                CNpcBase tank = Singleton<CNpcMgr>.Instance.GetGroup(1, 0).GetNpc(3);
                tank.SetTargetActive(true);
                UnityEngine.Vector3 before = tank.GetPos();
                play.Run("wait 3");
                Assert.True(UnityEngine.Vector3.Distance(before, tank.GetPos()) > 5);
            }
        }
    }
}
