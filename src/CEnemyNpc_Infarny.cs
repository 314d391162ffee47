/*
 * Drives one ground enemy NPC. SetNpc must run first: it wires the GameObject, the physics values
 * from the per-type table, a terrain-snapped position, four animation clips and a CNPCAIBase whose
 * pattern callback picks the animations. Each frame, Update ticks the AI, reports the NPC to the
 * radar while it is alive and in range, and moves the mesh alpha toward visible or hidden.
 * SetHitNPC subtracts damage, and on the killing hit it flags the NPC as dying, puts the AI in its
 * dead state and throws the rigidbody with a bullet or bomb impulse. m_bIsDead is set only when
 * the AI reports enAS_DEAD back through OnDelegateAIPatternEvent, and once the fade-out after
 * death finishes, Update does nothing more.
 */
using System;
using UnityEngine;

/// <summary>
/// NPC 기본 콤보넌트
/// </summary>
class CEnemyNpc_Infarny : CNpcBase
{
	protected CNPCAIBase	m_pNpcAi;		// NPC AI

	/// <summary>
	/// Holds the four clips keyed by enAnimation, each on this NPC's own layer.
	/// </summary>
	protected CAnimationCtrl m_pAni;

	/// <summary>
	/// The renderer whose material alpha Update fades and which is turned off when a fade-out
	/// reaches zero.
	/// </summary>
	private SkinnedMeshRenderer m_pMeshRender;
	/// <summary>
	/// The values are the keys passed to AddAni and SetAnimation.
	/// </summary>
	private enum enAnimation
	{
		enNpcAni_IDLE = 0,		// IDLE
		enNpcAni_DEAD = 1,		// DEAD
		enNpcAni_ATT = 2,		// ATT
		enNpcAni_MOVE = 3,		// MOVE
	}

	//-------------------------------------------------------------------------
	/// <summary>
	/// 생성자
	/// </summary>
	public CEnemyNpc_Infarny()
	{
	}
	//-------------------------------------------------------------------------
	/// <summary>
	/// 체력 구하기
	/// </summary>
	/// <returns>-1 ~ 1</returns>
	public override float GetNpcHp()
	{
		// Ratio of current HP to the AI's m_iHP, e.g. 30 left of 120 gives 0.25; the killing hit
		// clamps HP to 0, so a dying NPC reads 0.
		return (float)m_iNpcHP / m_pNpcAi.m_iHP;
	}
	//-------------------------------------------------------------------------
	/// <summary>
	/// 타겟팅 활성화
	/// </summary>
	/// <param name="bActive"></param>
	public override void SetTargetActive(bool bActive)
	{
		// Once the killing hit has landed, the NPC keeps whatever targeting state it had.
		if(m_bIsDead == true || m_bNpcDeadRighing == true) return;
		// Only real changes reach the AI, so SetTargeting is not called again with the same value.
		if(m_bTargetActive == bActive) return;

		m_bTargetActive = bActive;
		m_pNpcAi.SetTargeting(bActive);
	}
	//-------------------------------------------------------------------------
	/// <summary>
	/// npc의 시각화 및 상태 변환
	/// </summary>
	/// <param name="bVisible">시각화 여부</param>
	public override void SetVisible(bool bVisible)
	{
		// Repeating the current state is ignored, so a fade already heading that way is not
		// restarted.
		if(m_bVisible == bVisible) return;

		m_bVisible = bVisible;

		// Turning visible re-enables the renderer unless m_bMustNotVisible, which Update sets
		// after the post-death fade ends, keeps it hidden for good.
		if(m_bVisible == true && m_bMustNotVisible == false)
		{
			m_pMeshRender.enabled = true;
		}
		
		// Alpha starts at the opposite end of the fade. Update then moves it toward 255 (visible)
		// or 0 (hidden) at 512 per second, so a full fade takes about half a second (255 / 512).
		if(m_bVisible == true)
		{
			m_fAlpha = 0f;
		}
		else
		{
			m_fAlpha = 255f;
		}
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
		m_pNpcObject = pObj;
		m_pNpcObject.transform.position += vParentPos;

		m_pNpcAi = new CNPCAIBase();

		// -1 means no AI entry was chosen; row 0 of this type's AI table is used.
		if(iAiIndex == -1) iAiIndex = 0;

		m_iGroupIndex = iGroupIndex;
		m_iStageIndex = iStageIndex;
		m_enType = enType;
		m_vParentPos = vParentPos;
		// These HP values are read again after SetAI below, so the stored HP matches m_iHP once
		// the AI table row has been applied.
		m_iOldHP = m_pNpcAi.m_iHP;
		m_iNpcHP = m_iOldHP;
		m_iNpcIndex = iIndex;

		m_pNpcObject.GetComponent<NpcCollisonTest>().SetNpcType(this);

		BoxCollider pBox = m_pNpcObject.GetComponent<BoxCollider>();
		// The model must carry a BoxCollider; its local center is kept in m_vBoundBoxCenter.
		m_vBoundBoxCenter = pBox.center;

		// Drag, mass and the death-impulse values used in SetHitNPC all come from this per-type
		// row.
		m_pPhyTbl = Singleton<GlobalTableMgr>.Instance.GetNpcObjectPhysicsTable().GetData(enType);

		m_pNpcObject.rigidbody.angularDrag = m_pPhyTbl.m_fAngularDrag;
		m_pNpcObject.rigidbody.drag = m_pPhyTbl.m_fDrag;
		m_pNpcObject.rigidbody.mass = m_pPhyTbl.m_fMass;
		m_pNpcObject.rigidbody.useGravity = true;

		// Snaps the model onto the active Terrain: the height is sampled at its current x/z, plus
		// 0.1 so it rests just above the surface.
		float fHeight = Terrain.activeTerrain.SampleHeight(new Vector3(GetPos().x, GetPos().y, GetPos().z));
		SetPos(new Vector3(GetPos().x, fHeight+0.1f, GetPos().z));

		// The mesh child is found by hierarchy path under the model's root name.
		GameObject pMeshObj = GameObject.Find(m_pNpcObject.name + "/cpnpc_stable_infarny");
		m_pMeshRender = pMeshObj.GetComponent<SkinnedMeshRenderer>();
		m_pAni = new CAnimationCtrl();
		m_pAni.SetObjetc(m_pNpcObject);
		m_pAni.AddAni((int)enAnimation.enNpcAni_IDLE, "npc_infarny_idle");
		m_pAni.AddAni((int)enAnimation.enNpcAni_DEAD, "npc_infarny_dead");
		m_pAni.AddAni((int)enAnimation.enNpcAni_ATT,  "npc_infarny_att");
		m_pAni.AddAni((int)enAnimation.enNpcAni_MOVE, "npc_infarny_walk");
		// Every clip goes on layer m_iNpcIndex + 1, so NPC 0 uses layer 1 and NPC 3 uses layer 4.
		m_pAni.SetAnimationLayer((int)enAnimation.enNpcAni_IDLE, m_iNpcIndex + 1);
		m_pAni.SetAnimationLayer((int)enAnimation.enNpcAni_DEAD, m_iNpcIndex + 1);
		m_pAni.SetAnimationLayer((int)enAnimation.enNpcAni_ATT, m_iNpcIndex + 1);
		m_pAni.SetAnimationLayer((int)enAnimation.enNpcAni_MOVE, m_iNpcIndex + 1);
		

		// AI 델리게이트 설정
		m_pNpcAi.SetDelegateAIPatternEvent(OnDelegateAIPatternEvent); 

		// AI 설정
		m_pNpcAi.SetAI(Singleton<GlobalTableMgr>.Instance.GetNpcObjAiPhyTableMgr().GetAI(enType, iAiIndex), m_pNpcObject.rigidbody);
		
		m_iOldHP = m_pNpcAi.m_iHP;
		m_iNpcHP = m_iOldHP;

		// m_bVisible is preset to false, so SetVisible(false) returns at its first check. The
		// renderer is then hidden and alpha zeroed directly, so the NPC starts invisible with no
		// fade pending.
		m_bVisible = false;
		SetVisible(false);
		m_pMeshRender.enabled = false;		
		m_fAlpha = 0f;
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
		// After the AI confirms death, hits are ignored. While only dying, damage is still
		// subtracted, but m_bNpcDeadRighing skips the death branch.
		if(m_bIsDead == true) return;

		m_iNpcHP -= iHit;

		// Runs once per life: the first hit that takes HP to 0 or below shows the destroy message,
		// clamps HP to 0 and puts the AI in its dead state.
		if(m_iNpcHP <= 0 && m_bNpcDeadRighing == false)
		{	
			Singleton<CInGameStageMgr>.Instance.GetUserInteface().SetDestroyMsgString(this, (int)GetNpcType(), m_bNpcEventUnit, false);
			m_iNpcHP = 0;
			m_pNpcAi.SetState(enAIState.enAS_DEAD);

			// Makes the next finished fade-out set m_bMustNotVisible, which stops Update for this
			// NPC.
			m_bMustNotVisibleReady = true;
			m_bNpcDeadRighing = true;

			// Knock-back runs from the hit point to the NPC. y is forced to 1 after normalizing so
			// the body is always thrown upward too, e.g. (0, 0, 1) becomes (0, 1, 1).
			Vector3 vDeadLength = GetPos() - vPos;
			vDeadLength.Normalize();
			vDeadLength.y = 1f;
			
			if(bBomb == true)
			{
				// Type-2 bomb hits use half the base and fLength / 4 instead of fLength / 2. With
				// base 1000, a random roll of 10 and fLength 8, that gives 500 + 20 = 520 against
				// 1000 + 40 = 1040; spin follows the same shape.
				if(iType == 2)
				{
					m_pNpcObject.rigidbody.AddForce(vDeadLength * (m_pPhyTbl.m_fBombForce/2f + UnityEngine.Random.Range(m_pPhyTbl.m_iBombForceRandomMin, m_pPhyTbl.m_iBombForceRandomMax) * fLength/4f));
					m_pNpcObject.rigidbody.angularVelocity = vDeadLength * (m_pPhyTbl.m_fBombangularVelocity/2f +  UnityEngine.Random.Range(m_pPhyTbl.m_iBombForceRandomMin, m_pPhyTbl.m_iBombForceRandomMax) * fLength/4f);
				}
				else
				{
					m_pNpcObject.rigidbody.AddForce(vDeadLength * (m_pPhyTbl.m_fBombForce + UnityEngine.Random.Range(m_pPhyTbl.m_iBombForceRandomMin, m_pPhyTbl.m_iBombForceRandomMax) * fLength/2f));
					m_pNpcObject.rigidbody.angularVelocity = vDeadLength * (m_pPhyTbl.m_fBombangularVelocity + UnityEngine.Random.Range(m_pPhyTbl.m_iBombForceRandomMin, m_pPhyTbl.m_iBombForceRandomMax) * fLength/2f);
				}
			}
			else
			{
				// Bullet kills push with the fixed table force; only the spin gets a random part,
				// doubled.
				m_pNpcObject.rigidbody.AddForce(vDeadLength * m_pPhyTbl.m_fBulletForce);
				m_pNpcObject.rigidbody.angularVelocity = vDeadLength * (m_pPhyTbl.m_fBulletangularVelocity + UnityEngine.Random.Range(m_pPhyTbl.m_iBulletForceRandomMin, m_pPhyTbl.m_iBulletForceRandomMax) * 2f);
			}

			m_pAni.SetAnimation((int)enAnimation.enNpcAni_DEAD, WrapMode.Once);
		}
		
		// 채력바 업데이트
		if(m_iNpcHP != m_iOldHP)
		{
			// The gauge is sent only when HP changed since the last report; m_iOldHP holds the
			// value last sent, so a zero-damage hit sends nothing.
			Singleton<CInGameStageMgr>.Instance.GetMyChar().UpdateNpcGageBar(this, (float)m_iNpcHP / m_pNpcAi.m_iHP);
			m_iOldHP = m_iNpcHP;
		}
	}
	//-------------------------------------------------------------------------
	/// <summary>
	/// npc 업데이트
	/// </summary>
	public override void Update()
	{
		// After the post-death fade has finished, no AI, radar or fade work runs.
		if(m_bMustNotVisible == true) return;

		// AI 업데이트
		if(m_bIsDead == false) m_pNpcAi.Update();

		// 정적 오브젝트가 아니라면.... 레이다 적용을 한다. 
		if(m_bStatic == false && m_bIsDead == false && m_bNpcDeadRighing == false)
		{
			// Radar entries are added only for living, non-static NPCs closer to the player than
			// GlobalData.g_fRadarNpcDIstance, and the distance is passed along.
			float fDistance = Vector3.Distance(GetObject().transform.position, Singleton<CInGameStageMgr>.Instance.GetMyChar().GetTransForm().position);

			if(fDistance < GlobalData.g_fRadarNpcDIstance)
			{
				Singleton<CInGameStageMgr>.Instance.GetUserInteface().GetInGameRadarDot().AddNpcPosition(this, fDistance);
			}
		}	

		// Fade-in: alpha is clamped at 255, which makes the (int) check false and ends the fade.
		if(m_bVisible == true && (int)m_fAlpha != 255)
		{
			m_fAlpha += Time.deltaTime * 512f;
			if(m_fAlpha >= 255)
			{
				m_fAlpha = 255f;
			}
			m_pMeshRender.material.color = CMath.GetColor((int)m_fAlpha, 255, 255, 255);
		}

		// Fade-out: at 0 the renderer is disabled, and if a death is pending, m_bMustNotVisible
		// freezes the NPC from then on.
		if(m_bVisible == false && m_fAlpha != 0)
		{
			m_fAlpha -= Time.deltaTime * 512f;
			if(m_fAlpha <= 0)
			{
				m_pMeshRender.enabled = false;
				if(m_bMustNotVisibleReady == true) m_bMustNotVisible = true;
				m_fAlpha = 0f;
			}
			m_pMeshRender.material.color = CMath.GetColor((int)m_fAlpha, 255, 255, 255);
		}

		if(m_bActive == false) return;
	}
	//-------------------------------------------------------------------------
	/// <summary>
	/// 애니메이션 이벤트
	/// </summary>
	public void OnDelegateUIAnimateEventInfarnyShot(CUIBase p, int iIndex)
	{
	}
	//-------------------------------------------------------------------------
	/// <summary>
	/// AI 패턴 델리게이트
	/// </summary>
	/// <param name="iType">패턴 타입</param>
	/// <param name="iShotType">발사체 타입</param>
	/// <param name="iFlag">발사체 인덱스</param>
	public virtual void OnDelegateAIPatternEvent(int iType, int iShotType, int iFlag)
    {
		// AI 패턴에 따른 처리
		switch((enAIState)iType)
		{
			// Idle and wait share the looping idle clip; move and avoid share the walk clip.
			case enAIState.enAS_IDLE:
				m_pAni.SetAnimation((int)enAnimation.enNpcAni_IDLE, WrapMode.Loop);
				break;
			
			case enAIState.enAS_MOVE:
				m_pAni.SetAnimation((int)enAnimation.enNpcAni_MOVE, WrapMode.Loop);
				break;
			
			case enAIState.enAS_AVOID:
				m_pAni.SetAnimation((int)enAnimation.enNpcAni_MOVE, WrapMode.Loop);
				break;
			
			case enAIState.enAS_WAIT:
				m_pAni.SetAnimation((int)enAnimation.enNpcAni_IDLE, WrapMode.Loop);
				break;
			
			// Attack leaves the current clip playing and queues an event in CUIAnimationEventMgr
			// whose done callback is OnDelegateUIAnimateEventInfarnyShot.
			case enAIState.enAS_ATTACK:
				CAnimationEventBase pShotEvent = new CAnimationEventBase();
				pShotEvent.AddEvent(new Vector2(1f, 0f), new Vector2(1f, 0f), CAnimationEventBase.enAnimationType.enANITYPE_SIN, null, 1f, 5f, 0.9f);
				pShotEvent.SetAnimateDoneDelegate(OnDelegateUIAnimateEventInfarnyShot);
				Singleton<CUIAnimationEventMgr>.Instance.AddEvent(pShotEvent);
				break;

			// m_bIsDead is set only here, so Update keeps ticking the AI until the AI reports this
			// state.
			case enAIState.enAS_DEAD:
				m_bIsDead = true;
				break;

		}
    }
}
