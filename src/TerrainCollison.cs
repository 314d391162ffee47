using UnityEngine;

/// <summary>
/// On the map's terrain: whatever touches the ground goes to CInGameStageMgr.CollisionTerrain (the
/// falling aircraft crashes, bombs and rockets burst, bullets end).
/// </summary>
class TerrainCollison : MonoBehaviour
{
	void OnTriggerEnter(Collider pOther)
	{
		Singleton<CInGameStageMgr>.Instance.CollisionTerrain(pOther);
	}
}
