using System;
using System.IO;
using Player;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Game.Tests
{
    /// <summary>Runs the game through the player, as a phone would, on a fresh data folder; the
    /// options and the save in memory start over too.</summary>
    public sealed class Play : IDisposable
    {
        public readonly StringWriter Output = new StringWriter();
        public readonly Runner Runner;
        public readonly string Data;
        readonly bool m_OwnData;

        public Play(string scene, string data = null)
        {
            m_OwnData = data == null;
            Data = data ?? Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));
            Close();
            Console.SetOut(Output);
            Runner = new Runner(Output, Data);
            GlobalData.g_bFirst = false;
            GlobalData.g_bJoysticMode = false;
            UserInfo.CUserInfoOption.m_bBGM = UserInfo.CUserInfoOption.m_bFX = true;
            UserInfo.CUserInfoOption.m_bJoyMode = false;
            UserInfo.CUserInfoOption.m_iGyro = 1;
            UserInfo.CUserInfoOption.m_fGyro_MinGam = 18;
            UserInfo.CUserInfoOption.m_fGyro_LandScpae_DeadZone = UserInfo.CUserInfoOption.m_fGyro_Portrait_DeadZone = 1.5f;
            UserInfo.CUserInfoOption.m_fGyro_LandScpae = UserInfo.CUserInfoOption.m_fGyro_Portrait = 4;
            UserInfo.CUserInfoOption.m_bKor = false;
            // The tables load again, so the scene sets up the sound with them, as at a phone's start.
            new Singleton<GlobalTableMgr>().Clear();
            new Singleton<UserInfo.UserInfoItem>().Clear();
            new Singleton<CPopupMgr>().Clear();
            new Singleton<GooglePlayGameService>().Clear();
            Engine.Exceptions.Clear();
            Engine.QuitRequested = false;
            Assert.True(Runner.Start(scene));
        }

        /// <summary>Runs the script's lines; returns the screen dump after them.</summary>
        public string Run(params string[] lines)
        {
            foreach (string line in lines) Runner.Command(line);
            return Runner.Dump();
        }

        /// <summary>Ends the scene that runs, with what it had pending; what its teardown throws
        /// is no part of a test.</summary>
        static void Close()
        {
            Engine.UnloadScene(true);
            Engine.Exceptions.Clear();
        }

        public void Dispose()
        {
            // One more frame lets a scene loaded by the last command start.
            Engine.Step(1f / 60f);
            Assert.Empty(Engine.Exceptions);
            Close();
            if (m_OwnData && Directory.Exists(Data)) Directory.Delete(Data, true);
        }
    }
}
