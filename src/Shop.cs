/*
 * Runs the shop scene: it builds the tab and purchase buttons and the balance labels, keeps three
 * shop pages with one current at a time, and routes touches, popups and store callbacks to them.
 * An in-game purchase goes from a button handler to an OK/Cancel popup, then to an OK delegate
 * that rechecks the stored item, then to a BuyClick method that changes balances. A real-money
 * purchase goes out through an Android activity call and comes back in InAppBuyItemResult or
 * InAppConsumeResult. After a balance change, UpdateInfo redraws the labels and saves, and m_bLock
 * blocks input until a callback clears it.
 */
using System;
using UnityEngine;

/// <summary>
/// Scene behaviour driven by Unity's Start, Update and OnDestroy, plus the SceneBase overrides that
/// receive pause, finish, in-app and Android touch messages as strings.
/// </summary>
internal class Shop : SceneBase
{
    private CUIText m_pTextNickName = null;
    private CUserInterface m_pUserInterface = null;
    /// <summary>
    /// Each tab has a clickable button and a _DISABLE twin; after any tab switch exactly one of
    /// each pair is visible.
    /// </summary>
    private CUIButtonEX m_pAirPlaneTAB = null;
    private CUIButtonEX m_pAirPlaneTAB_DISABLE = null;
    private CUIButtonEX m_pCashTAB = null;
    private CUIButtonEX m_pCashTAB_DISABLE = null;
    private CUIButtonEX m_pMMoneyTAB = null;
    private CUIButtonEX m_pMMoneyTAB_DISABLE = null;
    /// <summary>
    /// Purchase buttons for the store, mission money and cash; every tab switch hides all three.
    /// </summary>
    private CUIButtonEX m_pPurchase = null;
    private CUIButtonEX m_pMMoneyPurchase = null;
    private CUIButtonEX m_pCashPurchase = null;
    private float m_fElapsedTimer = 0.0f;
    private int m_iCurTab = 0;
    /// <summary>
    /// Page whose buttons and touches are live; null only until Start calls BtnClickAirPlaneTab,
    /// after which the tab handlers only ever set it to one of the three pages below.
    /// </summary>
    private ShopBase m_pCurShopBase = null;
    private CShopAirplane m_pShopAirPlane = null;
    private CShopCash m_pShopCash = null;
    private CShopMMoney m_pShopMMoney = null;
    /// <summary>
    /// While true and no popup is open, Update skips touches, the back key and the page update.
    /// UpdateInfo sets it; OnDelegateSaveResult, OnDelegateSaveAuthenticatResult,
    /// OnDelegatePurchaseCancel, InAppBuyItemResult and a failed OK check clear it.
    /// </summary>
    private bool m_bLock = false;
    private CUIText m_pTextStarPoint = null;
    private CUIText m_pTextCashPoint = null;
    private CUIText m_pTextMMMoney = null;
    /// <summary>
    /// Store keys in a fixed order: the selected item index on a page picks the key sent to the
    /// Android purchase call, and the position of a returned key picks the row passed to
    /// GetCashData in InAppConsumeResult.
    /// </summary>
    private string[] m_szShopKey = new string[4]{ "gold_50_0", "gold_110_1", "gold_300_2", "gold_650_3" };
    /// <summary>
    /// Written by SetCurSelectItemIndex; the purchase handlers read the selection from
    /// m_pCurShopBase.GetSelectItem() instead.
    /// </summary>
    private int m_iSelectItem = -1;
    /// <summary>
    /// Name of the item awaiting confirmation, set by the purchase handlers before the OK/Cancel
    /// popup and looked up again in the shop table by the OK delegates; reset after a successful
    /// buy.
    /// </summary>
    private string m_szItemIndex = string.Empty;
    /// <summary>
    /// Table index saved together with m_szItemIndex; the OK delegates go ahead only if the row
    /// found by name has this same index, and -1 means nothing is pending.
    /// </summary>
    private int m_iItemIndex = -1;

    public override void OnPause(string szStr)
    {
    }

    public override void OnResume(string szStr)
    {
    }

    /// <summary>
    /// Finishing the scene quits the whole application.
    /// </summary>
    public override void OnFinish(string szStr)
    {
        Application.Quit();
    }

    /// <summary>
    /// Loading MainMenu replaces this scene, which triggers OnDestroy and its cleanup.
    /// </summary>
    protected void BtnClickDelegateBack()
    {
        Application.LoadLevel("MainMenu");
    }

    /// <summary>
    /// Each tab handler follows the same order: hide all purchase buttons, deactivate the previous
    /// page if it is a different one, make the chosen page current and active, refresh it, then
    /// swap the tab buttons. The chosen tab shows its _DISABLE twin, which Start gives no button-up
    /// delegate, so pressing the open tab does nothing.
    /// </summary>
    protected void BtnClickAirPlaneTab()
    {
        this.SetVisiblePurchase(false);
        this.SetVisibleCash(false);
        this.SetVisibleMMoney(false);
        // The null check covers the first call from Start, when no page is current yet; the
        // reference check avoids deactivating the page that is about to be reactivated.
        if (!object.ReferenceEquals(this.m_pCurShopBase, this.m_pShopAirPlane) && this.m_pCurShopBase != null)
            this.m_pCurShopBase.SetActive(false);
        this.m_pCurShopBase = this.m_pShopAirPlane;
        this.m_pCurShopBase.SetActive(true);
        this.m_pShopAirPlane.UdpateInfo();
        this.m_pAirPlaneTAB.SetVisible(false);
        this.m_pCashTAB.SetVisible(true);
        this.m_pMMoneyTAB.SetVisible(true);
        this.m_pAirPlaneTAB_DISABLE.SetVisible(true);
        this.m_pCashTAB_DISABLE.SetVisible(false);
        this.m_pMMoneyTAB_DISABLE.SetVisible(false);
    }

    /// <summary>
    /// Same steps as BtnClickAirPlaneTab with the cash page made current.
    /// </summary>
    protected void BtnClickCashTab()
    {
        this.SetVisiblePurchase(false);
        this.SetVisibleCash(false);
        this.SetVisibleMMoney(false);
        if (!object.ReferenceEquals(this.m_pCurShopBase, this.m_pShopCash) && this.m_pCurShopBase != null)
            this.m_pCurShopBase.SetActive(false);
        this.m_pCurShopBase = this.m_pShopCash;
        this.m_pCurShopBase.SetActive(true);
        this.m_pShopCash.UdpateInfo();
        this.m_pAirPlaneTAB.SetVisible(true);
        this.m_pCashTAB.SetVisible(false);
        this.m_pMMoneyTAB.SetVisible(true);
        this.m_pAirPlaneTAB_DISABLE.SetVisible(false);
        this.m_pCashTAB_DISABLE.SetVisible(true);
        this.m_pMMoneyTAB_DISABLE.SetVisible(false);
    }

    /// <summary>
    /// Same steps as BtnClickAirPlaneTab with the mission money page made current.
    /// </summary>
    protected void BtnClickMMoneyTab()
    {
        this.SetVisiblePurchase(false);
        this.SetVisibleCash(false);
        this.SetVisibleMMoney(false);
        if (!object.ReferenceEquals(this.m_pCurShopBase, this.m_pShopMMoney) && this.m_pCurShopBase != null)
            this.m_pCurShopBase.SetActive(false);
        this.m_pCurShopBase = this.m_pShopMMoney;
        this.m_pCurShopBase.SetActive(true);
        this.m_pShopMMoney.UdpateInfo();
        this.m_pAirPlaneTAB.SetVisible(true);
        this.m_pCashTAB.SetVisible(true);
        this.m_pMMoneyTAB.SetVisible(false);
        this.m_pAirPlaneTAB_DISABLE.SetVisible(false);
        this.m_pCashTAB_DISABLE.SetVisible(false);
        this.m_pMMoneyTAB_DISABLE.SetVisible(true);
    }

    /// <summary>
    /// Starts a store purchase for the current page's selected item. With nothing selected (-1) it
    /// only shows the select-failure popup; otherwise the selection must be 0 to 3, because it
    /// indexes m_szShopKey directly.
    /// </summary>
    protected void BtnClickPurchase()
    {
        if (this.m_pCurShopBase.GetSelectItem() == -1)
        {
            CPopupMessageBox popupMessageBox = new CPopupMessageBox(enUIPopupMessageBox.enUIPopupMessageBox_CONFIRM);
            Singleton<CPopupMgr>.Instance.AddPopup(popupMessageBox, "MessageBox", "Table/UI/ASHMessageBox");
            popupMessageBox.SetString(Singleton<GlobalTableMgr>.Instance.GetStringMgr().GetGameString("POPUP_MSG_TITLE_PURCHASE_ERROR"), Singleton<GlobalTableMgr>.Instance.GetStringMgr().GetGameString("POPUP_MSG_ITEM_SELECT_FAIL"));
        }
        else
        {
            // Overwrites any pending item name with the store key; a later OK delegate accepts it
            // only if the shop table resolves that key to a row whose index equals m_iItemIndex.
            this.m_szItemIndex = this.m_szShopKey[this.m_pCurShopBase.GetSelectItem()];
            // The store request goes out only on Android; on other platforms SetPuchaseItem still
            // runs, but nothing is sent.
            if (Application.platform == RuntimePlatform.Android)
                AndroidActivity.GetInstance().GetCurActivity().Call("InAppBuyItem_U", this.m_szShopKey[this.m_pCurShopBase.GetSelectItem()]);
            this.m_pCurShopBase.SetPuchaseItem(enPay.enPay_GOOGLE);
        }
    }

    /// <summary>
    /// Runs when OK is pressed on the cash confirmation popup. It looks up m_szItemIndex again and
    /// compares the row's index with m_iItemIndex, so a pending item that changed after the popup
    /// opened is refused. On success it locks input, charges cash through BuyClickPurchaseCash with
    /// bOK true, and clears both pending values.
    /// </summary>
    public void OnDelegatePurchaseGoldOK(int iFlag)
    {
        ShopTbl shopTable = Singleton<GlobalTableMgr>.Instance.GetShopTable().GetStringToTable(this.m_szItemIndex);
        // Covers both a name that no longer resolves and a name that now points at a different row
        // than the one confirmed.
        if (shopTable == null || this.m_iItemIndex != shopTable.m_iIndex)
        {
            this.m_bLock = false;
            CPopupMessageBox popupMessageBox = new CPopupMessageBox(enUIPopupMessageBox.enUIPopupMessageBox_CONFIRM);
            // On the airplane page, the page is hidden while the popup is up, and
            // DelegateMsgBoxConfirm shows it again when the popup is confirmed.
            if (this.m_pCurShopBase.GetShopType() == enShopItem.enItem_AIRPLANE)
            {
                this.m_pShopAirPlane.SetVisible(false);
                popupMessageBox.SetDelegateMsgConfirm(new DelegateMessageBox(this.DelegateMsgBoxConfirm));
            }
            Singleton<CPopupMgr>.Instance.AddPopup(popupMessageBox, "MessageBox", "Table/UI/ASHMessageBox");
            popupMessageBox.SetString(Singleton<GlobalTableMgr>.Instance.GetStringMgr().GetGameString("POPUP_MSG_TITLE_PURCHASE_ERROR"), Singleton<GlobalTableMgr>.Instance.GetStringMgr().GetGameString("POPUP_MSG_ITEM_SELECT_FAIL"));
        }
        else
        {
            if (this.m_pCurShopBase.m_enShopItemType == enShopItem.enItem_AIRPLANE)
                this.m_pShopAirPlane.SetVisible(true);
            // Set before buying; UpdateInfo inside the buy sets it again, and the save callbacks
            // clear it.
            this.m_bLock = true;
            this.BuyClickPurchaseCash(this.m_szItemIndex, 1, true);
            this.m_szItemIndex = string.Empty;
            this.m_iItemIndex = -1;
        }
    }

    /// <summary>
    /// Same check as OnDelegatePurchaseGoldOK, but on success it spends mission money through
    /// BuyClickPurchaseMMoney.
    /// </summary>
    public void OnDelegatePurchaseMMoneyOK(int iFlag)
    {
        ShopTbl shopTable = Singleton<GlobalTableMgr>.Instance.GetShopTable().GetStringToTable(this.m_szItemIndex);
        if (shopTable == null || this.m_iItemIndex != shopTable.m_iIndex)
        {
            this.m_bLock = false;
            CPopupMessageBox popupMessageBox = new CPopupMessageBox(enUIPopupMessageBox.enUIPopupMessageBox_CONFIRM);
            if (this.m_pCurShopBase.GetShopType() == enShopItem.enItem_AIRPLANE)
            {
                this.m_pShopAirPlane.SetVisible(false);
                popupMessageBox.SetDelegateMsgConfirm(new DelegateMessageBox(this.DelegateMsgBoxConfirm));
            }
            Singleton<CPopupMgr>.Instance.AddPopup(popupMessageBox, "MessageBox", "Table/UI/ASHMessageBox");
            popupMessageBox.SetString(Singleton<GlobalTableMgr>.Instance.GetStringMgr().GetGameString("POPUP_MSG_TITLE_PURCHASE_ERROR"), Singleton<GlobalTableMgr>.Instance.GetStringMgr().GetGameString("POPUP_MSG_ITEM_SELECT_FAIL"));
        }
        else
        {
            if (this.m_pCurShopBase.m_enShopItemType == enShopItem.enItem_AIRPLANE)
                this.m_pShopAirPlane.SetVisible(true);
            this.m_bLock = true;
            this.BuyClickPurchaseMMoney(this.m_szItemIndex, 2, true);
            this.m_szItemIndex = string.Empty;
            this.m_iItemIndex = -1;
        }
    }

    /// <summary>
    /// Cancelling only clears the lock; m_szItemIndex and m_iItemIndex keep their values until the
    /// next purchase handler overwrites them.
    /// </summary>
    public void OnDelegatePurchaseCancel(int iFlag)
    {
        this.m_bLock = false;
    }

    /// <summary>
    /// Confirm handler for popups that hid the airplane page; it makes the page visible again.
    /// </summary>
    private void DelegateMsgBoxConfirm(int iFlag)
    {
        this.m_pShopAirPlane.SetVisible(true);
    }

    /// <summary>
    /// Applies a confirmed mission money purchase. Only the airplane page changes anything: it
    /// grants the airplane and subtracts the row's price, so 5000 mission money and a price of 1200
    /// leave 3800. The balance was checked in BtnClickPurchaseMMoney before the popup, not here.
    /// UpdateInfo runs whenever something is selected, including on the cash and mission money
    /// pages, where nothing is bought.
    /// </summary>
    protected void BuyClickPurchaseMMoney(string szItemName, int iFlag, bool bOK)
    {
        if (this.m_pCurShopBase.GetSelectItem() == -1)
        {
            CPopupMessageBox popupMessageBox = new CPopupMessageBox(enUIPopupMessageBox.enUIPopupMessageBox_CONFIRM);
            if (this.m_pCurShopBase.GetShopType() == enShopItem.enItem_AIRPLANE)
            {
                this.m_pShopAirPlane.SetVisible(false);
                popupMessageBox.SetDelegateMsgConfirm(new DelegateMessageBox(this.DelegateMsgBoxConfirm));
            }
            Singleton<CPopupMgr>.Instance.AddPopup(popupMessageBox, "MessageBox", "Table/UI/ASHMessageBox");
            popupMessageBox.SetString(Singleton<GlobalTableMgr>.Instance.GetStringMgr().GetGameString("POPUP_MSG_TITLE_PURCHASE_ERROR"), Singleton<GlobalTableMgr>.Instance.GetStringMgr().GetGameString("POPUP_MSG_ITEM_SELECT_FAIL"));
        }
        else
        {
            switch (this.m_pCurShopBase.m_enShopItemType)
            {
                case enShopItem.enItem_AIRPLANE:
                    ShopTbl shopTable = Singleton<GlobalTableMgr>.Instance.GetShopTable().GetStringToTable(szItemName);
                    // AddAirPlane takes the table value minus one, so a row with value 3 adds the
                    // airplane at position 2.
                    Singleton<UserInfo.UserInfoItem>.Instance.GetUserInfo().AddAirPlane(shopTable.m_iValue - 1);
                    long missionMoney = Singleton<UserInfo.UserInfoItem>.Instance.GetUserInfo().GetMissionMoney() - shopTable.m_iMissionMoney;
                    // The page stays hidden under the success popup, whose confirm delegate shows
                    // it again.
                    this.m_pShopAirPlane.SetVisible(false);
                    Singleton<UserInfo.UserInfoItem>.Instance.GetUserInfo().SetMissionMoney(missionMoney);
                    CPopupMessageBox doneBox = new CPopupMessageBox(enUIPopupMessageBox.enUIPopupMessageBox_CONFIRM);
                    doneBox.SetDelegateMsgConfirm(new DelegateMessageBox(this.DelegateMsgBoxConfirm));
                    Singleton<CPopupMgr>.Instance.AddPopup(doneBox, "MessageBox", "Table/UI/ASHMessageBox");
                    doneBox.SetString(Singleton<GlobalTableMgr>.Instance.GetStringMgr().GetGameString("POPUP_MSG_TITLE_ITEM"), Singleton<GlobalTableMgr>.Instance.GetStringMgr().GetGameString("POPUP_MSG_ITEM_SUC"));
                    break;
                case enShopItem.enItem_CASH:
                    break;
                case enShopItem.enItem_MISSIONMONEY:
                    break;
            }
            this.UpdateInfo();
        }
    }

    /// <summary>
    /// Handler for the mission money purchase button. On the airplane page it reads the selected
    /// row and shows an error popup when the price is above the player's mission money. Otherwise
    /// it stores the row's name and index and opens an OK/Cancel popup wired to
    /// OnDelegatePurchaseMMoneyOK and OnDelegatePurchaseCancel. Other pages do nothing.
    /// </summary>
    protected void BtnClickPurchaseMMoney()
    {
        if (this.m_pCurShopBase.GetSelectItem() == -1)
        {
            CPopupMessageBox popupMessageBox = new CPopupMessageBox(enUIPopupMessageBox.enUIPopupMessageBox_CONFIRM);
            if (this.m_pCurShopBase.GetShopType() == enShopItem.enItem_AIRPLANE)
            {
                this.m_pShopAirPlane.SetVisible(false);
                popupMessageBox.SetDelegateMsgConfirm(new DelegateMessageBox(this.DelegateMsgBoxConfirm));
            }
            Singleton<CPopupMgr>.Instance.AddPopup(popupMessageBox, "MessageBox", "Table/UI/ASHMessageBox");
            popupMessageBox.SetString(Singleton<GlobalTableMgr>.Instance.GetStringMgr().GetGameString("POPUP_MSG_TITLE_PURCHASE_ERROR"), Singleton<GlobalTableMgr>.Instance.GetStringMgr().GetGameString("POPUP_MSG_ITEM_SELECT_FAIL"));
        }
        else
        {
            switch (this.m_pCurShopBase.m_enShopItemType)
            {
                case enShopItem.enItem_AIRPLANE:
                    // Indexed by the page's selection, which cannot be -1 on this branch.
                    ShopTbl airplaneData = Singleton<GlobalTableMgr>.Instance.GetShopTable().GetAirplaneData(this.m_pCurShopBase.GetSelectItem());
                    // Set before the balance check, so a refused purchase still leaves this name
                    // pending while m_iItemIndex keeps its earlier value.
                    this.m_szItemIndex = airplaneData.m_szName;
                    // An equal price and balance pass; a price of 1200 with 1200 mission money
                    // goes on to the confirmation.
                    if (airplaneData.m_iMissionMoney > Singleton<UserInfo.UserInfoItem>.Instance.GetUserInfo().GetMissionMoney())
                    {
                        this.m_pShopAirPlane.SetVisible(false);
                        CPopupMessageBox errorBox = new CPopupMessageBox(enUIPopupMessageBox.enUIPopupMessageBox_CONFIRM);
                        errorBox.SetDelegateMsgConfirm(new DelegateMessageBox(this.DelegateMsgBoxConfirm));
                        Singleton<CPopupMgr>.Instance.AddPopup(errorBox, "MessageBox", "Table/UI/ASHMessageBox");
                        errorBox.SetString(Singleton<GlobalTableMgr>.Instance.GetStringMgr().GetGameString("POPUP_MSG_TITLE_PURCHASE_ERROR"), Singleton<GlobalTableMgr>.Instance.GetStringMgr().GetGameString("MESSAGEBOX_PURCHASE_ERROR_MMONEY"));
                        return;
                    }
                    this.m_pShopAirPlane.SetVisible(false);
                    this.m_iItemIndex = airplaneData.m_iIndex;
                    CPopupMessageBox confirmBox = new CPopupMessageBox(enUIPopupMessageBox.enUIPopupMessageBox_OKNCANCEL);
                    confirmBox.SetDelegateMsgOK(new DelegateMessageBox(this.OnDelegatePurchaseMMoneyOK));
                    confirmBox.SetDelegateMsgCancel(new DelegateMessageBox(this.OnDelegatePurchaseCancel));
                    Singleton<CPopupMgr>.Instance.AddPopup(confirmBox, "MessageBox", "Table/UI/ASHMessageBox");
                    // The popup title is the item name, and the body format gets the name, the
                    // current mission money and the price as arguments 0, 1 and 2.
                    confirmBox.SetString(this.m_szItemIndex, string.Format(Singleton<GlobalTableMgr>.Instance.GetStringMgr().GetGameString("SHOP_PURCHASE_MMONEY_OK"), this.m_szItemIndex, Singleton<UserInfo.UserInfoItem>.Instance.GetUserInfo().GetMissionMoney(), airplaneData.m_iMissionMoney));
                    break;
                case enShopItem.enItem_CASH:
                    break;
                case enShopItem.enItem_MISSIONMONEY:
                    break;
            }
        }
    }

    /// <summary>
    /// Applies a confirmed cash purchase based on the row's own item type, not on the current page.
    /// An airplane row grants the airplane and subtracts m_iCash from cash points. A mission money
    /// row subtracts m_iCash and adds m_iValue to mission money, so 100 cash, a price of 30 and a
    /// value of 500 leave 70 cash and add 500 mission money. UpdateInfo runs even when bOK is
    /// false.
    /// </summary>
    protected void BuyClickPurchaseCash(string szItemName, int iFlag, bool bOK)
    {
        if (bOK)
        {
            ShopTbl shopTable = Singleton<GlobalTableMgr>.Instance.GetShopTable().GetStringToTable(szItemName);
            switch (shopTable.m_enShopItem)
            {
                case enShopItem.enItem_AIRPLANE:
                    this.m_pShopAirPlane.SetVisible(false);
                    Singleton<UserInfo.UserInfoItem>.Instance.GetUserInfo().AddAirPlane(shopTable.m_iValue - 1);
                    // The balance was checked in BtnClickPurchaseCash before the confirmation, so
                    // this subtraction does not check it again.
                    Singleton<UserInfo.UserInfoItem>.Instance.GetUserInfo().SetCashPoint(Singleton<UserInfo.UserInfoItem>.Instance.GetUserInfo().GetCashPoint() - shopTable.m_iCash);
                    CPopupMessageBox airplaneDoneBox = new CPopupMessageBox(enUIPopupMessageBox.enUIPopupMessageBox_CONFIRM);
                    if (this.m_pCurShopBase.GetShopType() == enShopItem.enItem_AIRPLANE)
                    {
                        this.m_pShopAirPlane.SetVisible(false);
                        airplaneDoneBox.SetDelegateMsgConfirm(new DelegateMessageBox(this.DelegateMsgBoxConfirm));
                    }
                    Singleton<CPopupMgr>.Instance.AddPopup(airplaneDoneBox, "MessageBox", "Table/UI/ASHMessageBox");
                    airplaneDoneBox.SetString(Singleton<GlobalTableMgr>.Instance.GetStringMgr().GetGameString("POPUP_MSG_TITLE_ITEM"), Singleton<GlobalTableMgr>.Instance.GetStringMgr().GetGameString("POPUP_MSG_ITEM_SUC"));
                    break;
                case enShopItem.enItem_MISSIONMONEY:
                    Singleton<UserInfo.UserInfoItem>.Instance.GetUserInfo().SetCashPoint(Singleton<UserInfo.UserInfoItem>.Instance.GetUserInfo().GetCashPoint() - shopTable.m_iCash);
                    Singleton<UserInfo.UserInfoItem>.Instance.GetUserInfo().SetMissionMoney(Singleton<UserInfo.UserInfoItem>.Instance.GetUserInfo().GetMissionMoney() + shopTable.m_iValue);
                    CPopupMessageBox mMoneyDoneBox = new CPopupMessageBox(enUIPopupMessageBox.enUIPopupMessageBox_CONFIRM);
                    Singleton<CPopupMgr>.Instance.AddPopup(mMoneyDoneBox, "MessageBox", "Table/UI/ASHMessageBox");
                    mMoneyDoneBox.SetString(Singleton<GlobalTableMgr>.Instance.GetStringMgr().GetGameString("POPUP_MSG_TITLE_ITEM"), Singleton<GlobalTableMgr>.Instance.GetStringMgr().GetGameString("POPUP_MSG_ITEM_SUC"));
                    break;
            }
        }
        this.UpdateInfo();
    }

    /// <summary>
    /// Refreshes the current page and the three balance labels, then saves. Setting m_bLock first
    /// keeps Update from taking input until a save or sign-in callback clears it. "{0:n0}" prints
    /// whole numbers with the current culture's group separator, so 1234567 shows as 1,234,567
    /// where that separator is a comma.
    /// </summary>
    public void UpdateInfo()
    {
        this.m_bLock = true;
        this.m_pCurShopBase.UpdateInfo();
        this.m_pTextStarPoint.SetString(string.Format("{0:n0}", Singleton<UserInfo.UserInfoItem>.Instance.GetUserInfo().GetStarPoint()));
        this.m_pTextMMMoney.SetString(string.Format("{0:n0}", Singleton<UserInfo.UserInfoItem>.Instance.GetUserInfo().GetMissionMoney()));
        this.m_pTextCashPoint.SetString(string.Format("{0:n0}", Singleton<UserInfo.UserInfoItem>.Instance.GetUserInfo().GetCashPoint()));
        this.BtnClickDelegateSaveGame();
    }

    /// <summary>
    /// When the Google Play game service is authenticated, it registers OnDelegateSaveResult and
    /// opens the saved game; otherwise it registers OnDelegateSaveAuthenticatResult and starts
    /// initialisation. In both cases the user info's Save runs at once, without waiting for the
    /// service.
    /// </summary>
    protected void BtnClickDelegateSaveGame()
    {
        if (Singleton<GooglePlayGameService>.Instance.m_bAuthenticate)
        {
            Singleton<GooglePlayGameService>.Instance.SetDelegateServiceEvent(new DelegateGooglePlayService(this.OnDelegateSaveResult));
            Singleton<GooglePlayGameService>.Instance.OpenSavedGame("AirShip_Hunter_SAVE");
        }
        else
        {
            Singleton<GooglePlayGameService>.Instance.SetDelegateAuthenticate(new DelegateGooglePlayService(this.OnDelegateSaveAuthenticatResult));
            Singleton<GooglePlayGameService>.Instance.Init();
        }
        Singleton<UserInfo.UserInfoItem>.Instance.GetUserInfo().Save();
    }

    /// <summary>
    /// After a successful sign-in it calls the save again, which now takes the authenticated path;
    /// the lock is cleared right after that call returns, whether or not sign-in succeeded.
    /// </summary>
    protected void OnDelegateSaveAuthenticatResult(bool bFlag)
    {
        if (bFlag)
            this.BtnClickDelegateSaveGame();
        this.m_bLock = false;
    }

    /// <summary>
    /// A failed save shows an error popup and a successful one shows nothing; the lock is cleared
    /// in both cases.
    /// </summary>
    protected void OnDelegateSaveResult(bool bFlag)
    {
        if (!bFlag)
        {
            CPopupMessageBox popupMessageBox = new CPopupMessageBox(enUIPopupMessageBox.enUIPopupMessageBox_CONFIRM);
            Singleton<CPopupMgr>.Instance.AddPopup(popupMessageBox, "MessageBox", "Table/UI/ASHMessageBox");
            popupMessageBox.SetString(Singleton<GlobalTableMgr>.Instance.GetStringMgr().GetGameString("POPUP_MSG_TITLE_ERROR_SAVE"), Singleton<GlobalTableMgr>.Instance.GetStringMgr().GetGameString("SAVE_GAME_FAIL"));
        }
        this.m_bLock = false;
    }

    /// <summary>
    /// Handler for the cash purchase button. The airplane and mission money pages each read their
    /// selected row and show an error popup when its cash price exceeds cash points. Otherwise they
    /// store the row's name and index and open an OK/Cancel popup wired to
    /// OnDelegatePurchaseGoldOK. Other pages do nothing.
    /// </summary>
    protected void BtnClickPurchaseCash()
    {
        if (this.m_pCurShopBase.GetSelectItem() == -1)
        {
            CPopupMessageBox popupMessageBox = new CPopupMessageBox(enUIPopupMessageBox.enUIPopupMessageBox_CONFIRM);
            Singleton<CPopupMgr>.Instance.AddPopup(popupMessageBox, "MessageBox", "Table/UI/ASHMessageBox");
            popupMessageBox.SetString(Singleton<GlobalTableMgr>.Instance.GetStringMgr().GetGameString("POPUP_MSG_TITLE_PURCHASE_ERROR"), Singleton<GlobalTableMgr>.Instance.GetStringMgr().GetGameString("POPUP_MSG_ITEM_SELECT_FAIL"));
        }
        else
        {
            switch (this.m_pCurShopBase.m_enShopItemType)
            {
                case enShopItem.enItem_AIRPLANE:
                    ShopTbl airplaneData = Singleton<GlobalTableMgr>.Instance.GetShopTable().GetAirplaneData(this.m_pCurShopBase.GetSelectItem());
                    this.m_szItemIndex = airplaneData.m_szName;
                    if (airplaneData.m_iCash > Singleton<UserInfo.UserInfoItem>.Instance.GetUserInfo().GetCashPoint())
                    {
                        CPopupMessageBox airplaneErrorBox = new CPopupMessageBox(enUIPopupMessageBox.enUIPopupMessageBox_CONFIRM);
                        if (this.m_pCurShopBase.GetShopType() == enShopItem.enItem_AIRPLANE)
                        {
                            this.m_pShopAirPlane.SetVisible(false);
                            airplaneErrorBox.SetDelegateMsgConfirm(new DelegateMessageBox(this.DelegateMsgBoxConfirm));
                        }
                        Singleton<CPopupMgr>.Instance.AddPopup(airplaneErrorBox, "MessageBox", "Table/UI/ASHMessageBox");
                        airplaneErrorBox.SetString(Singleton<GlobalTableMgr>.Instance.GetStringMgr().GetGameString("POPUP_MSG_TITLE_PURCHASE_ERROR"), Singleton<GlobalTableMgr>.Instance.GetStringMgr().GetGameString("MESSAGEBOX_PURCHASE_ERROR_CASH"));
                        return;
                    }
                    this.m_pShopAirPlane.SetVisible(false);
                    this.m_iItemIndex = airplaneData.m_iIndex;
                    CPopupMessageBox airplaneConfirmBox = new CPopupMessageBox(enUIPopupMessageBox.enUIPopupMessageBox_OKNCANCEL);
                    Singleton<CPopupMgr>.Instance.AddPopup(airplaneConfirmBox, "MessageBox", "Table/UI/ASHMessageBox");
                    airplaneConfirmBox.SetDelegateMsgOK(new DelegateMessageBox(this.OnDelegatePurchaseGoldOK));
                    airplaneConfirmBox.SetDelegateMsgCancel(new DelegateMessageBox(this.OnDelegatePurchaseCancel));
                    airplaneConfirmBox.SetString(this.m_szItemIndex, string.Format(Singleton<GlobalTableMgr>.Instance.GetStringMgr().GetGameString("SHOP_PURCHASE_GOLD_OK"), this.m_szItemIndex, Singleton<UserInfo.UserInfoItem>.Instance.GetUserInfo().GetCashPoint(), airplaneData.m_iCash));
                    break;
                case enShopItem.enItem_MISSIONMONEY:
                    // The cast throws InvalidCastException if the current page reporting this type
                    // is not a CShopMMoney.
                    CShopMMoney mMoneyShop = (CShopMMoney)this.m_pCurShopBase;
                    ShopTbl mMoneyData = Singleton<GlobalTableMgr>.Instance.GetShopTable().GetMMoneyData(mMoneyShop.GetSelectItem());
                    // Writes the selected index and the row name to the Unity console, joined by
                    // "||".
                    Debug.Log(mMoneyShop.GetSelectItem().ToString() + "||" + mMoneyData.m_szName);
                    this.m_szItemIndex = mMoneyData.m_szName;
                    if (mMoneyData.m_iCash > Singleton<UserInfo.UserInfoItem>.Instance.GetUserInfo().GetCashPoint())
                    {
                        CPopupMessageBox mMoneyErrorBox = new CPopupMessageBox(enUIPopupMessageBox.enUIPopupMessageBox_CONFIRM);
                        Singleton<CPopupMgr>.Instance.AddPopup(mMoneyErrorBox, "MessageBox", "Table/UI/ASHMessageBox");
                        mMoneyErrorBox.SetString(Singleton<GlobalTableMgr>.Instance.GetStringMgr().GetGameString("POPUP_MSG_TITLE_PURCHASE_ERROR"), Singleton<GlobalTableMgr>.Instance.GetStringMgr().GetGameString("MESSAGEBOX_PURCHASE_ERROR_CASH"));
                        return;
                    }
                    this.m_iItemIndex = mMoneyData.m_iIndex;
                    CPopupMessageBox mMoneyConfirmBox = new CPopupMessageBox(enUIPopupMessageBox.enUIPopupMessageBox_OKNCANCEL);
                    mMoneyConfirmBox.SetDelegateMsgOK(new DelegateMessageBox(this.OnDelegatePurchaseGoldOK));
                    mMoneyConfirmBox.SetDelegateMsgCancel(new DelegateMessageBox(this.OnDelegatePurchaseCancel));
                    Singleton<CPopupMgr>.Instance.AddPopup(mMoneyConfirmBox, "MessageBox", "Table/UI/ASHMessageBox");
                    mMoneyConfirmBox.SetString(this.m_szItemIndex, string.Format(Singleton<GlobalTableMgr>.Instance.GetStringMgr().GetGameString("SHOP_PURCHASE_GOLD_OK"), this.m_szItemIndex, Singleton<UserInfo.UserInfoItem>.Instance.GetUserInfo().GetCashPoint(), mMoneyData.m_iCash));
                    break;
            }
        }
    }

    /// <summary>
    /// Each of the three SetVisible methods shows or hides one purchase button; every tab switch
    /// hides all three.
    /// </summary>
    public void SetVisibleCash(bool bVisible)
    {
        this.m_pCashPurchase.SetVisible(bVisible);
    }

    public void SetVisiblePurchase(bool bVisible)
    {
        this.m_pPurchase.SetVisible(bVisible);
    }

    public void SetVisibleMMoney(bool bVisible)
    {
        this.m_pMMoneyPurchase.SetVisible(bVisible);
    }

    /// <summary>
    /// Only stores the index in m_iSelectItem.
    /// </summary>
    public void SetCurSelectItemIndex(int iIndex)
    {
        this.m_iSelectItem = iIndex;
    }

    /// <summary>
    /// Builds the scene once. Tables are loaded first when not yet active, because every label and
    /// button string comes from them. Next the UI is loaded and its buttons and areas are fetched
    /// by casting the nested enums to int. The three pages are then created inactive, sounds are
    /// set up, and the popup manager is attached before the airplane tab opens as the default page.
    /// </summary>
    private void Start()
    {
        // Kept in a local because it also decides, further down, whether sounds are loaded fresh
        // or only reset.
        bool tableActive = Singleton<GlobalTableMgr>.Instance.GetTableActive();
        if (!tableActive)
            Singleton<GlobalTableMgr>.Instance.SetTableScript();
        this.m_pUserInterface = new CUserInterface();
        this.m_pUserInterface.Init("UICAMERA", -9f);
        this.m_pUserInterface.LoadUI("Table/UI/ASHShop");
        ((CUIButtonEX)this.m_pUserInterface.GetUI(enUIType.enUIBTN, (int)enUIButton.enBTN_BACK)).SetButtonUpDelegate(new DelegateButtonUp(this.BtnClickDelegateBack));
        BtnStringTbl airplaneTabString = Singleton<GlobalTableMgr>.Instance.GetStringMgr().GetBtnString("BTN_SHOP_TAB_AIRPLANE");
        // Colour taken from the airplane tab string and used for every button label below.
        Color tabColor = CMath.GetColor(airplaneTabString.m_iColorA, airplaneTabString.m_iColorR, airplaneTabString.m_iColorG, airplaneTabString.m_iColorB);
        this.m_pAirPlaneTAB = (CUIButtonEX)this.m_pUserInterface.GetUI(enUIType.enUIBTN, (int)enUIButton.enBTN_TAB_AIRPLANE_TAB);
        this.m_pAirPlaneTAB.SetButtonUpDelegate(new DelegateButtonUp(this.BtnClickAirPlaneTab));
        this.m_pAirPlaneTAB.SetUIText(0, airplaneTabString.m_iFont, CUIText.enTextFontType.enFont_SHADOW, tabColor);
        this.m_pAirPlaneTAB.GetUIText().SetString(airplaneTabString.szMsg);
        this.m_pAirPlaneTAB.SetVisible(false);
        // The disabled twins get the same text as their tabs but no button-up delegate.
        this.m_pAirPlaneTAB_DISABLE = (CUIButtonEX)this.m_pUserInterface.GetUI(enUIType.enUIBTN, (int)enUIButton.enBTN_TAB_AIRPLANE_DISABLE);
        this.m_pAirPlaneTAB_DISABLE.SetUIText(0, airplaneTabString.m_iFont, CUIText.enTextFontType.enFont_SHADOW, tabColor);
        this.m_pAirPlaneTAB_DISABLE.GetUIText().SetString(airplaneTabString.szMsg);
        BtnStringTbl cashTabString = Singleton<GlobalTableMgr>.Instance.GetStringMgr().GetBtnString("BTN_SHOP_TAB_CASH");
        this.m_pCashTAB = (CUIButtonEX)this.m_pUserInterface.GetUI(enUIType.enUIBTN, (int)enUIButton.enBTN_TAB_CASH_TAB);
        this.m_pCashTAB.SetButtonUpDelegate(new DelegateButtonUp(this.BtnClickCashTab));
        this.m_pCashTAB.SetUIText(0, cashTabString.m_iFont, CUIText.enTextFontType.enFont_SHADOW, tabColor);
        this.m_pCashTAB.GetUIText().SetString(cashTabString.szMsg);
        this.m_pCashTAB_DISABLE = (CUIButtonEX)this.m_pUserInterface.GetUI(enUIType.enUIBTN, (int)enUIButton.enBTN_TAB_CASH_DISABLE);
        this.m_pCashTAB_DISABLE.SetUIText(0, cashTabString.m_iFont, CUIText.enTextFontType.enFont_SHADOW, tabColor);
        this.m_pCashTAB_DISABLE.GetUIText().SetString(cashTabString.szMsg);
        this.m_pCashTAB_DISABLE.SetVisible(false);
        BtnStringTbl mMoneyTabString = Singleton<GlobalTableMgr>.Instance.GetStringMgr().GetBtnString("BTN_SHOP_TAB_MMONEY");
        this.m_pMMoneyTAB = (CUIButtonEX)this.m_pUserInterface.GetUI(enUIType.enUIBTN, (int)enUIButton.enBTN_TAB_MMONEY_TAB);
        this.m_pMMoneyTAB.SetButtonUpDelegate(new DelegateButtonUp(this.BtnClickMMoneyTab));
        this.m_pMMoneyTAB.SetUIText(0, mMoneyTabString.m_iFont, CUIText.enTextFontType.enFont_SHADOW, tabColor);
        this.m_pMMoneyTAB.GetUIText().SetString(mMoneyTabString.szMsg);
        this.m_pMMoneyTAB_DISABLE = (CUIButtonEX)this.m_pUserInterface.GetUI(enUIType.enUIBTN, (int)enUIButton.enBTN_TAB_MMONEY_DISABLE);
        this.m_pMMoneyTAB_DISABLE.SetUIText(0, mMoneyTabString.m_iFont, CUIText.enTextFontType.enFont_SHADOW, tabColor);
        this.m_pMMoneyTAB_DISABLE.GetUIText().SetString(mMoneyTabString.szMsg);
        this.m_pMMoneyTAB_DISABLE.SetVisible(false);
        BtnStringTbl purchaseString = Singleton<GlobalTableMgr>.Instance.GetStringMgr().GetBtnString("BTN_SHOP_PURCHASE");
        this.m_pPurchase = (CUIButtonEX)this.m_pUserInterface.GetUI(enUIType.enUIBTN, (int)enUIButton.enBTN_TAB_PURCHASE);
        this.m_pPurchase.SetButtonUpDelegate(new DelegateButtonUp(this.BtnClickPurchase));
        this.m_pPurchase.SetUIText(0, purchaseString.m_iFont, CUIText.enTextFontType.enFont_SHADOW, tabColor);
        this.m_pPurchase.GetUIText().SetString(purchaseString.szMsg);
        BtnStringTbl mMoneyPurchaseString = Singleton<GlobalTableMgr>.Instance.GetStringMgr().GetBtnString("BTN_SHOP_PURCHASE_MMONEY");
        this.m_pMMoneyPurchase = (CUIButtonEX)this.m_pUserInterface.GetUI(enUIType.enUIBTN, (int)enUIButton.enBTN_TAB_MMONEYPURCHASE);
        this.m_pMMoneyPurchase.SetButtonUpDelegate(new DelegateButtonUp(this.BtnClickPurchaseMMoney));
        this.m_pMMoneyPurchase.SetUIText(0, mMoneyPurchaseString.m_iFont, CUIText.enTextFontType.enFont_SHADOW, tabColor);
        this.m_pMMoneyPurchase.GetUIText().SetString(mMoneyPurchaseString.szMsg);
        BtnStringTbl cashPurchaseString = Singleton<GlobalTableMgr>.Instance.GetStringMgr().GetBtnString("BTN_SHOP_PURCHASE_CASH");
        this.m_pCashPurchase = (CUIButtonEX)this.m_pUserInterface.GetUI(enUIType.enUIBTN, (int)enUIButton.enBTN_TAB_CASHPURCHASE);
        this.m_pCashPurchase.SetButtonUpDelegate(new DelegateButtonUp(this.BtnClickPurchaseCash));
        this.m_pCashPurchase.SetUIText(0, cashPurchaseString.m_iFont, CUIText.enTextFontType.enFont_SHADOW, tabColor);
        this.m_pCashPurchase.GetUIText().SetString(cashPurchaseString.szMsg);
        CUIBase curStateArea = this.m_pUserInterface.GetUI(enUIType.enUIAREA, (int)enUIArea.enAREA_CURSTATE);
        BtnStringTbl shopString = Singleton<GlobalTableMgr>.Instance.GetStringMgr().GetBtnString("BTN_SHOP_SHOP");
        Color textColor = CMath.GetColor(shopString.m_iColorA, shopString.m_iColorR, shopString.m_iColorG, shopString.m_iColorB);
        // The heading is centred on the current state area's position; the three balance labels
        // below are right-aligned to theirs.
        this.m_pUserInterface.AddTextFont((int)enUIText.enTEXT_CURSTATE, 1, CUIText.enTextFontType.enFont_SHADOW, (int)curStateArea.GetPosX(), (int)curStateArea.GetPosY(), textColor, TextAnchor.MiddleCenter).SetString(shopString.szMsg);
        CUIBase starPointArea = this.m_pUserInterface.GetUI(enUIType.enUIAREA, (int)enUIArea.enAREA_STARPOINT);
        this.m_pTextStarPoint = this.m_pUserInterface.AddTextFont((int)enUIText.enTEXT_STARPOINT, 12, CUIText.enTextFontType.enFont_SHADOW, (int)starPointArea.GetPosX(), (int)starPointArea.GetPosY(), textColor, TextAnchor.MiddleRight);
        this.m_pTextStarPoint.SetString(string.Format("{0:n0}", Singleton<UserInfo.UserInfoItem>.Instance.GetUserInfo().GetStarPoint()));
        CUIBase mMoneyArea = this.m_pUserInterface.GetUI(enUIType.enUIAREA, (int)enUIArea.enAREA_MISSIONMONEY);
        this.m_pTextMMMoney = this.m_pUserInterface.AddTextFont((int)enUIText.enTEXT_MISSIONMONEY, 13, CUIText.enTextFontType.enFont_SHADOW, (int)mMoneyArea.GetPosX(), (int)mMoneyArea.GetPosY(), textColor, TextAnchor.MiddleRight);
        this.m_pTextMMMoney.SetString(string.Format("{0:n0}", Singleton<UserInfo.UserInfoItem>.Instance.GetUserInfo().GetMissionMoney()));
        CUIBase cashPointArea = this.m_pUserInterface.GetUI(enUIType.enUIAREA, (int)enUIArea.enAREA_CASHPOINT);
        this.m_pTextCashPoint = this.m_pUserInterface.AddTextFont((int)enUIText.enTEXT_CASHPOINT, 11, CUIText.enTextFontType.enFont_SHADOW, (int)cashPointArea.GetPosX(), (int)cashPointArea.GetPosY(), textColor, TextAnchor.MiddleRight);
        this.m_pTextCashPoint.SetString(string.Format("{0:n0}", Singleton<UserInfo.UserInfoItem>.Instance.GetUserInfo().GetCashPoint()));
        // Each page gets this scene through Init and starts inactive; BtnClickAirPlaneTab at the
        // end activates the first.
        this.m_pShopAirPlane = new CShopAirplane();
        this.m_pShopAirPlane.Init(this);
        this.m_pShopAirPlane.SetActive(false);
        this.m_pShopCash = new CShopCash();
        this.m_pShopCash.Init(this);
        this.m_pShopCash.SetActive(false);
        this.m_pShopMMoney = new CShopMMoney();
        this.m_pShopMMoney.Init(this);
        this.m_pShopMMoney.SetActive(false);
        Color debugColor = CMath.GetColor(byte.MaxValue, 0, byte.MaxValue, byte.MaxValue);
        this.m_pDebugText = this.m_pUserInterface.AddTextFont(1000, 10, CUIText.enTextFontType.enFont_SHADOW, 20, 250, debugColor, TextAnchor.MiddleLeft);
        // On a first load, every sound effect is loaded by index from 0 to the table size minus
        // one; when the tables were already active, only the existing sound objects are reset.
        if (!tableActive)
        {
            SoundFXTable soundFx = Singleton<GlobalTableMgr>.Instance.GetSoundInfoTableMgr().GetSoundFX();
            Singleton<CSoundMgr>.Instance.Init();
            for (int iIndex = 0; iIndex < soundFx.GetSize(); ++iIndex)
                Singleton<CSoundMgr>.Instance.LoadFX(iIndex);
        }
        else
            Singleton<CSoundMgr>.Instance.ResetSoundObject();
        this.SetVisiblePurchase(false);
        this.SetVisibleCash(false);
        this.SetVisibleMMoney(false);
        // GameObject.Find returns null when UICAMERA/CAMERA is missing, and reading transform from
        // null then throws, so that object must exist in the scene.
        Singleton<CPopupMgr>.Instance.InitPopup(GameObject.Find("UICAMERA/CAMERA").transform);
        // Opens the airplane tab last so that every button, label and page it touches already
        // exists.
        this.BtnClickAirPlaneTab();
    }

    /// <summary>
    /// Handles a consumed store purchase reported as JSON. A Result other than 0 ends here with no
    /// popup. Otherwise the Sku is searched for in m_szShopKey, and its position picks the cash
    /// table row whose m_iValue is added to cash points; a Sku equal to the third key adds
    /// GetCashData(2).m_iValue. The success popup is shown after the search whether or not a key
    /// matched.
    /// </summary>
    public override void InAppConsumeResult(string szString)
    {
        if (Convert.ToInt32(LitJson.JsonMapper.ToObject(szString)["Result"].ToString()) != 0)
            return;
        string sku = LitJson.JsonMapper.ToObject(szString)["Sku"].ToString();
        int index = 0;
        while (index < this.m_szShopKey.Length)
        {
            if (this.m_szShopKey[index] == sku)
            {
                Singleton<UserInfo.UserInfoItem>.Instance.GetUserInfo().SetCashPoint(Singleton<UserInfo.UserInfoItem>.Instance.GetUserInfo().GetCashPoint() + Singleton<GlobalTableMgr>.Instance.GetShopTable().GetCashData(index).m_iValue);
                // UpdateInfo also locks input and calls the save, so the credited cash is saved
                // straight away.
                this.UpdateInfo();
                break;
            }
            ++index;
        }
        CPopupMessageBox popupMessageBox = new CPopupMessageBox(enUIPopupMessageBox.enUIPopupMessageBox_CONFIRM);
        Singleton<CPopupMgr>.Instance.AddPopup(popupMessageBox, "MessageBox", "Table/UI/ASHMessageBox");
        popupMessageBox.SetString(Singleton<GlobalTableMgr>.Instance.GetStringMgr().GetGameString("POPUP_MSG_TITLE_ITEM"), Singleton<GlobalTableMgr>.Instance.GetStringMgr().GetGameString("POPUP_MSG_ITEM_SUC"));
    }

    public override void InAppInitResult(string szString)
    {
    }

    /// <summary>
    /// Handles the result code from the store purchase call; Convert.ToInt32 throws FormatException
    /// for a non-numeric string. The lock is cleared first, then -1005 shows the cancel text and
    /// every other value shows the failure text.
    /// </summary>
    public override void InAppBuyItemResult(string strResult)
    {
        int iResult = Convert.ToInt32(strResult);
        this.m_bLock = false;
        switch (iResult)
        {
            case -1005:
                CPopupMessageBox cancelBox = new CPopupMessageBox(enUIPopupMessageBox.enUIPopupMessageBox_CONFIRM);
                Singleton<CPopupMgr>.Instance.AddPopup(cancelBox, "MessageBox", "Table/UI/ASHMessageBox");
                cancelBox.SetString(Singleton<GlobalTableMgr>.Instance.GetStringMgr().GetGameString("POPUP_MSG_TITLE_ITEM"), Singleton<GlobalTableMgr>.Instance.GetStringMgr().GetGameString("POPUP_MSG_ITEM_CANCEL"));
                break;
            default:
                CPopupMessageBox failBox = new CPopupMessageBox(enUIPopupMessageBox.enUIPopupMessageBox_CONFIRM);
                Singleton<CPopupMgr>.Instance.AddPopup(failBox, "MessageBox", "Table/UI/ASHMessageBox");
                failBox.SetString(Singleton<GlobalTableMgr>.Instance.GetStringMgr().GetGameString("POPUP_MSG_TITLE_ITEM"), Singleton<GlobalTableMgr>.Instance.GetStringMgr().GetGameString("POPUP_MSG_ITEM_FAIL"));
                break;
        }
    }

    /// <summary>
    /// Open popups take all input. Otherwise, unless locked, the Android back key leaves the scene.
    /// If it is not pressed, each touch goes to the UI with phase code 0 for Began, 1 for Moved and
    /// 2 for Ended or Canceled, and the current page is updated. Stationary touches are not passed
    /// on.
    /// </summary>
    private void Update()
    {
        if (Singleton<CPopupMgr>.Instance.ISPopup())
        {
            Singleton<CPopupMgr>.Instance.Update();
            Singleton<CPopupMgr>.Instance.PopupTouch();
        }
        else
        {
            if (this.m_bLock)
                return;
            if (Application.platform == RuntimePlatform.Android && Input.GetKeyUp(KeyCode.Escape) && !Singleton<CPopupMgr>.Instance.ISPopup())
            {
                this.BtnClickDelegateBack();
            }
            else
            {
                for (int index = 0; index < Input.touchCount; ++index)
                {
                    Touch touch = Input.GetTouch(index);
                    Vector2 pos = touch.position;
                    if (touch.phase == TouchPhase.Began)
                        this.m_pUserInterface.MouseTouchBtnCheck(0, (int)pos.x, (int)pos.y, touch.fingerId);
                    else if (touch.phase == TouchPhase.Moved)
                        this.m_pUserInterface.MouseTouchBtnCheck(1, (int)pos.x, (int)pos.y, touch.fingerId);
                    else if (touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled)
                        this.m_pUserInterface.MouseTouchBtnCheck(2, (int)pos.x, (int)pos.y, touch.fingerId);
                }
                if (this.m_pCurShopBase == null)
                    return;
                this.m_pCurShopBase.Update();
            }
        }
    }

    /// <summary>
    /// Tears down in order: popups, background music, each page, the UI, shared textures, then
    /// unused assets, and finally destroys this component.
    /// </summary>
    public void OnDestroy()
    {
        Singleton<CPopupMgr>.Instance.AllClear();
        Singleton<CSoundMgr>.Instance.StopBGM();
        this.m_pShopAirPlane.AllClear();
        this.m_pShopCash.AllClear();
        this.m_pShopMMoney.AllClear();
        this.m_pUserInterface.AllClearUI();
        Singleton<UI.CUITextureMgr>.Instance.AllClear();
        Resources.UnloadUnusedAssets();
        UnityEngine.Object.Destroy(this);
    }

    /// <summary>
    /// Expects at least five fields separated by '_'; fields 1 to 4 are parsed as type, touch
    /// index, x and y, and fewer fields throw IndexOutOfRangeException. Y is flipped against the
    /// screen height, so on a screen 1080 pixels high a y of 100 becomes 980.
    /// </summary>
    public override void OnAndroidTouchEvent(string szStr)
    {
        string[] strArray = szStr.Split('_');
        int iType = Convert.ToInt32(strArray[1]);
        int iTouchIndex = Convert.ToInt32(strArray[2]);
        int iPosX = Convert.ToInt32(strArray[3]);
        int iPosY = Screen.height - Convert.ToInt32(strArray[4]);
    }

    /// <summary>
    /// Scales the position by base size over screen size before the UI hit test, using the same
    /// phase codes 0, 1 and 2 as Update; other codes reach only the page. The current page receives
    /// the unscaled position.
    /// </summary>
    public void OnTouchEvent(int iType, int iTouchIndex, int iPosX, int iPosY)
    {
        float fScaleX = GlobalData.g_fBaseWidth / Screen.width;
        float fScaleY = GlobalData.g_fBaseHeight / Screen.height;
        Vector2 pos = new Vector2(iPosX * fScaleX, iPosY * fScaleY);
        switch (iType)
        {
            case 0:
                this.m_pUserInterface.MouseTouchBtnCheck(0, (int)pos.x, (int)pos.y, iTouchIndex);
                break;
            case 1:
                this.m_pUserInterface.MouseTouchBtnCheck(1, (int)pos.x, (int)pos.y, iTouchIndex);
                break;
            case 2:
                this.m_pUserInterface.MouseTouchBtnCheck(2, (int)pos.x, (int)pos.y, iTouchIndex);
                break;
        }
        if (this.m_pCurShopBase == null)
            return;
        this.m_pCurShopBase.OnTouchEvent(iType, iTouchIndex, iPosX, iPosY);
    }

    /// <summary>
    /// These enums are cast to int to fetch UI elements, so reordering their members changes which
    /// element each name refers to.
    /// </summary>
    public enum enUIArea
    {
        enAREA_CURSTATE,
        enAREA_STARPOINT,
        enAREA_MISSIONMONEY,
        enAREA_CASHPOINT,
    }

    /// <summary>
    /// Cast to int as button ids in Start; the member order decides which UI button each name
    /// fetches.
    /// </summary>
    public enum enUIButton
    {
        enBTN_BACK,
        enBTN_TAB_AIRPLANE_TAB,
        enBTN_TAB_CASH_TAB,
        enBTN_TAB_MMONEY_TAB,
        enBTN_TAB_PURCHASE,
        enBTN_TAB_MMONEYPURCHASE,
        enBTN_TAB_CASHPURCHASE,
        enBTN_TAB_AIRPLANE_DISABLE,
        enBTN_TAB_CASH_DISABLE,
        enBTN_TAB_MMONEY_DISABLE,
    }

    public enum enUIImage
    {
        enIMG_BASE,
        enIMG_BASE_BG,
    }

    /// <summary>
    /// Values become the text ids passed to AddTextFont in Start.
    /// </summary>
    public enum enUIText
    {
        enTEXT_CURSTATE,
        enTEXT_STARPOINT,
        enTEXT_MISSIONMONEY,
        enTEXT_CASHPOINT,
    }
}
