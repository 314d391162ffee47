using UnityEngine;

/// <summary>
/// On a mission money or star point item: its amount and colour. The aircraft touching it picks
/// it up (CStaticNpc.SetHitNPC).
/// </summary>
class ItemCollisonPoint : MonoBehaviour
{
	public int m_iPoint;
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
