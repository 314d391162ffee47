/*
 * Drives one gravity-free enemy NPC run by a CNPCAIIntercepter. SetNpc must run first: it builds
 * the AI from the per-type table row, gives it the waypoint, applies scale, color and physics
 * values, and starts the NPC hidden. If the model has an item child, SetNpc also wraps it in an
 * inactive CStaticNpc to drop later. The AI calls OnDelegateAIPatternEvent to fire aimed bullets
 * or rockets from named dummy children, and on its dead state to darken and deactivate the model.
 * SetHitNPC and SetCollDead both start the death sequence of flags, explosion effects and sound;
 * only SetHitNPC releases the stored item.
 */
using System;
using UnityEngine;

/// <summary>
/// NPC 기본 콤보넌트
/// </summary>
class CEnemyNpc_Intercepter : CNpcBase
{
	/// <summary>
	/// The optional drop built in SetNpc from an item child; null when none exists, and cleared
	/// once handed to CNpcMgr on death.
	/// </summary>
	protected CStaticNpc m_pItemBox;
	protected CNPCAIIntercepter	m_pNpcAi;		// NPC AI

	protected float m_fRotZ;
	//-------------------------------------------------------------------------
	/// <summary>
	/// 생성자
	/// </summary>
	public CEnemyNpc_Intercepter()
	{
	}
	//-------------------------------------------------------------------------
	// 체력 구하기
	//--------------------------------------------------------------------
	public override float GetNpcHp()
	{
		// Fraction of the AI's m_iHP left, e.g. 45 of 60 gives 0.75; GetNpcHpReal below returns
		// the raw count.
		return (float)m_iNpcHP / m_pNpcAi.m_iHP;
	}
	public override int GetNpcHpReal()
	{
		return m_iNpcHP;
	}
	//-------------------------------------------------------------------------
	/// <summary>
	/// 타겟팅 활성화
	/// </summary>
	/// <param name="bActive"></param>
	public override void SetTargetActive(bool bActive)
	{
		// Ignored once the NPC is dead or dying, and forwarded to the AI only when the value
		// changes.
		if(m_bIsDead == true || m_bNpcDeadRighing == true) return;
		if(m_bTargetActive == bActive) return;

		m_bTargetActive = bActive;
		m_pNpcAi.SetTargeting(bActive);
	}
	//-------------------------------------------------------------------------
	public override void SetCollDead()
	{
		// Kills the NPC with no damage math. It repeats the death branch of SetHitNPC (message, HP
		// clamp, AI dead state, flag, effects, sound) but does not release the stored item.
		Singleton<CInGameStageMgr>.Instance.GetUserInteface().SetDestroyMsgString(this, (int)GetNpcType(), m_bNpcEventUnit, false);
		m_iNpcHP = 0;
		m_pNpcAi.SetState(enAIState.enAS_DEAD);
		m_bNpcDeadRighing = true;
		Singleton<CParticleMgr>.Instance.SetParticle((int)CParticleMgr.enTableType.enTT_AIR_EXPLOSION, new Vector3(m_pNpcObject.transform.position.x, m_pNpcObject.transform.position.y, m_pNpcObject.transform.position.z), Vector3.zero,m_iNpcIndex);
		// The fire particle is parented to the model so it follows the wreck.
		Singleton<CParticleMgr>.Instance.SetParticle((int)CParticleMgr.enTableType.enTT_AIR_FIRE, new Vector3(m_pNpcObject.transform.position.x, m_pNpcObject.transform.position.y, m_pNpcObject.transform.position.z), Vector3.zero, 0).GetTransform().parent = m_pNpcObject.transform;
		Singleton<CSoundMgr>.Instance.PlayFX((int)enSoundFX.enSFX_EXPLOSION, m_pNpcObject);
	}	
	//-------------------------------------------------------------------------
	/// <summary>
	/// 초기 세팅
	/// </summary>
	/// <param name="pObj">unity 모델 게임 오브젝트</param>
	/// <param name="enType">자신의 유형</param>
	/// <param name="iIndex">배열의 자신의 인덱스</param>
	/// <param name="vParentPos">좌표</param>
	/// <param name="vWayPoint">이동 방향</param>
	public override void SetNpc(GameObject pObj, enNpcType enType, int iGroupIndex, int iStageIndex, int iIndex, Vector3 vParentPos, Vector3 vWayPoint, int iAiIndex, bool bEvent)
	{
		m_bNpcEventUnit = bEvent;
		m_vWaypoint = vWayPoint;
		m_pNpcObject = pObj;
		// The offset is applied through the rigidbody's transform; the waypoint goes to the AI
		// after SetAI.
		m_pNpcObject.rigidbody.transform.position += vParentPos;

		// -1 means no AI entry was chosen; row 0 of this type's table is used.
		if(iAiIndex == -1) iAiIndex = 0;

		m_pNpcAi = new CNPCAIIntercepter();

		// AI 델리게이트 설정
		m_pNpcAi.SetDelegateAIPatternEvent(OnDelegateAIPatternEvent); 

		// This one AI row feeds SetAI, the model scale, the material color and m_iNpcPoint.
		AITbl pAiData = Singleton<GlobalTableMgr>.Instance.GetNpcObjAiPhyTableMgr().GetAI(enType, iAiIndex);
		

		m_pNpcAi.SetAI(pAiData, m_pNpcObject.rigidbody);
		m_pNpcAi.SetWayPoint(vWayPoint);

		m_iGroupIndex = iGroupIndex;
		m_iStageIndex = iStageIndex;
		m_enType = enType;
		m_vParentPos = vParentPos;
		// HP is read after SetAI, so it matches m_iHP once the row has been applied.
		m_iOldHP = m_pNpcAi.m_iHP;
		m_iNpcHP = m_iOldHP;
		m_iNpcIndex = iIndex;

		m_pNpcObject.GetComponent<NpcCollisonTest>().SetNpcType(this);

		BoxCollider pBox = m_pNpcObject.GetComponent<BoxCollider>();
		m_vBoundBoxCenter = pBox.center;

		m_pPhyTbl = Singleton<GlobalTableMgr>.Instance.GetNpcObjectPhysicsTable().GetData(enType);

		m_pNpcObject.rigidbody.angularDrag = m_pPhyTbl.m_fAngularDrag;
		m_pNpcObject.rigidbody.drag = m_pPhyTbl.m_fDrag;
		m_pNpcObject.rigidbody.mass = m_pPhyTbl.m_fMass;
		// Gravity stays off, so the body does not fall on its own while alive.
		m_pNpcObject.rigidbody.useGravity = false;

		// The AI row's m_fScale is applied uniformly on all three axes.
		m_pNpcObject.transform.localScale = new Vector3(pAiData.m_fScale, pAiData.m_fScale, pAiData.m_fScale);

		MeshRenderer pMeshRender = m_pNpcObject.GetComponent<MeshRenderer>();
		pMeshRender.material.color = pAiData.m_pColor;

		m_bStatic = false;
		// m_bVisible is preset to false, so SetVisible(false) returns at once; the renderer is
		// hidden and alpha zeroed directly.
		m_bVisible = false;

		SetVisible(false);
		m_pNpcObject.GetComponent<MeshRenderer>().enabled = false;
		
		m_fAlpha = 0f;
		// HPBar and LIGHT are found by path; each is null if the child is absent, and the light
		// starts switched off.
		m_pHPBar = GameObject.Find(m_pNpcObject.name + "/HPBar");
		m_pLight = GameObject.Find(m_pNpcObject.name + "/LIGHT");

		m_iNpcPoint = pAiData.m_iPoint;
		
		if(m_pLight != null) m_pLight.SetActive(false);

	    // 아이템 정보를 저장하고 있다면 생성해줌.
		// 아이템 박스 정보 체크
		if(GameObject.Find(m_pNpcObject.name + "/NPC_STATIC_ITEMBOX") != null)
		{
			// Children are checked in the order item box, money, star point, and only the first
			// one present is wrapped. Its CStaticNpc gets index -1 and AI -1 and stays inactive
			// until this NPC dies.
			GameObject pItemObject = GameObject.Find(m_pNpcObject.name + "/NPC_STATIC_ITEMBOX");	
			m_pItemBox = new CStaticNpc();
			m_pItemBox.SetNpc(pItemObject, enNpcType.enNPC_STATIC_ITEMBOX, 0, 0, -1, Vector3.zero, Vector3.zero, -1, false);
			m_pItemBox.GetObject().SetActive(false);
			
		}
		// 아이템 머니 체크
		else if(GameObject.Find(m_pNpcObject.name + "/NPC_STATIC_ITEMMONEY") != null)
            {
			GameObject pItemObject = GameObject.Find(m_pNpcObject.name + "/NPC_STATIC_ITEMMONEY");	
			m_pItemBox = new CStaticNpc();
			m_pItemBox.SetNpc(pItemObject, enNpcType.enNPC_STATIC_ITEMMONEY, 0, 0, -1, Vector3.zero, Vector3.zero, -1, false);

			m_pItemBox.GetObject().SetActive(false);
			
		}
		else if(GameObject.Find(m_pNpcObject.name + "/NPC_STATIC_ITEMSTARPOINT") != null)
		{
			GameObject pItemObject = GameObject.Find(m_pNpcObject.name + "/NPC_STATIC_ITEMSTARPOINT");	
			m_pItemBox = new CStaticNpc();
			m_pItemBox.SetNpc(pItemObject, enNpcType.enNPC_STATIC_ITEMSTARPOINT, 0, 0, -1, Vector3.zero, Vector3.zero, -1, false);
			m_pItemBox.GetObject().SetActive(false);
			
		}
	}
	//-------------------------------------------------------------------------
	/// <summary>
	/// 데미지 처리
	/// </summary>
	/// <param name="vDir">방향</param>
	/// <param name="vPos">충돌좌표</param>
	/// <param name="bBomb">폭탄류 적용</param>
	/// <param name="iHit">데미지</param>
	/// <param name="iType">타입 추후 이펙트에서 쓸것</param>
	public override void SetHitNPC(Vector3 vDir, Vector3 vPos, float fLength, bool bBomb, int iHit, int iType)
	{
		// There is no dead check here: every call subtracts damage, and the death branch runs only
		// while m_bNpcDeadRighing is false.
		m_iNpcHP -= iHit;

		// 채력바 업데이트
		if(m_iNpcHP != m_iOldHP)
		{
			// The gauge is updated before the death branch, so it gets HP as reduced by this hit,
			// before the clamp to zero.
			Singleton<CInGameStageMgr>.Instance.GetMyChar().UpdateNpcGageBar(this, (float)m_iNpcHP / m_pNpcAi.m_iHP);
			m_iOldHP = m_iNpcHP;
		}

		if(m_iNpcHP <= 0  && m_bNpcDeadRighing == false)
		{	
			Singleton<CInGameStageMgr>.Instance.GetUserInteface().SetDestroyMsgString(this, (int)GetNpcType(), m_bNpcEventUnit, false);
			m_iNpcHP = 0;
			m_pNpcAi.SetState(enAIState.enAS_DEAD);
			m_bNpcDeadRighing = true;
			Singleton<CParticleMgr>.Instance.SetParticle((int)CParticleMgr.enTableType.enTT_AIR_EXPLOSION, new Vector3(m_pNpcObject.transform.position.x, m_pNpcObject.transform.position.y, m_pNpcObject.transform.position.z), Vector3.zero,m_iNpcIndex);
			Singleton<CParticleMgr>.Instance.SetParticle((int)CParticleMgr.enTableType.enTT_AIR_FIRE, new Vector3(m_pNpcObject.transform.position.x, m_pNpcObject.transform.position.y, m_pNpcObject.transform.position.z), Vector3.zero, 0).GetTransform().parent = m_pNpcObject.transform;

			Singleton<CSoundMgr>.Instance.PlayFX((int)enSoundFX.enSFX_EXPLOSION, m_pNpcObject);

			// The item is placed at the wreck's position via CNpcMgr and activated, and the
			// reference is cleared so it is released only once.
			if(m_pItemBox != null)
			{
				Singleton<CNpcMgr>.Instance.SetAddStaticObject(m_pItemBox, new Vector3(m_pNpcObject.transform.position.x, m_pNpcObject.transform.position.y, m_pNpcObject.transform.position.z));
				m_pItemBox.GetObject().SetActive(true);
				m_pItemBox = null;
			}
		}
	}
	//-------------------------------------------------------------------------
	/// <summary>
	/// npc 업데이트
	/// </summary>
	public override void Update()
	{		
		// AI 업데이트
		if(m_bIsDead == false) m_pNpcAi.Update();
		else return;

		// 정적 오브젝트가 아니라면.... 레이다 적용을 한다. 
		base.Update();
		
		if(m_bActive == false) return;

	}
	//-------------------------------------------------------------------------
	/// <summary>
	/// AI 패턴 델리게이트
	/// </summary>
	/// <param name="iType">패턴 타입</param>
	/// <param name="iShotType">발사체 타입</param>
	/// <param name="iFlag">발사체 인덱스</param>
	public void OnDelegateAIPatternEvent(int iType, int iShotType, int iFlag)
    {
		// AI 패턴에 따른 처리
		switch((enAIState)iType)
		{
			// iShotType chooses bullet or rocket. iFlag names the muzzle child (Dummy_Shot0,
			// Dummy_Rocket1, ...) and indexes the matching shot list for damage. With no such
			// child, nothing fires.
			case enAIState.enAS_ATTACK:

				// 총알 발사
				CMyChar pChar = Singleton<CInGameStageMgr>.Instance.GetMyChar();
			
				if(iShotType == (int)enShotType.enST_SHOOT)
				{
					GameObject pShotDummy = GameObject.Find(m_pNpcObject.name + "/Dummy_Shot" + iFlag);

					if(pShotDummy != null)
					{
						Vector3 vMyCharPos = new Vector3(pChar.GetPos().x, pChar.GetPos().y, pChar.GetPos().z);
						Vector3 vShotPos = pShotDummy.transform.position;
							
						// The aim point leads the player along their forward axis by a random half
						// to full m_fCurSpeed; at speed 20 that is 10 to 20 units ahead, with the
						// direction taken from the muzzle.
						Vector3 vShotDir = vMyCharPos + pChar.GetTransForm().forward * (UnityEngine.Random.Range(CMyChar.m_fCurSpeed, CMyChar.m_fCurSpeed*2) / 2f) - vShotPos;
						// Sideways jitter along world X of at most ±0.5 (10 / 20) is added before
						// normalizing, so it bends the shot less the farther away the player is.
						vShotDir += UnityEngine.Random.Range(-10f, 10f) * Vector3.right / 20f;
						vShotDir.Normalize();
						
						vMyCharPos = new Vector3(pChar.GetPos().x, pChar.GetPos().y, pChar.GetPos().z);
						// The fire object's target point is the player position pushed along the
						// shot direction by a random m_fCurSpeed / 2 to 2 × m_fCurSpeed, e.g. 10
						// to 40 at speed 20.
						vMyCharPos += vShotDir * UnityEngine.Random.Range(CMyChar.m_fCurSpeed/2, CMyChar.m_fCurSpeed*2);
					
						Singleton<CFireObjectMgr>.Instance.AddFireObject(new Vector3(pShotDummy.transform.position.x, pShotDummy.transform.position.y, pShotDummy.transform.position.z), vShotDir, vMyCharPos, m_pNpcAi.m_fBulletSpeed, m_pNpcAi.m_ListShot[iFlag].m_fAttackDmg, 0, enFireObjectType.enFT_NPCBULLET);
						// Only bullets spawn a muzzle effect, parented to the NPC.
						Singleton<CParticleMgr>.Instance.SetParticle((int)CParticleMgr.enTableType.enTT_NPC_BULLET_EFFECT, new Vector3(pShotDummy.transform.position.x, pShotDummy.transform.position.y, pShotDummy.transform.position.z), Vector3.zero, -1).GetTransform().parent = GetObject().transform;
					}
				}
				else if(iShotType == (int)enShotType.enST_ROCKET)
				{
					// Rockets use the same aim, but damage comes from m_ListRocket and the fire
					// object type is the rocket one.
					GameObject pShotDummy = GameObject.Find(m_pNpcObject.name + "/Dummy_Rocket" + iFlag);

					if(pShotDummy != null)
					{
						Vector3 vMyCharPos = new Vector3(pChar.GetPos().x, pChar.GetPos().y, pChar.GetPos().z);
						Vector3 vShotPos = pShotDummy.transform.position;
							
						Vector3 vShotDir = vMyCharPos + pChar.GetTransForm().forward * (UnityEngine.Random.Range(CMyChar.m_fCurSpeed, CMyChar.m_fCurSpeed*2) / 2f) - vShotPos;
						vShotDir += UnityEngine.Random.Range(-10f, 10f) * Vector3.right / 20f;
						vShotDir.Normalize();
						
						vMyCharPos = new Vector3(pChar.GetPos().x, pChar.GetPos().y, pChar.GetPos().z);
						vMyCharPos += vShotDir * UnityEngine.Random.Range(CMyChar.m_fCurSpeed/2, CMyChar.m_fCurSpeed*2);

						Singleton<CFireObjectMgr>.Instance.AddFireObject(new Vector3(pShotDummy.transform.position.x, pShotDummy.transform.position.y, pShotDummy.transform.position.z), vShotDir, vMyCharPos, m_pNpcAi.m_fBulletSpeed, m_pNpcAi.m_ListRocket[iFlag].m_fAttackDmg, 0, enFireObjectType.enFT_NPCBULLET_ROCKET);
					}
				}
				break;

			case enAIState.enAS_DEAD:
				// Sets equal low r, g and b and keeps alpha; then m_bIsDead makes Update return
				// before the AI or base update, and the model is deactivated.
				Color pNpcColor = m_pNpcObject.GetComponent<MeshRenderer>().material.color;
				pNpcColor.r = 0.11764706f;
				pNpcColor.g = 0.11764706f;
				pNpcColor.b = 0.11764706f;
				m_pNpcObject.GetComponent<MeshRenderer>().material.color = pNpcColor;
				m_bIsDead = true;
				m_pNpcObject.SetActive(false);
				break;
		}
    }
}
