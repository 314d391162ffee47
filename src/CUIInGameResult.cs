/*
 * Runs the end-of-mission result screen. The constructor loads a CUserInterface, adds label and
 * score texts, wires three buttons and hides everything. SetResultStart stores the four scores and
 * writes money, score, stars and destroyed units into the user info. It reports them to Google
 * Play Games and saves, both locally and through a saved game when authenticated. Meanwhile
 * animation-done delegates reveal the screen in order: top panel, result banner, each label with
 * its counting score, bottom panel, total count, then the buttons. Button handlers set
 * m_iNextAction and load the Loading or StageSelect scene, and Update must run every frame to
 * drive the interface and its touch input.
 */
using UnityEngine;

class CUIInGameResult
{
    /// <summary>
    /// The order of these values matters. The count-up chain steps from one label to the next by
    /// adding to the index. Each score text sits at its label index plus enTEXT_MISSION_SCORE (4).
    /// </summary>
    public enum enUITextFont
    {
        enTEXT_MISSION_BG = 0,
        enTEXT_DESTROY_BG,
        enTEXT_ITEM_BG,
        enTEXT_WEAPON_BG,
        enTEXT_MISSION_SCORE,
        enTEXT_DESTROY_SCORE,
        enTEXT_ITEM_SCORE,
        enTEXT_WEAPON_SCORE,
        enTEXT_TOTAL_SCORE,
    }

    /// <summary>
    /// Area indices into the loaded layout; the constructor reads only their positions, to place
    /// the texts it creates.
    /// </summary>
    public enum enUIArea
    {
        enArea_MISSION = 0,
        enArea_DESTROY,
        enArea_ITEM,
        enArea_WEAPON,
        enArea_SCORE,
    }

    /// <summary>
    /// Image indices into the loaded layout; the reveal chain shows them one after another.
    /// </summary>
    public enum enUIImage
    {
        enIMG_UP_BG = 0,
        enIMG_DOWN_BG,
        enIMG_MISSION_COMPLETE,
        enIMG_MISSION_TOTAL,
        enIMG_MISSION_FAIL,
    }

    /// <summary>
    /// Button indices into the loaded layout; each gets a string-table caption and a button-up
    /// handler in the constructor.
    /// </summary>
    public enum enUIBUTTON
    {
        enBtn_MAINMENU = 0,
        enBtn_RESTART,
        enBtn_NEXTMISSION,
    }

	/// <summary>
	/// Set to true at the end of SetResultStart; nothing shown here sets it back to false.
	/// </summary>
	public bool						m_bVisible;

	/// <summary>
	/// Owns every text, image and button of this screen; each lookup goes through it by type and
	/// enum index.
	/// </summary>
	protected CUserInterface		m_pUserInterface;

    /// <summary>
    /// Sum of the four part scores, clamped at 0 in SetResultStart; used both for the total
    /// count-up and for persistence.
    /// </summary>
    private int                     m_iTotalScore;
    private int                     m_iMissionScore;
    private int                     m_iDestroyScore;
    private int                     m_iItemScore;
    private int                     m_iWeaponScore;

    /// <summary>
    /// Decides which banner image is shown and whether the next-mission handler acts.
    /// </summary>
    private bool                    m_bMissionSuccess;

    /// <summary>
    /// Result of the ad module's InitAd, refreshed by SetAdFind; when true the button handlers load
    /// no scene themselves.
    /// </summary>
    private bool                    m_bAd;
    /// <summary>
    /// 2 means the Loading scene (next mission or restart) and 3 means the main menu;
    /// OnDelegateGameEnd treats any value other than 2 as StageSelect.
    /// </summary>
    private int                     m_iNextAction;
    private bool                    m_bSave;

	public CUIInGameResult( string szName, float fDepth )
	{
		m_pUserInterface = new CUserInterface();

		// The interface must be initialised with its camera and depth before LoadUI, because every
		// GetUI lookup below depends on the loaded layout.
		m_pUserInterface.Init("UICAMERA",fDepth);
		m_pUserInterface.LoadUI(szName);

        //////////////////////////////////////////////////////////////////////////
        // Text 초기화
        CUIBase head = m_pUserInterface.GetUI(enUIType.enUIAREA, (int)enUIArea.enArea_MISSION);
        // The score area supplies the shared X column for the part scores (its X plus 150, each on
        // its label's row) and the position of the total (its X plus 100, its own Y).
        CUIBase Score = m_pUserInterface.GetUI(enUIType.enUIAREA, (int)enUIArea.enArea_SCORE);

        // CMath.GetColor takes alpha first, as the button colours below show, so this is opaque
        // black for labels; the score texts use opaque dark grey.
        Color BaseColor = CMath.GetColor(255, 0, 0, 0);
        // Text IDs come from enUITextFont, so the animation chain can later find each label and
        // its score by index arithmetic.
        CUIText pText = m_pUserInterface.AddTextFont((int)enUITextFont.enTEXT_MISSION_BG, 1, CUIText.enTextFontType.enFont_SHADOW, (int)head.GetPosX(), (int)head.GetPosY(), BaseColor, TextAnchor.MiddleLeft);
        pText.SetString(Singleton<GlobalTableMgr>.Instance.GetStringMgr().GetGameString("GAME_RESULT_MISSION_PRIZE"));

        BaseColor = CMath.GetColor(255, 23, 23, 23);
        pText = m_pUserInterface.AddTextFont((int)enUITextFont.enTEXT_MISSION_SCORE, 1, CUIText.enTextFontType.enFont_SHADOW, (int)Score.GetPosX() + 150, (int)head.GetPosY(), BaseColor, TextAnchor.MiddleLeft);
        // Each score starts as "0" and is later counted up by an animation.
        pText.SetString("0");

        head = m_pUserInterface.GetUI(enUIType.enUIAREA, (int)enUIArea.enArea_DESTROY);

        BaseColor = CMath.GetColor(255, 0, 0, 0);
        pText = m_pUserInterface.AddTextFont((int)enUITextFont.enTEXT_DESTROY_BG, 1, CUIText.enTextFontType.enFont_SHADOW, (int)head.GetPosX(), (int)head.GetPosY(), BaseColor, TextAnchor.MiddleLeft);
        pText.SetString(Singleton<GlobalTableMgr>.Instance.GetStringMgr().GetGameString("GAME_RESULT_DESTROY_PRIZE"));

        BaseColor = CMath.GetColor(255, 23, 23, 23);
        pText = m_pUserInterface.AddTextFont((int)enUITextFont.enTEXT_DESTROY_SCORE, 1, CUIText.enTextFontType.enFont_SHADOW, (int)Score.GetPosX() + 150, (int)head.GetPosY(), BaseColor, TextAnchor.MiddleLeft);
        pText.SetString("0");

        head = m_pUserInterface.GetUI(enUIType.enUIAREA, (int)enUIArea.enArea_ITEM);

        BaseColor = CMath.GetColor(255, 0, 0, 0);
        pText = m_pUserInterface.AddTextFont((int)enUITextFont.enTEXT_ITEM_BG, 1, CUIText.enTextFontType.enFont_SHADOW, (int)head.GetPosX(), (int)head.GetPosY(), BaseColor, TextAnchor.MiddleLeft);
        pText.SetString(Singleton<GlobalTableMgr>.Instance.GetStringMgr().GetGameString("GAME_RESULT_GET_ITEM"));

        BaseColor = CMath.GetColor(255, 23, 23, 23);
        pText = m_pUserInterface.AddTextFont((int)enUITextFont.enTEXT_ITEM_SCORE, 1, CUIText.enTextFontType.enFont_SHADOW, (int)Score.GetPosX() + 150, (int)head.GetPosY(), BaseColor, TextAnchor.MiddleLeft);
        pText.SetString("0");

        head = m_pUserInterface.GetUI(enUIType.enUIAREA, (int)enUIArea.enArea_WEAPON);

        BaseColor = CMath.GetColor(255, 0, 0, 0);
        pText = m_pUserInterface.AddTextFont((int)enUITextFont.enTEXT_WEAPON_BG, 1, CUIText.enTextFontType.enFont_SHADOW, (int)head.GetPosX(), (int)head.GetPosY(), BaseColor, TextAnchor.MiddleLeft);
        pText.SetString(Singleton<GlobalTableMgr>.Instance.GetStringMgr().GetGameString("GAME_RESULT_WEAPON_ITEM"));

        BaseColor = CMath.GetColor(255, 23, 23, 23);
        pText = m_pUserInterface.AddTextFont((int)enUITextFont.enTEXT_WEAPON_SCORE, 1, CUIText.enTextFontType.enFont_SHADOW, (int)Score.GetPosX() + 150, (int)head.GetPosY(), BaseColor, TextAnchor.MiddleLeft);
        pText.SetString("0");

        BaseColor = CMath.GetColor(255, 23, 23, 23);
        // The total sits apart from the four rows and is enlarged to scale 1.8, the value its
        // final pulse returns to.
        pText = m_pUserInterface.AddTextFont((int)enUITextFont.enTEXT_TOTAL_SCORE, 1, CUIText.enTextFontType.enFont_SHADOW, (int)Score.GetPosX() + 100, (int)Score.GetPosY(), BaseColor, TextAnchor.MiddleLeft);
        pText.SetScale(1.8f);
        pText.SetString("0");

        //////////////////////////////////////////////////////////////////////////
        // Button 초기화

        BtnStringTbl btnstring = Singleton<GlobalTableMgr>.Instance.GetStringMgr().GetBtnString("BTN_RESULT_MAINMENU");
        // The explicit cast throws if the layout's button at this index is not a CUIButtonEX.
        CUIButtonEX pBtn = (CUIButtonEX) m_pUserInterface.GetUI(enUIType.enUIBTN, (int)enUIBUTTON.enBtn_MAINMENU);
        // Colour, font and caption come from the button string table, so a missing key here fails
        // before any handler is wired.
        BaseColor = CMath.GetColor(btnstring.m_iColorA, btnstring.m_iColorR, btnstring.m_iColorG, btnstring.m_iColorB);
        pBtn.SetUIText(0, btnstring.m_iFont, CUIText.enTextFontType.enFont_SHADOW, BaseColor);
        pBtn.GetUIText().SetString(btnstring.szMsg);
        // Handlers fire on button up, so they come through the MTT_TOUCH_UP path in Update.
        pBtn.SetButtonUpDelegate(SetMainMenuBtnClickDelegate);

        btnstring = Singleton<GlobalTableMgr>.Instance.GetStringMgr().GetBtnString("BTN_RESULT_RESTRAT");
        pBtn = (CUIButtonEX)m_pUserInterface.GetUI(enUIType.enUIBTN, (int)enUIBUTTON.enBtn_RESTART);
        BaseColor = CMath.GetColor(btnstring.m_iColorA, btnstring.m_iColorR, btnstring.m_iColorG, btnstring.m_iColorB);
        pBtn.SetUIText(0, btnstring.m_iFont, CUIText.enTextFontType.enFont_SHADOW, BaseColor);
        pBtn.GetUIText().SetString(btnstring.szMsg);
        pBtn.SetButtonUpDelegate(SetRestartBtnClickDelegate);

        btnstring = Singleton<GlobalTableMgr>.Instance.GetStringMgr().GetBtnString("BTN_RESULT_NEXTMISSION");
        pBtn = (CUIButtonEX)m_pUserInterface.GetUI(enUIType.enUIBTN, (int)enUIBUTTON.enBtn_NEXTMISSION);
        BaseColor = CMath.GetColor(btnstring.m_iColorA, btnstring.m_iColorR, btnstring.m_iColorG, btnstring.m_iColorB);
        pBtn.SetUIText(0, btnstring.m_iFont, CUIText.enTextFontType.enFont_SHADOW, BaseColor);
        pBtn.GetUIText().SetString(btnstring.szMsg);
        pBtn.SetButtonUpDelegate(SetNextMissionBtnClickDelegate);

        // The screen stays hidden until SetResultStart makes it visible.
        m_pUserInterface.SetVisible(false);

        m_bMissionSuccess = false;
	}

    /// <summary>
    /// Uses a 5 second lerp with no target and zero vectors purely as a timer; its done delegate
    /// then loads the next scene.
    /// </summary>
    private void OnDelegateADEnd(int iFlag)
    {
        CAnimationEventBase ani = new CAnimationEventBase();
        ani.AddEvent(Vector2.zero, Vector2.zero, CAnimationEventBase.enAnimationType.enANITYPE_LERP, null, 0, 0.0f, 5.0f);
        ani.SetAnimateDoneDelegate(OnDelegateGameEnd);
        Singleton<CUIAnimationEventMgr>.Instance.AddEvent(ani);

        // Text index 0 is the mission label (enTEXT_MISSION_BG), so this overwrites that label's
        // caption.
        CUIText pText = (CUIText)m_pUserInterface.GetUI(enUIType.enUITEXT, 0);
        pText.SetString("OnDelegateADEnd");
    }

    /// <summary>
    /// Ends the screen by loading a scene chosen by m_iNextAction, for example 2 gives "Loading"
    /// and 3 gives "StageSelect".
    /// </summary>
    private void OnDelegateGameEnd(CUIBase p, int iFlag)
    {
        // Clears the service callback before leaving, so a late save result no longer calls into
        // this object.
        Singleton<GooglePlayGameService>.Instance.SetDelegateServiceEvent(null);

        if (m_iNextAction == 2)
        {
            Application.LoadLevel("Loading");
        }
        else
        {
            Application.LoadLevel("StageSelect");
        }
    }

    public void AllClear()
    {
        m_pUserInterface.AllClearUI();
    }

    /// <summary>
    /// The saved-game open only starts when already authenticated, and its result arrives later
    /// through OnDelegateSaveResult; the local user-info save runs in every case.
    /// </summary>
    protected void BtnClickDelegateSaveGame()
    {
        m_bSave = true;
        if (Singleton<GooglePlayGameService>.Instance.m_bAuthenticate)
        {
            Singleton<GooglePlayGameService>.Instance.SetDelegateServiceEvent(OnDelegateSaveResult);
            Singleton<GooglePlayGameService>.Instance.OpenSavedGame("AirShip_Hunter_SAVE");
        }

        Singleton<UserInfo.UserInfoItem>.Instance.GetUserInfo().Save();
    }

    /// <summary>
    /// Retries the save after a successful authentication; a false result does nothing.
    /// </summary>
    protected void OnDelegateSaveAuthenticatResult(bool bFlag)
    {
        if (bFlag)
        {
            BtnClickDelegateSaveGame();
        }
    }

    /// <summary>
    /// Only failure is acted on: a confirm popup with the save-error title and message; success
    /// does nothing.
    /// </summary>
    protected void OnDelegateSaveResult(bool bFlag)
    {
        if (bFlag == false)
        {
            // 에러시 에러 팝업 창 띠우기
            CPopupMessageBox pPopupMessageBox = new CPopupMessageBox(enUIPopupMessageBox.enUIPopupMessageBox_CONFIRM);
            Singleton<CPopupMgr>.Instance.AddPopup(pPopupMessageBox, "MessageBox", "Table/UI/ASHMessageBox");
            pPopupMessageBox.SetString(Singleton<GlobalTableMgr>.Instance.GetStringMgr().GetGameString("POPUP_MSG_TITLE_ERROR_SAVE"), Singleton<GlobalTableMgr>.Instance.GetStringMgr().GetGameString("SAVE_GAME_FAIL"));
        }
        else
        {
        }
    }


    /// <summary>
    /// The two conditions that make SetResultStart hide this button (failure, or map index 29) also
    /// make this handler return without acting.
    /// </summary>
    public void SetNextMissionBtnClickDelegate()
    {
        if (m_bMissionSuccess == false)
            return;

        if (Singleton<CInGameStageMgr>.Instance.GetMapIndex() == 29)
            return;

        m_iNextAction = 2;
        // SetAdFind must run before the check below, because m_bAd holds the previous result
        // otherwise.
        SetAdFind();

        if (m_bAd == true)
        {
            
        }
        else
        {
            // The stage index is advanced before loading; restart loads the same scene without
            // this increment.
            Singleton<UserInfo.UserInfoItem>.Instance.GetUserInfo().m_iStageIndex++;
            Singleton<GooglePlayGameService>.Instance.SetDelegateServiceEvent(null);
            Application.LoadLevel("Loading");
        }
    }

    /// <summary>
    /// Records action 3 so that, if the scene change comes through OnDelegateGameEnd, StageSelect
    /// is chosen.
    /// </summary>
    public void SetMainMenuBtnClickDelegate()
    {
        m_iNextAction = 3;
        SetAdFind();

        if (m_bAd == true)
        {
            
        }
        else
        {
            Singleton<GooglePlayGameService>.Instance.SetDelegateServiceEvent(null);
            Application.LoadLevel("StageSelect");
        }
    }

    /// <summary>
    /// Updates m_bAd only when the ad module exists; otherwise it keeps its last value, which is
    /// false on first use.
    /// </summary>
    void SetAdFind()
    {
        if (Singleton<CInGameStageMgr>.Instance.GetGoogleAdMob() != null)
        {
            m_bAd = Singleton<CInGameStageMgr>.Instance.GetGoogleAdMob().InitAd();
        }
    }

    /// <summary>
    /// Writes one successful run into the user info, then reports the updated totals to Google Play
    /// Games.
    /// </summary>
    public void SaveMissionScore()
    {
        int iMissionIndex = Singleton<CInGameStageMgr>.Instance.GetMapIndex();

        // 획득한 돈을 셋팅한다.
        long lTotalMoney = Singleton<UserInfo.UserInfoItem>.Instance.GetUserInfo().GetMissionMoney();
        // Money earned is the stage's mission money plus the destroy and mission scores from the
        // mission info, not the parameters given to SetResultStart.
        long lDestroyMoney = Singleton<CInGameStageMgr>.Instance.GetMissionMoney() + Singleton<CInGameStageMgr>.Instance.GetInGameMissionInfoMgr().GetDestroyScore() + Singleton<CInGameStageMgr>.Instance.GetInGameMissionInfoMgr().GetMissionScore();
        // The earned sum is doubled before adding, e.g. stored 1000 with 50 + 30 + 20 earned gives
        // 1000 + 100 * 2 = 1200.
        Singleton<UserInfo.UserInfoItem>.Instance.GetUserInfo().SetMissionMoney(lTotalMoney + (lDestroyMoney * 2));

        // 총 점수를 합산한다.
        long lTotalScore = Singleton<UserInfo.UserInfoItem>.Instance.GetUserInfo().GetTotalScore();
        // Adds this run's clamped total, so a negative part score never lowers the stored total
        // below its previous value.
        Singleton<UserInfo.UserInfoItem>.Instance.GetUserInfo().SetTotalScore(lTotalScore + m_iTotalScore);

        // 별 총갯수
        int iTotalStarPoint = Singleton<UserInfo.UserInfoItem>.Instance.GetUserInfo().GetStarPoint();
        Singleton<UserInfo.UserInfoItem>.Instance.GetUserInfo().SetStarPoint( iTotalStarPoint + Singleton<CInGameStageMgr>.Instance.GetBounusStarPoint());

        // 획득한 스테이지 점수를 수정한다.
        Singleton<UserInfo.UserInfoItem>.Instance.GetUserInfo().SetMissionClearInfo(
            iMissionIndex,
            true,
            m_iTotalScore
            );

        // 파괴한 적기를 셋팅한다.
        int iDestroyShip = Singleton<UserInfo.UserInfoItem>.Instance.GetUserInfo().GetDestroyUnit();
        Singleton<UserInfo.UserInfoItem>.Instance.GetUserInfo().SetDestroyUnit(iDestroyShip + Singleton<CInGameStageMgr>.Instance.GetInGameMissionInfoMgr().GetDestroyNpcScore());
       
        Singleton<GooglePlayGameService>.Instance.ReportDestroyUnitScore(Singleton<UserInfo.UserInfoItem>.Instance.GetUserInfo().GetDestroyUnit());
        Singleton<GooglePlayGameService>.Instance.ReportTotalScore(Singleton<UserInfo.UserInfoItem>.Instance.GetUserInfo().GetTotalScore());
        // The mission score is read back after SetMissionClearInfo has stored this run, so the
        // report uses the value the user info now holds.
        Singleton<GooglePlayGameService>.Instance.ReportMissionScore(iMissionIndex, Singleton<UserInfo.UserInfoItem>.Instance.GetUserInfo().GetMissionScore(iMissionIndex));
    }

    /// <summary>
    /// Like next mission it records action 2, but it loads "Loading" without advancing the stage
    /// index.
    /// </summary>
    public void SetRestartBtnClickDelegate()
    {
        m_iNextAction = 2;
        SetAdFind();

        if (m_bAd == true)
        {
            
        }
        else
        {
            Singleton<GooglePlayGameService>.Instance.SetDelegateServiceEvent(null);
            Application.LoadLevel("Loading");
        }
    }

	/// <summary>
	/// Entry point of the result screen: must be called once after construction; it sets up the
	/// state the animation delegates read and starts the reveal chain.
	/// </summary>
	public void SetResultStart( bool bSuccess, int iMissionScore, int iDestroyScore, int iItemScore, int iWeaponScore )
	{
        m_pUserInterface.SetVisible(true);
        m_bMissionSuccess = bSuccess;

        // Only the total is clamped; e.g. 300 + (-500) + 0 + 0 = -200 becomes 0, while the part
        // fields keep their values for their own count-ups.
        m_iTotalScore = iMissionScore + iDestroyScore + iItemScore + iWeaponScore;
        m_iMissionScore = iMissionScore;
        m_iDestroyScore = iDestroyScore;
        m_iItemScore = iItemScore;
        m_iWeaponScore = iWeaponScore;

        if (m_iTotalScore < 0)
            m_iTotalScore = 0;

        // Failure or map index 29 hides the next-mission button; its text colour is set before
        // hiding.
        if (!m_bMissionSuccess
            || Singleton<CInGameStageMgr>.Instance.GetMapIndex() == 29)
        {
            Color BaseColor = CMath.GetColor(225, 225, 225, 225);
            CUIButtonEX pBtn = (CUIButtonEX)m_pUserInterface.GetUI(enUIType.enUIBTN, (int)enUIBUTTON.enBtn_NEXTMISSION);
            pBtn.GetUIText().SetColor(BaseColor);
            pBtn.SetVisible(false);

            
        }

        CUIBase pMirror = m_pUserInterface.GetUI(enUIType.enUIIMG, (int)enUIImage.enIMG_UP_BG);
        pMirror.SetVisible(true);
        // Hides the banner that does not match the result; OnDelegateUIAnimationUPBG later shows
        // the matching one.
        if (m_bMissionSuccess)
        {
            m_pUserInterface.GetUI(enUIType.enUIIMG, (int)enUIImage.enIMG_MISSION_FAIL).SetVisible(false);
        }
        else
        {
            m_pUserInterface.GetUI(enUIType.enUIIMG, (int)enUIImage.enIMG_MISSION_COMPLETE).SetVisible(false);
        }
        CAnimationEventPosition pAni1 = new CAnimationEventPosition();
        // Slides the top panel in from fully off the left edge past its resting X by 100 in 0.3 s,
        // then back to rest in 0.2 s; e.g. rest X 200 and width 400 go from -400 to 300 to 200.
        pAni1.AddEvent(new Vector2(-pMirror.GetWidth(), pMirror.GetPosY()),
            new Vector2(pMirror.GetPosX() + 100.0f, pMirror.GetPosY()), 
            CAnimationEventBase.enAnimationType.enANITYPE_LERP, pMirror, 0, 0, 0.3f);
        // The done delegate sits on the first leg, so the banner starts while the panel is still
        // settling.
        pAni1.SetAnimateDoneDelegate(OnDelegateUIAnimationUPBG);

        CAnimationEventPosition pAni2 = new CAnimationEventPosition();
        pAni2.AddEvent(new Vector2(pMirror.GetPosX() + 100.0f, pMirror.GetPosY()),
            new Vector2(pMirror.GetPosX(),
            pMirror.GetPosY()),
            CAnimationEventBase.enAnimationType.enANITYPE_LERP, pMirror, 0, 0, 0.2f);

        pAni1.NextEvent(pAni2);
        // Both legs are built from the resting position before the panel is moved off-screen, so
        // they capture the right end point and the panel does not flash at rest first.
        Singleton<CUIAnimationEventMgr>.Instance.AddEvent(pAni1);

        // 위치를 멀리 보낸다.
        pMirror.SetPos(-pMirror.GetWidth(), pMirror.GetPosY());

        // Persistence happens at once, not after the animation; a failed mission only adds
        // destroyed units and reports that count.
        if (m_bMissionSuccess)
        {
            SaveMissionScore();
        }
        else
        {
            // 파괴한 적기를 셋팅한다.
            int iDestroyShip = Singleton<UserInfo.UserInfoItem>.Instance.GetUserInfo().GetDestroyUnit();
            Singleton<UserInfo.UserInfoItem>.Instance.GetUserInfo().SetDestroyUnit(iDestroyShip + Singleton<CInGameStageMgr>.Instance.GetInGameMissionInfoMgr().GetDestroyNpcScore());

            Singleton<GooglePlayGameService>.Instance.ReportDestroyUnitScore(Singleton<UserInfo.UserInfoItem>.Instance.GetUserInfo().GetDestroyUnit());
        }

        m_bVisible = true;

        // Saving comes after the user info updates above, so the save includes this run.
        BtnClickDelegateSaveGame();
	}

    /// <summary>
    /// Shows the banner matching the result and slides it in from beyond the right edge (base width
    /// plus its width) to 50 left of rest, then back to rest.
    /// </summary>
    private void OnDelegateUIAnimationUPBG(CUIBase p, int iIndex)
    {
        CUIBase pMirror = null;
        if (m_bMissionSuccess)
        {
            pMirror = m_pUserInterface.GetUI(enUIType.enUIIMG, (int)enUIImage.enIMG_MISSION_COMPLETE);
        }
        else
        {
            pMirror = m_pUserInterface.GetUI(enUIType.enUIIMG, (int)enUIImage.enIMG_MISSION_FAIL);
        }
        pMirror.SetVisible(true);

        CAnimationEventPosition pAni1 = new CAnimationEventPosition();
        pAni1.AddEvent(new Vector2(GlobalData.g_fBaseWidth + pMirror.GetWidth(), pMirror.GetPosY()),
            new Vector2(pMirror.GetPosX() - 50.0f, pMirror.GetPosY()),
            CAnimationEventBase.enAnimationType.enANITYPE_LERP, pMirror, 0, 0, 0.3f);
        // The end of this first leg starts the label chain with the mission label.
        pAni1.SetAnimateDoneDelegate(OnDelegateUIAnimationMissionComplete);

        CAnimationEventPosition pAni2 = new CAnimationEventPosition();
        pAni2.AddEvent(new Vector2(pMirror.GetPosX() - 50.0f, pMirror.GetPosY()),
            new Vector2(pMirror.GetPosX(),
            pMirror.GetPosY()),
            CAnimationEventBase.enAnimationType.enANITYPE_LERP, pMirror, 0, 0, 0.2f);

        pAni1.NextEvent(pAni2);
        // As with the top panel, the end points are captured before this off-screen move and the
        // chain is queued after it.
        pMirror.SetPos(GlobalData.g_fBaseWidth + pMirror.GetWidth(), pMirror.GetPosY());
        Singleton<CUIAnimationEventMgr>.Instance.AddEvent(pAni1);
    }

    /// <summary>
    /// Shows the mission label and runs a 0.2 s scale from 1 to 1, which changes nothing visibly
    /// and only delays the chain; its done delegate passes the label on as p.
    /// </summary>
    private void OnDelegateUIAnimationMissionComplete(CUIBase p, int iIndex)
    {
        CUIBase pMirror = m_pUserInterface.GetUI(enUIType.enUITEXT, (int)enUITextFont.enTEXT_MISSION_BG);
        pMirror.SetVisible(true);

        CAnimationEventScale pAni1 = new CAnimationEventScale();
        pAni1.AddEvent(new Vector2(1.0f, 1.0f), new Vector2(1.0f, 1.0f), CAnimationEventBase.enAnimationType.enANITYPE_LERP, pMirror, 0, 0, 0.2f);
        pAni1.SetAnimateDoneDelegate(OnDelegateUIAnimationTextCount);
        Singleton<CUIAnimationEventMgr>.Instance.AddEvent(pAni1);
    }

    /// <summary>
    /// Called with each label in turn (indices 0 to 3) as p: it pulses p, counts up p's score text
    /// at index p + 4 and, except for the last label, reveals the next label and schedules itself
    /// for it.
    /// </summary>
    private void OnDelegateUIAnimationTextCount(CUIBase p, int iIndexX)
    {
        // The weapon label is the last in the chain, so it queues no further label and instead
        // hands over to the bottom panel.
        if (p.GetIndex() == (int)enUITextFont.enTEXT_WEAPON_BG)
        {
            CAnimationEventScale pAniA = new CAnimationEventScale();
            pAniA.AddEvent(new Vector2(1.0f, 1.0f), new Vector2(1.4f, 1.0f), CAnimationEventBase.enAnimationType.enANITYPE_LERP, p, 0, 0, 0.2f);

            CAnimationEventScale pAni1 = new CAnimationEventScale();
            pAni1.AddEvent(new Vector2(1.4f, 1.0f), new Vector2(1.0f, 1.0f), CAnimationEventBase.enAnimationType.enANITYPE_LERP, p, 0, 0, 0.2f);
            pAniA.NextEvent(pAni1);
            Singleton<CUIAnimationEventMgr>.Instance.AddEvent(pAniA);
            // Weapon label 3 plus 4 is text 7, the weapon score.
            CUIBase pMirror = m_pUserInterface.GetUI(enUIType.enUITEXT, p.GetIndex() + (int)enUITextFont.enTEXT_MISSION_SCORE);
            pMirror.SetVisible(true);

            CAnimationEventTextCount pAni2 = new CAnimationEventTextCount();
            // The end vector's x carries the count target; the count takes 2.0 s.
            pAni2.AddEvent(new Vector2(0.0f, 0.0f), new Vector2(m_iWeaponScore, 1.0f), CAnimationEventBase.enAnimationType.enANITYPE_VESSEL, pMirror, 0, 0, 2.0f);
           
            CAnimationEventScale pAni5 = new CAnimationEventScale();
            pAni5.AddEvent(new Vector2(1.0f, 3.0f), new Vector2(1.2f, 3.0f), CAnimationEventBase.enAnimationType.enANITYPE_LERP, pMirror, 0, 0, 0.1f);
            
            CAnimationEventScale pAni3 = new CAnimationEventScale();
            pAni3.AddEvent(new Vector2(1.2f, 3.0f), new Vector2(1.0f, 1.0f), CAnimationEventBase.enAnimationType.enANITYPE_LERP, pMirror, 0, 0, 0.1f);
            pAni5.NextEvent(pAni3);
            
            // The count event's done delegate, not the pulse after it, starts the bottom panel.
            pAni2.SetAnimateDoneDelegate(OnDelegateUIAnimationMiniScoreEnd);
            
            pAni2.NextEvent(pAni5);

            Singleton<CUIAnimationEventMgr>.Instance.AddEvent(pAni2);
        }
        else
        {
            // The next label is p + 1, e.g. mission 0 gives destroy 1 and item 2 gives weapon 3.
            CUIBase pMirror = m_pUserInterface.GetUI(enUIType.enUITEXT, p.GetIndex() + (int)enUITextFont.enTEXT_DESTROY_BG);
            pMirror.SetVisible(true);
            CAnimationEventScale pAni = new CAnimationEventScale();
            // A 0.4 s no-change scale acts as a delay before the next label, so each 2.0 s count
            // still runs while the following labels start theirs.
            pAni.AddEvent(new Vector2(1.0f, 1.0f), new Vector2(1.0f, 1.0f), CAnimationEventBase.enAnimationType.enANITYPE_LERP, pMirror, 0, 0, 0.4f);
            pAni.SetAnimateDoneDelegate(OnDelegateUIAnimationTextCount);
            Singleton<CUIAnimationEventMgr>.Instance.AddEvent(pAni);

            CAnimationEventScale pAni1 = new CAnimationEventScale();
            pAni1.AddEvent(new Vector2(1.0f, 1.0f), new Vector2(1.4f, 1.0f), CAnimationEventBase.enAnimationType.enANITYPE_LERP, p, 0, 0, 0.2f);

            CAnimationEventScale pAni2 = new CAnimationEventScale();
            pAni2.AddEvent(new Vector2(1.4f, 1.0f), new Vector2(1.0f, 1.0f), CAnimationEventBase.enAnimationType.enANITYPE_LERP, p, 0, 0, 0.2f);
            pAni1.NextEvent(pAni2);
            Singleton<CUIAnimationEventMgr>.Instance.AddEvent(pAni1);

            CAnimationEventTextCount pAni3 = new CAnimationEventTextCount();
            // Only labels 0 to 2 reach this switch, since label 3 takes the other branch, and each
            // case picks the matching score field.
            switch (p.GetIndex())
            {
                case (int)enUITextFont.enTEXT_MISSION_BG:
                    pMirror = m_pUserInterface.GetUI(enUIType.enUITEXT, p.GetIndex() + (int)enUITextFont.enTEXT_MISSION_SCORE);
                    pMirror.SetVisible(true);
                    pAni3.AddEvent(new Vector2(0.0f, 0.0f), new Vector2(m_iMissionScore, 1.0f), CAnimationEventBase.enAnimationType.enANITYPE_VESSEL, pMirror, 0, 0, 2.0f);
                    break;

                case (int)enUITextFont.enTEXT_DESTROY_BG:
                    pMirror = m_pUserInterface.GetUI(enUIType.enUITEXT, p.GetIndex() + (int)enUITextFont.enTEXT_MISSION_SCORE);
                    pMirror.SetVisible(true);
                    pAni3.AddEvent(new Vector2(0.0f, 0.0f), new Vector2(m_iDestroyScore, 1.0f), CAnimationEventBase.enAnimationType.enANITYPE_VESSEL, pMirror, 0, 0, 2.0f);
                    break;

                case (int)enUITextFont.enTEXT_ITEM_BG:
                    pMirror = m_pUserInterface.GetUI(enUIType.enUITEXT, p.GetIndex() + (int)enUITextFont.enTEXT_MISSION_SCORE);
                    pMirror.SetVisible(true);
                    pAni3.AddEvent(new Vector2(0.0f, 0.0f), new Vector2(m_iItemScore, 1.0f), CAnimationEventBase.enAnimationType.enANITYPE_VESSEL, pMirror, 0, 0, 2.0f);
                    break;
            }

            // After the count, the score text pulses from x 1.0 to 1.2 and back in 0.1 s legs.
            CAnimationEventScale pAni5 = new CAnimationEventScale();
            pAni5.AddEvent(new Vector2(1.0f, 3.0f), new Vector2(1.2f, 3.0f), CAnimationEventBase.enAnimationType.enANITYPE_LERP, pMirror, 0, 0, 0.1f);

            CAnimationEventScale pAni3A = new CAnimationEventScale();
            pAni3A.AddEvent(new Vector2(1.2f, 3.0f), new Vector2(1.0f, 1.0f), CAnimationEventBase.enAnimationType.enANITYPE_LERP, pMirror, 0, 0, 0.1f);
            pAni5.NextEvent(pAni3A);

            pAni3.NextEvent(pAni5);
            Singleton<CUIAnimationEventMgr>.Instance.AddEvent(pAni3);
        }
    }

    /// <summary>
    /// Shows the total image and scales it up, overshoots and returns to 1; the total count starts
    /// when the first 0.1 s leg ends, while the image is still scaling.
    /// </summary>
    private void OnDelegateUIAnimationDownBG(CUIBase p, int iIndex)
    {
        CUIBase pMirror = m_pUserInterface.GetUI(enUIType.enUIIMG, (int)enUIImage.enIMG_MISSION_TOTAL);
        pMirror.SetVisible(true);

        CAnimationEventScale pAni1 = new CAnimationEventScale();
        pAni1.AddEvent(new Vector2(1.0f, 1.0f), new Vector2(1.8f, 3.0f), CAnimationEventBase.enAnimationType.enANITYPE_LERP, pMirror, 0, 0, 0.1f);
        pAni1.SetAnimateDoneDelegate(OnDelegateUIAnimationTotalScore);

        CAnimationEventScale pAni2 = new CAnimationEventScale();
        pAni2.AddEvent(new Vector2(1.8f, 3.0f), new Vector2(2.0f, 3.0f), CAnimationEventBase.enAnimationType.enANITYPE_LERP, pMirror, 0, 0, 0.2f);

        CAnimationEventScale pAni3 = new CAnimationEventScale();
        pAni3.AddEvent(new Vector2(2.0f, 3.0f), new Vector2(1.0f, 1.0f), CAnimationEventBase.enAnimationType.enANITYPE_LERP, pMirror, 0, 0, 0.1f);
        pAni2.NextEvent(pAni3);
        pAni1.NextEvent(pAni2);

        Singleton<CUIAnimationEventMgr>.Instance.AddEvent(pAni1);
    }

    /// <summary>
    /// Shows the bottom panel with the same left-side slide and overshoot as the top panel; the end
    /// of the first leg starts the total image.
    /// </summary>
    private void OnDelegateUIAnimationMiniScoreEnd(CUIBase p, int iIndex)
    {
        CUIBase pMirror = m_pUserInterface.GetUI(enUIType.enUIIMG, (int)enUIImage.enIMG_DOWN_BG);
        pMirror.SetVisible(true);

        CAnimationEventPosition pAni1 = new CAnimationEventPosition();
        pAni1.AddEvent(new Vector2(-pMirror.GetWidth(), pMirror.GetPosY()),
            new Vector2(pMirror.GetPosX() + 100.0f, pMirror.GetPosY()),
            CAnimationEventBase.enAnimationType.enANITYPE_LERP, pMirror, 0, 0, 0.3f);
        pAni1.SetAnimateDoneDelegate(OnDelegateUIAnimationDownBG);

        CAnimationEventPosition pAni2 = new CAnimationEventPosition();
        pAni2.AddEvent(new Vector2(pMirror.GetPosX() + 100.0f, pMirror.GetPosY()),
            new Vector2(pMirror.GetPosX(), pMirror.GetPosY()),
            CAnimationEventBase.enAnimationType.enANITYPE_LERP, pMirror, 0, 0, 0.2f);

        pAni1.NextEvent(pAni2);
        Singleton<CUIAnimationEventMgr>.Instance.AddEvent(pAni1);
    }

    /// <summary>
    /// Counts the total up and then pulses it; the pulse ends at x 1.8, the scale the constructor
    /// gave this text.
    /// </summary>
    private void OnDelegateUIAnimationTotalScore(CUIBase p, int iIndex)
    {
        CUIBase pMirror = m_pUserInterface.GetUI(enUIType.enUITEXT, (int)enUITextFont.enTEXT_TOTAL_SCORE);

        CAnimationEventTextCount pAni1 = new CAnimationEventTextCount();

        pMirror.SetVisible(true);

        // Bigger totals count longer; e.g. 1500 takes 3 s, 1000 takes 2 s (not above 1000), and
        // 100 or less takes 1 s.
        if (m_iTotalScore > 1000)
        {
            pAni1.AddEvent(new Vector2(0.0f, 0.0f), new Vector2(m_iTotalScore, 1.0f), CAnimationEventBase.enAnimationType.enANITYPE_VESSEL, pMirror, 0, 0, 3.0f);
        }
        else if (m_iTotalScore > 100)
        {
            pAni1.AddEvent(new Vector2(0.0f, 0.0f), new Vector2(m_iTotalScore, 1.0f), CAnimationEventBase.enAnimationType.enANITYPE_VESSEL, pMirror, 0, 0, 2.0f);
        }
        else
        {
            pAni1.AddEvent(new Vector2(0.0f, 0.0f), new Vector2(m_iTotalScore, 1.0f), CAnimationEventBase.enAnimationType.enANITYPE_VESSEL, pMirror, 0, 0, 1.0f);
        }

        CAnimationEventScale pAni2 = new CAnimationEventScale();
        pAni2.AddEvent(new Vector2(1.8f, 3.0f), new Vector2(2.5f, 3.0f), CAnimationEventBase.enAnimationType.enANITYPE_LERP, pMirror, 0, 0, 0.2f);

        CAnimationEventScale pAni3 = new CAnimationEventScale();
        pAni3.AddEvent(new Vector2(2.5f, 3.0f), new Vector2(1.5f, 3.0f), CAnimationEventBase.enAnimationType.enANITYPE_LERP, pMirror, 0, 0, 0.1f);
        
        CAnimationEventScale pAni4 = new CAnimationEventScale();
        pAni4.AddEvent(new Vector2(1.5f, 3.0f), new Vector2(1.8f, 1.0f), CAnimationEventBase.enAnimationType.enANITYPE_LERP, pMirror, 0, 0, 0.2f);
        pAni3.NextEvent(pAni4);
        
        pAni2.NextEvent(pAni3);
        pAni1.NextEvent(pAni2);
        // The buttons appear only after the total count's done delegate fires.
        pAni1.SetAnimateDoneDelegate(OnDelegateUIAnimationFinish);
        
        Singleton<CUIAnimationEventMgr>.Instance.AddEvent(pAni1);
    }

    /// <summary>
    /// Last step of the chain: makes all three buttons visible.
    /// </summary>
    private void OnDelegateUIAnimationFinish(CUIBase p, int iIndex)
    {
        CUIButtonEX pBtn = (CUIButtonEX)m_pUserInterface.GetUI(enUIType.enUIBTN, (int)enUIBUTTON.enBtn_MAINMENU);

        pBtn.SetVisible(true);

        pBtn = (CUIButtonEX)m_pUserInterface.GetUI(enUIType.enUIBTN, (int)enUIBUTTON.enBtn_RESTART);

        pBtn.SetVisible(true);

        pBtn = (CUIButtonEX)m_pUserInterface.GetUI(enUIType.enUIBTN, (int)enUIBUTTON.enBtn_NEXTMISSION);
        
        pBtn.SetVisible(true);
    }

    public CUserInterface GetUserInterface()
    {
        return m_pUserInterface;
    }

	/// <summary>
	/// Must run every frame: it advances the interface, then passes each touch to the button check,
	/// keyed by finger ID.
	/// </summary>
	public void Update( float fElapsedTime )
	{
        m_pUserInterface.Update();

        Vector2 MousePosition = new Vector2(Input.mousePosition.x, Input.mousePosition.y);

        // Each touch replaces the mouse position with its own, so the button check receives touch
        // positions only.
        for (int i = 0; i < Input.touchCount; i++)
        {
            Touch tTouchTest = Input.GetTouch(i);

            MousePosition = new Vector2(tTouchTest.position.x, tTouchTest.position.y);
            // Began maps to down, Moved to stay, and Ended or Canceled to up; Stationary touches
            // are not passed on.
            if (tTouchTest.phase == TouchPhase.Began)
            {
                int iResult = m_pUserInterface.MouseTouchBtnCheck((int)CUserInterface.MouseTocuhCheckType.MTT_TOUCH_DOWN, (int)MousePosition.x, (int)MousePosition.y, tTouchTest.fingerId);
            }
            else if (tTouchTest.phase == TouchPhase.Moved)
            {
                int iResult = m_pUserInterface.MouseTouchBtnCheck((int)CUserInterface.MouseTocuhCheckType.MTT_TOUCH_STAY, (int)MousePosition.x, (int)MousePosition.y, tTouchTest.fingerId);
            }
            else if (tTouchTest.phase == TouchPhase.Canceled ||
                tTouchTest.phase == TouchPhase.Ended)
            {
                int iResult = m_pUserInterface.MouseTouchBtnCheck((int)CUserInterface.MouseTocuhCheckType.MTT_TOUCH_UP, (int)MousePosition.x, (int)MousePosition.y, tTouchTest.fingerId);
            }
        }
	}

}
