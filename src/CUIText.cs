/*
 * A text label drawn with a Unity TextMesh, optionally backed by copies of itself that form an
 * outline or a drop shadow. AddText builds the main text from a font table row, then adds eight
 * child copies around it for OUTLINE or one for SHADOW. m_ListTextFont holds those children so
 * SetString and SetColor can keep them in step with the main text. Positions are given at base
 * resolution and scaled to the screen, and so is the text's size.
 */
using UnityEngine;

using System.Collections.Generic;

public class CUIText : CUIBase
{
    public enum enTextFontType : int
    {
        enFont_NORMAL = 0,
        enFont_OUTLINE,
        enFont_SHADOW,
    }

    protected enTextFontType m_enFontType;
    /// <summary>
    /// Font table row chosen in AddText; SetFontTypeOutLine reads it again for each child copy.
    /// </summary>
    protected int m_iOrlFontTble;
    /// <summary>
    /// Holds eight children for outline, one for shadow and none for normal; code indexes this list
    /// according to the font type.
    /// </summary>
    private List<GameObject> m_ListTextFont = new List<GameObject>();

    public string m_szString { get; set; }

    public CUIText()
    {

    }

    /// <summary>
    /// Same as SetPos. Besides the position, the X and Y scales drop by 1 - screen/base: with local
    /// scale 1, base width 1280 and screen width 640, the X scale becomes 0.5.
    /// </summary>
    public void SetLocalPos(float fX, float fY)
    {
        m_fPosX = fX;
        m_fPosY = fY;

        float fScaleDevideX = 1.0f - ((float)Screen.width / GlobalData.g_fBaseWidth);
        float fScaleDevideY = 1.0f - ((float)Screen.height / GlobalData.g_fBaseHeight);


        float fModifyPosX = (m_fPosX) - (m_fPosX) * fScaleDevideX;
        float fModifyPosY = (m_fPosY) - (m_fPosY) * fScaleDevideY;


        m_pUIObject.transform.localScale = new Vector3(m_fLocalScale - fScaleDevideX, m_fLocalScale - fScaleDevideY, m_fLocalScale);
        m_pUIObject.transform.localPosition = new Vector3(fModifyPosX, fModifyPosY, m_fDepth);
    }

    /// <summary>
    /// An estimate: character size times character count, ignoring the width of each glyph.
    /// </summary>
    public override float GetWidth()
    {
        return m_pUIObject.GetComponent<TextMesh>().characterSize * m_pUIObject.GetComponent<TextMesh>().text.Length;
    }

    public override void SetPos(float fX, float fY)
    {
        m_fPosX = fX;
        m_fPosY = fY;

        float fScaleDevideX = 1.0f - ((float)Screen.width / GlobalData.g_fBaseWidth);
        float fScaleDevideY = 1.0f - ((float)Screen.height / GlobalData.g_fBaseHeight);


        float fModifyPosX = (m_fPosX) - (m_fPosX) * fScaleDevideX;
        float fModifyPosY = (m_fPosY) - (m_fPosY) * fScaleDevideY;


        m_pUIObject.transform.localScale = new Vector3(m_fLocalScale - fScaleDevideX, m_fLocalScale - fScaleDevideY, m_fLocalScale);
        m_pUIObject.transform.localPosition = new Vector3(fModifyPosX, fModifyPosY, m_fDepth);
    }

    /// <summary>
    /// Only the alpha is taken from pColor, for the main text and each child copy, so a fade keeps
    /// every mesh's own tint. SetColorText replaces the main text's whole color instead.
    /// </summary>
    public override void SetColor(Color pColor)
    {
        Color color = m_pUIObject.GetComponent<TextMesh>().color;
        color.a = pColor.a;
        m_pUIObject.GetComponent<TextMesh>().color = color;

        if (m_enFontType == enTextFontType.enFont_OUTLINE)
        {
            for (int i = 0; i < m_ListTextFont.Count; ++i)
            {
                color = m_ListTextFont[i].GetComponent<TextMesh>().color;
                color.a = pColor.a;
                m_ListTextFont[i].GetComponent<TextMesh>().color = color;
            }
        }
        else if (m_enFontType == enTextFontType.enFont_SHADOW)
        {
            color = m_ListTextFont[0].GetComponent<TextMesh>().color;
            color.a = pColor.a;
            m_ListTextFont[0].GetComponent<TextMesh>().color = color;
        }
    }

    public void SetColorText(Color pColor)
    {
        m_pUIObject.GetComponent<TextMesh>().color = pColor;
    }

    /// <summary>
    /// Children must show the same string. The outline case writes to exactly eight children, the
    /// count AddText creates.
    /// </summary>
    public void SetString(string szStr)
    {
        m_szString = szStr;
        m_pUIObject.GetComponent<TextMesh>().text = szStr;

        if (m_enFontType == enTextFontType.enFont_OUTLINE)
        {
            for (int i = 0; i < 8; ++i)
            {
                m_ListTextFont[i].GetComponent<TextMesh>().text = szStr;
            }
        }
        else if (m_enFontType == enTextFontType.enFont_SHADOW)
        {
            m_ListTextFont[0].GetComponent<TextMesh>().text = szStr;
        }
    }

    public enTextFontType GetFontType()
    {
        return m_enFontType;
    }

    /// <summary>
    /// m_pUserInterface must be set first with SetParentUI, since fonts come from it. iFontType
    /// picks the font table row; LineColor colours only the outline or shadow children.
    /// </summary>
    public void AddText(int iIndex, int iFontType, enTextFontType enType, Color LineColor, TextAnchor enAnChor, float fDepth)
    {
        m_iUIIndex = iIndex;
        m_fDepth = fDepth;

        m_iOrlFontTble = iFontType;
        m_enFontType = enType;
        m_pUIObject = new GameObject("UITEXT_" + iIndex);

        TextMesh pMsh = m_pUIObject.AddComponent<TextMesh>();


        TextFontTbl Tbl = Singleton<GlobalTableMgr>.Instance.GetTextFontTable().GetData(iFontType);
        pMsh.fontSize = Tbl.m_iFontSize;
        // Character size is half the table's font size.
        pMsh.characterSize = Tbl.m_iFontSize / 2;
        Font font = m_pUserInterface.GetFont(Tbl.m_szFontName);

        // A renderer is added only when none is present, so one is never added twice.
        if (m_pUIObject.GetComponent<MeshRenderer>() == null)
        {
            MeshRenderer pRender = m_pUIObject.AddComponent<MeshRenderer>();
        }

        MeshRenderer mr = m_pUIObject.GetComponent<MeshRenderer>();
        mr.castShadows = false;
        mr.receiveShadows = false;

        pMsh.font = font;
        mr.material = font.material;

        Color color = new Color();
        color.a = Tbl.m_fFontColorA;
        color.r = Tbl.m_fFontColorR;
        color.g = Tbl.m_fFontColorG;
        color.b = Tbl.m_fFontColorB;
        pMsh.color = color;
        pMsh.fontStyle = (FontStyle)Tbl.m_iFontType;
        pMsh.anchor = enAnChor;

        // Eight copies at (1,1), (0,1), (-1,1), (-1,0), (-1,-1), (0,-1), (1,-1) and (1,0), each
        // with Z 0.0001, ring the text. This is the order SetString and SetColor walk through.
        if (enType == enTextFontType.enFont_OUTLINE)
        {
            GameObject pChildMesh = SetFontTypeOutLine(new Vector3(1.0f, 1.0f, 0.0001f), enAnChor, LineColor);
            m_ListTextFont.Add(pChildMesh);
            pChildMesh = SetFontTypeOutLine(new Vector3(0, 1.0f, 0.0001f), enAnChor, LineColor);
            m_ListTextFont.Add(pChildMesh);
            pChildMesh = SetFontTypeOutLine(new Vector3(-1.0f, 1.0f, 0.0001f), enAnChor, LineColor);
            m_ListTextFont.Add(pChildMesh);
            pChildMesh = SetFontTypeOutLine(new Vector3(-1.0f, 0, 0.0001f), enAnChor, LineColor);
            m_ListTextFont.Add(pChildMesh);
            pChildMesh = SetFontTypeOutLine(new Vector3(-1.0f, -1.0f, 0.0001f), enAnChor, LineColor);
            m_ListTextFont.Add(pChildMesh);
            pChildMesh = SetFontTypeOutLine(new Vector3(0, -1.0f, 0.0001f), enAnChor, LineColor);
            m_ListTextFont.Add(pChildMesh);
            pChildMesh = SetFontTypeOutLine(new Vector3(1.0f, -1.0f, 0.0001f), enAnChor, LineColor);
            m_ListTextFont.Add(pChildMesh);
            pChildMesh = SetFontTypeOutLine(new Vector3(1.0f, 0, 0.0001f), enAnChor, LineColor);
            m_ListTextFont.Add(pChildMesh);
        }
        else if (enType == enTextFontType.enFont_SHADOW)
        {
            // The shadow is a single copy offset by (1, -1).
            GameObject pChildMesh = SetFontTypeOutLine(new UnityEngine.Vector3(1.0f, -1.0f, 0.0001f), enAnChor, LineColor);
            m_ListTextFont.Add(pChildMesh);
        }

        m_pUIObject.layer = 10;
    }

    /// <summary>
    /// Builds one child copy with the same font row, style and anchor as the main text but coloured
    /// pColor, then parents it to the main text object.
    /// </summary>
    private GameObject SetFontTypeOutLine(Vector3 vPos, TextAnchor enAnChor, Color pColor)
    {
        GameObject pChildMesh = new GameObject("UITEXT_CHILD");
        TextMesh pChildMsh = pChildMesh.AddComponent<TextMesh>();

        TextFontTbl Tbl = Singleton<GlobalTableMgr>.Instance.GetTextFontTable().GetData(m_iOrlFontTble);
        pChildMsh.fontSize = Tbl.m_iFontSize;
        pChildMsh.characterSize = Tbl.m_iFontSize / 2;
        Font font = m_pUserInterface.GetFont(Tbl.m_szFontName);

        if (pChildMesh.GetComponent<MeshRenderer>() == null)
        {
            MeshRenderer pRender = pChildMesh.AddComponent<MeshRenderer>();
        }
        MeshRenderer mr = pChildMesh.GetComponent<MeshRenderer>();
        mr.castShadows = false;
        mr.receiveShadows = false;


        pChildMsh.font = font;
        mr.material = font.material;

        pChildMsh.color = pColor;
        pChildMsh.fontStyle = (FontStyle)Tbl.m_iFontType;
        pChildMsh.anchor = enAnChor;
        pChildMesh.transform.position = vPos;
        pChildMesh.transform.parent = m_pUIObject.transform;
        pChildMesh.layer = 10;

        return pChildMesh;
    }

}
