using UnityEngine;
using System.Collections;

class MissionStart : SceneBase
{
	//UI Area
	public enum enUIAREA
	{
		enAREA_CASH=0,
		enAREA_MISSIONMONEY=1,
		enAREA_STARPOINT=2,
		enAREA_AIRPLANENAME=3,
		enAREA_BOUNUS_TIME=4,
		enAREA_HP=5,
		enAREA_MAX_SPEED=6,
		enAREA_BULLET_PLUS=7,
		enAREA_ROCKET_PLUS=8,
	}
	
	//UI Button
	public enum enUIButton
	{
		enBTN_LEFT=0,
		enBTN_RIGHT=1,
		enBTN_GAMESTART = 2,
		enBTN_PROFILE = 3,
	}
	//UI Image
	public enum enUIImage
	{
		enIMG_BASE=0,
		enIMG_LOCK = 13,
	}
	//UI Text
	public enum enUITEXT
	{
		enTEXT_CASH=0,
		enTEXT_MISSIONMONEY=1,
		enTEXT_STARPOINT=2,
		enTEXT_AIRPLANENAME=3,
		enTEXT_BOUNUS_TIME=4,
		enTEXT_BOUNUS_TIME_TEXT=5,
		enTEXT_HP=6,
		enTEXT_HP_TEXT=7,
		enTEXT_MAX_SPEED=8,
		enTEXT_MAX_SPEED_TEXT=9,
		enTEXT_BULLET_PLUS=10,
		enTEXT_ROCKET_PLUS=11,
	}
	//For Text with Element Rendering
	CUIText m_pAirPlaneText;
	CUIText m_pBounusTime;
	CUIText m_pHP;
	CUIText m_pMAXSpeed;
	CUIText m_pBulletPlus;
	CUIText m_pRocketPlus;
	
	//Lock Background
	CUIImage m_pLockImg;

	CUIButtonEX	m_pGameStartBtn;

	//Manage User Interface
	CUserInterface m_pUserInterface;

	//Game Loading Bar
	CUIImage m_pUILoadingBar;
	float m_fElapsedTimer;
	bool m_bGameLoading;
	AsyncOperation async = null;

	//Char Controll
	CCharSelect m_pCharSelect;

	//Stage Map
	int				m_iMapSelect;

	//Char Control
	float			m_fPosX;
	Vector2			m_vMousePos	 = Vector2.zero;

	//---------------------------
	//ESC Key Message SetMode
	//---------------------------
	public override void OnPause (string szStr)
	{    
	}

	//---------------------------
	//ESC Key Message SetMode
	//---------------------------
	public override void OnResume (string szStr)
	{
	}

	//---------------------------
	//ESC Key Message SetMode
	//---------------------------
	public override void OnFinish (string szStr)
	{
		Application.Quit ();
	}

	//---------------------------
	//Select Plane Info UI Update
	//---------------------------
	public void UpdateInfo()
	{
		int indx = m_pCharSelect.GetAirplaneIndex ();

		AirCrafTbl planedata = Singleton<GlobalTableMgr> .Instance.GetAirCrafTable ().GetData (indx);
		m_pAirPlaneText.SetString (planedata.m_szDesc);

		m_pBounusTime.SetString ("+"+((int)planedata.m_fBounusTime).ToString());
		m_pHP.SetString (""+planedata.m_iHP);
		m_pMAXSpeed.SetString (((int)planedata.m_fMaxSpeed).ToString());
		m_pBulletPlus.SetString (string.Format(Singleton<GlobalTableMgr> .Instance.GetStringMgr().GetGameString("MI_AIRPLANE_BULLET"),
		                                       Singleton<GlobalTableMgr> .Instance.GetAirCrafItemTable().GetBulletItem().GetData(indx).m_iChargingCount));
		m_pRocketPlus.SetString (string.Format(Singleton<GlobalTableMgr> .Instance.GetStringMgr().GetGameString("MI_AIRPLANE_ROCKET"),
		                                       Singleton<GlobalTableMgr> .Instance.GetAirCrafItemTable().GetRocketItem().GetData(indx).m_iChargingCount));

	}

	//-----------------------------
	// Profile 버튼 클릭 
	//-----------------------------
	public void BtnProfileClickDelegate()
	{
		Application.LoadLevel ("Profile");
	}

	//-----------------------------
	// 상점 버튼 클릭 
	//-----------------------------
	public void BtnShopClickDelegate()
	{
		Application.LoadLevel ("Shop");
	}

	//-------------------------------
	//Rank Button Click Delegate Fucntion
	//-------------------------------
	public void SetRankBtnClickDelegate()
	{
		Singleton <GooglePlayGameService> .Instance.ShowLeaderboardAll ();
	}

	//-------------------------------
	//Button Up Event Call Back 
	//-------------------------------
	public void BtnLeftClickDelegate()
	{
		if(m_pCharSelect.BtnLeft() == (int)CCharSelect.eCH_DealType.m_DealType_Locked) {
			m_pLockImg.SetVisible(true);
			m_pGameStartBtn.SetVisible(false);
		}
		else {
			m_pLockImg.SetVisible(false);
			m_pGameStartBtn.SetVisible(true);
		}

		//	Update Plane Info
		UpdateInfo ();
	}

	//-------------------------------
	//Button Up Event Call Back 
	//-------------------------------
	public void BtnRightClickDelegate()
	{
		if(m_pCharSelect.BtnRight() == (int)CCharSelect.eCH_DealType.m_DealType_Locked) {
			m_pLockImg.SetVisible(true);
			m_pGameStartBtn.SetVisible(false);
		}
		else {
			m_pLockImg.SetVisible(false);
			m_pGameStartBtn.SetVisible(true);
		}

		//	Update Plane Info
		UpdateInfo ();
	}

	//-------------------------------
	//Button Up Event Call Back 
	//-------------------------------
	public void BtnStatgeClickDelegate()
	{
		m_iMapSelect+=1;

		if(m_iMapSelect == 4)
			m_iMapSelect = 0;

		CUIButtonEX pBtn = (CUIButtonEX)m_pUserInterface.GetUI(CUIBase.enUIType.enUIBTN,(int)enUIButton.enBTN_PROFILE);
		pBtn.GetUIText().SetString("Map:" + m_iMapSelect);
	}

	public void SetOptionBtnClickDelegate()
	{
		Application.LoadLevel ("Option");
	}
	//Char
	private void SetBtnClickDelegateChar(float fPosX, float fPosY)
	{
		m_fPosX = m_vMousePos.x;
	}
	
	private void SetBtnMoveDelegateChar(float fPosX, float fPosY)
	{
		if(Mathf.Abs(m_fPosX - m_vMousePos.x) > 5f){
			m_pCharSelect.SetRotation((m_fPosX- m_vMousePos.x)*0.7f);
			m_fPosX = m_vMousePos.x;
		}
	}
	
	private void SetBtnUpDelegateChar()
	{
	
	}

	//-------------------------------
	//Game Start
	//-------------------------------
	void Start()
	{
		//Quality Level Setting
			QualitySettings.SetQualityLevel(1);

		bool bTableActive = Singleton<GlobalTableMgr>.Instance.GetTableActive();

		//Table Script SetUp
		if(!bTableActive){
			Singleton<GlobalTableMgr>.Instance.SetTableScript();
		}

		m_pUserInterface = new CUserInterface ();

		m_pUserInterface.Init ("UICAMERA",-9f);
		m_pUserInterface.LoadUI(@"Table/UI/ASHMainMenu");

		m_pLockImg = (CUIImage)m_pUserInterface.GetUI(CUIBase.enUIType.enUIIMG,(int)enUIImage.enIMG_LOCK);
		m_pLockImg.SetVisible (false);

		m_iMapSelect = Singleton <UserInfo.UserInfoItem> .Instance.GetUserInfo().m_iStageIndex;

		CUIButtonEX pBtn ; 
		//Player Control  Left Right
		pBtn = (CUIButtonEX)m_pUserInterface.GetUI(CUIBase.enUIType.enUIBTN,(int)enUIButton.enBTN_LEFT);
		pBtn.SetButtonUpDelegate(BtnLeftClickDelegate);

		pBtn = (CUIButtonEX)m_pUserInterface.GetUI(CUIBase.enUIType.enUIBTN,(int)enUIButton.enBTN_RIGHT);
		pBtn.SetButtonUpDelegate(BtnRightClickDelegate);

		//Text Ouput
		BtnStringTbl btnInfo = Singleton<GlobalTableMgr> .Instance.GetStringMgr().GetBtnString("BTN_MAINMENU_START");
		Color txtCol	 	= CMath.GetColor (btnInfo.m_iColorA, btnInfo.m_iColorR,btnInfo.m_iColorG,btnInfo.m_iColorB);
		m_pGameStartBtn = 
			(CUIButtonEX)m_pUserInterface.GetUI(CUIBase.enUIType.enUIBTN, (int)enUIButton.enBTN_GAMESTART);
		m_pGameStartBtn.SetButtonUpDelegate (SetStartBtnClickDelegate);
		m_pGameStartBtn.SetUIText (0, 1, CUIText.enTextFontType.enFont_SHADOW, txtCol);
		m_pGameStartBtn.GetUIText ().SetString (btnInfo.szMsg);
		m_pGameStartBtn.SetTextPos(150.0f, -5.0f);
		m_pGameStartBtn.SetBtnRESize(m_pGameStartBtn.GetWidth()+170.0f, m_pGameStartBtn.GetHeight());
		
		btnInfo = Singleton<GlobalTableMgr>.Instance.GetStringMgr().GetBtnString("BTN_MAINMENU_PROFILE");
		pBtn = (CUIButtonEX)m_pUserInterface.GetUI(CUIBase.enUIType.enUIBTN, (int)enUIButton.enBTN_PROFILE);
		pBtn.SetButtonUpDelegate(BtnProfileClickDelegate);
		pBtn.SetUIText(0,btnInfo.m_iFont, CUIText.enTextFontType.enFont_SHADOW, txtCol);
		pBtn.GetUIText().SetString(btnInfo.szMsg);
		pBtn.SetTextPos(100.0f,-5.0f);
		pBtn.SetBtnRESize (pBtn.GetWidth () + 80.0f, pBtn.GetHeight ());
		
		btnInfo = Singleton<GlobalTableMgr>.Instance.GetStringMgr().GetBtnString("BTN_MAINMENU_SHOP");
		pBtn = (CUIButtonEX)m_pUserInterface.GetUI(CUIBase.enUIType.enUIBTN, (int)enUIButton.enBTN_PROFILE+1);
		pBtn.SetButtonUpDelegate(BtnShopClickDelegate);
		pBtn.SetUIText(0,btnInfo.m_iFont, CUIText.enTextFontType.enFont_SHADOW, txtCol);
		pBtn.GetUIText().SetString(btnInfo.szMsg);
		pBtn.SetTextPos(100.0f,-5.0f);
		pBtn.SetBtnRESize (pBtn.GetWidth () + 80.0f, pBtn.GetHeight ());
		
		
		btnInfo = Singleton<GlobalTableMgr>.Instance.GetStringMgr().GetBtnString("BTN_MAINMENU_RANK");
		pBtn = (CUIButtonEX)m_pUserInterface.GetUI(CUIBase.enUIType.enUIBTN,(int)enUIButton.enBTN_PROFILE+2);
		pBtn.SetButtonUpDelegate(SetRankBtnClickDelegate);
		pBtn.SetUIText(0,btnInfo.m_iFont, CUIText.enTextFontType.enFont_SHADOW, txtCol);
		pBtn.GetUIText().SetString(btnInfo.szMsg);
		pBtn.SetTextPos(100.0f,-5.0f);
		pBtn.SetBtnRESize (pBtn.GetWidth () + 80.0f, pBtn.GetHeight ());
		
		btnInfo = Singleton<GlobalTableMgr>.Instance.GetStringMgr().GetBtnString("BTN_MAINMENU_OPTION");
		pBtn = (CUIButtonEX)m_pUserInterface.GetUI(CUIBase.enUIType.enUIBTN,(int)enUIButton.enBTN_PROFILE+3);
		pBtn.SetButtonUpDelegate(SetOptionBtnClickDelegate);
		pBtn.SetUIText(0,btnInfo.m_iFont, CUIText.enTextFontType.enFont_SHADOW, txtCol);
		pBtn.GetUIText().SetString(btnInfo.szMsg);
		pBtn.SetTextPos(100.0f,-5.0f);
		pBtn.SetBtnRESize (pBtn.GetWidth () + 80.0f, pBtn.GetHeight ());
		
		//Char Control
		pBtn = (CUIButtonEX)m_pUserInterface.GetUI(CUIBase.enUIType.enUIBTN,(int)enUIButton.enBTN_PROFILE+6);
		pBtn.SetButtonClickDelegate(SetBtnClickDelegateChar);
		pBtn.SetButtonMoveDelegate(SetBtnMoveDelegateChar);
		pBtn.SetButtonUpDelegate(SetBtnUpDelegateChar);
		pBtn.m_bSound = false;
		
		//Cash
		CUIBase pUI = m_pUserInterface.GetUI (CUIBase.enUIType.enUIAREA, (int)enUIAREA.enAREA_CASH) ;
		CUIText pText = m_pUserInterface.AddTextFont ((int)enUITEXT.enTEXT_CASH, 11, 
		                                              CUIText.enTextFontType.enFont_SHADOW,
		                                              (int)pUI.GetPosX(), (int)pUI.GetPosY(),
		                                              txtCol, TextAnchor.MiddleRight);
		pText.SetString (string.Format("{0:n0}",Singleton <UserInfo.UserInfoItem> .Instance.GetUserInfo().GetCashPoint()));
		pText.SetPos (pUI.GetPosX(), pUI.GetPosY());
		

		//MissionMoney
		pUI = m_pUserInterface.GetUI (CUIBase.enUIType.enUIAREA, (int)enUIAREA.enAREA_MISSIONMONEY) ;
		pText = m_pUserInterface.AddTextFont ((int)enUITEXT.enTEXT_MISSIONMONEY, 13, 
		                                      CUIText.enTextFontType.enFont_SHADOW,
		                                      (int)pUI.GetPosX(), (int)pUI.GetPosY(),
		                                      txtCol, TextAnchor.MiddleRight);
		pText.SetString (string.Format("{0:n0}",Singleton <UserInfo.UserInfoItem> .Instance.GetUserInfo().GetMissionMoney()));

		//StarPoint
		pUI = m_pUserInterface.GetUI (CUIBase.enUIType.enUIAREA, (int)enUIAREA.enAREA_STARPOINT) ;
		pText = m_pUserInterface.AddTextFont ((int)enUITEXT.enTEXT_STARPOINT, 12, 
		                                      CUIText.enTextFontType.enFont_SHADOW,
		                                      (int)pUI.GetPosX(), (int)pUI.GetPosY(),
		                                      txtCol, TextAnchor.MiddleRight);
		pText.SetString (string.Format("{0:n0}",Singleton <UserInfo.UserInfoItem> .Instance.GetUserInfo().GetStarPoint()));

		//Plane Description
		pUI = m_pUserInterface.GetUI (CUIBase.enUIType.enUIAREA, (int)enUIAREA.enAREA_AIRPLANENAME) ;
		m_pAirPlaneText = m_pUserInterface.AddTextFont ((int)enUITEXT.enTEXT_AIRPLANENAME, 8, 
		                                                       CUIText.enTextFontType.enFont_SHADOW,
		                                                       (int)pUI.GetPosX(), (int)pUI.GetPosY(),
		                                                        txtCol, TextAnchor.MiddleLeft);
		m_pAirPlaneText.SetString ("");

		//Plane Bounuse Time
		pUI = m_pUserInterface.GetUI (CUIBase.enUIType.enUIAREA, (int)enUIAREA.enAREA_BOUNUS_TIME) ;
		pText = m_pUserInterface.AddTextFont ((int)enUITEXT.enTEXT_BOUNUS_TIME, 6, 
		                                      CUIText.enTextFontType.enFont_SHADOW,
		                                      (int)pUI.GetPosX(), (int)pUI.GetPosY(),
		                                      txtCol, TextAnchor.MiddleLeft);
		pText.SetString (Singleton <GlobalTableMgr> .Instance.GetStringMgr().GetGameString ("MI_AIRPLANE_TIME"));
		m_pBounusTime = m_pUserInterface.AddTextFont ((int)enUITEXT.enTEXT_BOUNUS_TIME_TEXT, 9, 
		                                                       CUIText.enTextFontType.enFont_SHADOW,
		                                                       (int)pUI.GetPosX() + 220, (int)pUI.GetPosY(),
		                                                        txtCol, TextAnchor.MiddleLeft);
		m_pBounusTime.SetString (Singleton <GlobalTableMgr> .Instance.GetStringMgr().GetGameString ("MI_AIRPLANE_TIME"));

		//Plane HP
		pUI = m_pUserInterface.GetUI (CUIBase.enUIType.enUIAREA, (int)enUIAREA.enAREA_HP) ;
		pText = m_pUserInterface.AddTextFont ((int)enUITEXT.enTEXT_HP, 6, 
		                                      CUIText.enTextFontType.enFont_SHADOW,
		                                      (int)pUI.GetPosX(), (int)pUI.GetPosY(),
		                                      txtCol, TextAnchor.MiddleLeft);
		pText.SetString (Singleton <GlobalTableMgr> .Instance.GetStringMgr().GetGameString ("MI_AIRPLANE_HP"));
		m_pHP = m_pUserInterface.AddTextFont ((int)enUITEXT.enTEXT_HP_TEXT, 9, 
		                                           CUIText.enTextFontType.enFont_SHADOW,
		                                           (int)pUI.GetPosX() + 220, (int)pUI.GetPosY(),
		                                           txtCol, TextAnchor.MiddleLeft);
		m_pHP.SetString (Singleton <GlobalTableMgr> .Instance.GetStringMgr().GetGameString ("MI_AIRPLANE_HP"));

		//PLANE MAX SPEED
		pUI = m_pUserInterface.GetUI (CUIBase.enUIType.enUIAREA, (int)enUIAREA.enAREA_MAX_SPEED) ;
		pText = m_pUserInterface.AddTextFont ((int)enUITEXT.enTEXT_MAX_SPEED, 6, 
		                                      CUIText.enTextFontType.enFont_SHADOW,
		                                      (int)pUI.GetPosX(), (int)pUI.GetPosY(),
		                                      txtCol, TextAnchor.MiddleLeft);
		pText.SetString (Singleton <GlobalTableMgr> .Instance.GetStringMgr().GetGameString ("MI_AIRPLANE_MAXSPEED"));
		m_pMAXSpeed = m_pUserInterface.AddTextFont ((int)enUITEXT.enTEXT_MAX_SPEED_TEXT, 9, 
		                                            CUIText.enTextFontType.enFont_SHADOW,
		                                            (int)pUI.GetPosX() + 220, (int)pUI.GetPosY(),
		                                            txtCol, TextAnchor.MiddleLeft);
		m_pMAXSpeed.SetString (Singleton <GlobalTableMgr> .Instance.GetStringMgr().GetGameString ("MI_AIRPLANE_MAXSPEED"));


		//Bullet Plus
		pUI = m_pUserInterface.GetUI (CUIBase.enUIType.enUIAREA, (int)enUIAREA.enAREA_BULLET_PLUS) ;
		m_pBulletPlus = m_pUserInterface.AddTextFont ((int)enUITEXT.enTEXT_BULLET_PLUS, 10, 
		                                            CUIText.enTextFontType.enFont_SHADOW,
		                                            (int)pUI.GetPosX(), (int)pUI.GetPosY(),
		                                            txtCol, TextAnchor.MiddleLeft);
		m_pBulletPlus.SetString (Singleton <GlobalTableMgr> .Instance.GetStringMgr().GetGameString ("MI_AIRPLANE_BULLET"));

		//Rocket Plus
		pUI = m_pUserInterface.GetUI (CUIBase.enUIType.enUIAREA, (int)enUIAREA.enAREA_ROCKET_PLUS) ;
		m_pRocketPlus = m_pUserInterface.AddTextFont ((int)enUITEXT.enTEXT_ROCKET_PLUS, 10, 
		                                              CUIText.enTextFontType.enFont_SHADOW,
		                                              (int)pUI.GetPosX(), (int)pUI.GetPosY(),
		                                              txtCol, TextAnchor.MiddleLeft);
		m_pRocketPlus.SetString (Singleton <GlobalTableMgr> .Instance.GetStringMgr().GetGameString ("MI_AIRPLANE_ROCKET"));



		//Music Load
		if(!bTableActive){
			SoundFXTable fxTable = Singleton <GlobalTableMgr> .Instance.GetSoundInfoTableMgr().GetSoundFX();
			Singleton<CSoundMgr> .Instance.Init();
			Singleton<CSoundMgr> .Instance.LoadSoundBgm(0, GameObject.Find ("MainCamera"));
			Singleton<CSoundMgr> .Instance.PlayBGM ();
			for(int i=0;i<fxTable.GetSize ();i++)
				Singleton<CSoundMgr> .Instance.LoadFX (i);
		}
		else
		{
			Singleton<CSoundMgr> .Instance.ResetSoundObject();
			Singleton<CSoundMgr> .Instance.LoadSoundBgm(0, GameObject.Find ("MainCamera"));
			Singleton<CSoundMgr> .Instance.PlayBGM ();
		}
		
		//Game Loading Setup
		m_bGameLoading = false;
		m_fElapsedTimer = 0;
		async = null;
			
		//Char
		m_pCharSelect = new CCharSelect (GameObject.Find ("CHARPOSITION").transform);

		//Popup Mgr Init
		Singleton <CPopupMgr> .Instance.InitPopup(GameObject.Find ("UICAMERA/CAMERA").transform);

		//Plane Info
		UpdateInfo ();
		
	}
	
	//-------------------------------
	//Button Up Event Call Back 
	//-------------------------------
	public void SetStartBtnClickDelegate()
	{
		int indx = m_pCharSelect.GetAirplaneIndex ();
		Singleton <UserInfo.UserInfoItem> .Instance.UserInfoChange (indx, indx, indx,indx);

		if (GlobalData.g_bFirst)
						Application.LoadLevel ("Tutorial");
				else
						Application.LoadLevel ("StageSelect");

	}
	
	//-------------------------------
	//Game InGame Scene Loading
	//-------------------------------
	IEnumerator Loading()
	{
		async = Application.LoadLevelAsync("InGame");

		while (!async.isDone)
		{
			m_fElapsedTimer +=5;

			yield return true;

		}
	}
	
	//Game Main
	void Update()
	{
		if(Singleton<CPopupMgr>.Instance.ISPopup()){
			Singleton<CPopupMgr>.Instance.Update ();
			
			//Popup Touch
			Singleton<CPopupMgr>.Instance.PopupTouch();
			return;
		}
	
		if(Application.platform == RuntimePlatform.Android && Input.GetKeyUp(KeyCode.Escape) && !SceneBase.m_bBackKeyPress){ 
			#if UNITY_ANDROID
			AndroidActivity.GetInstance().GetCurActivity().Call("OnQuit", Singleton <GlobalTableMgr> .Instance.GetStringMgr().GetGameString("GAME_EXIT_MSG"));
			#endif
		}
		
		float ratioX = 1.0f;
		float ratioY = 1.0f;
		
		Vector2 mousePos = new Vector2(Input.mousePosition.x *ratioX ,Input.mousePosition.y*ratioY);
		m_vMousePos = new Vector2(Input.mousePosition.x*GlobalData.g_fBaseWidth/Screen.width ,Input.mousePosition.y*GlobalData.g_fBaseHeight/Screen.height);
		
		for(int i=0; i< Input.touchCount; i++){
			Touch ptouch = Input.GetTouch (i);
			mousePos = new Vector2(ptouch.position.x *ratioX ,ptouch.position.y*ratioY);
			if(ptouch.phase == TouchPhase.Began){		
				int idx = m_pUserInterface.MouseTouchBtnCheck(0, (int)mousePos.x,(int) mousePos.y,ptouch.fingerId);
			}
			else if(ptouch.phase == TouchPhase.Moved){
				int idx = m_pUserInterface.MouseTouchBtnCheck(1, (int)mousePos.x,(int) mousePos.y,ptouch.fingerId);
			}
			else if(ptouch.phase == TouchPhase.Ended || ptouch.phase == TouchPhase.Canceled){
				int idx = m_pUserInterface.MouseTouchBtnCheck(2, (int)mousePos.x,(int) mousePos.y,ptouch.fingerId);
			}
		}
	}

	public void OnDestroy()
	{
		m_pCharSelect.AllClear ();
		Singleton<CPopupMgr>.Instance.AllClear();

		Singleton<CSoundMgr> .Instance.StopBGM ();

		//Release UI
		m_pUserInterface.AllClearUI ();
		Singleton<UI.CUITextureMgr> .Instance.AllClear (); 

		//Destory
		Resources.UnloadUnusedAssets();
		Destroy(this);
		
	}
#region ANDROID_TOUCH_EVENT
	//-----------------------------
	//Player Control & Map Button Out
	//-----------------------------
	public override void OnAndroidTouchEvent(string szStr)
	{
		if(m_bGameLoading) return;

		char [] key = {'_'};
		string [] szToken = szStr.Split (key);

		int iType = System.Convert.ToInt32 (szToken [1]);
		
		int iTouchIdx = System.Convert.ToInt32 (szToken [2]);
		//-----------------------------------
		//Convert Screen Coordinate
		//-----------------------------------
		float fScreenX = (float)System.Convert.ToInt32 (szToken [3]);
		float fScreenY =  (float)System.Convert.ToInt32 (szToken [4]);

		float fPosX = fScreenX ;
		float fPosY = ((float)Screen.height)-fScreenY;


	}

	public void OnTouchEvent(int iType, int iTouchIndex, int iPosX, int iPosY)
	{
		//-----------------------------------
		//Convert Screen Coordinate
		//-----------------------------------
		float fWidthRatio  = GlobalData.g_fBaseWidth/Screen.width;
		float fHeightRatio = GlobalData.g_fBaseHeight/Screen.height;

		Vector2 mousePos = new Vector2((float)iPosX*fWidthRatio ,(float)iPosY*fHeightRatio);

		switch(iType)
		{
		case 0 ://--Began--
			int idx = m_pUserInterface.MouseTouchBtnCheck(0, (int)mousePos.x,(int) mousePos.y, iTouchIndex);
			break;
		case 1 :
			idx = m_pUserInterface.MouseTouchBtnCheck(1, (int)mousePos.x,(int) mousePos.y,iTouchIndex);
			break;
		case 2 :
			idx = m_pUserInterface.MouseTouchBtnCheck(2, (int)mousePos.x,(int) mousePos.y,iTouchIndex);
			break;
		}

	}

#endregion
}
