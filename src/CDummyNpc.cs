/*
 * Wraps a scenery object that ignores hits and selection and fades its mesh in or out when its
 * visibility changes. SetVisible only flips the flag, enables the renderer when showing, and sets
 * m_fAlpha to the opposite end of the fade. Update then moves m_fAlpha toward 255 or 0 at 512 per
 * second and writes it into the material colors. It disables the renderer once a fade-out reaches
 * 0. SetNpc has to run before anything else, because every other path reads m_pNpcObject.
 */
using System;
using UnityEngine;
using Random = UnityEngine.Random;

class CDummyNpc : CNpcBase
{
    // Constructor
    public CDummyNpc()
    {

    }

    public override void SelectionGroup(bool bActive)
    {

    }

    /// <summary>
    /// Hiding happens before the flag is stored, so a deactivated dummy also starts its fade-out.
    /// Activating does not make it visible by itself.
    /// </summary>
    public override void SetActive(bool bActive)
    {
        if(bActive == false)
        {
            SetVisible(false);
        }
        m_bActive = bActive;
    }

    public override void SetVisible(bool bVisible)
    {
        // 현재 상태와 같다면 리턴시킴
        if(m_bVisible == bVisible)
        {
            return;
        }

        m_bVisible = bVisible;
        // Only the show path touches the renderer here. Hiding leaves it enabled, so the fade-out
        // in Update stays on screen until alpha reaches 0.
        if(m_bVisible == true && m_pNpcObject.GetComponent<MeshRenderer>() != null)
            m_pNpcObject.GetComponent<MeshRenderer>().enabled = bVisible;
        // Alpha starts at the far end of the fade: 0 when showing, so Update fades in, and 255
        // when hiding, so Update fades out.
        if(m_bVisible == true)
            m_fAlpha = 0.0f;
        else 
            m_fAlpha = 255.0f;
    }

    public void SetNpc(GameObject pObj)
    {
        m_pNpcObject = pObj;
        m_pNpcObject.GetComponent<MeshRenderer>().enabled = false;
        SetActive(true);
        // m_bVisible is already false, so the SetVisible(false) call below returns at once. With
        // alpha left at 255, the next Update calls run the fade-out branch down to 0 while the
        // renderer stays off.
        m_bVisible = false;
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
        // Visible 상태이고 Alpha 값이 255 가 아니라면 Visible 일때 알파값 증가시킴
        if(m_bVisible == true && ((int)m_fAlpha != 255))
        {
            // 증가 수치는 시간마다
            m_fAlpha += Time.deltaTime * 512.0f;
            // At 512 per second a full 0-to-255 fade takes about 0.5 s; at 60 fps each frame adds
            // about 8.5. Clamping to exactly 255 lets the (int) check above stop this branch.
            if(m_fAlpha >= 255.0f)
            {
                m_fAlpha = 255.0f;
            }

            // A single material is set through material. With several, every material gets the
            // same color, built once.
            if(m_pNpcObject.GetComponent<MeshRenderer>().materials.Length == 1)
            {
                m_pNpcObject.GetComponent<MeshRenderer>().material.color = CMath.GetColor((int)m_fAlpha, 255, 255, 255);
            }
            else
            {
                Color pColor = CMath.GetColor((int)m_fAlpha, 255, 255, 255);
                for(int i = 0; i < m_pNpcObject.GetComponent<MeshRenderer>().materials.Length; i++)
                {
                    m_pNpcObject.GetComponent<MeshRenderer>().materials[i].color = pColor;
                }

            }
        }

        // NPC Visible false 일 경우 Alpha 값 흐려지기
        if(m_bVisible == false && (m_fAlpha != 0))
        {
            m_fAlpha -= Time.deltaTime * 512.0f;
            // Pinning alpha at exactly 0 makes the != 0 check stop this branch, and the renderer
            // is switched off at that point.
            if(m_fAlpha <= 0.0f)
            {
                m_pNpcObject.GetComponent<MeshRenderer>().enabled = false;
                m_fAlpha = 0.0f;
            }

            if(m_pNpcObject.GetComponent<MeshRenderer>().materials.Length == 1)
            {
                m_pNpcObject.GetComponent<MeshRenderer>().material.color = CMath.GetColor((int)m_fAlpha, 255, 255, 255);
            }
            else
            {
                Color pColor = CMath.GetColor((int)m_fAlpha, 255, 255, 255);
                for(int i = 0; i < m_pNpcObject.GetComponent<MeshRenderer>().materials.Length; i++)
                {
                    m_pNpcObject.GetComponent<MeshRenderer>().materials[i].color = pColor;
                }

            }
        }
    }

}
