/*
 * Turns touch, device tilt, gamepad buttons and axes, and an on-screen stick into commands on the
 * player's CMyChar. SetMyChar must run first: it stores the character and interface, wires the
 * in-game buttons to the press and release handlers here, and creates the gesture tracker that
 * Update and OnTouchEvent use. Each frame, Update lets an open popup take input first, waits in
 * the first game state for a gamepad press, and spends the first 4 seconds of m_fStartTimer
 * capturing the resting tilt as a baseline. After that, the tilt offset from the baseline (or the
 * gamepad axes, or the virtual stick) drives SetRotX and SetRotY. The stage callbacks toggle
 * m_bControllerDisable, which blocks steering and button input while it is set.
 */
using UnityEngine;

using System;

using UserInfo;

class CPlayerController
    {
		CUserInterface m_pMainInterface  ;

		CMyChar m_pMyChar  ;

		/// <summary>
		/// Seconds added by Update while the controller is enabled; while it is 4 or less, the tilt
		/// baseline is recaptured instead of steering.
		/// </summary>
		float m_fStartTimer  ;

		/// <summary>
		/// Resting tilt baseline: scaled accelerometer readings truncated to int. Steering works on
		/// the difference between these and the current reading.
		/// </summary>
		int m_iAccX  ;
		int m_iAccY  ;
		int m_iAccZ  ;

		/// <summary>
		/// Set by a bullet press, so a release only stops bullets that this controller started.
		/// </summary>
		bool m_bMouseClick  ;
		bool m_bRocketClick  ;

		/// <summary>
		/// Set true by the stage-end, next-stage, group-end, game-end and bomb-time callbacks; set
		/// false by next-group, waypoint, start-point-check, Reset and SetMyChar.
		/// </summary>
		public bool   m_bControllerDisable    { get; set;  }
		bool m_bGameStart  ;
		bool m_bWindowMouseEdit  ;

		/// <summary>
		/// One-shot callback: Update calls it once after calibration ends, then clears it.
		/// </summary>
		DelegateGameModeSelect m_pDelegateGameModeSelect  ;

		CGesture m_pGesture  ;

		/// <summary>
		/// True only between the stick button's click and up handlers; UpdateVirtualJoyMode steers
		/// only while it is set.
		/// </summary>
		bool	m_bVirtualJoyMode;
		int m_iTouchIndex;
		CUIButtonEX		m_pBtnBullet;
		CUIButtonEX		m_pBtnRocket;
		CUIButtonEX		m_pBtnShiled;
		CUIButtonEX		m_pBtnBoost;
		CUIButtonEX		m_pBtnBoostDown;
		CUIButtonEX		m_pBtnJoy;
		CUIImage		m_pIMGJoy;
		/// <summary>
		/// Latest finger position on the stick. m_vJoyOriPos is the stick button's home position,
		/// read in SetMyChar and restored on release.
		/// </summary>
		Vector2			m_vJoyInPutPos = Vector2.zero;
		Vector2			m_vJoyOriPos = Vector2.zero;



		/// <summary>
		/// Clears the gesture tracker and drops the reference; SetMyChar creates a new one.
		/// </summary>
		public void  AllClear() {
			m_pGesture.GestureClear();
			m_pGesture = null;
		}
		/// <summary>
		/// OK handler of the popup opened by SetJoysticMode. It turns gamepad mode on globally and
		/// ignores iFlag.
		/// </summary>
		void OnDelegateJoysticMode(int iFlag) {
			GlobalData.g_bJoysticMode = true;
		}
		/// <summary>
		/// Stores the callback that Update fires with enIGS_GAME once the 4-second calibration is
		/// over.
		/// </summary>
		public void  SetDelegateGameModeSelect(DelegateGameModeSelect p )
        {
	        m_pDelegateGameModeSelect = null;
	        m_pDelegateGameModeSelect = p;
        }
        /// <summary>
        /// The press sets m_bRocketClick so the matching release only stops firing when this
        /// controller started it.
        /// </summary>
        protected void SetRocketBtnClickDelegate(float fPosX, float fPosY)
        {
	        m_bRocketClick = true;
	        m_pMyChar.SetRocket(true);
        }
        /// <summary>
        /// The bullet button has its own flag, so releasing one weapon leaves the other firing if
        /// both were held.
        /// </summary>
        public void SetRocketBtnUpDelegate()
        {
	        if (m_bRocketClick == true)
		        m_pMyChar.SetRocket(false);
	         m_bRocketClick = false;
        }
        /// <summary>
        /// The position arguments are ignored; the gamepad path calls this with (0,0).
        /// </summary>
        protected void SetBulletBtnClickDelegate(float fPosX, float fPosY)
        {
	        m_bMouseClick = true;
	        m_pMyChar.SetBullet(true);
        }
        
        public void SetBulletBtnUpDelegate()
        {
	        if (m_bMouseClick == true)
		        m_pMyChar.SetBullet(false);
	        m_bMouseClick = false;
        }
        protected void SetGODBLESSBtnClickDelegate(float fPosX, float fPosY)
        {
	        m_pMyChar.ShotGODBLESS();
        }
        
        /// <summary>
        /// Boost press sets acceleration to -2; the release handlers decide whether it goes back to
        /// +2.
        /// </summary>
        protected void SetBoostBtnClickDelegate(float fPosX, float fPosY)
        {
            m_pMyChar.SetAccel(-2f);
        }
        /// <summary>
        /// Moves both the stick button and its knob image to where the finger landed. The stick's
        /// centre becomes that point, because UpdateVirtualJoyMode measures from the button's
        /// position.
        /// </summary>
        protected void SetJoytBtnClickDelegate(float fPosX, float fPosY)
        {
            m_vJoyInPutPos = new Vector2(fPosX, fPosY);
            m_pBtnJoy.SetPos(m_vJoyInPutPos.x, m_vJoyInPutPos.y);
            m_pIMGJoy.SetPos(m_vJoyInPutPos.x, m_vJoyInPutPos.y);
            m_bVirtualJoyMode = true;
        }

        /// <summary>
        /// Only records the finger position; the knob is placed each frame in UpdateVirtualJoyMode.
        /// </summary>
        protected void SetJoytBtnMoveDelegate(float fPosX, float fPosY)
        {
			m_vJoyInPutPos = new Vector2(fPosX, fPosY);
        }
        /// <summary>
        /// Returns the button to its home position. The knob image is not moved here;
        /// UpdateVirtualJoyMode eases it back.
        /// </summary>
        protected void SetJoyBtnUpDelegate()
        {
			m_pBtnJoy.SetPos(m_vJoyOriPos.x, m_vJoyOriPos.y);
			m_bVirtualJoyMode = false;
        }
        /// <summary>
        /// In on-screen stick mode without a gamepad, a release toggles the boost: the boost button
        /// hides, boost-down shows, and acceleration goes to -2, which SetBoostDownBtnUpDelegate
        /// later undoes. In every other case the release sets +2, ending the -2 that the press set.
        /// </summary>
        protected void SetBoostBtnUpDelegate()
        {
			if (CUserInfoOption.m_bJoyMode && !GlobalData.g_bJoysticMode)
            {
				m_pBtnBoost.SetVisible(false);
				m_pBtnBoostDown.SetVisible(true);
				m_pMyChar.SetAccel(-2f);
            }
            else
            {
				m_pMyChar.SetAccel(2f);
            }
        }

		/// <summary>
		/// Second half of the stick-mode boost toggle: restores the boost button and sets
		/// acceleration back to 2.
		/// </summary>
		protected void SetBoostDownBtnUpDelegate()
		{
			m_pBtnBoost.SetVisible(true);
			m_pBtnBoostDown.SetVisible(false);
			m_pMyChar.SetAccel(2f);
		}
        #region Delegate Proc

        /// <summary>
        /// The stage callbacks below only log and switch m_bControllerDisable, so they decide when
        /// touch and steering input are taken.
        /// </summary>
        public void OnDelegateNextStage()
        {
	        GlobalData.Log("OnDelegateNextStage");
	        m_bControllerDisable = true;
        }
        public void OnDelegateStageEnd()
        {
	        GlobalData.Log("OnDelegateStageEnd");
	        m_bControllerDisable = true;
        }
        public void OnDelegateNextGroup()
        {
	        m_bControllerDisable = false;
        }
        public void OnDelegateGroupEnd()
        {
	        GlobalData.Log("OnDelegateGroupEnd");
	        m_bControllerDisable = true;
        }
        public void OnDelegateWayPoint()
        {
	        GlobalData.Log("OnDelegateWayPoint");
	        m_bControllerDisable = false;
        }	
        public void OnDelegateGameEnd()
        {
	        GlobalData.Log("OnDelegateGameEnd");
	        m_bControllerDisable = true;
        }
        public void OnDelegateStartPointCheck()
        {
	        GlobalData.Log("OnDelegateStartPointCheck");
	        m_bControllerDisable = false;
        }	
        public void OnDelegateBombTime()
        {
	        GlobalData.Log("OnDelegateBombTime");
	        m_bControllerDisable = true;
        }
        /// <summary>
        /// Maps the four swipe and angle gestures to avoid indices 0 to 3; any other gesture type
        /// is ignored.
        /// </summary>
        public void OnDelegateGestureEvent(int iType)
        {
	        switch(iType)
	        {
	        case (int)enGesture.enGesture_LEFT_LINE:
		        m_pMyChar.SetAvoid(0);
		        break;
	        case (int)enGesture.enGesture_RIGHT_LINE:
		        m_pMyChar.SetAvoid(1);
		        break;
	        case (int)enGesture.enGesture_LEFT_ANGLE:
		        m_pMyChar.SetAvoid(2);
		        break;
	        case (int)enGesture.enGesture_RIGHT_ANGLE:
		        m_pMyChar.SetAvoid(3);
		        break;
	        }
        }
        #endregion

        /// <summary>
        /// Drops the character, interface and gesture references. SetMyChar must run again before
        /// Update or OnTouchEvent, which dereference them.
        /// </summary>
        public void Reset()   
        {
	        m_pMyChar = null;
	        m_pMainInterface = null;
	        m_bControllerDisable = false;
            m_pGesture = null;
        }
        /// <summary>
        /// Binds the bullet, rocket, boost and shield buttons, and in virtual-stick mode the stick,
        /// the boost-down button and the stick knob image.
        /// </summary>
        public  void SetMyChar(CMyChar pMy, CUserInterface pUI)
        {
	        m_pMyChar = pMy;
	        CUIButtonEX pBtn = (CUIButtonEX)pUI.GetUI(enUIType.enUIBTN, (int)CInGameUserInterface.enUIBUTTON.enBtn_GODBLESS);
	        pBtn.SetButtonClickDelegate(SetGODBLESSBtnClickDelegate);
	        m_pBtnShiled = pBtn;
            pBtn = (CUIButtonEX)pUI.GetUI(enUIType.enUIBTN, (int)CInGameUserInterface.enUIBUTTON.enBtn_BULLET);
            pBtn.SetButtonClickDelegate(SetBulletBtnClickDelegate);
            pBtn.SetButtonUpDelegate(SetBulletBtnUpDelegate);
            m_pBtnBullet = pBtn;
            pBtn = (CUIButtonEX)pUI.GetUI(enUIType.enUIBTN, (int)CInGameUserInterface.enUIBUTTON.enBtn_ROCKET);
            pBtn.SetButtonClickDelegate(SetRocketBtnClickDelegate);
            pBtn.SetButtonUpDelegate(SetRocketBtnUpDelegate);
			m_pBtnRocket = pBtn;
			m_pBtnBoost = ((CUIButtonEX)pUI.GetUI(enUIType.enUIBTN, (int)CInGameUserInterface.enUIBUTTON.enBtn_BOOST));
			// In stick mode no click handler is bound, so the boost button acts only on release
			// through the toggle in SetBoostBtnUpDelegate.
			if (!CUserInfoOption.m_bJoyMode)
			{
                m_pBtnBoost.SetButtonClickDelegate(SetBoostBtnClickDelegate);
			}
            m_pBtnBoost.SetButtonUpDelegate(SetBoostBtnUpDelegate);

			if (CUserInfoOption.m_bJoyMode)
			{
				m_pBtnBoostDown = ((CUIButtonEX)pUI.GetUI(enUIType.enUIBTN, (int)CInGameUserInterface.enUIBUTTON.enBtn_BOOST_DOWN));
				m_pBtnBoostDown.SetButtonUpDelegate(SetBoostDownBtnUpDelegate);
			}

			if (CUserInfoOption.m_bJoyMode)
			{
				m_pBtnJoy = ((CUIButtonEX)pUI.GetUI(enUIType.enUIBTN, (int)CInGameUserInterface.enUIBUTTON.enBtn_JOY));
				m_pBtnJoy.SetButtonClickDelegate(SetJoytBtnClickDelegate);
				m_pBtnJoy.SetButtonMoveDelegate(SetJoytBtnMoveDelegate);
				m_pBtnJoy.SetButtonUpDelegate(SetJoyBtnUpDelegate);
				// The home position is read here, before any touch moves the button.
				m_vJoyOriPos = new Vector2(m_pBtnJoy.GetPosX(), m_pBtnJoy.GetPosY());
				m_pIMGJoy = ((CUIImage)pUI.GetUI(enUIType.enUIIMG, (int)CInGameUserInterface.enUIImage.enIMG_JOY));
			}

	        m_pMainInterface = pUI;
	        m_bControllerDisable = false;
            // A new tracker is made on each bind, and its gesture callback goes to
            // OnDelegateGestureEvent.
            m_pGesture = new CGesture();
            m_pGesture.SetDelegateGesture(OnDelegateGestureEvent);

			GameObject.Find("MainCamera").GetComponent<GrayscaleEffect>().enabled = true;
			// Multi-touch lets a fire button and the stick or a gesture be held at the same time.
			Input.multiTouchEnabled = true;
        }
        public  void FixedUpdate()
        {

        }

		/// <summary>
		/// Asks the player to confirm gamepad use; only the OK handler turns gamepad mode on.
		/// InPutJoySticMode calls this on any gamepad press made before that.
		/// </summary>
		public void SetJoysticMode() {
            CPopupMessageBox pPopup = new CPopupMessageBox(enUIPopupMessageBox.enUIPopupMessageBox_OKNCANCEL);
			pPopup.SetDelegateMsgOK(OnDelegateJoysticMode);
			Singleton<CPopupMgr>.Instance.AddPopup(pPopup, "MessageBox", "Table/UI/ASHMessageBox");
			pPopup.SetString(Singleton<GlobalTableMgr>.Instance.GetStringMgr().GetGameString("POPUP_MSG_TITLE_JOYSTIC_FIND"), Singleton<GlobalTableMgr>.Instance.GetStringMgr().GetGameString("POPUP_MSG_TITLE_JOYSTIC_USE"));
		}



		/// <summary>
		/// Recaptures the tilt baseline from the current reading. It scales by the gyro table's
		/// m_fAccelateMinGam, while Update scales by CUserInfoOption.m_fGyro_MinGam.
		/// </summary>
		public void GyroReload() {
            GyroTbl pGyroTbl = Singleton<GlobalTableMgr>.Instance.GetCameraTableMgr().GetGyro(CUserInfoOption.m_iGyro);

            m_iAccX = (int)(Input.acceleration.x * pGyroTbl.m_fAccelateMinGam);
            m_iAccY = (int)(Input.acceleration.y * pGyroTbl.m_fAccelateMinGam);
            m_iAccZ = (int)(Input.acceleration.z * pGyroTbl.m_fAccelateMinGam);

		}



		/// <summary>
		/// Tilt input from an external source. It calibrates the same way while m_fStartTimer,
		/// advanced only by Update, is 4 or less. After that, an offset beyond ±2 gives a fixed
		/// rotation of ±deltaTime with no scaling; for example, baseline Z 5 and reading 9 gives an
		/// offset of 4 and SetRotX(+deltaTime).
		/// </summary>
		public void OnAccelEvent(int iPosX, int iPosY, int iPosZ)
		{
			if (m_fStartTimer <= 4f)
			{
				m_iAccX = iPosX;
				m_iAccY = iPosY;
				m_iAccZ = iPosZ;
				return;
			}

			if (m_bControllerDisable) return;
			int iTempX = 0, iTempY = 0, iTempZ = 0;
			int iTempPosX = iPosX, iTempPosY = iPosY, iTempPosZ = iPosZ;
			iTempX = iTempPosX - m_iAccX; iTempY = iTempPosY - m_iAccY; iTempZ = iTempPosZ - m_iAccZ;
			if (iTempZ < -2f)
				m_pMyChar.SetRotX(-Time.deltaTime);
			else if (iTempZ > 2f)
				m_pMyChar.SetRotX(Time.deltaTime);
			else if (iTempZ <= 2f && iTempZ >= -2f)
				m_pMyChar.SetRotX(0);

			if (iTempY < -2f)
				m_pMyChar.SetRotY(-Time.deltaTime);
			else if (iTempY > 2f)
				m_pMyChar.SetRotY(Time.deltaTime);
			else if (iTempY <= 2f && iTempY >= -2f)
				m_pMyChar.SetRotY(0);
		}

		public void OnTouchEvent(int iType, int iTouchIndex, int iPosX, int iPosY)
		{
			// A release in the first state starts the game, even when a popup then takes the
			// touch.
			if (CInGameStageMgr.Instance.enGameState() == CInGameStageMgr.enInGameState.enIGS_FIRST && iType == (int)enTouchType.enTOUCH_RELEASE)
			{
				CInGameStageMgr.Instance.SetGameStart();
			}

            Vector2 vPos = new Vector2();
            // Scales screen pixels to the base resolution. Only gesture points are scaled; button
            // hit tests get raw pixels. For example, a base width of 1280 on a 1920-pixel screen
            // gives 0.667, so x 960 becomes 640.
            float fWidth = GlobalData.g_fBaseWidth / Screen.width;
            float fHeight = GlobalData.g_fBaseHeight / Screen.height;

            vPos = new Vector2(iPosX,iPosY);
            // While a popup is open, every touch goes to it and nothing else runs, even when the
            // controller is disabled.
            if (Singleton<CPopupMgr>.Instance.ISPopup())
            {
                switch (iType)
                {
                    case (int)enTouchType.enTOUCH_PRESS:
                        Singleton<CPopupMgr>.Instance.MouseClick((int)enTouchType.enTOUCH_PRESS, (int)vPos.x, (int)vPos.y, iTouchIndex);
                        break;
                    case (int)enTouchType.enTOUCH_MOVE:
                        Singleton<CPopupMgr>.Instance.MouseClick((int)enTouchType.enTOUCH_MOVE, (int)vPos.x, (int)vPos.y, iTouchIndex);
                        break;
                    case (int)enTouchType.enTOUCH_RELEASE:
                        Singleton<CPopupMgr>.Instance.MouseClick((int)enTouchType.enTOUCH_RELEASE, (int)vPos.x, (int)vPos.y, iTouchIndex);
                        break;
                }
                return;
            }

            if (m_bControllerDisable) return;
            switch (iType)
            {
                case (int)enTouchType.enTOUCH_PRESS:
                    {
                        int iBtnType = m_pMainInterface.MouseTouchBtnCheck((int)enTouchType.enTOUCH_PRESS, (int)vPos.x, (int)vPos.y, iTouchIndex);
						// A gesture starts only when the press hit no button (-1) and stick mode
						// is off. Move and release feed the tracker whatever button they hit.
						if (iBtnType == -1 && !CUserInfoOption.m_bJoyMode)
						{
							m_pGesture.GestureStart(new Vector2(vPos.x * fWidth, vPos.y * fHeight), iTouchIndex);
						}
                    }
                    break;
                case (int)enTouchType.enTOUCH_MOVE:
                    {
                        int iBtnType = m_pMainInterface.MouseTouchBtnCheck((int)enTouchType.enTOUCH_MOVE, (int)vPos.x, (int)vPos.y, iTouchIndex);
						if (!CUserInfoOption.m_bJoyMode)
						{
							m_pGesture.GestureUdpate(new Vector2(vPos.x * fWidth, vPos.y * fHeight), iTouchIndex);
						}
                    }
                    break;
                case (int)enTouchType.enTOUCH_RELEASE:
                    {
                        int iBtnType = m_pMainInterface.MouseTouchBtnCheck((int)enTouchType.enTOUCH_RELEASE, (int)vPos.x, (int)vPos.y, iTouchIndex);
						if (!CUserInfoOption.m_bJoyMode)
						{
							m_pGesture.GestureEnd(new Vector2(vPos.x * fWidth, vPos.y * fHeight), iTouchIndex);
						}
                    }
                    break;
            }
		}
        public void Update()
        {

            Vector2 vPos = new Vector2(Input.mousePosition.x, Input.mousePosition.y);
            // An open popup pauses everything, including the character's own update.
            if (Singleton<CPopupMgr>.Instance.ISPopup())
            {
                Singleton<CPopupMgr>.Instance.PopupTouch();
                return;
            }
			// In the first state only gamepad presses are checked; any accepted press starts the
			// game.
			if (CInGameStageMgr.Instance.enGameState() == CInGameStageMgr.enInGameState.enIGS_FIRST)
			{
				if (InPutJoySticMode())
				{
					CInGameStageMgr.Instance.SetGameStart();
				}
				return;
			}
            // The character keeps updating even while the controller is disabled.
            m_pMyChar.UpdateChar(Time.deltaTime);
            if (m_bControllerDisable) return;
			m_fStartTimer += Time.deltaTime;
            GyroTbl pGyroTbl = Singleton<GlobalTableMgr>.Instance.GetCameraTableMgr().GetGyro(CUserInfoOption.m_iGyro);


			// Calibration window: the baseline is the reading multiplied by m_fGyro_MinGam and
			// truncated. With the default 18, x 0.3 becomes 5.
			if (m_fStartTimer <= 4f)
			{
				m_iAccX = (int)(Input.acceleration.x * CUserInfoOption.m_fGyro_MinGam);
				m_iAccY = (int)(Input.acceleration.y * CUserInfoOption.m_fGyro_MinGam);
				m_iAccZ = (int)(Input.acceleration.z * CUserInfoOption.m_fGyro_MinGam);
				return;
			}

			// Runs once, on the first frame after calibration: it switches the game mode, shows
			// the aircraft's bonus time and adds it to the mission time.
			if (m_pDelegateGameModeSelect != null)
			{
				m_pDelegateGameModeSelect((int)CInGameStageMgr.enInGameState.enIGS_GAME);
				CInGameStageMgr.Instance.GetUserInteface().SetInfoString(string.Format(Singleton<GlobalTableMgr>.Instance.GetStringMgr().GetGameString("ITEM_FULE"), (int)m_pMyChar.GetAirCraftTbl().m_fBounusTime));
				CInGameStageMgr.Instance.SetAddMissionTime((int)m_pMyChar.GetAirCraftTbl().m_fBounusTime);
				m_pDelegateGameModeSelect = null;
			}

			// Handles gamepad buttons every frame; the result only matters in the first state.
			InPutJoySticMode();

            int iTempX = 0, iTempY = 0, iTempZ = 0;
            int iTempPosX = (int)(Input.acceleration.x * CUserInfoOption.m_fGyro_MinGam);
            int iTempPosY = (int)(Input.acceleration.y * CUserInfoOption.m_fGyro_MinGam);
			int iTempPosZ = (int)(Input.acceleration.z * CUserInfoOption.m_fGyro_MinGam);

            // Offset from the baseline. Example: baseline Z 5 and z 0.6 gives 10 - 5 = 5. That is
            // past the 1.5 dead zone, so it is clamped to m_fMaxXValue and SetRotX gets
            // -deltaTime*5/4.
            iTempX = iTempPosX - m_iAccX; iTempY = iTempPosY - m_iAccY; iTempZ = iTempPosZ - m_iAccZ;

			// Gamepad axes replace tilt with no baseline subtracted. With the default scale, a
			// full axis of ±1 gives ±9. Vertical drives pitch and horizontal drives yaw; the Y
			// tilt is not used.
			if (GlobalData.g_bJoysticMode)
			{
				float fVerticalV = Input.GetAxis("Vertical");
				float fHorizontalV = Input.GetAxis("Horizontal");

				iTempPosX = (int)(fHorizontalV * CUserInfoOption.m_fGyro_MinGam / 2f);
				iTempPosZ = (int)(fVerticalV * CUserInfoOption.m_fGyro_MinGam / 2f);

				iTempX = iTempPosX; iTempZ = iTempPosZ;

				// Outside the dead zone the value is clamped to the table's maximum, then divided
				// by the sensitivity. Inside it, the rotation is zeroed.
				if (iTempZ < -CUserInfoOption.m_fGyro_Portrait_DeadZone)
				{
					if (iTempZ <= -pGyroTbl.m_fMaxXValue) iTempZ = (int)(-pGyroTbl.m_fMaxXValue);
					m_pMyChar.SetRotX(-Time.deltaTime * iTempZ / CUserInfoOption.m_fGyro_Portrait);
				}
				else if (iTempZ > CUserInfoOption.m_fGyro_Portrait_DeadZone)
				{
					if (iTempZ >= pGyroTbl.m_fMaxXValue) iTempZ = (int)pGyroTbl.m_fMaxXValue;
					m_pMyChar.SetRotX(-Time.deltaTime * iTempZ / CUserInfoOption.m_fGyro_Portrait);
				}
				else if (iTempZ <= CUserInfoOption.m_fGyro_Portrait_DeadZone && iTempZ >= -CUserInfoOption.m_fGyro_Portrait_DeadZone)
				{
					m_pMyChar.SetRotX(0);
				}

				if (iTempX < -CUserInfoOption.m_fGyro_LandScpae_DeadZone)
				{
					if (iTempX <= -pGyroTbl.m_fMaxYValue) iTempX = (int)(-pGyroTbl.m_fMaxYValue);
					m_pMyChar.SetRotY(Time.deltaTime * iTempX / CUserInfoOption.m_fGyro_LandScpae);
				}
				else if (iTempX > CUserInfoOption.m_fGyro_LandScpae_DeadZone)
				{
					if (iTempX >= pGyroTbl.m_fMaxYValue) iTempX = (int)pGyroTbl.m_fMaxYValue;
					m_pMyChar.SetRotY(Time.deltaTime * iTempX / CUserInfoOption.m_fGyro_LandScpae);
				}
				else if (iTempX <= CUserInfoOption.m_fGyro_LandScpae_DeadZone && iTempX >= -CUserInfoOption.m_fGyro_LandScpae_DeadZone)
				{
					m_pMyChar.SetRotY(0);
				}
			}
			else
			{

                // Tilt steers only when on-screen stick mode is off; in stick mode
                // UpdateVirtualJoyMode steers instead.
                if (CUserInfoOption.m_bJoyMode == false)
                {
				    if (iTempZ < -CUserInfoOption.m_fGyro_Portrait_DeadZone)
				    {
					    if (iTempZ <= -pGyroTbl.m_fMaxXValue) iTempZ = (int)(-pGyroTbl.m_fMaxXValue);
					    m_pMyChar.SetRotX(-Time.deltaTime * iTempZ / CUserInfoOption.m_fGyro_Portrait);
				    }
				    else if (iTempZ > CUserInfoOption.m_fGyro_Portrait_DeadZone)
				    {
					    if (iTempZ >= pGyroTbl.m_fMaxXValue) iTempZ = (int)pGyroTbl.m_fMaxXValue;
					    m_pMyChar.SetRotX(-Time.deltaTime * iTempZ / CUserInfoOption.m_fGyro_Portrait);
				    }
				    else if (iTempZ <= CUserInfoOption.m_fGyro_Portrait_DeadZone && iTempZ >= -CUserInfoOption.m_fGyro_Portrait_DeadZone)
				    {
					    m_pMyChar.SetRotX(0);
				    }

				    if (iTempX < -CUserInfoOption.m_fGyro_LandScpae_DeadZone)
				    {
					    if (iTempX <= -pGyroTbl.m_fMaxYValue) iTempX = (int)(-pGyroTbl.m_fMaxYValue);
					    m_pMyChar.SetRotY(Time.deltaTime * iTempX / CUserInfoOption.m_fGyro_LandScpae);
				    }
				    else if (iTempX > CUserInfoOption.m_fGyro_LandScpae_DeadZone)
				    {
					    if (iTempX >= pGyroTbl.m_fMaxYValue) iTempX = (int)pGyroTbl.m_fMaxYValue;
					    m_pMyChar.SetRotY(Time.deltaTime * iTempX / CUserInfoOption.m_fGyro_LandScpae);
				    }
				    else if (iTempX <= CUserInfoOption.m_fGyro_LandScpae_DeadZone && iTempX >= -CUserInfoOption.m_fGyro_LandScpae_DeadZone)
				    {
					    m_pMyChar.SetRotY(0);
				    }
                }
            }

			if (CUserInfoOption.m_bJoyMode && !GlobalData.g_bJoysticMode)
			{
				UpdateVirtualJoyMode();
			}

            // The gesture tracker advances on every enabled frame after calibration.
            m_pGesture.Udpate(Time.deltaTime);
        }

		/// <summary>
		/// Before gamepad mode is confirmed, the first gamepad press in a frame opens the
		/// confirmation popup and returns false without acting. After that, a press fires its
		/// handler when the matching button is visible (Jump has no visibility check) and makes
		/// this return true. Releases are handled even when there was no press, and they never
		/// change the result.
		/// </summary>
		bool InPutJoySticMode()
		{
			bool bJoyMode = false;
			if (Input.GetButtonDown("Fire1"))
			{
				if (!GlobalData.g_bJoysticMode)
				{
					SetJoysticMode();
					return false;
				}
				if (m_pBtnBullet.GetVisible())
					SetBulletBtnClickDelegate(0,0);
				
				bJoyMode = true;
			}
			if (Input.GetButtonUp("Fire1"))
			{
				if (m_pBtnBullet.GetVisible())
					SetBulletBtnUpDelegate();
			}
			
			if (Input.GetButtonDown("Fire2"))
			{
				if (!GlobalData.g_bJoysticMode)
				{
					SetJoysticMode();
					return false;
				}
				if (m_pBtnRocket.GetVisible())
					SetRocketBtnClickDelegate(0,0);
				bJoyMode = true;
			}
			if (Input.GetButtonUp("Fire2"))
			{
				// The release handler has its own m_bRocketClick check, so no visibility test is
				// needed here.
				SetRocketBtnUpDelegate ();
			}
			if (Input.GetButtonDown("Fire3"))
			{
				if (!GlobalData.g_bJoysticMode)
				{
					SetJoysticMode();
					return false;
				}
				bJoyMode = true;
				if (m_pBtnShiled.GetVisible())
					SetGODBLESSBtnClickDelegate(0,0);
			}
			
			if (Input.GetButtonDown("Jump"))
			{
				if (!GlobalData.g_bJoysticMode)
				{
					SetJoysticMode();
					return false;
				}
				bJoyMode = true;
				SetBoostBtnClickDelegate(0,0);
				
			}
			if (Input.GetButtonUp("Jump"))
			{
				SetBoostBtnUpDelegate ();
			}
			return bJoyMode;
		}

		
		/// <summary>
		/// While the stick is not held, the knob image eases toward the button position by
		/// 3×deltaTime of the gap each frame, and rotation is zeroed.
		/// </summary>
		void UpdateVirtualJoyMode()
		{
			if (!m_bVirtualJoyMode)
			{
				Vector2 vTouchDir = new Vector2(m_pIMGJoy.GetPosX(), m_pIMGJoy.GetPosY());
				vTouchDir = Vector2.Lerp(vTouchDir, new Vector2(m_pBtnJoy.GetPosX(), m_pBtnJoy.GetPosY()), Time.deltaTime * 3f);
				m_pIMGJoy.SetPos(vTouchDir.x, vTouchDir.y);
				m_pMyChar.SetRotX(0);
				m_pMyChar.SetRotY(0);
				return;
			}
			Vector2 vOrigin = new Vector2(m_pBtnJoy.GetPosX(), m_pBtnJoy.GetPosY());
			Vector2 vDir = m_vJoyInPutPos - vOrigin;
			// Unity leaves a near-zero vector at zero, so a finger exactly on the centre gives no
			// direction.
			vDir.Normalize();
            float fMagnitude = Vector2.Distance(m_vJoyInPutPos, vOrigin);

			// Caps the deflection at 100 units, so the knob never drawn farther than that from the
			// centre.
			if (fMagnitude > 100f)
			{
				fMagnitude = 100f;
			}
			
			m_pIMGJoy.SetPos(vOrigin.x + vDir.x * fMagnitude, vOrigin.y + vDir.y * fMagnitude);

            // The divisor is 50 - 2×m_fGyro_MinGam, which is 14 with the default 18. A full
            // 100-unit push right gives iTempX = 7 (7.14 truncated).
            int iTempX = (int)(vDir.x * fMagnitude / (50f - CUserInfoOption.m_fGyro_MinGam * 2f));
            int iTempY = (int)(vDir.y * fMagnitude / (50f - CUserInfoOption.m_fGyro_MinGam * 2f));

            int iTempPosX = iTempX;
            int iTempPosY = iTempY;

            GyroTbl pGyroTbl = Singleton<GlobalTableMgr>.Instance.GetCameraTableMgr().GetGyro(CUserInfoOption.m_iGyro);

			// Dead zones are halved here, and the rotation is divided by 3× the sensitivity. A
			// full-right push of 7 passes 0.75, is clamped to m_fMaxYValue, and gives
			// SetRotY(deltaTime*7/12). Stick Y drives pitch and stick X drives yaw.
			if (iTempY < -CUserInfoOption.m_fGyro_Portrait_DeadZone / 2f)
			{
				if (iTempY <= -pGyroTbl.m_fMaxXValue) iTempY = (int)(-pGyroTbl.m_fMaxXValue);
				m_pMyChar.SetRotX(-Time.deltaTime * iTempY / (CUserInfoOption.m_fGyro_Portrait * 3f));
			}
			else if (iTempY > CUserInfoOption.m_fGyro_Portrait_DeadZone / 2f)
			{
				if (iTempY >= pGyroTbl.m_fMaxXValue) iTempY = (int)pGyroTbl.m_fMaxXValue;
				m_pMyChar.SetRotX(-Time.deltaTime * iTempY / (CUserInfoOption.m_fGyro_Portrait * 3f));
			}
			else if (iTempY <= CUserInfoOption.m_fGyro_Portrait_DeadZone / 2f && iTempY >= -CUserInfoOption.m_fGyro_Portrait_DeadZone / 2f)
			{
				m_pMyChar.SetRotX(0);
			}

			if (iTempPosX < -CUserInfoOption.m_fGyro_LandScpae_DeadZone / 2f)
			{
				if (iTempPosX <= -pGyroTbl.m_fMaxYValue) iTempPosX = (int)(-pGyroTbl.m_fMaxYValue);
				m_pMyChar.SetRotY(Time.deltaTime * iTempPosX / (CUserInfoOption.m_fGyro_LandScpae * 3f));
			}
			else if (iTempPosX > CUserInfoOption.m_fGyro_LandScpae_DeadZone / 2f)
			{
				if (iTempPosX >= pGyroTbl.m_fMaxYValue) iTempPosX = (int)pGyroTbl.m_fMaxYValue;
				m_pMyChar.SetRotY(Time.deltaTime * iTempPosX / (CUserInfoOption.m_fGyro_LandScpae * 3f));
			}
			else if (iTempPosX <= CUserInfoOption.m_fGyro_LandScpae_DeadZone / 2f && iTempPosX >= -CUserInfoOption.m_fGyro_LandScpae_DeadZone / 2f)
			{
				m_pMyChar.SetRotY(0);
			}
		}


    }
