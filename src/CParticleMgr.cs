//========================================================================
///
/// 파티클 매니져
///
//========================================================================

using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 파티클을 관리하는 클래스입니다.
/// </summary>
class CParticleMgr : Singleton<CParticleMgr>
{

    /// <summary>
    /// Values start at 1 and match the table's m_iIndex, the key that SetParticle and
    /// DeleteParticle look up; CParticleObj compares its type against these.
    /// </summary>
    public enum enTableType
    {
        enTT_MYBULLET = 1,
        enTT_ROCKETBOMB,
        enTT_EXPLOSIONFLAK,
        enTT_MYHIT_1,
        enTT_MYHIT_2,
        enTT_AIR_FIRE,
        enTT_AIR_EXPLOSION,
        enTT_MYDEAD,
        enTT_MYDEAD_SMOKE,
        enTT_NPCAIRGUN_BULLET_EFFECT,
        enTT_NPC_BULLET_EFFECT,
        enTT_NPC_ITEM_GET,
        enTT_NPC_ITEM_USE,
    }
	

    /// <summary>
    /// Parent of every pooled particle instance; destroying it in AllClear takes all of its
    /// children down with it.
    /// </summary>
    GameObject m_pParentParticleObj = null;
	/// <summary>
	/// 파티클 리소스 값.
	/// </summary>
    Dictionary<int, CParticleObject> m_mapParticleResorce = new Dictionary<int, CParticleObject>();
	/// <summary>
	/// Countdown that limits the screen-visibility pass to once every 0.1 seconds.
	/// </summary>
	float m_fVisibleTimer = 0;	

    Dictionary<int, BillboardParticle> m_mapBillboardParticle = new Dictionary<int, BillboardParticle>();

	
	/// <summary>
	/// 파티클 초기화
	/// </summary>
    public void InitParticle()
    {
        m_pParentParticleObj = new GameObject("PARTICLEOBJECT");

        ParticleResourceTable objResourceTable = Singleton<GlobalTableMgr>.Instance.GetParticleResourceTable();

        // If the table is missing, the parent object exists but no pools do, so SetParticle
        // returns null for every type.
        if (objResourceTable == null)
            return;
        // Table rows are read as indices 1 through GetSize(); rows that return null are skipped.
        for (int i = 1; i < objResourceTable.GetSize() + 1; ++i)
        {  
            ParticlcleTbl pTable = objResourceTable.GetData(i);

            if (pTable != null)
            {   
                CParticleObject pParticleObject = new CParticleObject();
                pParticleObject.InitParticle(pTable, -1, m_pParentParticleObj.transform);
                // Keyed by the row's own m_iIndex; Dictionary.Add throws if two rows share an
                // index.
                m_mapParticleResorce.Add(pTable.m_iIndex, pParticleObject);
                
            }
        }

        m_fVisibleTimer = 0.1f;
    }


    public void AllClear()
    {
        foreach (KeyValuePair<int, CParticleObject> pair in m_mapParticleResorce)
        {
            CParticleObject pParticleObj = pair.Value;
            // Each pool clears its instances before the map is emptied and the parent destroyed.
            pParticleObj.AlllClear();
            pParticleObj = null;
        }
        m_mapParticleResorce.Clear();

        GameObject.Destroy(m_pParentParticleObj);
    }

    #region 파티클 제작

	/// <summary>
	/// 파티클 생성
	/// </summary>
	/// <param name="iType">파티클 타입</param>
	/// <param name="vPos">파티클 생성 위치</param>
	/// <returns>파티클 오브젝트</returns>
    public CParticleObj SetParticle(int iType, Vector3 vPos, Vector3 vDir, int iParentIndex)
    {   
        CParticleObject objParticle;

        // Unknown or unloaded types return null without spawning anything.
        if (m_mapParticleResorce.TryGetValue(iType, out objParticle) && objParticle != null)
        {   
            // The row is fetched again so the pool can create a new instance when all cached ones
            // are busy.
            ParticlcleTbl pParticle = Singleton<GlobalTableMgr>.Instance.GetParticleResourceTable().GetData(iType);
            return objParticle.SetRestartParticle(pParticle, vPos, vDir, iParentIndex, m_pParentParticleObj.transform);
        }
        return null;
    }

    public void SetBillboardParticle(int iType, Vector3 vPos)
    {
    }

    public void DeleteParticle(int iType, int iIndex)
    {
		CParticleObject objParticle;

		if (m_mapParticleResorce.TryGetValue(iType, out objParticle) && objParticle != null)
        {
            // The pool only destroys the instance when it holds more than its cache count.
            objParticle.DeleteParticle(iIndex);
        }
    }

	
	/// <summary>
	/// 파티클 업데이트
	/// </summary>
    public void Udpate()
    {
        m_fVisibleTimer = m_fVisibleTimer - Time.deltaTime;
        foreach (KeyValuePair<int, CParticleObject> map in m_mapParticleResorce)
        {
            CParticleObject pARParticleObject = map.Value;
            pARParticleObject.Update();
            // Each pool updates every frame, but the visibility check runs only on frames where
            // the countdown has passed zero.
            if (m_fVisibleTimer < 0.0f)
            {
                pARParticleObject.VisibleSentence();
            }
        }
        // Reset to 0.1 rather than adding the interval, so time overshooting the interval is
        // dropped.
        if (m_fVisibleTimer < 0.0f)
            m_fVisibleTimer = 0.1f;

        foreach (KeyValuePair<int, BillboardParticle> objBill in m_mapBillboardParticle)
        {
            objBill.Value.Update();
        }
        
    }

    #endregion
}
