/*
 * Drives an airborne enemy that follows a waypoint through a CNPCAIAir and can carry one pickup
 * that drops when it is destroyed. SetNpc configures the AI, physics, scale and tint from tables,
 * turns gravity off and hides the light child. If a child named for a box, money or star-point
 * item exists, SetNpc wraps it in a hidden CStaticNpc. SetHitNPC subtracts damage and refreshes
 * the player's gauge. On the first lethal hit it plays explosion effects and sound and hands the
 * pickup to CNpcMgr. The AI reports states through OnDelegateAIPatternEvent, which fires shots or
 * rockets from numbered dummy children and, on death, deactivates the whole object.
 */
using UnityEngine;

class CEnemyNpc_AirBalloon : CNpcBase
{
    /// <summary>
    /// Pickup carried by the balloon. It is null when no item child was found or after the pickup
    /// has been dropped.
    /// </summary>
    protected CStaticNpc m_pItemBox;
    /// <summary>
    /// Created in SetNpc. Its m_iHP is the maximum used for HP ratios.
    /// </summary>
    protected CNPCAIAir m_pNpcAi;

    public CEnemyNpc_AirBalloon()
    {

    }

    public override float GetNpcHp()
    {
        // For example, 15 HP left of 60 gives 0.25.
        return (float)m_iNpcHP / m_pNpcAi.m_iHP;
    }

    public override void SetTargetActive(bool bActive)
    {
        // Same guard as the tank: dead or dying balloons ignore targeting, and unchanged values
        // are not forwarded.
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

        m_vWaypoint = vWayPoint;
        m_pNpcObject = pObj;

        // The Pos Is Not 0,0,0 So Plus
        // 위치값이 0,0,0이 아니어서 더해줌
        m_pNpcObject.rigidbody.transform.position += vParentPos;

        // -1 falls back to AI entry 0.
        if (iAiIndex == -1)
            iAiIndex = 0;
        m_pNpcAi = new CNPCAIAir();
        m_pNpcAi.SetDelegateAIPatternEvent(OnDelegateAIPatternEvent);
        // One table entry feeds the AI, the scale, the tint and the score points. The waypoint is
        // passed to the AI after SetAI has configured it.
        AITbl pAiData = Singleton<GlobalTableMgr>.Instance.GetNpcObjAiPhyTableMgr().GetAI(enType, iAiIndex);
        m_pNpcAi.SetAI(pAiData, m_pNpcObject.rigidbody);
        m_pNpcAi.SetWayPoint(vWayPoint);

        m_iGroupIndex = iGroupIndex;
        m_iStageIndex = iStageIndex;
        m_enType = enType;
        m_vParentPos = vParentPos;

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

        // With gravity off, the rigidbody is not pulled down while the balloon is alive.
        m_pNpcObject.rigidbody.useGravity = false;
        // Uniform scale and material color both come from the AI entry.
        m_pNpcObject.transform.localScale = new Vector3(pAiData.m_fScale, pAiData.m_fScale, pAiData.m_fScale);
        MeshRenderer pMeshRender = m_pNpcObject.GetComponent<MeshRenderer>();
        pMeshRender.material.color = pAiData.m_pColor;

        m_pHPBar = GameObject.Find(this.m_pNpcObject.name + "/HPBar");
        m_pLight = GameObject.Find(this.m_pNpcObject.name + "/LIGHT");
        m_iNpcPoint = pAiData.m_iPoint;
        // The LIGHT child is optional and starts switched off.
        if (m_pLight != null)
        {
            m_pLight.SetActive(false);
        }
        // Visible Off
        m_bStatic = false;
        m_bVisible = false;
        SetVisible(false);
        m_pNpcObject.GetComponent<MeshRenderer>().enabled = false;
        // Unlike the tank, alpha starts at 0 here.
        m_fAlpha = 0.0f;

        // Item children are checked in the order box, money, star point, and only the first one
        // found is used. Each wrapper gets index -1, a zero offset and AI index -1, and its object
        // stays hidden until the drop.
        if(GameObject.Find(m_pNpcObject.name + "/NPC_STATIC_ITEMBOX") != null)
        {
            GameObject pObject = GameObject.Find(m_pNpcObject.name + "/NPC_STATIC_ITEMBOX");
            m_pItemBox = new CStaticNpc();
            m_pItemBox.SetNpc(pObject, enNpcType.enNPC_STATIC_ITEMBOX, 0, 0, -1, Vector3.zero, Vector3.zero, -1, false);
            m_pItemBox.GetObject().SetActive(false);
        }
        else if(GameObject.Find(m_pNpcObject.name + "/NPC_STATIC_ITEMMONEY") != null)
        {
            GameObject pObject = GameObject.Find(m_pNpcObject.name + "/NPC_STATIC_ITEMMONEY");
            m_pItemBox = new CStaticNpc();
            m_pItemBox.SetNpc(pObject, enNpcType.enNPC_STATIC_ITEMMONEY, 0, 0, -1, Vector3.zero, Vector3.zero, -1, false);
            m_pItemBox.GetObject().SetActive(false);
        }
        else if (GameObject.Find(m_pNpcObject.name + "/NPC_STATIC_ITEMSTARPOINT") != null)
        {
            GameObject pObject = GameObject.Find(m_pNpcObject.name + "/NPC_STATIC_ITEMSTARPOINT");
            m_pItemBox = new CStaticNpc();
            m_pItemBox.SetNpc(pObject, enNpcType.enNPC_STATIC_ITEMSTARPOINT, 0, 0, -1, Vector3.zero, Vector3.zero, -1, false);
            m_pItemBox.GetObject().SetActive(false);
        }
    }

    public override void SetHitNPC(Vector3 vDir, Vector3 vPos, float fLength, bool bBomb, int iHit, int iType)
    {
        m_iNpcHP -= iHit;

        // The gauge gets current over max HP on every change, before the death check below. For
        // example, 60 left of 80 sends 0.75.
        if (m_iNpcHP != m_iOldHP)
        {
            Singleton<CInGameStageMgr>.Instance.GetMyChar().UpdateNpcGageBar(this, (float)m_iNpcHP / m_pNpcAi.m_iHP);

            m_iOldHP = m_iNpcHP;
        }

        // Runs once per balloon: m_bNpcDeadRighing keeps later lethal hits from repeating the
        // message, effects and drop.
        if (m_iNpcHP <= 0 && m_bNpcDeadRighing == false)
        {
            Singleton<CInGameStageMgr>.Instance.GetUserInteface().SetDestroyMsgString(this, (int)this.GetNpcType(), this.m_bNpcEventUnit, false);
            m_iNpcHP = 0;

            m_pNpcAi.SetState(enAIState.enAS_DEAD);
            m_bNpcDeadRighing = true;

            // The explosion is spawned at the balloon's position with a zero direction vector.
            Singleton<CParticleMgr>.Instance.SetParticle((int)CParticleMgr.enTableType.enTT_AIR_EXPLOSION, 
                    new Vector3(m_pNpcObject.transform.position.x, m_pNpcObject.transform.position.y, m_pNpcObject.transform.position.z), new Vector3(0.0f, 0.0f, 0.0f), m_iNpcIndex);
            // The fire particle is parented to the balloon's transform so that it moves with the
            // balloon.
            Singleton<CParticleMgr>.Instance.SetParticle((int)CParticleMgr.enTableType.enTT_AIR_FIRE,
            new Vector3(m_pNpcObject.transform.position.x, m_pNpcObject.transform.position.y, m_pNpcObject.transform.position.z), new Vector3(0.0f, 0.0f, 0.0f), 0).GetTransform().parent = m_pNpcObject.transform;
            Singleton<CSoundMgr>.Instance.PlayFX((int)enSoundFX.enSFX_EXPLOSION, m_pNpcObject);

            // 상자
            if (m_pItemBox != null)
            {
                // The pickup is registered with CNpcMgr at the balloon's position and shown.
                // Clearing m_pItemBox means it can be dropped only once.
                Singleton<CNpcMgr>.Instance.SetAddStaticObject(m_pItemBox, 
                    new Vector3(m_pNpcObject.transform.position.x, m_pNpcObject.transform.position.y, m_pNpcObject.transform.position.z));
                m_pItemBox.GetObject().SetActive(true);
                m_pItemBox = null;
            }
        }
    }

    // Update is called once per frame
    public override void Update()
    {
        
        // Once dead, Update returns before base.Update, so nothing else in it runs for this
        // balloon.
        if (m_bIsDead == false)
        {
            m_pNpcAi.Update();
        }
        else return;

        base.Update();

        if (m_bActive == false)
        {
            return;
        }
    }

    /// <summary>
    /// Not an override. This is the method SetNpc registers with the AI.
    /// </summary>
    public void OnDelegateAIPatternEvent(int iType, int iShotType, int iFlag)
    {
        switch ((enAIState)iType)
        {
            case enAIState.enAS_ATTACK:
                CMyChar pMyChar = Singleton<CInGameStageMgr>.Instance.GetMyChar();
                if (iShotType == (int)enShotType.enST_SHOOT)
                {
                    // The child name ends in iFlag, so iFlag 1 looks for Dummy_Shot1. If that
                    // child is missing, nothing is fired.
                    GameObject pShot = GameObject.Find(this.m_pNpcObject.name + "/Dummy_Shot" + iFlag);
                    if (pShot != null)
                    {
                        Vector3 vMyCharPos = new Vector3(pMyChar.GetPos().x, pMyChar.GetPos().y, pMyChar.GetPos().z);
                        Vector3 vShotPos = pShot.transform.position;
                        // Lead is 0.5 to 1 times current speed along the player's forward, plus up
                        // to 0.5 unit of world-X scatter. At speed 20 that is a 10 to 20 unit
                        // lead.
                        Vector3 vTgt = vMyCharPos + ((pMyChar.GetTransForm().forward * (Random.Range(CMyChar.m_fCurSpeed, CMyChar.m_fCurSpeed * 2.0f)) / 2.0f) - vShotPos);
                        vTgt += Random.Range(-10.0f, 10.0f) * Vector3.right / 20.0f;
                        vTgt.Normalize();
                        vMyCharPos = new Vector3(pMyChar.GetPos().x, pMyChar.GetPos().y, pMyChar.GetPos().z);
                        // The target point is pushed past the player along the shot direction by a
                        // random half to twice the speed, e.g. 10 to 40 units at speed 20.
                        vMyCharPos += vTgt * Random.Range(CMyChar.m_fCurSpeed / 2.0f, CMyChar.m_fCurSpeed * 2.0f);

                        // Damage comes from m_ListShot[iFlag], so iFlag must index that list as
                        // well as name the child.
                        Singleton<CFireObjectMgr>.Instance.AddFireObject(new Vector3(pShot.transform.position.x, pShot.transform.position.y, pShot.transform.position.z),
                            vTgt, vMyCharPos, m_pNpcAi.m_fBulletSpeed, m_pNpcAi.m_ListShot[iFlag].m_fAttackDmg, 0.0f, enFireObjectType.enFT_NPCBULLET);
                    
                        Singleton<CParticleMgr>.Instance.SetParticle((int)CParticleMgr.enTableType.enTT_NPC_BULLET_EFFECT,
                            new Vector3(pShot.transform.position.x, pShot.transform.position.y, pShot.transform.position.z), new Vector3(0.0f, 0.0f, 0.0f), -1);
                    }
                }
                else if (iShotType == (int)enShotType.enST_ROCKET)
                {
                    // Rockets use children named Dummy_Rocket plus iFlag, with the same lead and
                    // scatter as shots.
                    GameObject pRocket = GameObject.Find(this.m_pNpcObject.name + "/Dummy_Rocket" + iFlag);
                    if (pRocket != null)
                    {
                        Vector3 vMyCharPos = new Vector3(pMyChar.GetPos().x, pMyChar.GetPos().y, pMyChar.GetPos().z);
                        Vector3 vShotPos = pRocket.transform.position;
                        Vector3 vTgt = vMyCharPos + ((pMyChar.GetTransForm().forward * (Random.Range(CMyChar.m_fCurSpeed, CMyChar.m_fCurSpeed * 2.0f)) / 2.0f) - vShotPos);
                        vTgt += Random.Range(-10.0f, 10.0f) * Vector3.right / 20.0f;
                        vTgt.Normalize();
                        vMyCharPos = new Vector3(pMyChar.GetPos().x, pMyChar.GetPos().y, pMyChar.GetPos().z);
                        vMyCharPos += vTgt * Random.Range(CMyChar.m_fCurSpeed / 2.0f, CMyChar.m_fCurSpeed * 2.0f);

                        // Rocket damage comes from m_ListRocket[iFlag], and no muzzle particle is
                        // spawned.
                        Singleton<CFireObjectMgr>.Instance.AddFireObject(new Vector3(pRocket.transform.position.x, pRocket.transform.position.y, pRocket.transform.position.z), 
                            vTgt, vMyCharPos, m_pNpcAi.m_fBulletSpeed, m_pNpcAi.m_ListRocket[iFlag].m_fAttackDmg, 0.0f, enFireObjectType.enFT_NPCBULLET_ROCKET);
                   
                    }
                }
                break;
            case enAIState.enAS_DEAD:
                
                // Sets RGB to 30/255 and flags death so Update stops ticking. The whole object is
                // then deactivated.
                Color color = m_pNpcObject.GetComponent<MeshRenderer>().material.color;
                color.r = 30.0f / 255.0f;
                color.g = 30.0f / 255.0f;
                color.b = 30.0f / 255.0f;
                m_pNpcObject.GetComponent<MeshRenderer>().material.color = color;
                m_bIsDead = true;
                m_pNpcObject.SetActive(false);
                break;
            // Avoid has no effect here.
            case enAIState.enAS_AVOID:
                break;
        }
    }
}
