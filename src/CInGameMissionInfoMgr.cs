using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The mission's objectives and scores. The objectives are the rows of the first stage's mission
/// table (Map_Info's stage resource), each to destroy a count of one NPC type. SetNpcObject counts
/// the targets placed for each objective, SetDestroyNpc the ones destroyed; an objective is done
/// at its count, or when all of its placed targets are gone. Event units count for no objective.
/// The HUD shows the mission's name and up to three objectives with their counts; once every
/// objective is done, Update starts the success path (MISSION COMPLETE, then the results).
/// Scores of the results: mission = the success points of the done objectives plus the unit points
/// of each target destroyed for them; destroy = the points (AI table) of every NPC destroyed;
/// item = what the items picked up add; weapon = the game money of the rounds fired.
/// </summary>
class CInGameMissionInfoMgr
{
	const int MAX_MISSION_UI = 3;

	CUserInterface m_pUserInterface;
	int m_iMapIndex;

	List<MissionInfoTbl> m_ListMission = new List<MissionInfoTbl>();
	List<int> m_ListTargetCount = new List<int>();
	List<int> m_ListDestroyCount = new List<int>();
	bool m_bMissionSuccess;

	int m_iMissionScore;
	int m_iDestroyScore;
	int m_iItemScore;
	int m_iWeaponScore;
	int m_iDestroyNpcCount;

	public CInGameMissionInfoMgr(CUserInterface pUI, int iMapIndex)
	{
		m_pUserInterface = pUI;
		m_iMapIndex = iMapIndex;

		MapInfoTableMgr pMapInfoMgr = Singleton<GlobalTableMgr>.Instance.GetMapInfoTableMgr();
		pMapInfoMgr.SetStageMissionInfo(iMapIndex);
		MissionInfoTable pTable = pMapInfoMgr.GetListMissionInfo(0);
		for (int i = 0; i < pTable.GetSize(); i++)
		{
			m_ListMission.Add(pTable.GetData(i));
			m_ListTargetCount.Add(0);
			m_ListDestroyCount.Add(0);
		}
	}

	/// <summary>
	/// An NPC placed at load: a target of every objective on its type, unless an event unit.
	/// </summary>
	public void SetNpcObject(CNpcBase pNpc, enNpcType enNpc, bool bEvent)
	{
		if (bEvent)
			return;

		for (int i = 0; i < m_ListMission.Count; i++)
		{
			if (m_ListMission[i].m_enNpcTarget == enNpc)
				m_ListTargetCount[i]++;
		}
	}

	/// <summary>
	/// An NPC was destroyed: its points and the kill count go to the destroy score, and, unless an
	/// event unit, it counts for each objective on its type that is not done yet.
	/// </summary>
	public void SetDestroyNpc(CNpcBase pNpc, bool bEvent)
	{
		m_iDestroyNpcCount++;
		m_iDestroyScore += pNpc.GetNpcPoint();

		if (bEvent)
			return;

		for (int i = 0; i < m_ListMission.Count; i++)
		{
			if (m_ListMission[i].m_enNpcTarget != pNpc.GetNpcType() || ISMissionDone(i))
				continue;

			m_ListDestroyCount[i]++;
			m_iMissionScore += m_ListMission[i].m_iUnitPoint;
			if (ISMissionDone(i))
				m_iMissionScore += m_ListMission[i].m_iSuccessPoint;
			SetMissionCount(i);
		}
	}

	public void SetAddItemScore(int iScore)
	{
		m_iItemScore += iScore;
	}

	public void SetAddWeaponScore(int iScore)
	{
		m_iWeaponScore += iScore;
	}

	bool ISMissionDone(int iIndex)
	{
		return m_ListDestroyCount[iIndex] >= GetMissionCount(iIndex);
	}

	/// <summary>
	/// The table's count, but no more than the targets placed.
	/// </summary>
	int GetMissionCount(int iIndex)
	{
		return Mathf.Min(m_ListMission[iIndex].m_iCount, m_ListTargetCount[iIndex]);
	}

	void SetMissionCount(int iIndex)
	{
		if (iIndex >= MAX_MISSION_UI)
			return;

		int iText = (int)CInGameUserInterface.enUITextFont.enTextFont_MISSIONINFOSTRING_1 + iIndex * 3;
		((CUIText)m_pUserInterface.GetUI(enUIType.enUITEXT, iText + 1)).SetString(string.Empty + m_ListDestroyCount[iIndex]);
		((CUIText)m_pUserInterface.GetUI(enUIType.enUITEXT, iText + 2)).SetString("/" + GetMissionCount(iIndex));
	}

	/// <summary>
	/// Runs when the bullet button has slid in, after SetStatrtGagegBar hid the radar: the radar
	/// comes up, and the mission's name and objectives show at the right, one row each: its text,
	/// the targets destroyed and the count needed.
	/// </summary>
	public void MissionUIStart()
	{
		Singleton<CInGameStageMgr>.Instance.GetUserInteface().GetInGameRadarDot().SetVisible(true);

		CUIText pText = (CUIText)m_pUserInterface.GetUI(enUIType.enUITEXT, (int)CInGameUserInterface.enUITextFont.enTextFont_MISSION_INFO);
		pText.SetPos(1240, 540);
		pText.SetVisible(true);

		for (int i = 0; i < m_ListMission.Count && i < MAX_MISSION_UI; i++)
		{
			int iText = (int)CInGameUserInterface.enUITextFont.enTextFont_MISSIONINFOSTRING_1 + i * 3;
			float fPosY = 505 - i * 30;
			pText = (CUIText)m_pUserInterface.GetUI(enUIType.enUITEXT, iText);
			pText.SetString(m_ListMission[i].m_szMissionString);
			pText.SetPos(1160, fPosY);
			pText.SetVisible(true);
			m_pUserInterface.GetUI(enUIType.enUITEXT, iText + 1).SetPos(1195, fPosY);
			m_pUserInterface.GetUI(enUIType.enUITEXT, iText + 1).SetVisible(true);
			m_pUserInterface.GetUI(enUIType.enUITEXT, iText + 2).SetPos(1240, fPosY);
			m_pUserInterface.GetUI(enUIType.enUITEXT, iText + 2).SetVisible(true);
			SetMissionCount(i);
		}
	}

	/// <summary>
	/// Once every objective is done, and the aircraft has not been lost, the stage is told of the
	/// success and MISSION COMPLETE shows; its end opens the results.
	/// </summary>
	public void Update()
	{
		if (m_bMissionSuccess || m_ListMission.Count == 0)
			return;

		for (int i = 0; i < m_ListMission.Count; i++)
		{
			if (!ISMissionDone(i))
				return;
		}

		if (Singleton<CInGameStageMgr>.Instance.GetSceneState() == CInGameStageMgr.enInGameState.enIGS_MISSION_FAIL)
			return;

		m_bMissionSuccess = true;
		Singleton<CInGameStageMgr>.Instance.SetGameSuccess();
		Singleton<CInGameStageMgr>.Instance.GetUserInteface().SetInfoString(m_iMapIndex);
	}

	/// <summary>
	/// The first objective not done yet on the NPC type (the radar shows its targets in its colour),
	/// or null.
	/// </summary>
	public MissionInfoTbl GetMissionTbl(enNpcType enNpc)
	{
		for (int i = 0; i < m_ListMission.Count; i++)
		{
			if (m_ListMission[i].m_enNpcTarget == enNpc && !ISMissionDone(i))
				return m_ListMission[i];
		}
		return null;
	}

	public int GetMissionScore()
	{
		return m_iMissionScore;
	}

	public int GetDestroyScore()
	{
		return m_iDestroyScore;
	}

	public int GetItemScore()
	{
		return m_iItemScore;
	}

	public int GetWeaponScore()
	{
		return m_iWeaponScore;
	}

	/// <summary>
	/// The NPCs destroyed.
	/// </summary>
	public int GetDestroyNpcScore()
	{
		return m_iDestroyNpcCount;
	}
}
