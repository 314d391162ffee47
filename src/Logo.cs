/*
 * Runs the logo scene: Start loads settings and, on the first run, tables and sounds, builds the
 * UI, starts Google Play sign-in and chains color animations over two logo images. Two pieces of
 * state decide when to go to MainMenu: m_iPass, set once a load result or sign-in failure arrives,
 * and m_bLogoEnd, set when the second logo animation finishes. Whichever comes last triggers the
 * LoadLevel, unless a popup is open. While a popup is open Update only drives the popup, pausing
 * the timer and animations.
 */
using UnityEngine;

class Logo : SceneBase
{
    /// <summary>
    /// 0 until a load attempt or sign-in failure, 1 after a load attempt, 2 after a sign-in
    /// failure; only zero versus nonzero is tested.
    /// </summary>
    int m_iPass = 0;
    bool m_bLogoEnd = false;
    CUserInterface m_pUserInterface = null;
    float m_fElapsedTimer = 0;

    CUIText m_pWarnning = null;
    public enum enUIImage
    {
        enIMG_BASE = 0
    };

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

    public override void InAppConsumeResult(string szString)
    {
    }

    public override void InAppInitResult(string szString)
    {
    }

    public override void InAppBuyItemResult(string strResult)
    {
    }

    void DelegateMsgDirectExit(int iFlag)
    {
        // The sign-in callback is unregistered before the scene is left.
        Singleton<GooglePlayGameService>.Instance.SetDelegateAuthenticate(null);
        Application.LoadLevel("MainMenu");
    }

    /// <summary>
    /// Raised when the logo has ended and 12 seconds have passed; once the popup is open, Update
    /// stops reaching this method while it remains.
    /// </summary>
    public void ExitLogo()
    {
        CPopupMessageBox objMsgBox = new CPopupMessageBox(enUIPopupMessageBox.enUIPopupMessageBox_CONFIRM);
        objMsgBox.SetDelegateMsgConfirm(DelegateMsgDirectExit);
        Singleton<CPopupMgr>.Instance.AddPopup(objMsgBox, "MessageBox", "Table/UI/ASHMessageBox");
        objMsgBox.SetString(Singleton<GlobalTableMgr>.Instance.GetStringMgr().GetGameString("POPUP_MSG_TITLE_ERROR"), Singleton<GlobalTableMgr>.Instance.GetStringMgr().GetGameString("AUTEN_GAME_FAIL"));

    }

    protected void BtnClickDelegateLoadGame()
    {
        m_iPass = 1;
        if (Singleton<UserInfo.UserInfoItem>.Instance.GetUserInfo().Load())
        {
            // If the logo is still animating, OnDelegateUIAnimateEventLogoDone_2 makes the move
            // later, since m_iPass is now 1.
            if (m_bLogoEnd == true)
            {
                Application.LoadLevel("MainMenu");
            }
        }
        else
        {
            CPopupMessageBox objMsgBox = new CPopupMessageBox(enUIPopupMessageBox.enUIPopupMessageBox_CONFIRM);
            objMsgBox.SetDelegateMsgConfirm(DelegateMsgBoxConfirm);
            Singleton<CPopupMgr>.Instance.AddPopup(objMsgBox, "MessageBox", "Table/UI/ASHMessageBox");
            objMsgBox.SetString(Singleton<GlobalTableMgr>.Instance.GetStringMgr().GetGameString("POPUP_MSG_TITLE_ERROR"), Singleton<GlobalTableMgr>.Instance.GetStringMgr().GetGameString("LOAD_GAME_FAIL"));
            return;
        }
    }

    void DelegateMsgBoxConfirm(int iFlag)
    {
        // After a failure the scene is left here only on a first run or once the logo has ended;
        // otherwise the logo-end handler leaves later.
        if (GlobalData.g_bFirst == true || m_bLogoEnd == true)
        {
            Application.LoadLevel("MainMenu");
        }
    }

    protected void OnDelegateLoadResult(bool bFlag)
    {
        m_iPass = 1;
        if (bFlag == true)
        {
            if (m_bLogoEnd == true)
            {
                Application.LoadLevel("MainMenu");
            }
        }
        else
        {
            CPopupMessageBox objMsgBox = new CPopupMessageBox(enUIPopupMessageBox.enUIPopupMessageBox_CONFIRM);
            objMsgBox.SetDelegateMsgConfirm(DelegateMsgBoxConfirm);
            Singleton<CPopupMgr>.Instance.AddPopup(objMsgBox, "MessageBox", "Table/UI/ASHMessageBox");
            objMsgBox.SetString(Singleton<GlobalTableMgr>.Instance.GetStringMgr().GetGameString("POPUP_MSG_TITLE_ERROR"), Singleton<GlobalTableMgr>.Instance.GetStringMgr().GetGameString("LOAD_GAME_FAIL"));
            return;
        }
    }

    void DelegateGooglePlayService(bool bIS)
    {
        if (bIS == true)
        {
            // On a first run a successful sign-in loads nothing and leaves m_iPass at 0.
            if (GlobalData.g_bFirst == false)
            {
                BtnClickDelegateLoadGame();
            }
        }
        else
        {
            m_iPass = 2;
            CPopupMessageBox objMsgBox = new CPopupMessageBox(enUIPopupMessageBox.enUIPopupMessageBox_CONFIRM);
            objMsgBox.SetDelegateMsgConfirm(DelegateMsgBoxConfirm);
            Singleton<CPopupMgr>.Instance.AddPopup(objMsgBox, "MessageBox", "Table/UI/ASHMessageBox");
            objMsgBox.SetString(Singleton<GlobalTableMgr>.Instance.GetStringMgr().GetGameString("POPUP_MSG_TITLE_ERROR"), Singleton<GlobalTableMgr>.Instance.GetStringMgr().GetGameString("AUTEN_GAME_FAIL"));
            return;
        }
    }
	// Use this for initialization
	void Start () {
        Application.targetFrameRate = 60;

        // A failed load marks the first run, and the Korean flag is cleared unless the system
        // language is Korean.
        if (Singleton<UserInfo.UserInfoItem>.Instance.Load() == false)
        {
            if (Application.systemLanguage != SystemLanguage.Korean)
            {
                UserInfo.CUserInfoOption.m_bKor = false;
            }
            GlobalData.g_bFirst = true;
        }

        bool bTableActive = Singleton<GlobalTableMgr>.Instance.GetTableActive();
        // Tables and sounds are set up only when the table manager is not yet active, so returning
        // to this scene does not load them again.
        if (bTableActive == false)
        {
            Singleton<GlobalTableMgr>.Instance.SetTableScript();
        }
    
        m_pUserInterface = new CUserInterface();
        m_pUserInterface.Init("UICAMERA", 0.0f);
        m_pUserInterface.LoadUI("Table/UI/ASHLogo");
        m_pWarnning = m_pUserInterface.AddTextFont(0, 0, CUIText.enTextFontType.enFont_SHADOW, (int)GlobalData.g_fBaseWidth / 2, 50, CMath.GetColor(255, 255, 255, 255), TextAnchor.MiddleCenter);
        m_pWarnning.SetString(Singleton<GlobalTableMgr>.Instance.GetStringMgr().GetGameString("LOGO_GOOGLE"));

        // The text stays hidden until the first logo sequence finishes.
        m_pWarnning.SetVisible(false);

        if (bTableActive == false)
        {
            
            SoundFXTable fxinfo = Singleton<GlobalTableMgr>.Instance.GetSoundInfoTableMgr().GetSoundFX();
            
            Singleton<CSoundMgr>.Instance.Init();
            for (int i = 0; i < fxinfo.GetSize() ; ++i)
            {
                Singleton<CSoundMgr>.Instance.LoadFX(i);
            }
        }

        Transform trans = GameObject.Find("UICAMERA/CAMERA").transform;
        Singleton<CPopupMgr>.Instance.InitPopup(trans);  
  
        if (Application.platform == RuntimePlatform.Android)
        {   
            string publicKey = "YOUR_GOOGLE_PLAY_LICENSE_PUBLIC_KEY";
            AndroidActivity.GetInstance().GetCurActivity().Call("InAppInit_U", new object[] { publicKey, false });
        }

        // Registered before Init, so whenever Init reports its result, DelegateGooglePlayService
        // receives it.
        Singleton<GooglePlayGameService>.Instance.SetDelegateAuthenticate(DelegateGooglePlayService);
        Singleton<GooglePlayGameService>.Instance.Init();


        CUIBase pBase = m_pUserInterface.GetUI(enUIType.enUIIMG, (int)enUIImage.enIMG_BASE);
        pBase.SetColor(CMath.GetColor(0, 255, 255, 255));

        CAnimationEventColor ObjFirst = null;
        CAnimationEventColor ObjVessel = null;
        CAnimationEventColor ObjFell = null;

        ObjFirst = new CAnimationEventColor();

        ObjFirst.AddEvent(new Vector2(0, 1), new Vector2(1, 1), CAnimationEventBase.enAnimationType.enANITYPE_VESSEL, pBase, 0, 0, 0.5f);
        ObjVessel = new CAnimationEventColor();
        ObjVessel.AddEvent(new Vector2(1, 1), new Vector2(1, 1), CAnimationEventBase.enAnimationType.enANITYPE_VESSEL, pBase, 0, 0, 1.0f);
        ObjFell = new CAnimationEventColor();
        ObjFell.AddEvent(new Vector2(1, 1), new Vector2(0, 1), CAnimationEventBase.enAnimationType.enANITYPE_VESSEL, pBase, 0, 0, 0.5f);

        //색상
        ObjVessel.NextEvent(ObjFell);

        // The chain runs ObjFirst, then ObjVessel, then ObjFell on the first image; the done
        // delegate set on ObjFirst starts the second image.
        ObjFirst.NextEvent(ObjVessel);
        Singleton<CUIAnimationEventMgr>.Instance.AddEvent(ObjFirst);
        ObjFirst.SetAnimateDoneDelegate(OnDelegateUIAnimateEventLogoDone_1);

        pBase = m_pUserInterface.GetUI(enUIType.enUIIMG, (int)enUIImage.enIMG_BASE + 1);
        // The second image is hidden until OnDelegateUIAnimateEventLogoDone_1 shows it.
        pBase.SetVisible(false);

        if (GlobalData.g_bFirst)
        {
            // On a first run the default data is saved at once.
            Singleton<UserInfo.UserInfoItem>.Instance.Save();
            Singleton<UserInfo.UserInfoItem>.Instance.GetUserInfo().Save();
        }
	}

    /// <summary>
    /// Hides the first image, then runs a two-step chain on the second and shows the warning text.
    /// </summary>
    void OnDelegateUIAnimateEventLogoDone_1(CUIBase p, int iIndex)
    {
        p.SetVisible(false);

        CUIBase pBase = m_pUserInterface.GetUI(enUIType.enUIIMG, (int)enUIImage.enIMG_BASE + 1);
        pBase.SetVisible(true);
        pBase.SetColor(CMath.GetColor(0, 255, 255, 255));
        CAnimationEventColor ObjFell = null;
        CAnimationEventColor ObjVessel = null;
        
        ObjFell = new CAnimationEventColor();
        ObjFell.AddEvent(new Vector2(0, 1), new Vector2(1, 1), CAnimationEventBase.enAnimationType.enANITYPE_VESSEL, pBase, 0, 0, 0.5f);
        ObjVessel = new CAnimationEventColor();
        ObjVessel.AddEvent(new Vector2(1, 1), new Vector2(1, 1), CAnimationEventBase.enAnimationType.enANITYPE_VESSEL, pBase, 0, 0, 1.0f);
       
        ObjFell.NextEvent(ObjVessel);
        
        Singleton<CUIAnimationEventMgr>.Instance.AddEvent(ObjFell);
        ObjFell.SetAnimateDoneDelegate(OnDelegateUIAnimateEventLogoDone_2);

        m_pWarnning.SetVisible(true);
    }

    void OnDelegateUIAnimateEventLogoDone_2(CUIBase p, int iIndex)
    {
        // Leaves only if a load result or sign-in failure has already set m_iPass and no popup is
        // open.
        m_bLogoEnd = true;
        if (m_iPass != 0)
        {
            if (Singleton<CPopupMgr>.Instance.ISPopup() == false)
            {
                Application.LoadLevel("MainMenu");
            }
        }
    }
	// Update is called once per frame
	void Update () 
    {
        // While a popup is open the timer does not advance and logo animations are frozen.
        if (Singleton<CPopupMgr>.Instance.ISPopup() == true)
        {
            Singleton<CPopupMgr>.Instance.Update();
            Singleton<CPopupMgr>.Instance.PopupTouch();
            return;
        }

        m_fElapsedTimer += Time.deltaTime;

        // The timer counts from scene start, excluding popup time, so ExitLogo can fire right
        // after the logo ends if 12 seconds have already passed.
        if (m_bLogoEnd == true && m_fElapsedTimer >= 12.0f)
        {
            ExitLogo();
            return;
        }
        Singleton<CUIAnimationEventMgr>.Instance.Update(Time.deltaTime);
	}

    public void OnDestroy()
    {
        // Clears the popup and animation managers, removes both cameras and the UI, then the
        // component itself.
        Singleton<CPopupMgr>.Instance.AllClear();
        Singleton<CUIAnimationEventMgr>.Instance.AllClear();

        GameObject.Destroy(GameObject.Find("MainCamera"));
        GameObject.Destroy(GameObject.Find("UICAMERA"));
        m_pUserInterface.AllClearUI();
        Singleton<UI.CUITextureMgr>.Instance.AllClear();
        Object.Destroy(this);
    }

}
