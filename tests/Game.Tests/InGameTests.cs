/*
 * Flies missions through the Play runner and checks the aircraft's position and heading, which
 * Aircraft parses from the MYCHAR line of each dump, together with HUD images and text. Started
 * and OnStage set the mode or stage before a level tilt, a wait and a centre tap. Later lines then
 * steer with tilt, drags, keys, axes or raw touch events. Some tests change singletons or the
 * thread's culture directly and restore what the next test depends on.
 */
using System.Globalization;
using System.Text.RegularExpressions;
using UserInfo;
using Xunit;

namespace Game.Tests
{
    public class InGameTests
    {
        /// <summary>The aircraft's line of a dump: x, y, z and heading.</summary>
        static float[] Aircraft(string screen)
        {
            // The three coordinates may be negative or fractional; the heading is a whole number
            // of degrees.
            Match m = Regex.Match(screen, @"MYCHAR \(([-\d.]+),([-\d.]+),([-\d.]+)\) heading (\d+)");
            // The dump is passed as the failure message, so a missing MYCHAR line shows what was
            // on screen.
            Assert.True(m.Success, screen);
            float[] a = new float[4];
            // Parsing with the invariant culture keeps dotted decimals readable while the locale
            // test runs under a decimal-comma culture.
            for (int i = 0; i < 4; i++) a[i] = float.Parse(m.Groups[i + 1].Value, CultureInfo.InvariantCulture);
            return a;
        }

        /// <summary>A mission on the save's stage: loaded and started by a tap.</summary>
        static Play Started(params string[] lines)
        {
            return Started(false, lines);
        }

        static Play Started(bool joyMode, params string[] lines)
        {
            Play play = new Play("InGame");
            CUserInfoOption.m_bJoyMode = joyMode;
            play.Run("tilt 0 0 -1", "wait 1.5", "tap 640 360");
            play.Run(lines);
            return play;
        }

        [Fact]
        public void AMissionStartsOnATapFliesOutOfTheMapAndFailsWhenTheTimeRunsOut()
        {
            using (Play play = new Play("InGame"))
            {
                // Before the tap, the intro image is shown and the aircraft stays put.
                string screen = play.Run("tilt 0 0 -1", "wait 1.5");
                Assert.Contains("UIIMAGE_46", screen);
                Assert.Equal(Aircraft(screen), Aircraft(play.Run("wait 2")));

                screen = play.Run("tap 640 360", "wait 7");
                Assert.DoesNotContain("UIIMAGE_46", screen);
                Assert.Contains("\"TIME 3:7:", screen);
                Assert.Contains("UIIMAGE_20 [", screen);
                Assert.Contains("TEXT UITEXT_1 (1050,90) \"10\"", screen);
                Assert.Contains("UIIMAGE_0 [35,325 - 285,575]", screen);
                // A mission starts heading 0, with 10 rockets and the radar frame at [35,325 -
                // 285,575].
                Assert.Equal(0, Aircraft(screen)[3]);

                float[] turned = Aircraft(play.Run("tilt 0.4 0 -1", "wait 1", "tilt 0 0 -1"));
                // One second of 0.4 tilt to the right turns the aircraft to a heading between 10
                // and 90 degrees.
                Assert.InRange(turned[3], 10, 90);
                Assert.DoesNotContain("Leaving the combat area", play.Run("wait 40"));
                // The warning appears between 40 and 80 seconds after the turn, once the aircraft
                // has flown out of the map.
                Assert.Contains("Leaving the combat area", play.Run("wait 40"));

                screen = play.Run("wait 120");
                // Once the clock runs out, the failure banner replaces the HUD and the clock. The
                // button at 400 90 then returns to stage select.
                Assert.Contains("UIIMAGE_4 [390,570 - 890,670]", screen);
                Assert.DoesNotContain("UIIMAGE_2 [", screen);
                Assert.DoesNotContain("\"TIME", screen);
                play.Run("tap 400 90");
                Assert.Contains("'StageSelect'", play.Output.ToString());
            }
        }

        [Fact]
        public void TheTiltHeldAtTheStartIsTheRestPoseAndItsDeadZoneDoesNotTurn()
        {
            using (Play play = new Play("InGame"))
            {
                // With 0.3 held at the start as the rest pose, 0.38 falls inside the dead zone.
                play.Run("tilt 0.3 0 -1", "wait 1.5", "tap 640 360", "wait 6");
                Assert.Equal(0, Aircraft(play.Run("tilt 0.38 0 -1", "wait 1"))[3]);
                // Going back to 0 from a rest of 0.3 is a tilt to the left, so the heading wraps
                // below 0 into 270..350.
                Assert.InRange(Aircraft(play.Run("tilt 0 0 -1", "wait 1"))[3], 270, 350);
            }
        }

        [Fact]
        public void SwipesDodgeSidewaysAndUp()
        {
            using (Play play = Started("wait 6"))
            {
                // Dragging right dodges x to 514..516. Dragging down the screen dodges up, which
                // is the y of 94..96.
                float[] a = Aircraft(play.Run("drag 640 360 900 360", "wait 1"));
                Assert.InRange(a[0], 514, 516);
                a = Aircraft(play.Run("drag 640 300 640 600", "wait 1"));
                Assert.InRange(a[1], 94, 96);
            }
        }

        [Fact]
        public void TheVirtualStickTurnsAndItsBoostLatchesUntilBoostDown()
        {
            using (Play play = Started(true, "wait 6"))
            {
                // In stick mode a drag from the stick's centre turns the aircraft by 1 to 10
                // degrees.
                float[] a = Aircraft(play.Run("drag 200 180 300 180"));
                Assert.InRange(a[3], 1, 10);
                // The first tap latches boost, giving 34..36 units of z per second, and the dump
                // then lists UIBUTTON_6. The second tap releases it, back to 14..16.
                a = Aircraft(play.Run("tap 1150 520", "wait 3"));
                float[] b = Aircraft(play.Run("wait 1"));
                Assert.InRange(b[2] - a[2], 34, 36);
                Assert.Contains("UIBUTTON_6", play.Run());
                a = Aircraft(play.Run("tap 1150 520", "wait 3"));
                b = Aircraft(play.Run("wait 1"));
                Assert.InRange(b[2] - a[2], 14, 16);
            }
        }

        [Fact]
        public void AGamepadIsConfirmedFirstThenItsStickSteers()
        {
            using (Play play = Started("wait 6"))
            {
                Assert.Contains("Gamepad Found", play.Run("key Fire1"));
                // The Fire1 key raises the Gamepad Found dialog, and 520 250 confirms it. Half a
                // second of full Horizontal axis then turns the aircraft 20 to 40 degrees.
                play.Run("tap 520 250", "axis Horizontal 1", "wait 0.5", "axis Horizontal 0");
                Assert.InRange(Aircraft(play.Run())[3], 20, 40);
            }
        }

        [Fact]
        public void TheLastHPLostMakesTheAircraftFallAndTheMissionFail()
        {
            using (Play play = Started("wait 6"))
            {
                CMyChar me = Singleton<CInGameStageMgr>.Instance.GetMyChar();
                // After 60 damage UIIMAGE_8 is shown and UIIMAGE_9 is not.
                me.SetHitDamage(60);
                string screen = play.Run("wait 0.5");
                Assert.Contains("UIIMAGE_8 [", screen);
                Assert.DoesNotContain("UIIMAGE_9 [", screen);

                // Forty more damage, 100 in all, sets the dead fall at once, without waiting a
                // frame.
                me.SetHitDamage(40);
                Assert.Equal(enFLIGHTYEP.enFT_DEADFALL, me.GetFlightType());
                Assert.Contains("UIIMAGE_4 [390,570 - 890,670]", play.Run("wait 8"));
            }
        }

        [Fact]
        public void TheRestartButtonOfAFailedMissionLoadsItAgain()
        {
            using (Play play = Started("wait 5"))
            {
                // Taking 190 seconds off the clock makes it run out within the 10-second wait.
                Singleton<CInGameStageMgr>.Instance.SetAddMissionTime(-190);
                play.Run("wait 10", "tap 640 90");
                Assert.Contains("'Loading'", play.Output.ToString());
            }
        }

        [Fact]
        public void TheFailureMusicTakesTheMissionMusicsPlaceOnTheCamera()
        {
            using (Play play = Started("wait 5"))
            {
                Singleton<CInGameStageMgr>.Instance.SetAddMissionTime(-190);
                play.Run("wait 10");
                // The failure music is a second source on the main camera, after the mission
                // music.
                UnityEngine.AudioSource[] sources = UnityEngine.GameObject.Find("MainCamera").GetComponents<UnityEngine.AudioSource>();
                Assert.Equal(2, sources.Length);
                Assert.True(sources[1].isPlaying);
            }
        }

        /// <summary>A phone whose locale writes a decimal comma reads the tables' dotted decimals as
        /// written: the aircraft turns as elsewhere and the music keeps its volume.</summary>
        [Fact]
        public void ADecimalCommaLocaleReadsTheTablesDecimalsAsWritten()
        {
            // CurrentCulture is the thread's culture, so the finally block restores it even when
            // an assertion fails. Without it, later tests on the thread would run under de-DE.
            CultureInfo culture = CultureInfo.CurrentCulture;
            CultureInfo.CurrentCulture = new CultureInfo("de-DE");
            try
            {
                using (Play play = Started("wait 6"))
                {
                    Assert.InRange(Aircraft(play.Run("tilt 0.4 0 -1", "wait 1", "tilt 0 0 -1"))[3], 10, 90);
                    // The exact 0.7 shows the table's "0.7" was not misread under a decimal-comma
                    // culture.
                    Assert.Equal(0.7f, UnityEngine.GameObject.Find("MainCamera").GetComponents<UnityEngine.AudioSource>()[1].volume);
                }
            }
            finally
            {
                CultureInfo.CurrentCulture = culture;
            }
        }

        /// <summary>A mission on the stage given, loaded and started by a tap.</summary>
        static Play OnStage(int iStage, params string[] lines)
        {
            Play play = new Play("InGame");
            Singleton<UserInfoItem>.Instance.GetUserInfo().m_iStageIndex = iStage;
            // The same seed as in the mission tests keeps item rewards and enemy choices the same.
            UnityEngine.Random.seed = 1;
            play.Run("tilt 0 0 -1", "wait 1.5", "tap 640 360");
            play.Run(lines);
            return play;
        }

        /// <summary>The gun's cartridge slots shown on the HUD (images 23 to 29).</summary>
        static int Slots(string screen)
        {
            // Only images 23 to 29 whose rectangle starts at y 265 count, so at most 7 slots are
            // shown.
            return Regex.Matches(screen, @"UIIMAGE_(2[3-9]) \[\d+,265 - ").Count;
        }

        [Fact]
        public void ThePropellerTurnsByTheSameStepEachFrameAtASteadySpeed()
        {
            using (Play play = Started("wait 6"))
            {
                UnityEngine.Transform propeller = UnityEngine.GameObject.Find("MYCHAR/Propeller").transform;
                UnityEngine.Quaternion a = propeller.localRotation;
                // Each wait of 0.0167 seconds is about one frame at 60 fps. The two successive
                // rotation steps must differ by under half a degree.
                play.Run("wait 0.0167");
                UnityEngine.Quaternion b = propeller.localRotation;
                play.Run("wait 0.0167");
                Assert.InRange(UnityEngine.Quaternion.Angle(b, propeller.localRotation) - UnityEngine.Quaternion.Angle(a, b), -0.5f, 0.5f);
            }
        }

        [Fact]
        public void ShotDownJustAfterATurnAcrossNorthTheFallingCameraStaysBehind()
        {
            using (Play play = Started("wait 6", "tilt -0.4 0 -1", "wait 0.5", "tilt 0.4 0 -1"))
            {
                CMyChar me = Singleton<CInGameStageMgr>.Instance.GetMyChar();
                // After turning left and then right, the loop waits up to 120 frames, about 2
                // seconds, for the heading to come back to 90 or less, across north.
                for (int i = 0; i < 120 && Aircraft(play.Run("wait 0.0167"))[3] > 90; i++) { }
                play.Run("tilt 0 0 -1");
                me.SetHitDamage(100);
                play.Run("wait 5");
                UnityEngine.Vector3 behind = Singleton<CInGameStageMgr>.Instance.GetMain3dCamera().GetTransForm().position - me.GetPos();
                // The camera ends 5 to 30 units behind the wreck along z.
                Assert.InRange(behind.z, -30, -5);
            }
        }

        [Fact]
        public void LiftingTheRocketButtonWhileTheGunIsHeldKeepsTheGunFiringUntilItsOwnFingerLifts()
        {
            using (Play play = Started("wait 6"))
            {
                CMyChar me = Singleton<CInGameStageMgr>.Instance.GetMyChar();
                // The second field names the finger: finger 0 holds the gun button and finger 1
                // the rocket button. A first field of 2 lifts finger 1 only.
                play.Run("send OnAndroidTouchEvent TOUCH_0_0_1150_590", "send OnAndroidTouchEvent TOUCH_0_1_980_630", "wait 0.5",
                    "send OnAndroidTouchEvent TOUCH_2_1_980_630");
                int rounds = me.GetBulletCartrige();
                play.Run("wait 0.5");
                Assert.True(me.GetBulletCartrige() < rounds);

                rounds = me.GetBulletCartrige();
                play.Run("send OnAndroidTouchEvent TOUCH_2_0_1150_590", "wait 1");
                // Once finger 0 lifts, the gun fires at most 2 more rounds in the following
                // second.
                Assert.InRange(me.GetBulletCartrige(), rounds - 2, rounds);
            }
        }

        [Fact]
        public void TheFirstShotsHideTheTopCartridgeSlotAndTheBulletItemShowsAllSevenUntilTheGunIsBelowItsCapacity()
        {
            using (Play play = Started("wait 6", "hold 1150 130 0.1", "wait 0.5"))
            {
                string screen = play.Run();
                // A short burst on the standard stage hides only the top slot, image 29, leaving
                // 6.
                Assert.Equal(6, Slots(screen));
                Assert.DoesNotContain("UIIMAGE_29 [", screen);
            }
            using (Play play = OnStage(1, "wait 6.3", "hold 1150 130 1.2", "wait 0.5"))
            {
                CMyChar me = Singleton<CInGameStageMgr>.Instance.GetMyChar();
                Assert.InRange(Slots(play.Run()), 5, 6);
                // Above the gun's capacity of 100, all 7 slots are shown; 150 rounds after the
                // bullet item still shows 7.
                Assert.Equal(7, Slots(play.Run("wait 2")));
                Assert.Equal(100 + 50, me.GetBulletCartrige());
                Assert.Equal(7, Slots(play.Run("tilt 0.5 0 -1", "wait 1", "tilt 0 0 -1", "hold 1150 130 2", "wait 0.5")));
                string screen = play.Run("hold 1150 130 5", "wait 0.5");
                Assert.InRange(me.GetBulletCartrige(), 60, 90);
                // Below capacity the slots follow 7 × rounds / 100 in integer division. For
                // example, 80 rounds gives 560 / 100 = 5 slots.
                Assert.Equal(7 * me.GetBulletCartrige() / 100, Slots(screen));
            }
        }

        [Fact]
        public void ShotDownWhileTheBombFallsTheMissionStillFails()
        {
            using (Play play = OnStage(2, "wait 20.8", "tap 130 330", "wait 0.5"))
            {
                // The aircraft is downed while the bomb falls and the controls are still disabled.
                Singleton<CInGameStageMgr>.Instance.GetMyChar().SetHitDamage(100);
                Assert.Contains("UIIMAGE_4 [390,570 - 890,670]", play.Run("wait 12"));
            }
        }

        [Fact]
        public void ANightMissionWithoutRenderSettingsFliesOn()
        {
            using (Play play = OnStage(1, "wait 5"))
            {
                // Night mode 2 is set with no night render settings; the clock must still advance
                // between two one-second waits.
                Singleton<CInGameStageMgr>.Instance.m_iNight = 2;
                string time = Regex.Match(play.Run("wait 1"), "\"TIME [^\"]*").Value;
                Assert.NotEqual(time, Regex.Match(play.Run("wait 1"), "\"TIME [^\"]*").Value);
            }
        }
    }
}
