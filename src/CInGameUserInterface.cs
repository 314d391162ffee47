/// <summary>
/// Builds and runs the in-game HUD on a CUserInterface loaded from the layout named szName. The
/// constructor reads the equipped bullet, bomb and rocket items, adds text fonts and the
/// render-target camera picture, and hides most widgets. SetGameStart runs a countdown of chained
/// scale animations from enIMG_COUNT03 down to enIMG_GAMESTART. SetStatrtGagegBar slides the
/// buttons in and builds the 20-segment gauge, and the done delegates of those slides reveal the
/// weapon counts and start the bullet animation and mission UI. Every animation goes through the
/// shared CUIAnimationEventMgr; the indexes it returns are kept in fields so later calls can gate
/// or stop them. OnDelegateUIEventGameEnd or SetGameMissionFail freezes time and hands the scores
/// to CUIInGameResult, Update advances everything each frame, and AllClear tears it all down.
/// </summary>
internal class CInGameUserInterface
{
	public enum enUIArea
	{
		/// <summary>
		/// These values are indices passed to GetUI with enUIType.enUIAREA. In the constructor the
		/// two areas only supply the positions of the bomb and rocket count texts.
		/// </summary>
		enArea_ROCKET_COUNT,
		enArea_GODBLESS_COUNT
	}

	/// <summary>
	/// Indices of the layout's buttons, read with enUIType.enUIBTN. The constructor hides every one
	/// except enBtn_PAUSE, and SetStatrtGagegBar makes them visible again with slide-in animations.
	/// </summary>
	public enum enUIBUTTON
	{
		enBtn_BULLET,
		enBtn_ROCKET,
		enBtn_BOOST,
		enBtn_PAUSE,
		enBtn_GODBLESS,
		enBtn_JOY,
		enBtn_BOOST_DOWN
	}

	/// <summary>
	/// Image indices into the loaded layout. Several methods do arithmetic on these values, so the
	/// order and the explicit numbers below have to be kept.
	/// </summary>
	public enum enUIImage
	{
		enIMG_GAGE_BASE,
		/// <summary>
		/// enIMG_GAGE_BAR is 1 and is the first of 20 consecutive bar images. SetStatrtGagegBar
		/// reads enIMG_GAGE_BAR + i for i from 0 to 19, which covers indices 1 through 20.
		/// </summary>
		enIMG_GAGE_BAR,
		/// <summary>
		/// Fixing this value at 21 places it just past the last gauge bar index (1 + 19 = 20), so
		/// the bar loop never lands on a named image.
		/// </summary>
		enIMG_RTT_BASE = 21,
		enIMG_GUN_BASE,
		enIMG_GUN_BULLET,
		/// <summary>
		/// The explicit 30 sets the numbering of every later member. For example, enIMG_GAMESTART
		/// comes out as 40 and enIMG_COUNT03 as 43.
		/// </summary>
		enIMG_GUN_BULLET_DUMMY = 30,
		enIMG_GODBLESS_DISABLE,
		enIMG_BULLET_DISABLE,
		enIMG_ROCKET_DISABLE,
		enIMG_HIT_01,
		enIMG_HIT_02,
		enIMG_HIT_03,
		enIMG_HIT_REDLINE,
		enIMG_SPEEDLINE,
		enIMG_UI_TARGET,
		/// <summary>
		/// OnDelegateUIAnimateEventStartImage moves from each image to GetIndex() - 1.
		/// enIMG_COUNT03, COUNT02, COUNT01 and GAMESTART must therefore stay consecutive and in
		/// this order: 43, 42 and 41 each lead to the next, and 40 ends the chain.
		/// </summary>
		enIMG_GAMESTART,
		enIMG_COUNT01,
		enIMG_COUNT02,
		enIMG_COUNT03,
		enIMG_UI_ANITARGET,
		enIMG_EVENT,
		enIMG_TOUCHSTART,
		enIMG_JOY,
		enIMG_RTCAMERA,
		enIMG_RADAR
	}

	/// <summary>
	/// Every member here is created by AddTextFont in the constructor under its own value. Later
	/// GetUI calls with enUIType.enUITEXT find each text by that same index.
	/// </summary>
	public enum enUITextFont
	{
		enTextFont_GODBLESS,
		enTextFont_ROCKET,
		enTextFont_FPS,
		enTextFont_INFOSTRING,
		enTextFont_INFOMINISTRING,
		/// <summary>
		/// The nine mission texts take values 5 to 13. The constructor loop adds i to
		/// enTextFont_MISSIONINFOSTRING_1 to create them, so these members must stay contiguous.
		/// </summary>
		enTextFont_MISSIONINFOSTRING_1,
		enTextFont_MISSIONINFOCOUNT_1,
		enTextFont_MISSIONINFOCOUNTVALUE_1,
		enTextFont_MISSIONINFOSTRING_2,
		enTextFont_MISSIONINFOCOUNT_2,
		enTextFont_MISSIONINFOCOUNTVALUE_2,
		enTextFont_MISSIONINFOSTRING_3,
		enTextFont_MISSIONINFOCOUNT_3,
		enTextFont_MISSIONINFOCOUNTVALUE_3,
		enTextFont_TIME_STRING,
		enTextFont_MISSION_INFO,
		enTextFont_TIMEATT,
		enTextFont_ITEMSTRING
	}

	protected CUserInterface m_pUserInterface;

	protected AirCraftItemTbl m_pAirCraftItemBullet;

	protected AirCraftItemTbl m_pAirCraftItemBomb;

	protected AirCraftItemTbl m_pAirCraftItemRocket;

	/// <summary>
	/// Position of the enIMG_GAGE_BAR image as loaded from the layout. SetStatrtGagegBar lays out
	/// all 20 bars from this point.
	/// </summary>
	private UnityEngine.Vector2 m_vLifeGageFirstPos;

	private CUIBulletAnimation m_pUIBulletAnimation;

	private CUIInGameResult m_pUIInGameResult;

	/// <summary>
	/// Index of the destroy-message animation now playing, or -1 when none is playing. While it is
	/// not -1, SetDestroyMsgString queues new messages instead of starting them.
	/// </summary>
	private int m_iMiniStringIndex = -1;

	private CUIText m_pMiniString;

	private CUIText m_pInfoString;

	private CUIText m_pTimeAttString;

	/// <summary>
	/// Set to true once a result screen has begun. OnDelegateUIEventGameEnd checks it, so the
	/// success path runs at most once; GetResultStart exposes it to callers.
	/// </summary>
	private bool m_bResultStart;

	/// <summary>
	/// SetStatrtGagegBar sets this to the gauge's y and GetLifeBarPosY reads it. It stays 0 until
	/// that method has run.
	/// </summary>
	private float m_fLifeBarPosY;

	/// <summary>
	/// First-in, first-out queue of NPC event indices whose destroy message is waiting for
	/// m_pMiniString to become free.
	/// </summary>
	private System.Collections.Generic.List<int> m_ListMiniStringIndex = new System.Collections.Generic.List<int>();

	private System.Collections.Generic.List<int> m_ListInfoStringIndex = new System.Collections.Generic.List<int>();

	/// <summary>
	/// Index that AddEvent returned for the touch-start pulse, kept so StopTouchEventStart can stop
	/// that pulse.
	/// </summary>
	private int m_iTouchEventStart = -1;

	/// <summary>
	/// Index of the item-name animation, or -1. SetInfoString(string) uses it to cut an earlier
	/// item message short before starting a new one.
	/// </summary>
	private int m_iInfoString = -1;

	private CInGameRadar m_pInGameRadar;

	/// <summary>
	/// True while the out-of-range warning is animating. While it is set, repeated calls to
	/// SetGameOverDistanceRange do nothing until the warning's done delegate clears it.
	/// </summary>
	private bool m_bDistanceOverRange;

	private CUIText m_pItemString;

	/// <summary>
	/// Public frame-rate text, created hidden and with an empty string.
	/// </summary>
	public CUIText m_pFPS;

	/// <summary>
	/// LoadUI(szName) fills the layout that every later GetUI cast depends on. If an entry is
	/// missing, the method call on it throws; if it has another type, the cast throws.
	/// </summary>
	public CInGameUserInterface(string szName, float fDepth)
	{
		// Each item row is looked up by the id the user has equipped in that slot (gun, bomb,
		// rocket). Their m_iChargingCount values feed the count texts and CUIBulletAnimation
		// below.
		m_pAirCraftItemBullet = Singleton<GlobalTableMgr>.Instance.GetAirCrafItemTable().GetBulletItem(Singleton<UserInfo.UserInfoItem>.Instance.GetUserInfo().GetGun());
		m_pAirCraftItemBomb = Singleton<GlobalTableMgr>.Instance.GetAirCrafItemTable().GetBombItem(Singleton<UserInfo.UserInfoItem>.Instance.GetUserInfo().GetBomb());
		m_pAirCraftItemRocket = Singleton<GlobalTableMgr>.Instance.GetAirCrafItemTable().GetRocketItem(Singleton<UserInfo.UserInfoItem>.Instance.GetUserInfo().GetRocket());
		m_pInGameRadar = new CInGameRadar();
		m_pUserInterface = new CUserInterface();
		m_pUserInterface.Init("UICAMERA", fDepth);
		m_pUserInterface.LoadUI(szName);
		CUIImage cUIImage = (CUIImage)m_pUserInterface.GetUI(enUIType.enUIIMG, (int)enUIImage.enIMG_SPEEDLINE);
		cUIImage.SetVisible(false);
		cUIImage = (CUIImage)m_pUserInterface.GetUI(enUIType.enUIIMG, (int)enUIImage.enIMG_JOY);
		// Lowers the joystick image's depth value by 0.1 and then applies its own unchanged
		// position again with SetPos.
		cUIImage.m_fDepth += -0.1f;
		cUIImage.SetPos(cUIImage.GetPosX(), cUIImage.GetPosY());
		cUIImage.SetVisible(false);
		cUIImage = (CUIImage)m_pUserInterface.GetUI(enUIType.enUIIMG, (int)enUIImage.enIMG_EVENT);
		cUIImage.SetVisible(false);
		cUIImage.SetScale(0.5f);
		cUIImage = (CUIImage)m_pUserInterface.GetUI(enUIType.enUIIMG, (int)enUIImage.enIMG_UI_TARGET);
		cUIImage.SetVisible(true);
		CUIImage pRttBase = (CUIImage)m_pUserInterface.GetUI(enUIType.enUIIMG, (int)enUIImage.enIMG_RTT_BASE);
		// Adds the enIMG_RTCAMERA image that shows the target camera's render texture inside
		// the enIMG_RTT_BASE frame.
		cUIImage = m_pUserInterface.AddImage((int)enUIImage.enIMG_RTCAMERA, -1, -1, 256, 210, 0);
		// The picture uses the render-target camera's texture. The UV rect set below maps the
		// whole texture, from 0 to 1 on both axes.
		cUIImage.SetMaterial(Singleton<CInGameStageMgr>.Instance.GetRenderTargetCamera().TargetrenderTexture);
		// Taking the frame's depth plus 0.0001 keeps the camera picture on a separate layer next
		// to the frame rather than at the same depth.
		cUIImage.m_fDepth = pRttBase.m_fDepth + 0.0001f;
		CTempTexRect cTempTexRect = new CTempTexRect();
		cTempTexRect.fRectLeft = 0f;
		cTempTexRect.fRectRight = 1f;
		cTempTexRect.fRectTop = 0f;
		cTempTexRect.fRectBottom = 1f;
		cUIImage.SetUVRect(cTempTexRect);
		// The picture is 256 by 210 (from the AddImage call) and sits 13 by 14 units inside the
		// frame's position.
		cUIImage.SetPos(pRttBase.GetPosX() + 13f, pRttBase.GetPosY() + 14f);
		cUIImage.SetVisible(false);
		// The render-target camera is given both the picture and its frame, and the picture itself
		// starts hidden.
		Singleton<CInGameStageMgr>.Instance.GetRenderTargetCamera().SetPannel(cUIImage, pRttBase);
		// The bomb and rocket counts sit in their areas and start hidden until the button slide-in
		// animations reveal them.
		CUIBase pCountArea = m_pUserInterface.GetUI(enUIType.enUIAREA, (int)enUIArea.enArea_GODBLESS_COUNT);
		UnityEngine.Color color = CMath.GetColor(255, 0, 0, 0);
		CUIText cUIText = m_pUserInterface.AddTextFont((int)enUITextFont.enTextFont_GODBLESS, 0, CUIText.enTextFontType.enFont_OUTLINE, (int)pCountArea.GetPosX(), (int)pCountArea.GetPosY(), color, UnityEngine.TextAnchor.MiddleLeft);
		// The text starts out as the bomb's charging count. OnDelegateUIAnimationGODBLESSBtn later
		// counts from 0 up to this same number.
		cUIText.SetString(string.Empty + m_pAirCraftItemBomb.m_iChargingCount);
		cUIText.SetVisible(false);
		pCountArea = m_pUserInterface.GetUI(enUIType.enUIAREA, (int)enUIArea.enArea_ROCKET_COUNT);
		color = CMath.GetColor(255, 0, 0, 0);
		cUIText = m_pUserInterface.AddTextFont((int)enUITextFont.enTextFont_ROCKET, 0, CUIText.enTextFontType.enFont_OUTLINE, (int)pCountArea.GetPosX(), (int)pCountArea.GetPosY(), color, UnityEngine.TextAnchor.MiddleLeft);
		cUIText.SetString(string.Empty + m_pAirCraftItemRocket.m_iChargingCount);
		cUIText.SetVisible(false);
		color = CMath.GetColor(255, 0, 0, 255);
		// Fixed position of 600, 650 in base coordinates, with a shadow font rather than an
		// outline.
		m_pFPS = m_pUserInterface.AddTextFont((int)enUITextFont.enTextFont_FPS, 0, CUIText.enTextFontType.enFont_SHADOW, 600, 650, color, UnityEngine.TextAnchor.MiddleLeft);
		m_pFPS.SetString(string.Empty);
		m_pFPS.SetVisible(false);
		// All buttons but pause start hidden with their click sound off; SetStatrtGagegBar makes
		// them visible. Pause keeps its visibility and only gets the click handler.
		CUIButtonEX cUIButtonEX = (CUIButtonEX)m_pUserInterface.GetUI(enUIType.enUIBTN, (int)enUIBUTTON.enBtn_GODBLESS);
		cUIButtonEX.SetVisible(false);
		cUIButtonEX.m_bSound = false;
		cUIButtonEX = (CUIButtonEX)m_pUserInterface.GetUI(enUIType.enUIBTN, (int)enUIBUTTON.enBtn_BULLET);
		cUIButtonEX.SetVisible(false);
		cUIButtonEX.m_bSound = false;
		cUIButtonEX = (CUIButtonEX)m_pUserInterface.GetUI(enUIType.enUIBTN, (int)enUIBUTTON.enBtn_ROCKET);
		cUIButtonEX.SetVisible(false);
		cUIButtonEX.m_bSound = false;
		cUIButtonEX = (CUIButtonEX)m_pUserInterface.GetUI(enUIType.enUIBTN, (int)enUIBUTTON.enBtn_BOOST);
		cUIButtonEX.SetVisible(false);
		cUIButtonEX.m_bSound = false;
		cUIButtonEX = (CUIButtonEX)m_pUserInterface.GetUI(enUIType.enUIBTN, (int)enUIBUTTON.enBtn_BOOST_DOWN);
		cUIButtonEX.SetVisible(false);
		cUIButtonEX.m_bSound = false;
		cUIButtonEX = (CUIButtonEX)m_pUserInterface.GetUI(enUIType.enUIBTN, (int)enUIBUTTON.enBtn_JOY);
		cUIButtonEX.SetVisible(false);
		cUIButtonEX.m_bSound = false;
		cUIButtonEX = (CUIButtonEX)m_pUserInterface.GetUI(enUIType.enUIBTN, (int)enUIBUTTON.enBtn_PAUSE);
		cUIButtonEX.SetButtonClickDelegate(OnDelegateClickPause);
		CUIImage pGageBar = (CUIImage)m_pUserInterface.GetUI(enUIType.enUIIMG, (int)enUIImage.enIMG_GAGE_BAR);
		// This is captured before pGageBar is hidden or moved. Because of that, the later bar
		// layout starts from the layout's own position.
		m_vLifeGageFirstPos = new UnityEngine.Vector2(pGageBar.GetPosX(), pGageBar.GetPosY());
		pGageBar.SetVisible(false);
		// CUIBulletAnimation shares this CUserInterface and is given the equipped gun's charging
		// count. OnDelegateUIAnimationBulletBtn starts it.
		m_pUIBulletAnimation = new CUIBulletAnimation(m_pUserInterface, m_pAirCraftItemBullet.m_iChargingCount);
		// m_pInfoString is shared by the start prompt, gyro reload, out-of-range and
		// mission-complete messages, so each of them overwrites whatever text the others left.
		m_pInfoString = m_pUserInterface.AddTextFont((int)enUITextFont.enTextFont_INFOSTRING, 4, CUIText.enTextFontType.enFont_OUTLINE, (int)(GlobalData.g_fBaseWidth / 2f), (int)(GlobalData.g_fBaseHeight - 70f), CMath.GetColor(200, 0, 0, 0), UnityEngine.TextAnchor.MiddleCenter);
		m_pInfoString.SetString(string.Empty);
		m_pInfoString.SetVisible(false);
		// A single m_pMiniString shows every destroy message. This is why SetDestroyMsgString
		// queues a message while another is still animating.
		m_pMiniString = m_pUserInterface.AddTextFont((int)enUITextFont.enTextFont_INFOMINISTRING, 3, CUIText.enTextFontType.enFont_SHADOW, 50, 400, CMath.GetColor(255, 2, 0, 0), UnityEngine.TextAnchor.MiddleLeft);
		m_pMiniString.SetString(string.Empty);
		m_pMiniString.SetVisible(false);
		// The three mission info rows, each with a string, a count and a count value: 3 rows times
		// 3 texts gives 9, enTextFont_MISSIONINFOSTRING_1 through enTextFont_MISSIONINFOCOUNTVALUE_3.
		for (int i = 0; i < 9; i++)
		{
			cUIText = m_pUserInterface.AddTextFont((int)enUITextFont.enTextFont_MISSIONINFOSTRING_1 + i, 4, CUIText.enTextFontType.enFont_SHADOW, 50, 400, CMath.GetColor(255, 0, 0, 0), UnityEngine.TextAnchor.MiddleRight);
			cUIText.SetString(string.Empty);
			cUIText.SetVisible(false);
		}
		cUIText = m_pUserInterface.AddTextFont((int)enUITextFont.enTextFont_TIME_STRING, 3, CUIText.enTextFontType.enFont_SHADOW, 100, 250, CMath.GetColor(255, 2, 0, 0), UnityEngine.TextAnchor.MiddleRight);
		cUIText.SetString(string.Empty);
		cUIText.SetVisible(false);
		// -1 marks that no destroy message is playing, so the first SetDestroyMsgString call shows
		// its message at once.
		m_iMiniStringIndex = -1;
		cUIText = m_pUserInterface.AddTextFont((int)enUITextFont.enTextFont_MISSION_INFO, 7, CUIText.enTextFontType.enFont_SHADOW, 50, 400, CMath.GetColor(255, 0, 0, 0), UnityEngine.TextAnchor.MiddleRight);
		// The mission index is shown one-based. For example, map index 0 with mission name N gives
		// the text "1. N".
		string szString = string.Empty + (Singleton<CInGameStageMgr>.Instance.GetMapIndex() + 1) + ". " + Singleton<GlobalTableMgr>.Instance.GetMissionSelectTable().GetData(Singleton<CInGameStageMgr>.Instance.GetMapIndex()).m_szMissionName;
		cUIText.SetString(szString);
		cUIText.SetVisible(false);
		// The time-attack text is centred horizontally at y = base height - 20. SetTimeAttString
		// shows it, and SetInfoString(int) hides it again.
		m_pTimeAttString = m_pUserInterface.AddTextFont((int)enUITextFont.enTextFont_TIMEATT, 6, CUIText.enTextFontType.enFont_OUTLINE, (int)(GlobalData.g_fBaseWidth / 2f), (int)(GlobalData.g_fBaseHeight - 20f), CMath.GetColor(200, 0, 0, 0), UnityEngine.TextAnchor.MiddleCenter);
		m_pTimeAttString.SetString(string.Empty);
		m_pTimeAttString.SetVisible(false);
		// The item text is right-anchored 30 units from the base width and shows the strings given
		// to SetInfoString(string).
		m_pItemString = m_pUserInterface.AddTextFont((int)enUITextFont.enTextFont_ITEMSTRING, 4, CUIText.enTextFontType.enFont_OUTLINE, (int)GlobalData.g_fBaseWidth - 30, (int)(GlobalData.g_fBaseHeight - 135f), CMath.GetColor(255, 255, 255, 128), UnityEngine.TextAnchor.MiddleRight);
		m_pItemString.SetString(string.Empty);
		m_pItemString.SetVisible(false);
		// The result screen is built here with depth -8. It is only started from the success path
		// or the fail path.
		m_pUIInGameResult = new CUIInGameResult("Table/UI/Ingame_Result", -8f);
		GetInGameRadarDot().SetVisible(false);
		m_bResultStart = false;
	}

	/// <summary>
	/// The click position is ignored. The method first pauses the stage, then opens the pause
	/// popup, whose back, continue, gyro reload and purchase actions call back into
	/// CInGameStageMgr.
	/// </summary>
	public void OnDelegateClickPause(float fPosX, float fPosY)
	{
		Singleton<CInGameStageMgr>.Instance.PopupPause();
		CPopupInGamePause cPopupInGamePause = new CPopupInGamePause();
		cPopupInGamePause.SetDelegateBack(Singleton<CInGameStageMgr>.Instance.OnDelegateExitMainMenu);
		cPopupInGamePause.SetDelegateContinue(Singleton<CInGameStageMgr>.Instance.PopupPauseExit);
		cPopupInGamePause.SetDelegateGyroReload(Singleton<CInGameStageMgr>.Instance.OnDelegateReloadStart);
		cPopupInGamePause.SetDelegatePopupPurchase(Singleton<CInGameStageMgr>.Instance.OnDelegatePurchaseItem);
		Singleton<CPopupMgr>.Instance.AddPopup(cPopupInGamePause, "Pause", "Table/UI/InGamePause");
	}

	/// <summary>
	/// Shows the touch-start image and starts a sine scale pulse between 1 and 1.2. The last
	/// argument is 1000000, while SetGameStart uses 3, so ending the pulse is left to
	/// StopTouchEventStart through the stored index.
	/// </summary>
	public void SetTouchEventStart()
	{
		CUIImage cUIImage = (CUIImage)m_pUserInterface.GetUI(enUIType.enUIIMG, (int)enUIImage.enIMG_TOUCHSTART);
		cUIImage.SetVisible(true);
		CAnimationEventScale cAnimationEventScale = new CAnimationEventScale();
		cAnimationEventScale.AddEvent(new UnityEngine.Vector2(1f, 0f), new UnityEngine.Vector2(1.2f, 0f), CAnimationEventBase.enAnimationType.enANITYPE_SIN, cUIImage, 0.1f, 4f, 1000000f);
		m_iTouchEventStart = Singleton<CUIAnimationEventMgr>.Instance.AddEvent(cAnimationEventScale);
	}

	/// <summary>
	/// Hides the image and stops the pulse by the index saved in SetTouchEventStart.
	/// </summary>
	public void StopTouchEventStart()
	{
		CUIImage pTouchStart = (CUIImage)m_pUserInterface.GetUI(enUIType.enUIIMG, (int)enUIImage.enIMG_TOUCHSTART);
		pTouchStart.SetVisible(false);
		Singleton<CUIAnimationEventMgr>.Instance.StopEvent(m_iTouchEventStart);
	}

	/// <summary>
	/// The prompt text depends on the control mode: joystick mode shows GAME_GAMESTART_ADJUST, and
	/// gyro mode shows GAME_GYRO_ADJUST.
	/// </summary>
	public void SetGameStart()
	{
		if (UserInfo.CUserInfoOption.m_bJoyMode)
		{
			m_pInfoString.SetString(Singleton<GlobalTableMgr>.Instance.GetStringMgr().GetGameString("GAME_GAMESTART_ADJUST"));
		}
		else
		{
			m_pInfoString.SetString(Singleton<GlobalTableMgr>.Instance.GetStringMgr().GetGameString("GAME_GYRO_ADJUST"));
		}
		m_pInfoString.SetVisible(true);
		CAnimationEventScale cAnimationEventScale = new CAnimationEventScale();
		// The prompt pulses with a last argument of 3, while each countdown image's scale event
		// uses 1.
		cAnimationEventScale.AddEvent(new UnityEngine.Vector2(1f, 0f), new UnityEngine.Vector2(1.2f, 0f), CAnimationEventBase.enAnimationType.enANITYPE_SIN, m_pInfoString, 0.1f, 4f, 3f);
		Singleton<CUIAnimationEventMgr>.Instance.AddEvent(cAnimationEventScale);
		// The countdown starts at enIMG_COUNT03. Each image's done delegate hides that image and
		// animates the next lower index, until enIMG_GAMESTART finishes.
		CUIBase pCountImage = m_pUserInterface.GetUI(enUIType.enUIIMG, (int)enUIImage.enIMG_COUNT03);
		pCountImage.SetVisible(true);
		CAnimationEventScale cAnimationEventScale2 = new CAnimationEventScale();
		cAnimationEventScale2.SetAnimateDoneDelegate(OnDelegateUIAnimateEventStartImage);
		cAnimationEventScale2.AddEvent(new UnityEngine.Vector2(1f, 0f), new UnityEngine.Vector2(1.2f, 0f), CAnimationEventBase.enAnimationType.enANITYPE_VESSEL, pCountImage, 0.5f, 3.14f, 1f);
		Singleton<CUIAnimationEventMgr>.Instance.AddEvent(cAnimationEventScale2);
	}

	/// <summary>
	/// Only toggles the shared info text. The string stays as SetGameStart or SetGyroReload last
	/// set it.
	/// </summary>
	public void SetGyroReloadStartEnd(bool bVisible)
	{
		m_pInfoString.SetVisible(bVisible);
	}

	public void SetGyroReload(int iFlag)
	{
		// Example: for iFlag 3 the text is the GAME_GYRO_ADJUST string followed by two spaces and
		// "3".
		m_pInfoString.SetString(Singleton<GlobalTableMgr>.Instance.GetStringMgr().GetGameString("GAME_GYRO_ADJUST") + "  " + iFlag);
	}

	/// <summary>
	/// This is the done delegate for every countdown image and carries the chain forward. iIndex is
	/// not read.
	/// </summary>
	public void OnDelegateUIAnimateEventStartImage(CUIBase p, int iIndex)
	{
		p.SetVisible(false);
		if (p.GetIndex() == (int)enUIImage.enIMG_GAMESTART)
		{
			// When the final image finishes, the start prompt is hidden as well. The grayscale
			// effect is turned off only if the main camera has the component.
			m_pInfoString.SetVisible(false);
			if (Singleton<CInGameStageMgr>.Instance.GetMain3dCamera().GetObject().GetComponent<GrayscaleEffect>() != null)
			{
				Singleton<CInGameStageMgr>.Instance.GetMain3dCamera().GetObject().GetComponent<GrayscaleEffect>().enabled = false;
			}
		}
		else
		{
			// Example: after enIMG_COUNT03 (43) finishes, image 42 is shown and given the same
			// scale event with this same done delegate.
			CUIBase pCountImage = m_pUserInterface.GetUI(enUIType.enUIIMG, p.GetIndex() - 1);
			pCountImage.SetVisible(true);
			CAnimationEventScale cAnimationEventScale = new CAnimationEventScale();
			cAnimationEventScale.SetAnimateDoneDelegate(OnDelegateUIAnimateEventStartImage);
			cAnimationEventScale.AddEvent(new UnityEngine.Vector2(1f, 0f), new UnityEngine.Vector2(1.2f, 0f), CAnimationEventBase.enAnimationType.enANITYPE_VESSEL, pCountImage, 0.5f, 3.14f, 1f);
			Singleton<CUIAnimationEventMgr>.Instance.AddEvent(cAnimationEventScale);
		}
	}

	public CInGameRadar GetInGameRadarDot()
	{
		return m_pInGameRadar;
	}

	public CUIBulletAnimation GetUIBulletAnimation()
	{
		return m_pUIBulletAnimation;
	}

	public void OnDelegateExitBtnClick()
	{
		// Time.timeScale keeps its value across scene loads. Other methods here set it to 0 or
		// 0.5, so it is reset to 1 before "MissionStart" loads.
		UnityEngine.Time.timeScale = 1f;
		UnityEngine.Application.LoadLevel("MissionStart");
	}

	public CUIInGameResult GetUIInGameResult()
	{
		return m_pUIInGameResult;
	}

	public bool GetResultStart()
	{
		return m_bResultStart;
	}

	public float GetLifeBarPosY()
	{
		return m_fLifeBarPosY;
	}

	public void SetResultStart(bool bStart)
	{
		// Stops the player's character effects whenever the result flag is set, whether bStart is
		// true or false.
		Singleton<CInGameStageMgr>.Instance.GetMyChar().PlayFXStop();
		m_bResultStart = bStart;
	}

	public void SetGameOverDistanceRange()
	{
		// Example: if two calls arrive while the warning is still animating, the second one does
		// nothing. The flag is cleared only by OnDelegateUIAnimateEventDistanceOverMsg.
		if (!m_bDistanceOverRange)
		{
			m_bDistanceOverRange = true;
			// The info text keeps this new color after the warning ends. No method here sets its
			// color back.
			m_pInfoString.SetColorText(CMath.GetColor(255, 255, 0, 0));
			m_pInfoString.SetString(Singleton<GlobalTableMgr>.Instance.GetStringMgr().GetGameString("GAME_OUTOF_RANGE"));
			m_pInfoString.SetVisible(true);
			CAnimationEventColor cAnimationEventColor = new CAnimationEventColor();
			cAnimationEventColor.AddEvent(new UnityEngine.Vector2(1f, 0f), new UnityEngine.Vector2(1f, 0f), CAnimationEventBase.enAnimationType.enANITYPE_SIN, m_pInfoString, 1f, 5f, 3f);
			cAnimationEventColor.SetAnimateDoneDelegate(OnDelegateUIAnimateEventDistanceOverMsg);
			Singleton<CUIAnimationEventMgr>.Instance.AddEvent(cAnimationEventColor);
		}
	}

	/// <summary>
	/// Halves game speed, hides the time-attack text and plays the mission-complete message. The
	/// animation chain ends in OnDelegateUIEventGameEnd; iIndex is not read.
	/// </summary>
	public void SetInfoString(int iIndex)
	{
		UnityEngine.Time.timeScale = 0.5f;
		m_pTimeAttString.SetVisible(false);
		m_pInfoString.SetVisible(true);
		m_pInfoString.SetString(Singleton<GlobalTableMgr>.Instance.GetStringMgr().GetGameString("GAME_MISSION_MICOMPLETE"));
		CAnimationEventPosition cAnimationEventPosition = new CAnimationEventPosition();
		// The text starts fully off the left edge, at minus its width minus 50, and lerps to the
		// horizontal centre in 0.5. For example, a width of 300 starts it at x = -350.
		cAnimationEventPosition.AddEvent(new UnityEngine.Vector2((0f - m_pInfoString.GetWidth()) - 50f, m_pInfoString.GetPosY()), new UnityEngine.Vector2(GlobalData.g_fBaseWidth / 2f, m_pInfoString.GetPosY()), CAnimationEventBase.enAnimationType.enANITYPE_LERP, m_pInfoString, 0f, 0f, 0.5f);
		CAnimationEventScale cAnimationEventScale = new CAnimationEventScale();
		cAnimationEventScale.AddEvent(new UnityEngine.Vector2(1f, 1f), new UnityEngine.Vector2(1.3f, 1f), CAnimationEventBase.enAnimationType.enANITYPE_LERP, m_pInfoString, 0f, 0f, 0.3f);
		CAnimationEventScale cAnimationEventScale2 = new CAnimationEventScale();
		cAnimationEventScale2.AddEvent(new UnityEngine.Vector2(1.3f, 1f), new UnityEngine.Vector2(1f, 1f), CAnimationEventBase.enAnimationType.enANITYPE_LERP, m_pInfoString, 0f, 0f, 0.3f);
		CAnimationEventScale cAnimationEventScale3 = new CAnimationEventScale();
		// Chain after the slide: grow to 1.3 in 0.3, shrink back in 0.3, then hold at scale 1 for
		// 3. The NextEvent links are made tail first, but the objects form the same chain whatever
		// the order.
		cAnimationEventScale3.AddEvent(new UnityEngine.Vector2(1f, 1f), new UnityEngine.Vector2(1f, 1f), CAnimationEventBase.enAnimationType.enANITYPE_LERP, m_pInfoString, 0f, 0f, 3f);
		cAnimationEventScale2.NextEvent(cAnimationEventScale3);
		cAnimationEventScale.NextEvent(cAnimationEventScale2);
		cAnimationEventPosition.NextEvent(cAnimationEventScale);
		cAnimationEventPosition.SetAnimateDoneDelegate(OnDelegateUIEventGameEnd);
		Singleton<CUIAnimationEventMgr>.Instance.AddEvent(cAnimationEventPosition);
	}

	public void SetTimeAttString(float fRemainTIme)
	{
		// Example: fRemainTIme 125.5 gives minute 2, second 5 and hundredth 50, shown as "2:5:50".
		// The fields are not zero-padded.
		int iMinute = (int)fRemainTIme / 60;
		int iSecond = (int)fRemainTIme % 60;
		int iHundredth = (int)((fRemainTIme - (int)fRemainTIme) * 100f);
		m_pTimeAttString.SetVisible(true);
		m_pTimeAttString.SetString(Singleton<GlobalTableMgr>.Instance.GetStringMgr().GetGameString("GAME_TIME_ATTACK") + iMinute + ":" + iSecond + ":" + iHundredth);
	}

	public void OnDelegateUIAnimateEventDistanceOverMsg(CUIBase p, int iIndex)
	{
		// Hides the warning text and allows SetGameOverDistanceRange to show the warning again.
		p.SetVisible(false);
		m_bDistanceOverRange = false;
	}

	public void OnDelegateUIEventGameEnd(CUIBase p, int iIndex)
	{
		// The flag guard keeps a repeated done callback from starting the result screen, music and
		// freeze a second time.
		if (!m_bResultStart)
		{
			m_bResultStart = true;
			m_pInGameRadar.SetVisible(false);
			SetResultStart(true);
			Singleton<CInGameStageMgr>.Instance.GetRenderTargetCamera().SetTargetLost();
			Singleton<CInGameStageMgr>.Instance.GetRenderTargetCamera().SetTargetLostBomb();
			// A timeScale of 0 stops scaled game time. The grayscale effect and the hidden HUD
			// mark the switch to the result screen.
			UnityEngine.Time.timeScale = 0f;
			Singleton<CInGameStageMgr>.Instance.GetMain3dCamera().GetObject().GetComponent<GrayscaleEffect>().enabled = true;
			// This hides the CUserInterface reached through the stage manager's GetUserInteface,
			// not through m_pUserInterface directly.
			Singleton<CInGameStageMgr>.Instance.GetUserInteface().GetUserInterface().SetVisible(false);
			CInGameMissionInfoMgr inGameMissionInfoMgr = Singleton<CInGameStageMgr>.Instance.GetInGameMissionInfoMgr();
			// The weapon score is passed negated. The success flag is true here and false in
			// SetGameMissionFail.
			Singleton<CInGameStageMgr>.Instance.GetUserInteface().GetUIInGameResult().SetResultStart(true, inGameMissionInfoMgr.GetMissionScore(), inGameMissionInfoMgr.GetDestroyScore(), inGameMissionInfoMgr.GetItemScore(), -inGameMissionInfoMgr.GetWeaponScore());
			Singleton<CSoundMgr>.Instance.StopBGM();
			// Loads the completion result music on the object named "MainCamera" after stopping
			// the current music, and plays it.
			Singleton<CSoundMgr>.Instance.LoadSoundBgm((int)enSoundBGM.enBGM_RESULT_COMPLETE, UnityEngine.GameObject.Find("MainCamera"));
			Singleton<CSoundMgr>.Instance.PlayBGM();
		}
	}

	/// <summary>
	/// Does the same steps as the success path, but with no guard, no SetResultStart call, a
	/// success flag of false and the failure music.
	/// </summary>
	public void SetGameMissionFail()
	{
		m_bResultStart = true;
		m_pInGameRadar.SetVisible(false);
		Singleton<CInGameStageMgr>.Instance.GetRenderTargetCamera().SetTargetLost();
		Singleton<CInGameStageMgr>.Instance.GetRenderTargetCamera().SetTargetLostBomb();
		UnityEngine.Time.timeScale = 0f;
		Singleton<CInGameStageMgr>.Instance.GetMain3dCamera().GetObject().GetComponent<GrayscaleEffect>().enabled = true;
		Singleton<CInGameStageMgr>.Instance.GetUserInteface().GetUserInterface().SetVisible(false);
		CInGameMissionInfoMgr inGameMissionInfoMgr = Singleton<CInGameStageMgr>.Instance.GetInGameMissionInfoMgr();
		Singleton<CInGameStageMgr>.Instance.GetUserInteface().GetUIInGameResult().SetResultStart(false, inGameMissionInfoMgr.GetMissionScore(), inGameMissionInfoMgr.GetDestroyScore(), inGameMissionInfoMgr.GetItemScore(), -inGameMissionInfoMgr.GetWeaponScore());
		Singleton<CSoundMgr>.Instance.StopBGM();
		Singleton<CSoundMgr>.Instance.LoadSoundBgm((int)enSoundBGM.enBGM_RESULT_FAIL, UnityEngine.GameObject.Find("MainCamera"));
		Singleton<CSoundMgr>.Instance.PlayBGM();
	}

	/// <summary>
	/// bCache is true only when a queued message is replayed, so each destroy is reported to
	/// CInGameMissionInfoMgr exactly once, even when its message has to wait.
	/// </summary>
	public void SetDestroyMsgString(CNpcBase pNpc, int enNpc, bool bEvent, bool bCache)
	{
		if (!bCache)
		{
			Singleton<CInGameStageMgr>.Instance.GetInGameMissionInfoMgr().SetDestroyNpc(pNpc, bEvent);
		}
		// Only the event index is queued, and pNpc is not kept. A replay passes null with bCache
		// set, which skips the mission call that would need it.
		if (m_iMiniStringIndex != -1)
		{
			m_ListMiniStringIndex.Add(enNpc);
			return;
		}
		// enNpc indexes the event string table, and that row's m_szNpcDestroyName becomes the
		// message text.
		m_pMiniString.SetString(Singleton<GlobalTableMgr>.Instance.GetStringMgr().GetEventString().GetData(enNpc)
			.m_szNpcDestroyName);
		m_pMiniString.SetVisible(true);
		m_pMiniString.SetColor(CMath.GetColor(255, 255, 255, 255));
		CAnimationEventScale cAnimationEventScale = new CAnimationEventScale();
		// The chain is: grow to 1.3 in 0.1, shrink back in 0.1, hold in place for 0.5 (the start
		// and end positions are equal), then a color event from 1 to 0 over 0.1.
		cAnimationEventScale.AddEvent(new UnityEngine.Vector2(1f, 1f), new UnityEngine.Vector2(1.3f, 1f), CAnimationEventBase.enAnimationType.enANITYPE_LERP, m_pMiniString, 0f, 0f, 0.1f);
		CAnimationEventScale cAnimationEventScale2 = new CAnimationEventScale();
		cAnimationEventScale2.AddEvent(new UnityEngine.Vector2(1.3f, 1f), new UnityEngine.Vector2(1f, 1f), CAnimationEventBase.enAnimationType.enANITYPE_LERP, m_pMiniString, 0f, 0f, 0.1f);
		cAnimationEventScale.SetAnimateDoneDelegate(OnDelegateUIEventMiniStringString);
		CAnimationEventPosition cAnimationEventPosition = new CAnimationEventPosition();
		cAnimationEventPosition.AddEvent(new UnityEngine.Vector2(m_pMiniString.GetPosX(), m_pMiniString.GetPosY()), new UnityEngine.Vector2(m_pMiniString.GetPosX(), m_pMiniString.GetPosY()), CAnimationEventBase.enAnimationType.enANITYPE_LERP, m_pMiniString, 0f, 0f, 0.5f);
		CAnimationEventColor cAnimationEventColor = new CAnimationEventColor();
		cAnimationEventColor.AddEvent(new UnityEngine.Vector2(1f, 1f), new UnityEngine.Vector2(0f, 1f), CAnimationEventBase.enAnimationType.enANITYPE_VESSEL, m_pMiniString, 0f, 0f, 0.1f);
		cAnimationEventPosition.NextEvent(cAnimationEventColor);
		cAnimationEventScale2.NextEvent(cAnimationEventPosition);
		cAnimationEventScale.NextEvent(cAnimationEventScale2);
		cAnimationEventScale.SetAnimateDoneDelegate(OnDelegateUIEventMiniStringString);
		// Storing the returned index marks m_pMiniString as busy until
		// OnDelegateUIEventMiniStringString resets the index to -1.
		m_iMiniStringIndex = Singleton<CUIAnimationEventMgr>.Instance.AddEvent(cAnimationEventScale);
	}

	/// <summary>
	/// Frees m_pMiniString and replays the oldest queued event. Example: with three destroys in one
	/// frame, the first plays and two wait, and each completion starts the next.
	/// </summary>
	public void OnDelegateUIEventMiniStringString(CUIBase p, int iIndex)
	{
		m_iMiniStringIndex = -1;
		m_pMiniString.SetVisible(false);
		if (m_ListMiniStringIndex.Count != 0)
		{
			SetDestroyMsgString(null, m_ListMiniStringIndex[0], false, true);
			m_ListMiniStringIndex.RemoveAt(0);
		}
	}

	/// <summary>
	/// Must be the last call on this object. It nulls the lists, the radar, the UI and the result
	/// screen, and almost every other method here dereferences those fields.
	/// </summary>
	public void AllClear()
	{
		m_ListMiniStringIndex.Clear();
		m_ListInfoStringIndex.Clear();
		m_ListMiniStringIndex = null;
		m_ListInfoStringIndex = null;
		m_pInGameRadar.AllClear();
		m_pUserInterface.AllClearUI();
		m_pUIInGameResult.AllClear();
		m_pInGameRadar = null;
		m_pUserInterface = null;
		m_pUIInGameResult = null;
	}

	/// <summary>
	/// Done delegate for each gauge bar's scale event; it only makes the bar visible.
	/// </summary>
	public void OnDelegateUIAnimationStart(CUIBase p, int iIndex)
	{
		p.SetVisible(true);
	}

	/// <summary>
	/// Runs after the bomb button slides in. It counts the text up from 0 to the bomb charging
	/// count over 1.5, then scales it to 1.4 and back to 1 in 0.2 each.
	/// </summary>
	public void OnDelegateUIAnimationGODBLESSBtn(CUIBase p, int iIndex)
	{
		CUIBase pCountText = m_pUserInterface.GetUI(enUIType.enUITEXT, (int)enUITextFont.enTextFont_GODBLESS);
		pCountText.SetVisible(true);
		CAnimationEventTextCount cAnimationEventTextCount = new CAnimationEventTextCount();
		cAnimationEventTextCount.AddEvent(new UnityEngine.Vector2(0f, 0f), new UnityEngine.Vector2(m_pAirCraftItemBomb.m_iChargingCount, 1f), CAnimationEventBase.enAnimationType.enANITYPE_VESSEL, pCountText, 0f, 0f, 1.5f);
		CAnimationEventScale cAnimationEventScale = new CAnimationEventScale();
		cAnimationEventScale.AddEvent(new UnityEngine.Vector2(1f, 3f), new UnityEngine.Vector2(1.4f, 3f), CAnimationEventBase.enAnimationType.enANITYPE_LERP, pCountText, 0f, 0f, 0.2f);
		CAnimationEventScale cAnimationEventScale2 = new CAnimationEventScale();
		cAnimationEventScale2.AddEvent(new UnityEngine.Vector2(1.4f, 3f), new UnityEngine.Vector2(1f, 1f), CAnimationEventBase.enAnimationType.enANITYPE_LERP, pCountText, 0f, 0f, 0.2f);
		cAnimationEventScale.NextEvent(cAnimationEventScale2);
		cAnimationEventTextCount.NextEvent(cAnimationEventScale);
		Singleton<CUIAnimationEventMgr>.Instance.AddEvent(cAnimationEventTextCount);
	}

	/// <summary>
	/// Same sequence as the bomb count, driven by the rocket's charging count once the rocket
	/// button has slid in.
	/// </summary>
	public void OnDelegateUIAnimationRocketBtn(CUIBase p, int iIndex)
	{
		CUIBase pCountText = m_pUserInterface.GetUI(enUIType.enUITEXT, (int)enUITextFont.enTextFont_ROCKET);
		pCountText.SetVisible(true);
		CAnimationEventTextCount cAnimationEventTextCount = new CAnimationEventTextCount();
		cAnimationEventTextCount.AddEvent(new UnityEngine.Vector2(0f, 0f), new UnityEngine.Vector2(m_pAirCraftItemRocket.m_iChargingCount, 1f), CAnimationEventBase.enAnimationType.enANITYPE_VESSEL, pCountText, 0f, 0f, 1.5f);
		CAnimationEventScale cAnimationEventScale = new CAnimationEventScale();
		cAnimationEventScale.AddEvent(new UnityEngine.Vector2(1f, 3f), new UnityEngine.Vector2(1.4f, 3f), CAnimationEventBase.enAnimationType.enANITYPE_LERP, pCountText, 0f, 0f, 0.2f);
		CAnimationEventScale cAnimationEventScale2 = new CAnimationEventScale();
		cAnimationEventScale2.AddEvent(new UnityEngine.Vector2(1.4f, 3f), new UnityEngine.Vector2(1f, 1f), CAnimationEventBase.enAnimationType.enANITYPE_LERP, pCountText, 0f, 0f, 0.2f);
		cAnimationEventScale.NextEvent(cAnimationEventScale2);
		cAnimationEventTextCount.NextEvent(cAnimationEventScale);
		Singleton<CUIAnimationEventMgr>.Instance.AddEvent(cAnimationEventTextCount);
	}

	/// <summary>
	/// Example: with iCurCatrige 0 and iMaxCatrige 3, the rocket button is shown again, the
	/// disabled image is hidden, and the count runs from 0 to 3 before the scale pop.
	/// </summary>
	public void ResetUIAnimationRocketBtn(int iCurCatrige, int iMaxCatrige)
	{
		if (iCurCatrige == 0)
		{
			CUIButtonEX cUIButtonEX = (CUIButtonEX)m_pUserInterface.GetUI(enUIType.enUIBTN, (int)enUIBUTTON.enBtn_ROCKET);
			cUIButtonEX.SetVisible(true);
			CUIBase pDisableImage = m_pUserInterface.GetUI(enUIType.enUIIMG, (int)enUIImage.enIMG_ROCKET_DISABLE);
			pDisableImage.SetVisible(false);
		}
		CUIBase pCountText = m_pUserInterface.GetUI(enUIType.enUITEXT, (int)enUITextFont.enTextFont_ROCKET);
		pCountText.SetVisible(true);
		CAnimationEventTextCount cAnimationEventTextCount = new CAnimationEventTextCount();
		cAnimationEventTextCount.AddEvent(new UnityEngine.Vector2(iCurCatrige, 0f), new UnityEngine.Vector2(iMaxCatrige, 1f), CAnimationEventBase.enAnimationType.enANITYPE_VESSEL, pCountText, 0f, 0f, 1.5f);
		CAnimationEventScale cAnimationEventScale = new CAnimationEventScale();
		cAnimationEventScale.AddEvent(new UnityEngine.Vector2(1f, 3f), new UnityEngine.Vector2(1.4f, 3f), CAnimationEventBase.enAnimationType.enANITYPE_LERP, pCountText, 0f, 0f, 0.2f);
		CAnimationEventScale cAnimationEventScale2 = new CAnimationEventScale();
		cAnimationEventScale2.AddEvent(new UnityEngine.Vector2(1.4f, 3f), new UnityEngine.Vector2(1f, 1f), CAnimationEventBase.enAnimationType.enANITYPE_LERP, pCountText, 0f, 0f, 0.2f);
		cAnimationEventScale.NextEvent(cAnimationEventScale2);
		cAnimationEventTextCount.NextEvent(cAnimationEventScale);
		Singleton<CUIAnimationEventMgr>.Instance.AddEvent(cAnimationEventTextCount);
	}

	/// <summary>
	/// Does the same as ResetUIAnimationRocketBtn, but for the enBtn_GODBLESS button, its disabled
	/// image and the bomb count text.
	/// </summary>
	public void ResetUIAnimationGobtBtn(int iCurCatrige, int iMaxCatrige)
	{
		if (iCurCatrige == 0)
		{
			CUIButtonEX cUIButtonEX = (CUIButtonEX)m_pUserInterface.GetUI(enUIType.enUIBTN, (int)enUIBUTTON.enBtn_GODBLESS);
			cUIButtonEX.SetVisible(true);
			CUIBase pDisableImage = m_pUserInterface.GetUI(enUIType.enUIIMG, (int)enUIImage.enIMG_GODBLESS_DISABLE);
			pDisableImage.SetVisible(false);
		}
		CUIBase pCountText = m_pUserInterface.GetUI(enUIType.enUITEXT, (int)enUITextFont.enTextFont_GODBLESS);
		pCountText.SetVisible(true);
		CAnimationEventTextCount cAnimationEventTextCount = new CAnimationEventTextCount();
		cAnimationEventTextCount.AddEvent(new UnityEngine.Vector2(iCurCatrige, 0f), new UnityEngine.Vector2(iMaxCatrige, 1f), CAnimationEventBase.enAnimationType.enANITYPE_VESSEL, pCountText, 0f, 0f, 1.5f);
		CAnimationEventScale cAnimationEventScale = new CAnimationEventScale();
		cAnimationEventScale.AddEvent(new UnityEngine.Vector2(1f, 3f), new UnityEngine.Vector2(1.4f, 3f), CAnimationEventBase.enAnimationType.enANITYPE_LERP, pCountText, 0f, 0f, 0.2f);
		CAnimationEventScale cAnimationEventScale2 = new CAnimationEventScale();
		cAnimationEventScale2.AddEvent(new UnityEngine.Vector2(1.4f, 3f), new UnityEngine.Vector2(1f, 1f), CAnimationEventBase.enAnimationType.enANITYPE_LERP, pCountText, 0f, 0f, 0.2f);
		cAnimationEventScale.NextEvent(cAnimationEventScale2);
		cAnimationEventTextCount.NextEvent(cAnimationEventScale);
		Singleton<CUIAnimationEventMgr>.Instance.AddEvent(cAnimationEventTextCount);
	}

	public void OnDelegateUIAnimationBulletBtn(CUIBase p, int iIndex)
	{
		// Runs once the bullet button's slide ends. It starts the bullet animation and the mission
		// UI at that point.
		m_pUIBulletAnimation.SetStart();
		Singleton<CInGameStageMgr>.Instance.GetInGameMissionInfoMgr().MissionUIStart();
	}

	/// <summary>
	/// Each button's animation takes its endpoints from the button's current position before SetPos
	/// moves it. So the button jumps to an offset and lerps back to its layout position.
	/// </summary>
	public void SetStatrtGagegBar()
	{
		CUIButtonEX cUIButtonEX = (CUIButtonEX)m_pUserInterface.GetUI(enUIType.enUIBTN, (int)enUIBUTTON.enBtn_PAUSE);
		cUIButtonEX.SetVisible(true);
		cUIButtonEX = (CUIButtonEX)m_pUserInterface.GetUI(enUIType.enUIBTN, (int)enUIBUTTON.enBtn_GODBLESS);
		cUIButtonEX.SetVisible(true);
		CAnimationEventPosition cAnimationEventPosition = new CAnimationEventPosition();
		// Example: a bomb button at x 900 is drawn at 300 and lerps back to 900 in 0.5. Its done
		// delegate then starts the count animation.
		cAnimationEventPosition.AddEvent(new UnityEngine.Vector2(cUIButtonEX.GetPosX() - 600f, cUIButtonEX.GetPosY()), new UnityEngine.Vector2(cUIButtonEX.GetPosX(), cUIButtonEX.GetPosY()), CAnimationEventBase.enAnimationType.enANITYPE_LERP, cUIButtonEX, 0f, 0f, 0.5f);
		cAnimationEventPosition.SetAnimateDoneDelegate(OnDelegateUIAnimationGODBLESSBtn);
		Singleton<CUIAnimationEventMgr>.Instance.AddEvent(cAnimationEventPosition);
		cUIButtonEX.SetPos(cUIButtonEX.GetPosX() - 600f, cUIButtonEX.GetPosY());
		cUIButtonEX = (CUIButtonEX)m_pUserInterface.GetUI(enUIType.enUIBTN, (int)enUIBUTTON.enBtn_BOOST);
		cUIButtonEX.SetVisible(true);
		cAnimationEventPosition = new CAnimationEventPosition();
		// In joystick mode the boost button enters from 400 to the right; otherwise it enters from
		// 400 to the left.
		if (UserInfo.CUserInfoOption.m_bJoyMode)
		{
			cAnimationEventPosition.AddEvent(new UnityEngine.Vector2(cUIButtonEX.GetPosX() + 400f, cUIButtonEX.GetPosY()), new UnityEngine.Vector2(cUIButtonEX.GetPosX(), cUIButtonEX.GetPosY()), CAnimationEventBase.enAnimationType.enANITYPE_LERP, cUIButtonEX, 0f, 0f, 0.7f);
			Singleton<CUIAnimationEventMgr>.Instance.AddEvent(cAnimationEventPosition);
			cUIButtonEX.SetPos(cUIButtonEX.GetPosX() + 400f, cUIButtonEX.GetPosY());
		}
		else
		{
			cAnimationEventPosition.AddEvent(new UnityEngine.Vector2(cUIButtonEX.GetPosX() - 400f, cUIButtonEX.GetPosY()), new UnityEngine.Vector2(cUIButtonEX.GetPosX(), cUIButtonEX.GetPosY()), CAnimationEventBase.enAnimationType.enANITYPE_LERP, cUIButtonEX, 0f, 0f, 0.7f);
			Singleton<CUIAnimationEventMgr>.Instance.AddEvent(cAnimationEventPosition);
			cUIButtonEX.SetPos(cUIButtonEX.GetPosX() - 400f, cUIButtonEX.GetPosY());
		}
		// The joystick button appears only in joystick mode. It enters from 600 to the left, and
		// its done delegate shows the joystick image.
		if (UserInfo.CUserInfoOption.m_bJoyMode)
		{
			cUIButtonEX = (CUIButtonEX)m_pUserInterface.GetUI(enUIType.enUIBTN, (int)enUIBUTTON.enBtn_JOY);
			cUIButtonEX.SetVisible(true);
			cAnimationEventPosition = new CAnimationEventPosition();
			cAnimationEventPosition.AddEvent(new UnityEngine.Vector2(cUIButtonEX.GetPosX() - 600f, cUIButtonEX.GetPosY()), new UnityEngine.Vector2(cUIButtonEX.GetPosX(), cUIButtonEX.GetPosY()), CAnimationEventBase.enAnimationType.enANITYPE_LERP, cUIButtonEX, 0f, 0f, 0.7f);
			cAnimationEventPosition.SetAnimateDoneDelegate(OnDelegateUIAnimationJoyBtn);
			Singleton<CUIAnimationEventMgr>.Instance.AddEvent(cAnimationEventPosition);
			cUIButtonEX.SetPos(cUIButtonEX.GetPosX() - 600f, cUIButtonEX.GetPosY());
		}
		cUIButtonEX = (CUIButtonEX)m_pUserInterface.GetUI(enUIType.enUIBTN, (int)enUIBUTTON.enBtn_BULLET);
		cUIButtonEX.SetVisible(true);
		cAnimationEventPosition = new CAnimationEventPosition();
		// The bullet button enters from 400 to the right. OnDelegateUIAnimationBulletBtn, run when
		// it ends, starts the bullet animation and mission UI.
		cAnimationEventPosition.AddEvent(new UnityEngine.Vector2(cUIButtonEX.GetPosX() + 400f, cUIButtonEX.GetPosY()), new UnityEngine.Vector2(cUIButtonEX.GetPosX(), cUIButtonEX.GetPosY()), CAnimationEventBase.enAnimationType.enANITYPE_LERP, cUIButtonEX, 0f, 0f, 0.7f);
		cAnimationEventPosition.SetAnimateDoneDelegate(OnDelegateUIAnimationBulletBtn);
		Singleton<CUIAnimationEventMgr>.Instance.AddEvent(cAnimationEventPosition);
		cUIButtonEX.SetPos(cUIButtonEX.GetPosX() + 400f, cUIButtonEX.GetPosY());
		cUIButtonEX = (CUIButtonEX)m_pUserInterface.GetUI(enUIType.enUIBTN, (int)enUIBUTTON.enBtn_ROCKET);
		cUIButtonEX.SetVisible(true);
		cAnimationEventPosition = new CAnimationEventPosition();
		// The rocket button enters from 600 to the right over 0.5. Its done delegate starts the
		// rocket count animation.
		cAnimationEventPosition.AddEvent(new UnityEngine.Vector2(cUIButtonEX.GetPosX() + 600f, cUIButtonEX.GetPosY()), new UnityEngine.Vector2(cUIButtonEX.GetPosX(), cUIButtonEX.GetPosY()), CAnimationEventBase.enAnimationType.enANITYPE_LERP, cUIButtonEX, 0f, 0f, 0.5f);
		Singleton<CUIAnimationEventMgr>.Instance.AddEvent(cAnimationEventPosition);
		cAnimationEventPosition.SetAnimateDoneDelegate(OnDelegateUIAnimationRocketBtn);
		cUIButtonEX.SetPos(cUIButtonEX.GetPosX() + 600f, cUIButtonEX.GetPosY());
		UnityEngine.Color color = CMath.GetColor(0, 255, 255, 255);
		// Lays out 20 bars 10.2 apart. Bar 19 sits 193.8 right of the first, and its scale event
		// lasts 0.1 + 0.04 * 19 = 0.86, so the bars finish one after another.
		for (int i = 0; i < 20; i++)
		{
			CUIImage cUIImage = (CUIImage)m_pUserInterface.GetUI(enUIType.enUIIMG, (int)enUIImage.enIMG_GAGE_BAR + i);
			cUIImage.SetVisible(true);
			cUIImage.SetColor(color);
			// The stored position is cast to int, so it is cut to whole units before the spacing
			// is added.
			cUIImage.SetPos((int)m_vLifeGageFirstPos.x + 10.2f * i, (int)m_vLifeGageFirstPos.y);
			CAnimationEventScale cAnimationEventScale = new CAnimationEventScale();
			cAnimationEventScale.AddEvent(new UnityEngine.Vector2(1f, 1f), new UnityEngine.Vector2(1f, 1.5f), CAnimationEventBase.enAnimationType.enANITYPE_LERP, cUIImage, 1f, 1f, 0.1f + 0.04f * i);
			// Every pass writes the same y, so after the loop the value is the gauge's original y.
			m_fLifeBarPosY = m_vLifeGageFirstPos.y;
			CAnimationEventColor cAnimationEventColor = new CAnimationEventColor();
			cAnimationEventColor.AddEvent(new UnityEngine.Vector2(0f, 1f), new UnityEngine.Vector2(1f, 1.5f), CAnimationEventBase.enAnimationType.enANITYPE_VESSEL, cUIImage, 1f, 1f, 0.5f);
			cAnimationEventScale.NextEvent(cAnimationEventColor);
			cAnimationEventScale.SetAnimateDoneDelegate(OnDelegateUIAnimationStart);
			Singleton<CUIAnimationEventMgr>.Instance.AddEvent(cAnimationEventScale);
		}
		GetInGameRadarDot().SetVisible(false);
	}

	public void OnDelegateUIAnimationJoyBtn(CUIBase p, int iIndex)
	{
		// Shows the joystick image once the joystick button's slide has ended.
		CUIImage cUIImage = (CUIImage)m_pUserInterface.GetUI(enUIType.enUIIMG, (int)enUIImage.enIMG_JOY);
		cUIImage.SetVisible(true);
	}

	public void SetInfoString(string szName)
	{
		// A new item message stops the earlier one's animation, so the latest name replaces the
		// old one at once.
		if (m_iInfoString != -1)
		{
			Singleton<CUIAnimationEventMgr>.Instance.StopEvent(m_iInfoString);
		}
		m_pItemString.SetString(szName);
		m_pItemString.SetVisible(true);
		m_pItemString.SetColor(CMath.GetColor(200, 255, 255, 40));
		CAnimationEventScale cAnimationEventScale = new CAnimationEventScale();
		// The chain is: grow to 1.3 in 0.2, shrink back in 0.2, hold in place for 1, then a color
		// event from 1 to 0 over 0.2.
		cAnimationEventScale.AddEvent(new UnityEngine.Vector2(1f, 1f), new UnityEngine.Vector2(1.3f, 1f), CAnimationEventBase.enAnimationType.enANITYPE_LERP, m_pItemString, 0f, 0f, 0.2f);
		CAnimationEventScale cAnimationEventScale2 = new CAnimationEventScale();
		cAnimationEventScale2.AddEvent(new UnityEngine.Vector2(1.3f, 1f), new UnityEngine.Vector2(1f, 1f), CAnimationEventBase.enAnimationType.enANITYPE_LERP, m_pItemString, 0f, 0f, 0.2f);
		cAnimationEventScale.SetAnimateDoneDelegate(OnDelegateInfoString);
		CAnimationEventPosition cAnimationEventPosition = new CAnimationEventPosition();
		cAnimationEventPosition.AddEvent(new UnityEngine.Vector2(m_pItemString.GetPosX(), m_pItemString.GetPosY()), new UnityEngine.Vector2(m_pItemString.GetPosX(), m_pItemString.GetPosY()), CAnimationEventBase.enAnimationType.enANITYPE_LERP, m_pItemString, 0f, 0f, 1f);
		CAnimationEventColor cAnimationEventColor = new CAnimationEventColor();
		cAnimationEventColor.AddEvent(new UnityEngine.Vector2(1f, 1f), new UnityEngine.Vector2(0f, 1f), CAnimationEventBase.enAnimationType.enANITYPE_VESSEL, m_pItemString, 0f, 0f, 0.2f);
		cAnimationEventPosition.NextEvent(cAnimationEventColor);
		cAnimationEventScale2.NextEvent(cAnimationEventPosition);
		cAnimationEventScale.NextEvent(cAnimationEventScale2);
		cAnimationEventScale.SetAnimateDoneDelegate(OnDelegateInfoString);
		m_iInfoString = Singleton<CUIAnimationEventMgr>.Instance.AddEvent(cAnimationEventScale);
	}

	public void OnDelegateInfoString(CUIBase p, int iIndex)
	{
		// Hides the item text and clears the index, so the next call has nothing to stop.
		p.SetVisible(false);
		m_iInfoString = -1;
	}

	public CUserInterface GetUserInterface()
	{
		return m_pUserInterface;
	}

	public void OnPreRender()
	{
		CUIImage cUIImage = (CUIImage)m_pUserInterface.GetUI(enUIType.enUIIMG, (int)enUIImage.enIMG_UI_TARGET);
		// The target image is drawn at 200 by 200 only if the layout has it.
		if (cUIImage != null)
		{
			cUIImage.Render(200f, 200f);
		}
	}

	public void Update()
	{
		// The shared animation manager advances first, using CFPS elapsed time. Then this HUD,
		// mission info, bullet animation, result screen and radar update in that order.
		Singleton<CUIAnimationEventMgr>.Instance.Update(CFPS.GetInstance().m_fElapsedTime);
		m_pUserInterface.Update();
		Singleton<CInGameStageMgr>.Instance.GetInGameMissionInfoMgr().Update();
		m_pUIBulletAnimation.Update();
		m_pUIInGameResult.Update(CFPS.GetInstance().m_fElapsedTime);
		m_pInGameRadar.Update();
	}
}
