/*
 * Pools particle instances of one table type. InitParticle pre-creates the cache count;
 * SetRestartParticle hands instances out and grows the list when needed; DeleteParticle destroys
 * an instance only while the pool is larger than its cache. CParticleMgr calls Update each frame
 * and VisibleSentence on its periodic visibility pass.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 파티클 제작.
/// 
/// </summary>
class CParticleObject
{

    /// <summary>
    /// 파티클표 인덱스
    /// </summary>
    int m_iCount = 0;
    int m_iType = 0;
    /// <summary>
    /// Size of the pre-created pool; DeleteParticle never shrinks the list to this count or below.
    /// </summary>
    int m_iCacheCount = 0;
    List<CParticleObj> m_ListParticle = new List<CParticleObj>();


    public CParticleObject()
    {
		
	}

    public void AlllClear()
    {
        foreach (CParticleObj par in m_ListParticle)
        {
            par.AllClear();
        }
        m_ListParticle.Clear();
    }

    public void InitParticle(ParticlcleTbl pTable, int iParentIndex, Transform pParen)
    {
        m_iCacheCount = pTable.m_iCacheCount;
        for (int i = 0; i < m_iCacheCount; ++i)
        {
            SetParticle(pTable, iParentIndex, pParen);
        }
    }

    public CParticleObj SetParticle(ParticlcleTbl pTable, int iParentIndex, Transform pParent)
    {   
        m_iType = pTable.m_iIndex;

        CParticleObj pParticleObj = new CParticleObj();
        // m_iCount only grows, so indices stay unique after deletions and an index is never
        // reused.
        pParticleObj.Set(pTable, m_iCount, iParentIndex);
        pParticleObj.GetTransform().parent = pParent;

        m_ListParticle.Add(pParticleObj);
        ++m_iCount;
        return pParticleObj;
    }

    public CParticleObj SetParticle(ParticlcleTbl pTable, Vector3 vPos, Vector3 vDir, int iParentIndex, Transform pParent)
    {   
         CParticleObj pParticleObj = SetParticle(pTable, iParentIndex, pParent);
         return pParticleObj.SetPlayParticle(vPos, vDir, iParentIndex);

    }

    /// <summary>
    /// Reuses the first inactive entry; only when every entry is active does the pool grow by one
    /// new instance.
    /// </summary>
    public CParticleObj SetRestartParticle(ParticlcleTbl pTable, Vector3 vPos, Vector3 vDir, int iParentIndex, Transform pParent)
    {
        foreach (CParticleObj par in m_ListParticle)
        {
            if (par.GetActive() == false)
            {
                return par.SetPlayParticle(vPos, vDir, iParentIndex);  
            }
        }

        return SetParticle(pTable, vPos, vDir, iParentIndex, pParent);  
    }

    public void DeleteParticle(int iIndex)
    {   
        // With a cache of 3, a list of 3 is left alone and a list of 4 loses the matching
        // instance.
        if (m_ListParticle.Count < m_iCacheCount + 1)
            return;
		
		CParticleObj pParticle = null;
        foreach (CParticleObj par in m_ListParticle)
        {
            if (par.GetIndex() == iIndex)
            {
                pParticle = par;
                break;
            }
        }

        if (pParticle != null)
	    {
            GameObject.Destroy(pParticle.GetObject());
            m_ListParticle.Remove(pParticle);
	    }
    }

    public void SetActive(bool bActive)
    {   
        foreach (CParticleObj par in m_ListParticle)
        {
            par.SetActive(bActive);
        }
    }

    public void VisibleSentence()
    {
        foreach (CParticleObj par in m_ListParticle)
        {
            if (par.GetActive())
            {
                float fDis = Vector3.Distance(par.GetTransform().position, Singleton<CInGameStageMgr>.Instance.GetMain3dCamera().GetTransForm().position);
                
                // Instances 600 units or more from the main camera are not checked and keep their
                // last renderer state.
                if (fDis < 600.0f)
                {
                    par.ISVisible();
                }
            }
        }
    }

    public void Update()
    {   
        // Runs backwards because an instance's Update can remove it from this list through
        // CParticleMgr.DeleteParticle.
        for (int i = m_ListParticle.Count -1; i >= 0; --i)
        {
            m_ListParticle[i].Update();
        }
    }

}
