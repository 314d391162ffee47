/*
 * Drives an options screen. Start loads a UI layout, binds ON/OFF toggle pairs and five horizontal
 * slider knobs to handlers, and seeds working flags from the static UserInfo.CUserInfoOption
 * fields. Toggle handlers flip a local flag and swap which button of its pair is visible, while
 * slider handlers move a knob along x 420..820 and show its value times ten. Only the language
 * buttons and the default button write option fields before Back, which turns knob positions back
 * into values, saves them and loads the main menu. Update routes touches to the UI, or to the
 * popup manager while a popup is open, and keeps the scaled pointer position that the drag
 * handlers read.
 */
using UnityEngine;

internal class Option : SceneBase
{
	public enum enUIImage
	{
		enIMG_BASE,
		enIMG_BASE_BG,
	}

	/// <summary>
	/// Each member's ordinal is the index Start passes to GetUI with enUIBTN, so reordering or
	/// inserting members makes Start fetch a different element of the loaded layout.
	/// </summary>
	public enum enUIButton
	{
		enBTN_BACK,
		enBTN_COUNTRY_ENG,
		enBTN_BGMOFF,
		enBTN_FXOFF,
		enBTN_COUNTRY_KOR,
		enBTN_BGMON,
		enBTN_FXON,
		enBTN_GYRO_LANDSCAPE_DEADZONE,
		enBTN_GYRO_LANDSCAPE,
		enBTN_GYRO_PORTRAIT_DEADZONE,
		enBTN_GYRO_MINGAME,
		enBTN_GYRO_PORTRAIT,
		enBTN_GYRO_DEFAULT,
		enBTN_JOY_OFF,
		enBTN_JOY_ON,
	}

	/// <summary>
	/// Ordinals are the ids Start hands to AddTextFont when it creates each label.
	/// </summary>
	public enum enUIText
	{
		enTEXT_COUNTRY,
		enTEXT_SOUNDBGM,
		enTEXT_SOUNDFX,
		enTEXT_GYRO_MINGAME,
		enTEXT_HOME,
		enTEXT_GYRO_LANSCAPE_DEADZONE,
		enTEXT_GYRO_LANSCAPE,
		enTEXT_GYRO_PORTRAIT_DEADZONE,
		enTEXT_GYRO_PORTRAIT,
		enTEXT_GYRO_MINGAME_COUNT,
		enTEXT_GYRO_LANSCAPE_DEADZONE_COUNT,
		enTEXT_GYRO_LANSCAPE_COUNT,
		enTEXT_GYRO_PORTRAIT_DEADZONE_COUNT,
		enTEXT_GYRO_PORTRAIT_COUNT,
		enTEXT_JOYMODE,
	}

	/// <summary>
	/// Ordinals index area elements of the loaded layout. Start reads only their positions, to
	/// anchor labels, so members named like buttons here serve as text anchors.
	/// </summary>
	public enum enUIArea
	{
		enBTN_COUNTRY,
		enBTN_SOUNDBGM,
		enBTN_SOUNDFX,
		enBTN_GYRO_MINGAME,
		enBTN_HOME,
		enBTN_GYRO_LANSCAPE_DEADZONE,
		enBTN_GYRO_LANSCAPE,
		enBTN_GYRO_PORTRAIT_DEADZONE,
		enBTN_GYRO_PORTRAIT,
		enBTN_GYRO_MINGAME_COUNT,
		enBTN_GYRO_LANSCAPE_DEADZONE_COUNT,
		enBTN_GYRO_LANSCAPE_COUNT,
		enBTN_GYRO_PORTRAIT_DEADZONE_COUNT,
		enBTN_GYRO_PORTRAIT_COUNT,
		enBTN_JOYMODE,
	}

	/// <summary>
	/// Knob x recorded when a slider is pressed. Each slider's click handler overwrites it with
	/// that knob's current position.
	/// </summary>
	float m_fPosFirst = 380;

	private CUserInterface m_pUserInterface;
	
	private CUIText m_pTextHome;
	private CUIText m_pTextSoundBgm;
	private CUIText m_pTextSoundFX;
	private CUIText m_pTextGyro_LandScape_DeadZone;
	private CUIText m_pTextGyro_LandScape;
	private CUIText m_pTextGyro_Portrait_DeadZone;
	private CUIText m_pTextGyro_Portrait;
	private CUIText m_pTextGyro_MinGam;
	private CUIText m_pTextGyro_LandScape_DeadZone_Count;
	private CUIText m_pTextGyro_LandScape_Count;
	private CUIText m_pTextGyro_Portrait_DeadZone_Count;
	private CUIText m_pTextGyro_Portrait_Count;	
	private CUIText m_pTextGyro_MinGam_Count;
	private CUIText m_pTextCountry;
	private CUIText m_pTextJoyMode;

	private CUIButtonEX m_pBtnBack;
	private CUIButtonEX m_pBtnCountryKor;
	private CUIButtonEX m_pBtnCountryEng;
	private CUIButtonEX m_pBtnBgmON;
	private CUIButtonEX m_pBtnBgmOFF;
	private CUIButtonEX m_pBtnFxON;
	private CUIButtonEX m_pBtnFxOFF;	
	private CUIButtonEX m_pBtnGyro_LandScape_DeadZone;
	private CUIButtonEX m_pBtnGyro_LandScape;
	private CUIButtonEX m_pBtnGyro_Portrait_DeadZone;
	private CUIButtonEX m_pBtnGyro_Portrait;
	private CUIButtonEX m_pBtnGyro_MinGam;
	private CUIButtonEX m_pBtnGyro_Default;
	private CUIButtonEX m_pBtnJoyON;
	private CUIButtonEX m_pBtnJoyOFF;
	/// <summary>
	/// Pointer position scaled to the base resolution (GlobalData.g_fBaseWidth by g_fBaseHeight).
	/// Update rewrites it every frame before dispatching touches, and the drag handlers read it
	/// rather than their own arguments.
	/// </summary>
	Vector2 m_vMousePos = Vector2.zero;
	/// <summary>
	/// Working copies of the options. Start loads them from UserInfo.CUserInfoOption, and only
	/// BtnClickDelegateBack writes them back. When m_bCurCountry is true the Kor button is the one
	/// shown.
	/// </summary>
	bool m_bCurCountry = true;
	bool m_bCurBGM = true;
	bool m_bCurFX = true;
	/// <summary>
	/// Preset index, replaced from m_iGyro in Start. SetGyro does not read it; it reaches the
	/// options only when Back stores it.
	/// </summary>
	int m_iCurGyro = UserInfo.CUserInfoGyro.GYRO_1;
	
	float m_fElapsedTimer = 0.0f;
	private CUserInterface m_pTemp;
	/// <summary>
	/// Virtual joystick flag, with the same load-in-Start and store-on-Back lifecycle as the
	/// working copies above.
	/// </summary>
	private bool m_bJoyMode;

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
	/// Re-fetches every fixed label and toggle caption from the string table after a language
	/// switch. Only the text changes: fonts and colours set in Start stay as they were, and the
	/// numeric slider labels are left alone. ON and OFF are each fetched once and shared by the FX
	/// and joystick pairs.
	/// </summary>
	protected void ResetText()
	{
		BtnStringTbl tcsTmp;
		tcsTmp = Singleton<GlobalTableMgr>.Instance.GetStringMgr().GetBtnString("BTN_OPTION_COUNTRY");
		m_pTextCountry.SetString(tcsTmp.szMsg);
		tcsTmp = Singleton<GlobalTableMgr>.Instance.GetStringMgr().GetBtnString("BTN_OPTION_BGM");
		m_pTextSoundBgm.SetString(tcsTmp.szMsg);
		tcsTmp = Singleton<GlobalTableMgr>.Instance.GetStringMgr().GetBtnString("BTN_OPTION_FX");
		m_pTextSoundFX.SetString(tcsTmp.szMsg);
		tcsTmp = Singleton<GlobalTableMgr>.Instance.GetStringMgr().GetBtnString("BTN_OPTION_GYRO_MINGAM");
		m_pTextGyro_MinGam.SetString(tcsTmp.szMsg);
		tcsTmp = Singleton<GlobalTableMgr>.Instance.GetStringMgr().GetBtnString("BTN_OPTION_GYRO_LAND_DEADZONE");
		m_pTextGyro_LandScape_DeadZone.SetString(tcsTmp.szMsg);
		tcsTmp = Singleton<GlobalTableMgr>.Instance.GetStringMgr().GetBtnString("BTN_OPTION_GYRO_LAND");
		m_pTextGyro_LandScape.SetString(tcsTmp.szMsg);
		tcsTmp = Singleton<GlobalTableMgr>.Instance.GetStringMgr().GetBtnString("BTN_OPTION_GYRO_POR_DEADZONE");
		m_pTextGyro_Portrait_DeadZone.SetString(tcsTmp.szMsg);
		tcsTmp = Singleton<GlobalTableMgr>.Instance.GetStringMgr().GetBtnString("BTN_OPTION_GYRO_POR");
		m_pTextGyro_Portrait.SetString(tcsTmp.szMsg);
		
		tcsTmp = Singleton<GlobalTableMgr>.Instance.GetStringMgr().GetBtnString("BTN_OPTION_OPTION");
		m_pTextHome.SetString(tcsTmp.szMsg);
		
		tcsTmp = Singleton<GlobalTableMgr>.Instance.GetStringMgr().GetBtnString("BTN_OPTION_VIRTUAL_JOY");
		m_pTextJoyMode.SetString(tcsTmp.szMsg);

		tcsTmp = Singleton<GlobalTableMgr>.Instance.GetStringMgr().GetBtnString("BTN_OPTION_KOR");
		m_pBtnCountryKor.GetUIText().SetString(tcsTmp.szMsg);
		tcsTmp = Singleton<GlobalTableMgr>.Instance.GetStringMgr().GetBtnString("BTN_OPTION_ENG");
		m_pBtnCountryEng.GetUIText().SetString(tcsTmp.szMsg);
		tcsTmp = Singleton<GlobalTableMgr>.Instance.GetStringMgr().GetBtnString("BTN_OPTION_ON");
		m_pBtnBgmON.GetUIText().SetString(tcsTmp.szMsg);
		tcsTmp = Singleton<GlobalTableMgr>.Instance.GetStringMgr().GetBtnString("BTN_OPTION_OFF");
		m_pBtnBgmOFF.GetUIText().SetString(tcsTmp.szMsg);
		tcsTmp = Singleton<GlobalTableMgr>.Instance.GetStringMgr().GetBtnString("BTN_OPTION_ON");
		m_pBtnFxON.GetUIText().SetString(tcsTmp.szMsg);
		m_pBtnJoyON.GetUIText().SetString(tcsTmp.szMsg);
		tcsTmp = Singleton<GlobalTableMgr>.Instance.GetStringMgr().GetBtnString("BTN_OPTION_OFF");
		m_pBtnFxOFF.GetUIText().SetString(tcsTmp.szMsg);
		m_pBtnJoyOFF.GetUIText().SetString(tcsTmp.szMsg);
		tcsTmp = Singleton<GlobalTableMgr>.Instance.GetStringMgr().GetBtnString("BTN_OPTION_GYRO_DEFAULT");
		m_pBtnGyro_Default.GetUIText().SetString(tcsTmp.szMsg);

	}

	/// <summary>
	/// Commits the screen. It copies the working flags into the option fields, converts each knob's
	/// x back into a value, saves, and loads the main menu. Android's Escape key in Update also
	/// lands here, so both exits save.
	/// </summary>
	protected void BtnClickDelegateBack()
	{
		UserInfo.CUserInfoOption.m_bBGM = m_bCurBGM;
		UserInfo.CUserInfoOption.m_bFX = m_bCurFX;
		UserInfo.CUserInfoOption.m_bKor = m_bCurCountry;
		UserInfo.CUserInfoOption.m_iGyro = m_iCurGyro;
		UserInfo.CUserInfoOption.m_bJoyMode = m_bJoyMode;
		// Inverse of SetGyro's dead-zone placement. A knob at 620 gives (200 * 3 / 400) + 0.5 =
		// 2.0, and the 420..820 track spans 0.5..3.5.
		UserInfo.CUserInfoOption.m_fGyro_LandScpae_DeadZone = ((m_pBtnGyro_LandScape_DeadZone.GetPosX() - 420f) * 3f / 400f + 0.5f);
		UserInfo.CUserInfoOption.m_fGyro_Portrait_DeadZone = ((m_pBtnGyro_Portrait_DeadZone.GetPosX() - 420f) * 3f / 400f + 0.5f);
		
		// Sensitivity spans 1..8 over the track. A knob at 620 gives 200 * 7 / 400 + 1 = 4.5.
		UserInfo.CUserInfoOption.m_fGyro_LandScpae = ((m_pBtnGyro_LandScape.GetPosX() - 420f) * 7f / 400f + 1f);
		UserInfo.CUserInfoOption.m_fGyro_Portrait = ((m_pBtnGyro_Portrait.GetPosX() - 420f) * 7f / 400f + 1f);
		// This value spans 12..24 over the track. A knob at 620 gives 200 * 12 / 400 + 12 = 18.
		UserInfo.CUserInfoOption.m_fGyro_MinGam = ((m_pBtnGyro_MinGam.GetPosX() - 420f) * 12f / 400f + 12f);
		
		// Save runs only after every field above is written, so it captures this screen's final
		// values. The scene change follows it.
		Singleton<UserInfo.UserInfoItem>.Instance.Save();

		Application.LoadLevel("MainMenu");
	}
	/// <summary>
	/// Pressed while the Kor button is shown (m_bCurCountry true). It clears m_bKor and flips the
	/// working flag to false, which swaps the pair so the Eng button shows, keeping the flag equal
	/// to m_bKor.
	/// </summary>
	protected void BtnClickDelegateCountyKor()
	{
		UserInfo.CUserInfoOption.m_bKor = false;
		m_bCurCountry = !m_bCurCountry;
		m_pBtnCountryKor.SetVisible(m_bCurCountry);
		m_pBtnCountryEng.SetVisible(!m_bCurCountry);
		// The option flag is written before the string table is cleared and reloaded, and
		// ResetText runs last, so the labels are re-read from the freshly loaded table.
		Singleton<GlobalTableMgr>.Instance.ClearStringTable();
		Singleton<GlobalTableMgr>.Instance.LoadStringTable();
		ResetText();
	}
	/// <summary>
	/// Mirror of the Kor handler. It sets m_bKor true, flips the working flag back to true, shows
	/// the Kor button and reloads the strings in the same order.
	/// </summary>
	protected void BtnClickDelegateCountyEng()
	{
		UserInfo.CUserInfoOption.m_bKor = true;
		m_bCurCountry = !m_bCurCountry;
		m_pBtnCountryKor.SetVisible(m_bCurCountry);
		m_pBtnCountryEng.SetVisible(!m_bCurCountry);
		Singleton<GlobalTableMgr>.Instance.ClearStringTable();
		Singleton<GlobalTableMgr>.Instance.LoadStringTable();
		ResetText();
	}
	/// <summary>
	/// Both buttons of the BGM pair run the same flip, so whichever one is shown swaps to the
	/// other. This does not call the sound manager; the flag only reaches the options on Back.
	/// </summary>
	protected void BtnClickDelegateBGMON()
	{
		m_bCurBGM = !m_bCurBGM;
		m_pBtnBgmON.SetVisible(m_bCurBGM);
		m_pBtnBgmOFF.SetVisible(!m_bCurBGM);
		
	}
	/// <summary>
	/// Same flip as the ON handler; the pair stays mutually exclusive because each visibility is
	/// set from the flag and its negation.
	/// </summary>
	protected void BtnClickDelegateBGMOff()
	{
		m_bCurBGM = !m_bCurBGM;
		m_pBtnBgmON.SetVisible(m_bCurBGM);
		m_pBtnBgmOFF.SetVisible(!m_bCurBGM);

	}
	/// <summary>
	/// FX pair toggle, built like the BGM one. The choice is kept locally until Back.
	/// </summary>
	protected void BtnClickDelegateFXON()
	{
		m_bCurFX = !m_bCurFX;
		m_pBtnFxON.SetVisible(m_bCurFX);
		m_pBtnFxOFF.SetVisible(!m_bCurFX);

	}
	/// <summary>
	/// Same flip as the FX ON handler.
	/// </summary>
	protected void BtnClickDelegateFXOFF()
	{
		m_bCurFX = !m_bCurFX;
		m_pBtnFxON.SetVisible(m_bCurFX);
		m_pBtnFxOFF.SetVisible(!m_bCurFX);

	}
	
	/// <summary>
	/// Joystick pair toggle. It flips m_bJoyMode, shows the button matching the new state and hides
	/// the other.
	/// </summary>
	protected void BtnClickDelegateJoyON()
	{
		m_bJoyMode = !m_bJoyMode;
		m_pBtnJoyON.SetVisible(m_bJoyMode);
		m_pBtnJoyOFF.SetVisible(!m_bJoyMode);
		
	}
	
	/// <summary>
	/// Same flip as the joystick ON handler.
	/// </summary>
	protected void BtnClickDelegateJoyOFF()
	{
		m_bJoyMode = !m_bJoyMode;
		m_pBtnJoyON.SetVisible(m_bJoyMode);
		m_pBtnJoyOFF.SetVisible(!m_bJoyMode);
		
	}



	/// <summary>
	/// The three _Off handlers pick preset 0, 1 or 2 and then redraw the knobs. SetGyro places them
	/// from the stored option values, so changing m_iCurGyro alone does not move any knob.
	/// </summary>
	protected void BtnClickDelegateGyro_1_Off(float fPosX, float fPosY)
	{
		m_iCurGyro = UserInfo.CUserInfoGyro.GYRO_0;
		SetGyro();
	}
	protected void BtnClickDelegateGyro_2_Off(float fPosX, float fPosY)
	{
		m_iCurGyro = UserInfo.CUserInfoGyro.GYRO_1;
		SetGyro();
	}
	protected void BtnClickDelegateGyro_3_Off(float fPosX, float fPosY)
	{
		m_iCurGyro = UserInfo.CUserInfoGyro.GYRO_2;
		SetGyro();
	}
	protected void BtnClickDelegateGyro_1_On(float fPosX, float fPosY)
	{
	}	
	protected void BtnClickDelegateGyro_2_On(float fPosX, float fPosY)
	{
	}	
	protected void BtnClickDelegateGyro_3_On(float fPosX, float fPosY)
	{
	}

	/// <summary>
	/// Each slider's click handler records the knob's start x in m_fPosFirst. The drag itself is
	/// driven by the move handler.
	/// </summary>
	protected void BtnClickDelegateGyro_LandScape_DeadZone(float fPosX, float fPosY)
	{
		m_fPosFirst = m_pBtnGyro_LandScape_DeadZone.GetPosX();
	}
	/// <summary>
	/// Drags the knob to the pointer's scaled x, clamped to 420..820 with y unchanged, then
	/// refreshes its label. A pointer at 900 pins the knob at 820, and one at 300 pins it at 420.
	/// </summary>
	protected void BtnMoveDelegateGyro_LandScape_DeadZone(float fPosX, float fPosY)
	{
		float fMovePos = m_vMousePos.x;
		if(fMovePos <= 420f)
		{
			fMovePos = 420f;
		}
		if(fMovePos >= 820f)
		{
			fMovePos = 820f;
		}

		m_pBtnGyro_LandScape_DeadZone.SetPos(fMovePos, m_pBtnGyro_LandScape_DeadZone.GetPosY());
		// Same formula Back uses, times ten. At x 820 the value is 3.5, shown as 35; at 420 it is
		// 0.5, shown as 5.
		int iCount = Mathf.RoundToInt(((m_pBtnGyro_LandScape_DeadZone.GetPosX() - 420f) * 3f / 400f + 0.5f) * 10f);
		m_pTextGyro_LandScape_DeadZone_Count.SetString(""+iCount);
		
	}
	protected void BtnUpDelegateGyro_LandScape_DeadZone()
	{
	}

	protected void BtnClickDelegateGyro_LandScape(float fPosX, float fPosY)
	{
		m_fPosFirst = m_pBtnGyro_LandScape.GetPosX();
	}
	/// <summary>
	/// Sensitivity slider drag, with the same clamping as the dead-zone one.
	/// </summary>
	protected void BtnMoveDelegateGyro_LandScape(float fPosX, float fPosY)
	{
		float fMovePos = m_vMousePos.x;
		if(fMovePos <= 420f)
		{
			fMovePos = 420f;
		}
		if(fMovePos >= 820f)
		{
			fMovePos = 820f;
		}
		
		m_pBtnGyro_LandScape.SetPos(fMovePos, m_pBtnGyro_LandScape.GetPosY());
		// At x 520: 100 * 7 / 400 + 1 = 2.75, times ten gives 27.5. Mathf.RoundToInt sends halves
		// to the even integer, so the label reads 28.
		int iCount = Mathf.RoundToInt(((m_pBtnGyro_LandScape.GetPosX() - 420f) * 7f / 400f + 1f) * 10f);
		m_pTextGyro_LandScape_Count.SetString(""+iCount);
	}
	protected void BtnUpDelegateGyro_LandScape()
	{
	}

	protected void BtnClickDelegateGyro_Portrait_DeadZone(float fPosX, float fPosY)
	{
		m_fPosFirst = m_pBtnGyro_Portrait_DeadZone.GetPosX();
	}
	/// <summary>
	/// Portrait dead-zone drag, with the same clamp and scale as the landscape dead zone.
	/// </summary>
	protected void BtnMoveDelegateGyro_Portrait_DeadZone(float fPosX, float fPosY)
	{
		float fMovePos = m_vMousePos.x;
		if(fMovePos <= 420f)
		{
			fMovePos = 420f;
		}
		if(fMovePos >= 820f)
		{
			fMovePos = 820f;
		}
	    
		m_pBtnGyro_Portrait_DeadZone.SetPos(fMovePos, m_pBtnGyro_Portrait_DeadZone.GetPosY());
		// At x 700: 280 * 3 / 400 + 0.5 = 2.6, shown as 26.
		int iCount = Mathf.RoundToInt(((m_pBtnGyro_Portrait_DeadZone.GetPosX() - 420f) * 3f / 400f + 0.5f) * 10f);
		m_pTextGyro_Portrait_DeadZone_Count.SetString(""+iCount);
	}
	protected void BtnUpDelegateGyro_Portrait_DeadZone()
	{
	}		
	
	protected void BtnClickDelegateGyro_Portrait(float fPosX, float fPosY)
	{
		m_fPosFirst = m_pBtnGyro_Portrait.GetPosX();
	}
	/// <summary>
	/// Portrait sensitivity drag, with the same 1..8 scale as landscape.
	/// </summary>
	protected void BtnMoveDelegateGyro_Portrait(float fPosX, float fPosY)
	{
		float fMovePos = m_vMousePos.x;
		if(fMovePos <= 420f)
		{
			fMovePos = 420f;
		}
		if(fMovePos >= 820f)
		{
			fMovePos = 820f;
		}
		
		m_pBtnGyro_Portrait.SetPos(fMovePos, m_pBtnGyro_Portrait.GetPosY());
		// At x 820 the value is 8, shown as 80.
		int iCount = Mathf.RoundToInt(((m_pBtnGyro_Portrait.GetPosX() - 420f) * 7f / 400f + 1f) * 10f);
		m_pTextGyro_Portrait_Count.SetString(""+iCount);
	}
	protected void BtnUpDelegateGyro_Portrait()
	{
	}		
	
	protected void BtnClickDelegateGyro_MinGam(float fPosX, float fPosY)
	{
		m_fPosFirst = m_pBtnGyro_MinGam.GetPosX();
	}
	/// <summary>
	/// Drag for the 12..24 slider.
	/// </summary>
	protected void BtnMoveDelegateGyro_MinGam(float fPosX, float fPosY)
	{
		float fMovePos = m_vMousePos.x;
		if(fMovePos <= 420f)
		{
			fMovePos = 420f;
		}
		if(fMovePos >= 820f)
		{
			fMovePos = 820f;
		}
		
		m_pBtnGyro_MinGam.SetPos(fMovePos, m_pBtnGyro_MinGam.GetPosY());
		// At x 520: 100 * 12 / 400 + 12 = 15, shown as 150.
		int iCount = Mathf.RoundToInt(((m_pBtnGyro_MinGam.GetPosX() - 420f) * 12f / 400f + 12f) * 10f);
		m_pTextGyro_MinGam_Count.SetString(""+iCount);
	}
	protected void BtnUpDelegateGyro_MinGam()
	{
	}
	/// <summary>
	/// Restores the five gyro values from the gyro table and redraws the knobs. Unlike the sliders
	/// it writes the option fields at once, but nothing is saved until Back, which then re-derives
	/// the values from the knob positions. For example, 1.5 becomes x 553.33, which converts back
	/// to 1.5.
	/// </summary>
	protected void BtnClickDelegateGyro_Default()
	{
		// The row is chosen by the stored m_iGyro, not the working m_iCurGyro, so a preset picked
		// on this screen but not yet committed is not the one restored.
		GyroTbl pGyroInfo = Singleton<GlobalTableMgr>.Instance.GetCameraTableMgr().GetGyro(UserInfo.CUserInfoOption.m_iGyro);
		
		// Landscape values come from the table's Y fields and portrait values from its X fields.
		UserInfo.CUserInfoOption.m_fGyro_LandScpae_DeadZone = pGyroInfo.m_fDeadZoneY;
		UserInfo.CUserInfoOption.m_fGyro_Portrait_DeadZone = pGyroInfo.m_fDeadZoneX;
		UserInfo.CUserInfoOption.m_fGyro_LandScpae = pGyroInfo.m_fYValue;
		UserInfo.CUserInfoOption.m_fGyro_Portrait = pGyroInfo.m_fXValue;
		UserInfo.CUserInfoOption.m_fGyro_MinGam = pGyroInfo.m_fAccelateMinGam;
		SetGyro();
	}
	// Use this for initialization
	private void Start () 
	{
		
		// Start first makes sure the string tables are loaded, because the rest of Start reads
		// them. The same flag later decides whether the sound manager needs first-time setup.
		bool bTActive = Singleton<GlobalTableMgr>.Instance.GetTableActive();
		if(!bTActive)
		{
			Singleton<GlobalTableMgr>.Instance.SetTableScript();
		}
		
		// The layout must be loaded before any GetUI call below, because every button and area
		// lookup indexes into it.
		m_pUserInterface = new CUserInterface();
		m_pUserInterface.Init("UICAMERA",-9);
		
		m_pUserInterface.LoadUI("Table/UI/ASHOption");
		
		BtnStringTbl testTbl;
		
		Color colorText;
		
		testTbl = Singleton<GlobalTableMgr>.Instance.GetStringMgr().GetBtnString("BTN_OPTION_EXIT");
		colorText = CMath.GetColor(testTbl.m_iColorA, testTbl.m_iColorR, testTbl.m_iColorG, testTbl.m_iColorB);		

		// The back button gets only a release delegate. Its caption and colour come from the
		// layout.
		m_pBtnBack = (CUIButtonEX)m_pUserInterface.GetUI(enUIType.enUIBTN, (int)enUIButton.enBTN_BACK);
		m_pBtnBack.SetButtonUpDelegate(BtnClickDelegateBack);
		
		testTbl = Singleton<GlobalTableMgr>.Instance.GetStringMgr().GetBtnString("BTN_OPTION_KOR");
		colorText = CMath.GetColor(testTbl.m_iColorA, testTbl.m_iColorR, testTbl.m_iColorG, testTbl.m_iColorB);		
		// Each toggle button follows the same pattern: look it up by enum index, bind the release
		// handler, create its text with font and colour from the string row, then set the caption.
		m_pBtnCountryKor = (CUIButtonEX)m_pUserInterface.GetUI(enUIType.enUIBTN, (int)enUIButton.enBTN_COUNTRY_KOR);
		m_pBtnCountryKor.SetButtonUpDelegate(BtnClickDelegateCountyKor);
		m_pBtnCountryKor.SetUIText(0, testTbl.m_iFont, CUIText.enTextFontType.enFont_SHADOW, colorText);
		m_pBtnCountryKor.GetUIText().SetString(testTbl.szMsg);
		
		
		testTbl = Singleton<GlobalTableMgr>.Instance.GetStringMgr().GetBtnString("BTN_OPTION_ENG");
		colorText = CMath.GetColor(testTbl.m_iColorA, testTbl.m_iColorR, testTbl.m_iColorG, testTbl.m_iColorB);		
		m_pBtnCountryEng = (CUIButtonEX)m_pUserInterface.GetUI(enUIType.enUIBTN, (int)enUIButton.enBTN_COUNTRY_ENG );
		m_pBtnCountryEng.SetButtonUpDelegate(BtnClickDelegateCountyEng);
		m_pBtnCountryEng.SetUIText(0, testTbl.m_iFont, CUIText.enTextFontType.enFont_SHADOW, colorText);
		m_pBtnCountryEng.GetUIText().SetString(testTbl.szMsg);
		
		
		testTbl = Singleton<GlobalTableMgr>.Instance.GetStringMgr().GetBtnString("BTN_OPTION_ON");
		colorText = CMath.GetColor(testTbl.m_iColorA, testTbl.m_iColorR, testTbl.m_iColorG, testTbl.m_iColorB);		
		m_pBtnBgmON = (CUIButtonEX)m_pUserInterface.GetUI(enUIType.enUIBTN, (int)enUIButton.enBTN_BGMON);
		m_pBtnBgmON.SetButtonUpDelegate(BtnClickDelegateBGMON);
		m_pBtnBgmON.SetUIText(0, testTbl.m_iFont, CUIText.enTextFontType.enFont_SHADOW, colorText);
		m_pBtnBgmON.GetUIText().SetString(testTbl.szMsg);
		
		testTbl = Singleton<GlobalTableMgr>.Instance.GetStringMgr().GetBtnString("BTN_OPTION_OFF");
		colorText = CMath.GetColor(testTbl.m_iColorA, testTbl.m_iColorR, testTbl.m_iColorG, testTbl.m_iColorB);		
		m_pBtnBgmOFF = (CUIButtonEX)m_pUserInterface.GetUI(enUIType.enUIBTN, (int)enUIButton.enBTN_BGMOFF);
		m_pBtnBgmOFF.SetButtonUpDelegate(BtnClickDelegateBGMOff);
		m_pBtnBgmOFF.SetUIText(0, testTbl.m_iFont, CUIText.enTextFontType.enFont_SHADOW, colorText);
		m_pBtnBgmOFF.GetUIText().SetString(testTbl.szMsg);
		
		testTbl = Singleton<GlobalTableMgr>.Instance.GetStringMgr().GetBtnString("BTN_OPTION_ON");
		colorText = CMath.GetColor(testTbl.m_iColorA, testTbl.m_iColorR, testTbl.m_iColorG, testTbl.m_iColorB);		
		m_pBtnFxON = (CUIButtonEX)m_pUserInterface.GetUI(enUIType.enUIBTN, (int)enUIButton.enBTN_FXON);
		m_pBtnFxON.SetButtonUpDelegate(BtnClickDelegateFXON);
		m_pBtnFxON.SetUIText(0, testTbl.m_iFont, CUIText.enTextFontType.enFont_SHADOW, colorText);
		m_pBtnFxON.GetUIText().SetString(testTbl.szMsg);
		
		testTbl = Singleton<GlobalTableMgr>.Instance.GetStringMgr().GetBtnString("BTN_OPTION_OFF");
		colorText = CMath.GetColor(testTbl.m_iColorA, testTbl.m_iColorR, testTbl.m_iColorG, testTbl.m_iColorB);		
		m_pBtnFxOFF = (CUIButtonEX)m_pUserInterface.GetUI(enUIType.enUIBTN, (int)enUIButton.enBTN_FXOFF);
		m_pBtnFxOFF.SetButtonUpDelegate(BtnClickDelegateFXOFF);
		m_pBtnFxOFF.SetUIText(0, testTbl.m_iFont, CUIText.enTextFontType.enFont_SHADOW, colorText);
		m_pBtnFxOFF.GetUIText().SetString(testTbl.szMsg);
		
		
		
		testTbl = Singleton<GlobalTableMgr>.Instance.GetStringMgr().GetBtnString("BTN_OPTION_ON");
		colorText = CMath.GetColor(testTbl.m_iColorA, testTbl.m_iColorR, testTbl.m_iColorG, testTbl.m_iColorB);		
		m_pBtnJoyON = (CUIButtonEX)m_pUserInterface.GetUI(enUIType.enUIBTN, (int)enUIButton.enBTN_JOY_ON );
		m_pBtnJoyON.SetButtonUpDelegate(BtnClickDelegateJoyON);
		m_pBtnJoyON.SetUIText(0, testTbl.m_iFont, CUIText.enTextFontType.enFont_SHADOW, colorText);
		m_pBtnJoyON.GetUIText().SetString(testTbl.szMsg);	
		
		testTbl = Singleton<GlobalTableMgr>.Instance.GetStringMgr().GetBtnString("BTN_OPTION_OFF");
		colorText = CMath.GetColor(testTbl.m_iColorA, testTbl.m_iColorR, testTbl.m_iColorG, testTbl.m_iColorB);		
		m_pBtnJoyOFF = (CUIButtonEX)m_pUserInterface.GetUI(enUIType.enUIBTN, (int)enUIButton.enBTN_JOY_OFF );
		m_pBtnJoyOFF.SetButtonUpDelegate(BtnClickDelegateJoyOFF);
		m_pBtnJoyOFF.SetUIText(0, testTbl.m_iFont, CUIText.enTextFontType.enFont_SHADOW, colorText);
		m_pBtnJoyOFF.GetUIText().SetString(testTbl.szMsg);		
		
		testTbl = Singleton<GlobalTableMgr>.Instance.GetStringMgr().GetBtnString("BTN_OPTION_GYRO_DEFAULT");
		colorText = CMath.GetColor(testTbl.m_iColorA, testTbl.m_iColorR, testTbl.m_iColorG, testTbl.m_iColorB);		
		m_pBtnGyro_Default = (CUIButtonEX)m_pUserInterface.GetUI(enUIType.enUIBTN, (int)enUIButton.enBTN_GYRO_DEFAULT );
		m_pBtnGyro_Default.SetButtonUpDelegate(BtnClickDelegateGyro_Default);
		m_pBtnGyro_Default.SetUIText(0, testTbl.m_iFont, CUIText.enTextFontType.enFont_SHADOW, colorText);
		m_pBtnGyro_Default.GetUIText().SetString(testTbl.szMsg);

		// Sliders bind click, move and release. Click records the start, and move does the
		// dragging and label update.
		m_pBtnGyro_LandScape_DeadZone = (CUIButtonEX)m_pUserInterface.GetUI(enUIType.enUIBTN, (int)enUIButton.enBTN_GYRO_LANDSCAPE_DEADZONE);
		m_pBtnGyro_LandScape_DeadZone.SetButtonClickDelegate(BtnClickDelegateGyro_LandScape_DeadZone);
		m_pBtnGyro_LandScape_DeadZone.SetButtonMoveDelegate(BtnMoveDelegateGyro_LandScape_DeadZone);
		m_pBtnGyro_LandScape_DeadZone.SetButtonUpDelegate(BtnUpDelegateGyro_LandScape_DeadZone);

		m_pBtnGyro_LandScape = (CUIButtonEX)m_pUserInterface.GetUI(enUIType.enUIBTN, (int)enUIButton.enBTN_GYRO_LANDSCAPE);
		m_pBtnGyro_LandScape.SetButtonClickDelegate(BtnClickDelegateGyro_LandScape);
		m_pBtnGyro_LandScape.SetButtonMoveDelegate(BtnMoveDelegateGyro_LandScape);
		m_pBtnGyro_LandScape.SetButtonUpDelegate(BtnUpDelegateGyro_LandScape);

		m_pBtnGyro_Portrait_DeadZone = (CUIButtonEX)m_pUserInterface.GetUI(enUIType.enUIBTN, (int)enUIButton.enBTN_GYRO_PORTRAIT_DEADZONE);
		m_pBtnGyro_Portrait_DeadZone.SetButtonClickDelegate(BtnClickDelegateGyro_Portrait_DeadZone);
		m_pBtnGyro_Portrait_DeadZone.SetButtonMoveDelegate(BtnMoveDelegateGyro_Portrait_DeadZone);
		m_pBtnGyro_Portrait_DeadZone.SetButtonUpDelegate(BtnUpDelegateGyro_Portrait_DeadZone);

		m_pBtnGyro_Portrait = (CUIButtonEX)m_pUserInterface.GetUI(enUIType.enUIBTN, (int)enUIButton.enBTN_GYRO_PORTRAIT);
		m_pBtnGyro_Portrait.SetButtonClickDelegate(BtnClickDelegateGyro_Portrait);
		m_pBtnGyro_Portrait.SetButtonMoveDelegate(BtnMoveDelegateGyro_Portrait);
		m_pBtnGyro_Portrait.SetButtonUpDelegate(BtnUpDelegateGyro_Portrait);

		m_pBtnGyro_MinGam = (CUIButtonEX)m_pUserInterface.GetUI(enUIType.enUIBTN, (int)enUIButton.enBTN_GYRO_MINGAME);
		m_pBtnGyro_MinGam.SetButtonClickDelegate(BtnClickDelegateGyro_MinGam);
		m_pBtnGyro_MinGam.SetButtonMoveDelegate(BtnMoveDelegateGyro_MinGam);
		m_pBtnGyro_MinGam.SetButtonUpDelegate(BtnUpDelegateGyro_MinGam);
		
		CUIBase pUI;
		
		// Fixed labels are placed at the positions of the matching layout areas, with the string
		// row supplying both the text and its colour.
		pUI = m_pUserInterface.GetUI(enUIType.enUIAREA, (int)enUIArea.enBTN_COUNTRY);
		testTbl = Singleton<GlobalTableMgr>.Instance.GetStringMgr().GetBtnString("BTN_OPTION_COUNTRY");
		colorText = CMath.GetColor(testTbl.m_iColorA, testTbl.m_iColorR, testTbl.m_iColorG, testTbl.m_iColorB);		
		m_pTextCountry = m_pUserInterface.AddTextFont((int)enUIText.enTEXT_COUNTRY, 
		                                    7, CUIText.enTextFontType.enFont_SHADOW, 
		                                    (int)pUI.GetPosX(), (int)pUI.GetPosY(),
		                                    colorText, TextAnchor.MiddleLeft);

		m_pTextCountry.SetString(testTbl.szMsg);
		
		pUI = m_pUserInterface.GetUI(enUIType.enUIAREA, (int)enUIArea.enBTN_SOUNDBGM);
		testTbl = Singleton<GlobalTableMgr>.Instance.GetStringMgr().GetBtnString("BTN_OPTION_BGM");
		colorText = CMath.GetColor(testTbl.m_iColorA, testTbl.m_iColorR, testTbl.m_iColorG, testTbl.m_iColorB);		
		m_pTextSoundBgm = m_pUserInterface.AddTextFont((int)enUIText.enTEXT_SOUNDBGM, 
		                                    7, CUIText.enTextFontType.enFont_SHADOW, 
		                                    (int)pUI.GetPosX(), (int)pUI.GetPosY(),
		                                    colorText, TextAnchor.MiddleLeft);
		m_pTextSoundBgm.SetString(testTbl.szMsg);

		pUI = m_pUserInterface.GetUI(enUIType.enUIAREA, (int)enUIArea.enBTN_SOUNDFX);
		testTbl = Singleton<GlobalTableMgr>.Instance.GetStringMgr().GetBtnString("BTN_OPTION_FX");
		colorText = CMath.GetColor(testTbl.m_iColorA, testTbl.m_iColorR, testTbl.m_iColorG, testTbl.m_iColorB);		
		m_pTextSoundFX = m_pUserInterface.AddTextFont((int)enUIText.enTEXT_SOUNDFX, 
		                                    7, CUIText.enTextFontType.enFont_SHADOW, 
		                                    (int)pUI.GetPosX(), (int)pUI.GetPosY(),
		                                    colorText, TextAnchor.MiddleLeft);
		m_pTextSoundFX.SetString(testTbl.szMsg);

		pUI = m_pUserInterface.GetUI(enUIType.enUIAREA, (int)enUIArea.enBTN_JOYMODE);
		testTbl = Singleton<GlobalTableMgr>.Instance.GetStringMgr().GetBtnString("BTN_OPTION_VIRTUAL_JOY");
		colorText = CMath.GetColor(testTbl.m_iColorA, testTbl.m_iColorR, testTbl.m_iColorG, testTbl.m_iColorB);		
		m_pTextJoyMode = m_pUserInterface.AddTextFont((int)enUIText.enTEXT_JOYMODE, 
		                                    7, CUIText.enTextFontType.enFont_SHADOW, 
		                                    (int)pUI.GetPosX(), (int)pUI.GetPosY(),
		                                    colorText, TextAnchor.MiddleLeft);
		m_pTextJoyMode.SetString(testTbl.szMsg);


		pUI = m_pUserInterface.GetUI(enUIType.enUIAREA, (int)enUIArea.enBTN_GYRO_MINGAME);
		testTbl = Singleton<GlobalTableMgr>.Instance.GetStringMgr().GetBtnString("BTN_OPTION_GYRO_MINGAM");
		colorText = CMath.GetColor(testTbl.m_iColorA, testTbl.m_iColorR, testTbl.m_iColorG, testTbl.m_iColorB);		
		m_pTextGyro_MinGam = m_pUserInterface.AddTextFont((int)enUIText.enTEXT_GYRO_MINGAME, 
		                                    7, CUIText.enTextFontType.enFont_SHADOW, 
		                                    (int)pUI.GetPosX(), (int)pUI.GetPosY(),
		                                    colorText, TextAnchor.MiddleLeft);
		m_pTextGyro_MinGam.SetString(testTbl.szMsg);
		
		pUI = m_pUserInterface.GetUI(enUIType.enUIAREA, (int)enUIArea.enBTN_HOME);
		testTbl = Singleton<GlobalTableMgr>.Instance.GetStringMgr().GetBtnString("BTN_OPTION_OPTION");
		colorText = CMath.GetColor(testTbl.m_iColorA, testTbl.m_iColorR, testTbl.m_iColorG, testTbl.m_iColorB);		
		// The title uses font 1 and is centred, unlike the left-aligned font-7 row labels.
		m_pTextHome = m_pUserInterface.AddTextFont((int)enUIText.enTEXT_HOME, 
		                                    1, CUIText.enTextFontType.enFont_SHADOW, 
		                                    (int)pUI.GetPosX(), (int)pUI.GetPosY(),
		                                    colorText, TextAnchor.MiddleCenter);
		m_pTextHome.SetString(testTbl.szMsg);

		pUI = m_pUserInterface.GetUI(enUIType.enUIAREA, (int)enUIArea.enBTN_GYRO_LANSCAPE_DEADZONE);
		testTbl = Singleton<GlobalTableMgr>.Instance.GetStringMgr().GetBtnString("BTN_OPTION_GYRO_LAND_DEADZONE");
		colorText = CMath.GetColor(testTbl.m_iColorA, testTbl.m_iColorR, testTbl.m_iColorG, testTbl.m_iColorB);		
		m_pTextGyro_LandScape_DeadZone = m_pUserInterface.AddTextFont((int)enUIText.enTEXT_GYRO_LANSCAPE_DEADZONE, 
		                                    7, CUIText.enTextFontType.enFont_SHADOW, 
		                                    (int)pUI.GetPosX(), (int)pUI.GetPosY(),
		                                    colorText, TextAnchor.MiddleLeft);
		m_pTextGyro_LandScape_DeadZone.SetString(testTbl.szMsg);
				
		pUI = m_pUserInterface.GetUI(enUIType.enUIAREA, (int)enUIArea.enBTN_GYRO_LANSCAPE);
		testTbl = Singleton<GlobalTableMgr>.Instance.GetStringMgr().GetBtnString("BTN_OPTION_GYRO_LAND");
		colorText = CMath.GetColor(testTbl.m_iColorA, testTbl.m_iColorR, testTbl.m_iColorG, testTbl.m_iColorB);		
		m_pTextGyro_LandScape = m_pUserInterface.AddTextFont((int)enUIText.enTEXT_GYRO_LANSCAPE, 
		                                    7, CUIText.enTextFontType.enFont_SHADOW, 
		                                    (int)pUI.GetPosX(), (int)pUI.GetPosY(),
		                                    colorText, TextAnchor.MiddleLeft);
		m_pTextGyro_LandScape.SetString(testTbl.szMsg);

		pUI = m_pUserInterface.GetUI(enUIType.enUIAREA, (int)enUIArea.enBTN_GYRO_PORTRAIT_DEADZONE);
		testTbl = Singleton<GlobalTableMgr>.Instance.GetStringMgr().GetBtnString("BTN_OPTION_GYRO_POR_DEADZONE");
		colorText = CMath.GetColor(testTbl.m_iColorA, testTbl.m_iColorR, testTbl.m_iColorG, testTbl.m_iColorB);		
		m_pTextGyro_Portrait_DeadZone = m_pUserInterface.AddTextFont((int)enUIText.enTEXT_GYRO_PORTRAIT_DEADZONE, 
		                                    7, CUIText.enTextFontType.enFont_SHADOW, 
		                                    (int)pUI.GetPosX(), (int)pUI.GetPosY(),
		                                    colorText, TextAnchor.MiddleLeft);
		m_pTextGyro_Portrait_DeadZone.SetString(testTbl.szMsg);

		pUI = m_pUserInterface.GetUI(enUIType.enUIAREA, (int)enUIArea.enBTN_GYRO_PORTRAIT);
		testTbl = Singleton<GlobalTableMgr>.Instance.GetStringMgr().GetBtnString("BTN_OPTION_GYRO_POR");
		colorText = CMath.GetColor(testTbl.m_iColorA, testTbl.m_iColorR, testTbl.m_iColorG, testTbl.m_iColorB);		
		m_pTextGyro_Portrait = m_pUserInterface.AddTextFont((int)enUIText.enTEXT_GYRO_PORTRAIT, 
		                                    7, CUIText.enTextFontType.enFont_SHADOW, 
		                                    (int)pUI.GetPosX(), (int)pUI.GetPosY(),
		                                    colorText, TextAnchor.MiddleLeft);
		m_pTextGyro_Portrait.SetString(testTbl.szMsg);
		

		// The numeric labels use font 13 and start empty. That string row is read here only for
		// its colour, and SetGyro fills in the numbers.
		pUI = m_pUserInterface.GetUI(enUIType.enUIAREA, (int)enUIArea.enBTN_GYRO_MINGAME_COUNT);
		testTbl = Singleton<GlobalTableMgr>.Instance.GetStringMgr().GetBtnString("BTN_OPTION_GYRO_POR");
		colorText = CMath.GetColor(testTbl.m_iColorA, testTbl.m_iColorR, testTbl.m_iColorG, testTbl.m_iColorB);		
		m_pTextGyro_MinGam_Count = m_pUserInterface.AddTextFont((int)enUIText.enTEXT_GYRO_MINGAME_COUNT, 
		                                    13, CUIText.enTextFontType.enFont_SHADOW, 
		                                    (int)pUI.GetPosX(), (int)pUI.GetPosY(),
		                                    colorText, TextAnchor.MiddleCenter);
		m_pTextGyro_MinGam_Count.SetString("");
		
		pUI = m_pUserInterface.GetUI(enUIType.enUIAREA, (int)enUIArea.enBTN_GYRO_LANSCAPE_DEADZONE_COUNT );
		testTbl = Singleton<GlobalTableMgr>.Instance.GetStringMgr().GetBtnString("BTN_OPTION_GYRO_POR");
		colorText = CMath.GetColor(testTbl.m_iColorA, testTbl.m_iColorR, testTbl.m_iColorG, testTbl.m_iColorB);		
		m_pTextGyro_LandScape_DeadZone_Count = m_pUserInterface.AddTextFont((int)enUIText.enTEXT_GYRO_LANSCAPE_DEADZONE_COUNT, 
		                                    13, CUIText.enTextFontType.enFont_SHADOW, 
		                                    (int)pUI.GetPosX(), (int)pUI.GetPosY(),
		                                    colorText, TextAnchor.MiddleCenter);
		m_pTextGyro_LandScape_DeadZone_Count.SetString("");

		
		pUI = m_pUserInterface.GetUI(enUIType.enUIAREA, (int)enUIArea.enBTN_GYRO_LANSCAPE_COUNT );
		testTbl = Singleton<GlobalTableMgr>.Instance.GetStringMgr().GetBtnString("BTN_OPTION_GYRO_POR");
		colorText = CMath.GetColor(testTbl.m_iColorA, testTbl.m_iColorR, testTbl.m_iColorG, testTbl.m_iColorB);		
		m_pTextGyro_LandScape_Count = m_pUserInterface.AddTextFont((int)enUIText.enTEXT_GYRO_LANSCAPE_COUNT, 
		                                    13, CUIText.enTextFontType.enFont_SHADOW, 
		                                    (int)pUI.GetPosX(), (int)pUI.GetPosY(),
		                                    colorText, TextAnchor.MiddleCenter);
		m_pTextGyro_LandScape_Count.SetString("");

		pUI = m_pUserInterface.GetUI(enUIType.enUIAREA, (int)enUIArea.enBTN_GYRO_PORTRAIT_DEADZONE_COUNT );

		testTbl = Singleton<GlobalTableMgr>.Instance.GetStringMgr().GetBtnString("BTN_OPTION_GYRO_POR");
		colorText = CMath.GetColor(testTbl.m_iColorA, testTbl.m_iColorR, testTbl.m_iColorG, testTbl.m_iColorB);		
		m_pTextGyro_Portrait_DeadZone_Count = m_pUserInterface.AddTextFont((int)enUIText.enTEXT_GYRO_PORTRAIT_DEADZONE_COUNT, 
		                                    13, CUIText.enTextFontType.enFont_SHADOW, 
		                                    (int)pUI.GetPosX(), (int)pUI.GetPosY(),
		                                    colorText, TextAnchor.MiddleCenter);
		m_pTextGyro_Portrait_DeadZone_Count.SetString("");
		
		pUI = m_pUserInterface.GetUI(enUIType.enUIAREA, (int)enUIArea.enBTN_GYRO_PORTRAIT_COUNT );
		testTbl = Singleton<GlobalTableMgr>.Instance.GetStringMgr().GetBtnString("BTN_OPTION_GYRO_POR");
		colorText = CMath.GetColor(testTbl.m_iColorA, testTbl.m_iColorR, testTbl.m_iColorG, testTbl.m_iColorB);		
		m_pTextGyro_Portrait_Count = m_pUserInterface.AddTextFont((int)enUIText.enTEXT_GYRO_PORTRAIT_COUNT, 
		                                    13, CUIText.enTextFontType.enFont_SHADOW, 
		                                    (int)pUI.GetPosX(), (int)pUI.GetPosY(),
		                                    colorText, TextAnchor.MiddleCenter);
		m_pTextGyro_Portrait_Count.SetString("");
		

		// With tables freshly loaded, the sound manager is set up from scratch: BGM 0 is attached
		// to UICAMERA and played, and every FX index the FX table reports is loaded. Otherwise
		// existing sound objects are reset and the BGM is reloaded and played.
		if(!bTActive)
		{
			SoundFXTable pFXTbl = Singleton<GlobalTableMgr>.Instance.GetSoundInfoTableMgr().GetSoundFX();
			
			Singleton<CSoundMgr>.Instance.Init();
			Singleton<CSoundMgr>.Instance.LoadSoundBgm(0, GameObject.Find("UICAMERA"));
			Singleton<CSoundMgr>.Instance.PlayBGM();
			for(int i = 0; i < pFXTbl.GetSize(); ++ i)
			{
				Singleton<CSoundMgr>.Instance.LoadFX(i);
			}
		}
		else
		{
			// Sound BGM Reset
			Singleton<CSoundMgr>.Instance.ResetSoundObject();
			Singleton<CSoundMgr>.Instance.LoadSoundBgm(0, GameObject.Find("UICAMERA"));
			Singleton<CSoundMgr>.Instance.PlayBGM();
		}
		// The working state is read only after every button exists, because the visibility calls
		// just below dereference them.
		m_bCurBGM = UserInfo.CUserInfoOption.m_bBGM;
		m_bCurFX = UserInfo.CUserInfoOption.m_bFX;
		m_bCurCountry = UserInfo.CUserInfoOption.m_bKor;
		m_iCurGyro = UserInfo.CUserInfoOption.m_iGyro;
		
		m_bJoyMode = UserInfo.CUserInfoOption.m_bJoyMode;
		m_pBtnJoyON.SetVisible(m_bJoyMode);
		m_pBtnJoyOFF.SetVisible(!m_bJoyMode);		
		
		m_pBtnCountryKor.SetVisible(m_bCurCountry);
		m_pBtnCountryEng.SetVisible(!m_bCurCountry);
		
		m_pBtnBgmON.SetVisible(m_bCurBGM);
		m_pBtnBgmOFF.SetVisible(!m_bCurBGM);

		m_pBtnFxON.SetVisible(m_bCurFX);
		m_pBtnFxOFF.SetVisible(!m_bCurFX);

		// SetGyro must come after all slider buttons and numeric labels are created, because it
		// positions the knobs and writes the labels.
		SetGyro();
		// Update depends on the popup manager, so it is initialised here under the UICAMERA/CAMERA
		// transform.
		Singleton<CPopupMgr>.Instance.InitPopup( GameObject.Find("UICAMERA/CAMERA").transform );
	}
	
	/// <summary>
	/// Places each knob from its stored option value. This is the inverse of Back's conversion, and
	/// the factors are 400/3, 400/7 and 400/12 pixels per unit. The stored values are not clamped,
	/// so a value outside its range puts the knob outside 420..820.
	/// </summary>
	private void SetGyro()
	{
		// A dead zone of 2.0 lands at 420 + 133.333 * 1.5 = 620.
		m_pBtnGyro_LandScape_DeadZone.SetPos(420f + 133.33333f * (UserInfo.CUserInfoOption.m_fGyro_LandScpae_DeadZone - 0.5f), m_pBtnGyro_LandScape_DeadZone.GetPosY());
		m_pBtnGyro_Portrait_DeadZone.SetPos(420f + 133.33333f * (UserInfo.CUserInfoOption.m_fGyro_Portrait_DeadZone - 0.5f), m_pBtnGyro_Portrait_DeadZone.GetPosY());
		
		// A sensitivity of 4.5 lands at 420 + 57.143 * 3.5 = 620.
		m_pBtnGyro_LandScape.SetPos(420f + 57.142857f * (UserInfo.CUserInfoOption.m_fGyro_LandScpae - 1f), m_pBtnGyro_LandScape.GetPosY());
		m_pBtnGyro_Portrait.SetPos(420f + 57.142857f * (UserInfo.CUserInfoOption.m_fGyro_Portrait - 1f), m_pBtnGyro_Portrait.GetPosY());
		
		// A value of 18 lands at 420 + 33.333 * 6 = 620.
		m_pBtnGyro_MinGam.SetPos(420f + 33.333332f * (UserInfo.CUserInfoOption.m_fGyro_MinGam - 12f), m_pBtnGyro_MinGam.GetPosY());
		int iCount;
		// Labels show the value times ten, rounded, as on a drag: a knob placed from 1.5 lands a
		// float step short of it and still shows 15. Display ranges are 5..35, 10..80 and 120..240.
		iCount = Mathf.RoundToInt(((m_pBtnGyro_LandScape_DeadZone.GetPosX() - 420f) * 3f / 400f + 0.5f) * 10f);
		m_pTextGyro_LandScape_DeadZone_Count.SetString(""+iCount);
		
		iCount = Mathf.RoundToInt(((m_pBtnGyro_LandScape.GetPosX() - 420f) * 7f / 400f + 1f) * 10f);
		m_pTextGyro_LandScape_Count.SetString(""+iCount);
		iCount = Mathf.RoundToInt(((m_pBtnGyro_Portrait_DeadZone.GetPosX() - 420f) * 3f / 400f + 0.5f) * 10f);
		m_pTextGyro_Portrait_DeadZone_Count.SetString(""+iCount);
		
		iCount = Mathf.RoundToInt(((m_pBtnGyro_Portrait.GetPosX() - 420f) * 7f / 400f + 1f) * 10f);
		m_pTextGyro_Portrait_Count.SetString(""+iCount);
		iCount = Mathf.RoundToInt(((m_pBtnGyro_MinGam.GetPosX() - 420f) * 12f / 400f + 12f) * 10f);
		m_pTextGyro_MinGam_Count.SetString(""+iCount);
	}
	
	// Update is called once per frame
	private void Update () 
	{
		// While a popup is open it alone receives updates and touches, and the screen below
		// ignores input for that frame.
		if(Singleton<CPopupMgr>.Instance.ISPopup())
		{
			Singleton<CPopupMgr>.Instance.Update();
			Singleton<CPopupMgr>.Instance.PopupTouch();

			return;
		}

		// On Android, releasing the Escape key commits and leaves exactly as the back button does.
		if( Application.platform == RuntimePlatform.Android )
		{
			if( Input.GetKeyUp( KeyCode.Escape ) && Singleton<CPopupMgr>.Instance.ISPopup() == false )
			{
				BtnClickDelegateBack();
				return;
			}
		}

		float fXRadio = 1.0f;
		float fYRadio = 1.0f;
		Vector2 vMousePos = new Vector2( Input.mousePosition.x * fXRadio, Input.mousePosition.y * fYRadio);
		// The scaled pointer is refreshed before the touch loop, so move handlers fired by the
		// loop read this frame's position.
		m_vMousePos = new Vector2( Input.mousePosition.x * GlobalData.g_fBaseWidth / Screen.width, Input.mousePosition.y * GlobalData.g_fBaseHeight / Screen.height);
		// The touch phase picks the check mode: 0 for began, 1 for moved, 2 for ended or canceled.
		// Stationary touches are not forwarded, and coordinates are passed in raw screen pixels.
		for(int i = 0; i < Input.touchCount; ++ i)
		{
			Touch touch = Input.GetTouch(i);
			vMousePos = new Vector2( touch.position.x * fXRadio, touch.position.y * fYRadio);
			if (touch.phase == TouchPhase.Began)
			{
				// The returned count is not used.
				int iCount = m_pUserInterface.MouseTouchBtnCheck(0, (int)vMousePos.x, (int)vMousePos.y, touch.fingerId );
			}
			else if (touch.phase == TouchPhase.Moved)
			{
				int iCount = m_pUserInterface.MouseTouchBtnCheck(1, (int)vMousePos.x, (int)vMousePos.y, touch.fingerId );
			}
			else if (touch.phase == TouchPhase.Ended ||
			    touch.phase == TouchPhase.Canceled )
			{
				int iCount = m_pUserInterface.MouseTouchBtnCheck(2, (int)vMousePos.x, (int)vMousePos.y, touch.fingerId );
			}
		}
	}
	
	/// <summary>
	/// Tears the scene down: it clears popups, stops the BGM, releases this UI and the shared
	/// texture cache, unloads unused assets, then destroys this component.
	/// </summary>
	public void OnDestroy()
	{
		Singleton<CPopupMgr>.Instance.AllClear();
		Singleton<CSoundMgr>.Instance.StopBGM();
		m_pUserInterface.AllClearUI();
		Singleton<UI.CUITextureMgr>.Instance.AllClear();
		Resources.UnloadUnusedAssets();
		Destroy(this);
	}
	
	/// <summary>
	/// The message is split on underscores. Parts 1 through 4 are read as event, touch index, x and
	/// y, so fewer than five parts or a non-numeric part throws.
	/// </summary>
	public override void OnAndroidTouchEvent(string szStr)
	{
		string[] aszMsg = szStr.Split('_');
		int iEvent = System.Convert.ToInt32( aszMsg[1] );
		int iIndex = System.Convert.ToInt32( aszMsg[2] );
		int iPosX = System.Convert.ToInt32( aszMsg[3] );
		// The y value is flipped against the screen height, so it is measured from the bottom edge
		// like Unity's screen coordinates.
		int iPosY = Screen.height - System.Convert.ToInt32( aszMsg[4] );
	}
	/// <summary>
	/// Unlike the touch loop in Update, this scales the coordinates to the base resolution before
	/// checking. Types 0, 1 and 2 map to the same check modes as there, and any other type is
	/// ignored.
	/// </summary>
	public void OnTouchEvent(int iType, int iTouchIndex, int iPosX, int iPosY) 
	{
		// At a base width of 1280 on a 1920-pixel screen the factor is 0.667, so x 960 becomes
		// 640.
		float fXRadio = GlobalData.g_fBaseWidth / Screen.width;
		float fYRadio = GlobalData.g_fBaseHeight / Screen.height;	
		Vector2 vMousePos = new Vector2( iPosX * fXRadio, iPosY * fYRadio);
		switch( iType )
		{
		case 0:
		{
			int iCount = m_pUserInterface.MouseTouchBtnCheck(0, (int)vMousePos.x, (int)vMousePos.y, iTouchIndex );
		}
			break;
		case 1:
		{
			int iCount = m_pUserInterface.MouseTouchBtnCheck(1, (int)vMousePos.x, (int)vMousePos.y, iTouchIndex );
		}
			break;
		case 2:
		{
			int iCount = m_pUserInterface.MouseTouchBtnCheck(2, (int)vMousePos.x, (int)vMousePos.y, iTouchIndex );
		}
			break;
		}
	}
}
