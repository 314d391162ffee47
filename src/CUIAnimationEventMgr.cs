using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Runs UI animation chains: each Update advances every chain, and a finished chain is removed
/// before its done delegate runs, so the delegate may start new ones.
/// </summary>
class CUIAnimationEventMgr : Singleton<CUIAnimationEventMgr>
{
    private List<CAnimationEventBase> m_ListEvent = new List<CAnimationEventBase>();
    private int m_iNextIndex = 0;

    public CUIAnimationEventMgr()
    {
    }

    public int AddEvent(CAnimationEventBase pEvent)
    {
        pEvent.m_iIndex = m_iNextIndex++;
        m_ListEvent.Add(pEvent);
        return pEvent.m_iIndex;
    }

    public void StopEvent(int iIndex)
    {
        m_ListEvent.RemoveAll(p => p.m_iIndex == iIndex);
    }

    public void Update(float fElapsedTime)
    {
        foreach (CAnimationEventBase pEvent in m_ListEvent.ToArray())
        {
            if (m_ListEvent.Contains(pEvent) && pEvent.Update(fElapsedTime) == false)
            {
                m_ListEvent.Remove(pEvent);
                pEvent.OnAnimateDoneDelegate();
            }
        }
    }

    public void AllClear()
    {
        m_ListEvent.Clear();
    }
}
