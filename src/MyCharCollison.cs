using UnityEngine;

/// <summary>
/// On the player's aircraft: an NPC round (named NPC...) that touches it shakes the camera, takes
/// its damage from the aircraft's HP and ends. The aircraft's own rounds, which start at its guns,
/// pass.
/// </summary>
class MyCharCollison : MonoBehaviour
{
	void OnTriggerEnter(Collider pOther)
	{
		if (!pOther.name.StartsWith("NPC"))
			return;

		CFireObjectBase pFire = Singleton<CFireObjectMgr>.Instance.FindFireObjectHitTrriger(pOther);
		if (pFire == null)
			return;

		Singleton<CInGameStageMgr>.Instance.GetMain3dCamera().CollisionNPCAttackHit(pOther);
		Singleton<CInGameStageMgr>.Instance.GetMyChar().SetHitDamage((int)pFire.GetDamage());
		Singleton<CFireObjectMgr>.Instance.DestroyObject(pOther);
	}
}
