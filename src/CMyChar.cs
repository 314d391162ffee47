using UnityEngine;

/// <summary>
/// The player's aircraft. It flies as a CAirCraftFreeMoveMove: the controller's pitch and yaw steps
/// turn it, SetAccel boosts it between the aircraft's minimum and maximum speed, a swipe rolls it
/// aside, and the base keeps it above the terrain. It keeps the HP and the three weapons'
/// cartridges the HUD shows, fires their rounds through CFireObjectMgr, drives the aircraft
/// effects, the chase camera and the target camera, and reports its fall and leaving the map to
/// the stage.
/// </summary>
class CMyChar : CAirCraftFreeMoveMove
{
	/// <summary>
	/// Shared, so NPCs can lead their shots and the camera can pull back with speed.
	/// </summary>
	public static float m_fCurSpeed;

	// A dodge lasts one second and moves the aircraft 15 units.
	const float AVOID_TIME = 1.0f;
	const float AVOID_DISTANCE = 15.0f;

	GameObject m_pObject;
	CUserInterface m_pUserInterface;
	CCharEffect m_pCharEffect;

	CAirCraftShootingBullet m_pShootingBullet;
	CAirCraftShootingRocket m_pShootingRocket;
	CAirCraftShootingBomb m_pShootingBomb;
	AirCraftItemTbl m_pBulletItem;
	AirCraftItemTbl m_pRocketItem;
	AirCraftItemTbl m_pBombItem;

	enFLIGHTYEP m_enFlightType;
	int m_iHP;

	// Pitch and yaw steps from the controller, used by the next UpdateChar.
	float m_fRotX;
	float m_fRotY;
	// Negative while boosting, positive otherwise.
	float m_fAccel;

	float m_fMapSizeX;
	float m_fMapSizeY;

	// -1 when not dodging, else the SetAvoid type.
	int m_iAvoidType = -1;
	float m_fAvoidTimer;

	bool m_bCollisionTerrain;

	/// <summary>
	/// Puts the chosen aircraft in the scene under szName with its effects, and loads the weapons
	/// the player has equipped. The three numbers the stage passes (300, 10, 30) are not used.
	/// </summary>
	public void SetChar(string szName, CUserInterface pUI, int iValue1, int iValue2, int iValue3)
	{
		UserInfo.CUserInfoBase pInfo = Singleton<UserInfo.UserInfoItem>.Instance.GetUserInfo();
		AirCraftItemTableMgr pItemTable = Singleton<GlobalTableMgr>.Instance.GetAirCrafItemTable();

		m_pUserInterface = pUI;
		m_pAirCraftTbl = Singleton<GlobalTableMgr>.Instance.GetAirCrafTable().GetData(pInfo.GetAirPlane());

		m_pObject = Object.Instantiate(Resources.Load(m_pAirCraftTbl.m_szResourceName)) as GameObject;
		m_pObject.name = szName;
		m_pCharEffect = new CCharEffect(m_pObject);
		m_pCharEffect.SetTailVisible(false);

		m_pBulletItem = pItemTable.GetBulletItem(pInfo.GetGun());
		m_pShootingBullet = new CAirCraftShootingBullet();
		m_pShootingBullet.Init(m_pBulletItem, m_pBulletItem.m_fBulletTimer, 0);
		m_pShootingBullet.SetDelegateShottingEvent(OnDelegateShotBullet);
		m_pShootingBullet.SetDelegateReloadingEvent(OnDelegateReloadBullet);

		m_pRocketItem = pItemTable.GetRocketItem(pInfo.GetRocket());
		m_pShootingRocket = new CAirCraftShootingRocket();
		m_pShootingRocket.Init(m_pRocketItem, m_pRocketItem.m_fBulletTimer, 1);
		m_pShootingRocket.SetDelegateShottingEvent(OnDelegateShotRocket);
		m_pShootingRocket.SetDelegateReloadingEvent(OnDelegateReloadRocket);

		m_pBombItem = pItemTable.GetBombItem(pInfo.GetBomb());
		m_pShootingBomb = new CAirCraftShootingBomb();
		m_pShootingBomb.Init(m_pBombItem, m_pBombItem.m_fBulletTimer, 2);
		m_pShootingBomb.SetDelegateShottingEvent(OnDelegateShotBomb);
		m_pShootingBomb.SetDelegateReloadingEvent(OnDelegateReloadBomb);

		m_iHP = m_pAirCraftTbl.m_iHP;
		m_fCurSpeed = m_pAirCraftTbl.m_fMinSpeed;
		m_fAccel = 0;
		m_fRotX = 0;
		m_fRotY = 0;
		m_iAvoidType = -1;
		m_bCollisionTerrain = false;
		m_enFlightType = enFLIGHTYEP.enFT_FREE;
	}

	/// <summary>
	/// The playing area: x from 0 to fX and z from 0 to fY, the terrain's extent.
	/// </summary>
	public void SetMapDistance(float fX, float fY)
	{
		m_fMapSizeX = fX;
		m_fMapSizeY = fY;
	}

	public void SetStartPoint(Transform pStart)
	{
		m_pObject.transform.position = pStart.position;
		m_pObject.transform.rotation = pStart.rotation;
		SetTransform(m_pObject.transform);
	}

	/// <summary>
	/// Flies one step: speed, turns or the fall, the dodge, the move along the nose, then the base
	/// update (terrain floor, bank) places the aircraft and the chase camera is given its target.
	/// </summary>
	public void UpdateChar(float fElapsedTime)
	{
		if (m_bCollisionTerrain == false)
		{
			if (m_enFlightType == enFLIGHTYEP.enFT_DEADFALL)
			{
				// The nose drops toward the 80 degree limit and the aircraft spins as it falls.
				SetTilt(fElapsedTime * 0.5f);
				m_vRotationRadian.z += fElapsedTime * 3.0f;
			}
			else
			{
				m_fCurSpeed = Mathf.Clamp(m_fCurSpeed - m_fAccel * m_pAirCraftTbl.m_fAccelSpeed * fElapsedTime, m_pAirCraftTbl.m_fMinSpeed, m_pAirCraftTbl.m_fMaxSpeed);
				SetTilt(m_fRotX);
				SetTurn(m_fRotY);
				UpdateAvoid(fElapsedTime);
			}
			// The steps are used once; the controller sends new ones every frame it is enabled.
			m_fRotX = 0;
			m_fRotY = 0;

			m_vPosition += GetForward() * m_fCurSpeed * fElapsedTime;
			base.Update();
		}

		Singleton<CInGameStageMgr>.Instance.GetMain3dCamera().SetCameraPos(GetForward(), m_pObject.transform.position);
	}

	/// <summary>
	/// Weapons, effects, and the map range check, once a frame while the mission runs.
	/// </summary>
	public override void Update()
	{
		m_pShootingBullet.Update();
		m_pShootingRocket.Update();
		m_pShootingBomb.Update();
		m_pCharEffect.Update();

		if (m_enFlightType == enFLIGHTYEP.enFT_FREE && ISOutOfRange())
		{
			Singleton<CInGameStageMgr>.Instance.SetGameOverDistanceRange();
		}
	}

	/// <summary>
	/// Outside the map's extent, or below its low or above its height limit.
	/// </summary>
	bool ISOutOfRange()
	{
		Vector3 vPos = m_pObject.transform.position;
		return vPos.x < 0 || vPos.x > m_fMapSizeX || vPos.z < 0 || vPos.z > m_fMapSizeY
			|| vPos.y < Singleton<CInGameStageMgr>.Instance.GetMapLow() || vPos.y > Singleton<CInGameStageMgr>.Instance.GetMapHeight();
	}

	/// <summary>
	/// The nose direction from the current pitch and yaw.
	/// </summary>
	Vector3 GetForward()
	{
		return Quaternion.Euler(m_vRotationRadian.x * CDefine.RadianDegree, m_vRotationRadian.y * CDefine.RadianDegree, 0) * Vector3.forward;
	}

	/// <summary>
	/// Types 0 and 1 slide left and right with a full roll; any other type climbs.
	/// </summary>
	void UpdateAvoid(float fElapsedTime)
	{
		if (m_iAvoidType == -1)
			return;

		m_fAvoidTimer += fElapsedTime;
		Vector3 vRight = Quaternion.Euler(0, m_vRotationRadian.y * CDefine.RadianDegree, 0) * Vector3.right;
		float fRoll = Mathf.Min(m_fAvoidTimer / AVOID_TIME, 1.0f) * Mathf.PI * 2.0f;
		float fStep = AVOID_DISTANCE / AVOID_TIME * fElapsedTime;

		switch (m_iAvoidType)
		{
			case 0:
				m_vPosition -= vRight * fStep;
				m_vRotationRadian.z = fRoll;
				break;
			case 1:
				m_vPosition += vRight * fStep;
				m_vRotationRadian.z = -fRoll;
				break;
			default:
				m_vPosition += Vector3.up * fStep;
				break;
		}

		if (m_fAvoidTimer >= AVOID_TIME)
		{
			m_iAvoidType = -1;
			m_vRotationRadian.z = 0;
		}
	}

	public void AllClear()
	{
		m_pShootingBullet.Stop();
		m_pShootingRocket.Stop();
		m_pShootingBomb.Stop();
		Object.Destroy(m_pObject);
		m_pObject = null;
		m_pCharEffect = null;
		m_fCurSpeed = 0;
	}

	public GameObject GetObject()
	{
		return m_pObject;
	}

	public Transform GetTransForm()
	{
		return m_pObject.transform;
	}

	public Vector3 GetPos()
	{
		return m_pObject.transform.position;
	}

	public AirCrafTbl GetAirCraftTbl()
	{
		return m_pAirCraftTbl;
	}

	public int GetBulletCartrige()
	{
		return m_pShootingBullet.GetCartrige();
	}

	public enFLIGHTYEP GetFlightType()
	{
		return m_enFlightType;
	}

	public void SetFlightType(enFLIGHTYEP enType)
	{
		m_enFlightType = enType;
	}

	/// <summary>
	/// Pitch step for the next frame, in radians before the aircraft's turning speed.
	/// </summary>
	public void SetRotX(float fRot)
	{
		m_fRotX = fRot;
	}

	/// <summary>
	/// Yaw step for the next frame; zero levels the bank.
	/// </summary>
	public void SetRotY(float fRot)
	{
		m_fRotY = fRot;
	}

	/// <summary>
	/// -2 boosts toward the maximum speed with the turbo camera, speed lines and wing trails; 2
	/// slows back to the minimum.
	/// </summary>
	public void SetAccel(float fAccel)
	{
		m_fAccel = fAccel;
		bool bBoost = m_fAccel < 0;
		if (bBoost)
		{
			Singleton<CInGameStageMgr>.Instance.GetMain3dCamera().SetCameraType(CMain3dCamera.enCameraType.enCT_TURBO);
		}
		m_pUserInterface.GetUI(enUIType.enUIIMG, (int)CInGameUserInterface.enUIImage.enIMG_SPEEDLINE).SetVisible(bBoost);
		m_pCharEffect.SetTailVisible(bBoost);
	}

	/// <summary>
	/// Holds the gun down or lets it go; a refused shot (reloading) shows nothing.
	/// </summary>
	public void SetBullet(bool bShot)
	{
		if (bShot && m_pShootingBullet.Shot())
		{
			m_pCharEffect.SetShotParticle(true);
			m_pCharEffect.SetBulletParticle(true);
		}
		else if (!bShot)
		{
			m_pShootingBullet.Stop();
			m_pCharEffect.SetShotParticle(false);
			m_pCharEffect.SetBulletParticle(false);
		}
	}

	public void SetRocket(bool bShot)
	{
		if (bShot)
			m_pShootingRocket.Shot();
		else
			m_pShootingRocket.Stop();
	}

	/// <summary>
	/// Drops one bomb; the next can follow after the bomb's reload time.
	/// </summary>
	public void ShotGODBLESS()
	{
		m_pShootingBomb.Shot();
	}

	/// <summary>
	/// One shot: a bullet from each of the aircraft's guns (its bullet dummies), the sound and the
	/// HUD's cartridge.
	/// </summary>
	void OnDelegateShotBullet()
	{
		for (int i = 0; i < m_pAirCraftTbl.m_iBulletCount; i++)
		{
			Transform pDummy = m_pObject.transform.Find(i == 0 ? m_pAirCraftTbl.m_szBulletDummyName_1 : m_pAirCraftTbl.m_szBulletDummyName_2);
			AddFireObject(pDummy.position, m_pBulletItem, enFireObjectType.enFT_BULLET);
		}
		Singleton<CSoundMgr>.Instance.PlayFX((int)enSoundFX.enSFX_GUN_01, GetPos());
		Singleton<CInGameStageMgr>.Instance.GetUserInteface().GetUIBulletAnimation().SetAnimationBullet();
	}

	/// <summary>
	/// A round of the weapon along the nose at its kind's speed (Resource/bullet_resource), flying
	/// its life time. What the round costs goes to the weapon score.
	/// </summary>
	void AddFireObject(Vector3 vStart, AirCraftItemTbl pItem, enFireObjectType enType)
	{
		BulletResourceTbl pTbl = Singleton<GlobalTableMgr>.Instance.GetBulletResourceTable().GetData((int)enType);
		Vector3 vDir = GetForward();
		Singleton<CInGameStageMgr>.Instance.GetInGameMissionInfoMgr().SetAddWeaponScore(pItem.m_iGameMoney);
		Singleton<CFireObjectMgr>.Instance.AddFireObject(vStart, vDir, vStart + vDir * pTbl.m_fSpeed * pTbl.m_fLifeTime, pTbl.m_fSpeed, pItem.m_fDmg, pItem.m_fSplashRange, enType);
	}

	/// <summary>
	/// An empty gun reloads on its own; the HUD ring spins for the reload time.
	/// </summary>
	void OnDelegateReloadBullet(bool bEnd)
	{
		if (bEnd)
			return;

		m_pCharEffect.SetShotParticle(false);
		m_pCharEffect.SetBulletParticle(false);
		Singleton<CSoundMgr>.Instance.PlayFX((int)enSoundFX.enSFX_RELOAD, GetPos());
		Singleton<CInGameStageMgr>.Instance.GetUserInteface().GetUIBulletAnimation().SetReloadCatrige(m_pBulletItem.m_fReloadTimer);
	}

	void OnDelegateShotRocket()
	{
		AddFireObject(GetPos(), m_pRocketItem, enFireObjectType.enFT_ROCKET);
		Singleton<CSoundMgr>.Instance.PlayFX((int)enSoundFX.enSFX_ROCKET, GetPos());
		((CUIText)m_pUserInterface.GetUI(enUIType.enUITEXT, (int)CInGameUserInterface.enUITextFont.enTextFont_ROCKET)).SetString(string.Empty + m_pShootingRocket.GetCartrige());
	}

	/// <summary>
	/// Rockets do not reload: when the last one is gone the button is swapped for its disabled
	/// image until SetAddRocketCatrige.
	/// </summary>
	void OnDelegateReloadRocket(bool bEnd)
	{
		if (bEnd)
			return;

		m_pUserInterface.GetUI(enUIType.enUIBTN, (int)CInGameUserInterface.enUIBUTTON.enBtn_ROCKET).SetVisible(false);
		m_pUserInterface.GetUI(enUIType.enUIIMG, (int)CInGameUserInterface.enUIImage.enIMG_ROCKET_DISABLE).SetVisible(true);
	}

	/// <summary>
	/// The bomb drops from the bomb dummy with the aircraft's speed; the chase camera and the
	/// target camera follow it and the controls are off until it is over (SetTargetBombExit).
	/// </summary>
	void OnDelegateShotBomb()
	{
		Vector3 vStart = m_pObject.transform.Find(m_pAirCraftTbl.m_szBombDummyName).position;
		Singleton<CInGameStageMgr>.Instance.GetInGameMissionInfoMgr().SetAddWeaponScore(m_pBombItem.m_iGameMoney);
		CFireObjectBase pBomb = Singleton<CFireObjectMgr>.Instance.AddFireObject(vStart, GetForward(), vStart, m_fCurSpeed, m_pBombItem.m_fDmg, m_pBombItem.m_fSplashRange, enFireObjectType.enFT_BOMB);
		Singleton<CInGameStageMgr>.Instance.GetMain3dCamera().SetTargetBomb(pBomb);
		Singleton<CInGameStageMgr>.Instance.GetRenderTargetCamera().SetTarget(pBomb);
		Singleton<CInGameStageMgr>.Instance.GetPlayerController().OnDelegateBombTime();
		((CUIText)m_pUserInterface.GetUI(enUIType.enUITEXT, (int)CInGameUserInterface.enUITextFont.enTextFont_GODBLESS)).SetString(string.Empty + m_pShootingBomb.GetCartrige());
	}

	/// <summary>
	/// After the last bomb's reload the button is swapped for its disabled image until
	/// SetAddGodBlessCatrige.
	/// </summary>
	void OnDelegateReloadBomb(bool bEnd)
	{
		if (bEnd)
			return;

		m_pUserInterface.GetUI(enUIType.enUIBTN, (int)CInGameUserInterface.enUIBUTTON.enBtn_GODBLESS).SetVisible(false);
		m_pUserInterface.GetUI(enUIType.enUIIMG, (int)CInGameUserInterface.enUIImage.enIMG_GODBLESS_DISABLE).SetVisible(true);
	}

	/// <summary>
	/// The gun's cartridge is refilled to its capacity plus iCount.
	/// </summary>
	public void SetAddBulletCatrige(int iCount)
	{
		m_pShootingBullet.SetCartrigeCount(iCount);
		Singleton<CInGameStageMgr>.Instance.GetUserInteface().GetUIBulletAnimation().ResetCatrige();
	}

	public void SetAddRocketCatrige(int iCount)
	{
		int iCur = m_pShootingRocket.GetCartrige();
		m_pShootingRocket.SetCartrigeCount(iCount);
		Singleton<CInGameStageMgr>.Instance.GetUserInteface().ResetUIAnimationRocketBtn(iCur, m_pShootingRocket.GetCartrige());
	}

	public void SetAddGodBlessCatrige(int iCount)
	{
		int iCur = m_pShootingBomb.GetCartrige();
		m_pShootingBomb.SetCartrigeCount(iCount);
		Singleton<CInGameStageMgr>.Instance.GetUserInteface().ResetUIAnimationGobtBtn(iCur, m_pShootingBomb.GetCartrige());
	}

	/// <summary>
	/// Adds HP up to the aircraft's maximum.
	/// </summary>
	public void SetHealingHP(int iHP)
	{
		m_iHP = Mathf.Min(m_iHP + iHP, m_pAirCraftTbl.m_iHP);
		UpdateHP();
	}

	/// <summary>
	/// A hit on the aircraft (an NPC round, MyCharCollison): HP drops, the camera shakes, and at zero
	/// the stage is told of the fall. Ignored once falling.
	/// </summary>
	public void SetHitDamage(int iDamage)
	{
		if (m_enFlightType != enFLIGHTYEP.enFT_FREE)
			return;

		m_iHP = Mathf.Max(m_iHP - iDamage, 0);
		UpdateHP();
		Singleton<CInGameStageMgr>.Instance.GetMain3dCamera().SetHit();

		if (m_iHP == 0)
		{
			Singleton<CInGameStageMgr>.Instance.SetGameDeadFall();
		}
	}

	/// <summary>
	/// The life gauge shows one of its 20 segments per 5% of HP, rounded up; below half the aircraft
	/// smokes, below a quarter it burns.
	/// </summary>
	void UpdateHP()
	{
		float fRate = (float)m_iHP / m_pAirCraftTbl.m_iHP;
		int iCount = Mathf.CeilToInt(fRate * 20.0f);
		for (int i = 0; i < 20; i++)
		{
			m_pUserInterface.GetUI(enUIType.enUIIMG, (int)CInGameUserInterface.enUIImage.enIMG_GAGE_BAR + i).SetVisible(i < iCount);
		}
		m_pCharEffect.SetHitSmokeParticle(fRate < 0.5f);
		m_pCharEffect.SetHitFireParticle(fRate < 0.25f);
	}

	/// <summary>
	/// 0 dodges left, 1 right, 3 (a vertical swipe, or continuing after a repair kit) up. Ignored
	/// while a dodge runs or once falling.
	/// </summary>
	public void SetAvoid(int iType)
	{
		if (m_enFlightType != enFLIGHTYEP.enFT_FREE || m_iAvoidType != -1)
			return;

		m_iAvoidType = iType;
		m_fAvoidTimer = 0;
		Singleton<CInGameStageMgr>.Instance.GetMain3dCamera().SetCameraAvoid(iType);
	}

	/// <summary>
	/// An NPC was hit: the target camera shows it.
	/// </summary>
	public void UpdateNpcGageBar(CNpcBase pNpc, float fRate)
	{
		Singleton<CInGameStageMgr>.Instance.GetRenderTargetCamera().SetTargetNPC(pNpc);
	}

	/// <summary>
	/// The cameras have left the bomb they followed: the controls, off while the bomb was watched,
	/// come back.
	/// </summary>
	public void SetTargetBombExit()
	{
		Singleton<CInGameStageMgr>.Instance.GetPlayerController().m_bControllerDisable = false;
	}

	/// <summary>
	/// Shot down: weapons stop, the aircraft burns and falls until it hits the ground.
	/// </summary>
	public void SetDeadFall()
	{
		SetBullet(false);
		SetRocket(false);
		m_iAvoidType = -1;
		m_enFlightType = enFLIGHTYEP.enFT_DEADFALL;
		m_pCharEffect.SetHitSmokeParticle(true);
		m_pCharEffect.SetHitFireParticle(true);
	}

	public void SetDeadSound()
	{
		Singleton<CSoundMgr>.Instance.PlayFX((int)enSoundFX.enSFX_EXPLOSION, GetPos());
	}

	/// <summary>
	/// The wreck has hit the ground and stays where it is.
	/// </summary>
	public void SetCollisionTerrain()
	{
		m_bCollisionTerrain = true;
		PlayFXStop();
	}

	/// <summary>
	/// The engine starts at take-off and then runs on the aircraft.
	/// </summary>
	public void SetLoadingSound()
	{
		Singleton<CSoundMgr>.Instance.PlayFX((int)enSoundFX.enSFX_ENGINE_START, GetPos());
		Singleton<CSoundMgr>.Instance.PlayFX((int)enSoundFX.enSFX_ENGINE, m_pObject);
	}

	public void PlayFXStop()
	{
		Singleton<CSoundMgr>.Instance.FXStop(m_pObject);
	}
}
