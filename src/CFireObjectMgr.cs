using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The rounds in flight, pooled per kind: each row of Resource/bullet_resource gives a kind's
/// prefab, life time and the count made at load. A pool grows by one round when all of its rounds
/// are flying. The hit tests find a round by its collider.
/// </summary>
class CFireObjectMgr : Singleton<CFireObjectMgr>
{
	GameObject m_pFireObjectRoot;
	Dictionary<int, List<CFireObjectBase>> m_mapFireObject = new Dictionary<int, List<CFireObjectBase>>();
	// Grows only, so a round's index stays unique (the bomb cameras follow a bomb by it).
	int m_iIndexCount;

	public void InitObject()
	{
		m_pFireObjectRoot = new GameObject("FIREOBJECT");

		BulletResourceTable pTable = Singleton<GlobalTableMgr>.Instance.GetBulletResourceTable();
		for (int i = 0; i < pTable.GetSize(); i++)
		{
			BulletResourceTbl pTbl = pTable.GetData(i);
			List<CFireObjectBase> pList = new List<CFireObjectBase>();
			for (int j = 0; j < pTbl.m_iRemainCount; j++)
			{
				pList.Add(CreateObject(pTbl));
			}
			m_mapFireObject.Add(pTbl.m_iIndex, pList);
		}
	}

	CFireObjectBase CreateObject(BulletResourceTbl pTbl)
	{
		CFireObjectBase pFire;
		if (pTbl.m_iIndex == (int)enFireObjectType.enFT_BOMB)
			pFire = new CFireObjectBomb();
		else
			pFire = new CFireObjectBase();

		GameObject pObj = Object.Instantiate(Resources.Load(pTbl.m_szResourceName)) as GameObject;
		pFire.Init(pObj, m_iIndexCount, (enFireObjectType)pTbl.m_iIndex, pTbl.m_fLifeTime, m_pFireObjectRoot.transform);
		m_iIndexCount++;
		return pFire;
	}

	/// <summary>
	/// Fires a round of the kind from vStart along vDir; vTargetPos is where it ends (an AAA shell
	/// bursts there).
	/// </summary>
	public CFireObjectBase AddFireObject(Vector3 vStart, Vector3 vDir, Vector3 vTargetPos, float fSpeed, float fDamage, float fSplash, enFireObjectType enType)
	{
		List<CFireObjectBase> pList = m_mapFireObject[(int)enType];
		CFireObjectBase pFire = null;
		foreach (CFireObjectBase p in pList)
		{
			if (!p.GetActive())
			{
				pFire = p;
				break;
			}
		}

		if (pFire == null)
		{
			pFire = CreateObject(Singleton<GlobalTableMgr>.Instance.GetBulletResourceTable().GetData((int)enType));
			pList.Add(pFire);
		}

		pFire.SetFire(vStart, vDir, vTargetPos, fSpeed, fDamage, fSplash);
		return pFire;
	}

	public void Update()
	{
		foreach (KeyValuePair<int, List<CFireObjectBase>> _p in m_mapFireObject)
		{
			foreach (CFireObjectBase pFire in _p.Value)
			{
				if (pFire.GetActive())
				{
					pFire.Update();
				}
			}
		}
	}

	/// <summary>
	/// The flying round whose collider this is, or null.
	/// </summary>
	public CFireObjectBase FindFireObjectHitTrriger(Collider pCollider)
	{
		foreach (KeyValuePair<int, List<CFireObjectBase>> _p in m_mapFireObject)
		{
			foreach (CFireObjectBase pFire in _p.Value)
			{
				if (pFire.GetActive() && pFire.GetObject() == pCollider.gameObject)
				{
					return pFire;
				}
			}
		}
		return null;
	}

	/// <summary>
	/// The round of this collider hit something.
	/// </summary>
	public void DestroyObject(Collider pCollider)
	{
		CFireObjectBase pFire = FindFireObjectHitTrriger(pCollider);
		if (pFire != null)
		{
			pFire.SetHit();
		}
	}

	public void AllClear()
	{
		m_mapFireObject.Clear();
		Object.Destroy(m_pFireObjectRoot);
	}
}
