/*
 * Shows a scrolling ranking list. Start builds the screen's UI, creates twelve reusable RankItem
 * rows and fills a dictionary of RankData keyed by zero-based rank. UpdateRankInfo then copies
 * entries into the rows starting at m_iCurPage. Touches arrive either through Update's Unity
 * polling or through OnTouchEvent and are routed to buttons by MouseTouchBtnCheck. While the
 * touch-move button holds m_bTouchDown, the vertical drag delta goes to SetRankPos. SetRankPos
 * adds the drag into m_fPosY and steps m_iCurPage each time it passes one 52-unit row, so only
 * twelve row objects ever exist.
 */
using UnityEngine;
using System.Collections.Generic;

class Rank : SceneBase
{
	public enum enUIButton
	{
		enBTN_BACK = 0,
		enBTN_ALL_RANK = 1,
		enBTN_NA_RANK =2 ,
		enBTN_NAINRANK =3 ,
		enBTN_TOUCHMOVE=4,
	};

	public enum enUIImage
	{
		enIMG_BASE = 0,
		enIMG_LOADINGBAR = 11,
		enIMG_TOP = 12,
		enIMG_BOTTOM =13 ,
	};

	public enum enUITEXT
	{
		enTEXT_CURSTATE_TEXT = 0,
		enTEXT_STARPOINT_TEXT = 1,
		enTEXT_MISSIONMONEY_TEXT = 2,
		enTEXT_CASH_TEXT = 3,
		enTEXT_MYRANK_TEXT =4 ,
	};



	public enum enUIAREA
	{
		enAREA_CURSTATE		= 0,
		enAREA_STARPOINT		= 1,
		enAREA_MISSIONMONEY	= 2,
		enAREA_CASH			= 3,
		enAREA_MYRANK		= 4,
		enAREA_LISTPOS		= 5,
		
	};


	private CUIText m_pTextNickName;
	private CUserInterface m_pUserInterface;
	private CUserInterface m_pRankContainer;

	private CUIImage m_pImgLoadingBar;

	private CUIText m_pMyRankText;

	/// <summary>
	/// Index of the rank entry shown in row slot 1, which is also the number of whole rows
	/// scrolled. It ranges from 0 to the entry count minus one.
	/// </summary>
	private int m_iCurPage;
	private float m_fElapsedTimer;
	/// <summary>
	/// Drag anchor: the touch position that the last applied scroll delta was measured to.
	/// </summary>
	private Vector2 m_vMousePos = Vector2.zero;
	/// <summary>
	/// Latest touch position seen during a drag; its difference from m_vMousePos is the pending
	/// scroll delta.
	/// </summary>
	private Vector2 m_vOldMousePos = Vector2.zero;

	/// <summary>
	/// Set by the touch-move button's click delegate and cleared by its up delegate; drag deltas
	/// are applied only while it is true.
	/// </summary>
	private bool m_bTouchDown;
	private float m_fPosX;
	/// <summary>
	/// Vertical scroll offset within the current row, in UI units; SetRankPos resets it to 0
	/// whenever it reaches plus or minus 52.
	/// </summary>
	private float m_fPosY;

	/// <summary>
	/// Twelve row objects created in Start. Slot 0 sits one row above the list and shows the entry
	/// before m_iCurPage; slots 1 to 11 show entries from m_iCurPage on.
	/// </summary>
	private List<RankItem> m_pRankItem = new List<RankItem>();
	/// <summary>
	/// Rank entries keyed by zero-based rank. UpdateRankInfo and SetRankPos read keys 0 through
	/// Count-1 by position, so the keys must be contiguous or the lookups throw
	/// KeyNotFoundException.
	/// </summary>
	private Dictionary<int,RankData> m_pRankData = new Dictionary<int,RankData>();
	

	public override void OnPause(string szStr)
	{
		
	}

	public override void OnResume(string szStr)
	{
		
	}

	/// <summary>
	/// Quits the application when the scene is told to finish.
	/// </summary>
	public override void OnFinish(string szStr)
	{
		Application.Quit();
	}


	/// <summary>
	/// Applies a vertical drag delta to the list. Offsets smaller than one row shift every row by
	/// m_fPosY; once the offset reaches 52, the row pitch set in Start, the page advances instead
	/// and the offset restarts at 0. Example: page 3 with offset 50 and a delta of 5 gives 55, so
	/// the page becomes 4 and the offset 0. Slot 0 then shows entry 3 as rank 4, and slots 1 to 11
	/// show entries 4 to 14.
	/// </summary>
	public void SetRankPos(float fMoveY)
	{
		// On the first page, a drag in the negative direction moves the list back to its top at
		// most, so the list cannot scroll past the top.
		if(m_iCurPage==0 && m_fPosY+fMoveY<0) fMoveY = -m_fPosY;
		m_fPosY += fMoveY;

		if(m_fPosY >= 52)
		{
			m_iCurPage++;
			m_fPosY = 0;
			// Clamps the page so the bottom-most entry can still reach slot 1 without the page
			// running past the data.
			if(m_iCurPage >= m_pRankData.Count-1)
			{ m_iCurPage =  m_pRankData.Count-1;}

			// Slot 0 holds the entry just above the top visible row, with rank number m_iCurPage
			// because ranks are one-based.
			m_pRankItem[0].SetItemInfo(m_pRankData[m_iCurPage-1].m_iNationalInfo , m_iCurPage , m_iCurPage, m_pRankData[m_iCurPage-1].m_iStarPoint, m_pRankData[m_iCurPage-1].m_szName);
			// Re-anchors slot 0 at its unscrolled base Y while keeping its X, so the SetPos loop
			// below starts from the base layout.
			m_pRankItem[0].SetBasePos( m_pRankItem[0].GetPosX() , m_pRankItem[0].GetOriPosY());

			UpdateRankInfo();	
	    }

		// Scrolls back one row. On page 0, slot 0 is left as it is because there is no earlier
		// entry to show.
		if(m_fPosY<= -52)
		{
			m_iCurPage--;
			if(m_iCurPage <0) m_iCurPage = 0;
			if(m_iCurPage != 0)
			{
				m_pRankItem[0].SetItemInfo(m_pRankData[m_iCurPage-1].m_iNationalInfo , m_iCurPage , m_iCurPage, m_pRankData[m_iCurPage-1].m_iStarPoint, m_pRankData[m_iCurPage-1].m_szName);
				m_pRankItem[0].SetBasePos( m_pRankItem[0].GetPosX() , m_pRankItem[0].GetOriPosY());
			}
			
			
			
			m_fPosY = 0;
			UpdateRankInfo();	
			
		}



		// Every row, including slot 0, is shifted by the same leftover offset from its base
		// position, so the list moves as one block between page steps.
		foreach(RankItem pCh in m_pRankItem)
		{
			pCh.SetPos(m_fPosY);
		}
	}

	protected void BtnClickTouchDown(float fPosX, float fPosY)
	{
		m_bTouchDown = true;

	}
	protected void BtnClickTouchMove(float fPosX, float fPosY)
	{

	}

	protected void BtnClickTouchUp()
	{
		m_bTouchDown = false;
	}

	/// <summary>
	/// Returns to the "MainMenu" scene.
	/// </summary>
	protected void BtnClickDelegateBack()
	{
		Application.LoadLevel("MainMenu");
	}
	protected void BtnClickAllRank()
	{

	}

	protected void BtnClickNARank()
	{

	}

	
	protected void BtnClickNAINRank()
	{

	}

	/// <summary>
	/// Puts iRank into the localized "RANK_MYRANKING" format string through string.Format,
	/// replacing the "none" text set in Start.
	/// </summary>
	public void UpdateMyRank(int iRank)
	{
		m_pMyRankText .SetString(string.Format(Singleton<GlobalTableMgr>.Instance.GetStringMgr().GetGameString("RANK_MYRANKING") , iRank));
	}

	/// <summary>
	/// Inserts or replaces the entry for a zero-based rank, then redraws the rows, so the twelve
	/// rows from Start must already exist.
	/// </summary>
	public void AddRankData(RankData pData , int iRank)
	{
		RankData pOld;
		if(m_pRankData.TryGetValue(iRank , out pOld ))
		{
			m_pRankData[iRank] = pData;
		}
		else
		{
			m_pRankData.Add(iRank , pData);
		}
		UpdateRankInfo();
	}

	/// <summary>
	/// Fills slots 1 to 11 with up to eleven entries starting at m_iCurPage, each shown with its
	/// one-based rank, and hides the slots left over. Example: with 100 entries and page 95, slots
	/// 1 to 5 show entries 95 to 99 as ranks 96 to 100, and slots 6 to 11 are hidden.
	/// </summary>
	public void UpdateRankInfo()
	{
		m_pRankItem[0].SetVisible(true);
		int iCur = 0;

		for(int i = m_iCurPage ; i < m_pRankData.Count ; i++)
		{
			m_pRankItem[iCur+1].SetVisible(true);
			m_pRankItem[iCur+1].SetItemInfo(m_pRankData[i].m_iNationalInfo , m_iCurPage, i+1 , m_pRankData[i].m_iStarPoint, m_pRankData[i].m_szName);
			m_pRankItem[iCur+1].SetBasePos( m_pRankItem[iCur+1].GetPosX() , m_pRankItem[iCur+1].GetOriPosY());
			iCur++;
			if(iCur==11) break;
		}

		// Starts after the last filled slot; when eleven entries were written, iCur is 11 and
		// nothing is hidden.
		for(int i = iCur+1 ; i < 12 ; i++)
		{
			m_pRankItem[i].SetVisible(false);
		}
	}


	/// <summary>
	/// Builds the rank screen in this order: table data, the main UI with buttons and status texts,
	/// sound, then the row objects and finally the rank entries.
	/// </summary>
	void Start()
	{
		bool bTableActive = Singleton<GlobalTableMgr>.Instance.GetTableActive();
		// Tables are loaded only when they are not already active. The same flag later chooses
		// between first-time sound setup and reusing the sound manager.
		if(!bTableActive)
		{
			Singleton<GlobalTableMgr>.Instance.SetTableScript();
		}


		m_pUserInterface = new CUserInterface();
		m_pUserInterface.Init("UICAMERA" , -9.0f);
		m_pUserInterface.LoadUI("Table/UI/ASH"+"Rank");
		m_pImgLoadingBar = (CUIImage )m_pUserInterface.GetUI(enUIType.enUIIMG , (int)enUIImage.enIMG_LOADINGBAR);
		m_pImgLoadingBar.SetVisible(false);

		CUIImage pBar = (CUIImage ) m_pUserInterface.GetUI(enUIType.enUIIMG , (int)enUIImage.enIMG_TOP);
		pBar.m_fDepth =  -2.0f;
		pBar.SetPos(pBar.GetPosX() , pBar.GetPosY());
		pBar = (CUIImage ) m_pUserInterface.GetUI(enUIType.enUIIMG , (int)enUIImage.enIMG_BOTTOM);
		pBar.m_fDepth =  -2.0f;
		pBar.SetPos(pBar.GetPosX() , pBar.GetPosY());

		CUIBase pBase= m_pUserInterface.GetUI(enUIType.enUIIMG , (int)enUIImage.enIMG_BOTTOM);
		pBase.m_fDepth =  -2.0f;

		BtnStringTbl etext = Singleton<GlobalTableMgr>.Instance.GetStringMgr().GetBtnString("BTN_OPTION_EXIT");
		Color inColor = CMath.GetColor(etext.m_iColorA , etext.m_iColorR,  etext.m_iColorG , etext.m_iColorB );
		CUIButtonEX pBtn = (CUIButtonEX)m_pUserInterface.GetUI(enUIType.enUIBTN , (int)enUIButton.enBTN_BACK);
		pBtn.SetButtonUpDelegate( BtnClickDelegateBack);

		etext = Singleton<GlobalTableMgr>.Instance.GetStringMgr().GetBtnString("BTN_RANK_ALLRANK");
		inColor = CMath.GetColor(etext.m_iColorA , etext.m_iColorR,  etext.m_iColorG , etext.m_iColorB );
		pBtn = (CUIButtonEX)m_pUserInterface.GetUI(enUIType.enUIBTN , (int)enUIButton.enBTN_ALL_RANK);
		pBtn.SetButtonUpDelegate(BtnClickAllRank);
		pBtn.SetUIText(0, 6  , CUIText.enTextFontType.enFont_SHADOW, inColor);
		pBtn.GetUIText().SetString(etext.szMsg);
		pBtn.SetTextPos(0 ,-50);

		etext = Singleton<GlobalTableMgr>.Instance.GetStringMgr().GetBtnString("BTN_RANK_NARANK");
		inColor = CMath.GetColor(etext.m_iColorA , etext.m_iColorR,  etext.m_iColorG , etext.m_iColorB );
		pBtn = (CUIButtonEX)m_pUserInterface.GetUI(enUIType.enUIBTN , (int)enUIButton.enBTN_NA_RANK);
		pBtn.SetButtonUpDelegate( BtnClickNARank);
		pBtn.SetUIText(0, 6  , CUIText.enTextFontType.enFont_SHADOW, inColor);
		pBtn.GetUIText().SetString(etext.szMsg);
		pBtn.SetTextPos(0 ,-55);

		etext = Singleton<GlobalTableMgr>.Instance.GetStringMgr().GetBtnString("BTN_RANK_NAINRANK");
		inColor = CMath.GetColor(etext.m_iColorA , etext.m_iColorR,  etext.m_iColorG , etext.m_iColorB );
		pBtn = (CUIButtonEX)m_pUserInterface.GetUI(enUIType.enUIBTN , (int)enUIButton.enBTN_NAINRANK);
		pBtn.SetButtonUpDelegate( BtnClickNAINRank);
		pBtn.SetUIText(0, 6  , CUIText.enTextFontType.enFont_SHADOW, inColor);
		pBtn.GetUIText().SetString(etext.szMsg);
		pBtn.SetTextPos(0 ,-60);

		pBtn = (CUIButtonEX)m_pUserInterface.GetUI(enUIType.enUIBTN , (int)enUIButton.enBTN_TOUCHMOVE);
		pBtn.SetButtonClickDelegate( BtnClickTouchDown);
		pBtn.SetButtonMoveDelegate(BtnClickTouchMove);
		pBtn.SetButtonUpDelegate(BtnClickTouchUp);


		CUIBase pUi = null ;
		
		CUIText pText = null;
		pUi = m_pUserInterface.GetUI(enUIType.enUIAREA,(int)enUIAREA.enAREA_CURSTATE);
		// The "BTN_SHOP_SHOP" color left in inColor is reused by the cash, mission money, star
		// point and my-rank texts that follow, because none of them recompute it.
		etext = Singleton<GlobalTableMgr>.Instance.GetStringMgr().GetBtnString("BTN_SHOP_SHOP");
		inColor = CMath.GetColor(etext.m_iColorA , etext.m_iColorR,  etext.m_iColorG , etext.m_iColorB );
		pText =  m_pUserInterface.AddTextFont((int)enUITEXT.enTEXT_CURSTATE_TEXT, 1 , CUIText.enTextFontType.enFont_SHADOW, (int)pUi.GetPosX(), (int)pUi.GetPosY(),inColor,TextAnchor.MiddleCenter);
		pText.SetString( etext.szMsg  );

		pUi = m_pUserInterface.GetUI(enUIType.enUIAREA,(int)enUIAREA.enAREA_CASH);
		pText =  m_pUserInterface.AddTextFont((int)enUITEXT.enTEXT_CASH_TEXT, 11 , CUIText.enTextFontType.enFont_SHADOW, (int)pUi.GetPosX(), (int)pUi.GetPosY(),inColor,TextAnchor.MiddleRight);
		// "{0:n0}" inserts group separators and no decimals; for example, 1234567 becomes
		// 1,234,567 in an English culture.
		pText.SetString( string.Format("{0:n0}",Singleton<UserInfo.UserInfoItem>.Instance.GetUserInfo().GetCashPoint()));
		pText.SetPos(pUi.GetPosX() , pUi.GetPosY());
	

		pUi = m_pUserInterface.GetUI(enUIType.enUIAREA,(int)enUIAREA.enAREA_MISSIONMONEY);
		pText =  m_pUserInterface.AddTextFont((int)enUITEXT.enTEXT_MISSIONMONEY_TEXT, 13 , CUIText.enTextFontType.enFont_SHADOW, (int)pUi.GetPosX(), (int)pUi.GetPosY(),inColor,TextAnchor.MiddleRight);
		pText.SetString( string.Format("{0:n0}",Singleton<UserInfo.UserInfoItem>.Instance.GetUserInfo().GetMissionMoney()));
		
		pUi = m_pUserInterface.GetUI(enUIType.enUIAREA,(int)enUIAREA.enAREA_STARPOINT);
		pText =  m_pUserInterface.AddTextFont((int)enUITEXT.enTEXT_STARPOINT_TEXT, 12 , CUIText.enTextFontType.enFont_SHADOW, (int)pUi.GetPosX(), (int)pUi.GetPosY(),inColor,TextAnchor.MiddleRight);
		pText.SetString( string.Format("{0:n0}",Singleton<UserInfo.UserInfoItem>.Instance.GetUserInfo().GetStarPoint()));


		pUi = m_pUserInterface.GetUI(enUIType.enUIAREA,(int)enUIAREA.enAREA_MYRANK);
		m_pMyRankText =  m_pUserInterface.AddTextFont((int)enUITEXT.enTEXT_MYRANK_TEXT, 19 , CUIText.enTextFontType.enFont_SHADOW, (int)pUi.GetPosX(), (int)pUi.GetPosY(),inColor,TextAnchor.MiddleLeft);
		m_pMyRankText.m_fDepth = -2.1f;
		m_pMyRankText.SetPos(pUi.GetPosX(),pUi.GetPosY());

		m_pMyRankText.SetString( Singleton<GlobalTableMgr>.Instance.GetStringMgr().GetGameString("RANK_MYRANKING_NONE"));

		etext = Singleton<GlobalTableMgr>.Instance.GetStringMgr().GetBtnString("BTN_SHOP_TAB_AIRPLANE");
		inColor = CMath.GetColor(etext.m_iColorA , etext.m_iColorR,  etext.m_iColorG , etext.m_iColorB );



		// When the tables were loaded just now, this initializes the sound manager, starts the
		// music and loads every effect in the sound table. Otherwise the existing manager only
		// resets its sound objects and restarts the music.
		if(!bTableActive)
		{
			SoundFXTable pSoundInfo = Singleton<GlobalTableMgr>.Instance.GetSoundInfoTableMgr().GetSoundFX();

			Singleton<CSoundMgr>.Instance.Init();
			Singleton<CSoundMgr>.Instance.LoadSoundBgm(0 , GameObject.Find("UICAMERA"));
			Singleton<CSoundMgr>.Instance.PlayBGM();

			for(int i = 0 ; i < pSoundInfo.GetSize() ; i++)
			{
				Singleton<CSoundMgr>.Instance.LoadFX(i);
			}
		}
		else
		{
			Singleton<CSoundMgr>.Instance.ResetSoundObject();
			Singleton<CSoundMgr>.Instance.LoadSoundBgm(0 , GameObject.Find("UICAMERA"));
			Singleton<CSoundMgr>.Instance.PlayBGM();
		}

		// A second, hidden UI supplies the flag atlas; each RankItem takes its material from this
		// container's first image.
		m_pRankContainer = new CUserInterface();
		m_pRankContainer.Init("UICAMERA" , -9.0f);
		m_pRankContainer.LoadUI("Table/UI/ASHNational");
		m_pRankContainer.SetVisible(false);
		pUi = m_pUserInterface.GetUI(enUIType.enUIAREA,(int)enUIAREA.enAREA_LISTPOS);
		

		
		// The twelve rows must be created before any entry is added, because AddRankData redraws
		// through UpdateRankInfo, which indexes slots 0 to 11.
		for(int i = 0 ; i <12; i++)
		{
			RankItem pItem = new RankItem( i,m_pRankContainer);
			pItem.SetItemInfo( i, i , i+1 , 9999999-i, "Test nick Name_"+i);
			// Rows are 52 units apart, with slot 0 one row above slot 1. For a list area at Y 400,
			// slot 0 sits at 455, slot 1 at 403 and slot 11 at -117.
			pItem.SetBasePos(pUi.GetPosX()+10 , pUi.GetPosY()+3 + 52 -(52*i));
			pItem.SetVisible(false);
			m_pRankItem.Add(pItem);
		}


		// Fills entries 0 to 99 with national indices cycling through 0 to 29, so the dictionary
		// keys stay contiguous.
		for(int i = 0 ; i < 100 ; i++)
		{
			RankData pData = new RankData();
			pData.m_iIndex = i;
			pData.m_iNationalInfo = i %30;
			pData.m_iStarPoint = 999999 +i;
			pData.m_szName = "Test nick Name_"+i;
			AddRankData(pData , i);
		}

		UpdateRankInfo();
	}

	/// <summary>
	/// Polls Unity input each frame. The Android back key asks for the exit prompt, and each touch
	/// phase goes to the UI's button check as 0 for began, 1 for moved, and 2 for ended or
	/// canceled. A drag in progress scrolls the list.
	/// </summary>
	void Update()
	{
		if(Application.platform == RuntimePlatform.Android)
		{
			// Each Escape press toggles m_bBackKeyPress. Only the first press of a pair asks
			// the activity to show the exit prompt.
			if ( Input.GetKeyDown(KeyCode.Escape) && !m_bBackKeyPress)
			{
				m_bBackKeyPress = true;
				AndroidActivity.GetInstance().GetCurActivity().Call("OnQuit",   Singleton<GlobalTableMgr>.Instance.GetStringMgr().GetGameString("GAME_EXIT_MSG"));
			}	
			else if( Input.GetKeyDown(KeyCode.Escape) && m_bBackKeyPress )
			{
				m_bBackKeyPress = false;
			}
		}

	

		// Touch positions are used at screen scale here, unlike OnTouchEvent, which scales them to
		// the base resolution.
		float fWidthRatio = 1.0f;
		float fHeightRatio = 1.0f;
		
		Vector2 pMousePos =  new Vector2(Input.mousePosition.x * fWidthRatio ,  Input.mousePosition.y * fHeightRatio);


		for(int i = 0 ; i < Input.touchCount; i++)
		{
			Touch pTouch = Input.GetTouch(i);
			pMousePos = new Vector2(pTouch.position.x * fWidthRatio ,  pTouch.position.y * fHeightRatio);
			if(pTouch.phase == TouchPhase.Began)
			{
				int index = m_pUserInterface.MouseTouchBtnCheck(0 , (int)pMousePos.x , (int)pMousePos.y , pTouch.fingerId);
				// The button check comes first, so if it calls BtnClickTouchDown, the same Began
				// touch seeds both drag positions.
				if(m_bTouchDown )
				{
					m_vMousePos = pMousePos;
					m_vOldMousePos = pMousePos;
				}
			}
			else if (pTouch.phase == TouchPhase.Moved)
			{
				int index = m_pUserInterface.MouseTouchBtnCheck(1 , (int)pMousePos.x , (int)pMousePos.y , pTouch.fingerId);
				if(m_bTouchDown )
				{
					m_vOldMousePos = pMousePos;
				}
			}
			else if (pTouch.phase == TouchPhase.Ended || pTouch.phase == TouchPhase.Canceled)
			{
				int index = m_pUserInterface.MouseTouchBtnCheck(2 , (int)pMousePos.x , (int)pMousePos.y , pTouch.fingerId);
			}

		}

		// Applies the drag only when it exceeds one unit; smaller moves leave the anchor in place,
		// so they add up. Example: with the anchor at Y 100, a touch at 100.6 does nothing, and a
		// later touch at 101.5 scrolls by -1.5 and moves the anchor to 101.5.
		if(m_bTouchDown )
		{
			float fInputY = m_vMousePos.y -  m_vOldMousePos.y;

			if(Mathf.Abs(fInputY) > 1 )
			{
				SetRankPos(fInputY);
				m_vMousePos = m_vOldMousePos;
			}
		}




	}

	/// <summary>
	/// Stops the music, clears the main UI and unloads assets that are no longer referenced.
	/// </summary>
	public void OnDestroy()
	{
		Singleton<CSoundMgr>.Instance.StopBGM();
		m_pUserInterface.AllClearUI();
		Resources.UnloadUnusedAssets();
		Destroy(this);
	}
	
	/// <summary>
	/// Parses a native touch message of at least five underscore-separated fields and ignores the
	/// first. A shorter message throws IndexOutOfRangeException, and a non-numeric field throws
	/// FormatException.
	/// </summary>
	public override void OnAndroidTouchEvent(string szStr)
	{
		string[] sz = szStr.Split('_');
		
		
		
		int iType = System.Convert.ToInt32(sz[1]);
		int iIndex = System.Convert.ToInt32(sz[2]);
		int iPosX =  System.Convert.ToInt32(sz[3]);
		// Flips Y to a bottom origin: on a 1280-high screen, a raw 200 becomes 1080.
		int iPosY =Screen.height -  System.Convert.ToInt32(sz[4]);

	}

	
	/// <summary>
	/// Handles a touch passed in with a type code (0 down, 1 move, 2 up), after scaling it from
	/// screen pixels to the base resolution in GlobalData. Example: a base width of 800 on a
	/// 1600-wide screen gives a ratio of 0.5, so x 1000 becomes 500. Other type codes skip the
	/// button check but still run the drag step.
	/// </summary>
	public void OnTouchEvent(int iType ,int iTouchIndex, int iPosX , int iPosY)
	{
		float fOriWidth	= GlobalData.g_fBaseWidth;
		float fOriHeight	= GlobalData.g_fBaseHeight;
		
		
		float fWidthRatio = (fOriWidth / Screen.width) ;
		float fHeightRatio = (fOriHeight / Screen.height);
		Vector2 pMousePos =  new Vector2((float)iPosX * fWidthRatio ,  (float)iPosY * fHeightRatio);
		
		switch(iType)
		{
		case 0:
		{
			int index = m_pUserInterface.MouseTouchBtnCheck(0 , (int)pMousePos.x , (int)pMousePos.y , iTouchIndex);
			if(m_bTouchDown )
			{
				m_vMousePos = pMousePos;
				m_vOldMousePos = pMousePos;
			}
		}
			break;
		case 1:
			int index1 = m_pUserInterface.MouseTouchBtnCheck(1 , (int)pMousePos.x , (int)pMousePos.y , iTouchIndex);
			if(m_bTouchDown ) m_vOldMousePos = pMousePos;
			break;
		case 2:
			int index2 = m_pUserInterface.MouseTouchBtnCheck(2 , (int)pMousePos.x , (int)pMousePos.y , iTouchIndex);	
			break;
		}
		
		// Uses the same one-unit threshold and anchor catch-up as Update.
		if(m_bTouchDown )
		{
			float fInputY = m_vMousePos.y -  m_vOldMousePos.y;
			
			if(Mathf.Abs(fInputY) > 1 )
			{
				SetRankPos(fInputY);
				m_vMousePos = m_vOldMousePos;
			}
		}
	}

}
