/*
 * One row of the ranking list, with its own UI loaded from "Table/UI/ASHRankBar" holding a flag
 * image and texts for rank, country name, nickname and star points. Rank creates twelve of these
 * and reuses them. SetBasePos records a row's unscrolled position, SetPos offsets the row
 * vertically from there, and SetItemInfo rewrites the texts and picks the flag cell from a shared
 * atlas.
 */
using UnityEngine;

class RankItem
{
	public enum enUIAREA
	{
		enAREA_RANK		= 0,
		enAREA_NATIONAL		= 1,
		enAREA_NATIONALNAME		= 2,
		enAREA_NICKNAME		= 3,
		enAREA_STARPOINT	= 4,
		
	};
	
	public enum enUIImage
	{
		enIMG_BASE = 0,
		enIMG_LOADINGBAR = 11,
	};
	
	public enum enUITEXT
	{
		enTEXT_RANK_TEXT = 0,
		enTEXT_NATIONAL_TEXT = 1,
		enTEXT_NATIONALNAME_TEXT = 2,
		enTEXT_NICKNAME_TEXT = 3,
		enTEXT_STARPOINT_TEXT = 4,
	};



	private CUserInterface m_pUserInterface;

	
	private CUserInterface m_pNationalContainer;

	private CUIImage m_pNational;

	private CUIImage m_pUIImage;


	private CUIText m_pStarPointText;
	private CUIText m_pNickeName;
	private CUIText m_pNationalName;
	private CUIText m_pRank;

	/// <summary>
	/// Page value last passed to SetItemInfo; it is stored only.
	/// </summary>
	public int m_iCurPage;


	public int m_iIndex;

	
	bool m_bVisible;

	/// <summary>
	/// Unscrolled position set by SetBasePos. SetPos offsets from it, so repeated scroll offsets do
	/// not accumulate.
	/// </summary>
	float m_fOriPosX;
	float m_fOriPosY;

	

public RankItem(int IIndex , CUserInterface pNational)
	{
		m_iIndex = IIndex;
		m_pNationalContainer = pNational;
		m_pUserInterface = new CUserInterface();
		m_pUserInterface.Init("UICAMERA" , -10.0f);
		m_pUserInterface.LoadUI("Table/UI/ASHRankBar");

		BtnStringTbl etext = Singleton<GlobalTableMgr>.Instance.GetStringMgr().GetBtnString("BTN_OPTION_EXIT");
		Color inColor = CMath.GetColor(etext.m_iColorA , etext.m_iColorR,  etext.m_iColorG , etext.m_iColorB );
		
		CUIBase pUi = null ;
		pUi = m_pUserInterface.GetUI(enUIType.enUIAREA,(int)enUIAREA.enAREA_NATIONAL);
		m_pNational = m_pUserInterface.AddImage(2 , -1, -1 , 50 ,35 ,0);
		// Takes the material of the national container's first image, so every row's flag samples
		// the same atlas texture.
		m_pNational.SetMaterial(m_pNationalContainer.GetUI(enUIType.enUIIMG , 0).GetMaterial());
		// Sets an initial window one 0.125-wide cell across; SetItemInfo replaces it with the
		// entry's own cell.
		CTempTexRect rect = new CTempTexRect();
		rect.fRectLeft = 0.25f ;
		rect.fRectTop = 0.75f;
		rect.fRectRight = 0.375f;
		rect.fRectBottom = 0.625f;

		m_pNational.SetUVRect(rect);
		// Places the flag 30 units below the national area's position.
		m_pNational.SetPos(pUi.GetPosX() , pUi.GetPosY()-30);


		pUi = m_pUserInterface.GetUI(enUIType.enUIAREA,(int)enUIAREA.enAREA_RANK);
		etext = Singleton<GlobalTableMgr>.Instance.GetStringMgr().GetBtnString("BTN_SHOP_SHOP");
		inColor = CMath.GetColor(etext.m_iColorA , etext.m_iColorR,  etext.m_iColorG , etext.m_iColorB );
		m_pRank =  m_pUserInterface.AddTextFont(0, 19 , CUIText.enTextFontType.enFont_SHADOW, (int)pUi.GetPosX(), (int)pUi.GetPosY(),inColor,TextAnchor.MiddleCenter);
		m_pRank.SetString( string.Empty );
		m_pRank.SetPos(pUi.GetPosX() , pUi.GetPosY());
		
		
		pUi = m_pUserInterface.GetUI(enUIType.enUIAREA,(int)enUIAREA.enAREA_NATIONALNAME);
		m_pNationalName =  m_pUserInterface.AddTextFont(1, 14 , CUIText.enTextFontType.enFont_NORMAL, (int)pUi.GetPosX(), (int)pUi.GetPosY(),inColor,TextAnchor.MiddleLeft);
		m_pNationalName.SetString( string.Empty );
		m_pNationalName.SetPos(pUi.GetPosX() , pUi.GetPosY() );
		
		pUi = m_pUserInterface.GetUI(enUIType.enUIAREA,(int)enUIAREA.enAREA_NICKNAME);
		m_pNickeName =  m_pUserInterface.AddTextFont(3, 14 , CUIText.enTextFontType.enFont_NORMAL, (int)pUi.GetPosX(), (int)pUi.GetPosY(),inColor,TextAnchor.MiddleLeft);
		m_pNickeName.SetString( string.Empty );
		m_pNickeName.SetPos(pUi.GetPosX() , pUi.GetPosY() );
		
		pUi = m_pUserInterface.GetUI(enUIType.enUIAREA,(int)enUIAREA.enAREA_STARPOINT);
		m_pStarPointText =  m_pUserInterface.AddTextFont(4, 14 , CUIText.enTextFontType.enFont_NORMAL, (int)pUi.GetPosX(), (int)pUi.GetPosY(),inColor,TextAnchor.MiddleLeft);
		m_pStarPointText.SetString( string.Empty );
		m_pStarPointText.SetPos(pUi.GetPosX() , pUi.GetPosY() );

	}


	public float GetOriPosX()
	{
		return m_fOriPosX;
	}

	public float GetOriPosY()
	{
		return m_fOriPosY;
	}

	public void SetBasePos(float fPosX , float fPosY)
	{
		m_fOriPosX = fPosX;
		m_fOriPosY = fPosY;
		m_pUserInterface.SetPos(fPosX , fPosY);
	}
	
	/// <summary>
	/// Y is base plus offset rather than current plus offset, so the same offset can be set every
	/// frame without drifting; X stays at the base.
	/// </summary>
	public void SetPos(float fPosY)
	{
		m_pUserInterface.SetPos(m_fOriPosX , m_fOriPosY + fPosY);
	}

	public float GetPosX()
	{
		return m_pUserInterface.GetPosX();
	}

	public float GetPosY()
	{
		return m_pUserInterface.GetPosY();
	}
	
	public void SetVisible(bool bVisible)
	{
		m_bVisible = bVisible;
		m_pUserInterface.SetVisible(bVisible);
	}


	/// <summary>
	/// Looks up the national table row for the country name, selects the flag cell, and writes the
	/// formatted star points, the nickname and the one-based rank.
	/// </summary>
	public void SetItemInfo(int iNationalInfo , int iCurPage , int iRank , int iStarPoint  , string szNickName)
	{
		NationalTbl pNational = Singleton<GlobalTableMgr>.Instance.GetNationalTable().GetData(iNationalInfo);
		m_pNational.SetVisible(true);
		CTempTexRect rect = new CTempTexRect();
		// The flag atlas is 512 wide with 64-pixel cells, 8 per row, so each cell is 0.125 in UV.
		// Example: index 10 is column 2, row 1, which gives left 0.251 and top 0.126.
		rect.fRectLeft = (64 * (iNationalInfo % 8 )/512.0f) + 0.001f;
		rect.fRectRight = rect.fRectLeft + 0.125f - 0.001f;
		rect.fRectTop = (64 * (iNationalInfo / 8 )/512.0f);
		rect.fRectBottom = rect.fRectTop + 0.125f - 0.001f;
		// The top inset is added after the bottom is computed, which leaves a 0.001 margin on
		// every edge of the cell; for index 10 the bottom is 0.249. The row is iNationalInfo / 8,
		// so only indices below 64 keep the top under 1.0. Start's data uses 0 to 29, which is
		// rows 0 to 3.
		rect.fRectTop += 0.001f;
		
		m_pNational.SetUVRect(rect);

		// "{0:n0}" adds group separators; for example, 999999 shows as 999,999 in an English
		// culture.
		m_pStarPointText.SetString(string.Format("{0:n0}",iStarPoint));
		m_pNickeName.SetString(szNickName);
		m_pNationalName.SetString(pNational.m_szName);
		m_pRank.SetString(""+iRank);
		m_iCurPage = iCurPage;
	}
}
