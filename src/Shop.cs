using System;
using UnityEngine;

internal class Shop : SceneBase
{
    private CUIText m_pTextNickName = (CUIText)null;
    private CUserInterface m_pUserInterface = (CUserInterface)null;
    private CUIButtonEX m_pAirPlaneTAB = (CUIButtonEX)null;
    private CUIButtonEX m_pAirPlaneTAB_DISABLE = (CUIButtonEX)null;
    private CUIButtonEX m_pCashTAB = (CUIButtonEX)null;
    private CUIButtonEX m_pCashTAB_DISABLE = (CUIButtonEX)null;
    private CUIButtonEX m_pMMoneyTAB = (CUIButtonEX)null;
    private CUIButtonEX m_pMMoneyTAB_DISABLE = (CUIButtonEX)null;
    private CUIButtonEX m_pPurchase = (CUIButtonEX)null;
    private CUIButtonEX m_pMMoneyPurchase = (CUIButtonEX)null;
    private CUIButtonEX m_pCashPurchase = (CUIButtonEX)null;
    private float m_fElapsedTimer = 0.0f;
    private int m_iCurTab = 0;
    private ShopBase m_pCurShopBase = (ShopBase)null;
    private CShopAirplane m_pShopAirPlane = (CShopAirplane)null;
    private CShopCash m_pShopCash = (CShopCash)null;
    private CShopMMoney m_pShopMMoney = (CShopMMoney)null;
    private bool m_bLock = false;
    private CUIText m_pTextStarPoint = (CUIText)null;
    private CUIText m_pTextCashPoint = (CUIText)null;
    private CUIText m_pTextMMMoney = (CUIText)null;
    private string[] m_szShopKey = new string[4]{ "gold_50_0", "gold_110_1", "gold_300_2", "gold_650_3" };
    private int m_iSelectItem = -1;
    private string m_szItemIndex = string.Empty;
    private int m_iItemIndex = -1;

    public override void OnPause(string szStr)
    {
    }

    public override void OnResume(string szStr)
    {
    }

    public override void OnFinish(string szStr)
    {
        Application.Quit();
    }

    protected void BtnClickDelegateBack()
    {
        Application.LoadLevel("MainMenu");
    }

    protected void BtnClickAirPlaneTab()
    {
        this.SetVisiblePurchase(false);
        this.SetVisibleCash(false);
        this.SetVisibleMMoney(false);
        if (!object.ReferenceEquals((object)this.m_pCurShopBase, (object)this.m_pShopAirPlane) && this.m_pCurShopBase != null)
            this.m_pCurShopBase.SetActive(false);
        this.m_pCurShopBase = (ShopBase)this.m_pShopAirPlane;
        this.m_pCurShopBase.SetActive(true);
        this.m_pShopAirPlane.UdpateInfo();
        this.m_pAirPlaneTAB.SetVisible(false);
        this.m_pCashTAB.SetVisible(true);
        this.m_pMMoneyTAB.SetVisible(true);
        this.m_pAirPlaneTAB_DISABLE.SetVisible(true);
        this.m_pCashTAB_DISABLE.SetVisible(false);
        this.m_pMMoneyTAB_DISABLE.SetVisible(false);
    }

    protected void BtnClickCashTab()
    {
        this.SetVisiblePurchase(false);
        this.SetVisibleCash(false);
        this.SetVisibleMMoney(false);
        if (!object.ReferenceEquals((object)this.m_pCurShopBase, (object)this.m_pShopCash) && this.m_pCurShopBase != null)
            this.m_pCurShopBase.SetActive(false);
        this.m_pCurShopBase = (ShopBase)this.m_pShopCash;
        this.m_pCurShopBase.SetActive(true);
        this.m_pShopCash.UdpateInfo();
        this.m_pAirPlaneTAB.SetVisible(true);
        this.m_pCashTAB.SetVisible(false);
        this.m_pMMoneyTAB.SetVisible(true);
        this.m_pAirPlaneTAB_DISABLE.SetVisible(false);
        this.m_pCashTAB_DISABLE.SetVisible(true);
        this.m_pMMoneyTAB_DISABLE.SetVisible(false);
    }

    protected void BtnClickMMoneyTab()
    {
        this.SetVisiblePurchase(false);
        this.SetVisibleCash(false);
        this.SetVisibleMMoney(false);
        if (!object.ReferenceEquals((object)this.m_pCurShopBase, (object)this.m_pShopMMoney) && this.m_pCurShopBase != null)
            this.m_pCurShopBase.SetActive(false);
        this.m_pCurShopBase = (ShopBase)this.m_pShopMMoney;
        this.m_pCurShopBase.SetActive(true);
        this.m_pShopMMoney.UdpateInfo();
        this.m_pAirPlaneTAB.SetVisible(true);
        this.m_pCashTAB.SetVisible(true);
        this.m_pMMoneyTAB.SetVisible(false);
        this.m_pAirPlaneTAB_DISABLE.SetVisible(false);
        this.m_pCashTAB_DISABLE.SetVisible(false);
        this.m_pMMoneyTAB_DISABLE.SetVisible(true);
    }

    protected void BtnClickPurchase()
    {
        if (this.m_pCurShopBase.GetSelectItem() == -1)
        {
            CPopupMessageBox popupMessageBox = new CPopupMessageBox(enUIPopupMessageBox.enUIPopupMessageBox_CONFIRM);
            Singleton<CPopupMgr>.Instance.AddPopup((CPopupBase)popupMessageBox, "MessageBox", "Table/UI/ASHMessageBox");
            popupMessageBox.SetString(Singleton<GlobalTableMgr>.Instance.GetStringMgr().GetGameString("POPUP_MSG_TITLE_PURCHASE_ERROR"), Singleton<GlobalTableMgr>.Instance.GetStringMgr().GetGameString("POPUP_MSG_ITEM_SELECT_FAIL"));
        }
        else
        {
            this.m_szItemIndex = this.m_szShopKey[this.m_pCurShopBase.GetSelectItem()];
            if (Application.platform == RuntimePlatform.Android)
                AndroidActivity.GetInstance().GetCurActivity().Call("InAppBuyItem_U", (object)this.m_szShopKey[this.m_pCurShopBase.GetSelectItem()]);
            this.m_pCurShopBase.SetPuchaseItem(enPay.enPay_GOOGLE);
        }
    }

    public void OnDelegatePurchaseGoldOK(int iFlag)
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
            Singleton<CPopupMgr>.Instance.AddPopup((CPopupBase)popupMessageBox, "MessageBox", "Table/UI/ASHMessageBox");
            popupMessageBox.SetString(Singleton<GlobalTableMgr>.Instance.GetStringMgr().GetGameString("POPUP_MSG_TITLE_PURCHASE_ERROR"), Singleton<GlobalTableMgr>.Instance.GetStringMgr().GetGameString("POPUP_MSG_ITEM_SELECT_FAIL"));
        }
        else
        {
            if (this.m_pCurShopBase.m_enShopItemType == enShopItem.enItem_AIRPLANE)
                this.m_pShopAirPlane.SetVisible(true);
            this.m_bLock = true;
            this.BuyClickPurchaseCash(this.m_szItemIndex, 1, true);
            this.m_szItemIndex = string.Empty;
            this.m_iItemIndex = -1;
        }
    }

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
            Singleton<CPopupMgr>.Instance.AddPopup((CPopupBase)popupMessageBox, "MessageBox", "Table/UI/ASHMessageBox");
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

    public void OnDelegatePurchaseCancel(int iFlag)
    {
        this.m_bLock = false;
    }

    private void DelegateMsgBoxConfirm(int iFlag)
    {
        this.m_pShopAirPlane.SetVisible(true);
    }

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
            Singleton<CPopupMgr>.Instance.AddPopup((CPopupBase)popupMessageBox, "MessageBox", "Table/UI/ASHMessageBox");
            popupMessageBox.SetString(Singleton<GlobalTableMgr>.Instance.GetStringMgr().GetGameString("POPUP_MSG_TITLE_PURCHASE_ERROR"), Singleton<GlobalTableMgr>.Instance.GetStringMgr().GetGameString("POPUP_MSG_ITEM_SELECT_FAIL"));
        }
        else
        {
            switch (this.m_pCurShopBase.m_enShopItemType)
            {
                case enShopItem.enItem_AIRPLANE:
                    ShopTbl shopTable = Singleton<GlobalTableMgr>.Instance.GetShopTable().GetStringToTable(szItemName);
                    Singleton<UserInfo.UserInfoItem>.Instance.GetUserInfo().AddAirPlane(shopTable.m_iValue - 1);
                    long num1 = Singleton<UserInfo.UserInfoItem>.Instance.GetUserInfo().GetMissionMoney();
                    long missionMoney = num1 - (long)shopTable.m_iMissionMoney;
                    this.m_pShopAirPlane.SetVisible(false);
                    Singleton<UserInfo.UserInfoItem>.Instance.GetUserInfo().SetMissionMoney(missionMoney);
                    CPopupMessageBox doneBox = new CPopupMessageBox(enUIPopupMessageBox.enUIPopupMessageBox_CONFIRM);
                    doneBox.SetDelegateMsgConfirm(new DelegateMessageBox(this.DelegateMsgBoxConfirm));
                    Singleton<CPopupMgr>.Instance.AddPopup((CPopupBase)doneBox, "MessageBox", "Table/UI/ASHMessageBox");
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
            Singleton<CPopupMgr>.Instance.AddPopup((CPopupBase)popupMessageBox, "MessageBox", "Table/UI/ASHMessageBox");
            popupMessageBox.SetString(Singleton<GlobalTableMgr>.Instance.GetStringMgr().GetGameString("POPUP_MSG_TITLE_PURCHASE_ERROR"), Singleton<GlobalTableMgr>.Instance.GetStringMgr().GetGameString("POPUP_MSG_ITEM_SELECT_FAIL"));
        }
        else
        {
            switch (this.m_pCurShopBase.m_enShopItemType)
            {
                case enShopItem.enItem_AIRPLANE:
                    CShopAirplane pCurShopBase1 = (CShopAirplane)this.m_pCurShopBase;
                    ShopTbl airplaneData = Singleton<GlobalTableMgr>.Instance.GetShopTable().GetAirplaneData(pCurShopBase1.GetSelectItem());
                    this.m_szItemIndex = airplaneData.m_szName;
                    if (airplaneData.m_iMissionMoney > Singleton<UserInfo.UserInfoItem>.Instance.GetUserInfo().GetMissionMoney())
                    {
                        this.m_pShopAirPlane.SetVisible(false);
                        CPopupMessageBox errorBox = new CPopupMessageBox(enUIPopupMessageBox.enUIPopupMessageBox_CONFIRM);
                        errorBox.SetDelegateMsgConfirm(new DelegateMessageBox(this.DelegateMsgBoxConfirm));
                        Singleton<CPopupMgr>.Instance.AddPopup((CPopupBase)errorBox, "MessageBox", "Table/UI/ASHMessageBox");
                        errorBox.SetString(Singleton<GlobalTableMgr>.Instance.GetStringMgr().GetGameString("POPUP_MSG_TITLE_PURCHASE_ERROR"), Singleton<GlobalTableMgr>.Instance.GetStringMgr().GetGameString("MESSAGEBOX_PURCHASE_ERROR_MMONEY"));
                        return;
                    }
                    this.m_pShopAirPlane.SetVisible(false);
                    this.m_iItemIndex = airplaneData.m_iIndex;
                    CPopupMessageBox confirmBox = new CPopupMessageBox(enUIPopupMessageBox.enUIPopupMessageBox_OKNCANCEL);
                    confirmBox.SetDelegateMsgOK(new DelegateMessageBox(this.OnDelegatePurchaseMMoneyOK));
                    confirmBox.SetDelegateMsgCancel(new DelegateMessageBox(this.OnDelegatePurchaseCancel));
                    Singleton<CPopupMgr>.Instance.AddPopup((CPopupBase)confirmBox, "MessageBox", "Table/UI/ASHMessageBox");
                    string str1 = string.Format(Singleton<GlobalTableMgr>.Instance.GetStringMgr().GetGameString("SHOP_PURCHASE_MMONEY_OK"), (object)this.m_szItemIndex, (object)Singleton<UserInfo.UserInfoItem>.Instance.GetUserInfo().GetMissionMoney(), (object)airplaneData.m_iMissionMoney);
                    confirmBox.SetString(this.m_szItemIndex, str1);
                    break;
                case enShopItem.enItem_CASH:
                    break;
                case enShopItem.enItem_MISSIONMONEY:
                    break;
            }
        }
    }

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
                    int cashPoint1 = Singleton<UserInfo.UserInfoItem>.Instance.GetUserInfo().GetCashPoint();
                    int num1 = cashPoint1 - shopTable.m_iCash;
                    Singleton<UserInfo.UserInfoItem>.Instance.GetUserInfo().SetCashPoint(num1);
                    CPopupMessageBox airplaneDoneBox = new CPopupMessageBox(enUIPopupMessageBox.enUIPopupMessageBox_CONFIRM);
                    if (this.m_pCurShopBase.GetShopType() == enShopItem.enItem_AIRPLANE)
                    {
                        this.m_pShopAirPlane.SetVisible(false);
                        airplaneDoneBox.SetDelegateMsgConfirm(new DelegateMessageBox(this.DelegateMsgBoxConfirm));
                    }
                    Singleton<CPopupMgr>.Instance.AddPopup((CPopupBase)airplaneDoneBox, "MessageBox", "Table/UI/ASHMessageBox");
                    airplaneDoneBox.SetString(Singleton<GlobalTableMgr>.Instance.GetStringMgr().GetGameString("POPUP_MSG_TITLE_ITEM"), Singleton<GlobalTableMgr>.Instance.GetStringMgr().GetGameString("POPUP_MSG_ITEM_SUC"));
                    break;
                case enShopItem.enItem_MISSIONMONEY:
                    int num2 = Singleton<UserInfo.UserInfoItem>.Instance.GetUserInfo().GetCashPoint() - shopTable.m_iCash;
                    Singleton<UserInfo.UserInfoItem>.Instance.GetUserInfo().SetCashPoint(num2);
                    Singleton<UserInfo.UserInfoItem>.Instance.GetUserInfo().SetMissionMoney(Singleton<UserInfo.UserInfoItem>.Instance.GetUserInfo().GetMissionMoney() + (long)shopTable.m_iValue);
                    CPopupMessageBox mMoneyDoneBox = new CPopupMessageBox(enUIPopupMessageBox.enUIPopupMessageBox_CONFIRM);
                    Singleton<CPopupMgr>.Instance.AddPopup((CPopupBase)mMoneyDoneBox, "MessageBox", "Table/UI/ASHMessageBox");
                    mMoneyDoneBox.SetString(Singleton<GlobalTableMgr>.Instance.GetStringMgr().GetGameString("POPUP_MSG_TITLE_ITEM"), Singleton<GlobalTableMgr>.Instance.GetStringMgr().GetGameString("POPUP_MSG_ITEM_SUC"));
                    break;
            }
        }
        this.UpdateInfo();
    }

    public void UpdateInfo()
    {
        this.m_bLock = true;
        this.m_pCurShopBase.UpdateInfo();
        this.m_pTextStarPoint.SetString(string.Format("{0:n0}", (object)Singleton<UserInfo.UserInfoItem>.Instance.GetUserInfo().GetStarPoint()));
        this.m_pTextMMMoney.SetString(string.Format("{0:n0}", (object)Singleton<UserInfo.UserInfoItem>.Instance.GetUserInfo().GetMissionMoney()));
        this.m_pTextCashPoint.SetString(string.Format("{0:n0}", (object)Singleton<UserInfo.UserInfoItem>.Instance.GetUserInfo().GetCashPoint()));
        this.BtnClickDelegateSaveGame();
    }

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

    protected void OnDelegateSaveAuthenticatResult(bool bFlag)
    {
        if (bFlag)
            this.BtnClickDelegateSaveGame();
        this.m_bLock = false;
    }

    protected void OnDelegateSaveResult(bool bFlag)
    {
        if (!bFlag)
        {
            CPopupMessageBox popupMessageBox = new CPopupMessageBox(enUIPopupMessageBox.enUIPopupMessageBox_CONFIRM);
            Singleton<CPopupMgr>.Instance.AddPopup((CPopupBase)popupMessageBox, "MessageBox", "Table/UI/ASHMessageBox");
            popupMessageBox.SetString(Singleton<GlobalTableMgr>.Instance.GetStringMgr().GetGameString("POPUP_MSG_TITLE_ERROR_SAVE"), Singleton<GlobalTableMgr>.Instance.GetStringMgr().GetGameString("SAVE_GAME_FAIL"));
        }
        this.m_bLock = false;
    }

    protected void BtnClickPurchaseCash()
    {
        if (this.m_pCurShopBase.GetSelectItem() == -1)
        {
            CPopupMessageBox popupMessageBox = new CPopupMessageBox(enUIPopupMessageBox.enUIPopupMessageBox_CONFIRM);
            Singleton<CPopupMgr>.Instance.AddPopup((CPopupBase)popupMessageBox, "MessageBox", "Table/UI/ASHMessageBox");
            popupMessageBox.SetString(Singleton<GlobalTableMgr>.Instance.GetStringMgr().GetGameString("POPUP_MSG_TITLE_PURCHASE_ERROR"), Singleton<GlobalTableMgr>.Instance.GetStringMgr().GetGameString("POPUP_MSG_ITEM_SELECT_FAIL"));
        }
        else
        {
            switch (this.m_pCurShopBase.m_enShopItemType)
            {
                case enShopItem.enItem_AIRPLANE:
                    CShopAirplane pCurShopBase1 = (CShopAirplane)this.m_pCurShopBase;
                    ShopTbl airplaneData = Singleton<GlobalTableMgr>.Instance.GetShopTable().GetAirplaneData(pCurShopBase1.GetSelectItem());
                    this.m_szItemIndex = airplaneData.m_szName;
                    if (airplaneData.m_iCash > Singleton<UserInfo.UserInfoItem>.Instance.GetUserInfo().GetCashPoint())
                    {
                        CPopupMessageBox airplaneErrorBox = new CPopupMessageBox(enUIPopupMessageBox.enUIPopupMessageBox_CONFIRM);
                        if (this.m_pCurShopBase.GetShopType() == enShopItem.enItem_AIRPLANE)
                        {
                            this.m_pShopAirPlane.SetVisible(false);
                            airplaneErrorBox.SetDelegateMsgConfirm(new DelegateMessageBox(this.DelegateMsgBoxConfirm));
                        }
                        Singleton<CPopupMgr>.Instance.AddPopup((CPopupBase)airplaneErrorBox, "MessageBox", "Table/UI/ASHMessageBox");
                        airplaneErrorBox.SetString(Singleton<GlobalTableMgr>.Instance.GetStringMgr().GetGameString("POPUP_MSG_TITLE_PURCHASE_ERROR"), Singleton<GlobalTableMgr>.Instance.GetStringMgr().GetGameString("MESSAGEBOX_PURCHASE_ERROR_CASH"));
                        return;
                    }
                    this.m_pShopAirPlane.SetVisible(false);
                    this.m_iItemIndex = airplaneData.m_iIndex;
                    CPopupMessageBox airplaneConfirmBox = new CPopupMessageBox(enUIPopupMessageBox.enUIPopupMessageBox_OKNCANCEL);
                    Singleton<CPopupMgr>.Instance.AddPopup((CPopupBase)airplaneConfirmBox, "MessageBox", "Table/UI/ASHMessageBox");
                    airplaneConfirmBox.SetDelegateMsgOK(new DelegateMessageBox(this.OnDelegatePurchaseGoldOK));
                    airplaneConfirmBox.SetDelegateMsgCancel(new DelegateMessageBox(this.OnDelegatePurchaseCancel));
                    string str1 = string.Format(Singleton<GlobalTableMgr>.Instance.GetStringMgr().GetGameString("SHOP_PURCHASE_GOLD_OK"), (object)this.m_szItemIndex, (object)Singleton<UserInfo.UserInfoItem>.Instance.GetUserInfo().GetCashPoint(), (object)airplaneData.m_iCash);
                    airplaneConfirmBox.SetString(this.m_szItemIndex, str1);
                    break;
                case enShopItem.enItem_MISSIONMONEY:
                    CShopMMoney mMoneyShop = (CShopMMoney)this.m_pCurShopBase;
                    ShopTbl mMoneyData = Singleton<GlobalTableMgr>.Instance.GetShopTable().GetMMoneyData(mMoneyShop.GetSelectItem());
                    Debug.Log((object)(mMoneyShop.GetSelectItem().ToString() + "||" + mMoneyData.m_szName));
                    this.m_szItemIndex = mMoneyData.m_szName;
                    if (mMoneyData.m_iCash > Singleton<UserInfo.UserInfoItem>.Instance.GetUserInfo().GetCashPoint())
                    {
                        CPopupMessageBox mMoneyErrorBox = new CPopupMessageBox(enUIPopupMessageBox.enUIPopupMessageBox_CONFIRM);
                        Singleton<CPopupMgr>.Instance.AddPopup((CPopupBase)mMoneyErrorBox, "MessageBox", "Table/UI/ASHMessageBox");
                        mMoneyErrorBox.SetString(Singleton<GlobalTableMgr>.Instance.GetStringMgr().GetGameString("POPUP_MSG_TITLE_PURCHASE_ERROR"), Singleton<GlobalTableMgr>.Instance.GetStringMgr().GetGameString("MESSAGEBOX_PURCHASE_ERROR_CASH"));
                        return;
                    }
                    this.m_iItemIndex = mMoneyData.m_iIndex;
                    CPopupMessageBox mMoneyConfirmBox = new CPopupMessageBox(enUIPopupMessageBox.enUIPopupMessageBox_OKNCANCEL);
                    mMoneyConfirmBox.SetDelegateMsgOK(new DelegateMessageBox(this.OnDelegatePurchaseGoldOK));
                    mMoneyConfirmBox.SetDelegateMsgCancel(new DelegateMessageBox(this.OnDelegatePurchaseCancel));
                    Singleton<CPopupMgr>.Instance.AddPopup((CPopupBase)mMoneyConfirmBox, "MessageBox", "Table/UI/ASHMessageBox");
                    string str2 = string.Format(Singleton<GlobalTableMgr>.Instance.GetStringMgr().GetGameString("SHOP_PURCHASE_GOLD_OK"), (object)this.m_szItemIndex, (object)Singleton<UserInfo.UserInfoItem>.Instance.GetUserInfo().GetCashPoint(), (object)mMoneyData.m_iCash);
                    mMoneyConfirmBox.SetString(this.m_szItemIndex, str2);
                    break;
            }
        }
    }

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

    public void SetCurSelectItemIndex(int iIndex)
    {
        this.m_iSelectItem = iIndex;
    }

    private void Start()
    {
        bool tableActive = Singleton<GlobalTableMgr>.Instance.GetTableActive();
        if (!tableActive)
            Singleton<GlobalTableMgr>.Instance.SetTableScript();
        this.m_pUserInterface = new CUserInterface();
        this.m_pUserInterface.Init("UICAMERA", -9f);
        this.m_pUserInterface.LoadUI("Table/UI/ASHShop");
        BtnStringTbl exitString = Singleton<GlobalTableMgr>.Instance.GetStringMgr().GetBtnString("BTN_OPTION_EXIT");
        Color exitColor = CMath.GetColor(exitString.m_iColorA, exitString.m_iColorR, exitString.m_iColorG, exitString.m_iColorB);
        ((CUIButtonEX)this.m_pUserInterface.GetUI(enUIType.enUIBTN, 0)).SetButtonUpDelegate(new DelegateButtonUp(this.BtnClickDelegateBack));
        BtnStringTbl airplaneTabString = Singleton<GlobalTableMgr>.Instance.GetStringMgr().GetBtnString("BTN_SHOP_TAB_AIRPLANE");
        Color tabColor = CMath.GetColor(airplaneTabString.m_iColorA, airplaneTabString.m_iColorR, airplaneTabString.m_iColorG, airplaneTabString.m_iColorB);
        this.m_pAirPlaneTAB = (CUIButtonEX)this.m_pUserInterface.GetUI(enUIType.enUIBTN, 1);
        this.m_pAirPlaneTAB.SetButtonUpDelegate(new DelegateButtonUp(this.BtnClickAirPlaneTab));
        this.m_pAirPlaneTAB.SetUIText(0, airplaneTabString.m_iFont, CUIText.enTextFontType.enFont_SHADOW, tabColor);
        this.m_pAirPlaneTAB.GetUIText().SetString(airplaneTabString.szMsg);
        this.m_pAirPlaneTAB.SetVisible(false);
        this.m_pAirPlaneTAB_DISABLE = (CUIButtonEX)this.m_pUserInterface.GetUI(enUIType.enUIBTN, 7);
        this.m_pAirPlaneTAB_DISABLE.SetUIText(0, airplaneTabString.m_iFont, CUIText.enTextFontType.enFont_SHADOW, tabColor);
        this.m_pAirPlaneTAB_DISABLE.GetUIText().SetString(airplaneTabString.szMsg);
        BtnStringTbl cashTabString = Singleton<GlobalTableMgr>.Instance.GetStringMgr().GetBtnString("BTN_SHOP_TAB_CASH");
        this.m_pCashTAB = (CUIButtonEX)this.m_pUserInterface.GetUI(enUIType.enUIBTN, 2);
        this.m_pCashTAB.SetButtonUpDelegate(new DelegateButtonUp(this.BtnClickCashTab));
        this.m_pCashTAB.SetUIText(0, cashTabString.m_iFont, CUIText.enTextFontType.enFont_SHADOW, tabColor);
        this.m_pCashTAB.GetUIText().SetString(cashTabString.szMsg);
        this.m_pCashTAB_DISABLE = (CUIButtonEX)this.m_pUserInterface.GetUI(enUIType.enUIBTN, 8);
        this.m_pCashTAB_DISABLE.SetUIText(0, cashTabString.m_iFont, CUIText.enTextFontType.enFont_SHADOW, tabColor);
        this.m_pCashTAB_DISABLE.GetUIText().SetString(cashTabString.szMsg);
        this.m_pCashTAB_DISABLE.SetVisible(false);
        BtnStringTbl mMoneyTabString = Singleton<GlobalTableMgr>.Instance.GetStringMgr().GetBtnString("BTN_SHOP_TAB_MMONEY");
        this.m_pMMoneyTAB = (CUIButtonEX)this.m_pUserInterface.GetUI(enUIType.enUIBTN, 3);
        this.m_pMMoneyTAB.SetButtonUpDelegate(new DelegateButtonUp(this.BtnClickMMoneyTab));
        this.m_pMMoneyTAB.SetUIText(0, mMoneyTabString.m_iFont, CUIText.enTextFontType.enFont_SHADOW, tabColor);
        this.m_pMMoneyTAB.GetUIText().SetString(mMoneyTabString.szMsg);
        this.m_pMMoneyTAB_DISABLE = (CUIButtonEX)this.m_pUserInterface.GetUI(enUIType.enUIBTN, 9);
        this.m_pMMoneyTAB_DISABLE.SetUIText(0, mMoneyTabString.m_iFont, CUIText.enTextFontType.enFont_SHADOW, tabColor);
        this.m_pMMoneyTAB_DISABLE.GetUIText().SetString(mMoneyTabString.szMsg);
        this.m_pMMoneyTAB_DISABLE.SetVisible(false);
        BtnStringTbl purchaseString = Singleton<GlobalTableMgr>.Instance.GetStringMgr().GetBtnString("BTN_SHOP_PURCHASE");
        this.m_pPurchase = (CUIButtonEX)this.m_pUserInterface.GetUI(enUIType.enUIBTN, 4);
        this.m_pPurchase.SetButtonUpDelegate(new DelegateButtonUp(this.BtnClickPurchase));
        this.m_pPurchase.SetUIText(0, purchaseString.m_iFont, CUIText.enTextFontType.enFont_SHADOW, tabColor);
        this.m_pPurchase.GetUIText().SetString(purchaseString.szMsg);
        BtnStringTbl mMoneyPurchaseString = Singleton<GlobalTableMgr>.Instance.GetStringMgr().GetBtnString("BTN_SHOP_PURCHASE_MMONEY");
        this.m_pMMoneyPurchase = (CUIButtonEX)this.m_pUserInterface.GetUI(enUIType.enUIBTN, 5);
        this.m_pMMoneyPurchase.SetButtonUpDelegate(new DelegateButtonUp(this.BtnClickPurchaseMMoney));
        this.m_pMMoneyPurchase.SetUIText(0, mMoneyPurchaseString.m_iFont, CUIText.enTextFontType.enFont_SHADOW, tabColor);
        this.m_pMMoneyPurchase.GetUIText().SetString(mMoneyPurchaseString.szMsg);
        BtnStringTbl cashPurchaseString = Singleton<GlobalTableMgr>.Instance.GetStringMgr().GetBtnString("BTN_SHOP_PURCHASE_CASH");
        this.m_pCashPurchase = (CUIButtonEX)this.m_pUserInterface.GetUI(enUIType.enUIBTN, 6);
        this.m_pCashPurchase.SetButtonUpDelegate(new DelegateButtonUp(this.BtnClickPurchaseCash));
        this.m_pCashPurchase.SetUIText(0, cashPurchaseString.m_iFont, CUIText.enTextFontType.enFont_SHADOW, tabColor);
        this.m_pCashPurchase.GetUIText().SetString(cashPurchaseString.szMsg);
        CUIBase curStateArea = this.m_pUserInterface.GetUI(enUIType.enUIAREA, 0);
        BtnStringTbl shopString = Singleton<GlobalTableMgr>.Instance.GetStringMgr().GetBtnString("BTN_SHOP_SHOP");
        Color textColor = CMath.GetColor(shopString.m_iColorA, shopString.m_iColorR, shopString.m_iColorG, shopString.m_iColorB);
        CUIText shopText = this.m_pUserInterface.AddTextFont(0, 1, CUIText.enTextFontType.enFont_SHADOW, (int)curStateArea.GetPosX(), (int)curStateArea.GetPosY(), textColor, TextAnchor.MiddleCenter);
        shopText.SetString(shopString.szMsg);
        CUIBase starPointArea = this.m_pUserInterface.GetUI(enUIType.enUIAREA, 1);
        this.m_pTextStarPoint = this.m_pUserInterface.AddTextFont(1, 12, CUIText.enTextFontType.enFont_SHADOW, (int)starPointArea.GetPosX(), (int)starPointArea.GetPosY(), textColor, TextAnchor.MiddleRight);
        this.m_pTextStarPoint.SetString(string.Format("{0:n0}", (object)Singleton<UserInfo.UserInfoItem>.Instance.GetUserInfo().GetStarPoint()));
        CUIBase mMoneyArea = this.m_pUserInterface.GetUI(enUIType.enUIAREA, 2);
        this.m_pTextMMMoney = this.m_pUserInterface.AddTextFont(2, 13, CUIText.enTextFontType.enFont_SHADOW, (int)mMoneyArea.GetPosX(), (int)mMoneyArea.GetPosY(), textColor, TextAnchor.MiddleRight);
        this.m_pTextMMMoney.SetString(string.Format("{0:n0}", (object)Singleton<UserInfo.UserInfoItem>.Instance.GetUserInfo().GetMissionMoney()));
        CUIBase cashPointArea = this.m_pUserInterface.GetUI(enUIType.enUIAREA, 3);
        this.m_pTextCashPoint = this.m_pUserInterface.AddTextFont(3, 11, CUIText.enTextFontType.enFont_SHADOW, (int)cashPointArea.GetPosX(), (int)cashPointArea.GetPosY(), textColor, TextAnchor.MiddleRight);
        this.m_pTextCashPoint.SetString(string.Format("{0:n0}", (object)Singleton<UserInfo.UserInfoItem>.Instance.GetUserInfo().GetCashPoint()));
        this.m_pShopAirPlane = new CShopAirplane();
        this.m_pShopAirPlane.Init(this);
        this.m_pShopAirPlane.SetActive(false);
        this.m_pShopCash = new CShopCash();
        this.m_pShopCash.Init(this);
        this.m_pShopCash.SetActive(false);
        this.m_pShopMMoney = new CShopMMoney();
        this.m_pShopMMoney.Init(this);
        this.m_pShopMMoney.SetActive(false);
        Color debugColor = CMath.GetColor((int)byte.MaxValue, 0, (int)byte.MaxValue, (int)byte.MaxValue);
        this.m_pDebugText = this.m_pUserInterface.AddTextFont(1000, 10, CUIText.enTextFontType.enFont_SHADOW, 20, 250, debugColor, TextAnchor.MiddleLeft);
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
        Singleton<CPopupMgr>.Instance.InitPopup(GameObject.Find("UICAMERA/CAMERA").transform);
        this.BtnClickAirPlaneTab();
    }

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
                int num1 = Singleton<UserInfo.UserInfoItem>.Instance.GetUserInfo().GetCashPoint();
                int num2 = num1 + Singleton<GlobalTableMgr>.Instance.GetShopTable().GetCashData(index).m_iValue;
                Singleton<UserInfo.UserInfoItem>.Instance.GetUserInfo().SetCashPoint(num2);
                this.UpdateInfo();
                break;
            }
            ++index;
        }
        CPopupMessageBox popupMessageBox = new CPopupMessageBox(enUIPopupMessageBox.enUIPopupMessageBox_CONFIRM);
        Singleton<CPopupMgr>.Instance.AddPopup((CPopupBase)popupMessageBox, "MessageBox", "Table/UI/ASHMessageBox");
        popupMessageBox.SetString(Singleton<GlobalTableMgr>.Instance.GetStringMgr().GetGameString("POPUP_MSG_TITLE_ITEM"), Singleton<GlobalTableMgr>.Instance.GetStringMgr().GetGameString("POPUP_MSG_ITEM_SUC"));
    }

    public override void InAppInitResult(string szString)
    {
    }

    public override void InAppBuyItemResult(string strResult)
    {
        int iResult = Convert.ToInt32(strResult);
        this.m_bLock = false;
        switch (iResult)
        {
            case -1005:
                CPopupMessageBox cancelBox = new CPopupMessageBox(enUIPopupMessageBox.enUIPopupMessageBox_CONFIRM);
                Singleton<CPopupMgr>.Instance.AddPopup((CPopupBase)cancelBox, "MessageBox", "Table/UI/ASHMessageBox");
                cancelBox.SetString(Singleton<GlobalTableMgr>.Instance.GetStringMgr().GetGameString("POPUP_MSG_TITLE_ITEM"), Singleton<GlobalTableMgr>.Instance.GetStringMgr().GetGameString("POPUP_MSG_ITEM_CANCEL"));
                break;
            default:
                CPopupMessageBox failBox = new CPopupMessageBox(enUIPopupMessageBox.enUIPopupMessageBox_CONFIRM);
                Singleton<CPopupMgr>.Instance.AddPopup((CPopupBase)failBox, "MessageBox", "Table/UI/ASHMessageBox");
                failBox.SetString(Singleton<GlobalTableMgr>.Instance.GetStringMgr().GetGameString("POPUP_MSG_TITLE_ITEM"), Singleton<GlobalTableMgr>.Instance.GetStringMgr().GetGameString("POPUP_MSG_ITEM_FAIL"));
                break;
        }
    }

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
                float num1 = 1f;
                float num2 = 1f;
                Vector2 vector2 = new Vector2(Input.mousePosition.x * num1, Input.mousePosition.y * num2);
                for (int index = 0; index < Input.touchCount; ++index)
                {
                    Touch touch = Input.GetTouch(index);
                    Vector2 position = touch.position;
                    Vector2 pos = new Vector2(position.x * num1, position.y * num2);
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
        UnityEngine.Object.Destroy((UnityEngine.Object)this);
    }

    public override void OnAndroidTouchEvent(string szStr)
    {
        string[] strArray = szStr.Split('_');
        int iType = Convert.ToInt32(strArray[1]);
        int iTouchIndex = Convert.ToInt32(strArray[2]);
        int iPosX = Convert.ToInt32(strArray[3]);
        int iPosY = Screen.height - Convert.ToInt32(strArray[4]);
    }

    public void OnTouchEvent(int iType, int iTouchIndex, int iPosX, int iPosY)
    {
        float fScaleX = GlobalData.g_fBaseWidth / (float)Screen.width;
        float fScaleY = GlobalData.g_fBaseHeight / (float)Screen.height;
        Vector2 pos = new Vector2((float)iPosX * fScaleX, (float)iPosY * fScaleY);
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

    public enum enUIArea
    {
        enAREA_CURSTATE,
        enAREA_STARPOINT,
        enAREA_MISSIONMONEY,
        enAREA_CASHPOINT,
    }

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

    public enum enUIText
    {
        enTEXT_CURSTATE,
        enTEXT_STARPOINT,
        enTEXT_MISSIONMONEY,
        enTEXT_CASHPOINT,
    }
}
