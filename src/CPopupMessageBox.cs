/*
 * Runs a modal message box. CPopupMgr.AddPopup builds it and calls PopupInitStart, which shows the
 * button set for the type passed to the constructor, gives all three buttons their handlers, and
 * places the title and message texts at the layout's two areas. The caller then fills the texts
 * with SetString. Delegates are read only inside the click handlers, so they can be set any time
 * before a click. Each click passes -1 to the chosen delegate and then asks the manager to delete
 * this popup by its unique index.
 */
using UnityEngine;

/// <summary>
/// A title and a message with one button (CONFIRM) or two (OKNCANCEL). A click calls the button's
/// delegate, then closes the box. Layout Table/UI/ASHMessageBox: button 0 confirm, 1 OK, 2 cancel;
/// area 0 title, 1 message.
/// </summary>
public class CPopupMessageBox : CPopupBase
{
    public enum enUIButton
    {
        enBTN_CONFIRM = 0,
        enBTN_OK,
        enBTN_CANCEL,
    }

    public enum enUIArea
    {
        enAREA_TITLE = 0,
        enAREA_MESSAGE,
    }

    private enUIPopupMessageBox m_enType;
    private DelegateMessageBox m_pDelegateConfirm;
    private DelegateMessageBox m_pDelegateOK;
    private DelegateMessageBox m_pDelegateCancel;

    private CUIText m_pTitle;
    private CUIText m_pMessage;

    public CPopupMessageBox(enUIPopupMessageBox enType)
    {
        m_enType = enType;
    }

    public void SetDelegateMsgConfirm(DelegateMessageBox pDelegate)
    {
        m_pDelegateConfirm = pDelegate;
    }

    public void SetDelegateMsgOK(DelegateMessageBox pDelegate)
    {
        m_pDelegateOK = pDelegate;
    }

    public void SetDelegateMsgCancel(DelegateMessageBox pDelegate)
    {
        m_pDelegateCancel = pDelegate;
    }

    public override void PopupInitStart()
    {
        // Any type other than CONFIRM shows the OK and cancel pair instead.
        bool bConfirm = m_enType == enUIPopupMessageBox.enUIPopupMessageBox_CONFIRM;

        CUIButtonEX pButton = (CUIButtonEX)GetUI(enUIType.enUIBTN, (int)enUIButton.enBTN_CONFIRM);
        pButton.SetVisible(bConfirm);
        // Hidden buttons still get their handler, so every button is wired whatever the type.
        pButton.SetButtonUpDelegate(OnClickConfirm);

        pButton = (CUIButtonEX)GetUI(enUIType.enUIBTN, (int)enUIButton.enBTN_OK);
        pButton.SetVisible(!bConfirm);
        pButton.SetButtonUpDelegate(OnClickOK);

        pButton = (CUIButtonEX)GetUI(enUIType.enUIBTN, (int)enUIButton.enBTN_CANCEL);
        pButton.SetVisible(!bConfirm);
        pButton.SetButtonUpDelegate(OnClickCancel);

        CUIBase pArea = GetUI(enUIType.enUIAREA, (int)enUIArea.enAREA_TITLE);
        // Text index 0 holds the title and index 1 the message, both in font row 0. The area
        // positions are layout units, cast to int.
        m_pTitle = AddTextFont(0, 0, CUIText.enTextFontType.enFont_SHADOW, (int)pArea.GetPosX(), (int)pArea.GetPosY(), CMath.GetColor(255, 0, 0, 0), TextAnchor.MiddleCenter);
        pArea = GetUI(enUIType.enUIAREA, (int)enUIArea.enAREA_MESSAGE);
        m_pMessage = AddTextFont(1, 0, CUIText.enTextFontType.enFont_SHADOW, (int)pArea.GetPosX(), (int)pArea.GetPosY(), CMath.GetColor(255, 0, 0, 0), TextAnchor.MiddleCenter);
    }

    public void SetString(string szTitle, string szMessage)
    {
        // Needs PopupInitStart to have run first, or both texts are still null.
        m_pTitle.SetString(szTitle);
        m_pMessage.SetString(szMessage);
    }

    private void Close(DelegateMessageBox pDelegate)
    {
        // The delegate always receives -1, so the argument never tells which button was pressed. A
        // null delegate just closes the box.
        if (pDelegate != null)
            pDelegate(-1);

        // Runs after the delegate, so the delegate can still use this popup before ClearPopup
        // removes it.
        Singleton<CPopupMgr>.Instance.DeletePopup(m_iUniqueIndex);
    }

    private void OnClickConfirm()
    {
        Close(m_pDelegateConfirm);
    }

    private void OnClickOK()
    {
        Close(m_pDelegateOK);
    }

    private void OnClickCancel()
    {
        Close(m_pDelegateCancel);
    }
}
