/*
 * Runs one in-game session as a singleton. The Loading coroutine builds the map, NPC and item
 * objects, cameras, UI, player character and controller over several frames. It wires the NPC
 * manager's callbacks and ends paused in the FIRST state. OnFixedUpdate, OnPreRender and most of
 * OnUpdate do nothing until Loading sets m_bLoadingCpmplete; after that, OnUpdate drives a state
 * machine held in m_enInGameStateMgr. The state changes through SetGameStart, the controller's
 * mode callback, the mission timer, death falls and gyro reloads, and a gyro reload saves and
 * restores the state it interrupted. OnDestroy clears the shared managers and destroys the objects
 * that Loading spawned.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

class CInGameStageMgr : Singleton<CInGameStageMgr>
{

	/// <summary>
	/// States read by OnUpdate. FIRST waits with time frozen, START is a one-frame hop to
	/// INGAMESTART, GAME counts the mission timer down, and GYRO_RELOAD holds the world still. Any
	/// other value runs only the general updates. OnDelegateGameModeSelect casts an int straight
	/// into this enum, so reordering members changes which state each mode number selects.
	/// </summary>
	public enum enInGameState
	{
		enIGS_START,
		enIGS_FIRST,
		enIGS_INGAMESTART,
		enIGS_GAME,
		enIGS_MISSION_FAIL,
		enIGS_MISSION_SUCCESS,
		enIGS_STAGEEND,
		enIGS_GAMEEND,
		enIGS_GYRO_RELOAD,

		enIGS_NONE,

	};

	/// <summary>
	/// Scene roots that are reused when an object with the expected name exists, and are otherwise
	/// instantiated from resource paths in the map info row. OnDestroy destroys the map, sky box,
	/// NPC and item roots.
	/// </summary>
	GameObject m_pMap;
	GameObject m_pSkyBox;
	GameObject m_pItemObject;
	GameObject m_pNpcobj;
	GameObject m_pRTCameraObject;
	GameObject m_pMainCameraObject;


	CMain3dCamera m_p3DCamera;

	CMyChar m_pMyChar;



	RenderTargetCamera m_pRTCamera;
	CPlayerController m_pPlayerController;
	CInGameMissionInfoMgr m_pInGameMissionInfoMgr;
	CInGameUserInterface m_pUserInterface;
	CUserInterface m_pUserLoading;
	CUIImage m_pUILoadingBar;
	CMapMgr m_pMapMgr;



	/// <summary>
	/// Session counters that Loading resets to zero and the Add/Set methods below increase.
	/// </summary>
	int m_iMMoney;
	int m_iStarPoint;
	int m_iBonusBattlePoint;
	int m_iBonusMissionMoney;

	/// <summary>
	/// Seconds left in the mission. The value comes from the map table, is extended by
	/// SetAddMissionTime, and in the GAME state is reduced by scaled time and clamped at zero.
	/// </summary>
	float m_fMissionTime;
	/// <summary>
	/// Drives the loading spinner. Loading starts it at 1, and OnUpdate sets the bar angle to
	/// -timer*80 degrees, so 1.5 gives -120.
	/// </summary>
	float m_fElapsedTimer;

	/// <summary>
	/// When true, OnFixedUpdate skips all work and OnUpdate only ticks UI animation events and the
	/// controller.
	/// </summary>
	bool m_bGameEnd;


	/// <summary>
	/// Grows by twice the scaled delta time and becomes the sky box yaw in degrees, so the sky
	/// turns once every 180 seconds. It is never wrapped.
	/// </summary>
	float m_fLightTimer;
	/// <summary>
	/// Read from the map table. In the GAME state, a value of 2 makes OnUpdate call the map
	/// manager's colour update.
	/// </summary>
	public int m_iNight;
	float m_fSceneTimer;
	float m_fWaterTimer;

	/// <summary>
	/// Vertical bounds of the map, copied from the map info row and exposed through the getters.
	/// </summary>
	float m_fMapHeight;
	float m_fMapLow;
	int m_iMapIndex;
	/// <summary>
	/// Set true only by the last step of Loading and false by OnDestroy. It gates the per-frame
	/// hooks.
	/// </summary>
	bool m_bLoadingCpmplete;

	bool m_bPause;
	public bool m_bPauseItem;

	GoogoleAdmob m_pGoogleAdMob;


	//자이로 돌릴지 기다려준다
	float m_fGyroTime;
	/// <summary>
	/// State that was current when a gyro reload began, written back when the reload's animation
	/// event completes.
	/// </summary>
	enInGameState m_enGyroScene;


	protected enInGameState m_enInGameStateMgr;

	public GoogoleAdmob GetGoogleAdMob()
	{
		return m_pGoogleAdMob;
	}

	public enInGameState GetSceneState()
	{
		return m_enInGameStateMgr;
	}

	public float GetMapLow()
	{
		return m_fMapLow;
	}




	public float GetMapHeight()
	{
		return m_fMapHeight;
	}


	public GameObject GetSkyBox()
	{
		return m_pSkyBox;
	}

	public CPlayerController GetPlayerController()
	{
		return m_pPlayerController;
	}

	public GameObject GetRTCameraObject()
	{
		return m_pRTCameraObject;
	}

	public CMyChar GetMyChar()
	{
		return m_pMyChar;
	}

	public GameObject GetMap()
	{
		return m_pMap;
	}

	public CInGameUserInterface GetUserInteface()
	{
		return m_pUserInterface;
	}

	public RenderTargetCamera GetRenderTargetCamera()
	{
		return m_pRTCamera;
	}

	public CMain3dCamera GetMain3dCamera()
	{
		return m_p3DCamera;
	}

	public void SetGameSuccess()
	{
		m_enInGameStateMgr = enInGameState.enIGS_MISSION_SUCCESS;
	}
	public void SetGameEnd(bool bEnd)
	{
		m_bGameEnd = bEnd;
	}

	/// <summary>
	/// Returns the same value as GetSceneState.
	/// </summary>
	public enInGameState enGameState()
	{
		return m_enInGameStateMgr;
	}

	/// <summary>
	/// Only requests the start. The next OnUpdate in START restores time, starts the UI, NPCs, BGM
	/// and free flight, then moves to INGAMESTART. Needs the in-game UI that Loading creates.
	/// </summary>
	public void SetGameStart()
	{
		m_enInGameStateMgr = enInGameState.enIGS_START;
		m_pUserInterface.StopTouchEventStart();



	}
	/// <summary>
	/// Registered with the NPC manager by Loading. Freezes global time, grays the main camera and
	/// hides the in-game UI, but leaves m_bGameEnd and the state unchanged.
	/// </summary>
	public virtual void OnDelegateGameEnd()
	{
		Time.timeScale = 0f;

		Singleton<CInGameStageMgr>.Instance.GetMain3dCamera().GetObject().GetComponent<GrayscaleEffect>().enabled = true;
		Singleton<CInGameStageMgr>.Instance.GetUserInteface().GetUserInterface().SetVisible(false);
	}

	/// <summary>
	/// Forwards NPC manager stage and group events to the player controller. The stage and group
	/// numbers are used only for logging.
	/// </summary>
	public void OnDelegateNextStage(int iStage)
	{
		m_pPlayerController.OnDelegateNextStage();
	}
	public void OnDelegateStageEnd(int iStage)
	{
		m_pPlayerController.OnDelegateStageEnd();

	}
	public void OnDelegateNextGroup(int iStage, int iGroup)
	{
		Debug.Log("OnDelegateNextGroup" + iStage + ":" + iGroup);
		m_pPlayerController.OnDelegateNextGroup();
	}
	public void OnDelegateGroupEnd(int iStage, int iGroup)
	{
		m_pPlayerController.OnDelegateGroupEnd();
	}
	/// <summary>
	/// Forwards the waypoint event. The position is not passed on, and both types reach the
	/// controller call.
	/// </summary>
	public void OnDelegateWayPoint(Vector3 vPos, int iType)
	{
		if (iType == 1)
		{

		}
		m_pPlayerController.OnDelegateWayPoint();
	}

	/// <summary>
	/// Casts the mode straight to a state. For example, 3 selects enIGS_GAME and starts the mission
	/// countdown, while a number above 9 gives an unnamed state that no switch case handles.
	/// </summary>
	public void OnDelegateGameModeSelect(int iGameMode)
	{
		m_enInGameStateMgr = (enInGameState)iGameMode;
		GetUserInteface().SetStatrtGagegBar();

	}

	/// <summary>
	/// Time scale is global, so closing the popup sets it back to 1 whatever the flag is, even if
	/// FIRST or a gyro reload had frozen time before the popup opened.
	/// </summary>
	public void PopupPause()
	{
		Time.timeScale = 0f;
	}

	public void PopupPauseExit(int iFlag)
	{
		Time.timeScale = 1f;
	}

	/// <summary>
	/// Completion callback for the 4-second animation event queued by SetGameDeadFall. It repeats
	/// the dead-fall branch of CollisionTerrain and adds the dead sound: the character crashes, the
	/// camera switches to crash type 3 and an explosion particle spawns at the character.
	/// </summary>
	public void OnDelegateDeadEnd(CUIBase p, int iIndex)
	{
		GetMyChar().SetDeadSound();
		GetMyChar().SetCollisionTerrain();
		GetMain3dCamera().SetDeadFallTerrainColl(CMain3dCamera.enDeadFallCameraType.enDEADFALL_CAMERATYPE_3);
		Singleton<CParticleMgr>.Instance.SetParticle((int)CParticleMgr.enTableType.enTT_MYDEAD, new Vector3(GetMyChar().GetTransForm().position.x, GetMyChar().GetTransForm().position.y, GetMyChar().GetTransForm().position.z), new Vector3(0f, 0f, 0f), 0);

	}

	/// <summary>
	/// Enters MISSION_FAIL through a death fall. It grays the camera and hides the UI but keeps
	/// time running so the fall can play. The smoke particle is parented to the character so it
	/// follows the fall. Within this class, the UI animation manager that runs the 4-second event
	/// is ticked only when m_bGameEnd is set or the state is FIRST or GYRO_RELOAD.
	/// </summary>
	public void SetGameDeadFall()
	{
		m_enInGameStateMgr = enInGameState.enIGS_MISSION_FAIL;
		m_pPlayerController.OnDelegateGameEnd();

		GetUserInteface().SetResultStart(true);
		GetUserInteface().GetInGameRadarDot().SetVisible(false);
		Singleton<CInGameStageMgr>.Instance.GetRenderTargetCamera().SetTargetLost();
		Singleton<CInGameStageMgr>.Instance.GetRenderTargetCamera().SetTargetLostBomb();
		Singleton<CInGameStageMgr>.Instance.GetMain3dCamera().GetObject().GetComponent<GrayscaleEffect>().enabled = true;
		Singleton<CInGameStageMgr>.Instance.GetUserInteface().GetUserInterface().SetVisible(false);


		GetMyChar().SetDeadFall();
		GetMain3dCamera().SetDeadFallTerrainColl(CMain3dCamera.enDeadFallCameraType.enDEADFALL_CAMERATYPE_2);
		Singleton<CParticleMgr>.Instance.SetParticle((int)CParticleMgr.enTableType.enTT_AIR_EXPLOSION, new Vector3(GetMyChar().GetTransForm().position.x, GetMyChar().GetTransForm().position.y, GetMyChar().GetTransForm().position.z), new Vector3(0f, 0f, 0f), 0);
		Singleton<CParticleMgr>.Instance.SetParticle((int)CParticleMgr.enTableType.enTT_MYDEAD_SMOKE, new Vector3(GetMyChar().GetTransForm().position.x, GetMyChar().GetTransForm().position.y, GetMyChar().GetTransForm().position.z), new Vector3(0f, 0f, 0f), 0).GetTransform().parent = GetMyChar().GetTransForm();
		CAnimationEventBase pAni = new CAnimationEventBase();
		pAni.AddEvent(new Vector2(0.0f, 0.0f), new Vector2(0.0f, 0.0f), CAnimationEventBase.enAnimationType.enANITYPE_VESSEL, null, 0f, 0f, 4f);
		pAni.SetAnimateDoneDelegate(OnDelegateDeadEnd);
		Singleton<CUIAnimationEventMgr>.Instance.AddEvent(pAni);
	}
	/// <summary>
	/// Used by the GAME countdown when time runs out, and may also be called from outside.
	/// </summary>
	public void SetGameMissionFail()
	{
		m_enInGameStateMgr = enInGameState.enIGS_MISSION_FAIL;
		m_pUserInterface.SetGameMissionFail();
	}
	public void OnAwake()
	{
	}
	public void OnStart()
	{
	}

	public CInGameMissionInfoMgr GetInGameMissionInfoMgr()
	{
		return m_pInGameMissionInfoMgr;
	}

	/// <summary>
	/// Ends a gyro reload by restoring the saved state and setting time scale to 1 unconditionally.
	/// A reload begun in the frozen FIRST state therefore returns to FIRST with time running.
	/// </summary>
	public void OnDelegateEndGyroReload(CUIBase p, int iFlag)
	{
		m_pUserInterface.SetGyroReloadStartEnd(false);

		m_enInGameStateMgr = m_enGyroScene;

		Time.timeScale = 1.0f;

	}

	public void OnDelegateExitMainMenu(int iFlag)
	{
		UnityEngine.Application.LoadLevel("MainMenu");
	}

	public void OnDelegatePurchaseItem(int iFlag)
	{

	}

	/// <summary>
	/// Starts a gyro reload. The UI shows 3 at first; after that OnUpdate shows (int)m_fGyroTime as
	/// it falls from 5, for example 4 after 0.02 s. A 4-second NOTIME animation event ends the
	/// reload. The current state is saved before it is overwritten, so two starts in a row would
	/// save GYRO_RELOAD itself and the end callback would restore it. Joystick mode is switched off
	/// globally.
	/// </summary>
	public void OnDelegateReloadStart(int iFlag)
	{
		m_pUserInterface.SetGyroReloadStartEnd(true);

		m_pUserInterface.SetGyroReload(3);
		m_fGyroTime = 5f;

		CAnimationEventBase pAni = new CAnimationEventBase();
		pAni.AddEvent(Vector2.zero, Vector2.zero, CAnimationEventBase.enAnimationType.enANITYPE_NOTIME, null, 0, 0, 4f);
		pAni.SetAnimateDoneDelegate(OnDelegateEndGyroReload);
		Singleton<CUIAnimationEventMgr>.Instance.AddEvent(pAni);

		m_enGyroScene = m_enInGameStateMgr;
		m_enInGameStateMgr = enInGameState.enIGS_GYRO_RELOAD;

		Time.timeScale = 0.0f;
		GlobalData.g_bJoysticMode = false;
	}

	public int GetMapIndex()
	{
		return m_iMapIndex;
	}

	/// <summary>
	/// Coroutine that must run through StartCoroutine. The yields spread the loading over frames so
	/// the spinner keeps turning. bActiveTbl records whether the global tables were already loaded,
	/// and later decides whether sound effects are loaded fresh or only reset.
	/// </summary>
	public IEnumerator Loading(int iMapIndex)
	{
		m_bPause = false;
		m_bPauseItem = false;
		m_iMapIndex = iMapIndex;
		m_iMMoney = 0;
		m_iStarPoint = 0;
		m_iBonusBattlePoint = 0;
		m_iBonusMissionMoney = 0;

		Time.timeScale = 1f;
		m_bGameEnd = false;
		m_fElapsedTimer = 1f;



		m_pUserLoading = new CUserInterface();
		m_pUserLoading.Init("UICAMERA", -9.5f);
		m_pUserLoading.LoadUI("Table/UI/Loading");
		// The spinner is image 1 of the loading layout. OnUpdate rotates it until loading
		// completes.
		m_pUILoadingBar = (CUIImage)m_pUserLoading.GetUI(enUIType.enUIIMG, 1);
		m_pUserLoading.SetVisible(true);
		m_bLoadingCpmplete = false;
		bool bActiveTbl = Singleton<GlobalTableMgr>.Instance.GetTableActive();
		if (!bActiveTbl)
		{
			Singleton<GlobalTableMgr>.Instance.SetTableScript();
		}

		yield return new WaitForEndOfFrame();
		// Every later step reads this row, so the map info table must hold an entry for iMapIndex.
		MapInfoTbl pInfo = Singleton<GlobalTableMgr>.Instance.GetMapInfoTableMgr().GetMapinfoTable().GetData(iMapIndex);
		m_iNight = pInfo.m_iNight;

		// A map placed in the scene as "MapRoot" is reused. A spawned map is renamed "Terrain", so
		// a later Loading in the same scene spawns another one.
		if (GameObject.Find("MapRoot") == null)
		{
			m_pMap = GameObject.Instantiate(Resources.Load(pInfo.m_szMapResource)) as GameObject;
			m_pMap.name = "Terrain";
		}
		else
		{
			m_pMap = GameObject.Find("MapRoot");
		}

		yield return new WaitForSeconds(0.3f);


		if (GameObject.Find("NPCOBJ") == null)
		{
			m_pNpcobj = GameObject.Instantiate(Resources.Load(pInfo.m_szUnitResource)) as GameObject;

			m_pNpcobj.name = "NPCOBJ";
		}
		else
		{
			m_pNpcobj = GameObject.Find("NPCOBJ");
		}



		if (GameObject.Find("ITEMOBJECT") == null)
		{
			m_pItemObject = GameObject.Instantiate(Resources.Load(pInfo.m_szIetmObject)) as GameObject;

			m_pItemObject.name = "ITEMOBJECT";
		}
		else
		{
			m_pItemObject = GameObject.Find("ITEMOBJECT");
		}



		m_fMissionTime = pInfo.m_fMissionTime;
		m_fMapLow = pInfo.m_fMapLow;
		m_fMapHeight = pInfo.m_fMapHeight;



		yield return new WaitForSeconds(0.3f);





		Singleton<CBillboardMgr>.Instance.init();

		Singleton<CFireObjectMgr>.Instance.InitObject();

		yield return new WaitForEndOfFrame();




		// First load: sound effects are loaded one by one up to the table size. Later loads only
		// reset the sound objects.
		if (!bActiveTbl)
		{
			SoundFXTable pTbl = Singleton<GlobalTableMgr>.Instance.GetSoundInfoTableMgr().GetSoundFX();
			//사운드
			Singleton<CSoundMgr>.Instance.Init();
			for (int i = 0; i < pTbl.GetSize(); i++)
			{
				Singleton<CSoundMgr>.Instance.LoadFX(i);
			}
		}
		else
		{
			Singleton<CSoundMgr>.Instance.ResetSoundObject();
		}


		yield return new WaitForEndOfFrame();



		// Particles are cleared before being re-initialised, so pools from an earlier session do
		// not survive.
		Singleton<CParticleMgr>.Instance.AllClear();
		Singleton<CParticleMgr>.Instance.InitParticle();

		yield return new WaitForEndOfFrame();




		m_pMyChar = new CMyChar();

		yield return new WaitForEndOfFrame();

		// A scene object named "MainCamera" must exist. It receives the cloud effect and supplies
		// the GoogoleAdmob component.
		m_pMainCameraObject = GameObject.Find("MainCamera");

		m_p3DCamera = new CMain3dCamera("MainCamera");




		// "NONE" in the table means no cloud effect. The spawn position of the prefab is reused as
		// its local offset under the camera.
		if (GameObject.Find("MainCamera/cloud_effect") == null && (pInfo.m_szCloudEffect != "NONE"))
		{
			GameObject pEffect = GameObject.Instantiate(Resources.Load(pInfo.m_szCloudEffect)) as GameObject;

			Vector3 vOriPos = pEffect.transform.position;

			pEffect.transform.parent = m_pMainCameraObject.transform;

			pEffect.transform.transform.localPosition = vOriPos;
		}



		yield return new WaitForEndOfFrame();



		m_pRTCameraObject = GameObject.Find("RTCAMERA");
		// The RTCAMERA object must exist. The component is added only when it is missing, so a
		// reload does not stack copies.
		if (m_pRTCameraObject.GetComponent<RenderTargetCamera>() == null)
		{
			m_pRTCameraObject.AddComponent("RenderTargetCamera");
		}
		m_pRTCamera = m_pRTCameraObject.GetComponent<RenderTargetCamera>();
		m_pRTCamera.Init();

		yield return new WaitForEndOfFrame();

		// The in-game UI layout follows the user's joystick option.
		if (UserInfo.CUserInfoOption.m_bJoyMode == true)
		{
			m_pUserInterface = new CInGameUserInterface("Table/UI/Ingame_UI_Joy", -9.0f);

		}
		else
		{
			m_pUserInterface = new CInGameUserInterface("Table/UI/Ingame_UI", -9.0f);

		}






		yield return new WaitForEndOfFrame();
		// Order matters: the mission info and the character need the in-game UI, the NPCs must be
		// loaded before their callbacks are wired and the start waypoint is read, and the
		// character must exist before the controller takes it.
		m_pInGameMissionInfoMgr = new CInGameMissionInfoMgr(m_pUserInterface.GetUserInterface(), iMapIndex);
		yield return new WaitForEndOfFrame();

		m_pMyChar.SetChar("MYCHAR", m_pUserInterface.GetUserInterface(), 300, 10, 30);



		m_pMyChar.SetMapDistance(pInfo.m_fMapSizeX, pInfo.m_fMapSizeY);
		yield return new WaitForEndOfFrame();
		Singleton<CNpcMgr>.Instance.StartNpcLoad();
		yield return new WaitForEndOfFrame();
		Singleton<CNpcMgr>.Instance.SetDelegateNextStage(OnDelegateNextStage);
		Singleton<CNpcMgr>.Instance.SetDelegateStageEnd(OnDelegateStageEnd);
		Singleton<CNpcMgr>.Instance.SetDelegateNextGroup(OnDelegateNextGroup);
		Singleton<CNpcMgr>.Instance.SetDelegateGroupEnd(OnDelegateGroupEnd);
		Singleton<CNpcMgr>.Instance.SetDelegateWayPoint(OnDelegateWayPoint);
		Singleton<CNpcMgr>.Instance.SetDelegateGameEnd(OnDelegateGameEnd);

		yield return new WaitForEndOfFrame();

		m_pPlayerController = new CPlayerController();
		m_pPlayerController.SetDelegateGameModeSelect(OnDelegateGameModeSelect);
		m_pPlayerController.SetMyChar(m_pMyChar, m_pUserInterface.GetUserInterface());
		yield return new WaitForEndOfFrame();






		m_pSkyBox = GameObject.Instantiate(Resources.Load(pInfo.m_szSkyBox)) as GameObject;
		m_pSkyBox.name = "SKYBOX";
		m_pSkyBox.renderer.enabled = true;


		yield return new WaitForEndOfFrame();




		Singleton<CSoundMgr>.Instance.LoadSoundBgm((int)enSoundBGM.enBGM_INGAME, m_p3DCamera.GetObject());

		// The character and camera are placed at the mission start waypoint and each gets one
		// update with fixed step values before the loading UI is hidden.
		m_pMyChar.SetStartPoint(Singleton<CNpcMgr>.Instance.GetMissionWaypoint().m_pStartPoint.transform);
		m_p3DCamera.SetStartPoint(Singleton<CNpcMgr>.Instance.GetMissionWaypoint().m_pStartPoint.transform.position);
		m_pMyChar.UpdateChar(1.0f);
		m_p3DCamera.UpdateCamera(2.0f);





		yield return new WaitForEndOfFrame();





		m_pUserLoading.SetVisible(false);


		// Activates stage 1, then freezes time and enables the touch-to-start prompt. The game
		// waits in FIRST until SetGameStart.
		Singleton<CNpcMgr>.Instance.SetActiveStage(1, true);


		Time.timeScale = 0f;
		m_pUserInterface.SetTouchEventStart();

		m_enInGameStateMgr = enInGameState.enIGS_FIRST;


		// The render-settings row is optional. Without it, fog, ambient light and sky tint keep
		// whatever values they had before.
		MapRSTbl pMapRSTbl = Singleton<GlobalTableMgr>.Instance.GetMapInfoTableMgr().GetMapRSTable().GetData(iMapIndex);
		if (pMapRSTbl != null)
		{
			if (pMapRSTbl.m_iFogEnable == 1)
			{
				RenderSettings.fog = true;
			}
			else
			{
				RenderSettings.fog = false;
			}

			RenderSettings.fogDensity = pMapRSTbl.m_fDensity;
			RenderSettings.fogStartDistance = pMapRSTbl.m_fRangeStart;
			RenderSettings.fogEndDistance = pMapRSTbl.m_fRangeEnd;
			RenderSettings.fogColor = pMapRSTbl.m_pFogColor;
			RenderSettings.ambientLight = pMapRSTbl.m_pAmbientColor;

			m_pSkyBox.GetComponent<MeshRenderer>().material.color = pMapRSTbl.m_pSkyBoxColor;
		}
		m_pMapMgr = new CMapMgr(m_pMap, iMapIndex, m_pSkyBox.GetComponent<MeshRenderer>());




		m_pGoogleAdMob = m_pMainCameraObject.GetComponent<GoogoleAdmob>();
		yield return new WaitForEndOfFrame();

		Singleton<CPopupMgr>.Instance.InitPopup(GameObject.Find("UICAMERA/CAMERA").transform);

		CFPS.GetInstance().Init();
		CFPS.GetInstance().Update();

		// Last step. Only from here do the update hooks run game logic.
		m_bLoadingCpmplete = true;
	}

	/// <summary>
	/// The render-target camera always drops the bomb target, and the character is told only when
	/// the main camera's call returns true.
	/// </summary>
	public void SetTargetBombExit(int iIndex)
	{
		m_pRTCamera.SetTargetLost(iIndex);
		bool bRet = m_p3DCamera.SetTargetBombExit(iIndex);

		if (bRet == true)
			m_pMyChar.SetTargetBombExit();
	}

	public void SetGameOverDistanceRange()
	{
		m_pUserInterface.SetGameOverDistanceRange();
	}
	/// <summary>
	/// Dispatches a terrain hit by collider name. Any collider named "MYCHAR" returns early and
	/// crashes only while the character is dead-falling. "Bomb" is tested before "Rocket", so a
	/// name containing both counts as a bomb. Each fire object is looked up before DestroyObject,
	/// because the lookup uses the collider. Bombs play an explosion and pass hit type 0, rockets
	/// pass type 2 silently, and bullets are just destroyed.
	/// </summary>
	public void CollisionTerrain(Collider collder)
	{
		if (collder.transform.name == "MYCHAR")
		{
			if (GetMyChar().GetFlightType() == enFLIGHTYEP.enFT_DEADFALL)
			{
				GetMyChar().SetCollisionTerrain();
				GetMain3dCamera().SetDeadFallTerrainColl(CMain3dCamera.enDeadFallCameraType.enDEADFALL_CAMERATYPE_3);
				Singleton<CParticleMgr>.Instance.SetParticle((int)CParticleMgr.enTableType.enTT_MYDEAD, new Vector3(GetMyChar().GetTransForm().position.x, GetMyChar().GetTransForm().position.y, GetMyChar().GetTransForm().position.z), new Vector3(0f, 0f, 0f), 0);


			}
			return;
		}

		if (collder.transform.name.Contains("Bomb"))
		{
			CFireObjectBomb pBomb = (CFireObjectBomb)Singleton<CFireObjectMgr>.Instance.FindFireObjectHitTrriger(collder);

			Singleton<CSoundMgr>.Instance.PlayFX((int)enSoundFX.enSFX_EXPLOSION, new Vector3(collder.transform.position.x, collder.transform.position.y, collder.transform.position.z));
			Singleton<CNpcMgr>.Instance.SetHitBomb(pBomb, collder, 0);

			Singleton<CFireObjectMgr>.Instance.DestroyObject(collder);
		}
		else if (collder.transform.name.Contains("Rocket"))
		{
			CFireObjectBase pBomb = Singleton<CFireObjectMgr>.Instance.FindFireObjectHitTrriger(collder);

			Singleton<CNpcMgr>.Instance.SetHitBomb(pBomb, collder, 2);

			Singleton<CFireObjectMgr>.Instance.DestroyObject(collder);
		}
		else if (collder.transform.name.Contains("Bullet"))
		{
			Singleton<CFireObjectMgr>.Instance.DestroyObject(collder);
		}
		else if (collder.transform.name.Contains("AIRBALOON"))
		{

		}


	}

	/// <summary>
	/// The result of the render-target camera's update shows or hides both the picture and its
	/// frame each frame.
	/// </summary>
	public void OnPreRender()
	{

		if (m_bLoadingCpmplete == false)
			return;



		bool bRet = m_pRTCamera.OutUpdate();


		// The frame is fetched without a null check, so it must exist whenever the picture does.
		CUIImage pImage = (CUIImage)m_pUserInterface.GetUserInterface().GetUI(enUIType.enUIIMG, (int)CInGameUserInterface.enUIImage.enIMG_RTCAMERA);
		if (pImage != null)
		{
			CUIImage pFrame = (CUIImage)m_pUserInterface.GetUserInterface().GetUI(enUIType.enUIIMG, (int)CInGameUserInterface.enUIImage.enIMG_RTT_BASE);

			pFrame.SetVisible(bRet);
			pImage.SetVisible(bRet);
		}




		m_pUserInterface.OnPreRender();
	}



	/// <summary>
	/// Runs the controller physics first, then the NPCs, skipping both during loading and after
	/// game end.
	/// </summary>
	public void OnFixedUpdate()
	{
		if (m_bLoadingCpmplete == false)
			return;

		if (m_bGameEnd == true)
			return;

		m_pPlayerController.FixedUpdate();

		Singleton<CNpcMgr>.Instance.FIxedUpdate();
	}

	public void OnLateUpdate()
	{
		if (m_bLoadingCpmplete == false)
			return;
	}


	/// <summary>
	/// Has no loading check, so it needs the controller that Loading creates.
	/// </summary>
	public void OnTouchEvent(int iType, int iTouchIndex, int iPosX, int iPosY)
	{

		m_pPlayerController.OnTouchEvent(iType, iTouchIndex, iPosX, iPosY);
	}

	public void OnAccelEvent(int iPosX, int iPosY, int iPosZ)
	{

	}



	/// <summary>
	/// Has the same effect as SetAddMissionMoney.
	/// </summary>
	public void AddMissionMoney(int iPoint)
	{
		m_iBonusMissionMoney += iPoint;
	}

	public void AddBattlePoint(int iPoint)
	{
		m_iBonusBattlePoint += iPoint;
	}

	public void SetAddMissionMoney(int iPoint)
	{
		m_iBonusMissionMoney += iPoint;
	}

	public int GetMissionMoney()
	{
		return m_iBonusMissionMoney;
	}

	/// <summary>
	/// Adds whole seconds to the remaining mission time.
	/// </summary>
	public void SetAddMissionTime(int iMissionTime)
	{
		m_fMissionTime += iMissionTime;
	}

	public void SetBounusStarPoint(int iCount)
	{
		m_iStarPoint += iCount;
	}

	public int GetBounusStarPoint()
	{
		return m_iStarPoint;
	}



	/// <summary>
	/// The guards run in order. An open popup is handled first, even during loading, and then the
	/// spinner, game end and the state switch follow. FIRST and GYRO_RELOAD return before the world
	/// updates. START, GAME and every other state fall through to them. The GAME countdown uses
	/// scaled delta time, while the gyro countdown uses the CFPS elapsed time.
	/// </summary>
	public void OnUpdate()
	{
		CFPS.GetInstance().Update();
		if (Singleton<CPopupMgr>.Instance.ISPopup() == true)
		{
			m_pPlayerController.Update();
			Singleton<CPopupMgr>.Instance.Update();
			return;
		}

		if (m_bLoadingCpmplete == false)
		{
			m_fElapsedTimer += Time.deltaTime;
			m_pUILoadingBar.SetEulerAngle(-m_fElapsedTimer * 80f);
			return;
		}

		if (m_bGameEnd == true)
		{
			Singleton<CUIAnimationEventMgr>.Instance.Update(CFPS.GetInstance().m_fElapsedTime);
			m_pPlayerController.Update();
			return;
		}

		// 스카이돔 설정
		m_pSkyBox.transform.position = new Vector3(m_pMyChar.GetObject().transform.position.x, 0f, m_pMyChar.GetObject().transform.position.z);

		// The sky box is kept centred on the character's x and z at height 0 before the state is
		// handled.
		switch (m_enInGameStateMgr)
		{
			case enInGameState.enIGS_FIRST:
				{
					Singleton<CUIAnimationEventMgr>.Instance.Update(CFPS.GetInstance().m_fElapsedTime);

					m_pPlayerController.Update();
				}
				return;
			case enInGameState.enIGS_START:
				{
					Time.timeScale = 1f;
					m_pUserInterface.SetGameStart();
					Singleton<CNpcMgr>.Instance.SetGameStart();

					m_pMyChar.SetFlightType(enFLIGHTYEP.enFT_FREE);
					Singleton<CSoundMgr>.Instance.PlayBGM();
					m_pMyChar.SetLoadingSound();
					m_enInGameStateMgr = enInGameState.enIGS_INGAMESTART;

				}
				break;
			case enInGameState.enIGS_GAME:
				{
					m_fMissionTime -= Time.deltaTime;
					if (m_fMissionTime <= 0.0f)
					{
						m_fMissionTime = 0.0f;
						SetGameMissionFail();
						m_enInGameStateMgr = enInGameState.enIGS_MISSION_FAIL;
					}
					if (m_iNight == 2)	//밤
					{
						m_pMapMgr.UpdateColor();
					}


					m_pUserInterface.SetTimeAttString(m_fMissionTime);
				}
				break;
			case enInGameState.enIGS_GYRO_RELOAD:
				{
					Singleton<CUIAnimationEventMgr>.Instance.Update(CFPS.GetInstance().m_fElapsedTime);
					m_pPlayerController.GyroReload();
					m_fGyroTime -= CFPS.GetInstance().m_fElapsedTime;

					m_pUserInterface.SetGyroReload((int)m_fGyroTime);
				}
				return;
		}

		// General updates run in this order: UI, map, fire objects, NPCs, particles, billboards,
		// controller and character. The camera runs last, after the character has moved.
		m_pUserInterface.Update();
		m_pMapMgr.Update();
		Singleton<CFireObjectMgr>.Instance.Update();
		Singleton<CNpcMgr>.Instance.Update(Time.deltaTime);
		Singleton<CParticleMgr>.Instance.Udpate();
		Singleton<CBillboardMgr>.Instance.Update();
		m_pPlayerController.Update();

		m_pMyChar.Update();

		m_p3DCamera.UpdateCamera(Time.deltaTime);
		m_fLightTimer += Time.deltaTime * 2.0f;
		m_pSkyBox.transform.rotation = Quaternion.Euler(new Vector3(270f, m_fLightTimer, 0f));



	}

	/// <summary>
	/// Time scale is global, so it is reset to keep the next scene from staying frozen. The
	/// character, both UIs and the map manager are dereferenced without checks, so this expects
	/// Loading to have created them. The item root is the only object checked for null.
	/// </summary>
	public void OnDestroy()
	{
		Time.timeScale = 1;
		m_bLoadingCpmplete = false;



		m_p3DCamera = null;


		m_pMyChar.AllClear();
		m_pMyChar = null;
		m_pPlayerController = null;

		m_pInGameMissionInfoMgr = null;
		m_pUserLoading.AllClearUI();
		m_pUserLoading = null;
		m_pUserInterface.AllClear();
		m_pUserInterface = null;


		Singleton<CSoundMgr>.Instance.StopBGM();
		Singleton<CParticleMgr>.Instance.AllClear();
		Singleton<CFireObjectMgr>.Instance.AllClear();
		Singleton<CBillboardMgr>.Instance.AllClear();
		Singleton<CNpcMgr>.Instance.AllClear();
		Singleton<CPopupMgr>.Instance.AllClear();
		Singleton<CUIAnimationEventMgr>.Instance.AllClear();

		UnityEngine.Object.Destroy(m_pSkyBox);
		UnityEngine.Object.Destroy(m_pNpcobj);

		if (m_pItemObject != null)
		{
			UnityEngine.Object.Destroy(m_pItemObject);
		}


		m_pMapMgr.AllClear();
		UnityEngine.Object.Destroy(m_pMap);



	}
}
