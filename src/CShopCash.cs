/*
 * Runs the cash tab of the shop, which lists up to four cash products from the shop table. Init
 * loads the layout, binds four buttons by fixed index, keeps four product images hidden, and
 * builds name, price and description texts. A button handler hides the previous product's image,
 * stores the new row index and calls UdpateInfo. UdpateInfo fills the texts, moves the highlight,
 * shows that row's image and sets the Shop's price controls from nonzero prices. This tab checks
 * no ownership and builds no 3D preview.
 */
using UnityEngine;
using System.Xml.XPath;
using LitJson;

class CShopCash : ShopBase 
{
	/// <summary>
	/// enIMG_CASH_1 to enIMG_CASH_4 are consecutive, which lets Init reach the product images as
	/// enIMG_CASH_1 + i.
	/// </summary>
	public enum enUIImage
	{
		enIMG_BASE_BG = 0,
		enIMG_INFO,
		enIMG_SELECT,
		enIMG_CASH_1,
		enIMG_CASH_2,
		enIMG_CASH_3,
		enIMG_CASH_4,
	}
	public enum enUIButton
	{
		enBTN_ITEM_1 = 0,
		enBTN_ITEM_2,
		enBTN_ITEM_3,
		enBTN_ITEM_4,
		enBTN_MAX,
	}
	public enum enUIArea
	{
		enAREA_ITEMNAME = 0,
		enAREA_CASHPRICE,
		enAREA_DESC,
	}
	/// <summary>
	/// enTEXT_MAX (4) sizes m_pItemText, and SetSelect and SetDeActive walk the whole array.
	/// </summary>
	public enum enUIText
	{
		enTEXT_ITEMNAME = 0,
		enTEXT_CASHPRICE,
		enTEXT_CASHPRICE_TEXT,
		enTEXT_DESC,
 		enTEXT_MAX,
	}
	private CUIImage		m_pItemBase						= null;
	private CUIImage		m_pItemBG						= null;
	private CUIImage		m_pItemSelect					= null;
	
	/// <summary>
	/// Holds one product image per row, indexed like m_pBtn. Its size of 4 matches enBTN_MAX and
	/// the literal 4 in the loops over it.
	/// </summary>
	private CUIImage[]		m_pItemContainer				= new CUIImage[4];
	
	private CUIText[]		m_pItemText						= new CUIText[(int)enUIText.enTEXT_MAX];
	
	private CUIButtonEX[]	m_pBtn							= new CUIButtonEX[(int)enUIButton.enBTN_MAX];
	
	public CShopCash()
	{
		
	}
	
	/// <summary>
	/// Only the UI is cleared, since this tab creates no scene objects of its own.
	/// </summary>
	public override void AllClear()
	{
		m_pUserInterface.AllClearUI();
	}
	
	/// <summary>
	/// Hiding the old row's image before m_iSelectItem changes keeps just one product image shown
	/// once UdpateInfo reveals the new one.
	/// </summary>
	protected void	BtnClickCashItem_1()
	{
		if (m_iSelectItem != -1)
			m_pItemContainer[m_iSelectItem].SetVisible(false);

		m_iSelectItem = 0;
		
		UdpateInfo();
	}

	protected void	BtnClickCashItem_2()
	{
		if (m_iSelectItem != -1)
			m_pItemContainer[m_iSelectItem].SetVisible(false);

		m_iSelectItem = 1;
		
		UdpateInfo();
	}

	protected void	BtnClickCashItem_3()
	{
		if (m_iSelectItem != -1)
			m_pItemContainer[m_iSelectItem].SetVisible(false);

		m_iSelectItem = 2;
		
		UdpateInfo();
	}
	
	protected void	BtnClickCashItem_4()
	{
		if (m_iSelectItem != -1)
			m_pItemContainer[m_iSelectItem].SetVisible(false);

		m_iSelectItem = 3;
		
		UdpateInfo();
	}

	public override void SetPuchaseItem(enPay enType)
	{
	}

	/// <summary>
	/// Applies the same price-control rule as UdpateInfo for the selected row without touching
	/// texts or images. The whole layout's visibility then follows bActive.
	/// </summary>
	public override void SetActive(bool bActive)
	{
		m_bActive = bActive;
		if (m_iSelectItem != -1 && bActive == true)
		{
			ShopTbl pShopTbl = Singleton<GlobalTableMgr>.Instance.GetShopTable().GetCashData(m_iSelectItem);

			m_pShop.SetVisiblePurchase(false);
			m_pShop.SetVisibleCash(false);
			m_pShop.SetVisibleMMoney(false);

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
		
		m_pUserInterface.SetVisible(bActive);
	}
	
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
		for (int i = 0; i < 4; ++i)
		{
			m_pItemContainer[i].SetVisible(false);
		}
		
		m_pItemBase.SetVisible(false);
		m_pItemBG.SetVisible(false);
		m_pItemSelect.SetVisible(false);
	}
	
	public override void SetSelect()
	{
		m_bActive = true;
		
		for(int i = 0 ; i < (int)enUIText.enTEXT_MAX ; ++i)
		{
			m_pItemText[i].SetVisible(true);
		}
		
		for(int i = 0 ; i < (int)enUIButton.enBTN_MAX ; ++i)
		{
			m_pBtn[i].SetVisible(true);
		}
		
		m_pItemBase.SetVisible(true);
		m_pItemBG.SetVisible(true);
		
		// UdpateInfo also re-shows the selected row's product image, which SetDeActive hid.
		if (m_iSelectItem != -1)
		{
			m_pItemSelect.SetVisible(true);
			
			UdpateInfo();
		}
	}
	
	public override void UdpateInfo()
	{
		if (m_iSelectItem == -1)
			return;
		
		// The row comes from the shop table's cash list, not its airplane list.
		ShopTbl pShopTbl = Singleton<GlobalTableMgr>.Instance.GetShopTable().GetCashData(m_iSelectItem);
		
		
		
		m_pItemText[(int)enUIText.enTEXT_ITEMNAME].SetString		(pShopTbl.m_szName);
		// The price text shows m_iRealCadh, the same field that enables the Shop's purchase
		// control below.
		m_pItemText[(int)enUIText.enTEXT_CASHPRICE_TEXT].SetString	("" + pShopTbl.m_iRealCadh);
		m_pItemText[(int)enUIText.enTEXT_DESC].SetString            (pShopTbl.m_szDesc);

		m_pItemSelect.SetVisible(true);
		// The highlight is offset 2 units left and 2 units up, as in the airplane tab. For
		// example, a button at (100, 50) gives (98, 52).
		m_pItemSelect.SetPos(m_pBtn[m_iSelectItem].GetPosX() - 2.0f, m_pBtn[m_iSelectItem].GetPosY() + 2.0f);

		m_pItemContainer[m_iSelectItem].SetVisible(true);
		
		m_pShop.SetVisiblePurchase(false);
		m_pShop.SetVisibleCash(false);
		m_pShop.SetVisibleMMoney(false);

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
	
	public override void Init(Shop pShop)
	{
		m_pShop = pShop;
		m_enShopItemType	= enShopItem.enItem_CASH;

		m_pUserInterface = new CUserInterface();
		m_pUserInterface.Init("UICAMERA", -9.1f);
		m_pUserInterface.LoadUI("Table/UI/ASHShopCash");
		
		m_pItemBase			= (CUIImage)m_pUserInterface.GetUI(enUIType.enUIIMG, (int)enUIImage.enIMG_BASE_BG);
		m_pItemBG			= (CUIImage)m_pUserInterface.GetUI(enUIType.enUIIMG, (int)enUIImage.enIMG_INFO);
		m_pItemSelect		= (CUIImage)m_pUserInterface.GetUI(enUIType.enUIIMG, (int)enUIImage.enIMG_SELECT);
		m_pItemSelect.SetVisible(false);
		m_pItemSelect.m_fDepth = -0.2f;

		// Every product image starts hidden, and only UdpateInfo reveals one.
		for(int i = 0 ; i < 4 ; ++i)
		{
			m_pItemContainer[i]	= (CUIImage)m_pUserInterface.GetUI(enUIType.enUIIMG, (int)enUIImage.enIMG_CASH_1 + i);
			m_pItemContainer[i].SetVisible(false);
		}

		// The buttons take their font and color from the airplane tab's button string entry.
		BtnStringTbl	pBtnStringTbl		= Singleton<GlobalTableMgr>.Instance.GetStringMgr().GetBtnString("BTN_SHOP_TAB_AIRPLANE");
		Color			pColor				= CMath.GetColor(pBtnStringTbl.m_iColorA, pBtnStringTbl.m_iColorR, pBtnStringTbl.m_iColorG, pBtnStringTbl.m_iColorB);

		for(int i = 0 ; i < (int)enUIButton.enBTN_MAX; ++i)
		{
			CUIButtonEX	pButton		= (CUIButtonEX)m_pUserInterface.GetUI(enUIType.enUIBTN, (int)enUIButton.enBTN_ITEM_1 + i);
			pButton.SetUIText(0, pBtnStringTbl.m_iFont, CUIText.enTextFontType.enFont_SHADOW, pColor);
			if (i < Singleton<GlobalTableMgr>.Instance.GetShopTable().GetCashDataSize())
			{
				ShopTbl pShopTbl = Singleton<GlobalTableMgr>.Instance.GetShopTable().GetCashData(i);
				pButton.GetUIText().SetString(pShopTbl.m_szName);
				pButton.SetTextPos(0, -15.0f);
				m_pBtn[i] = pButton;
			}
			else
			{
				m_pBtn[i] = pButton;
				m_pBtn[i].SetVisible(false);
			}
		}

		// Binding handlers to indices 0 to 3 directly requires the layout to provide four buttons.
		m_pBtn[0].SetButtonUpDelegate	(new DelegateButtonUp(BtnClickCashItem_1));
		m_pBtn[1].SetButtonUpDelegate	(new DelegateButtonUp(BtnClickCashItem_2));
		m_pBtn[2].SetButtonUpDelegate	(new DelegateButtonUp(BtnClickCashItem_3));
		m_pBtn[3].SetButtonUpDelegate	(new DelegateButtonUp(BtnClickCashItem_4));

		
		//============================================================================================================================
		CUIBase		pUIBase;
		CUIText		pUIText;

		pUIBase		= m_pUserInterface.GetUI(enUIType.enUIAREA, (int)enUIArea.enAREA_ITEMNAME);
		pUIText		= m_pUserInterface.AddTextFont((int)enUIText.enTEXT_ITEMNAME, 14, CUIText.enTextFontType.enFont_SHADOW,  (int)pUIBase.GetPosX(), (int)pUIBase.GetPosY(), pColor, TextAnchor.MiddleCenter);
		pUIText.SetString("");
		pUIText.SetPos(pUIBase.GetPosX(), pUIBase.GetPosY());
		
		m_pItemText[(int)enUIText.enTEXT_ITEMNAME] = pUIText;

		pUIBase		= m_pUserInterface.GetUI(enUIType.enUIAREA, (int)enUIArea.enAREA_CASHPRICE);
		pUIText		= m_pUserInterface.AddTextFont((int)enUIText.enTEXT_CASHPRICE, 18, CUIText.enTextFontType.enFont_SHADOW,  (int)pUIBase.GetPosX(), (int)pUIBase.GetPosY(), pColor, TextAnchor.MiddleLeft);
		pUIText.SetString(Singleton<GlobalTableMgr>.Instance.GetStringMgr().GetGameString("SHOP_PURCHASE_PRICE"));
		pUIText.SetPos(pUIBase.GetPosX(), pUIBase.GetPosY());
		m_pItemText[(int)enUIText.enTEXT_CASHPRICE] = pUIText;

		// The price value sits 140 units to the right of its label in the same area.
		pUIText		= m_pUserInterface.AddTextFont((int)enUIText.enTEXT_CASHPRICE_TEXT, 15, CUIText.enTextFontType.enFont_SHADOW,  (int)pUIBase.GetPosX(), (int)pUIBase.GetPosY(), pColor, TextAnchor.MiddleLeft);
		pUIText.SetString("");
		pUIText.SetPos(pUIBase.GetPosX() + 140.0f, pUIBase.GetPosY());
		m_pItemText[(int)enUIText.enTEXT_CASHPRICE_TEXT] = pUIText;

		pUIBase		= m_pUserInterface.GetUI(enUIType.enUIAREA, (int)enUIArea.enAREA_DESC);
		pUIText		= m_pUserInterface.AddTextFont((int)enUIText.enTEXT_DESC, 16, CUIText.enTextFontType.enFont_SHADOW,  (int)pUIBase.GetPosX(), (int)pUIBase.GetPosY(), pColor, TextAnchor.MiddleLeft);
		pUIText.SetString("");
		pUIText.SetPos(pUIBase.GetPosX(), pUIBase.GetPosY());
		m_pItemText[(int)enUIText.enTEXT_DESC] = pUIText;

		
		//============================================================================================================================
	}
}
