/*
 * Runs the airplane tab of the shop. Init loads a UI layout, binds four item buttons, and builds
 * label and value texts at the positions of layout areas. A button handler then stores the chosen
 * row and calls UdpateInfo. UdpateInfo reads that shop row and uses its m_iValue to look up the
 * aircraft, bullet and rocket tables. It fills the value texts and replaces the 3D preview placed
 * at the CHARPOSITION transform. It then sets the owning Shop's price controls from the row's
 * nonzero prices when the selected airplane is unowned. SetSelect, SetDeActive and SetActive
 * switch visibility, and Init must run first because the other methods use the fields it sets.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Xml.XPath;
using System;
using LitJson;

class CShopAirplane : ShopBase 
{
	/// <summary>
	/// Values are indices that GetUI uses to find image elements of the loaded layout, so their
	/// order must follow the layout's image list.
	/// </summary>
	public enum enUIImage
	{
		enIMG_BASE_BG = 0,
		enIMG_INFO,
		enIMG_SELECT,
	}
	/// <summary>
	/// enBTN_MAX (4) sizes m_pBtn and bounds every button loop. A fifth button would also need its
	/// own click handler bound in Init.
	/// </summary>
	public enum enUIButton
	{
		enBTN_ITEM_1 = 0,
		enBTN_ITEM_2,
		enBTN_ITEM_3,
		enBTN_ITEM_4,
		enBTN_MAX,
	}
	/// <summary>
	/// These layout areas are used only as anchor positions for the texts built in Init.
	/// </summary>
	public enum enUIArea
	{
		enAREA_ITEMNAME = 0,
		enAREA_GAS,
		enAREA_HP,
		enAREA_MAXSPEED,
		enAREA_MMONEY,
		enAREA_CASH,
		enAREA_BULLET,
		enAREA_ROCKET,
	}
	/// <summary>
	/// These keys index m_pItemText and are the ids passed to AddTextFont. Each stat has a label
	/// entry and a _TEXT value entry, including the two enAREA_MAXSPEED entries. ITEMNAME, BULLET
	/// and ROCKET are single entries filled in UdpateInfo. enTEXT_MAX (13) sizes the array.
	/// </summary>
	public enum enUIText
	{
		enTEXT_ITEMNAME = 0,
		enTEXT_GAS,
		enTEXT_GAS_TEXT,
		enTEXT_HP,
		enTEXT_HP_TEXT,
		enAREA_MAXSPEED,
		enAREA_MAXSPEED_TEXT,
		enTEXT_MMONEY,
		enTEXT_MMONEY_TEXT,
		enTEXT_CASH,
		enTEXT_CASH_TEXT,
		enTEXT_BULLET,
		enTEXT_ROCKET,
 		enTEXT_MAX,
	}
	private CUIImage		m_pItemBase			= null;
	private CUIImage		m_pItemBG			= null;
	private CUIImage		m_pItemSelect		= null;
	/// <summary>
	/// Init fills this array by enUIText index. SetSelect and SetDeActive walk all 13 slots, so
	/// each slot must be assigned.
	/// </summary>
	private CUIText[]		m_pItemText			= new CUIText[(int)enUIText.enTEXT_MAX];
	/// <summary>
	/// Init assigns every slot, including buttons beyond the table's row count, so loops up to
	/// enBTN_MAX find no empty slot.
	/// </summary>
	private CUIButtonEX[]	m_pBtn				= new CUIButtonEX[(int)enUIButton.enBTN_MAX];
	
	/// <summary>
	/// This is the current 3D preview instance. UdpateInfo replaces it on each call and AllClear
	/// destroys it.
	/// </summary>
	protected GameObject	m_pGameObject 		= null;
	/// <summary>
	/// Init loads this texture once, and each new preview applies it to its propeller child's
	/// material.
	/// </summary>
	private Texture			m_pProfellerTexture = null;
	/// <summary>
	/// Each preview copies the local scale, position and rotation of this scene transform.
	/// </summary>
	private Transform		m_pCharPosition		= null;
	
	
	public CShopAirplane()
	{

	}
	
	/// <summary>
	/// Drops the propeller texture, destroys the preview and clears the layout's UI. The Shop
	/// reference and the element arrays keep their values.
	/// </summary>
	public override void AllClear()
	{
		m_pProfellerTexture = null;

		if (m_pGameObject != null)
		{
			UnityEngine.Object.Destroy(m_pGameObject);
		}
		m_pUserInterface.AllClearUI();
	}


	/// <summary>
	/// Does nothing while m_bActive is false, so it cannot show the preview of an inactive tab, nor
	/// hide it.
	/// </summary>
	public void	SetVisible(bool bActive)
	{
		if (m_pGameObject != null && m_bActive == true)
		{
			m_pGameObject.SetActive(bActive);
		}
	}

	/// <summary>
	/// Each of the four handlers stores its fixed row index (0 to 3) and refreshes the details.
	/// That index then selects the shop row, the inventory entry and the button that the highlight
	/// moves to.
	/// </summary>
	protected void	BtnClickAirPlaneItem_1()
	{
		m_iSelectItem = 0;
	
		UdpateInfo();
	}
	
	protected void	BtnClickAirPlaneItem_2()
	{
		m_iSelectItem = 1;
	
		UdpateInfo();
	}

	protected void	BtnClickAirPlaneItem_3()
	{
		m_iSelectItem = 2;
	
		UdpateInfo();
	}
	
	protected void	BtnClickAirPlaneItem_4()
	{
		m_iSelectItem = 3;
	
		UdpateInfo();
	}

	public override void SetPuchaseItem(enPay enType)
	{
	}

	/// <summary>
	/// Records the active flag and, when activating with a selection, recomputes which price
	/// controls the Shop shows. It then shows or hides the tab's UI and the preview.
	/// </summary>
	public override void SetActive(bool bActive)
	{
		m_bActive = bActive;
		if (m_iSelectItem != -1 && bActive == true)
		{
			// The prices tested below come from the selected airplane's shop row.
			ShopTbl pShopTbl = Singleton<GlobalTableMgr>.Instance.GetShopTable().GetAirplaneData(m_iSelectItem);

			// All three controls are hidden first, so only the nonzero prices of this row can turn
			// them back on.
			m_pShop.SetVisiblePurchase(false);
			m_pShop.SetVisibleCash(false);
			m_pShop.SetVisibleMMoney(false);

			List<UserInfo.CAirplaneIventory> pListItem	= Singleton<UserInfo.UserInfoItem>.Instance.GetUserInfo().GetAirplane();
			for (int iInven = 0; iInven < pListItem.Count; ++iInven)
			{
				if (pListItem[iInven].m_bHave == false)
				{
					if (pShopTbl.m_iCash != 0)
					{
						m_pShop.SetVisibleCash(true);
					}
					if (pShopTbl.m_iMissionMoney != 0)
					{
						m_pShop.SetVisibleMMoney(true);
					}
					if (pShopTbl.m_iRealCadh != 0)
					{
						m_pShop.SetVisiblePurchase(true);
					}
				}
			}
		}
		
		m_pUserInterface.SetVisible(bActive);
		if (m_pGameObject != null)
		{
			m_pGameObject.SetActive(bActive);
			
			// The preview is named MYCHAR, so this path finds its mesh child. GameObject.Find only
			// returns active objects, so after a deactivation the lookup yields null and the stop
			// is skipped.
			GameObject	pObject		= GameObject.Find(m_pGameObject.name + "/mesh");
			if (pObject != null)
			{
				pObject.animation.Stop();
			}
		}
	}

	/// <summary>
	/// Hides the tab's parts one element at a time rather than through m_pUserInterface.SetVisible,
	/// and leaves the 3D preview as it is.
	/// </summary>
	public override void SetDeActive()
	{
		m_bActive = false;

		for(int i = 0 ; i < (int)enUIText.enTEXT_MAX ; ++i)
		{
			m_pItemText[i].SetVisible(false);
		}
		
		for(int i = 0 ; i < (int)enUIButton.enBTN_MAX ; ++i)
		{
			m_pBtn[i].SetVisible(false);
		}

		m_pItemBase.SetVisible(false);
		m_pItemBG.SetVisible(false);
		m_pItemSelect.SetVisible(false);
	}
	
	/// <summary>
	/// Buttons beyond the table size stay hidden, as Init left them.
	/// </summary>
	public override void SetSelect()
	{
		m_bActive = true;

		for(int i = 0 ; i < (int)enUIText.enTEXT_MAX ; ++i)
		{
			m_pItemText[i].SetVisible(true);
		}

		for(int i = 0 ; i < (int)enUIButton.enBTN_MAX ; ++i)
		{
			m_pBtn[i].SetVisible(i < Singleton<GlobalTableMgr>.Instance.GetShopTable().GetAirplaneDataSize());
		}
		
		m_pItemBase.SetVisible(true);
		m_pItemBG.SetVisible(true);

		// The highlight and details come back only when a row is selected, and UdpateInfo then
		// rebuilds the preview.
		if (m_iSelectItem != -1)
		{
			m_pItemSelect.SetVisible(true);

			UdpateInfo();
		}
	}

	public override void UdpateInfo()
	{
		// With a -1 selection, the texts, the preview and the price controls are left untouched.
		if (m_iSelectItem == -1)
			return;

		// The shop row's m_iValue is the shared key for the aircraft, bullet, rocket and effect
		// tables. Each of those tables needs a row for every value that airplane rows in the shop
		// table use.
		ShopTbl			pShopTbl			= Singleton<GlobalTableMgr>.Instance.GetShopTable().GetAirplaneData(m_iSelectItem);
		AirCrafTbl		pItemTable			= Singleton<GlobalTableMgr>.Instance.GetAirCrafTable().GetData(pShopTbl.m_iValue);
	
		m_pItemText[(int)enUIText.enTEXT_ITEMNAME].SetString(pItemTable.m_szDesc);
		// The gas bonus and max speed are cast to int for display, which truncates. For example,
		// an m_fBounusTime of 12.7 shows as "+12".
		m_pItemText[(int)enUIText.enTEXT_GAS_TEXT].SetString("+" + (int)pItemTable.m_fBounusTime);
		m_pItemText[(int)enUIText.enTEXT_HP_TEXT].SetString("" + pItemTable.m_iHP);
		m_pItemText[(int)enUIText.enAREA_MAXSPEED_TEXT].SetString("" + (int)pItemTable.m_fMaxSpeed);
		m_pItemText[(int)enUIText.enTEXT_MMONEY_TEXT].SetString("" + pShopTbl.m_iMissionMoney);
		m_pItemText[(int)enUIText.enTEXT_CASH_TEXT].SetString("" + pShopTbl.m_iCash);

		// The game strings are format patterns, and the charging count fills their first
		// placeholder.
		m_pItemText[(int)enUIText.enTEXT_BULLET].SetString(string.Format(Singleton<GlobalTableMgr>.Instance.GetStringMgr().GetGameString("SHOP_AIRPLANE_BULLET"), 
				Singleton<GlobalTableMgr>.Instance.GetAirCrafItemTable().GetBulletItem().GetData(pShopTbl.m_iValue).m_iChargingCount));

		m_pItemText[(int)enUIText.enTEXT_ROCKET].SetString(string.Format(Singleton<GlobalTableMgr>.Instance.GetStringMgr().GetGameString("SHOP_AIRPLANE_ROCKET"), 
				Singleton<GlobalTableMgr>.Instance.GetAirCrafItemTable().GetRocketItem().GetData(pShopTbl.m_iValue).m_iChargingCount));

		if (m_pGameObject != null)
		{
			// DestroyImmediate removes the old model now, unlike Destroy, which waits until the
			// end of the frame. Without it, the Find calls below, which search by the shared name
			// MYCHAR, could match the previous preview.
			UnityEngine.Object.DestroyImmediate(m_pGameObject);
		}
		m_pGameObject = null;
		
		AirCrafEffectTbl pEffectTable = Singleton<GlobalTableMgr>.Instance.GetAirCraftEffectTable().GetData(pShopTbl.m_iValue);

		// Instantiates the prefab named in the aircraft row. It is renamed so that the path
		// lookups below resolve against the new instance.
		m_pGameObject = UnityEngine.Object.Instantiate(Resources.Load(pItemTable.m_szResourceName)) as GameObject;
		m_pGameObject.name = "MYCHAR";
		GameObject 	pProfeller		= GameObject.Find(m_pGameObject.name + "/" + pItemTable.m_szPeofellerName + "/profeller");
		
		// Copying the marker's local scale, world position and rotation places the preview where
		// the scene expects it.
		m_pGameObject.transform.localScale = m_pCharPosition.localScale;
		m_pGameObject.transform.position = m_pCharPosition.position;
		m_pGameObject.transform.rotation = m_pCharPosition.rotation;
		
		if (pProfeller != null)
		{
			// Renderer.material gives this renderer its own material instance, so the texture
			// change does not alter the shared material asset.
			pProfeller.GetComponent<MeshRenderer>().material.mainTexture = m_pProfellerTexture;
		}

		// The prefab must contain a child named mesh with a legacy animation, because the result
		// is used here without a null check.
		GameObject	pObject		= GameObject.Find(m_pGameObject.name + "/mesh");
		pObject.animation.Stop();

        
		m_pItemSelect.SetVisible(true);
		// The highlight sits 2 units left of and 2 units above the selected button. For example, a
		// button at (100, 50) puts it at (98, 52).
		m_pItemSelect.SetPos(m_pBtn[m_iSelectItem].GetPosX() - 2.0f, m_pBtn[m_iSelectItem].GetPosY() + 2.0f);
		
		// The inventory entry checked below uses the same index as the shop row, so the inventory
		// order must match the order of the shop table's airplanes.
		m_pShop.SetVisiblePurchase(false);
		m_pShop.SetVisibleCash(false);
		m_pShop.SetVisibleMMoney(false);

		//아이템이 없으면 해당 가격을 보내준다.
		if (Singleton<UserInfo.UserInfoItem>.Instance.GetUserInfo().GetAirplane()[m_iSelectItem].m_bHave == false)
		{
			if (pShopTbl.m_iCash != 0)
			{
				m_pShop.SetVisibleCash(true);
			}
			if (pShopTbl.m_iMissionMoney != 0)
			{
				m_pShop.SetVisibleMMoney(true);
			}
			if (pShopTbl.m_iRealCadh != 0)
			{
				m_pShop.SetVisiblePurchase(true);
			}
		}
	}

	/// <summary>
	/// Labels each button with the purchase-complete text if owned, otherwise with the shop name,
	/// and hides the purchase buttons once the selected airplane is owned; assumes the inventory
	/// list has no more entries than m_pBtn.
	/// </summary>
	public override void UpdateInfo()
	{
		// Inventory entry iInven is paired with button iInven and airplane shop row iInven purely
		// by position.
		List<UserInfo.CAirplaneIventory>	pListItem 	= Singleton<UserInfo.UserInfoItem>.Instance.GetUserInfo().GetAirplane();
		BtnStringTbl	pBtnStringTbl	= Singleton<GlobalTableMgr>.Instance.GetStringMgr().GetBtnString("BTN_SHOP_PURCHASE_COMPLETE");
		
		//아이템중
		for (int iInven = 0; iInven < pListItem.Count; ++iInven)
		{
			if (pListItem[iInven].m_bHave == true)
				m_pBtn[iInven].GetUIText().SetString(pBtnStringTbl.szMsg);
			else
				m_pBtn[iInven].GetUIText().SetString(Singleton<GlobalTableMgr>.Instance.GetShopTable().GetAirplaneData(iInven).m_szName);
		}

		// This only hides the controls. Showing them for an unowned selection is left to
		// UdpateInfo and SetActive.
		if (m_iSelectItem != -1 && pListItem[m_iSelectItem].m_bHave == true)
		{
			m_pShop.SetVisiblePurchase(false);
			m_pShop.SetVisibleCash(false);
			m_pShop.SetVisibleMMoney(false);
		}
	}
	
	/// <summary>
	/// Loads the airplane tab layout; must run before any other method because all UI fields and
	/// m_pShop are set here.
	/// </summary>
	public override void Init(Shop pShop)
	{
		m_pShop = pShop;
		m_enShopItemType	= enShopItem.enItem_AIRPLANE;

		m_pUserInterface = new CUserInterface();
		m_pUserInterface.Init("UICAMERA", -10.0f);
		m_pUserInterface.LoadUI("Table/UI/ASHShopAirplane");
		
		m_pItemBase			= (CUIImage)m_pUserInterface.GetUI(enUIType.enUIIMG, (int)enUIImage.enIMG_BASE_BG);
		m_pItemBG			= (CUIImage)m_pUserInterface.GetUI(enUIType.enUIIMG, (int)enUIImage.enIMG_INFO);
		m_pItemSelect		= (CUIImage)m_pUserInterface.GetUI(enUIType.enUIIMG, (int)enUIImage.enIMG_SELECT);
		// The highlight stays hidden until UdpateInfo positions it over a selected button.
		m_pItemSelect.SetVisible(false);
		m_pItemSelect.m_fDepth = -0.2f;

		// The font and color of the airplane tab's button string entry style the buttons, and the
		// same color is reused for every info text below.
		BtnStringTbl	pBtnStringTbl		= Singleton<GlobalTableMgr>.Instance.GetStringMgr().GetBtnString("BTN_SHOP_TAB_AIRPLANE");
		Color			pColor				= CMath.GetColor(pBtnStringTbl.m_iColorA, pBtnStringTbl.m_iColorR, pBtnStringTbl.m_iColorG, pBtnStringTbl.m_iColorB);

		for(int i = 0 ; i < (int)enUIButton.enBTN_MAX; ++i)
		{
			CUIButtonEX	pButton		= (CUIButtonEX)m_pUserInterface.GetUI(enUIType.enUIBTN, (int)enUIButton.enBTN_ITEM_1 + i);
			pButton.SetUIText(0, pBtnStringTbl.m_iFont, CUIText.enTextFontType.enFont_SHADOW, pColor);
			// Buttons past the airplane row count are still stored but hidden, so m_pBtn has no
			// empty slots.
			if (i < Singleton<GlobalTableMgr>.Instance.GetShopTable().GetAirplaneDataSize())
			{
				pButton.GetUIText().SetString(Singleton<GlobalTableMgr>.Instance.GetShopTable().GetAirplaneData(i).m_szName);
				pButton.SetTextPos(0, -15.0f);
				m_pBtn[i] = pButton;
			}
			else
			{
				m_pBtn[i] = pButton;
				m_pBtn[i].SetVisible(false);
			}
		}

		// The handlers are bound by fixed index, so the layout must provide all four buttons even
		// when the table has fewer rows.
		m_pBtn[(int)enUIButton.enBTN_ITEM_1].SetButtonUpDelegate	(new DelegateButtonUp(BtnClickAirPlaneItem_1));
		m_pBtn[(int)enUIButton.enBTN_ITEM_2].SetButtonUpDelegate	(new DelegateButtonUp(BtnClickAirPlaneItem_2));
		m_pBtn[(int)enUIButton.enBTN_ITEM_3].SetButtonUpDelegate	(new DelegateButtonUp(BtnClickAirPlaneItem_3));
		m_pBtn[(int)enUIButton.enBTN_ITEM_4].SetButtonUpDelegate	(new DelegateButtonUp(BtnClickAirPlaneItem_4));
		
		//============================================================================================================================
	   	CUIBase		pUIBase;
		CUIText		pUIText;

		// Each area supplies a position. A label goes at the area origin, and for stats and prices
		// a value text sits 140 units to the right and is filled later by UdpateInfo.
		pUIBase		= m_pUserInterface.GetUI(enUIType.enUIAREA, (int)enUIArea.enAREA_ITEMNAME);
		// AddTextFont takes integer coordinates, so SetPos follows to apply the unrounded float
		// position of the area.
		pUIText		= m_pUserInterface.AddTextFont((int)enUIText.enTEXT_ITEMNAME, 14, CUIText.enTextFontType.enFont_SHADOW,  (int)pUIBase.GetPosX(), (int)pUIBase.GetPosY(), pColor, TextAnchor.MiddleCenter);
		pUIText.SetString("");
		pUIText.SetPos(pUIBase.GetPosX(), pUIBase.GetPosY());
		
		m_pItemText[(int)enUIText.enTEXT_ITEMNAME] = pUIText;

		pUIBase		= m_pUserInterface.GetUI(enUIType.enUIAREA, (int)enUIArea.enAREA_GAS);
		pUIText		= m_pUserInterface.AddTextFont((int)enUIText.enTEXT_GAS, 18, CUIText.enTextFontType.enFont_SHADOW,  (int)pUIBase.GetPosX(), (int)pUIBase.GetPosY(), pColor, TextAnchor.MiddleLeft);
		pUIText.SetString(Singleton<GlobalTableMgr>.Instance.GetStringMgr().GetGameString("MI_AIRPLANE_TIME"));
		pUIText.SetPos(pUIBase.GetPosX(), pUIBase.GetPosY());
		m_pItemText[(int)enUIText.enTEXT_GAS] = pUIText;

		pUIText		= m_pUserInterface.AddTextFont((int)enUIText.enTEXT_GAS_TEXT, 15, CUIText.enTextFontType.enFont_SHADOW,  (int)pUIBase.GetPosX(), (int)pUIBase.GetPosY(), pColor, TextAnchor.MiddleLeft);
		pUIText.SetString("");
		pUIText.SetPos(pUIBase.GetPosX() + 140.0f, pUIBase.GetPosY());
		m_pItemText[(int)enUIText.enTEXT_GAS_TEXT] = pUIText;

		pUIBase		= m_pUserInterface.GetUI(enUIType.enUIAREA, (int)enUIArea.enAREA_HP);
		pUIText		= m_pUserInterface.AddTextFont((int)enUIText.enTEXT_HP, 18, CUIText.enTextFontType.enFont_SHADOW,  (int)pUIBase.GetPosX(), (int)pUIBase.GetPosY(), pColor, TextAnchor.MiddleLeft);
		pUIText.SetString(Singleton<GlobalTableMgr>.Instance.GetStringMgr().GetGameString("MI_AIRPLANE_HP"));
		pUIText.SetPos(pUIBase.GetPosX(), pUIBase.GetPosY());
		m_pItemText[(int)enUIText.enTEXT_HP] = pUIText;

		pUIText		= m_pUserInterface.AddTextFont((int)enUIText.enTEXT_HP_TEXT, 15, CUIText.enTextFontType.enFont_SHADOW,  (int)pUIBase.GetPosX(), (int)pUIBase.GetPosY(), pColor, TextAnchor.MiddleLeft);
		pUIText.SetString("");
		pUIText.SetPos(pUIBase.GetPosX() + 140.0f, pUIBase.GetPosY());
		m_pItemText[(int)enUIText.enTEXT_HP_TEXT] = pUIText;

		pUIBase		= m_pUserInterface.GetUI(enUIType.enUIAREA, (int)enUIArea.enAREA_MAXSPEED);
		pUIText		= m_pUserInterface.AddTextFont((int)enUIText.enAREA_MAXSPEED, 18, CUIText.enTextFontType.enFont_SHADOW,  (int)pUIBase.GetPosX(), (int)pUIBase.GetPosY(), pColor, TextAnchor.MiddleLeft);
		pUIText.SetString(Singleton<GlobalTableMgr>.Instance.GetStringMgr().GetGameString("MI_AIRPLANE_MAXSPEED"));
		pUIText.SetPos(pUIBase.GetPosX(), pUIBase.GetPosY());
		m_pItemText[(int)enUIText.enAREA_MAXSPEED] = pUIText;

		pUIText		= m_pUserInterface.AddTextFont((int)enUIText.enAREA_MAXSPEED_TEXT, 15, CUIText.enTextFontType.enFont_SHADOW,  (int)pUIBase.GetPosX(), (int)pUIBase.GetPosY(), pColor, TextAnchor.MiddleLeft);
		pUIText.SetString("");
		pUIText.SetPos(pUIBase.GetPosX() + 140.0f, pUIBase.GetPosY());
		m_pItemText[(int)enUIText.enAREA_MAXSPEED_TEXT] = pUIText;

		pUIBase		= m_pUserInterface.GetUI(enUIType.enUIAREA, (int)enUIArea.enAREA_MMONEY);
		pUIText		= m_pUserInterface.AddTextFont((int)enUIText.enTEXT_MMONEY, 14, CUIText.enTextFontType.enFont_SHADOW,  (int)pUIBase.GetPosX(), (int)pUIBase.GetPosY(), pColor, TextAnchor.MiddleLeft);
		pUIText.SetString(Singleton<GlobalTableMgr>.Instance.GetStringMgr().GetGameString("SHOP_MMONEY"));
		pUIText.SetPos(pUIBase.GetPosX(), pUIBase.GetPosY());
		m_pItemText[(int)enUIText.enTEXT_MMONEY] = pUIText;

		pUIText		= m_pUserInterface.AddTextFont((int)enUIText.enTEXT_MMONEY_TEXT, 17, CUIText.enTextFontType.enFont_SHADOW,  (int)pUIBase.GetPosX(), (int)pUIBase.GetPosY(), pColor, TextAnchor.MiddleLeft);
		pUIText.SetString("");
		pUIText.SetPos(pUIBase.GetPosX() + 140.0f, pUIBase.GetPosY());
		m_pItemText[(int)enUIText.enTEXT_MMONEY_TEXT] = pUIText;

		pUIBase		= m_pUserInterface.GetUI(enUIType.enUIAREA, (int)enUIArea.enAREA_CASH);
		pUIText		= m_pUserInterface.AddTextFont((int)enUIText.enTEXT_CASH, 14, CUIText.enTextFontType.enFont_SHADOW,  (int)pUIBase.GetPosX(), (int)pUIBase.GetPosY(), pColor, TextAnchor.MiddleLeft);
		pUIText.SetString(Singleton<GlobalTableMgr>.Instance.GetStringMgr().GetGameString("SHOP_CASH"));
		pUIText.SetPos(pUIBase.GetPosX() , pUIBase.GetPosY());
		m_pItemText[(int)enUIText.enTEXT_CASH] = pUIText;

		pUIText		= m_pUserInterface.AddTextFont((int)enUIText.enTEXT_CASH_TEXT, 17, CUIText.enTextFontType.enFont_SHADOW,  (int)pUIBase.GetPosX(), (int)pUIBase.GetPosY(), pColor, TextAnchor.MiddleLeft);
		pUIText.SetString("");
		pUIText.SetPos(pUIBase.GetPosX() + 140.0f, pUIBase.GetPosY());
		m_pItemText[(int)enUIText.enTEXT_CASH_TEXT] = pUIText;

		pUIBase		= m_pUserInterface.GetUI(enUIType.enUIAREA, (int)enUIArea.enAREA_BULLET);
		// The bullet and rocket lines start empty and receive their whole formatted text in
		// UdpateInfo.
		pUIText		= m_pUserInterface.AddTextFont((int)enUIText.enTEXT_BULLET, 16, CUIText.enTextFontType.enFont_SHADOW,  (int)pUIBase.GetPosX(), (int)pUIBase.GetPosY(), pColor, TextAnchor.MiddleLeft);
		pUIText.SetString("");
		pUIText.SetPos(pUIBase.GetPosX() , pUIBase.GetPosY());
		m_pItemText[(int)enUIText.enTEXT_BULLET] = pUIText;	

		pUIBase		= m_pUserInterface.GetUI(enUIType.enUIAREA, (int)enUIArea.enAREA_ROCKET);
		pUIText		= m_pUserInterface.AddTextFont((int)enUIText.enTEXT_ROCKET, 16, CUIText.enTextFontType.enFont_SHADOW,  (int)pUIBase.GetPosX(), (int)pUIBase.GetPosY(), pColor, TextAnchor.MiddleLeft);
		pUIText.SetString("");
		pUIText.SetPos(pUIBase.GetPosX() , pUIBase.GetPosY());
		m_pItemText[(int)enUIText.enTEXT_ROCKET] = pUIText;	
		
		//============================================================================================================================
		
		m_pCharPosition		= GameObject.Find("CHARPOSITION").transform;
		// Every preview built in UdpateInfo reuses this texture. The CHARPOSITION lookup just
		// above needs that object in the scene, or reading .transform throws.
		m_pProfellerTexture = (Texture)Resources.Load("Airplane/Texture/Profeller", typeof(Texture));
		
		//==========================================================================================================================
		UpdateInfo();
	}
}
