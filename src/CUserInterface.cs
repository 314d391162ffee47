/*
 * Loads and owns one screen's elements. Init must run first to create the root. LoadUI then feeds
 * the layout file through CSVParser.LoadFile into Parse, one row at a time. Parse builds textures,
 * sub-image rects, images, buttons and areas into per-type dictionaries keyed by each row's index.
 * Rows are read in file order, so a RECT row can only name a TEX row above it. Screens then fetch
 * elements with GetUI, add texts and images from code, and route touches through
 * MouseTouchBtnCheck. AllClearUI destroys the objects, releases each texture by resource name and
 * empties every map.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Globalization;

/// <summary>
/// One screen's UI: a root under "&lt;camera object&gt;/CAMERA" and the elements its layout file
/// names. Layout rows (Table/UI/*), cells by position:
///   TEX,texIndex,resourcePath,sizeX,sizeY
///   RECT,texIndex,childIndex,left,top,right,bottom   (pixels of that texture)
///   IMG,index,x,y,width,height,depth,tex,child,center,visible
///   BTN,index,x,y,width,height,depth,texNormal,childNormal,texDown,childDown,center,visible
///   AREA,index,x,y
/// Positions are layout units from the lower left; depth is the local z, more negative in front;
/// tex -1 draws a plain quad; a texDown of -1 tints the button while pressed.
/// </summary>
public class CUserInterface : CSVParser
{
    /// <summary>
    /// The values match the iType sent by CPopupMgr.PopupTouch: 0 for began, 1 for moved, 2 for
    /// ended or cancelled.
    /// </summary>
    public enum MouseTocuhCheckType
    {
        MTT_TOUCH_DOWN = 0,
        MTT_TOUCH_STAY = 1,
        MTT_TOUCH_UP = 2,
    }

    /// <summary>
    /// The root that elements are parented to. AddElement, AddImage and AddTextFont check it for
    /// null, but SetPos, GetPosX, GetPosY and SetVisible use it directly.
    /// </summary>
    protected CUIBase m_pBaseUI;
    protected float m_fOriDepth;
    protected bool m_bVisible = true;

    private Dictionary<int, CUIImage> m_mapImage = new Dictionary<int, CUIImage>();
    private Dictionary<int, CUIButtonEX> m_mapButton = new Dictionary<int, CUIButtonEX>();
    private Dictionary<int, CUIArea> m_mapArea = new Dictionary<int, CUIArea>();
    private Dictionary<int, CUIText> m_mapText = new Dictionary<int, CUIText>();
    /// <summary>
    /// Keyed by the TEX row's index, which is the number that RECT, IMG and BTN rows refer to.
    /// </summary>
    private Dictionary<int, CTempTextureContainer> m_mapTexture = new Dictionary<int, CTempTextureContainer>();
    /// <summary>
    /// Fonts are cached by resource path, so each font loads once per interface.
    /// </summary>
    private Dictionary<string, Font> m_mapFont = new Dictionary<string, Font>();

    public CUserInterface()
    {
    }

    /// <summary>
    /// Same steps as CPopupBase.SetPopup: the camera object is scaled to screen pixels and the root
    /// goes under its CAMERA child.
    /// </summary>
    public void Init(string szName, float fDepth)
    {
        GameObject pCameraObj = GameObject.Find(szName);
        // Example: on a 720 pixel high screen the scale is 2/720, so 720 pixel units span 2 world
        // units.
        pCameraObj.transform.localScale = new Vector3(1.0f / Screen.height * 2, 1.0f / Screen.height * 2, 1.0f / Screen.height * 2);

        GameObject pObj = GameObject.Find(szName + "/CAMERA");
        m_pBaseUI = new CUIBase();
        m_pBaseUI.CreateObjectEmpty(fDepth);
        m_pBaseUI.SetParent(pObj.transform);
        // The root sits at 0,0 in layout units. If LoadUI runs before Init, AddElement leaves
        // every element unparented.
        m_pBaseUI.SetPos(0, 0);

        m_fOriDepth = fDepth;
    }

    public void LoadUI(string szName)
    {
        LoadFile(szName);
    }

    public override void Parse(string[] inputData)
    {
        // Cell 0 is the row tag, and i walks the other cells in the order the class summary lists.
        // A row with any other tag falls through the switch and is ignored.
        int i = 1;
        switch (inputData[0].Trim())
        {
            case "TEX":
                {
                    CTempTextureContainer pContainer = new CTempTextureContainer();
                    pContainer.iTexIndex = Convert.ToInt32(inputData[i++]);
                    pContainer.szResourceName = inputData[i++];
                    pContainer.iTexSizeX = Convert.ToInt32(inputData[i++]);
                    pContainer.iTexSizeY = Convert.ToInt32(inputData[i++]);
                    // The texture manager loads the texture by resource name, and AllClearUI
                    // releases it by the same name. A repeated texIndex replaces the earlier map
                    // entry.
                    pContainer.m_pTexture = Singleton<UI.CUITextureMgr>.Instance.AddTexture(pContainer.szResourceName);
                    m_mapTexture[pContainer.iTexIndex] = pContainer;
                }
                break;
            case "RECT":
                {
                    // Throws KeyNotFoundException if no TEX row with this index came earlier in
                    // the file.
                    CTempTextureContainer pContainer = m_mapTexture[Convert.ToInt32(inputData[i++])];
                    int iChild = Convert.ToInt32(inputData[i++]);
                    CTempTexRect rect = new CTempTexRect();
                    // Pixels become fractions of the texture size, for example left 64 on a 256
                    // wide texture gives 0.25. The invariant culture makes '.' the decimal point
                    // on any device locale.
                    rect.fRectLeft = Convert.ToSingle(inputData[i++], CultureInfo.InvariantCulture) / pContainer.iTexSizeX;
                    rect.fRectTop = Convert.ToSingle(inputData[i++], CultureInfo.InvariantCulture) / pContainer.iTexSizeY;
                    rect.fRectRight = Convert.ToSingle(inputData[i++], CultureInfo.InvariantCulture) / pContainer.iTexSizeX;
                    rect.fRectBottom = Convert.ToSingle(inputData[i++], CultureInfo.InvariantCulture) / pContainer.iTexSizeY;
                    // Pads the list with nulls so children can arrive in any order. For example,
                    // child 3 arriving first turns an empty list into [null, null, null, rect].
                    while (pContainer.ListRect.Count <= iChild)
                        pContainer.ListRect.Add(null);
                    pContainer.ListRect[iChild] = rect;
                }
                break;
            case "IMG":
            case "BTN":
                {
                    int iIndex = Convert.ToInt32(inputData[i++]);
                    float fX = Convert.ToSingle(inputData[i++], CultureInfo.InvariantCulture);
                    float fY = Convert.ToSingle(inputData[i++], CultureInfo.InvariantCulture);
                    // Width and height must be whole numbers, since Convert.ToInt32 rejects
                    // "12.5", unlike x, y and depth.
                    int iW = Convert.ToInt32(inputData[i++]);
                    int iH = Convert.ToInt32(inputData[i++]);
                    float fDepth = Convert.ToSingle(inputData[i++], CultureInfo.InvariantCulture);
                    int iTex = Convert.ToInt32(inputData[i++]);
                    int iChild = Convert.ToInt32(inputData[i++]);

                    if (inputData[0].Trim() == "IMG")
                    {
                        CUIImage pImage = new CUIImage();
                        pImage.SetParentUI(this);
                        // Only the exact cell "1" counts as centred, and the same rule applies to
                        // the visible cell.
                        pImage.m_bCenter = inputData[i++].Trim() == "1";
                        pImage.AddImage(iIndex, iTex, iW, iH, iChild, fDepth);
                        // The visible cell comes last and is applied after the element is parented
                        // and placed.
                        AddElement(pImage, fX, fY, inputData[i++].Trim() == "1");
                        m_mapImage[iIndex] = pImage;
                    }
                    else
                    {
                        // A BTN row has two extra cells, texDown and childDown, which come before
                        // the centre and visible cells.
                        int iTexDown = Convert.ToInt32(inputData[i++]);
                        int iChildDown = Convert.ToInt32(inputData[i++]);

                        CUIButtonEX pButton = new CUIButtonEX();
                        pButton.SetParentUI(this);
                        pButton.m_bCenter = inputData[i++].Trim() == "1";
                        // AddButton and AddImage take their size, texture and child arguments in
                        // different orders, so the two calls are not interchangeable.
                        pButton.AddButton(iIndex, iTex, iTexDown, iChild, iChildDown, iW, iH, fDepth);
                        AddElement(pButton, fX, fY, inputData[i++].Trim() == "1");
                        m_mapButton[iIndex] = pButton;
                    }
                }
                break;
            case "AREA":
                {
                    // An area gets no object, no parent and no interface link. CUIArea.SetPos only
                    // stores the point, so the point stays in layout units.
                    CUIArea pArea = new CUIArea();
                    int iIndex = Convert.ToInt32(inputData[i++]);
                    pArea.SetPos(Convert.ToSingle(inputData[i++], CultureInfo.InvariantCulture), Convert.ToSingle(inputData[i++], CultureInfo.InvariantCulture));
                    m_mapArea[iIndex] = pArea;
                }
                break;
        }
    }

    private void AddElement(CUIBase pUI, float fX, float fY, bool bVisible)
    {
        // Parenting happens first so that SetPos's localPosition is relative to the root.
        if (m_pBaseUI != null)
            pUI.SetParent(m_pBaseUI.GetObject().transform);

        pUI.SetPos(fX, fY);
        pUI.SetVisible(bVisible);
    }

    public CTempTextureContainer GetTexture(int iTexIndex)
    {
        return m_mapTexture[iTexIndex];
    }

    /// <summary>
    /// The element of that type and index, or null when the layout has none.
    /// </summary>
    public CUIBase GetUI(enUIType enType, int iIndex)
    {
        switch (enType)
        {
            case enUIType.enUIIMG:
                // A missing index returns null instead of throwing, unlike GetTexture. enUIBASE
                // and enUIANI always return null.
                if (m_mapImage.ContainsKey(iIndex)) return m_mapImage[iIndex];
                break;
            case enUIType.enUIBTN:
                if (m_mapButton.ContainsKey(iIndex)) return m_mapButton[iIndex];
                break;
            case enUIType.enUIAREA:
                if (m_mapArea.ContainsKey(iIndex)) return m_mapArea[iIndex];
                break;
            case enUIType.enUITEXT:
                if (m_mapText.ContainsKey(iIndex)) return m_mapText[iIndex];
                break;
        }
        return null;
    }

    public CUIBase GetUI(CUIBase.enUIType enType, int iIndex)
    {
        // The cast keeps the numeric value, so this relies on the member ordering noted on
        // CUIBase.enUIType.
        return GetUI((enUIType)enType, iIndex);
    }

    /// <summary>
    /// An image made by code, under the root; the caller places it.
    /// </summary>
    public CUIImage AddImage(int iIndex, int iTexIndex, int iChildIndex, int iW, int iH, float fDepth)
    {
        // Unlike a layout image, this one is not positioned here. It shares m_mapImage, so a
        // reused index replaces the layout image in lookups.
        CUIImage pImage = new CUIImage();
        pImage.SetParentUI(this);
        pImage.AddImage(iIndex, iTexIndex, iW, iH, iChildIndex, fDepth);

        if (m_pBaseUI != null)
            pImage.SetParent(m_pBaseUI.GetObject().transform);

        m_mapImage[iIndex] = pImage;
        return pImage;
    }

    /// <summary>
    /// A text of font row iFont at (iX, iY); LineColor colours its outline or shadow.
    /// </summary>
    public CUIText AddTextFont(int iIndex, int iFont, CUIText.enTextFontType enType, int iX, int iY, Color LineColor, TextAnchor enAnchor)
    {
        CUIText pText = new CUIText();
        pText.SetParentUI(this);
        pText.AddText(iIndex, iFont, enType, LineColor, enAnchor, -1.0f);

        if (m_pBaseUI != null)
            pText.SetParent(m_pBaseUI.GetObject().transform);

        // Unlike AddImage, a text is placed here, after being parented to the root.
        pText.SetPos(iX, iY);
        m_mapText[iIndex] = pText;
        return pText;
    }

    public Font GetFont(string szName)
    {
        Font pFont;
        // A missing resource caches a null, so a failed font load is not retried.
        if (m_mapFont.TryGetValue(szName, out pFont) == false)
        {
            pFont = (Font)Resources.Load(szName, typeof(Font));
            m_mapFont.Add(szName, pFont);
        }
        return pFont;
    }

    public void SetPos(float fX, float fY)
    {
        m_pBaseUI.SetPos(fX, fY);
    }

    public float GetPosX()
    {
        return m_pBaseUI.GetPosX();
    }

    public float GetPosY()
    {
        return m_pBaseUI.GetPosY();
    }

    /// <summary>
    /// Shows or hides the whole screen; each element keeps its own visibility, and a hidden screen
    /// takes no touches.
    /// </summary>
    public void SetVisible(bool bVisible)
    {
        m_bVisible = bVisible;
        m_pBaseUI.GetObject().SetActive(bVisible);
    }

    /// <summary>
    /// Every button sees the touch, so a button holding it gets its move and release; returns the
    /// first button pressed, or -1.
    /// </summary>
    public int MouseTouchBtnCheck(int iType, int iPosX, int iPosY, int iTouchIndex)
    {
        if (m_bVisible == false)
            return -1;

        int iReturn = -1;
        // Iterates over a copy, so a button handler can add or clear buttons during the loop
        // without breaking the enumeration.
        foreach (CUIButtonEX pButton in new List<CUIButtonEX>(m_mapButton.Values))
        {
            int iIndex = pButton.MouseTouchBtnCheck(iType, iPosX, iPosY, iTouchIndex);
            // The loop does not stop after a hit, so every button still sees the touch. Only the
            // first hit found is returned.
            if (iReturn == -1)
                iReturn = iIndex;
        }
        return iReturn;
    }

    public void Update()
    {
    }

    public void AllClearUI()
    {
        // Areas have no object, so only their map entry is cleared below.
        foreach (CUIImage pUI in m_mapImage.Values) pUI.AllClear();
        foreach (CUIButtonEX pUI in m_mapButton.Values) pUI.AllClear();
        foreach (CUIText pUI in m_mapText.Values) pUI.AllClear();
        foreach (CTempTextureContainer pContainer in m_mapTexture.Values)
            Singleton<UI.CUITextureMgr>.Instance.RemoveTexture(pContainer.szResourceName);

        // The root goes last. Destroying it also destroys any child objects not cleared above.
        if (m_pBaseUI != null)
            m_pBaseUI.AllClear();

        // Emptying the maps lets LoadUI run again. The root object is gone, though, so Init must
        // run again before the next LoadUI.
        m_mapImage.Clear();
        m_mapButton.Clear();
        m_mapArea.Clear();
        m_mapText.Clear();
        m_mapTexture.Clear();
    }
}
