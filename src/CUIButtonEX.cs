/*
 * A pressable UI button built on CUIBase. AddButton sets its textures and size and builds its
 * mesh, SetPos places it on screen, and MouseTouchBtnCheck receives press, move and release events
 * to hit-test it, change its look and call the registered delegates. An optional caption made by
 * SetUIText sits on the button and shifts while it is pressed. Only one touch index owns the
 * button at a time; it is kept in m_iTouchIndex, along with the press state, until release or
 * ResetBtnState.
 */
using UnityEngine;

public class CUIButtonEX : CUIBase
{
    /// <summary>
    /// Caption offset from the button centre, in base-resolution units; it is added to half the
    /// original size wherever the caption is placed.
    /// </summary>
    protected float m_fTextPosX;
    protected float m_fTextPosY;
    /// <summary>
    /// Size captured in AddButton. Caption placement uses these, so SetBtnRESize changes the hit
    /// area but leaves the caption where it was.
    /// </summary>
    protected float m_fOriWidth;
    protected float m_fOriHeight;

    protected int m_iNormalTexIndex;
    protected int m_iNormalChildIndex;
    /// <summary>
    /// -1 means there is no pressed texture; a press then tints the button instead.
    /// </summary>
    protected int m_iDownTexIndex;
    protected int m_iDownChildIndex;

    /// <summary>
    /// -1 is idle, 0 just pressed, 1 moved while pressed; move and release events are ignored
    /// unless this is 0 or 1.
    /// </summary>
    private int m_iCurButtonState = -1;
    /// <summary>
    /// Touch that pressed the button; while it is set, events from any other touch index are
    /// rejected.
    /// </summary>
    private int m_iTouchIndex = -1;
    protected DelegateButtonClick m_pButtonClickDelegate;
    protected DelegateButtonMove m_pButtonMoveDelegate;
    protected DelegateButtonUp m_pButtonUpDelegate;
    public bool m_bSound;

    private CUIText m_pUIText;

    public CUIButtonEX()
    {

    }

    public void SetButtonClickDelegate(DelegateButtonClick pDelegate)
    {
        m_pButtonClickDelegate = pDelegate;
    }

    public void SetButtonMoveDelegate(DelegateButtonMove pDelegate)
    {
        m_pButtonMoveDelegate = pDelegate;
    }

    public void SetButtonUpDelegate(DelegateButtonUp pDelegate)
    {
        m_pButtonUpDelegate = pDelegate;
    }

    /// <summary>
    /// Needs AddButton first, since it uses m_pUIObject and the original size. The caption is
    /// parented to the button, centred on it, and given a depth 0.001 less than the button's.
    /// </summary>
    public void SetUIText(int iIndex, int iTblFont, CUIText.enTextFontType enFont, Color pColor)
    {
        m_pUIText = new CUIText();
        m_pUIText.SetParentUI(m_pUserInterface);
        m_pUIText.AddText(iIndex, iTblFont, enFont, pColor, TextAnchor.MiddleCenter, m_fDepth - 0.001f);

        m_pUIText.SetParent(m_pUIObject.transform);
        m_pUIText.SetLocalPos(m_fOriWidth / 2 + m_fTextPosX, m_fOriHeight / 2 + m_fTextPosY);
    }

    /// <summary>
    /// Needs SetUIText first, as m_pUIText is used without a null check.
    /// </summary>
    public void SetTextPos(float fPosX, float fPosY)
    {
        m_fTextPosX = fPosX;
        m_fTextPosY = fPosY;
        m_pUIText.SetLocalPos(m_fOriWidth / 2 + m_fTextPosX, m_fOriHeight / 2 + m_fTextPosY);
    }

    public void SetBtnRESize(float fWidth, float fHeight)
    {
        m_fHeight = fHeight;
        m_fWidth = fWidth;
    }

    public CUIText GetUIText()
    {
        return m_pUIText;
    }





    /// <summary>
    /// Maps a base-resolution position to the screen: pos - pos*(1 - screen/base) equals
    /// pos*screen/base. With base width 1280 and screen width 640, an X of 100 lands at 50. The
    /// unscaled value stays in m_fPosX/m_fPosY for the hit test.
    /// </summary>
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

    public void SetTexIndex(int iNormalTex_1, int iChildIndex_1, int iDownTex_2, int iChildIndex_2)
    {
        m_iTexIndex = iNormalTex_1;
        m_iChildIndex = iChildIndex_1;
        m_iDownTexIndex = iDownTex_2;
        m_iDownChildIndex = iChildIndex_2;
    }


    /// <summary>
    /// Fields are set before CreateMesh, and m_pUIObject is used only after it. Sound is on by
    /// default.
    /// </summary>
    public void AddButton(int iIndex, int iNormalTexID, int iDownTexID, int iNormalChildID, int iDownChildID, int iW, int iH, float fChildDepth)
    {
        m_bSound = true;
        m_fDepth = fChildDepth;
        m_iUIIndex = iIndex;
        m_iNormalTexIndex = iNormalTexID;
        m_iNormalChildIndex = iNormalChildID;
        m_iDownTexIndex = iDownTexID;
        m_iDownChildIndex = iDownChildID;

        m_fWidth = iW;
        m_fHeight = iH;

        m_fOriWidth = m_fWidth;
        m_fOriHeight = m_fHeight;


        CreateMesh("UIBUTTON_", iIndex);

        SetMaterial(m_iNormalTexIndex);
        SetUVRect(m_iNormalTexIndex, m_iNormalChildIndex);

        m_pUIObject.layer = 10;
    }

    /// <summary>
    /// Drops any touch lock and press state and shows the normal texture again, so the next press
    /// starts fresh.
    /// </summary>
    public void ResetBtnState()
    {
        m_iTouchIndex = -1;
        m_iCurButtonState = -1;
        SetMaterial(m_iNormalTexIndex);
        SetUVRect(m_iNormalTexIndex, m_iNormalChildIndex);
    }





    /// <summary>
    /// iClick 0 is press, 1 is move, 2 is release. Returns the button's UI index only for a press
    /// that hits it; every other path returns -1.
    /// </summary>
    public override int MouseTouchBtnCheck(int iClick, int iPosX, int iPosY, int iTouchIndex)
    {

        if (m_bVisible == false)
            return -1;

        if (m_iTouchIndex != -1 && m_iTouchIndex != iTouchIndex)
            return -1;

        // Same screen mapping as SetPos, so the hit box matches where the button is drawn.
        float fScaleDevideX = 1.0f - ((float)Screen.width / GlobalData.g_fBaseWidth);
        float fScaleDevideY = 1.0f - ((float)Screen.height / GlobalData.g_fBaseHeight);


        float fModifyPosX = (m_fPosX) - (m_fPosX) * fScaleDevideX;
        float fModifyPosY = (m_fPosY) - (m_fPosY) * fScaleDevideY;


        float fModifiedBasePointX = fModifyPosX;
        float fModifiedBasePointY = fModifyPosY;

        // Centred buttons use the mapped position as their middle; width and height are used
        // unscaled.
        if (m_bCenter == true)
        {
            fModifiedBasePointX -= m_fWidth / 2;
            fModifiedBasePointY -= m_fHeight / 2;
        }

        switch (iClick)
        {
            case 0:
                // Bounds are strict, so a touch exactly on an edge misses.
                if (iPosX < fModifiedBasePointX + m_fWidth && iPosX > fModifiedBasePointX && iPosY < fModifiedBasePointY + m_fHeight && iPosY > fModifiedBasePointY)
                {

                    m_iTouchIndex = iTouchIndex;
                    m_iCurButtonState = 0;

                    Color color;
                    // CUIText.SetColor copies only the alpha of the given color to the caption.
                    // The caption also shifts by +3 in X and -3 in Y while pressed.
                    if (m_pUIText != null)
                    {
                        color = CMath.GetColor(128, 0, 0, 0);
                        m_pUIText.SetColor(color);
                        m_pUIText.SetLocalPos((m_fOriWidth / 2 + m_fTextPosX) + 3, (m_fOriHeight / 2 + m_fTextPosY) - 3);
                    }

                    if (m_iDownTexIndex != -1)
                    {
                        SetMaterial(m_iDownTexIndex);
                        SetUVRect(m_iDownTexIndex, m_iDownChildIndex);
                    }
                    else
                    {
                        // Without a pressed texture the button is tinted (0.8, 0.8, 0) at alpha
                        // 0.5; release sets it back to opaque white.
                        Color a = Color.green;
                        a.a = 0.5f;
                        a.r = 0.8f;
                        a.g = 0.8f;
                        a.b = 0.0f;
                        SetColor(a);
                    }

                    if (m_bSound == true)
                        CSoundMgr.Instance.PlayFX(0, m_pUIObject);


                    if (m_pButtonClickDelegate != null)
                    {
                        // Converts screen coordinates back to base resolution, the inverse of
                        // SetPos. With base 1280 and screen 640 the factor is 2, so x 50 is
                        // reported as 100.
                        float fX = GlobalData.g_fBaseWidth / Screen.width;
                        float fY = GlobalData.g_fBaseHeight / Screen.height;

                        m_pButtonClickDelegate(iPosX * fX, iPosY * fY);
                    }

                    return m_iUIIndex;
                }
                break;
            case 1:
                // Moves are reported for as long as the press lasts, whether or not the touch is
                // still over the button.
                if (m_iCurButtonState == 0 || m_iCurButtonState == 1)
                {
                    m_iCurButtonState = 1;

                    if (m_pButtonMoveDelegate != null)
                    {
                        float fX = GlobalData.g_fBaseWidth / Screen.width;
                        float fY = GlobalData.g_fBaseHeight / Screen.height;

                        m_pButtonMoveDelegate(iPosX * fX, iPosY * fY);
                    }
                }
                break;
            case 2:
                // A release is accepted even off the button. It frees the touch lock and restores
                // the normal look before the up delegate runs.
                if (m_iCurButtonState == 0 || m_iCurButtonState == 1)
                {
                    m_iTouchIndex = -1;
                    m_iCurButtonState = -1;

                    Color color;
                    if (m_pUIText != null)
                    {
                        color = CMath.GetColor(255, 0, 0, 0);
                        m_pUIText.SetColor(color);
                        m_pUIText.SetLocalPos(m_fOriWidth / 2 + m_fTextPosX, m_fOriHeight / 2 + m_fTextPosY);
                    }

                    // Mirrors the press branch: swaps back to the normal texture when a pressed
                    // texture exists, otherwise resets the tint to opaque white.
                    if (m_iDownTexIndex != -1)
                    {
                        SetMaterial(m_iNormalTexIndex);
                        SetUVRect(m_iNormalTexIndex, m_iNormalChildIndex);
                    }
                    else
                    {
                        Color a = new Color();
                        a.a = 1.0f;
                        a.r = 1.0f;
                        a.g = 1.0f;
                        a.b = 1.0f;
                        SetColor(a);
                    }

                    if (m_pButtonUpDelegate != null)
                    {
                        m_pButtonUpDelegate();
                    }
                }
                break;
        }
        return -1;
    }
}
