/*
 * Drives a ground enemy that owns a CNPCAIBase and reacts to the state events that AI raises.
 * SetNpc must run first: it offsets the object by its parent position, builds the AI from the
 * table entry for its type and AI index, and copies HP, points and physics values. It also locates
 * an HP bar and an effect child. SetHitNPC subtracts damage, starts the death sequence at 0 HP and
 * refreshes the player's gauge. Update ticks the AI until the NPC is flagged dead.
 * OnDelegateAIPatternEvent turns AI states into effect toggling, aimed bullets toward the player,
 * or a darkened dead look.
 */
using UnityEngine;
using Random = UnityEngine.Random;

class CEnemyNPC_TANK : CNpcBase
{
    /// <summary>
    /// Created in SetNpc. Its m_iHP is the maximum HP used for every HP ratio in this class.
    /// </summary>
    protected CNPCAIBase m_pNpcAi;         // npc Ai

	// public
	public CEnemyNPC_TANK()
	{

	}

    // 현재 덩치의 HP 비율
    public override float GetNpcHp()
    {
        // Current HP over the table maximum, e.g. 45 left of 60 gives 0.75.
        return (float)m_iNpcHP / m_pNpcAi.m_iHP;
    }

    public override void SetTargetActive(bool bActive)
    {
        // Dead or dying NPCs ignore targeting changes, and an unchanged value is never forwarded
        // to the AI.
        if (m_bIsDead == true || m_bNpcDeadRighing == true)
        {
            return;
        }
        if (m_bTargetActive == bActive)
        {
            return;
        }

        m_bTargetActive = bActive;
        m_pNpcAi.SetTargeting(bActive);
    }

	public override void SetNpc(GameObject pObj, enNpcType enType, int iGroupIndex, int iStageIndex, int iIndex, Vector3 vParentPos, Vector3 vWayPoint, int iAiIndex, bool bEvent)
	{
		m_bNpcEventUnit = bEvent;

		m_pNpcObject = pObj;

        // The Pos Is Not 0,0,0 So Plus
        // 위치값이 0,0,0이 아니어서 더해줌
        m_pNpcObject.rigidbody.transform.position += vParentPos;

		m_pNpcAi = new CNPCAIBase();
        // -1 means no AI index was given, so entry 0 of the type's AI table is used.
        if(iAiIndex == -1)
            iAiIndex = 0;
		// The bound method is virtual, so a subclass that overrides OnDelegateAIPatternEvent gets
		// its own version called by the AI.
		m_pNpcAi.SetDelegateAIPatternEvent(OnDelegateAIPatternEvent);
        m_pNpcAi.SetAI(Singleton<GlobalTableMgr>.Instance.GetNpcObjAiPhyTableMgr().GetAI(enType, iAiIndex), m_pNpcObject.rigidbody);

		m_iGroupIndex = iGroupIndex;
		m_iStageIndex = iStageIndex;
		m_enType = enType;
		m_vParentPos = vParentPos;

		// HP starts full at the AI's maximum. m_iOldHP holds the last value sent to the gauge.
		m_iOldHP = m_pNpcAi.m_iHP;
		m_iNpcHP = m_iOldHP;
		m_iNpcIndex = iIndex;

		m_pNpcObject.GetComponent<NpcCollisonTest>().SetNpcType(this);

		BoxCollider pBox = m_pNpcObject.GetComponent<BoxCollider>();
		m_vBoundBoxCenter = pBox.center;

		// Drag, angular drag and mass come from a per-type physics table rather than from the
		// object's own rigidbody settings.
		m_pPhyTbl = Singleton<GlobalTableMgr>.Instance.GetNpcObjectPhysicsTable().GetData(enType);

		m_pNpcObject.rigidbody.angularDrag = m_pPhyTbl.m_fAngularDrag;
		m_pNpcObject.rigidbody.drag = m_pPhyTbl.m_fDrag;
		m_pNpcObject.rigidbody.mass = m_pPhyTbl.m_fMass;
        // GameObject.Find with a slash path looks for a child named HPBar under an object with
        // this NPC's name.
        m_pHPBar = GameObject.Find(this.m_pNpcObject.name + "/HPBar");
        m_iNpcPoint = Singleton<GlobalTableMgr>.Instance.GetNpcObjAiPhyTableMgr().GetAI(enType, iAiIndex).m_iPoint;
        m_bStatic = false;
        m_bVisible = false;
        SetVisible(false);
        m_pNpcObject.GetComponent<MeshRenderer>().enabled = false;
        m_fAlpha = 255.0f;

        // 이펙트모드 설정
        Transform[] pTransforms = m_pNpcObject.GetComponentsInChildren<Transform>(true);
        // Inactive children are included. If several names contain Effect, the last one found is
        // kept, and it starts inactive.
        foreach (Transform trans in pTransforms)
        {
            if(trans != null && trans.gameObject != null && trans.name.Contains("Effect") == true)
            {
                m_pEffectObject = trans.gameObject;
                m_pEffectObject.SetActive(false);
            }
        }
	}

	public override void SetHitNPC(Vector3 vDir, Vector3 vPos, float fLength, bool bBomb, int iHit, int iType)
	{
        // Hits on a dead NPC change nothing.
        if (m_bIsDead == true)
        {
            return;
        }
        m_iNpcHP -= iHit;

        // The death block runs once, because m_bNpcDeadRighing blocks it on later hits. HP is
        // clamped to 0 before the gauge update below, so a 50 hit on 20 HP sends 0, not a negative
        // ratio.
        if (m_iNpcHP <= 0 && m_bNpcDeadRighing == false)
        {
            Singleton<CInGameStageMgr>.Instance.GetUserInteface().SetDestroyMsgString(this, (int)this.GetNpcType(), this.m_bNpcEventUnit, false);
            m_iNpcHP = 0;

            m_pNpcAi.SetState(enAIState.enAS_DEAD);
            m_bNpcDeadRighing = true;

            Vector3 dir = GetPos() - vPos;
            dir.Normalize();
            dir.y = 1.0f;
        }

        // Only a real change reaches the gauge. For example, a max of 100 with 70 left after a 30
        // hit sends 0.7, and a hit of 0 sends nothing.
        if (m_iNpcHP != m_iOldHP)
        {
            Singleton<CInGameStageMgr>.Instance.GetMyChar().UpdateNpcGageBar(this, (float)m_iNpcHP / m_pNpcAi.m_iHP);

            m_iOldHP = m_iNpcHP;
        }
    }

	// Update is called once per frame
	public override void Update()
	{
        // m_bIsDead is set by the enAS_DEAD event and stops the AI tick; base.Update still runs
        // afterwards.
        if (m_bIsDead == false)
        {
            m_pNpcAi.Update();
        }

        base.Update();

		if(m_bActive == false)
		{
			return;
		}
    }

    /// <summary>
    /// 베이스 클래스 Ai 원장님 스케쥴
    /// </summary>
    /// <param name="iType">Ai 상태</param>
    /// <param name="iShotType">총 기본 공격(NULL) / 탑재 된 총 공격이면 0<0 , 1부터 )</param>
    /// <param name="iFlag">iShotType 이 탑재 된총이면 어느 총일때 인지</param>
    public virtual void OnDelegateAIPatternEvent(int iType, int iShotType, int iFlag)
    {
        switch((enAIState)iType)
        {
            case enAIState.enAS_IDLE:
                m_bParticleEffect = false;
                // Idle, wait, none and dead all hide the effect. Move and avoid show it only while
                // the NPC is visible.
                if(m_pEffectObject != null)
                {
                    m_pEffectObject.SetActive(false);
                }
                break;
            case enAIState.enAS_WAIT:
                m_bParticleEffect = false;
                if (m_pEffectObject != null)
                {
                    m_pEffectObject.SetActive(false);
                }
                break;
            case enAIState.enAS_ATTACK:
                m_bParticleEffect = false;
                if (m_pEffectObject != null)
                {
                    m_pEffectObject.SetActive(false);
                }
                CMyChar pMyChar = Singleton<CInGameStageMgr>.Instance.GetMyChar();
                Vector3 vPos = new Vector3(pMyChar.GetPos().x, pMyChar.GetPos().y, pMyChar.GetPos().z);
                Vector3 vNpcPos = m_pNpcObject.rigidbody.transform.position;
                // Aims ahead of the player: player position plus forward times a random 0.5 to 2
                // times current speed, minus the NPC position. At speed 20 the lead is 10 to 40
                // units.
                Vector3 vTgt = vPos + ((pMyChar.GetTransForm().forward * (Random.Range(CMyChar.m_fCurSpeed, CMyChar.m_fCurSpeed * 4.0f)) / 2.0f) - vNpcPos);
                // Adds up to 1 unit of sideways scatter along world X before the vector is
                // normalized into a direction.
                vTgt += Random.Range(-10.0f, 10.0f) * Vector3.right / 10.0f;
                vTgt.Normalize();
                vPos = new Vector3(pMyChar.GetPos().x, pMyChar.GetPos().y, pMyChar.GetPos().z);
                // Fires from the NPC's position toward vTgt. Speed comes from the AI and damage
                // from shot entry iFlag, which must be a valid index of m_ListShot.
                Singleton<CFireObjectMgr>.Instance.AddFireObject(
                    new Vector3(m_pNpcObject.rigidbody.transform.position.x, m_pNpcObject.rigidbody.transform.position.y, m_pNpcObject.rigidbody.transform.position.z),
                    vTgt, vPos, m_pNpcAi.m_fBulletSpeed, m_pNpcAi.m_ListShot[iFlag].m_fAttackDmg, 0.0f, enFireObjectType.enFT_NPCBULLET);
                break;
            case enAIState.enAS_MOVE:
                // m_bParticleEffect records that the movement effect is wanted even while hidden,
                // but the effect object is only activated when visible.
                m_bParticleEffect = true;
                if (m_pEffectObject != null && m_bVisible == true)
                {
                    m_pEffectObject.SetActive(true);
                }
                break;
            case enAIState.enAS_NONE:
                m_bParticleEffect = false;
                if (m_pEffectObject != null)
                {
                    m_pEffectObject.SetActive(false);
                }
                break;
            case enAIState.enAS_AVOID:
                m_bParticleEffect = true;
                if (m_pEffectObject != null && m_bVisible == true)
                {
                    m_pEffectObject.SetActive(true);
                }
                break;
            case enAIState.enAS_DEAD:
                m_bParticleEffect = false;
                if (m_pEffectObject != null)
                {
                    m_pEffectObject.SetActive(false);
                }
                // m_bIsDead stops Update from ticking the AI and makes SetHitNPC ignore hits. RGB
                // is set to 30/255, about 0.12, and alpha is kept.
                m_bIsDead = true;
                Color color = m_pNpcObject.GetComponent<MeshRenderer>().material.color;
                color.r = 30.0f / 255.0f;
                color.g = 30.0f / 255.0f;
                color.b = 30.0f / 255.0f;
                m_pNpcObject.GetComponent<MeshRenderer>().material.color = color;
                break;
        }
    }
}
