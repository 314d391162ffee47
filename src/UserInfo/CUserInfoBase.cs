using UnityEngine;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using LitJson;

namespace UserInfo
{
	/// <summary>
	/// The player's save: balances, scores, the chosen aircraft and weapons, the aircraft owned
	/// (entry k-1 is aircraft k; aircraft 0 is always owned) and each mission's clear flag and best
	/// score. Its public fields are what the save file holds.
	/// </summary>
	public class CUserInfoBase
	{
		private const int AIRPLANE_COUNT = 4;
		private const int MISSION_COUNT = 30;

		public int m_iCashPoint = 0;
		public long m_lMissionMoney = 0;
		public int m_iStarPoint = 0;
		public long m_lTotalScore = 0;
		public int m_iDestroyUnit = 0;

		public int m_iAirPlane = 0;
		public int m_iGun = 0;
		public int m_iBomb = 0;
		public int m_iRocket = 0;

		public int m_iStageIndex = 0;

		public List<CAirplaneIventory> m_ListAirplane = new List<CAirplaneIventory>();
		public List<CMissionStage> m_ListMission = new List<CMissionStage>();

		public CUserInfoBase()
		{
			for (int i = 0; i < AIRPLANE_COUNT; ++i)
			{
				CAirplaneIventory pAirplane = new CAirplaneIventory();
				pAirplane.m_iIndex = i + 1;
				m_ListAirplane.Add(pAirplane);
			}

			for (int i = 0; i < MISSION_COUNT; ++i)
			{
				m_ListMission.Add(new CMissionStage());
			}
		}

		private static string GetPath()
		{
			return Path.Combine(Application.persistentDataPath, "UserInfo.json");
		}

		/// <summary>
		/// False when there is no save to read.
		/// </summary>
		public bool Load()
		{
			if (File.Exists(GetPath()) == false)
				return false;

			CUserInfoBase pSave = JsonMapper.ToObject<CUserInfoBase>(File.ReadAllText(GetPath()));
			foreach (FieldInfo pField in typeof(CUserInfoBase).GetFields(BindingFlags.Instance | BindingFlags.Public))
			{
				pField.SetValue(this, pField.GetValue(pSave));
			}
			return true;
		}

		public void Save()
		{
			Directory.CreateDirectory(Application.persistentDataPath);
			File.WriteAllText(GetPath(), JsonMapper.ToJson(this));
		}

		public int GetCashPoint() { return m_iCashPoint; }
		public void SetCashPoint(int iCash) { m_iCashPoint = iCash; }
		public long GetMissionMoney() { return m_lMissionMoney; }
		public void SetMissionMoney(long lMoney) { m_lMissionMoney = lMoney; }
		public int GetStarPoint() { return m_iStarPoint; }
		public void SetStarPoint(int iStar) { m_iStarPoint = iStar; }
		public long GetTotalScore() { return m_lTotalScore; }
		public void SetTotalScore(long lScore) { m_lTotalScore = lScore; }
		public int GetDestroyUnit() { return m_iDestroyUnit; }
		public void SetDestroyUnit(int iUnit) { m_iDestroyUnit = iUnit; }

		public int GetAirPlane() { return m_iAirPlane; }
		public int GetGun() { return m_iGun; }
		public int GetBomb() { return m_iBomb; }
		public int GetRocket() { return m_iRocket; }

		public List<CAirplaneIventory> GetAirplane() { return m_ListAirplane; }

		/// <summary>
		/// iIndex is the inventory entry, the aircraft number less one.
		/// </summary>
		public void AddAirPlane(int iIndex)
		{
			m_ListAirplane[iIndex].m_bHave = true;
		}

		public List<CMissionStage> GetMissionInfo() { return m_ListMission; }

		public int GetMissionScore(int iMission)
		{
			return m_ListMission[iMission].m_iMaxScore;
		}

		/// <summary>
		/// Keeps the best score of the mission.
		/// </summary>
		public void SetMissionClearInfo(int iMission, bool bClear, int iScore)
		{
			m_ListMission[iMission].m_bStageClear = bClear;
			if (iScore > m_ListMission[iMission].m_iMaxScore)
				m_ListMission[iMission].m_iMaxScore = iScore;
		}
	}
}
