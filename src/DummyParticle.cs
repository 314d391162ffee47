using System;
using UnityEngine;
using Random = UnityEngine.Random;

/// <summary>
/// Placeholder whose visibility is the GameObject's active state, with no fade. The alpha field is
/// set but never read here.
/// </summary>
class DummyParticle : CNpcBase
{
    // Constructor
    public DummyParticle()
    {

    }

    public override void SelectionGroup(bool bActive)
    {

    }

    public override void SetActive(bool bActive)
    {
        if (bActive == false)
        {
            SetVisible(false);
        }
        m_bActive = bActive;
    }

    public override void SetVisible(bool bVisible)
    {
        // 현재 상태와 같다면 리턴시킴
        if (m_bVisible == bVisible)
        {
            return;
        }

        m_bVisible = bVisible;
        m_pNpcObject.SetActive(m_bVisible);
    }

    public void SetNpc(GameObject pObj)
    {
        m_pNpcObject = pObj;
        SetActive(true);
        // The flag is forced to true first so that SetVisible(false) is not skipped by the
        // same-state check and really deactivates the object.
        m_bVisible = true;
        SetVisible(false);
        m_bStatic = true;
        m_fAlpha = 255.0f;
    }

    public override void SetHitNPC(Vector3 vDir, Vector3 vPos, float fLength, bool bBomb, int iHit, int iType)
    {

    }

    // Update is called once per frame
    public override void Update()
    {
    }

}
