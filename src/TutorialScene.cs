/*
 * A Unity scene that steps the player through a fixed sequence of tutorial pages, each showing
 * body text from a language-specific table and, on some pages, a pulsing pointer over a UI area.
 * Start loads the tables and UI layout, wires the back and next buttons, creates the text labels,
 * caches the highlight areas, sets up sound and popups, then shows page zero. Next advances
 * m_iCurScript and UpdateString redraws pointer, title and body for that page; stepping past the
 * last page leaves for the StageSelect scene through the same handler as Back. Update runs UI
 * animations, gives an open popup exclusive input, and otherwise feeds touches to the UI's button
 * check.
 */
using UnityEngine;
using System;

internal class TutorialScene : SceneBase
{
	/// <summary>
	/// Values are the button indices passed to GetUI for the loaded layout.
	/// </summary>
	public enum enUIButton
	{
        enBTN_BACK = 0,
        enBTN_NEXT,
	}

	public enum enUIText
	{
        enTEXT_SCENE = 0,
        enTEXT_SCRIPTTITLE,
		enTEXT_SCRIPT,
	}

	/// <summary>
	/// Used as the image index of the pointer in GetUI, so it does not start at zero like the other
	/// enums.
	/// </summary>
	public enum enUIImage
	{
        enIMG_POINT = 4,
	}
	
	/// <summary>
	/// Area indices in the layout; enAREA_MAX sizes m_pUIArea, and the first three are read
	/// directly in Start rather than cached.
	/// </summary>
	public enum enUIArea
	{
        enAREA_SCENE = 0,
        enAREA_SCRIPTTITLE,
        enAREA_SCRIPT,
        enAREA_BOOST,
        enAREA_SHIELD,
        enAREA_ROCKET,
        enAREA_BULLET,
        enAREA_RADAR,
        enAREA_GAS,
        enAREA_MISSIONINFO,
        enAREA_AIRPLANE,
        enAREA_MAX,
	}

    /// <summary>
    /// Page order of the tutorial; each value is also the row index passed to the tutorial table's
    /// GetData, and enTS_END is one past the last page.
    /// </summary>
    public enum enTutorialSctipt
    {
        enTS_FIRST_GYRO = 0,
        enTS_GYRO_LEFT,
        enTS_GYRO_RIGHT,
        enTS_GYRO_UP,
        enTS_GYRO_DOWN,
        enTS_BTN_BOOST,
        enTS_BTN_SHILED,
        enTS_BTN_ROCKET,
        enTS_BTN_BULLET,
        enTS_BTN_RADAR,
        enTS_BTN_GAS,
        enTS_BTN_MISSIONINFO,
        enTS_GESTURE,
        enTS_FINAL,
        enTS_END,
    }

	
	private CUserInterface m_pUserInterface = null;
	/// <summary>
	/// Indexed by enUIArea; only enAREA_BOOST through enAREA_AIRPLANE are filled in Start, so lower
	/// entries stay null.
	/// </summary>
	private CUIArea[] m_pUIArea = new CUIArea[(int)enUIArea.enAREA_MAX];
    private CUIText m_pScriptTitle;
    private CUIText m_pScript;
    private CUIImage m_pCurSor;
    /// <summary>
    /// Current page; starts at enTS_FIRST_GYRO and only ever increases.
    /// </summary>
    private int m_iCurScript = 0;
    private TutorialTable m_pTutorialTbl = null;
	
	public TutorialScene()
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
        Application.Quit();
	}

    /// <summary>
    /// Builds two grow-and-shrink pulses on the pointer as four chained scale events between 1x1
    /// and 1.5x3; only e1 is handed to the manager, the rest run through the NextEvent links, so
    /// the links are made before registering.
    /// </summary>
    private void UpdateAni()
    {
        CAnimationEventScale e1 = new CAnimationEventScale();
        e1.AddEvent(new Vector2(1f, 1f), new Vector2(1.5f, 3f), CAnimationEventBase.enAnimationType.enANITYPE_LERP, m_pCurSor, 0f, 0f, 0.3f);

        CAnimationEventScale e2 = new CAnimationEventScale();
        e2.AddEvent(new Vector2(1.5f, 3f), new Vector2(1f, 1f), CAnimationEventBase.enAnimationType.enANITYPE_LERP, m_pCurSor, 0f, 0f, 0.3f);

        CAnimationEventScale e3 = new CAnimationEventScale();
        e3.AddEvent(new Vector2(1f, 1f), new Vector2(1.5f, 3f), CAnimationEventBase.enAnimationType.enANITYPE_LERP, m_pCurSor, 0f, 0f, 0.3f);
        
        CAnimationEventScale e4 = new CAnimationEventScale();
        e4.AddEvent(new Vector2(1.5f, 3f), new Vector2(1f, 1f), CAnimationEventBase.enAnimationType.enANITYPE_LERP, m_pCurSor, 0f, 0f, 0.3f);

        e3.NextEvent(e4);
        e2.NextEvent(e3);
        e1.NextEvent(e2);

        Singleton<CUIAnimationEventMgr>.Instance.AddEvent(e1);
    }

    /// <summary>
    /// Pages without a case (the four gyro directions, bullet's siblings aside) leave the pointer
    /// where it was, and the title changes only on five pages, so each page relies on the one
    /// before it. Example: page 6 (enTS_BTN_SHILED) moves the pointer to the shield area, while the
    /// title stays the one set on page 5 by enTS_BTN_BOOST.
    /// </summary>
    protected void UpdateString()
    {
        switch (m_iCurScript)
        {
            case (int)enTutorialSctipt.enTS_FIRST_GYRO:
                m_pCurSor.SetVisible(true);
                m_pCurSor.SetPos(m_pUIArea[(int)enUIArea.enAREA_AIRPLANE].GetPosX(), m_pUIArea[(int)enUIArea.enAREA_AIRPLANE].GetPosY());
                UpdateAni();
                m_pScriptTitle.SetString(Singleton<GlobalTableMgr>.Instance.GetStringMgr().GetGameString("TUTORIAL_FIRST_GYRO"));
                break;
            case (int)enTutorialSctipt.enTS_BTN_SHILED:
                m_pCurSor.SetVisible(true);
                m_pCurSor.SetPos(m_pUIArea[(int)enUIArea.enAREA_SHIELD].GetPosX(), m_pUIArea[(int)enUIArea.enAREA_SHIELD].GetPosY());
                UpdateAni();
                break;
            case (int)enTutorialSctipt.enTS_BTN_ROCKET:
                m_pCurSor.SetVisible(true);
                m_pCurSor.SetPos(m_pUIArea[(int)enUIArea.enAREA_ROCKET].GetPosX(), m_pUIArea[(int)enUIArea.enAREA_ROCKET].GetPosY());
                UpdateAni();
                break;
            case (int)enTutorialSctipt.enTS_BTN_BULLET:
                m_pCurSor.SetVisible(true);
                m_pCurSor.SetPos(m_pUIArea[(int)enUIArea.enAREA_BULLET].GetPosX(), m_pUIArea[(int)enUIArea.enAREA_BULLET].GetPosY());
                UpdateAni();
                break;
            case (int)enTutorialSctipt.enTS_BTN_GAS:
                m_pCurSor.SetVisible(true);
                m_pCurSor.SetPos(m_pUIArea[(int)enUIArea.enAREA_GAS].GetPosX(), m_pUIArea[(int)enUIArea.enAREA_GAS].GetPosY());
                UpdateAni();
                break;
            case (int)enTutorialSctipt.enTS_BTN_MISSIONINFO:
                m_pCurSor.SetVisible(true);
                m_pCurSor.SetPos(m_pUIArea[(int)enUIArea.enAREA_MISSIONINFO].GetPosX(), m_pUIArea[(int)enUIArea.enAREA_MISSIONINFO].GetPosY());
                UpdateAni();
                break;
            case (int)enTutorialSctipt.enTS_BTN_BOOST:
                m_pCurSor.SetVisible(true);
                m_pCurSor.SetPos(m_pUIArea[(int)enUIArea.enAREA_BOOST].GetPosX(), m_pUIArea[(int)enUIArea.enAREA_BOOST].GetPosY());
                UpdateAni();
                m_pScriptTitle.SetString(Singleton<GlobalTableMgr>.Instance.GetStringMgr().GetGameString("TUTORIAL_GAME_BTN"));
                break;
            case (int)enTutorialSctipt.enTS_BTN_RADAR:
                m_pCurSor.SetVisible(true);
                m_pCurSor.SetPos(m_pUIArea[(int)enUIArea.enAREA_RADAR].GetPosX(), m_pUIArea[(int)enUIArea.enAREA_RADAR].GetPosY());
                UpdateAni();
                m_pScriptTitle.SetString(Singleton<GlobalTableMgr>.Instance.GetStringMgr().GetGameString("TUTORIAL_GAME_INFO"));
                break;
            case (int)enTutorialSctipt.enTS_GESTURE:
                m_pCurSor.SetVisible(false);
                m_pScriptTitle.SetString(Singleton<GlobalTableMgr>.Instance.GetStringMgr().GetGameString("TUTORIAL_GAME_GESTURE"));
                break;
            // The pointer is not hidden here because page 12 (enTS_GESTURE) already hid it and
            // pages advance one at a time.
            case (int)enTutorialSctipt.enTS_FINAL:

                m_pScriptTitle.SetString(Singleton<GlobalTableMgr>.Instance.GetStringMgr().GetGameString("TUTORIAL_END"));
                break;
        }
       
        // Body text always comes from table row m_iCurScript, so the table needs a row for every
        // page from 0 to 13.
        m_pScript.SetString(m_pTutorialTbl.GetData(m_iCurScript).m_szString);
    }

	/// <summary>
	/// Shared exit path, also used by Next after the last page and by the Android Escape key.
	/// </summary>
	protected void BtnClickDelegateBack()
	{
        GlobalData.g_bFirst = false;
        Application.LoadLevel("StageSelect");
	}

    protected void BtnClickDelegateNext()
    {
        // Example: on page 13 (enTS_FINAL) Next yields 14, equal to enTS_END, so the scene leaves
        // before UpdateString could look up a row 14.
        ++m_iCurScript;

        if (m_iCurScript == (int)enTutorialSctipt.enTS_END)
        {
            BtnClickDelegateBack();
            return;
        }

        UpdateString();
    }

	
	// Use this for initialization
	void Start () {

        // The language option picks the Korean or English tutorial table under this prefix.
        string szPath = "Table/Android/";

        if (UserInfo.CUserInfoOption.m_bKor)
        {
            m_pTutorialTbl = new TutorialTable(szPath + "String/Kor/Tutorial");
        }
        else
        {
            m_pTutorialTbl = new TutorialTable(szPath + "String/Eng/Tutorial");
        }

        // Read once and used twice: here to load the global tables, and below to choose full sound
        // setup or only a sound object reset.
        bool tableActive = Singleton<GlobalTableMgr>.Instance.GetTableActive();

        if (false == tableActive)
        {
            Singleton<GlobalTableMgr>.Instance.SetTableScript();
        }

		// UI 설정		
		m_pUserInterface = new CUserInterface();
		m_pUserInterface.Init("UICAMERA", -9f);
		m_pUserInterface.LoadUI("Table/UI/ASHTutorial");			

        // Fetched before the first UpdateString, which positions and animates it.
        m_pCurSor = (CUIImage)m_pUserInterface.GetUI(enUIType.enUIIMG, (int)enUIImage.enIMG_POINT);

        //백버튼 등록
        CUIButtonEX pUIButton = (CUIButtonEX)m_pUserInterface.GetUI(enUIType.enUIBTN, (int)enUIButton.enBTN_BACK);
        pUIButton.SetButtonUpDelegate(BtnClickDelegateBack);

        // Label text and colour for the Next button come from the button string table entry.
        BtnStringTbl tbl = Singleton<GlobalTableMgr>.Instance.GetStringMgr().GetBtnString("BTN_TUTORIAL_NEXT");

        // Colour channels are passed in alpha, red, green, blue order.
        Color textColor = CMath.GetColor(tbl.m_iColorA, tbl.m_iColorR, tbl.m_iColorG, tbl.m_iColorB);

        pUIButton = (CUIButtonEX)m_pUserInterface.GetUI(enUIType.enUIBTN, (int)enUIButton.enBTN_NEXT);
        pUIButton.SetButtonUpDelegate(BtnClickDelegateNext);
        pUIButton.SetUIText(0, 1, CUIText.enTextFontType.enFont_SHADOW, textColor);
        pUIButton.GetUIText().SetString(tbl.szMsg);		

		// 문자열 위치 설정
        CUIBase pUIBase = m_pUserInterface.GetUI(enUIType.enUIAREA, (int)enUIArea.enAREA_SCENE);

        // The scene heading uses this entry's text and colour, and the same colour is reused for
        // the title and script labels below.
        tbl = Singleton<GlobalTableMgr>.Instance.GetStringMgr().GetBtnString("BTN_TUTORIAL_TUTORIAL");
        textColor = CMath.GetColor(tbl.m_iColorA, tbl.m_iColorR, tbl.m_iColorG, tbl.m_iColorB);
        CUIText pText = m_pUserInterface.AddTextFont(0, 1, CUIText.enTextFontType.enFont_SHADOW, (int)pUIBase.GetPosX(), (int)pUIBase.GetPosY(), textColor, TextAnchor.MiddleLeft);
        pText.SetString(tbl.szMsg);

        //스크립트 제목 셋팅
        pUIBase = m_pUserInterface.GetUI(enUIType.enUIAREA, (int)enUIArea.enAREA_SCRIPTTITLE);
        textColor = CMath.GetColor(tbl.m_iColorA, tbl.m_iColorR, tbl.m_iColorG, tbl.m_iColorB);
        m_pScriptTitle = m_pUserInterface.AddTextFont((int)enUIText.enTEXT_SCRIPTTITLE, 12, 
            CUIText.enTextFontType.enFont_SHADOW, (int)pUIBase.GetPosX(), (int)pUIBase.GetPosY(), textColor, TextAnchor.MiddleCenter);
        

        //스크립트 셋팅
        pUIBase = m_pUserInterface.GetUI(enUIType.enUIAREA, (int)enUIArea.enAREA_SCRIPT);
        textColor = CMath.GetColor(tbl.m_iColorA, tbl.m_iColorR, tbl.m_iColorG, tbl.m_iColorB);
        m_pScript = m_pUserInterface.AddTextFont((int)enUIText.enTEXT_SCRIPT,14, CUIText.enTextFontType.enFont_SHADOW, (int)pUIBase.GetPosX(), (int)pUIBase.GetPosY(), textColor, TextAnchor.MiddleLeft);

        // Caches only the highlight areas that UpdateString moves the pointer to.
        for (int i = (int)enUIArea.enAREA_BOOST; i < (int)enUIArea.enAREA_MAX; ++i)
        {
            CUIArea pGoal = (CUIArea)m_pUserInterface.GetUI(enUIType.enUIAREA, i);
            m_pUIArea[i] = pGoal;
        }


        if (false == tableActive)
        {
            // Full sound setup: initialise the manager, load background music onto the UICAMERA
            // object, play it, then load every effect listed in the sound table.
            SoundFXTable soundTable = Singleton<GlobalTableMgr>.Instance.GetSoundInfoTableMgr().GetSoundFX();
            //사운드 설정		
            Singleton<CSoundMgr>.Instance.Init();
            Singleton<CSoundMgr>.Instance.LoadSoundBgm(0, GameObject.Find("UICAMERA"));
            Singleton<CSoundMgr>.Instance.PlayBGM();

            for (int i = 0; i < soundTable.GetSize(); ++i)
            {
                Singleton<CSoundMgr>.Instance.LoadFX(i);
            }
        }
        else
        {
            //mono링크가 풀렸을 수 있으므로 사운드 오브젝트만 다시 셋팅
            Singleton<CSoundMgr>.Instance.ResetSoundObject();
            // When tables were already active only the sound objects are reset before the music is
            // loaded and played again.
            Singleton<CSoundMgr>.Instance.LoadSoundBgm(0, GameObject.Find("UICAMERA"));
            Singleton<CSoundMgr>.Instance.PlayBGM();
        }
        

        // 팝업 메니져 설정
        Transform pParent = GameObject.Find("UICAMERA/CAMERA").transform;

        // Popups are created under the UI camera's CAMERA child.
        Singleton<CPopupMgr>.Instance.InitPopup(pParent);


        // Shows page zero; needs the pointer, labels, area cache and table set up above.
        UpdateString();
	}
	
	// Update is called once per frame
	void Update ()
	{
		// Animations advance every frame, even while a popup holds input.
		Singleton<CUIAnimationEventMgr>.Instance.Update(Time.deltaTime);

        // An open popup takes all input for the frame, so buttons and Escape are ignored until it
        // closes.
        if (Singleton<CPopupMgr>.Instance.ISPopup())
        {
            Singleton<CPopupMgr>.Instance.Update();
            Singleton<CPopupMgr>.Instance.PopupTouch();
            return;
        }

		if(Application.platform == RuntimePlatform.Android)
		{
			if(Input.GetKeyUp(KeyCode.Escape) && false == Singleton<CPopupMgr>.Instance.ISPopup())
			{
				  BtnClickDelegateBack();
				  return;
			}
		}
		
		// Both ratios are 1, so touches pass through in raw screen pixels, unlike OnTouchEvent
		// which scales to the base resolution.
		float fWidthRatio = 1f;
		float fHeightRatio = 1f;			
		Vector2 v2MousePos = new Vector2(Input.mousePosition.x*fWidthRatio, (Input.mousePosition.y)*fHeightRatio);
		
		for(int i = 0; i<Input.touchCount; ++i)
		{
			Touch tch = Input.GetTouch(i);
			v2MousePos = new Vector2(tch.position.x*fWidthRatio, (tch.position.y)*fHeightRatio);
			
			// Touch phases map to check types 0 for began, 1 for moved and 2 for ended or
			// canceled; stationary touches are not forwarded.
			if(tch.phase == TouchPhase.Began)
			{
				int iResult = m_pUserInterface.MouseTouchBtnCheck(0, (int)v2MousePos.x, (int)v2MousePos.y, tch.fingerId);
			}
			else if(tch.phase == TouchPhase.Moved)
			{
				int iResult = m_pUserInterface.MouseTouchBtnCheck(1, (int)v2MousePos.x, (int)v2MousePos.y, tch.fingerId);
			}
			else if(tch.phase == TouchPhase.Ended || tch.phase == TouchPhase.Canceled)
			{				
				int iResult = m_pUserInterface.MouseTouchBtnCheck(2, (int)v2MousePos.x, (int)v2MousePos.y, tch.fingerId);
			}
		}				
	}
	
	/// <summary>
	/// Clears animations and popups, stops music, clears UI elements and textures, then releases
	/// unused assets and destroys this component.
	/// </summary>
	public void OnDestroy()
	{
        Singleton<CUIAnimationEventMgr>.Instance.AllClear();
		Singleton<CPopupMgr>.Instance.AllClear();
		
		// 사운드 종료
		Singleton<CSoundMgr>.Instance.StopBGM();
		
		// UI리스트 종료
		m_pUserInterface.AllClearUI();
		
		Singleton<UI.CUITextureMgr>.Instance.AllClear();
		
		// 메모리 정리
		Resources.UnloadUnusedAssets();
		UnityEngine.Object.Destroy(this);
	}

    /// <summary>
    /// Splits an underscore-separated message into type, index, x and y at tokens 1 to 4, flipping
    /// y against screen height; example "t_0_1_100_200" on a 1280-high screen gives iPosY 1080.
    /// Fewer than five tokens or non-numeric fields throw.
    /// </summary>
    public override void OnAndroidTouchEvent(string szStr)
    {
        string[] szToken = szStr.Split('_');
        int iType = Convert.ToInt32(szToken[1]);
        int iIndex = Convert.ToInt32(szToken[2]);
        int iPosX = Convert.ToInt32(szToken[3]);
        int iPosY = Screen.height - Convert.ToInt32(szToken[4]);
    }
	
	/// <summary>
	/// Scales device coordinates to the base resolution before the button check; example base width
	/// 720 on a 1440-wide screen gives ratio 0.5, so x 1000 becomes 500. Types other than 0, 1 and
	/// 2 are ignored.
	/// </summary>
	public void OnTouchEvent(int iType, int iTouchIndex, int iPosX, int iPosY)
	{		
		float fWidthRatio = GlobalData.g_fBaseWidth / Screen.width;
		float fHeightRatio = GlobalData.g_fBaseHeight / Screen.height;		
		
		Vector2 v2MousePos = new Vector2(iPosX*fWidthRatio, iPosY*fHeightRatio);
		
		switch(iType)
		{
			case 0:
			{
				int iResult = m_pUserInterface.MouseTouchBtnCheck(0, (int)v2MousePos.x, (int)v2MousePos.y, iTouchIndex);
				break;
			}
			case 1:
			{
				int iResult = m_pUserInterface.MouseTouchBtnCheck(1, (int)v2MousePos.x, (int)v2MousePos.y, iTouchIndex);
				break;
			}
			case 2:
			{
				int iResult = m_pUserInterface.MouseTouchBtnCheck(2, (int)v2MousePos.x, (int)v2MousePos.y, iTouchIndex);
				break;
			}
		}
	}
}
