// TEMPORARY shells so the build compiles; the in-game issues (9, 10) write these for real.
using UnityEngine;
class CMyChar
{
	public static float m_fCurSpeed;
	public void SetChar(string szName, CUserInterface pUI, int a, int b, int c) { }
	public void SetMapDistance(float x, float y) { }
	public void SetStartPoint(Transform t) { }
	public void UpdateChar(float dt) { }
	public void Update() { }
	public void AllClear() { }
	public GameObject GetObject() { return null; }
	public Transform GetTransForm() { return null; }
	public Vector3 GetPos() { return Vector3.zero; }
	public AirCrafTbl GetAirCraftTbl() { return null; }
	public int GetBulletCartrige() { return 0; }
	public enFLIGHTYEP GetFlightType() { return enFLIGHTYEP.enFT_FREE; }
	public void SetFlightType(enFLIGHTYEP e) { }
	public void SetRotX(float f) { }
	public void SetRotY(float f) { }
	public void SetAccel(float f) { }
	public void SetBullet(bool b) { }
	public void SetRocket(bool b) { }
	public void ShotGODBLESS() { }
	public void SetAvoid(int i) { }
	public void SetHealingHP(int i) { }
	public void SetAddRocketCatrige(int i) { }
	public void SetAddGodBlessCatrige(int i) { }
	public void SetAddBulletCatrige(int i) { }
	public void UpdateNpcGageBar(CNpcBase p, float f) { }
	public void SetTargetBombExit() { }
	public void SetDeadFall() { }
	public void SetDeadSound() { }
	public void SetCollisionTerrain() { }
	public void SetLoadingSound() { }
	public void PlayFXStop() { }
}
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
class CInGameMissionInfoMgr
{
	public CInGameMissionInfoMgr(CUserInterface p, int i) { }
	public void SetNpcObject(CNpcBase p, enNpcType t, bool b) { }
	public void SetDestroyNpc(CNpcBase p, bool b) { }
	public void SetAddItemScore(int i) { }
	public void MissionUIStart() { }
	public void Update() { }
	public MissionInfoTbl GetMissionTbl(enNpcType t) { return null; }
	public int GetMissionScore() { return 0; }
	public int GetDestroyScore() { return 0; }
	public int GetItemScore() { return 0; }
	public int GetWeaponScore() { return 0; }
	public int GetDestroyNpcScore() { return 0; }
}
enum enFireObjectType { enFT_NPCBULLET, enFT_NPCBULLET_ROCKET, enFT_AAAGUN }
class NpcCollisonTest : MonoBehaviour { public void SetNpcType(CNpcBase p) { } }
class ItemBoxCollison : MonoBehaviour
{
	public bool m_bBattlePoint, m_bBullet, m_bFuel, m_bGodOnfShield, m_bMissionMoney, m_bRepairKit, m_bRocket;
	public int m_bBulletCount, m_iBattlePointCount, m_iFuelCount, m_iGodOnfShieldCount, m_iMissionMoneyCount, m_iRepairKitCount, m_iRocketCount;
	public Color m_pColor;
	public void SetNpcType(CStaticNpc p) { }
}
class ItemCollisonPoint : MonoBehaviour { public int m_iPoint; public Color m_pColor; public void SetNpcType(CStaticNpc p) { } }
class CFPS { static CFPS s; public float m_fElapsedTime; public static CFPS GetInstance() { return s ?? (s = new CFPS()); } public void Init() { } public void Update() { } }
