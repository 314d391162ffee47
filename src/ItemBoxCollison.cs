using UnityEngine;

/// <summary>
/// On an item box: what flying through it gives (set on the prefab) and its colour. The aircraft
/// touching it picks it up (CStaticNpc.SetHitNPC).
/// </summary>
class ItemBoxCollison : MonoBehaviour
{
	public bool m_bBattlePoint;
	public bool m_bMissionMoney;
	public bool m_bFuel;
	public bool m_bRepairKit;
	public bool m_bRocket;
	public bool m_bGodOnfShield;
	public bool m_bBullet;

	public int m_iBattlePointCount;
	public int m_iMissionMoneyCount;
	public int m_iFuelCount;
	// Thousandths of the aircraft's HP.
	public int m_iRepairKitCount;
	public int m_iRocketCount;
	public int m_iGodOnfShieldCount;
	public int m_bBulletCount;

	public Color m_pColor;

	CStaticNpc m_pNpc;

	public void SetNpcType(CStaticNpc pNpc)
	{
		m_pNpc = pNpc;
	}

	void OnTriggerEnter(Collider pOther)
	{
		if (m_pNpc != null && pOther.name == "MYCHAR")
		{
			m_pNpc.SetHitNPC();
		}
	}
}
