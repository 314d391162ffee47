/*
 * A collectible pickup (item box, money or star point) that CNpcMgr builds from scene objects
 * whose names contain STATIC, or adds at run time through SetAddStaticObject. SetNpc links the
 * object to its collision component, copies that component's color onto the renderer and starts it
 * hidden with 1 HP. CNpcMgr switches visibility by camera distance and calls Update every frame;
 * while idle the item bobs and turns. SetHitNPC grants the reward and starts a rise-and-spin that
 * ends after three seconds with the object deactivated and marked dead. When m_bEventActive is
 * false, SetActive, SetVisible and Update return at once.
 */
using UnityEngine;

/////////////////////////////////////////////////////////////////////////////////////////////////
// 적기 스테이지 클래스...
class CStaticNpc : CNpcBase 
{
	// ReSet
	private float 	m_fDeltaTime			= 0;		// 경과 시간..
	/// <summary>
	/// Overwritten by SetNpc from its bEvent argument; the scene loader in CNpcMgr always passes
	/// true.
	/// </summary>
	private bool  	m_bEventActive			= true;		// 이벤트 아이탬인경우..  

	// 이벤트 오피젝트 일경우 Active를 셋팅해준다.. 
	public void SetEventActiveVisible(bool bActive,Vector3 vPos)
	{
		// The flag follows bActive. The object is detached from its parent so it stays at vPos in
		// world space.
		m_bEventActive = bActive;
		GetObject().transform.parent = null ;
		GetObject().transform.position = vPos;
		// Rotation is reset so the item starts upright no matter how its former parent was turned.
		GetObject().transform.rotation = Quaternion.identity;
	}


	public override void SetActive(bool bActive)
	{
		if(m_bIsDead ||  m_bEventActive == false)
		{
			return;
		}
		// Deactivating also hides the item, but activating does not show it; showing goes through
		// SetVisible only.
		if(	bActive == false)
		{
			SetVisible(false);
		}
		m_bActive = bActive;
	}

	// 스테이지의 Visible..
	public override void SetVisible(bool bVisible)
	{
		if(m_bIsDead || m_bEventActive == false)
		{
			return;
		}
		// Skips repeated calls, so the alpha below is reset only on a real change.
		if(	m_bVisible == bVisible)
		{
			return;
		}
	
		m_bVisible = bVisible;
		// The renderer is only switched on here; hiding leaves it enabled and changes just
		// m_bVisible and m_fAlpha.
		if(m_bVisible  == true)
		{
			if(null != m_pNpcObject.GetComponent<MeshRenderer>())
			{ 
				m_pNpcObject.GetComponent<MeshRenderer>().enabled = bVisible;
			}
		}
		
		// Alpha becomes 0 when the item is shown and 255 when it is hidden.
		if(true == m_bVisible )
		{
			m_fAlpha = 0; 
		}
		else
		{
			m_fAlpha = 255; 
		}
	}	
	//
	// 스테이지 오브젝트 Set...
	public override void SetNpc(GameObject pObj,enNpcType enType,int iGroupIndex, int iStageIndex, int iIndex,Vector3 vParentPos,Vector3	vWayPoint,int iAiIndex,bool bEvent)
	{
		// 이벤트 오피젝트 반영
		m_bEventActive		= bEvent;
		// 오브젝트 셋팅...
		m_pNpcObject		= pObj;
		// 타입 셋팅...
		m_enType			= enType;
		// 인덱스 셋팅...
		m_iNpcIndex 		= iIndex;
		Color pColor;
		// Item boxes need an ItemBoxCollison component and every other type needs
		// ItemCollisonPoint; a missing one makes GetComponent return null and the call throw.
		if(enType == enNpcType.enNPC_STATIC_ITEMBOX)
		{
			m_pNpcObject.GetComponent<ItemBoxCollison>().SetNpcType(this);
			pColor = m_pNpcObject.GetComponent<ItemBoxCollison>().m_pColor;
		}
		else
		{
			m_pNpcObject.GetComponent<ItemCollisonPoint>().SetNpcType(this);
			pColor = m_pNpcObject.GetComponent<ItemCollisonPoint>().m_pColor;
		}

		// 바운드 박스가 있을 경우 센터 포인트를 셋팅해준다..
		BoxCollider pCollder = m_pNpcObject.GetComponent<BoxCollider>();
		if(null != pCollder)
		{
			// The collider center is kept only when a BoxCollider exists; otherwise
			// m_vBoundBoxCenter keeps its earlier value.
			m_vBoundBoxCenter  = pCollder.center;
		}



		// 라이트를 찾아낸다..
		m_pLight = GameObject.Find(m_pNpcObject.name+"/LIGHT");
		// 일단은 꺼준다..
		if(null != m_pLight)
		{
			m_pLight.SetActive(false);
		}


		m_iNpcHP 			= 1;
		m_iOldHP 			= 1;
		m_bVisible 			= false;
		// m_bVisible was just set to false, so this call returns at its equality check; the
		// renderer is turned off explicitly below.
		SetVisible(false);
		// 폭파 처리..
		m_bStatic			= true;
		
		// Unlike SetVisible, this line has no null check, so the object must carry a MeshRenderer.
		m_pNpcObject.GetComponent<MeshRenderer>().enabled = false;
		// material gives this renderer its own copy, so items sharing a material keep their colors.
		m_pNpcObject.GetComponent<MeshRenderer>().material.color = pColor;
		m_fAlpha = 0;
	}

	public void SetHitNPC()
	{
		// Rewards are granted once: the first hit sets m_bNpcDeadRighing, and any later hit
		// returns here.
		if(m_bNpcDeadRighing ||m_bIsDead)
			return;
		m_bNpcDeadRighing = true;
		Vector3 vMyCharPos = Singleton<CInGameStageMgr>.Instance.GetMyChar().GetObject().transform.position;

		// Two pickup particles are spawned, one at the item and one at the player's aircraft, both
		// tagged with this item's index.
		Singleton<CParticleMgr>.Instance.SetParticle((int)CParticleMgr.enTableType.enTT_NPC_ITEM_GET,new Vector3(m_pNpcObject.transform.position.x,
																	m_pNpcObject.transform.position.y,
																	m_pNpcObject.transform.position.z), new Vector3(0.0f,0.0f,0.0f),m_iNpcIndex);
		Singleton<CParticleMgr>.Instance.SetParticle((int)CParticleMgr.enTableType.enTT_NPC_ITEM_GET,new Vector3(vMyCharPos.x,
																		vMyCharPos.y,
																		vMyCharPos.z), new Vector3(0.0f,0.0f,0.0f),m_iNpcIndex);

		// Random.Range with int bounds excludes the upper bound, so the result is 0, 1 or 2 and
		// only the value 2 (one chance in three) pays the full money or star-point amount;
		// otherwise 0 is shown and added.
		int iBumbs = Random.Range(0,3);

		if(this.m_enType == enNpcType.enNPC_STATIC_ITEMBOX)
		{
			ItemBoxCollison pCollison = m_pNpcObject.GetComponent<ItemBoxCollison>();
			if(pCollison)
			{
				// 배틀포인트 일경우에 이벤트를 날려준다...
				if(pCollison.m_bBattlePoint == true)
				{
					// The score is added whether the money roll succeeds or not.
					Singleton<CInGameStageMgr>.Instance.GetInGameMissionInfoMgr().SetAddItemScore(100);

					if(iBumbs == 2)
					{
						// 배틀포인트 이펙트 보여주고...
						Singleton<CInGameStageMgr>.Instance.GetUserInteface().SetInfoString(string.Format(
							Singleton<GlobalTableMgr>.Instance.GetStringMgr().GetGameString("ITEM_MISSIONPOINT"),
							pCollison.m_iMissionMoneyCount));
							
						Singleton<CInGameStageMgr>.Instance.AddMissionMoney(pCollison.m_iMissionMoneyCount);
					}
					else
					{
						// 배틀포인트 이펙트 보여주고...
						Singleton<CInGameStageMgr>.Instance.GetUserInteface().SetInfoString(string.Format(
							Singleton<GlobalTableMgr>.Instance.GetStringMgr().GetGameString("ITEM_MISSIONPOINT"),
							0));
						
						Singleton<CInGameStageMgr>.Instance.AddMissionMoney(0);
					}
				}
				// 미션 머니인경우 머니에 점수를 더해준다...
				if(pCollison.m_bMissionMoney == true)
				{
					Singleton<CInGameStageMgr>.Instance.GetInGameMissionInfoMgr().SetAddItemScore(100);

					if(iBumbs == 2)
					{
						// 배틀포인트 이펙트 보여주고...
						Singleton<CInGameStageMgr>.Instance.GetUserInteface().SetInfoString(string.Format(
							Singleton<GlobalTableMgr>.Instance.GetStringMgr().GetGameString("ITEM_MISSIONPOINT"),
							pCollison.m_iMissionMoneyCount));
						
						Singleton<CInGameStageMgr>.Instance.AddMissionMoney(pCollison.m_iMissionMoneyCount);
					}
					else
					{
						// 배틀포인트 이펙트 보여주고...
						Singleton<CInGameStageMgr>.Instance.GetUserInteface().SetInfoString(string.Format(
							Singleton<GlobalTableMgr>.Instance.GetStringMgr().GetGameString("ITEM_MISSIONPOINT"),
							0));
						
						Singleton<CInGameStageMgr>.Instance.AddMissionMoney(0);
					}
				}

				// 연료인 경우 ..
				if(pCollison.m_bFuel == true)
				{
					Singleton<CInGameStageMgr>.Instance.GetInGameMissionInfoMgr().SetAddItemScore(10);
					Singleton<CInGameStageMgr>.Instance.GetUserInteface().SetInfoString(string.Format(
						Singleton<GlobalTableMgr>.Instance.GetStringMgr().GetGameString("ITEM_FULE"),
						pCollison.m_iFuelCount));
					Singleton<CInGameStageMgr>.Instance.SetAddMissionTime(pCollison.m_iFuelCount);
				}
				
				// 수리 키트 인경우..
				if(pCollison.m_bRepairKit == true)
				{
					Singleton<CInGameStageMgr>.Instance.GetInGameMissionInfoMgr().SetAddItemScore(20);
					// The kit count is read as thousandths of the aircraft's table HP and
					// truncated; a count of 250 on an 800 HP aircraft heals 0.25 × 800 = 200.
					int hp = (int)(((float)pCollison.m_iRepairKitCount / 1000) * Singleton<CInGameStageMgr>.Instance.GetMyChar().GetAirCraftTbl().m_iHP) ;
					Singleton<CInGameStageMgr>.Instance.GetUserInteface().SetInfoString(string.Format(
						Singleton<GlobalTableMgr>.Instance.GetStringMgr().GetGameString("ITEM_REPAIR"),
						hp));
					Singleton<CInGameStageMgr>.Instance.GetMyChar().SetHealingHP(hp);
				}

				if(pCollison.m_bRocket == true)
				{
					Singleton<CInGameStageMgr>.Instance.GetInGameMissionInfoMgr().SetAddItemScore(20);
					Singleton<CInGameStageMgr>.Instance.GetUserInteface().SetInfoString(string.Format(
						Singleton<GlobalTableMgr>.Instance.GetStringMgr().GetGameString("ITEM_ROCKET"),
						pCollison.m_iRocketCount));
					Singleton<CInGameStageMgr>.Instance.GetMyChar().SetAddRocketCatrige(pCollison.m_iRocketCount);
				}
				if(pCollison.m_bGodOnfShield == true)
				{
					Singleton<CInGameStageMgr>.Instance.GetInGameMissionInfoMgr().SetAddItemScore(20);
					Singleton<CInGameStageMgr>.Instance.GetUserInteface().SetInfoString(string.Format(
						Singleton<GlobalTableMgr>.Instance.GetStringMgr().GetGameString("ITEM_GODOFBLESS"),
						pCollison.m_iGodOnfShieldCount));
					Singleton<CInGameStageMgr>.Instance.GetMyChar().SetAddGodBlessCatrige(pCollison.m_iGodOnfShieldCount);
				}
				if(pCollison.m_bBullet == true)
				{
					Singleton<CInGameStageMgr>.Instance.GetInGameMissionInfoMgr().SetAddItemScore(50);
					Singleton<CInGameStageMgr>.Instance.GetUserInteface().SetInfoString(string.Format(
						Singleton<GlobalTableMgr>.Instance.GetStringMgr().GetGameString("ITEM_BULLET"),
						pCollison.m_bBulletCount));
					Singleton<CInGameStageMgr>.Instance.GetMyChar().SetAddBulletCatrige(pCollison.m_bBulletCount);
				}
			}
		}
		else
		{
			ItemCollisonPoint pCollison = m_pNpcObject.GetComponent<ItemCollisonPoint>();
			if(pCollison)
			{
				// Only money and star-point types reach this branch, because item boxes take the
				// branch above.
				if(m_enType == enNpcType.enNPC_STATIC_ITEMMONEY)
				{
					Singleton<CInGameStageMgr>.Instance.GetInGameMissionInfoMgr().SetAddItemScore(20);
					if(iBumbs == 2)
					{
						Singleton<CInGameStageMgr>.Instance.GetUserInteface().SetInfoString(string.Format(
							Singleton<GlobalTableMgr>.Instance.GetStringMgr().GetGameString("ITEM_MISSIONPOINT"),
							pCollison.m_iPoint));
						
						Singleton<CInGameStageMgr>.Instance.SetAddMissionMoney(pCollison.m_iPoint);
					}
					else
					{
						Singleton<CInGameStageMgr>.Instance.GetUserInteface().SetInfoString(string.Format(
							Singleton<GlobalTableMgr>.Instance.GetStringMgr().GetGameString("ITEM_MISSIONPOINT"),
							0));
						
						Singleton<CInGameStageMgr>.Instance.SetAddMissionMoney(0);
					}
				}
				if(m_enType == enNpcType.enNPC_STATIC_ITEMSTARPOINT)
				{
					Singleton<CInGameStageMgr>.Instance.GetInGameMissionInfoMgr().SetAddItemScore(1000);

					if(iBumbs == 2)
					{
						Singleton<CInGameStageMgr>.Instance.GetUserInteface().SetInfoString(string.Format(
							Singleton<GlobalTableMgr>.Instance.GetStringMgr().GetGameString("ITEM_STARPOINT"),
							pCollison.m_iPoint));
						
						Singleton<CInGameStageMgr>.Instance.SetBounusStarPoint(pCollison.m_iPoint);
					}
					else
					{
						Singleton<CInGameStageMgr>.Instance.GetUserInteface().SetInfoString(string.Format(
							Singleton<GlobalTableMgr>.Instance.GetStringMgr().GetGameString("ITEM_STARPOINT"),
							0));
						
						Singleton<CInGameStageMgr>.Instance.SetBounusStarPoint(0);
					}
				}
			}
		}
		// Resets the timer so the rise-and-spin in Update starts from zero.
		m_fDeltaTime = 0;
	}

	// 스테이지 오브젝트 업데이트...
	public override void Update()
	{	
		if(m_bIsDead ||  m_bEventActive == false)
		{
			return;
		}
		
		base.Update();

		if(true == m_bNpcDeadRighing)
		{	
			// After a pickup, m_fDeltaTime counts seconds since the hit, so the upward step grows
			// each frame and the item climbs faster and faster.
			m_fDeltaTime += Time.deltaTime;
			m_pNpcObject.transform.position = new Vector3( m_pNpcObject.transform.position.x, 
														   m_pNpcObject.transform.position.y + m_fDeltaTime * 2.0f, 
														   m_pNpcObject.transform.position.z );
			// The rotation is multiplied rather than assigned, so the spin gathers on top of
			// itself and speeds up.
			m_pNpcObject.transform.rotation *= Quaternion.Euler(new Vector3(0.0f,m_fDeltaTime*300,0.0f));
			// SetActive(false) runs before m_bIsDead is set, because SetActive returns early once
			// the item is dead.
			if(m_fDeltaTime >= 3)
			{
				// 비지블 설정을 해준다...
				SetActive(false);
				m_pNpcObject.SetActive(false);
				// 폭을 켜제 시킨다...
				m_bIsDead = true;
			}
		}
		else
		{
			// 회전과 ㅎ 더한다... 
			m_fDeltaTime += Time.deltaTime;
			// While idle, sin(t × 2) / 50 is added to the height every frame, so the item drifts
			// up and down in a slow wave instead of jumping between two fixed heights.
			m_pNpcObject.transform.position = new Vector3( m_pNpcObject.transform.position.x, 
														   m_pNpcObject.transform.position.y +  Mathf.Sin(m_fDeltaTime*2.0f)/50,
														   m_pNpcObject.transform.position.z );
			// The idle turn is assigned from the running time, giving a steady 50 degrees per
			// second about the Y axis.
			m_pNpcObject.transform.rotation = Quaternion.Euler(new Vector3(0.0f,m_fDeltaTime*50,0.0f));
		}
	}
}
