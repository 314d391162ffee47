using UnityEngine;

/// <summary>
/// The mission's objectives and scores on the HUD. For now it brings up the radar when the mission
/// starts; objectives, kills, items and scores are not kept yet, so every score is 0.
/// </summary>
class CInGameMissionInfoMgr
{
	CUserInterface m_pUserInterface;
	int m_iMapIndex;

	public CInGameMissionInfoMgr(CUserInterface pUI, int iMapIndex)
	{
		m_pUserInterface = pUI;
		m_iMapIndex = iMapIndex;
	}

	public void SetNpcObject(CNpcBase pNpc, enNpcType enNpc, bool bEvent) { }
	public void SetDestroyNpc(CNpcBase pNpc, bool bEvent) { }
	public void SetAddItemScore(int iScore) { }

	/// <summary>
	/// Runs when the bullet button has slid in, after SetStatrtGagegBar hid the radar: the radar
	/// comes up.
	/// </summary>
	public void MissionUIStart()
	{
		Singleton<CInGameStageMgr>.Instance.GetUserInteface().GetInGameRadarDot().SetVisible(true);
	}

	public void Update() { }
	public MissionInfoTbl GetMissionTbl(enNpcType enNpc) { return null; }
	public int GetMissionScore() { return 0; }
	public int GetDestroyScore() { return 0; }
	public int GetItemScore() { return 0; }
	public int GetWeaponScore() { return 0; }
	public int GetDestroyNpcScore() { return 0; }
}
