/*
 * Runs the profile screen. Start loads the UI layout, wires five buttons and fills labels from the
 * UserInfo singleton: star points, mission money, cash points, destroyed units and total score.
 * The save and load buttons go through the Google Play game service, which authenticates first
 * when needed, and its callbacks report the outcome in a confirm popup. m_bLock is raised when a
 * save or load begins and lowered by those callbacks. Update ignores scene input while the lock is
 * set or a popup is open. Touches reach the UI through MouseTouchBtnCheck with phase codes 0, 1
 * and 2.
 */
using UnityEngine;
using System;

internal class Profile : SceneBase
{
	/// <summary>
	/// Each value is cast to int and passed to GetUI as an area index in Start, so reordering the
	/// members changes which layout element each name reaches.
	/// </summary>
	public enum enUIArea
	{
		enAREA_STARPOINT = 0,
		
		enAREA_MISSIONMONEY,
		
		enAREA_CASHPOINT,

		enAREA_CURSTATE,
		
		enAREA_NICKNAMECHANGE,
		
		enARER_MISSIONPOINT,
		
		enARER_DESTROYUNIT,
		
		enARER_NICKNAME_TEXT,
		
		enARER_MISSIONPOINT_TEXT,
		
		enARER_DESTROY_UNIT_TEXT,
	};
	
	/// <summary>
	/// Cast to int as the button index for GetUI. Start attaches one button-up delegate per member.
	/// </summary>
	public enum enUIButton
	{
		enBTN_BACK = 0,
		
		enBTN_TOTAL_SCORE,
		
		enBTN_SAVE,
		
		enBTN_LOAD,
		
		enBTN_DESTROY_SCORE,
	}
		
	public enum enUIImage
	{
		enIMG_BASE = 0,
		
		enIMG_BASE_BG,
	}
	
	/// <summary>
	/// Cast to int as the id given to AddTextFont. Each label Start creates uses the member at the
	/// same position as the enUIArea area it is placed on.
	/// </summary>
	public enum enUIText
	{
		enTEXT_STARPOINT = 0,
		
		enTEXT_MISSIONMONEY,
		
		enTEXT_CASHPOINT,

		enTEXT_CURSTATE,
		
		enTEXT_NICKNAMECHANGE,
		
		enTEXT_MISSIONPOINT,
		
		enTEXT_DESTROYUNIT,
		
		enTEXT_NICKNAME_TEXT,
		
		enTEXT_MISSIONPOINT_TEXT,
		
		enTEXT_DESTROY_UNIT_TEXT,
	};
	
	private CUIText		m_pTextNickName;
	
	private CUserInterface	m_pUserInterface;
	/// <summary>
	/// Set when a save or load request starts and cleared by the matching callback. While it is
	/// true, Update returns before handling Escape or touches.
	/// </summary>
	private bool			m_bLock;
	private float			m_fElapsedTimer;
	
	private CUIText			m_pTextStarPoint;
	private CUIText			m_pTextMMoney;
	private CUIText			m_pTextCashPoint;

	private CUIText			m_pTextDestroyUnit;
	private CUIText			m_pTextTotalScore;
	public Profile()
	{
		
	}
	
	public override void OnPause(string szStr)
	{
	}
	
	public override void OnResume(string szStr)
	{
		
	}
	
	public override void OnFinish(string szStr)
	{	
		// Finishing this scene quits the whole application instead of loading another scene.
		Application.Quit();		
	}
	
	protected void BtnClickDelegateBack()
	{
		// Loads the main menu scene by name. Update's Android Escape handling reuses this method.
		Application.LoadLevel ("MainMenu");	
	}
	
	protected void BtnClickDelegateLBTotalScore()
	{
		Singleton<GooglePlayGameService>.Instance.ShowLeaderboardTotalScore();
	}
	
	protected void BtnClickDelegateLBDestroyScore()
	{
		Singleton<GooglePlayGameService>.Instance.ShowLeaderboardDestroyScore();
	}
	
	protected void BtnClickDelegateSaveGame()
	{
		// Raised before either branch so that no input is processed until a callback clears it.
		m_bLock = true;
		// If not yet authenticated, sign-in is requested instead. OnDelegateSaveAuthenticatResult
		// calls this method again on success, and that call retries the check.
		if( Singleton<GooglePlayGameService>.Instance.m_bAuthenticate == true)
		{
			Singleton<GooglePlayGameService>.Instance.SetDelegateServiceEvent(new DelegateGooglePlayService(OnDelegateSaveResult));
			Singleton<GooglePlayGameService>.Instance.OpenSavedGame("AirShip_Hunter_SAVE");
		}
		else
		{
			// Registers the callback before calling Init so the sign-in result is delivered to
			// this scene.
			Singleton<GooglePlayGameService>.Instance.SetDelegateAuthenticate(new DelegateGooglePlayService(OnDelegateSaveAuthenticatResult));
			Singleton<GooglePlayGameService>.Instance.Init();
		}
		
		// Writes the local user info on every call, whichever branch ran. Because the
		// authentication callback re-enters this method, one button press can reach this line
		// twice.
		Singleton<UserInfo.UserInfoItem>.Instance.GetUserInfo().Save();
	}
	
	protected void BtnClickDelegateLoadGame()
	{
		// Same lock-then-branch pattern as the save button, but nothing is written locally here.
		m_bLock = true;
		
		if( Singleton<GooglePlayGameService>.Instance.m_bAuthenticate == true)
		{
			Singleton<GooglePlayGameService>.Instance.SetDelegateServiceEvent(new DelegateGooglePlayService(OnDelegateLoadResult));
			Singleton<GooglePlayGameService>.Instance.OpenLoadGame("AirShip_Hunter_SAVE");
		}
		else
		{
			Singleton<GooglePlayGameService>.Instance.SetDelegateAuthenticate(new DelegateGooglePlayService(OnDelegateLoadAuthenticatResult));
			Singleton<GooglePlayGameService>.Instance.Init();
		}
	}
	
	protected void OnDelegateSaveAuthenticatResult(bool bFlag)
	{
		if( bFlag == true)
		{
			// Returns without clearing m_bLock, because the re-entered save call raises it again
			// and OnDelegateSaveResult is what lowers it.
			BtnClickDelegateSaveGame();
			return;
		}
		else
		{
			// Sign-in failed: shows an error popup and falls through to release the lock so the
			// screen accepts input again.
			CPopupMessageBox pMsgPopup = new CPopupMessageBox(enUIPopupMessageBox.enUIPopupMessageBox_CONFIRM);
			Singleton<CPopupMgr>.Instance.AddPopup(pMsgPopup, "MessageBox", "Table/UI/ASHMessageBox");
			
			pMsgPopup.SetString( Singleton<GlobalTableMgr>.Instance.GetStringMgr().GetGameString("POPUP_MSG_TITLE_ERROR_SAVE"), Singleton<GlobalTableMgr>.Instance.GetStringMgr().GetGameString("AUTEN_GAME_FAIL") );
		}
		
		m_bLock = false;
	}
	
	protected void OnDelegateLoadAuthenticatResult(bool bFlag)
	{
		if( bFlag == true)
		{
			// As on the save side, this returns early and leaves the lock for OnDelegateLoadResult
			// to clear.
			BtnClickDelegateLoadGame();
			return;
		}
		else
		{
			CPopupMessageBox pMsgPopup = new CPopupMessageBox(enUIPopupMessageBox.enUIPopupMessageBox_CONFIRM);
			Singleton<CPopupMgr>.Instance.AddPopup(pMsgPopup, "MessageBox", "Table/UI/ASHMessageBox");
			
			pMsgPopup.SetString( Singleton<GlobalTableMgr>.Instance.GetStringMgr().GetGameString("POPUP_MSG_TITLE_ERROR_LOAD"), Singleton<GlobalTableMgr>.Instance.GetStringMgr().GetGameString("AUTEN_GAME_FAIL") );
		}
		
		m_bLock = false;
	}
	
	
	/// <summary>
	/// Receives the result of OpenSavedGame. Both outcomes show a confirm popup with a title and
	/// message looked up from the string table, then release the lock.
	/// </summary>
	protected void OnDelegateSaveResult(bool bFlag)
	{
		if( bFlag == true)
		{
			CPopupMessageBox pMsgPopup = new CPopupMessageBox(enUIPopupMessageBox.enUIPopupMessageBox_CONFIRM);
			Singleton<CPopupMgr>.Instance.AddPopup(pMsgPopup, "MessageBox", "Table/UI/ASHMessageBox");
			
			pMsgPopup.SetString( Singleton<GlobalTableMgr>.Instance.GetStringMgr().GetGameString("POPUP_MSG_TITLE_OK"), Singleton<GlobalTableMgr>.Instance.GetStringMgr().GetGameString("SAVE_GAME_SUC") );
		}
		else
		{
			CPopupMessageBox pMsgPopup = new CPopupMessageBox(enUIPopupMessageBox.enUIPopupMessageBox_CONFIRM);
			Singleton<CPopupMgr>.Instance.AddPopup(pMsgPopup, "MessageBox", "Table/UI/ASHMessageBox");
			
			pMsgPopup.SetString( Singleton<GlobalTableMgr>.Instance.GetStringMgr().GetGameString("POPUP_MSG_TITLE_ERROR_SAVE"), Singleton<GlobalTableMgr>.Instance.GetStringMgr().GetGameString("SAVE_GAME_FAIL") );
		}
		
		m_bLock = false;
	}
	
	/// <summary>
	/// Receives the result of OpenLoadGame. On success it also refreshes the five value labels.
	/// </summary>
	protected void OnDelegateLoadResult(bool bFlag)
	{
		if( bFlag == true)
		{
			CPopupMessageBox pMsgPopup = new CPopupMessageBox(enUIPopupMessageBox.enUIPopupMessageBox_CONFIRM);
			Singleton<CPopupMgr>.Instance.AddPopup(pMsgPopup, "MessageBox", "Table/UI/ASHMessageBox");
			
			pMsgPopup.SetString( Singleton<GlobalTableMgr>.Instance.GetStringMgr().GetGameString("POPUP_MSG_TITLE_OK"), Singleton<GlobalTableMgr>.Instance.GetStringMgr().GetGameString("LOAD_GAME_SUC") );
			
			
			// Re-reads every value from UserInfo so the labels show what it holds after the load.
			// "{0:n0}" adds group separators and no decimals, so 1234567 becomes "1,234,567" under
			// a culture that groups with commas.
			m_pTextStarPoint.SetString(String.Format("{0:n0}", Singleton<UserInfo.UserInfoItem>.Instance.GetUserInfo().GetStarPoint() ) );
			
			m_pTextMMoney.SetString(String.Format("{0:n0}", Singleton<UserInfo.UserInfoItem>.Instance.GetUserInfo().GetMissionMoney() ) );
			
			m_pTextCashPoint.SetString(String.Format("{0:n0}", Singleton<UserInfo.UserInfoItem>.Instance.GetUserInfo().GetCashPoint() ) );
			
			m_pTextDestroyUnit.SetString(String.Format("{0:n0}", Singleton<UserInfo.UserInfoItem>.Instance.GetUserInfo().GetDestroyUnit() ) );
			
			m_pTextTotalScore.SetString(String.Format("{0:n0}", Singleton<UserInfo.UserInfoItem>.Instance.GetUserInfo().GetTotalScore() ) );
		}
		else
		{
			CPopupMessageBox pMsgPopup = new CPopupMessageBox(enUIPopupMessageBox.enUIPopupMessageBox_CONFIRM);
			Singleton<CPopupMgr>.Instance.AddPopup(pMsgPopup, "MessageBox", "Table/UI/ASHMessageBox");
			
			pMsgPopup.SetString( Singleton<GlobalTableMgr>.Instance.GetStringMgr().GetGameString("POPUP_MSG_TITLE_ERROR_LOAD"), Singleton<GlobalTableMgr>.Instance.GetStringMgr().GetGameString("LOAD_GAME_FAIL") );
		}
		
		m_bLock = false;
	}
	
	void Start()
	{
		// Kept for later: when the tables were not yet active, the sound manager is initialised
		// below instead of reset.
		Boolean bTableFlag = Singleton<GlobalTableMgr>.Instance.GetTableActive();
		
		if( bTableFlag == false)
		{
			Singleton<GlobalTableMgr>.Instance.SetTableScript();
		}
		
		m_pUserInterface = new CUserInterface();
		m_pUserInterface.Init("UICAMERA", -9f);
		m_pUserInterface.LoadUI("Table/UI/ASHProfile");
		
		
		//Buttons
		BtnStringTbl pBtnTbl = Singleton<GlobalTableMgr>.Instance.GetStringMgr().GetBtnString("BTN_OPTION_EXIT");
		// The back button's text is not styled with this colour, but btnTextColor is overwritten
		// before every later use.
		Color	btnTextColor = CMath.GetColor(pBtnTbl.m_iColorA, pBtnTbl.m_iColorR, pBtnTbl.m_iColorG, pBtnTbl.m_iColorB);
		
		CUIButtonEX pButtonEx = (CUIButtonEX)m_pUserInterface.GetUI(enUIType.enUIBTN, (int)enUIButton.enBTN_BACK);
		pButtonEx.SetButtonUpDelegate(new DelegateButtonUp(BtnClickDelegateBack));
		
		// The colour derived from this second BTN_RANK_SHOW lookup stays in btnTextColor and is
		// used for the star point, mission money and cash point labels below.
		pBtnTbl = Singleton<GlobalTableMgr>.Instance.GetStringMgr().GetBtnString("BTN_RANK_SHOW");
		btnTextColor = CMath.GetColor(pBtnTbl.m_iColorA, pBtnTbl.m_iColorR, pBtnTbl.m_iColorG, pBtnTbl.m_iColorB);
		
		pButtonEx = (CUIButtonEX)m_pUserInterface.GetUI(enUIType.enUIBTN, (int)enUIButton.enBTN_TOTAL_SCORE);
		pButtonEx.SetButtonUpDelegate(new DelegateButtonUp(BtnClickDelegateLBTotalScore));
		pButtonEx.SetUIText(0, pBtnTbl.m_iFont, CUIText.enTextFontType.enFont_SHADOW, btnTextColor);
		pButtonEx.GetUIText().SetString(pBtnTbl.szMsg);
		
		
		pBtnTbl = Singleton<GlobalTableMgr>.Instance.GetStringMgr().GetBtnString("BTN_PROFILE_SAVE");
		btnTextColor = CMath.GetColor(pBtnTbl.m_iColorA, pBtnTbl.m_iColorR, pBtnTbl.m_iColorG, pBtnTbl.m_iColorB);
		
		pButtonEx = (CUIButtonEX)m_pUserInterface.GetUI(enUIType.enUIBTN, (int)enUIButton.enBTN_SAVE);
		pButtonEx.SetButtonUpDelegate(new DelegateButtonUp(BtnClickDelegateSaveGame));
		pButtonEx.SetUIText(0, pBtnTbl.m_iFont, CUIText.enTextFontType.enFont_SHADOW, btnTextColor);
		pButtonEx.GetUIText().SetString(pBtnTbl.szMsg);
		
		pBtnTbl = Singleton<GlobalTableMgr>.Instance.GetStringMgr().GetBtnString("BTN_PROFILE_LOAD");
		btnTextColor = CMath.GetColor(pBtnTbl.m_iColorA, pBtnTbl.m_iColorR, pBtnTbl.m_iColorG, pBtnTbl.m_iColorB);
		
		pButtonEx = (CUIButtonEX)m_pUserInterface.GetUI(enUIType.enUIBTN, (int)enUIButton.enBTN_LOAD);
		pButtonEx.SetButtonUpDelegate(new DelegateButtonUp(BtnClickDelegateLoadGame));
		pButtonEx.SetUIText(0, pBtnTbl.m_iFont, CUIText.enTextFontType.enFont_SHADOW, btnTextColor);
		pButtonEx.GetUIText().SetString(pBtnTbl.szMsg);
		
		pBtnTbl = Singleton<GlobalTableMgr>.Instance.GetStringMgr().GetBtnString("BTN_RANK_SHOW");
		btnTextColor = CMath.GetColor(pBtnTbl.m_iColorA, pBtnTbl.m_iColorR, pBtnTbl.m_iColorG, pBtnTbl.m_iColorB);
		
		pButtonEx = (CUIButtonEX)m_pUserInterface.GetUI(enUIType.enUIBTN, (int)enUIButton.enBTN_DESTROY_SCORE);
		pButtonEx.SetButtonUpDelegate(new DelegateButtonUp(BtnClickDelegateLBDestroyScore));
		pButtonEx.SetUIText(0, pBtnTbl.m_iFont, CUIText.enTextFontType.enFont_SHADOW, btnTextColor);
		pButtonEx.GetUIText().SetString(pBtnTbl.szMsg);
		
		CUIBase pUITmp = null;
		//Text
		CUIText pUITextTmp = null;
		
		pUITmp = m_pUserInterface.GetUI(enUIType.enUIAREA, (int)enUIArea.enAREA_STARPOINT);
		// Each value label is placed at the integer position of its layout area and right-aligned
		// there.
		m_pTextStarPoint		= m_pUserInterface.AddTextFont((int)enUIText.enTEXT_STARPOINT, GlobalData.g_iFontSize12, CUIText.enTextFontType.enFont_SHADOW, (int)pUITmp.GetPosX(), (int)pUITmp.GetPosY(), btnTextColor, TextAnchor.MiddleRight);
		m_pTextStarPoint.SetString(String.Format("{0:n0}", Singleton<UserInfo.UserInfoItem>.Instance.GetUserInfo().GetStarPoint() ) );
		
		pUITmp = m_pUserInterface.GetUI(enUIType.enUIAREA, (int)enUIArea.enAREA_MISSIONMONEY);
		m_pTextMMoney			= m_pUserInterface.AddTextFont((int)enUIText.enTEXT_MISSIONMONEY, GlobalData.g_iFontSize13, CUIText.enTextFontType.enFont_SHADOW, (int)pUITmp.GetPosX(), (int)pUITmp.GetPosY(), btnTextColor, TextAnchor.MiddleRight);
		m_pTextMMoney.SetString(String.Format("{0:n0}", Singleton<UserInfo.UserInfoItem>.Instance.GetUserInfo().GetMissionMoney() ) );
		
		pUITmp = m_pUserInterface.GetUI(enUIType.enUIAREA, (int)enUIArea.enAREA_CASHPOINT);
		m_pTextCashPoint		= m_pUserInterface.AddTextFont((int)enUIText.enTEXT_CASHPOINT, GlobalData.g_iFontSize11, CUIText.enTextFontType.enFont_SHADOW, (int)pUITmp.GetPosX(), (int)pUITmp.GetPosY(), btnTextColor, TextAnchor.MiddleRight);
		m_pTextCashPoint.SetString(String.Format("{0:n0}", Singleton<UserInfo.UserInfoItem>.Instance.GetUserInfo().GetCashPoint() ) );
		
		pUITmp = m_pUserInterface.GetUI(enUIType.enUIAREA, (int)enUIArea.enAREA_CURSTATE);
		// From here on, btnTextColor holds the BTN_PROFILE_PROFILE colour, which applies to this
		// caption and every label after it.
		pBtnTbl = Singleton<GlobalTableMgr>.Instance.GetStringMgr().GetBtnString("BTN_PROFILE_PROFILE");
		btnTextColor = CMath.GetColor(pBtnTbl.m_iColorA, pBtnTbl.m_iColorR, pBtnTbl.m_iColorG, pBtnTbl.m_iColorB);
		
		pUITextTmp = m_pUserInterface.AddTextFont((int)enUIText.enTEXT_CURSTATE, 1, CUIText.enTextFontType.enFont_SHADOW, (int)pUITmp.GetPosX(), (int)pUITmp.GetPosY(), btnTextColor, TextAnchor.MiddleCenter);
		pUITextTmp.SetString(pBtnTbl.szMsg);
		
		pUITmp = m_pUserInterface.GetUI(enUIType.enUIAREA, (int)enUIArea.enAREA_NICKNAMECHANGE);
		m_pDebugText			= m_pUserInterface.AddTextFont((int)enUIText.enTEXT_NICKNAMECHANGE, GlobalData.g_iFontSize11, CUIText.enTextFontType.enFont_SHADOW, (int)pUITmp.GetPosX(), (int)pUITmp.GetPosY(), btnTextColor, TextAnchor.MiddleLeft);
		m_pDebugText.SetString(Singleton<GlobalTableMgr>.Instance.GetStringMgr().GetGameString("PROFILE_NICKNAME"));
		// This empty string replaces the nickname caption set on the line before, so the label is
		// left blank.
		m_pDebugText.SetString(string.Empty);
		
		pUITmp = m_pUserInterface.GetUI(enUIType.enUIAREA, (int)enUIArea.enARER_MISSIONPOINT);
		pUITextTmp			= m_pUserInterface.AddTextFont((int)enUIText.enTEXT_MISSIONPOINT, GlobalData.g_iFontSize11, CUIText.enTextFontType.enFont_SHADOW, (int)pUITmp.GetPosX(), (int)pUITmp.GetPosY(), btnTextColor, TextAnchor.MiddleLeft);
		pUITextTmp.SetString(Singleton<GlobalTableMgr>.Instance.GetStringMgr().GetGameString("PROFILE_MISSIONPOINT"));
		
		
		pUITmp = m_pUserInterface.GetUI(enUIType.enUIAREA, (int)enUIArea.enARER_DESTROYUNIT);
		pUITextTmp	= m_pUserInterface.AddTextFont((int)enUIText.enTEXT_DESTROYUNIT, GlobalData.g_iFontSize11, CUIText.enTextFontType.enFont_SHADOW,  (int)pUITmp.GetPosX(), (int)pUITmp.GetPosY(), btnTextColor, TextAnchor.MiddleLeft);
		pUITextTmp.SetString(Singleton<GlobalTableMgr>.Instance.GetStringMgr().GetGameString("PROFILE_DESTROYUNIT"));
		
		pUITmp = m_pUserInterface.GetUI(enUIType.enUIAREA, (int)enUIArea.enARER_NICKNAME_TEXT);
		pUITextTmp	= m_pUserInterface.AddTextFont((int)enUIText.enTEXT_NICKNAME_TEXT, GlobalData.g_iFontSize11, CUIText.enTextFontType.enFont_SHADOW, (int)pUITmp.GetPosX(), (int)pUITmp.GetPosY(), btnTextColor, TextAnchor.MiddleCenter);
		// Created at its area but hidden straight away.
		pUITextTmp.SetVisible(false);
		
		
		pUITmp = m_pUserInterface.GetUI(enUIType.enUIAREA, (int)enUIArea.enARER_MISSIONPOINT_TEXT);
		// The area and text id named for mission points hold the total score value, and
		// OnDelegateLoadResult refreshes it through m_pTextTotalScore.
		m_pTextTotalScore			= m_pUserInterface.AddTextFont((int)enUIText.enTEXT_MISSIONPOINT_TEXT, GlobalData.g_iFontSize11, CUIText.enTextFontType.enFont_SHADOW, (int)pUITmp.GetPosX(), (int)pUITmp.GetPosY(), btnTextColor, TextAnchor.MiddleLeft);
		m_pTextTotalScore.SetString(String.Format("{0:n0}", Singleton<UserInfo.UserInfoItem>.Instance.GetUserInfo().GetTotalScore() ) );
		
		pUITmp = m_pUserInterface.GetUI(enUIType.enUIAREA, (int)enUIArea.enARER_DESTROY_UNIT_TEXT);
		m_pTextDestroyUnit			= m_pUserInterface.AddTextFont((int)enUIText.enTEXT_DESTROY_UNIT_TEXT, GlobalData.g_iFontSize11, CUIText.enTextFontType.enFont_SHADOW, (int)pUITmp.GetPosX(), (int)pUITmp.GetPosY(), btnTextColor, TextAnchor.MiddleLeft);
		m_pTextDestroyUnit.SetString(String.Format("{0:n0}", Singleton<UserInfo.UserInfoItem>.Instance.GetUserInfo().GetDestroyUnit() ) );
		
		// On a first entry, when the tables were not active, every FX index from 0 to GetSize()-1
		// is loaded. On later entries, the existing sound objects are only reset.
		if( bTableFlag == false)
		{
			SoundFXTable soundTbl = Singleton<GlobalTableMgr>.Instance.GetSoundInfoTableMgr().GetSoundFX();
			Singleton<CSoundMgr>.Instance.Init();
			// 사운드 FX를 모두 로딩한다.
			for(int i=0; i<soundTbl.GetSize(); i++)
			{
				Singleton<CSoundMgr>.Instance.LoadFX(i);
			}
		}
		else
		{
			Singleton<CSoundMgr>.Instance.ResetSoundObject();
		}
		
		// GameObject.Find returns null when no object has that path, and reading transform from
		// null would then throw.
		Singleton<CPopupMgr>.Instance.InitPopup(GameObject.Find("UICAMERA/CAMERA").transform);
	}
	
	void Update ()
	{
		// While a popup is open, the popup manager alone gets update and touch handling, and the
		// scene's buttons receive nothing.
		if( Singleton<CPopupMgr>.Instance.ISPopup() == true)
		{
			Singleton<CPopupMgr>.Instance.Update();
			Singleton<CPopupMgr>.Instance.PopupTouch();
			
			return;
		}
		
		// Blocks input while a save or load is waiting for its callback.
		if( m_bLock == true)
		{
			return;
		}
		
		if ((Application.platform == RuntimePlatform.Android) && (Input.GetKeyUp(KeyCode.Escape)) && Singleton<CPopupMgr>.Instance.ISPopup() == false )
		{
			BtnClickDelegateBack();
			return;
		}
		
		// Both ratios are 1, so touch positions go to the UI in raw screen pixels, unlike
		// OnTouchEvent, which rescales them.
		float fXRatio = 1f;
		float fYRatio = 1f;
		
		Vector2 touchPos = new Vector2(Input.mousePosition.x*fXRatio, Input.mousePosition.y*fYRatio);
		
		for( int i=0; i < Input.touchCount; ++i )
		{
			Touch touch = Input.GetTouch( i );
			
			touchPos = new Vector2(touch.position.x*fXRatio, touch.position.y*fYRatio);
			
			// Phase codes passed to MouseTouchBtnCheck are 0 for Began, 1 for Moved and 2 for
			// Ended or Canceled. Stationary touches send nothing.
			if( touch.phase == TouchPhase.Began )
			{
				int iResult = m_pUserInterface.MouseTouchBtnCheck(0, (int)touchPos.x, (int)touchPos.y, touch.fingerId);
			}
			else if( touch.phase == TouchPhase.Moved )
			{
				int iResult = m_pUserInterface.MouseTouchBtnCheck(1, (int)touchPos.x, (int)touchPos.y, touch.fingerId);
			}
			else if( touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled)
			{
				// Canceled is treated like Ended, so a touch the system interrupts still reaches
				// the UI with phase code 2.
				int iResult = m_pUserInterface.MouseTouchBtnCheck(2, (int)touchPos.x, (int)touchPos.y, touch.fingerId);
			}
		}
	}
	
	public void OnDestroy()
	{
		// Popups and UI are cleared before UnloadUnusedAssets so that assets released by these
		// calls can be unloaded with it.
		Singleton<CPopupMgr>.Instance.AllClear();
		Singleton<CSoundMgr>.Instance.StopBGM();
		
		m_pUserInterface.AllClearUI();
		Singleton<UI.CUITextureMgr>.Instance.AllClear();
		
		Resources.UnloadUnusedAssets();
		
		Destroy(this);
	}
	
	public override void OnAndroidTouchEvent(string szStr)
	{
		// Expects at least five '_'-separated tokens and does not read the first. Fewer tokens
		// throw IndexOutOfRangeException, and a non-numeric token makes Convert.ToInt32 throw
		// FormatException.
		string[] szToken = szStr.Split('_');
		int iType = Convert.ToInt32(szToken[1]);
		int iIndex = Convert.ToInt32(szToken[2]);
		int iPosX = Convert.ToInt32(szToken[3]);
		// Flips Y from top-origin to bottom-origin, so a y of 100 on a 1080-pixel-high screen
		// becomes 980.
		int iPosY = Screen.height - Convert.ToInt32(szToken[4]);
	}
	
	public void OnTouchEvent(int iType, int iTouchIndex, int iPosX, int iPosY)
	{
		// Scales screen pixels by base size over actual screen size, so positions reach
		// MouseTouchBtnCheck in the base layout's coordinates.
		float fXRatio = GlobalData.g_fBaseWidth / Screen.width;
		float fYRatio = GlobalData.g_fBaseHeight / Screen.height;
		
		Vector2 touchPos = new Vector2(iPosX*fXRatio, iPosY*fYRatio);
		
		// Uses the same 0, 1 and 2 phase codes as Update. Any other iType is ignored.
		switch( iType )
		{
		case 0:
				int iResult1 = m_pUserInterface.MouseTouchBtnCheck(0, (int)touchPos.x, (int)touchPos.y, iTouchIndex);
			break;
		case 1:
				int iResult2 = m_pUserInterface.MouseTouchBtnCheck(1, (int)touchPos.x, (int)touchPos.y, iTouchIndex);
			break;
		case 2:
				int iResult3 = m_pUserInterface.MouseTouchBtnCheck(2, (int)touchPos.x, (int)touchPos.y, iTouchIndex);
			break;
		}
		
	}
	
}
