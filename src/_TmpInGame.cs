// TEMPORARY shells so the build compiles; the in-game issues (9, 10) write these for real.
using UnityEngine;
class CFireObjectBase
{
	public float GetDamage() { return 0; }
	public float GetSplashRange() { return 0; }
	public GameObject GetObject() { return null; }
	public Transform GetTransform() { return null; }
	public int GetIndex() { return 0; }
}
class CFireObjectBomb : CFireObjectBase { }
class CFireObjectMgr : Singleton<CFireObjectMgr>
{
	public void InitObject() { }
	public void Update() { }
	public void AllClear() { }
	public CFireObjectBase AddFireObject(Vector3 a, Vector3 b, Vector3 c, float d, float e, float f, enFireObjectType t) { return null; }
	public CFireObjectBase FindFireObjectHitTrriger(Collider c) { return null; }
	public void DestroyObject(Collider c) { }
}
class NpcCollisonTest : MonoBehaviour { public void SetNpcType(CNpcBase p) { } }
class ItemBoxCollison : MonoBehaviour
{
	public bool m_bBattlePoint, m_bBullet, m_bFuel, m_bGodOnfShield, m_bMissionMoney, m_bRepairKit, m_bRocket;
	public int m_bBulletCount, m_iBattlePointCount, m_iFuelCount, m_iGodOnfShieldCount, m_iMissionMoneyCount, m_iRepairKitCount, m_iRocketCount;
	public Color m_pColor;
	public void SetNpcType(CStaticNpc p) { }
}
class ItemCollisonPoint : MonoBehaviour { public int m_iPoint; public Color m_pColor; public void SetNpcType(CStaticNpc p) { } }
