/*
 * Base class for shop tabs. It holds the tab type, its CUserInterface, the active flag, the owning
 * Shop and the selected row, and declares empty virtual hooks that tabs override. Update and
 * OnTouchEvent pass touch input to the tab's UI as phase codes 0 (began), 1 (moved) and 2 (ended
 * or canceled).
 */
using UnityEngine;
using System.Collections.Generic;
using System.Xml.XPath;
using LitJson;

class ShopBase
{	
	public enShopItem 	m_enShopItemType;
	protected CUserInterface								m_pUserInterface		= null;
	protected bool	 										m_bActive				= false;
	protected Shop 											m_pShop				= null;
	
	/// <summary>
	/// This row index is shared with the subclasses, which treat -1 as no selection.
	/// </summary>
	protected int											m_iSelectItem;
	
	protected bool											m_bGetTouchBegin		= false;
	protected bool											m_bGetTouchMove			= false;
	protected bool											m_bGetTouchEnd			= false;

	protected List<CUIButtonEX>								m_ListButton			= new List<CUIButtonEX>();

	public enShopItem GetShopType()
	{
		return m_enShopItemType;
	}

	public virtual void	AllClear()
	{

	}

	public int GetSelectItem()
	{
		return m_iSelectItem;
	}

	public virtual void SetDeActive()
	{

	}

	public virtual void UdpateInfo()
	{

	}

	public virtual void SetSelect()
	{

	}

	public bool GetActive()
	{
		return m_bActive;
	}

	public virtual void UpdateInfo()
	{

	}
	public virtual void SetPuchaseItem(enPay enType)
	{

	}

	public virtual void SetActive(bool bActive)
	{
		
	}
	public virtual void Init(Shop pShop)
	{

	}


	
	/// <summary>
	/// Polls Unity touches. The rates are 1, so positions reach the UI in raw screen pixels
	/// together with each touch's finger id.
	/// </summary>
	public virtual void Update()
	{
		float		fRateW			= 1.0f;
		float		fRateH			= 1.0f;
	
		Vector2		pMousePos		= new Vector2(Input.mousePosition.x * fRateW, Input.mousePosition.y * fRateH);

		for (int iTouchCount = 0; iTouchCount < Input.touchCount; ++iTouchCount)
		{
			Touch	pTouch		= Input.GetTouch(iTouchCount);
			
			Vector2		pTouchPos		= new Vector2(pTouch.position.x * fRateW, pTouch.position.y * fRateH);
			pMousePos			= new Vector2(pTouch.position.x * fRateW, pTouch.position.y * fRateH);
			
			
			if (pTouch.phase == TouchPhase.Began)
			{
				int	iIndex = m_pUserInterface.MouseTouchBtnCheck(0, (int)pTouchPos.x, (int)pTouchPos.y, pTouch.fingerId);
			}
			else if (pTouch.phase == TouchPhase.Moved)
			{
				int iIndex = m_pUserInterface.MouseTouchBtnCheck(1, (int)pTouchPos.x, (int)pTouchPos.y, pTouch.fingerId);
			}
			else if (pTouch.phase == TouchPhase.Ended || pTouch.phase == TouchPhase.Canceled)
			{
				int iIndex = m_pUserInterface.MouseTouchBtnCheck(2, (int)pTouchPos.x, (int)pTouchPos.y, pTouch.fingerId);
			}
		}
	}
	
	public virtual void OnTouchEvent(int iType, int iTouchIndex, int iPosX, int iPosY)
	{
		// Scales screen coordinates into the base design size. For example, if the base width is
		// half the screen width, the rate is 0.5 and x 1000 becomes 500.
		float		fRateW			= GlobalData.g_fBaseWidth / Screen.width;
		float		fRateH			= GlobalData.g_fBaseHeight / Screen.height;
		
		Vector2		pMousePos		= new Vector2(iPosX * fRateW, iPosY * fRateH);
		
		// Type values other than 0, 1 and 2 are ignored.
		switch(iType)
		{
		case 0:	// Began
			{
				int iIndex = m_pUserInterface.MouseTouchBtnCheck(0, (int)pMousePos.x, (int)pMousePos.y, iTouchIndex);
			}
			break;
		case 1:	// Moved
			{
				int iIndex = m_pUserInterface.MouseTouchBtnCheck(1, (int)pMousePos.x, (int)pMousePos.y, iTouchIndex);
			}
			break;
		case 2:	// Ended
			{
				int iIndex = m_pUserInterface.MouseTouchBtnCheck(2, (int)pMousePos.x, (int)pMousePos.y, iTouchIndex);
			}
			break;
		}
	}
}
