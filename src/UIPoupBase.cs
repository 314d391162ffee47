/*
 * A base popup that loads a named CUserInterface on construction, tracks whether it is visible,
 * and clears its UI on ValidPopup.
 */
using UnityEngine;

class UIPoupBase
{
    protected CUserInterface m_pPopup;
    protected bool m_bVIsible;


    public UIPoupBase(string szName)
    {
        m_pPopup = new CUserInterface();
        m_pPopup.LoadUI(szName);
        m_bVIsible = true;
    }

    public virtual void ValidPopup()
    {
        Clear();
    }

    public virtual void SetVisible(bool bActive)
    {
        m_pPopup.SetVisible(bActive);
        m_bVIsible = bActive;
    }
    public void Clear()
    {
        m_pPopup.AllClearUI();
    }
}
