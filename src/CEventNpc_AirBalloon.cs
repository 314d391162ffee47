/*
 * Drives an event air-balloon NPC. SetNpc must run first: it builds the CNPCAIEventAirBaloon from
 * the AI table, applies physics, scale and color, hides the object, and wraps an optional
 * drop-item child. The AI reports back through OnDelegateAIPatternEvent, which fires bullets and
 * rockets from named dummy children and finishes death. SetHitNPC subtracts damage and updates the
 * HP gauge; the first time HP reaches zero it switches the AI to its dead state, spawns effects
 * and releases the item. Update ticks the AI until the dead callback sets m_bIsDead.
 */
using UnityEngine;

class CEventNpc_AirBalloon : CNpcBase
{
    protected CStaticNpc m_pItemBox;

    protected CNPCAIEventAirBaloon m_pNpcAi;

    public override float GetNpcHp()
    {
        // Current HP as a fraction of the AI's table HP, e.g. 30 left of 120 gives 0.25.
        return (float)m_iNpcHP / m_pNpcAi.m_iHP;
    }
    public override void SetTargetActive(bool bActive)
    {
        // A dead or dying balloon ignores targeting changes, so the AI cannot be pushed out of its
        // dead state.
        if ((m_bIsDead == true) || (m_bNpcDeadRighing == true))
        {
            return;
        }

        // Only real changes are forwarded, so the AI's SetTargeting transition runs once per
        // change rather than on every call.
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
        m_vWaypoint = vWayPoint;
        m_pNpcObject = pObj;
        // The scene position is offset by the parent position rather than replaced.
        m_pNpcObject.rigidbody.transform.position += vParentPos;

        // An index of -1 selects the first AI row, 0.
        if (iAiIndex == -1)
        {
            iAiIndex = 0;
        }

        m_pNpcAi = new CNPCAIEventAirBaloon();
        // The base SetAI ends with SetState(enAS_IDLE), whose start hook calls the delegate if one
        // is set, so registering first lets that event reach this object.
        m_pNpcAi.SetDelegateAIPatternEvent(OnDelegateAIPatternEvent);

        AITbl pData = Singleton<GlobalTableMgr>.Instance.GetNpcObjAiPhyTableMgr().GetAI(enType, iAiIndex);
        m_pNpcAi.SetAI(pData, m_pNpcObject.rigidbody);
        m_pNpcAi.SetWayPoint(vWayPoint);

        m_iGroupIndex = iGroupIndex;
        m_iStageIndex = iStageIndex;
        m_enType = enType;
        m_vParentPos = vParentPos;
        // Both HP counters start at the AI's table HP, so GetNpcHp starts at 1 and SetHitNPC can
        // tell when HP changes.
        m_iOldHP = m_pNpcAi.m_iHP;
        m_iNpcHP = m_iOldHP;
        m_iNpcIndex = iIndex;

        m_pNpcObject.GetComponent<NpcCollisonTest>().SetNpcType(this);
        BoxCollider pCollider = m_pNpcObject.GetComponent<BoxCollider>();
        m_vBoundBoxCenter = pCollider.center;

        //Table에서 각속도/중력 세팅
        m_pPhyTbl = Singleton<GlobalTableMgr>.Instance.GetNpcObjectPhysicsTable().GetData(enType);
        // Drag and mass come from the physics table. Gravity is off, so the balloon only moves
        // where the AI's MovePosition calls put it.
        m_pNpcObject.rigidbody.angularDrag = m_pPhyTbl.m_fAngularDrag;
        m_pNpcObject.rigidbody.drag = m_pPhyTbl.m_fDrag;
        m_pNpcObject.rigidbody.mass = m_pPhyTbl.m_fMass;
        m_pNpcObject.rigidbody.useGravity = false;

        // 사이즈 조정.
        m_pNpcObject.transform.localScale = new Vector3(pData.m_fScale, pData.m_fScale, pData.m_fScale);
        // Uniform scale and tint come from the AI row, not the physics row.
        MeshRenderer pRender = m_pNpcObject.GetComponent<MeshRenderer>();
        pRender.material.color = pData.m_pColor;

        // Both children are looked up by path under the object's name. A missing child leaves the
        // field null, which is why the light is checked before use.
        m_pHPBar = GameObject.Find(m_pNpcObject.name + "/HPBar");
        m_pLight = GameObject.Find(m_pNpcObject.name + "/LIGHT");

        m_iNpcPoint = pData.m_iPoint;

        if (m_pLight != null)
        {
            m_pLight.SetActive(false);
        }

        m_bStatic = false;

        // The balloon starts hidden, with its renderer off and alpha at zero.
        m_bVisible = false;
        SetVisible(false);
        m_pNpcObject.GetComponent<MeshRenderer>().enabled = false;

        m_fAlpha = 0.0f;

        // The three drop kinds are tried in order and only the first child found is wrapped. Its
        // CStaticNpc is deactivated until the balloon dies.
        if (GameObject.Find(m_pNpcObject.name + "/NPC_STATIC_ITEMBOX") != null)
        {
            GameObject pItemObject = GameObject.Find(m_pNpcObject.name + "/NPC_STATIC_ITEMBOX");

            m_pItemBox = new CStaticNpc();
            m_pItemBox.SetNpc(pItemObject, enNpcType.enNPC_STATIC_ITEMBOX, 0, 0, -1, Vector3.zero, Vector3.zero, -1, false);
            m_pItemBox.GetObject().SetActive(false);
        }
        else if (GameObject.Find(m_pNpcObject.name + "/NPC_STATIC_ITEMMONEY") != null)
        {
            GameObject pItemObject = GameObject.Find(m_pNpcObject.name + "/NPC_STATIC_ITEMMONEY");

            m_pItemBox = new CStaticNpc();
            m_pItemBox.SetNpc(pItemObject, enNpcType.enNPC_STATIC_ITEMMONEY, 0, 0, -1, Vector3.zero, Vector3.zero, -1, false);
            m_pItemBox.GetObject().SetActive(false);

        }
        else if (GameObject.Find(m_pNpcObject.name + "/NPC_STATIC_ITEMSTARPOINT") != null)
        {
            GameObject pItemObject = GameObject.Find(m_pNpcObject.name + "/NPC_STATIC_ITEMSTARPOINT");

            m_pItemBox = new CStaticNpc();
            m_pItemBox.SetNpc(pItemObject, enNpcType.enNPC_STATIC_ITEMSTARPOINT, 0, 0, -1, Vector3.zero, Vector3.zero, -1, false);
            m_pItemBox.GetObject().SetActive(false);

        }
    }

    public override void SetHitNPC(Vector3 vDir, Vector3 vPos, float fLength, bool bBomb, int iHit, int iType)
    {
        // Damage is subtracted without a lower bound; the death block below clamps HP to zero.
        m_iNpcHP -= iHit;
        // The gauge updates only when HP actually changed, so a hit of 0 sends nothing.
        if (m_iNpcHP != m_iOldHP)
        {
            Singleton<CInGameStageMgr>.Instance.GetMyChar().UpdateNpcGageBar(this, (float)m_iNpcHP / m_pNpcAi.m_iHP);
            m_iOldHP = m_iNpcHP;
        }

        // HP가 0이하면, Hp게이지 특이사항 추가.
        if (m_iNpcHP <= 0 && m_bNpcDeadRighing == false)
        {
            // m_bNpcDeadRighing makes this death sequence run once. Later hits can still reach the
            // gauge update above but skip this block.
            Singleton<CInGameStageMgr>.Instance.GetUserInteface().SetDestroyMsgString(this, (int)GetNpcType(), m_bNpcEventUnit, false);
            m_iNpcHP = 0;

            // 상태를 죽음으로 전이시켜준다.
            m_pNpcAi.SetState(enAIState.enAS_DEAD);
            // Setting the dying flag after SetState also blocks SetTargetActive from pushing the
            // AI out of the dead state.
            m_bNpcDeadRighing = true;

            // 파티클 나오도록.
            Singleton<CParticleMgr>.Instance.SetParticle((int)CParticleMgr.enTableType.enTT_AIR_EXPLOSION
                                                        , new Vector3(m_pNpcObject.transform.position.x, m_pNpcObject.transform.position.y, m_pNpcObject.transform.position.z)
                                                        , new Vector3(0, 0, 0)
                                                        , m_iNpcIndex);
            // The fire effect is parented to the balloon so it follows it while the dead timer
            // runs.
            Singleton<CParticleMgr>.Instance.SetParticle((int)CParticleMgr.enTableType.enTT_AIR_FIRE
                                                        , new Vector3(m_pNpcObject.transform.position.x, m_pNpcObject.transform.position.y, m_pNpcObject.transform.position.z)
                                                        , new Vector3(0, 0, 0)
                                                        , 0).GetTransform().parent = m_pNpcObject.transform;

            Singleton<CSoundMgr>.Instance.PlayFX((int)enSoundFX.enSFX_EXPLOSION, m_pNpcObject);

            // The item is handed to CNpcMgr at the balloon's current position and shown, then the
            // field is cleared so it is released only once.
            if (m_pItemBox != null)
            {
                Singleton<CNpcMgr>.Instance.SetAddStaticObject(m_pItemBox, new Vector3(m_pNpcObject.transform.position.x, m_pNpcObject.transform.position.y, m_pNpcObject.transform.position.z));
                m_pItemBox.GetObject().SetActive(true);
                m_pItemBox = null;
            }
        }
    }

    public override void Update()
    {
        // Once the dead callback has set m_bIsDead, neither the AI nor base.Update runs again.
        if (m_bIsDead == false)
        {
            m_pNpcAi.Update();
        }
        else
        {
            return;
        }

        base.Update();

        if (m_bActive == false)
        {
            return;
        }
    }

    /// <summary>
    /// Called by the AI. iType is an enAIState, iShotType selects shot or rocket, and iFlag is the
    /// weapon slot index used both for the damage list and for the dummy's name suffix.
    /// </summary>
    public void OnDelegateAIPatternEvent(int iType, int iShotType, int iFlag)
    {
        switch ((enAIState)iType)
        {
            case enAIState.enAS_ATTACK:

                CMyChar pMyChar = Singleton<CInGameStageMgr>.Instance.GetMyChar();
                if (iShotType == (int)enShotType.enST_SHOOT)
                {
                    // Slot 1 looks for a child named "Dummy_Shot1". If it is missing, that shot is
                    // skipped.
                    GameObject pShotDummy = GameObject.Find(m_pNpcObject.name + "/Dummy_Shot" + iFlag);
                    if (pShotDummy != null)
                    {
                        Vector3 vMyCharPos = new Vector3(pMyChar.GetPos().x, pMyChar.GetPos().y, pMyChar.GetPos().z);
                        Vector3 vPos = pShotDummy.transform.position;
                        // Leads the player: the aim point sits ahead along the player's forward by
                        // half a random value between speed and twice speed. With speed 20 that is
                        // 10 to 20 units. Up to 0.5 units of sideways jitter along world X is
                        // added before normalizing.
                        Vector3 vShotDir = vMyCharPos + pMyChar.GetTransForm().forward * (UnityEngine.Random.Range(CMyChar.m_fCurSpeed, CMyChar.m_fCurSpeed * 2.0f) / 2.0f) - vPos;
                        vShotDir = vShotDir + UnityEngine.Random.Range(-10.0f, 10.0f) * Vector3.right / 20.0f;
                        vShotDir.Normalize();

                        vMyCharPos = new Vector3(pMyChar.GetPos().x, pMyChar.GetPos().y, pMyChar.GetPos().z);
                        // The bullet's target point is placed along the shot direction from the
                        // player, at a random distance between half and twice the current speed.
                        vMyCharPos = vMyCharPos + vShotDir * (UnityEngine.Random.Range(CMyChar.m_fCurSpeed / 2.0f, CMyChar.m_fCurSpeed * 2.0f));
                        // Damage comes from the matching shot slot, so iFlag must index
                        // m_ListShot.
                        Singleton<CFireObjectMgr>.Instance.AddFireObject(new Vector3(pShotDummy.transform.position.x, pShotDummy.transform.position.y, pShotDummy.transform.position.z), vShotDir, vMyCharPos, m_pNpcAi.m_fBulletSpeed, m_pNpcAi.m_ListShot[iFlag].m_fAttackDmg, 0.0f, enFireObjectType.enFT_NPCBULLET);
                        Singleton<CParticleMgr>.Instance.SetParticle((int)CParticleMgr.enTableType.enTT_NPC_BULLET_EFFECT
											                    , new Vector3(pShotDummy.transform.position.x, pShotDummy.transform.position.y, pShotDummy.transform.position.z)
											                    , new Vector3(0, 0, 0), -1);
                    }
                }
                else if (iShotType == (int)enShotType.enST_ROCKET)
                {
                    // Rockets follow the same aim math with "Dummy_Rocket" dummies and rocket slot
                    // damage, but no muzzle particle.
                    GameObject pShotDummy = GameObject.Find(m_pNpcObject.name + "/Dummy_Rocket" + iFlag);
                    if (pShotDummy != null)
                    {
                        Vector3 vMyCharPos = new Vector3(pMyChar.GetPos().x, pMyChar.GetPos().y, pMyChar.GetPos().z);
                        Vector3 vPos = pShotDummy.transform.position;
                        Vector3 vShotDir = vMyCharPos + pMyChar.GetTransForm().forward * (UnityEngine.Random.Range(CMyChar.m_fCurSpeed, CMyChar.m_fCurSpeed * 2.0f) / 2.0f) - vPos;
                        vShotDir = vShotDir + UnityEngine.Random.Range(-10.0f, 10.0f) * Vector3.right / 20.0f;
                        vShotDir.Normalize();

                        vMyCharPos = new Vector3(pMyChar.GetPos().x, pMyChar.GetPos().y, pMyChar.GetPos().z);
                        vMyCharPos = vMyCharPos + vShotDir * (UnityEngine.Random.Range(CMyChar.m_fCurSpeed / 2.0f, CMyChar.m_fCurSpeed * 2.0f));
                        Singleton<CFireObjectMgr>.Instance.AddFireObject(new Vector3(pShotDummy.transform.position.x, pShotDummy.transform.position.y, pShotDummy.transform.position.z), vShotDir, vMyCharPos, m_pNpcAi.m_fBulletSpeed, m_pNpcAi.m_ListRocket[iFlag].m_fAttackDmg, 0.0f, enFireObjectType.enFT_NPCBULLET_ROCKET);
                    }
                }
                break;
            case enAIState.enAS_DEAD:
                {
                    // Darkens the balloon to a 30/255 gray and keeps its alpha, then marks it dead
                    // so Update stops and deactivates the object.
                    Color pColor = m_pNpcObject.GetComponent<MeshRenderer>().material.color;
                    pColor.r = 30f / 255f;
                    pColor.g = 30f / 255f;
                    pColor.b = 30f / 255f;
                    m_pNpcObject.GetComponent<MeshRenderer>().material.color = pColor;
                    m_bIsDead = true;
                    m_pNpcObject.SetActive(false);
                }
                break;
            case enAIState.enAS_AVOID:
                break;
        }
    }
}
