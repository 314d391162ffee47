using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Open popups, the newest on top and in front; only the top one updates and takes touches.
/// </summary>
public class CPopupMgr : Singleton<CPopupMgr>
{
    private List<CPopupBase> m_ListPopup = new List<CPopupBase>();
    private Transform m_pParent;
    private int m_iUniqueIndex = 0;

    public CPopupMgr()
    {
    }

    public void InitPopup(Transform pParent)
    {
        m_pParent = pParent;
    }

    /// <summary>
    /// Builds the popup at once from szLoadUIName under the camera object szName, so the caller can
    /// fill it right after.
    /// </summary>
    public void AddPopup(CPopupBase pPopup, string szName, string szLoadUIName)
    {
        ++m_iUniqueIndex;
        float fDepth = -20.0f - m_ListPopup.Count * 10.0f;

        pPopup.SetPopup(m_iUniqueIndex, szName, szLoadUIName, m_pParent, fDepth);
        pPopup.PopupInitStart();
        m_ListPopup.Add(pPopup);
    }

    public void DeletePopup(int iUniqueIndex)
    {
        CPopupBase pPopup = m_ListPopup.Find(p => p.GetUniqueIndex() == iUniqueIndex);

        if (pPopup != null)
        {
            pPopup.ClearPopup();
            m_ListPopup.Remove(pPopup);
        }
    }

    public bool ISPopup()
    {
        return m_ListPopup.Count > 0;
    }

    public void Update()
    {
        if (m_ListPopup.Count > 0)
            m_ListPopup[m_ListPopup.Count - 1].OnUpdate();
    }

    /// <summary>
    /// The frame's touches, in screen pixels, go to the top popup.
    /// </summary>
    public void PopupTouch()
    {
        for (int i = 0; i < Input.touchCount; i++)
        {
            Touch pTouch = Input.GetTouch(i);

            if (pTouch.phase == TouchPhase.Began)
                MouseClick(0, (int)pTouch.position.x, (int)pTouch.position.y, pTouch.fingerId);
            else if (pTouch.phase == TouchPhase.Moved)
                MouseClick(1, (int)pTouch.position.x, (int)pTouch.position.y, pTouch.fingerId);
            else if (pTouch.phase == TouchPhase.Ended || pTouch.phase == TouchPhase.Canceled)
                MouseClick(2, (int)pTouch.position.x, (int)pTouch.position.y, pTouch.fingerId);
        }
    }

    public void MouseClick(int iType, int iPosX, int iPosY, int iTouchIndex)
    {
        if (m_ListPopup.Count > 0)
            m_ListPopup[m_ListPopup.Count - 1].MouseTouchBtnCheck(iType, iPosX, iPosY, iTouchIndex);
    }

    public void AllClear()
    {
        foreach (CPopupBase pPopup in m_ListPopup)
            pPopup.ClearPopup();

        m_ListPopup.Clear();
    }
}
