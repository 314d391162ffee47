using UnityEngine;

/// <summary>
/// On an NPC: the player's rounds that touch it. A bullet takes its damage from the NPC and shows
/// it as a hit number; a rocket or bomb bursts and hurts the NPC's group within its splash range
/// (CNpcMgr.SetHitBomb). The round then ends. The aircraft itself touching the NPC brings it down
/// (SetCollDead). NPC rounds (named NPC...) pass through, and so does anything once the NPC is
/// going down.
/// </summary>
class NpcCollisonTest : MonoBehaviour
{
	CNpcBase m_pNpc;

	public void SetNpcType(CNpcBase pNpc)
	{
		m_pNpc = pNpc;
	}

	void OnTriggerEnter(Collider pOther)
	{
		if (m_pNpc == null || m_pNpc.ISDead() || m_pNpc.GetDesdRiging())
			return;

		if (pOther.name == "MYCHAR")
		{
			m_pNpc.SetCollDead();
			return;
		}

		if (pOther.name.StartsWith("NPC"))
			return;

		CFireObjectBase pFire = Singleton<CFireObjectMgr>.Instance.FindFireObjectHitTrriger(pOther);
		if (pFire == null)
			return;

		if (pOther.name.Contains("Bullet"))
		{
			m_pNpc.SetHitNPC(pFire.GetTransform().forward, pFire.GetTransform().position, 0, false, (int)pFire.GetDamage(), (int)enShotType.enST_SHOOT);
			Singleton<CNpcMgr>.Instance.SetHitNumber(string.Empty + (int)pFire.GetDamage(), pFire.GetTransform().position);
		}
		else if (pOther.name.Contains("Rocket"))
		{
			Singleton<CNpcMgr>.Instance.SetHitBomb(pFire, pOther, m_pNpc, 2);
		}
		else if (pOther.name.Contains("Bomb"))
		{
			Singleton<CNpcMgr>.Instance.SetHitBomb(pFire, pOther, m_pNpc, 0);
		}
		Singleton<CFireObjectMgr>.Instance.DestroyObject(pOther);
	}
}
