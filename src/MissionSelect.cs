/*
 * Runs the mission selection screen. Start loads a UI layout, wires button callbacks, places text
 * labels at positions taken from layout area elements, sets up sound and popups, and restores the
 * last selection from the saved stage index. A mission is addressed by a flat index equal to
 * page*6 + slot. m_iEpPage and m_iBtnMission hold that state; every navigation handler changes
 * them and then calls UpdateMissionInfo to redraw. The start button writes the index back to the
 * user info and loads the "InGame" scene in the background. Update passes touches to the UI unless
 * loading has begun or a popup is open, in which case the popup gets the input.
 */
using System;
using UnityEngine;
using System.Collections;
using UserInfo;
using UI;

class MissionSelect : SceneBase
{
	/// <summary>
	/// Each value is cast to int and used as the element ID when buttons are fetched from the
	/// loaded layout, so reordering members changes which layout button each handler is bound to.
	/// </summary>
	public enum enUIButton
	{
		enBTN_BACK = 0,
		enBTN_LEFT,
		enBTN_RIGHT,

		/// <summary>
		/// These six buttons are slots 0–5 of the current page; BtnClickMission_1..6 set
		/// m_iBtnMission to the matching slot.
		/// </summary>
		enBTN_MISSION_1,
		enBTN_MISSION_2,
		enBTN_MISSION_3,
		enBTN_MISSION_4,
		enBTN_MISSION_5,
		enBTN_MISSION_6,

		enBTN_GAMESTART,
		enBTN_RANK_SHOW,
		enBTN_TUTORIAL,
	};

	/// <summary>
	/// Of these, only enIMG_SELECT_BAR and enIMG_LOADING_BAR are fetched by this class.
	/// </summary>
	public enum enUIImage
	{
		enIMG_BASE = 0,
		enIMG_BASE_BG,
		enIMG_LOADING_BAR,
		enIMG_SELECT_BAR,
	};

	/// <summary>
	/// Values double as indexes into m_pUITEXT and as IDs passed to AddTextFont; enTEXT_MAX (15)
	/// sizes the array, so new labels must be added before it.
	/// </summary>
	public enum enUIText
	{
		enTEXT_CURSTATE = 0,
		enTEXT_STARPOINT,
		enTEXT_MISSIONMONEY,
		enTEXT_CASHPOINT,

		enTEXT_MISSION_NAME,
		enTEXT_MISSION_OBJECTIVE,
		enTEXT_MISSION_REWARD,
		enTEXT_MISSION_STORY,
		enTEXT_MISSION_OBJECTIVE_CHID_1,
		enTEXT_MISSION_OBJECTIVE_CHID_2,
		enTEXT_MISSION_OBJECTIVE_CHID_3,
		enTEXT_MISSION_REWARD_CHID_1,
		enTEXT_MISSION_STROY_CHID,
		enTEXT_MISSION_EP,

		enTEXT_MY_SCORE,

		enTEXT_MAX,
	};

	/// <summary>
	/// Area elements are used only for their X/Y positions, which anchor the labels created in
	/// Start; area 0 positions the screen title.
	/// </summary>
	public enum enUIArea
	{
		enAREA_CURSTATE = 0,
		enAREA_STARPOINT,
		enAREA_MISSIONMONEY,
		enAREA_CASHPOINT,
		enAREA_MISSION_NAME,
		enAREA_MISSION_OBJECTIVE,
		enAREA_MISSION_REWARD,
		enAREA_MISSION_STORY, 
		
		enAREA_MISSION_OBJECTIVE_CHID_1, 
		enAREA_MISSION_OBJECTIVE_CHID_2, 
		enAREA_MISSION_OBJECTIVE_CHID_3, 
		enAREA_MISSION_REWARD_CHID_1, 
		enAREA_MISSION_STROY_CHID, 
		enAREA_MISSION_EP,

		enAREA_MY_SCORE,
	};

	// UI
	CUIImage m_pSelectImg;
	CUIImage m_pLoadingBar;
	/// <summary>
	/// Only the mission-info labels are stored here. The title and the three status labels are kept
	/// only in locals in Start, so their slots stay null and must not be dereferenced.
	/// </summary>
	CUIText[] m_pUITEXT = new CUIText[(int)enUIText.enTEXT_MAX];
	/// <summary>
	/// Indexed by slot, the same 0–5 value held in m_iBtnMission.
	/// </summary>
	CUIButtonEX[] m_pButton = new CUIButtonEX[6];
	CUIButtonEX m_pStartButton;

	/// <summary>
	/// Page 0..4 as limited by the left/right handlers; with slot 0..5 it gives the stage index,
	/// e.g. page 2 slot 3 → 2*6+3 = 15.
	/// </summary>
	int m_iEpPage;
	int m_iBtnMission;

	/// <summary>
	/// Once set by the start button, Update returns at once, so no navigation or second load can
	/// start while the scene loads.
	/// </summary>
	bool m_bGameLoading = false;

	/// <summary>
	/// Increased by 5 on each frame that Loading waits.
	/// </summary>
	float m_fElapsedTimer;

	CUserInterface m_pUserInterface = null;

	override public void OnPause( string szStr )
	{
	}

	override public void OnResume( string szStr )
	{
	}

	/// <summary>
	/// Quits the application.
	/// </summary>
	override public void OnFinish( string szStr )
	{
		Application.Quit();
	}

	AsyncOperation async;
	/// <summary>
	/// Polls the async load once per frame; yielding a value just waits one frame before checking
	/// isDone again.
	/// </summary>
	private IEnumerator Loading()
	{
		async = Application.LoadLevelAsync("InGame");

		while (!async.isDone)
		{
			m_fElapsedTimer += 5.0f;
			yield return true;
		}
	}

	protected void BtnClickDelegateGameStart()
	{
		// Start reads this same field back with /6 and %6, which is how the selection is restored
		// when this scene starts again.
		Singleton<UserInfoItem>.Instance.GetUserInfo().m_iStageIndex = m_iEpPage*6+m_iBtnMission;

		// The loading bar is shown and the flag set before the coroutine starts, so Update stops
		// handling input on the next frame.
		m_pLoadingBar.SetVisible( true );
		Singleton<CSoundMgr>.Instance.StopBGM();
		m_bGameLoading = true;
		
		StartCoroutine( Loading() );
	}

	protected void BtnClickDelegateBack()
	{
		Application.LoadLevel( "MainMenu" );
	}

	protected void BtnClickDelegateLeft()
	{
		// Page 0 is the lower bound; changing page always resets the selection to the first slot.
		if( m_iEpPage == 0 )
			return;

		--m_iEpPage;
		m_iBtnMission = 0;
		UpdateMissionInfo();
	}

	protected void BtnClickDelegateMissionRank()
	{
		// Shows the leaderboard for the same flat stage index the selection maps to.
		Singleton<GooglePlayGameService>.Instance.ShowLeaderboardMissionScore( m_iEpPage*6+m_iBtnMission );
	}

	protected void BtnClickDelegateTutorial()
	{
		Application.LoadLevel( "Tutorial" );
	}

	protected void BtnClickDelegateRight()
	{
		// Page 4 is the upper bound, giving five pages of six missions, stage indexes 0–29.
		if( m_iEpPage == 4 )
			return;

		++m_iEpPage;
		m_iBtnMission = 0;
		UpdateMissionInfo();
	}

	protected void BtnClickMission_1()
	{
		// Each mission handler selects a slot on the current page and redraws the details for it.
		m_iBtnMission = 0;
		UpdateMissionInfo();
	}

	protected void BtnClickMission_2()
	{
		m_iBtnMission = 1;
		UpdateMissionInfo();
	}

	protected void BtnClickMission_3()
	{
		m_iBtnMission = 2;
		UpdateMissionInfo();
	}

	protected void BtnClickMission_4()
	{
		m_iBtnMission = 3;
		UpdateMissionInfo();
	}

	protected void BtnClickMission_5()
	{
		m_iBtnMission = 4;
		UpdateMissionInfo();
	}

	protected void BtnClickMission_6()
	{
		m_iBtnMission = 5;
		UpdateMissionInfo();
	}

	/// <summary>
	/// Looks up the table row for the flat index and fills the mission name, three objective lines,
	/// reward and story. It also sets the 1-based episode label, renumbers the six buttons, moves
	/// the selection bar, shows the best score and decides whether the start button is visible.
	/// Every m_pUITEXT, m_pButton and image field it touches is assigned in Start, so Start must
	/// run before it.
	/// </summary>
	public void UpdateMissionInfo()
	{
		MissionSelectTbl missionInfo = Singleton<GlobalTableMgr>.Instance.GetMissionSelectTable().GetData( m_iEpPage*6+m_iBtnMission );

		m_pUITEXT[(int)enUIText.enTEXT_MISSION_NAME].SetString( missionInfo.m_szMissionName );
		m_pUITEXT[(int)enUIText.enTEXT_MISSION_OBJECTIVE_CHID_1].SetString( missionInfo.m_szMissionObj[0] );
		m_pUITEXT[(int)enUIText.enTEXT_MISSION_OBJECTIVE_CHID_2].SetString( missionInfo.m_szMissionObj[1] );
		m_pUITEXT[(int)enUIText.enTEXT_MISSION_OBJECTIVE_CHID_3].SetString( missionInfo.m_szMissionObj[2] );
		// The reward line is built by inserting m_iRewardPoint into the format string stored under
		// "MISSION_MMONEY_REWARD".
		m_pUITEXT[(int)enUIText.enTEXT_MISSION_REWARD_CHID_1].SetString( string.Format( Singleton<GlobalTableMgr>.Instance.GetStringMgr().GetGameString("MISSION_MMONEY_REWARD"), missionInfo.m_iRewardPoint ) );
		m_pUITEXT[(int)enUIText.enTEXT_MISSION_STROY_CHID].SetString( missionInfo.m_szMissionStory );

		// Pages are shown 1-based: page 0 reads "Episode 1".
		int iEpPage = m_iEpPage+1;
		m_pUITEXT[(int)enUIText.enTEXT_MISSION_EP].SetString( "Episode "+iEpPage );

		// Button labels use global 1-based numbers: on page 1 the buttons read "Mission 7" to
		// "Mission 12".
		for( int i=0; i<6; ++i )
		{
			iEpPage = m_iEpPage*6+i+1;
			m_pButton[i].GetUIText().SetString( "Mission "+iEpPage );
		}

		// The selection bar follows the selected button, offset by -5 on X and -9 on Y from that
		// button's position.
		m_pSelectImg.SetPos( m_pButton[m_iBtnMission].GetPosX()-5f, m_pButton[m_iBtnMission].GetPosY()-9f );

		m_pUITEXT[(int)enUIText.enTEXT_MY_SCORE].SetString( string.Format( Singleton<GlobalTableMgr>.Instance.GetStringMgr().GetGameString("MISSION_MYMAXSCORE"), Singleton<UserInfoItem>.Instance.GetUserInfo().GetMissionScore( m_iEpPage*6+m_iBtnMission ) ) );

		// start btn
		int index = m_iEpPage*6+m_iBtnMission;
		// Stage 0 is always playable. Any other stage is playable only when the previous stage's
		// m_bStageClear is true; for example, index 7 checks entry 6 of the mission info list.
		if( index == 0 )
			m_pStartButton.SetVisible( true );
		else
		{
			if( Singleton<UserInfoItem>.Instance.GetUserInfo().GetMissionInfo()[index-1].m_bStageClear == true )
				m_pStartButton.SetVisible( true );
			else
				m_pStartButton.SetVisible( false );
		}
	}

	/// <summary>
	/// Steps run in order. Tables are prepared first because every string and colour comes from
	/// them. The layout is loaded before any GetUI call. Sound and popups are set up next.
	/// UpdateMissionInfo runs last, because it needs every UI field assigned above.
	/// </summary>
	void Start()
	{
		bool bType = Singleton<GlobalTableMgr>.Instance.GetTableActive();
		if( bType == false )
		{// 지정되지 않았다면 드래그 앤 드랍으로 연결
			// When bType is false, the tables are set up here, and the sound block further down
			// also does a full initialisation.
			Singleton<GlobalTableMgr>.Instance.SetTableScript();
		}
		
		// UI Init
		m_pUserInterface = new CUserInterface();
		m_pUserInterface.Init( "UICAMERA", -9.0f );
		m_pUserInterface.LoadUI( "Table/UI/ASHMissionSelect" );
		
		m_pSelectImg = (CUIImage)m_pUserInterface.GetUI( enUIType.enUIIMG, (int)enUIImage.enIMG_SELECT_BAR );
		m_pSelectImg.m_fDepth = -0.5f;
		
		m_pLoadingBar = (CUIImage)m_pUserInterface.GetUI( enUIType.enUIIMG, (int)enUIImage.enIMG_LOADING_BAR );
		// Stays hidden until the start button makes it visible.
		m_pLoadingBar.SetVisible( false );
		
		BtnStringTbl charString;
		Color textColor;
		CUIButtonEX btnTemp = null;

		// 게임시작
		charString = Singleton<GlobalTableMgr>.Instance.GetStringMgr().GetBtnString( "BTN_MISEL_START" );
		// Text colour is built from the alpha, red, green and blue components stored with the
		// string-table entry.
		textColor = CMath.GetColor( charString.m_iColorA, charString.m_iColorR, charString.m_iColorG, charString.m_iColorB );
		btnTemp = (CUIButtonEX)m_pUserInterface.GetUI( enUIType.enUIBTN, (int)enUIButton.enBTN_GAMESTART );
		btnTemp.SetButtonUpDelegate( new DelegateButtonUp( BtnClickDelegateGameStart ) );
		btnTemp.SetUIText( 0, charString.m_iFont, CUIText.enTextFontType.enFont_SHADOW, textColor );
		btnTemp.GetUIText().SetString( charString.szMsg );
		m_pStartButton = btnTemp;

		// 나가기
		charString = Singleton<GlobalTableMgr>.Instance.GetStringMgr().GetBtnString( "BTN_OPTION_EXIT" );
		textColor = CMath.GetColor( charString.m_iColorA, charString.m_iColorR, charString.m_iColorG, charString.m_iColorB );
		btnTemp = (CUIButtonEX)m_pUserInterface.GetUI( enUIType.enUIBTN, (int)enUIButton.enBTN_BACK );
		btnTemp.SetButtonUpDelegate( new DelegateButtonUp( BtnClickDelegateBack ) );

		btnTemp = (CUIButtonEX)m_pUserInterface.GetUI( enUIType.enUIBTN, (int)enUIButton.enBTN_LEFT );
		btnTemp.SetButtonUpDelegate( new DelegateButtonUp( BtnClickDelegateLeft ) );

		btnTemp = (CUIButtonEX)m_pUserInterface.GetUI( enUIType.enUIBTN, (int)enUIButton.enBTN_RIGHT );
		btnTemp.SetButtonUpDelegate( new DelegateButtonUp( BtnClickDelegateRight ) );

		// 튜토리얼
		charString = Singleton<GlobalTableMgr>.Instance.GetStringMgr().GetBtnString( "BTN_TUTORIAL_TUTORIAL" );
		// Reuses textColor from the exit entry and a fixed font value of 6, not this entry's own
		// colour and font.
		btnTemp = (CUIButtonEX)m_pUserInterface.GetUI( enUIType.enUIBTN, (int)enUIButton.enBTN_TUTORIAL );
		btnTemp.SetButtonUpDelegate( new DelegateButtonUp( BtnClickDelegateTutorial ) );
		btnTemp.SetUIText( 0, 6, CUIText.enTextFontType.enFont_SHADOW, textColor );
		btnTemp.GetUIText().SetString( charString.szMsg );
		
		// 랭킹보기
		charString = Singleton<GlobalTableMgr>.Instance.GetStringMgr().GetBtnString( "BTN_RANK_SHOW" );
		btnTemp = (CUIButtonEX)m_pUserInterface.GetUI( enUIType.enUIBTN, (int)enUIButton.enBTN_RANK_SHOW );
		btnTemp.SetButtonUpDelegate( new DelegateButtonUp( BtnClickDelegateMissionRank ) );
		btnTemp.SetUIText( 0, charString.m_iFont, CUIText.enTextFontType.enFont_SHADOW, textColor );
		btnTemp.GetUIText().SetString( charString.szMsg );

		{
			// The mission buttons take their font from the rank entry and their colour from the
			// exit entry; the fixed "Mission N" labels are replaced by UpdateMissionInfo at the
			// end of Start.
			m_pButton[0] = (CUIButtonEX)m_pUserInterface.GetUI( enUIType.enUIBTN, (int)enUIButton.enBTN_MISSION_1 );
			m_pButton[0].SetButtonUpDelegate( new DelegateButtonUp( BtnClickMission_1 ) );
			m_pButton[0].SetUIText( 0, charString.m_iFont, CUIText.enTextFontType.enFont_SHADOW, textColor );
			m_pButton[0].GetUIText().SetString( "Mission 1" );
			
			m_pButton[1] = (CUIButtonEX)m_pUserInterface.GetUI( enUIType.enUIBTN, (int)enUIButton.enBTN_MISSION_2 );
			m_pButton[1].SetButtonUpDelegate( new DelegateButtonUp( BtnClickMission_2 ) );
			m_pButton[1].SetUIText( 0, charString.m_iFont, CUIText.enTextFontType.enFont_SHADOW, textColor );
			m_pButton[1].GetUIText().SetString( "Mission 2" );
			
			m_pButton[2] = (CUIButtonEX)m_pUserInterface.GetUI( enUIType.enUIBTN, (int)enUIButton.enBTN_MISSION_3 );
			m_pButton[2].SetButtonUpDelegate( new DelegateButtonUp( BtnClickMission_3 ) );
			m_pButton[2].SetUIText( 0, charString.m_iFont, CUIText.enTextFontType.enFont_SHADOW, textColor );
			m_pButton[2].GetUIText().SetString( "Mission 3" );

			m_pButton[3] = (CUIButtonEX)m_pUserInterface.GetUI( enUIType.enUIBTN, (int)enUIButton.enBTN_MISSION_4 );
			m_pButton[3].SetButtonUpDelegate( new DelegateButtonUp( BtnClickMission_4 ) );
			m_pButton[3].SetUIText( 0, charString.m_iFont, CUIText.enTextFontType.enFont_SHADOW, textColor );
			m_pButton[3].GetUIText().SetString( "Mission 4" );

			m_pButton[4] = (CUIButtonEX)m_pUserInterface.GetUI( enUIType.enUIBTN, (int)enUIButton.enBTN_MISSION_5 );
			m_pButton[4].SetButtonUpDelegate( new DelegateButtonUp( BtnClickMission_5 ) );
			m_pButton[4].SetUIText( 0, charString.m_iFont, CUIText.enTextFontType.enFont_SHADOW, textColor );
			m_pButton[4].GetUIText().SetString( "Mission 5" );

			m_pButton[5] = (CUIButtonEX)m_pUserInterface.GetUI( enUIType.enUIBTN, (int)enUIButton.enBTN_MISSION_6 );
			m_pButton[5].SetButtonUpDelegate( new DelegateButtonUp( BtnClickMission_6 ) );
			m_pButton[5].SetUIText( 0, charString.m_iFont, CUIText.enTextFontType.enFont_SHADOW, textColor );
			m_pButton[5].GetUIText().SetString( "Mission 6" );
		}

		CUIBase baseTemp = null;
		CUIText textTemp = null;

		// Screen title in area 0. The colour computed from BTN_MSEL_MSEL is reused for every label
		// created below.
		baseTemp = m_pUserInterface.GetUI( enUIType.enUIAREA, 0 );
		charString = Singleton<GlobalTableMgr>.Instance.GetStringMgr().GetBtnString( "BTN_MSEL_MSEL" );
		textColor = CMath.GetColor( charString.m_iColorA, charString.m_iColorR, charString.m_iColorG, charString.m_iColorB );
		textTemp = m_pUserInterface.AddTextFont( 0, 1, CUIText.enTextFontType.enFont_SHADOW, (int)baseTemp.GetPosX(), (int)baseTemp.GetPosY(), textColor, TextAnchor.MiddleCenter );
		textTemp.SetString( charString.szMsg );

		// Status
		baseTemp = m_pUserInterface.GetUI( enUIType.enUIAREA, (int)enUIArea.enAREA_STARPOINT );
		textTemp = m_pUserInterface.AddTextFont( (int)enUIText.enTEXT_STARPOINT, 12, CUIText.enTextFontType.enFont_SHADOW, (int)baseTemp.GetPosX(), (int)baseTemp.GetPosY(), textColor, TextAnchor.MiddleRight );
		// "{0:n0}" formats with digit grouping and no decimals, e.g. 12345 becomes "12,345" under
		// an English culture.
		textTemp.SetString( string.Format( "{0:n0}", Singleton<UserInfoItem>.Instance.GetUserInfo().GetStarPoint() ) );

		baseTemp = m_pUserInterface.GetUI( enUIType.enUIAREA, (int)enUIArea.enAREA_MISSIONMONEY );
		textTemp = m_pUserInterface.AddTextFont( (int)enUIText.enTEXT_MISSIONMONEY, 13, CUIText.enTextFontType.enFont_SHADOW, (int)baseTemp.GetPosX(), (int)baseTemp.GetPosY(), textColor, TextAnchor.MiddleRight );
		textTemp.SetString( string.Format( "{0:n0}", Singleton<UserInfoItem>.Instance.GetUserInfo().GetMissionMoney() ) );

		baseTemp = m_pUserInterface.GetUI( enUIType.enUIAREA, (int)enUIArea.enAREA_CASHPOINT );
		textTemp = m_pUserInterface.AddTextFont( (int)enUIText.enTEXT_CASHPOINT, 11, CUIText.enTextFontType.enFont_SHADOW, (int)baseTemp.GetPosX(), (int)baseTemp.GetPosY(), textColor, TextAnchor.MiddleRight );
		textTemp.SetString( string.Format( "{0:n0}", Singleton<UserInfoItem>.Instance.GetUserInfo().GetCashPoint() ) );

		// mission info
		{
			// Section headings are filled once from game strings. The detail labels start empty or
			// "0" and are filled by UpdateMissionInfo.
			baseTemp = m_pUserInterface.GetUI( enUIType.enUIAREA, (int)enUIArea.enAREA_MISSION_NAME );
			m_pUITEXT[(int)enUIText.enTEXT_MISSION_NAME] = m_pUserInterface.AddTextFont( (int)enUIText.enTEXT_MISSION_NAME, 11, CUIText.enTextFontType.enFont_SHADOW, (int)baseTemp.GetPosX(), (int)baseTemp.GetPosY(), textColor, TextAnchor.MiddleCenter );
			m_pUITEXT[(int)enUIText.enTEXT_MISSION_NAME].SetString( string.Empty );
		
			baseTemp = m_pUserInterface.GetUI( enUIType.enUIAREA, (int)enUIArea.enAREA_MISSION_OBJECTIVE );
			m_pUITEXT[(int)enUIText.enTEXT_MISSION_OBJECTIVE] = m_pUserInterface.AddTextFont( (int)enUIText.enTEXT_MISSION_OBJECTIVE, 6, CUIText.enTextFontType.enFont_SHADOW, (int)baseTemp.GetPosX(), (int)baseTemp.GetPosY(), textColor, TextAnchor.MiddleCenter );
			m_pUITEXT[(int)enUIText.enTEXT_MISSION_OBJECTIVE].SetString( Singleton<GlobalTableMgr>.Instance.GetStringMgr().GetGameString("MISSION_OBJECT") );
		
			baseTemp = m_pUserInterface.GetUI( enUIType.enUIAREA, (int)enUIArea.enAREA_MISSION_REWARD );
			m_pUITEXT[(int)enUIText.enTEXT_MISSION_REWARD] = m_pUserInterface.AddTextFont( (int)enUIText.enTEXT_MISSION_REWARD, 6, CUIText.enTextFontType.enFont_SHADOW, (int)baseTemp.GetPosX(), (int)baseTemp.GetPosY(), textColor, TextAnchor.MiddleCenter );
			m_pUITEXT[(int)enUIText.enTEXT_MISSION_REWARD].SetString( Singleton<GlobalTableMgr>.Instance.GetStringMgr().GetGameString("MISSION_REWARD") );
		
			baseTemp = m_pUserInterface.GetUI( enUIType.enUIAREA, (int)enUIArea.enAREA_MISSION_STORY );
			m_pUITEXT[(int)enUIText.enTEXT_MISSION_STORY] = m_pUserInterface.AddTextFont( (int)enUIText.enTEXT_MISSION_STORY, 6, CUIText.enTextFontType.enFont_SHADOW, (int)baseTemp.GetPosX(), (int)baseTemp.GetPosY(), textColor, TextAnchor.MiddleCenter );
			m_pUITEXT[(int)enUIText.enTEXT_MISSION_STORY].SetString( Singleton<GlobalTableMgr>.Instance.GetStringMgr().GetGameString("MISSION_STORY") );
		
			baseTemp = m_pUserInterface.GetUI( enUIType.enUIAREA, (int)enUIArea.enAREA_MISSION_OBJECTIVE_CHID_1 );
			m_pUITEXT[(int)enUIText.enTEXT_MISSION_OBJECTIVE_CHID_1] = m_pUserInterface.AddTextFont( (int)enUIText.enTEXT_MISSION_OBJECTIVE_CHID_1, 14, CUIText.enTextFontType.enFont_SHADOW, (int)baseTemp.GetPosX(), (int)baseTemp.GetPosY(), textColor, TextAnchor.MiddleLeft );
			m_pUITEXT[(int)enUIText.enTEXT_MISSION_OBJECTIVE_CHID_1].SetString( string.Empty );
		
			baseTemp = m_pUserInterface.GetUI( enUIType.enUIAREA, (int)enUIArea.enAREA_MISSION_OBJECTIVE_CHID_2 );
			m_pUITEXT[(int)enUIText.enTEXT_MISSION_OBJECTIVE_CHID_2] = m_pUserInterface.AddTextFont( (int)enUIText.enTEXT_MISSION_OBJECTIVE_CHID_2, 14, CUIText.enTextFontType.enFont_SHADOW, (int)baseTemp.GetPosX(), (int)baseTemp.GetPosY(), textColor, TextAnchor.MiddleLeft );
			m_pUITEXT[(int)enUIText.enTEXT_MISSION_OBJECTIVE_CHID_2].SetString( string.Empty );
		
			baseTemp = m_pUserInterface.GetUI( enUIType.enUIAREA, (int)enUIArea.enAREA_MISSION_OBJECTIVE_CHID_3 );
			m_pUITEXT[(int)enUIText.enTEXT_MISSION_OBJECTIVE_CHID_3] = m_pUserInterface.AddTextFont( (int)enUIText.enTEXT_MISSION_OBJECTIVE_CHID_3, 14, CUIText.enTextFontType.enFont_SHADOW, (int)baseTemp.GetPosX(), (int)baseTemp.GetPosY(), textColor, TextAnchor.MiddleLeft );
			m_pUITEXT[(int)enUIText.enTEXT_MISSION_OBJECTIVE_CHID_3].SetString( string.Empty );
		
			baseTemp = m_pUserInterface.GetUI( enUIType.enUIAREA, (int)enUIArea.enAREA_MISSION_REWARD_CHID_1 );
			m_pUITEXT[(int)enUIText.enTEXT_MISSION_REWARD_CHID_1] = m_pUserInterface.AddTextFont( (int)enUIText.enTEXT_MISSION_REWARD_CHID_1, 14, CUIText.enTextFontType.enFont_SHADOW, (int)baseTemp.GetPosX(), (int)baseTemp.GetPosY(), textColor, TextAnchor.MiddleLeft );
			m_pUITEXT[(int)enUIText.enTEXT_MISSION_REWARD_CHID_1].SetString( string.Empty );
		
			baseTemp = m_pUserInterface.GetUI( enUIType.enUIAREA, (int)enUIArea.enAREA_MISSION_STROY_CHID );
			m_pUITEXT[(int)enUIText.enTEXT_MISSION_STROY_CHID] = m_pUserInterface.AddTextFont( (int)enUIText.enTEXT_MISSION_STROY_CHID, 10, CUIText.enTextFontType.enFont_SHADOW, (int)baseTemp.GetPosX(), (int)baseTemp.GetPosY(), textColor, TextAnchor.MiddleLeft );
			m_pUITEXT[(int)enUIText.enTEXT_MISSION_STROY_CHID].SetString( string.Empty );
		
			baseTemp = m_pUserInterface.GetUI( enUIType.enUIAREA, (int)enUIArea.enAREA_MISSION_EP );
			m_pUITEXT[(int)enUIText.enTEXT_MISSION_EP] = m_pUserInterface.AddTextFont( (int)enUIText.enTEXT_MISSION_EP, 11, CUIText.enTextFontType.enFont_SHADOW, (int)baseTemp.GetPosX(), (int)baseTemp.GetPosY(), textColor, TextAnchor.MiddleLeft );
			m_pUITEXT[(int)enUIText.enTEXT_MISSION_EP].SetString( string.Empty );
		
			baseTemp = m_pUserInterface.GetUI( enUIType.enUIAREA, (int)enUIArea.enAREA_MY_SCORE );
			m_pUITEXT[(int)enUIText.enTEXT_MY_SCORE] = m_pUserInterface.AddTextFont( (int)enUIText.enTEXT_MY_SCORE, 11, CUIText.enTextFontType.enFont_SHADOW, (int)baseTemp.GetPosX(), (int)baseTemp.GetPosY(), textColor, TextAnchor.MiddleCenter );
			m_pUITEXT[(int)enUIText.enTEXT_MY_SCORE].SetString( "0" );
		}

		// When the tables were just set up, the sound manager is initialised and every effect is
		// loaded, index 0 up to GetSize()-1.
		if( bType == false )
		{
			// Sound Change
			SoundFXTable soundFX = Singleton<GlobalTableMgr>.Instance.GetSoundInfoTableMgr().GetSoundFX();
			Singleton<CSoundMgr>.Instance.Init();
			
			for( int i=0; i<soundFX.GetSize(); ++i )
			{
				Singleton<CSoundMgr>.Instance.LoadFX( i );
			}
		}
		else
		{// 드래그 앤 드랍 소스상이면 현재 플래이 되고 있는 사운도만 변경
			Singleton<CSoundMgr>.Instance.ResetSoundObject();
		}
		
		// Popups are parented to the transform found at "UICAMERA/CAMERA", so that object must
		// exist in the scene.
		Singleton<CPopupMgr>.Instance.InitPopup( GameObject.Find( "UICAMERA/CAMERA" ).transform );
		
		// Restores the selection from the saved flat index, e.g. 15 → page 2, slot 3.
		m_iEpPage = Singleton<UserInfoItem>.Instance.GetUserInfo().m_iStageIndex/6;
		m_iBtnMission = Singleton<UserInfoItem>.Instance.GetUserInfo().m_iStageIndex%6;
		
		UpdateMissionInfo();
	}

	void Update()
	{
		// Once loading has started, all input is ignored for the rest of the scene.
		if( m_bGameLoading == true )
			return;

		// While a popup is open, it is updated and takes the touch input, and the screen behind it
		// gets none.
		if( Singleton<CPopupMgr>.Instance.ISPopup() == true )
		{
			Singleton<CPopupMgr>.Instance.Update();
			Singleton<CPopupMgr>.Instance.PopupTouch();
			return;
		}
		
		if( Application.platform == RuntimePlatform.Android )
		{
			// On Android the back key acts like the back button and returns to "MainMenu".
			if( Input.GetKeyUp( KeyCode.Escape ) == true )
			{
				if( Singleton<CPopupMgr>.Instance.ISPopup() == false )
				{
					BtnClickDelegateBack();
					return;						
				}
			}
		}
		
		// Scale factors are 1 here, so raw screen pixels are passed on, unlike OnTouchEvent, which
		// scales to the base resolution.
		float fScaleX = 1f;
		float fScaleY = 1f;
		
		Vector2 pos = new Vector2( Input.mousePosition.x * fScaleX, Input.mousePosition.y * fScaleY );
		// Touch phases map to action codes 0 (began), 1 (moved) and 2 (ended or cancelled);
		// Stationary touches are not passed on. The mouse position set above is replaced by each
		// touch's position.
		for( int i=0; i<Input.touchCount; ++i )
		{
			Touch touch = Input.GetTouch(i);
			
			pos = new Vector2( touch.position.x * fScaleX, touch.position.y * fScaleY );
			
			if( touch.phase == TouchPhase.Began )
			{
				int iEventID = m_pUserInterface.MouseTouchBtnCheck( 0, (int)pos.x, (int)pos.y, touch.fingerId );
			}
			else if( touch.phase == TouchPhase.Moved )
			{
				int iEventID = m_pUserInterface.MouseTouchBtnCheck( 1, (int)pos.x, (int)pos.y, touch.fingerId );
			}
			else if( touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled )
			{
				int iEventID = m_pUserInterface.MouseTouchBtnCheck( 2, (int)pos.x, (int)pos.y, touch.fingerId );
			}
		}
	}
	
	public void OnDestroy()
	{
		// Releases the shared popups, stops music and clears UI and texture caches, then unloads
		// assets that are no longer referenced.
		Singleton<CPopupMgr>.Instance.AllClear();
		Singleton<CSoundMgr>.Instance.StopBGM();
		m_pUserInterface.AllClearUI();
		Singleton<CUITextureMgr>.Instance.AllClear();
		
		Resources.UnloadUnusedAssets();
		Destroy( this );
	}

	public override void OnAndroidTouchEvent( string szStr )
	{
		// Expects an underscore-separated string with at least five fields. Field 0 is skipped;
		// fields 1–4 are type, touch index, X and Y. Convert.ToInt32 throws on a non-numeric
		// field, and a shorter string throws on the missing index.
		char[] delimiter = {'_'};
		string[] arrayStr = szStr.Split(delimiter); 
		
		int iType = Convert.ToInt32( arrayStr[1] );
		int iTouchIndex = Convert.ToInt32( arrayStr[2] );
		int iPosX = Convert.ToInt32( arrayStr[3] );
		// Y is flipped against the screen height; for example, 200 on a 1080-pixel-high screen
		// becomes 880.
		int iPosY = Screen.height - Convert.ToInt32( arrayStr[4] );
	}

	public void OnTouchEvent( int iType, int iTouchIndex, int iPosX, int iPosY )
	{
		// Converts device pixels to the base layout resolution. For example, if the base width
		// were half the screen width, X 1000 would become 500.
		float fScaleX = GlobalData.g_fBaseWidth/Screen.width;
		float fScaleY = GlobalData.g_fBaseHeight/Screen.height;
		
		Vector2 pos = new Vector2( iPosX * fScaleX, iPosY * fScaleY );
		
		// Type codes match those Update uses: 0 began, 1 moved, 2 up. Any other value is ignored.
		switch( iType )
		{
		case 0:
			{// touch began
				int iEventID = m_pUserInterface.MouseTouchBtnCheck( 0, (int)pos.x, (int)pos.y, iTouchIndex );
			}
			break;
		case 1:
			{
				int iEventID = m_pUserInterface.MouseTouchBtnCheck( 1, (int)pos.x, (int)pos.y, iTouchIndex );
			}
			break;
		case 2:
			{// touch up
				int iEventID = m_pUserInterface.MouseTouchBtnCheck( 2, (int)pos.x, (int)pos.y, iTouchIndex );
			}
			break;
		}
	}
}
