/*
 * A textured quad. AddImage stores its depth, index, texture and size, builds the mesh and applies
 * the texture region; SetPos scales its base-resolution position to the current screen, as
 * CUIButtonEX does.
 */
using UnityEngine;

public class CUIImage : CUIBase
{
    protected int m_iNormalTexIndex;
    protected int m_iNormalChildIndex;


    public CUIImage()
    {

    }

    public override void SetPos(float fX, float fY)
    {
        m_fPosX = fX;
        m_fPosY = fY;

        float fScaleDevideX = 1.0f - ((float)Screen.width / GlobalData.g_fBaseWidth);
        float fScaleDevideY = 1.0f - ((float)Screen.height / GlobalData.g_fBaseHeight);


        float fModifyPosX = (m_fPosX) - (m_fPosX) * fScaleDevideX;
        float fModifyPosY = (m_fPosY) - (m_fPosY) * fScaleDevideY;

        m_pUIObject.transform.localScale = new Vector3(m_fLocalScale, m_fLocalScale, m_fLocalScale);
        m_pUIObject.transform.localPosition = new Vector3(fModifyPosX, fModifyPosY, m_fDepth);
    }

    /// <summary>
    /// Call this before SetPos, which uses the m_pUIObject made here by CreateMesh.
    /// </summary>
    public void AddImage(int iIndex, int iTexIndex, int iW, int iH, int iChildIndex, float fZ)
    {

        m_fDepth = fZ;
        m_iUIIndex = iIndex;
        m_iNormalTexIndex = iTexIndex;
        m_iNormalChildIndex = iChildIndex;
        m_fWidth = iW;
        m_fHeight = iH;

        CreateMesh("UIIMAGE_", iIndex);

        m_pUIObject.layer = 10;

        SetMaterial(m_iNormalTexIndex);
        SetUVRect(m_iNormalTexIndex, m_iNormalChildIndex);
    }

}
