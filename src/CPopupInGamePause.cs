/*
 * Shows the in-game pause popup, which also sells four consumable items: the rocket, repair kit,
 * GoB and gas entries, each read from the shop table at index 0. SetPopup loads the layout, wires
 * every button and fills in prices and balances. An item button records the choice in
 * m_iItemIndex, moves the highlight and shows the item's description. The purchase button checks
 * the balance and opens an OK/Cancel box whose OK handler takes the price, applies the effect,
 * saves and refreshes the balances. Continue, gyro reload and exit call the owner's callbacks with
 * -1 and delete the popup, while m_bLock pauses OnUpdate during a save.
 */
using UnityEngine;

public class CPopupInGamePause : CPopupBase
{
	/// <summary>
	/// Callbacks set by the owner through the setters below; the click handlers check each for null
	/// before calling it with -1.
	/// </summary>
	protected DelegateMessageBox m_pDelegatePopupPurchase;
	protected DelegateMessageBox m_pDelegatePopupGyroReload;
	protected DelegateMessageBox m_pDelegatePopupBack;
	protected DelegateMessageBox m_pDelegatePopupContinue;

	/// <summary>
	/// The numeric values are the indices passed to GetUI with enUIBTN, so reordering the members
	/// changes which loaded button each handler is attached to.
	/// </summary>
	public enum enUIButton
	{
		enUIButton_PURCHASE = 0,
		enUIButton_GYRORELOAD,
		enUIButton_EXIT,
		enUIButton_CONTINUE,

		enUIButton_ITEMLIST_1,
		enUIButton_ITEMLIST_2,
		enUIButton_ITEMLIST_3,
		enUIButton_ITEMLIST_4,
	}

	/// <summary>
	/// Used as the ids given to AddTextFont in SetPopup; TITEL is spelled as it stands and is the
	/// popup title.
	/// </summary>
	public enum enUIText
	{
		enUIText_TITEL = 0,
		enUIText_ITEM_PRICE_1,
		enUIText_ITEM_PRICE_2,
		enUIText_ITEM_PRICE_3,
		enUIText_ITEM_PRICE_4,
		enUIText_SCRIPT,
		enUIText_MMONEY,
		enUIText_CASHPOINT,

	};

	/// <summary>
	/// SetPopup's depth loop runs from ITEM_1 (2) up to, but not including, LIST_3 (14), so it
	/// covers the twelve item, cash and mission-money icons; LIST_3 is the selection highlight kept
	/// in m_pUIImage.
	/// </summary>
	public enum enUIImage
	{
		enUIImage_BOTTOM = 0,
		enUIImage_TOP,
		enUIImage_ITEM_1,
		enUIImage_ITEM_2,
		enUIImage_ITEM_3,
		enUIImage_ITEM_4,
		enUIImage_CASH_1,
		enUIImage_CASH_2,
		enUIImage_CASH_3,
		enUIImage_CASH_4,
		enUIImage_MMONEY_1,
		enUIImage_MMONEY_2,
		enUIImage_MMONEY_3,
		enUIImage_MMONEY_4,
		enUIImage_LIST_3,
	}

	/// <summary>
	/// Each area only supplies a position: SetPopup reads its X and Y to place the text created for
	/// it.
	/// </summary>
	public enum enUIArea
	{
		enUIArea_TITLE = 0,
		enUIArea_ITEM_PRICE_1,
		enUIArea_ITEM_PRICE_2,
		enUIArea_ITEM_PRICE_3,
		enUIArea_ITEM_PRICE_4,
		enUIArea_SCRIPT,
		enUIArea_MMONEY,
		enUIArea_CASHPOINT,
	}
	
	/// <summary>
	/// These fields are assigned only in SetPopup, so UpdateInfo and the item handlers must not run
	/// before SetPopup has built the popup.
	/// </summary>
	private CUIText m_pTextCashPoint;
	private CUIText m_pTextMMMoney;

	private CUIImage m_pUIImage;
	private CUIText m_pScript;
	private CUIButtonEX m_pPurchase;

	/// <summary>
	/// Set by either purchase handler when a repair kit is bought; OndDelegateClickContinue reads
	/// it to give the character SetAvoid(3) on resuming.
	/// </summary>
	private bool m_bRepairKitItem = false;
	
	/// <summary>
	/// Selected item: -1 means nothing is selected, and 0 to 3 map to rocket, repair kit, GoB and
	/// gas in every switch below.
	/// </summary>
	private int m_iItemIndex = -1;
	/// <summary>
	/// While true, OnUpdate returns at once; it is set when a purchase or save starts and cleared
	/// by the Google Play callbacks or by the no-selection error path.
	/// </summary>
	private bool m_bLock = false;
	

	public CPopupInGamePause()
	{

	}

	/// <summary>
	/// Each setter replaces any callback stored earlier; there is one setter per delegate field.
	/// </summary>
	public void SetDelegatePopupPurchase(DelegateMessageBox p)
	{
		m_pDelegatePopupPurchase = p;
	}
	
	public void SetDelegateGyroReload(DelegateMessageBox p)
	{
		m_pDelegatePopupGyroReload = p;
	}
	
	public void SetDelegateBack(DelegateMessageBox p)
	{
		m_pDelegatePopupBack = p;
	}

	public void SetDelegateContinue(DelegateMessageBox p)
	{
		m_pDelegatePopupContinue = p;	
	}

	/// <summary>
	/// Selects the rocket: it stores index 0, puts the highlight 5 units left of the button's X
	/// while keeping its own Y (a button at X 120 puts it at 115), shows it and sets the
	/// description text.
	/// </summary>
	public void OndDelegateItem_1()
	{
		ShopTbl tbl = Singleton<GlobalTableMgr>.Instance.GetShopTable().GetRocketData(0);
		m_iItemIndex = 0;
		CUIButtonEX button = (CUIButtonEX)GetUI(enUIType.enUIBTN,(int)enUIButton.enUIButton_ITEMLIST_1);
		m_pUIImage.SetPos(button.GetPosX() - 5f,m_pUIImage.GetPosY());
		m_pUIImage.SetVisible(true);
		m_pScript.SetString(tbl.m_szDesc);
	}

	/// <summary>
	/// Same as item 1, but for the repair kit entry and index 1.
	/// </summary>
	public void OndDelegateItem_2()
	{
		ShopTbl tbl = Singleton<GlobalTableMgr>.Instance.GetShopTable().GetRepairKitData(0);
		m_iItemIndex = 1;
		CUIButtonEX button = (CUIButtonEX)GetUI(enUIType.enUIBTN,(int)enUIButton.enUIButton_ITEMLIST_2);
		m_pUIImage.SetPos(button.GetPosX() - 5f,m_pUIImage.GetPosY());
		m_pUIImage.SetVisible(true);
		m_pScript.SetString(tbl.m_szDesc);
	}
	
	/// <summary>
	/// Same as item 1, but for the GoB entry and index 2.
	/// </summary>
	public void OndDelegateItem_3()
	{
		ShopTbl tbl = Singleton<GlobalTableMgr>.Instance.GetShopTable().GetGoBData(0);
		m_iItemIndex = 2;
		CUIButtonEX button = (CUIButtonEX)GetUI(enUIType.enUIBTN,(int)enUIButton.enUIButton_ITEMLIST_3);
		m_pUIImage.SetPos(button.GetPosX() - 5f,m_pUIImage.GetPosY());
		m_pUIImage.SetVisible(true);
		m_pScript.SetString(tbl.m_szDesc);
	}
	
	/// <summary>
	/// Same as item 1, but for the gas entry and index 3.
	/// </summary>
	public void OndDelegateItem_4()
	{
		ShopTbl tbl = Singleton<GlobalTableMgr>.Instance.GetShopTable().GetGasData(0);
		m_iItemIndex = 3;
		CUIButtonEX button = (CUIButtonEX)GetUI(enUIType.enUIBTN,(int)enUIButton.enUIButton_ITEMLIST_4);
		m_pUIImage.SetPos(button.GetPosX() - 5f,m_pUIImage.GetPosY());
		m_pUIImage.SetVisible(true);
		m_pScript.SetString(tbl.m_szDesc);
	}
	/// <summary>
	/// Refreshes both balance labels with "{0:n0}", which groups thousands by the current culture
	/// (12345 reads "12,345" under English), then runs the save path. Both purchase handlers call
	/// the save path and then this method, so one purchase runs the save path twice.
	/// </summary>
	public void UpdateInfo()
	{
		m_bLock = true;
		m_pTextMMMoney.SetString(string.Format("{0:n0}",Singleton<UserInfo.UserInfoItem>.Instance.GetUserInfo().GetMissionMoney()));   
		m_pTextCashPoint.SetString(string.Format("{0:n0}",Singleton<UserInfo.UserInfoItem>.Instance.GetUserInfo().GetCashPoint())); 

		BtnClickDelegateSaveGame();

	}

	/// <summary>
	/// Sets m_bLock, then starts a cloud save if Google Play is authenticated. Otherwise it
	/// registers an authentication callback that retries this method on success. The local UserInfo
	/// Save runs in both cases, right away and not waiting for either callback.
	/// </summary>
	protected void BtnClickDelegateSaveGame()
	{
		m_bLock = true;
		if(Singleton<GooglePlayGameService>.Instance.m_bAuthenticate == true)
		{
			Singleton<GooglePlayGameService>.Instance.SetDelegateServiceEvent(new DelegateGooglePlayService(OnDelegateSaveResult));
			Singleton<GooglePlayGameService>.Instance.OpenSavedGame("AirShip_Hunter_SAVE");
		}
		else
		{
			Singleton<GooglePlayGameService>.Instance.SetDelegateAuthenticate(new DelegateGooglePlayService(OnDelegateSaveAuthenticatResult));

		}
		Singleton<UserInfo.UserInfoItem>.Instance.GetUserInfo().Save();
	}
	
	/// <summary>
	/// On successful authentication it re-enters the save path, which sets m_bLock and registers
	/// OnDelegateSaveResult. The line after it then clears m_bLock, so the lock ends false even
	/// when a cloud save has just been started.
	/// </summary>
	protected void OnDelegateSaveAuthenticatResult(bool bFlag)
	{
		if(bFlag == true)
		{
			BtnClickDelegateSaveGame();
		}
		m_bLock = false;
	}
	
	/// <summary>
	/// Clears the lock whether the cloud save reported success or failure; bFlag is not read.
	/// </summary>
	protected void OnDelegateSaveResult(bool bFlag)
	{
		m_bLock = false;
	}



	/// <summary>
	/// OK handler for a cash-priced item; iFlag is not read. The balance was compared to the price
	/// in OndDelegateClickPurchase before this box opened, and no check is repeated here.
	/// </summary>
	public void OnDelegatePurchaseGoldOK(int iFlag)
	{
		// Reached only if the box was confirmed with no item selected: it unlocks and shows the
		// select-item error without spending anything.
		if(m_iItemIndex == -1)
		{
			m_bLock = false;
			CPopupMessageBox errorPopup = new CPopupMessageBox(enUIPopupMessageBox.enUIPopupMessageBox_CONFIRM);
			Singleton<CPopupMgr>.Instance.AddPopup(errorPopup,"MessageBox","Table/UI/ASHMessageBox");
			errorPopup.SetString(Singleton<GlobalTableMgr>.Instance.GetStringMgr().GetGameString("POPUP_MSG_TITLE_PURCHASE_ERROR"),Singleton<GlobalTableMgr>.Instance.GetStringMgr().GetGameString("POPUP_MSG_ITEM_SELECT_FAIL"));
			return;
		}
		m_bLock = true;
		switch(m_iItemIndex)
		{
		case 0:
			{
				//rocket
				ShopTbl tbl = Singleton<GlobalTableMgr>.Instance.GetShopTable().GetRocketData(0);
				// Price is taken from the cash point: with 500 cash and m_iCash 120 the new
				// balance is 380.
				int iCash = Singleton<UserInfo.UserInfoItem>.Instance.GetUserInfo().GetCashPoint();
				iCash -= tbl.m_iCash;
				Singleton<UserInfo.UserInfoItem>.Instance.GetUserInfo().SetCashPoint(iCash);
				Singleton<CInGameStageMgr>.Instance.GetMyChar().SetAddRocketCatrige(tbl.m_iValue);

			}
			break;
		case 1:
			{
				ShopTbl tbl = Singleton<GlobalTableMgr>.Instance.GetShopTable().GetRepairKitData(0);
				int iCash = Singleton<UserInfo.UserInfoItem>.Instance.GetUserInfo().GetCashPoint();
				iCash -= tbl.m_iCash;
				Singleton<UserInfo.UserInfoItem>.Instance.GetUserInfo().SetCashPoint(iCash);
				// Heals by the aircraft table's m_iHP value and marks the repair kit so Continue
				// applies SetAvoid(3).
				Singleton<CInGameStageMgr>.Instance.GetMyChar().SetHealingHP(Singleton<CInGameStageMgr>.Instance.GetMyChar().GetAirCraftTbl().m_iHP);
				m_bRepairKitItem = true;
			}
			break;
		case 2:
			{
				ShopTbl tbl = Singleton<GlobalTableMgr>.Instance.GetShopTable().GetGoBData(0);
				int iCash = Singleton<UserInfo.UserInfoItem>.Instance.GetUserInfo().GetCashPoint();
				iCash -= tbl.m_iCash;
				Singleton<UserInfo.UserInfoItem>.Instance.GetUserInfo().SetCashPoint(iCash);
				Singleton<CInGameStageMgr>.Instance.GetMyChar().SetAddGodBlessCatrige(tbl.m_iValue);
			}
			break;
		case 3:
			{
				ShopTbl tbl = Singleton<GlobalTableMgr>.Instance.GetShopTable().GetGasData(0);
				int iCash = Singleton<UserInfo.UserInfoItem>.Instance.GetUserInfo().GetCashPoint();
				iCash -= tbl.m_iCash;
				Singleton<UserInfo.UserInfoItem>.Instance.GetUserInfo().SetCashPoint(iCash);
				// Gas adds its m_iValue to the stage manager's mission time, not to the character.
				Singleton<CInGameStageMgr>.Instance.SetAddMissionTime(tbl.m_iValue);
			}
			break;
		}
		// Saves before refreshing the labels, then opens the success message on top of this popup.
		BtnClickDelegateSaveGame();
		UpdateInfo();
		CPopupMessageBox popup = new CPopupMessageBox(enUIPopupMessageBox.enUIPopupMessageBox_CONFIRM);
		Singleton<CPopupMgr>.Instance.AddPopup(popup,"MessageBox","Table/UI/ASHMessageBox");
		popup.SetString(Singleton<GlobalTableMgr>.Instance.GetStringMgr().GetGameString("POPUP_MSG_TITLE_ITEM"),Singleton<GlobalTableMgr>.Instance.GetStringMgr().GetGameString("POPUP_MSG_ITEM_SUC"));
	}
	
	/// <summary>
	/// Mission-money twin of OnDelegatePurchaseGoldOK. It works on a long balance and does not set
	/// m_bLock itself; the lock is set when BtnClickDelegateSaveGame runs after the switch.
	/// </summary>
	public void OnDelegatePurchaseMMoneyOK(int iFlag)
	{
		if(m_iItemIndex == -1)
		{
			m_bLock = false;
			CPopupMessageBox errorPopup = new CPopupMessageBox(enUIPopupMessageBox.enUIPopupMessageBox_CONFIRM);
			Singleton<CPopupMgr>.Instance.AddPopup(errorPopup,"MessageBox","Table/UI/ASHMessageBox");
			errorPopup.SetString(Singleton<GlobalTableMgr>.Instance.GetStringMgr().GetGameString("POPUP_MSG_TITLE_PURCHASE_ERROR"),Singleton<GlobalTableMgr>.Instance.GetStringMgr().GetGameString("POPUP_MSG_ITEM_SELECT_FAIL"));
			return;
		}
		switch(m_iItemIndex)
		{
		case 0:
			{
				//rocket
				ShopTbl tbl = Singleton<GlobalTableMgr>.Instance.GetShopTable().GetRocketData(0);
				// With 1,000 mission money and m_iMissionMoney 300, the stored balance becomes
				// 700.
				long iMoney = Singleton<UserInfo.UserInfoItem>.Instance.GetUserInfo().GetMissionMoney();
				iMoney -= tbl.m_iMissionMoney;
				Singleton<UserInfo.UserInfoItem>.Instance.GetUserInfo().SetMissionMoney(iMoney);
				Singleton<CInGameStageMgr>.Instance.GetMyChar().SetAddRocketCatrige(tbl.m_iValue);
			}
			break;
		case 1:
			{
				ShopTbl tbl = Singleton<GlobalTableMgr>.Instance.GetShopTable().GetRepairKitData(0);
				long iMoney = Singleton<UserInfo.UserInfoItem>.Instance.GetUserInfo().GetMissionMoney();
				iMoney -= tbl.m_iMissionMoney;
				Singleton<UserInfo.UserInfoItem>.Instance.GetUserInfo().SetMissionMoney(iMoney);
				Singleton<CInGameStageMgr>.Instance.GetMyChar().SetHealingHP(Singleton<CInGameStageMgr>.Instance.GetMyChar().GetAirCraftTbl().m_iHP);
				m_bRepairKitItem = true;
			}
			break;
		case 2:
			{
				ShopTbl tbl = Singleton<GlobalTableMgr>.Instance.GetShopTable().GetGoBData(0);
				long iMoney = Singleton<UserInfo.UserInfoItem>.Instance.GetUserInfo().GetMissionMoney();
				iMoney -= tbl.m_iMissionMoney;
				Singleton<UserInfo.UserInfoItem>.Instance.GetUserInfo().SetMissionMoney(iMoney);
				Singleton<CInGameStageMgr>.Instance.GetMyChar().SetAddGodBlessCatrige(tbl.m_iValue);
			}
			break;
		case 3:
			{
				ShopTbl tbl = Singleton<GlobalTableMgr>.Instance.GetShopTable().GetGasData(0);
				long iMoney = Singleton<UserInfo.UserInfoItem>.Instance.GetUserInfo().GetMissionMoney();
				iMoney -= tbl.m_iMissionMoney;
				Singleton<UserInfo.UserInfoItem>.Instance.GetUserInfo().SetMissionMoney(iMoney);
				Debug.Log(tbl.m_iMissionMoney);
				Singleton<CInGameStageMgr>.Instance.SetAddMissionTime(tbl.m_iValue);
			}			
			break;
		}
		BtnClickDelegateSaveGame();
		UpdateInfo();
		CPopupMessageBox popup = new CPopupMessageBox(enUIPopupMessageBox.enUIPopupMessageBox_CONFIRM);
		Singleton<CPopupMgr>.Instance.AddPopup(popup,"MessageBox","Table/UI/ASHMessageBox");
		popup.SetString(Singleton<GlobalTableMgr>.Instance.GetStringMgr().GetGameString("POPUP_MSG_TITLE_ITEM"),Singleton<GlobalTableMgr>.Instance.GetStringMgr().GetGameString("POPUP_MSG_ITEM_SUC"));
	}

	/// <summary>
	/// Purchase button handler. With nothing selected it returns silently and no popup opens. For
	/// the chosen item the currency is cash when m_iCash is nonzero, otherwise mission money; that
	/// is the same rule SetPopup uses to pick the price label.
	/// </summary>
	public void OndDelegateClickPurchase()
	{
		if(m_iItemIndex == -1)
		{
			return;
		}

		switch(m_iItemIndex)
		{
		case 0:
			{
				//rocket
				ShopTbl tbl = Singleton<GlobalTableMgr>.Instance.GetShopTable().GetRocketData(0);
				// A price above the balance shows the error and returns; an equal price passes.
				// For example, price 300 against balance 250 fails, and 300 against 300 opens the
				// box.
				if(tbl.m_iCash != 0)
				{
					if(tbl.m_iCash > Singleton<UserInfo.UserInfoItem>.Instance.GetUserInfo().GetCashPoint())
					{
						CPopupMessageBox errorPopup = new CPopupMessageBox(enUIPopupMessageBox.enUIPopupMessageBox_CONFIRM);
						Singleton<CPopupMgr>.Instance.AddPopup(errorPopup,"MessageBox","Table/UI/ASHMessageBox");
						errorPopup.SetString(Singleton<GlobalTableMgr>.Instance.GetStringMgr().GetGameString("POPUP_MSG_TITLE_PURCHASE_ERROR"),Singleton<GlobalTableMgr>.Instance.GetStringMgr().GetGameString("MESSAGEBOX_PURCHASE_ERROR_CASH"));
						return;
					}
					// The OK/Cancel box gets the handler that matches the currency. The game
					// string is formatted with the name as {0}, the current balance as {1} and the
					// price as {2}.
					CPopupMessageBox popup = new CPopupMessageBox(enUIPopupMessageBox.enUIPopupMessageBox_OKNCANCEL);
					Singleton<CPopupMgr>.Instance.AddPopup(popup,"MessageBox","Table/UI/ASHMessageBox");
					popup.SetDelegateMsgOK(new DelegateMessageBox(OnDelegatePurchaseGoldOK));
					string szDesc;
					szDesc = string.Format(Singleton<GlobalTableMgr>.Instance.GetStringMgr().GetGameString("SHOP_PURCHASE_GOLD_OK"), tbl.m_szName,Singleton<UserInfo.UserInfoItem>.Instance.GetUserInfo().GetCashPoint(),tbl.m_iCash);
					popup.SetString(tbl.m_szName,szDesc);
				}
				else
				{
					// Mission-money branch: it runs only when the item's cash price is zero, and
					// it checks m_iMissionMoney against the mission-money balance.
					if(tbl.m_iMissionMoney > Singleton<UserInfo.UserInfoItem>.Instance.GetUserInfo().GetMissionMoney())
					{
						CPopupMessageBox errorPopup = new CPopupMessageBox(enUIPopupMessageBox.enUIPopupMessageBox_CONFIRM);
						Singleton<CPopupMgr>.Instance.AddPopup(errorPopup,"MessageBox","Table/UI/ASHMessageBox");
						errorPopup.SetString(Singleton<GlobalTableMgr>.Instance.GetStringMgr().GetGameString("POPUP_MSG_TITLE_PURCHASE_ERROR"),Singleton<GlobalTableMgr>.Instance.GetStringMgr().GetGameString("MESSAGEBOX_PURCHASE_ERROR_MMONEY"));
						return;
					}
					CPopupMessageBox popup = new CPopupMessageBox(enUIPopupMessageBox.enUIPopupMessageBox_OKNCANCEL);
					Singleton<CPopupMgr>.Instance.AddPopup(popup,"MessageBox","Table/UI/ASHMessageBox");
					popup.SetDelegateMsgOK(new DelegateMessageBox(OnDelegatePurchaseMMoneyOK));
					string szDesc;
					szDesc = string.Format(Singleton<GlobalTableMgr>.Instance.GetStringMgr().GetGameString("SHOP_PURCHASE_MMONEY_OK"), tbl.m_szName,Singleton<UserInfo.UserInfoItem>.Instance.GetUserInfo().GetMissionMoney(),tbl.m_iMissionMoney);
					popup.SetString(tbl.m_szName,szDesc);
				}
			}
			break;
		case 1:
			{
				ShopTbl tbl = Singleton<GlobalTableMgr>.Instance.GetShopTable().GetRepairKitData(0);
				if(tbl.m_iCash != 0)
				{
					if(tbl.m_iCash > Singleton<UserInfo.UserInfoItem>.Instance.GetUserInfo().GetCashPoint())
					{
						CPopupMessageBox errorPopup = new CPopupMessageBox(enUIPopupMessageBox.enUIPopupMessageBox_CONFIRM);
						Singleton<CPopupMgr>.Instance.AddPopup(errorPopup,"MessageBox","Table/UI/ASHMessageBox");
						errorPopup.SetString(Singleton<GlobalTableMgr>.Instance.GetStringMgr().GetGameString("POPUP_MSG_TITLE_PURCHASE_ERROR"),Singleton<GlobalTableMgr>.Instance.GetStringMgr().GetGameString("MESSAGEBOX_PURCHASE_ERROR_CASH"));
						return;
					}
					CPopupMessageBox popup = new CPopupMessageBox(enUIPopupMessageBox.enUIPopupMessageBox_OKNCANCEL);
					Singleton<CPopupMgr>.Instance.AddPopup(popup,"MessageBox","Table/UI/ASHMessageBox");
					popup.SetDelegateMsgOK(new DelegateMessageBox(OnDelegatePurchaseGoldOK));
					string szDesc;
					szDesc = string.Format(Singleton<GlobalTableMgr>.Instance.GetStringMgr().GetGameString("SHOP_PURCHASE_GOLD_OK"),tbl.m_szName ,Singleton<UserInfo.UserInfoItem>.Instance.GetUserInfo().GetCashPoint(),tbl.m_iCash);
					popup.SetString(tbl.m_szName,szDesc);
				}
				else
				{
					if(tbl.m_iMissionMoney > Singleton<UserInfo.UserInfoItem>.Instance.GetUserInfo().GetMissionMoney())
					{
						CPopupMessageBox errorPopup = new CPopupMessageBox(enUIPopupMessageBox.enUIPopupMessageBox_CONFIRM);
						Singleton<CPopupMgr>.Instance.AddPopup(errorPopup,"MessageBox","Table/UI/ASHMessageBox");
						errorPopup.SetString(Singleton<GlobalTableMgr>.Instance.GetStringMgr().GetGameString("POPUP_MSG_TITLE_PURCHASE_ERROR"),Singleton<GlobalTableMgr>.Instance.GetStringMgr().GetGameString("MESSAGEBOX_PURCHASE_ERROR_MMONEY"));
						return;
					}
					CPopupMessageBox popup = new CPopupMessageBox(enUIPopupMessageBox.enUIPopupMessageBox_OKNCANCEL);
					Singleton<CPopupMgr>.Instance.AddPopup(popup,"MessageBox","Table/UI/ASHMessageBox");
					popup.SetDelegateMsgOK(new DelegateMessageBox(OnDelegatePurchaseMMoneyOK));
					string szDesc;
					szDesc = string.Format(Singleton<GlobalTableMgr>.Instance.GetStringMgr().GetGameString("SHOP_PURCHASE_MMONEY_OK"),tbl.m_szName,Singleton<UserInfo.UserInfoItem>.Instance.GetUserInfo().GetMissionMoney(),tbl.m_iMissionMoney);
					popup.SetString(tbl.m_szName,szDesc);
				}
			}
			break;
		case 2:
			{
				ShopTbl tbl = Singleton<GlobalTableMgr>.Instance.GetShopTable().GetGoBData(0);
				if(tbl.m_iCash != 0)
				{
					if(tbl.m_iCash > Singleton<UserInfo.UserInfoItem>.Instance.GetUserInfo().GetCashPoint())
					{
						CPopupMessageBox errorPopup = new CPopupMessageBox(enUIPopupMessageBox.enUIPopupMessageBox_CONFIRM);
						Singleton<CPopupMgr>.Instance.AddPopup(errorPopup,"MessageBox","Table/UI/ASHMessageBox");
						errorPopup.SetString(Singleton<GlobalTableMgr>.Instance.GetStringMgr().GetGameString("POPUP_MSG_TITLE_PURCHASE_ERROR"),Singleton<GlobalTableMgr>.Instance.GetStringMgr().GetGameString("MESSAGEBOX_PURCHASE_ERROR_CASH"));
						return;
					}
					CPopupMessageBox popup = new CPopupMessageBox(enUIPopupMessageBox.enUIPopupMessageBox_OKNCANCEL);
					Singleton<CPopupMgr>.Instance.AddPopup(popup,"MessageBox","Table/UI/ASHMessageBox");
					popup.SetDelegateMsgOK(new DelegateMessageBox(OnDelegatePurchaseGoldOK));
					string szDesc;
					szDesc = string.Format(Singleton<GlobalTableMgr>.Instance.GetStringMgr().GetGameString("SHOP_PURCHASE_GOLD_OK"), tbl.m_szName,Singleton<UserInfo.UserInfoItem>.Instance.GetUserInfo().GetCashPoint(),tbl.m_iCash);
					popup.SetString(tbl.m_szName,szDesc);
				}
				else
				{		
					if(tbl.m_iMissionMoney > Singleton<UserInfo.UserInfoItem>.Instance.GetUserInfo().GetMissionMoney())
					{
						CPopupMessageBox errorPopup = new CPopupMessageBox(enUIPopupMessageBox.enUIPopupMessageBox_CONFIRM);
						Singleton<CPopupMgr>.Instance.AddPopup(errorPopup,"MessageBox","Table/UI/ASHMessageBox");
						errorPopup.SetString(Singleton<GlobalTableMgr>.Instance.GetStringMgr().GetGameString("POPUP_MSG_TITLE_PURCHASE_ERROR"),Singleton<GlobalTableMgr>.Instance.GetStringMgr().GetGameString("MESSAGEBOX_PURCHASE_ERROR_MMONEY"));
						return;
					}
					CPopupMessageBox popup = new CPopupMessageBox(enUIPopupMessageBox.enUIPopupMessageBox_OKNCANCEL);
					Singleton<CPopupMgr>.Instance.AddPopup(popup,"MessageBox","Table/UI/ASHMessageBox");
					popup.SetDelegateMsgOK(new DelegateMessageBox(OnDelegatePurchaseMMoneyOK));
					string szDesc;
					szDesc = string.Format(Singleton<GlobalTableMgr>.Instance.GetStringMgr().GetGameString("SHOP_PURCHASE_MMONEY_OK"), tbl.m_szName,Singleton<UserInfo.UserInfoItem>.Instance.GetUserInfo().GetMissionMoney(),tbl.m_iMissionMoney);
					popup.SetString(tbl.m_szName,szDesc);
				}
			}
			break;
		case 3:
			{
				ShopTbl tbl = Singleton<GlobalTableMgr>.Instance.GetShopTable().GetGasData(0);
				if(tbl.m_iCash != 0)
				{
					if(tbl.m_iCash > Singleton<UserInfo.UserInfoItem>.Instance.GetUserInfo().GetCashPoint())
					{
						CPopupMessageBox errorPopup = new CPopupMessageBox(enUIPopupMessageBox.enUIPopupMessageBox_CONFIRM);
						Singleton<CPopupMgr>.Instance.AddPopup(errorPopup,"MessageBox","Table/UI/ASHMessageBox");
						errorPopup.SetString(Singleton<GlobalTableMgr>.Instance.GetStringMgr().GetGameString("POPUP_MSG_TITLE_PURCHASE_ERROR"),Singleton<GlobalTableMgr>.Instance.GetStringMgr().GetGameString("MESSAGEBOX_PURCHASE_ERROR_CASH"));
						return;
					}
					CPopupMessageBox popup = new CPopupMessageBox(enUIPopupMessageBox.enUIPopupMessageBox_OKNCANCEL);
					Singleton<CPopupMgr>.Instance.AddPopup(popup,"MessageBox","Table/UI/ASHMessageBox");
					popup.SetDelegateMsgOK(new DelegateMessageBox(OnDelegatePurchaseGoldOK));
					string szDesc;
					szDesc = string.Format(Singleton<GlobalTableMgr>.Instance.GetStringMgr().GetGameString("SHOP_PURCHASE_GOLD_OK"), tbl.m_szName,Singleton<UserInfo.UserInfoItem>.Instance.GetUserInfo().GetCashPoint(),tbl.m_iCash);
					popup.SetString(tbl.m_szName,szDesc);
				}
				else
				{
					if(tbl.m_iMissionMoney > Singleton<UserInfo.UserInfoItem>.Instance.GetUserInfo().GetMissionMoney())
					{
						CPopupMessageBox errorPopup = new CPopupMessageBox(enUIPopupMessageBox.enUIPopupMessageBox_CONFIRM);
						Singleton<CPopupMgr>.Instance.AddPopup(errorPopup,"MessageBox","Table/UI/ASHMessageBox");
						errorPopup.SetString(Singleton<GlobalTableMgr>.Instance.GetStringMgr().GetGameString("POPUP_MSG_TITLE_PURCHASE_ERROR"),Singleton<GlobalTableMgr>.Instance.GetStringMgr().GetGameString("MESSAGEBOX_PURCHASE_ERROR_MMONEY"));
						return;
					}
					CPopupMessageBox popup = new CPopupMessageBox(enUIPopupMessageBox.enUIPopupMessageBox_OKNCANCEL);
					Singleton<CPopupMgr>.Instance.AddPopup(popup,"MessageBox","Table/UI/ASHMessageBox");
					popup.SetDelegateMsgOK(new DelegateMessageBox(OnDelegatePurchaseMMoneyOK));
					string szDesc;
					szDesc = string.Format(Singleton<GlobalTableMgr>.Instance.GetStringMgr().GetGameString("SHOP_PURCHASE_MMONEY_OK"), tbl.m_szName,Singleton<UserInfo.UserInfoItem>.Instance.GetUserInfo().GetMissionMoney(),tbl.m_iMissionMoney);
					popup.SetString(tbl.m_szName,szDesc);
				}
			}
			break;
		}

		// Reached only after a confirmation box was opened; the error paths and the no-selection
		// case return before this and leave m_bPauseItem unchanged.
		Singleton<CInGameStageMgr>.Instance.m_bPauseItem = true;
	}

	/// <summary>
	/// Calls the continue callback before the gyro reload callback and only then deletes the popup,
	/// so the owner resumes play before recalibrating.
	/// </summary>
	public void OndDelegateClickGyroReload()
	{	
		if(m_pDelegatePopupContinue != null)
			m_pDelegatePopupContinue(-1);
		if(m_pDelegatePopupGyroReload != null)
			m_pDelegatePopupGyroReload(-1);
		Singleton<CPopupMgr>.Instance.DeletePopup(m_iUniqueIndex);
	}


	/// <summary>
	/// Deletes the popup first and then calls the back callback, the reverse order from the other
	/// two buttons.
	/// </summary>
	public void OndDelegateClickBack()
	{		
		Singleton<CPopupMgr>.Instance.DeletePopup(m_iUniqueIndex);		
		if(m_pDelegatePopupBack != null)
			m_pDelegatePopupBack(-1);
	}

	/// <summary>
	/// Resumes through the owner's continue callback. If a repair kit was bought while this popup
	/// was open, it gives the character SetAvoid(3) before deleting the popup.
	/// </summary>
	public void OndDelegateClickContinue()
	{
		if(m_pDelegatePopupContinue != null)
			m_pDelegatePopupContinue(-1);
		if(m_bRepairKitItem == true)
		{
			Singleton<CInGameStageMgr>.Instance.GetMyChar().SetAvoid(3);
		}
		Singleton<CPopupMgr>.Instance.DeletePopup(m_iUniqueIndex);
	}
	
	/// <summary>
	/// Builds the popup: it creates an empty root object at fDepth under pParents and loads the
	/// layout named by szLoadUIName. Every GetUI call below depends on LoadUI having run first.
	/// Each button label takes its text, font and ARGB colour from a button-string table row.
	/// </summary>
	public override void SetPopup( int iindex,string szName, string szLoadUIName , Transform pParents , float fDepth )
	{
		m_iUniqueIndex = iindex;
		
		m_pBaseUI = new CUIBase();
		m_pBaseUI.CreateObjectEmpty(fDepth);	
		m_pBaseUI.SetParent(pParents.transform);
		m_pBaseUI.SetPos( 0 , 0 );
		
		m_fOriDepth = fDepth;
		LoadUI(szLoadUIName);
		
		BtnStringTbl tbl = Singleton<GlobalTableMgr>.Instance.GetStringMgr().GetBtnString("BTN_SHOP_PURCHASE");
		Color color = CMath.GetColor(tbl.m_iColorA,tbl.m_iColorR,tbl.m_iColorG,tbl.m_iColorB);
		m_pPurchase = (CUIButtonEX)GetUI(enUIType.enUIBTN,(int)enUIButton.enUIButton_PURCHASE);
		m_pPurchase.SetButtonUpDelegate(new DelegateButtonUp(OndDelegateClickPurchase));
		m_pPurchase.SetUIText(0,tbl.m_iFont,CUIText.enTextFontType.enFont_SHADOW,color);
		m_pPurchase.GetUIText().SetString(tbl.szMsg);
		
		// The label reads joystick reset only when both the global joystick flag and the user's
		// joystick option are set; every other case shows the gyro reload label.
		if(GlobalData.g_bJoysticMode == true && UserInfo.CUserInfoOption.m_bJoyMode == true)
		{
			tbl = Singleton<GlobalTableMgr>.Instance.GetStringMgr().GetBtnString("POPUP_BTN_JOY_RESET");
		}
		else
		{
			tbl = Singleton<GlobalTableMgr>.Instance.GetStringMgr().GetBtnString("POPUP_BTN_GYRO_RELOAD");
		}
		color = CMath.GetColor(tbl.m_iColorA,tbl.m_iColorR,tbl.m_iColorG,tbl.m_iColorB);
		CUIButtonEX pButton = (CUIButtonEX)GetUI(enUIType.enUIBTN,(int)enUIButton.enUIButton_GYRORELOAD);
		pButton.SetButtonUpDelegate(new DelegateButtonUp(OndDelegateClickGyroReload));
		pButton.SetUIText(0,tbl.m_iFont,CUIText.enTextFontType.enFont_SHADOW,color);
		pButton.GetUIText().SetString(tbl.szMsg);

		// With the joystick option on but the global joystick mode off, the button is hidden,
		// although its callback stays wired.
		if(UserInfo.CUserInfoOption.m_bJoyMode == true && GlobalData.g_bJoysticMode == false)
		{
			pButton.SetVisible(false);
		}

		tbl = Singleton<GlobalTableMgr>.Instance.GetStringMgr().GetBtnString("POPUP_BTN_EXIT");
		color = CMath.GetColor(tbl.m_iColorA,tbl.m_iColorR,tbl.m_iColorG,tbl.m_iColorB);
		pButton = (CUIButtonEX)GetUI(enUIType.enUIBTN,(int)enUIButton.enUIButton_EXIT);
		pButton.SetButtonUpDelegate(new DelegateButtonUp(OndDelegateClickBack));
		pButton.SetUIText(0,tbl.m_iFont,CUIText.enTextFontType.enFont_SHADOW,color);
		pButton.GetUIText().SetString(tbl.szMsg);
		
		tbl = Singleton<GlobalTableMgr>.Instance.GetStringMgr().GetBtnString("POPUP_BTN_CONTINUE");
		color = CMath.GetColor(tbl.m_iColorA,tbl.m_iColorR,tbl.m_iColorG,tbl.m_iColorB);
		pButton = (CUIButtonEX)GetUI(enUIType.enUIBTN,(int)enUIButton.enUIButton_CONTINUE);
		pButton.SetButtonUpDelegate(new DelegateButtonUp(OndDelegateClickContinue));
		pButton.SetUIText(0,tbl.m_iFont,CUIText.enTextFontType.enFont_SHADOW,color);
		pButton.GetUIText().SetString(tbl.szMsg);

		pButton = (CUIButtonEX)GetUI(enUIType.enUIBTN,(int)enUIButton.enUIButton_ITEMLIST_1);
		pButton.SetButtonUpDelegate(new DelegateButtonUp(OndDelegateItem_1));

		pButton = (CUIButtonEX)GetUI(enUIType.enUIBTN,(int)enUIButton.enUIButton_ITEMLIST_2);
		pButton.SetButtonUpDelegate(new DelegateButtonUp(OndDelegateItem_2));
		
		pButton = (CUIButtonEX)GetUI(enUIType.enUIBTN,(int)enUIButton.enUIButton_ITEMLIST_3);
		pButton.SetButtonUpDelegate(new DelegateButtonUp(OndDelegateItem_3));
		
		pButton = (CUIButtonEX)GetUI(enUIType.enUIBTN,(int)enUIButton.enUIButton_ITEMLIST_4);
		pButton.SetButtonUpDelegate(new DelegateButtonUp(OndDelegateItem_4));
		
		// Sets depth -1.0 on the twelve item and currency icons, then calls SetPos with their
		// unchanged coordinates after the depth change.
		for(int i = (int)enUIImage.enUIImage_ITEM_1; i < (int)enUIImage.enUIImage_LIST_3 ; i++)
		{
			CUIImage image = (CUIImage)GetUI(enUIType.enUIIMG,i);
			image.m_fDepth = -1.0f;
			image.SetPos(image.GetPosX() , image.GetPosY());
		}
		
		CUIBase pBase = null;
		CUIText pText = null;

		pBase = GetUI(enUIType.enUIAREA,(int)enUIArea.enUIArea_TITLE);
		tbl = Singleton<GlobalTableMgr>.Instance.GetStringMgr().GetBtnString("POPUP_BTN_PAUSE");
		color = CMath.GetColor(tbl.m_iColorA,tbl.m_iColorR,tbl.m_iColorG,tbl.m_iColorB);
		// The title's colour, computed from the pause row just above, is reused for every price,
		// description and balance text created afterwards.
		pText = AddTextFont( (int)enUIText.enUIText_TITEL , 1 , CUIText.enTextFontType.enFont_SHADOW , (int)pBase.GetPosX() , (int)pBase.GetPosY() , color , TextAnchor.LowerLeft );
		pText.SetString(tbl.szMsg);
		
		// Each price slot follows the purchase rule: a nonzero cash price hides the mission-money
		// icon and shows the cash price, and a zero cash price hides the cash icon and shows the
		// mission-money price.
		ShopTbl s_tbl = Singleton<GlobalTableMgr>.Instance.GetShopTable().GetRocketData(0);
		pBase = GetUI(enUIType.enUIAREA,(int)enUIArea.enUIArea_ITEM_PRICE_1);
		pText = AddTextFont( (int)enUIText.enUIText_ITEM_PRICE_1 , 12 , CUIText.enTextFontType.enFont_SHADOW , (int)pBase.GetPosX() , (int)pBase.GetPosY() , color , TextAnchor.MiddleLeft );
		if(s_tbl.m_iCash != 0)
		{
			GetUI(enUIType.enUIIMG,(int)enUIImage.enUIImage_MMONEY_1).SetVisible(false);
			pText.SetString(""+s_tbl.m_iCash);
		}
		else
		{
			GetUI(enUIType.enUIIMG,(int)enUIImage.enUIImage_CASH_1).SetVisible(false);
			pText.SetString(""+s_tbl.m_iMissionMoney);
		}

		s_tbl = Singleton<GlobalTableMgr>.Instance.GetShopTable().GetRepairKitData(0);
		pBase = GetUI(enUIType.enUIAREA,(int)enUIArea.enUIArea_ITEM_PRICE_2);
		pText = AddTextFont( (int)enUIText.enUIText_ITEM_PRICE_2 , 12 , CUIText.enTextFontType.enFont_SHADOW , (int)pBase.GetPosX() , (int)pBase.GetPosY() , color , TextAnchor.MiddleLeft );
		if(s_tbl.m_iCash != 0)
		{
			GetUI(enUIType.enUIIMG,(int)enUIImage.enUIImage_MMONEY_2).SetVisible(false);
			pText.SetString(""+s_tbl.m_iCash);
		}
		else
		{
			GetUI(enUIType.enUIIMG,(int)enUIImage.enUIImage_CASH_2).SetVisible(false);
			pText.SetString(""+s_tbl.m_iMissionMoney);
		}
		
		s_tbl = Singleton<GlobalTableMgr>.Instance.GetShopTable().GetGoBData(0);
		pBase = GetUI(enUIType.enUIAREA,(int)enUIArea.enUIArea_ITEM_PRICE_3);
		pText = AddTextFont( (int)enUIText.enUIText_ITEM_PRICE_3 , 12 , CUIText.enTextFontType.enFont_SHADOW , (int)pBase.GetPosX() , (int)pBase.GetPosY() , color , TextAnchor.MiddleLeft );
		if(s_tbl.m_iCash != 0)
		{
			GetUI(enUIType.enUIIMG,(int)enUIImage.enUIImage_MMONEY_3).SetVisible(false);
			pText.SetString(""+s_tbl.m_iCash);
		}
		else
		{
			GetUI(enUIType.enUIIMG,(int)enUIImage.enUIImage_CASH_3).SetVisible(false);
			pText.SetString(""+s_tbl.m_iMissionMoney);
		}
		
		s_tbl = Singleton<GlobalTableMgr>.Instance.GetShopTable().GetGasData(0);
		pBase = GetUI(enUIType.enUIAREA,(int)enUIArea.enUIArea_ITEM_PRICE_4);
		pText = AddTextFont( (int)enUIText.enUIText_ITEM_PRICE_4 , 12 , CUIText.enTextFontType.enFont_SHADOW , (int)pBase.GetPosX() , (int)pBase.GetPosY() , color , TextAnchor.MiddleLeft );
		if(s_tbl.m_iCash != 0)
		{
			GetUI(enUIType.enUIIMG,(int)enUIImage.enUIImage_MMONEY_4).SetVisible(false);
			pText.SetString(""+s_tbl.m_iCash);
		}
		else
		{
			GetUI(enUIType.enUIIMG,(int)enUIImage.enUIImage_CASH_4).SetVisible(false);
			pText.SetString(""+s_tbl.m_iMissionMoney);
		}

		// The description area first shows the ITEM_ONESHOT string; the item handlers overwrite it
		// when an item is selected.
		pBase = GetUI(enUIType.enUIAREA,(int)enUIArea.enUIArea_SCRIPT);
		m_pScript = AddTextFont( (int)enUIText.enUIText_SCRIPT , 13, CUIText.enTextFontType.enFont_SHADOW , (int)pBase.GetPosX() , (int)pBase.GetPosY() , color , TextAnchor.MiddleCenter );

		pBase = GetUI(enUIType.enUIAREA,(int)enUIArea.enUIArea_MMONEY);
		m_pTextMMMoney = AddTextFont( (int)enUIText.enUIText_MMONEY , 13, CUIText.enTextFontType.enFont_SHADOW , (int)pBase.GetPosX() , (int)pBase.GetPosY() , color , TextAnchor.MiddleRight);
		// Formatted the same way as in UpdateInfo, so the label looks the same after a purchase
		// refresh.
		m_pTextMMMoney.SetString(string.Format("{0:n0}",Singleton<UserInfo.UserInfoItem>.Instance.GetUserInfo().GetMissionMoney()));    
		
		pBase = GetUI(enUIType.enUIAREA,(int)enUIArea.enUIArea_CASHPOINT);
		m_pTextCashPoint = AddTextFont( (int)enUIText.enUIText_CASHPOINT , 11, CUIText.enTextFontType.enFont_SHADOW , (int)pBase.GetPosX() , (int)pBase.GetPosY() , color , TextAnchor.MiddleRight ); 
		m_pTextCashPoint.SetString(string.Format("{0:n0}",Singleton<UserInfo.UserInfoItem>.Instance.GetUserInfo().GetCashPoint()));    

		m_pScript.SetString(Singleton<GlobalTableMgr>.Instance.GetStringMgr().GetGameString("ITEM_ONESHOT"));
		
		// The highlight stays hidden until an item is chosen. Its depth of -1.5 differs from the
		// -1.0 set on the item icons.
		m_pUIImage = (CUIImage)GetUI(enUIType.enUIIMG,(int)enUIImage.enUIImage_LIST_3);
		m_pUIImage.SetVisible(false);
		m_pUIImage.m_fDepth = -1.5f;
	}
	
	/// <summary>
	/// Does nothing while m_bLock is set, which covers the time a purchase or save is in progress.
	/// </summary>
	public override void OnUpdate()
	{
		if(m_bLock == true)
		{
			return;
		}
		if(Input.GetKeyUp(KeyCode.Escape))
		{
		}
	}



}
