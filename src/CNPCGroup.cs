/*
 * Manages one group of NPCs inside a stage. AddNpc looks up the NPC type by name, builds the
 * matching CNpcBase subclass, configures it with the group's position and waypoint, and registers
 * it with the mission info manager. Update runs the visibility check every 0.1 s, then, only while
 * the group is active, updates each NPC and reports to CNpcMgr when every NPC is dead. The
 * targeting methods (GetMinDistanceNpc, FIndNextNpc) and the bomb methods scan m_ListNpc, whose
 * positions are the indices that GetNpc and NPCActive use.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

//인게임 NPC 그룹
class CNPCGroup
{

    /// <summary>
    /// Written by SetActive; while false, Update still runs visibility checks but skips NPC updates
    /// and the all-dead report.
    /// </summary>
    protected bool m_bActive;

    /// <summary>
    /// Changed only through SetTargetActive, and SetActive(false) clears it.
    /// </summary>
    protected bool m_bTargetGroup;

    /// <summary>
    /// Accumulates frame time so NpcVisibleSentence runs about ten times a second instead of every
    /// frame.
    /// </summary>
    protected float m_fVisibleTimer;

    public int m_iStageIndex { get; set; }

    public int m_iGroupIndex { get; set; }

    public string m_szGroupName { get; set; }

    public GameObject m_pWayPoint { get; set; }

    public Vector3 m_vPos { get; set; }


    /// <summary>
    /// m_bActive is left false, so a new group only runs visibility checks until SetActive(true) is
    /// called.
    /// </summary>
    public CNPCGroup()
    {

        m_bTargetGroup = false;
        m_bGroupEnd = false;

    }

    public bool m_bGroupEnd { get; set; }

    //NPC 제거
    public void Clear()
    {
        // Callers that kept NPC indices into this group must not use them after the list is
        // emptied.
        foreach (CNpcBase pBase in m_ListNpc)
        {
            pBase.Clear();
        }

        m_ListNpc.Clear();
    }


    //NPC 활성화
    public void NPCActive(int iIndex, bool bActive)
    {
        // An out-of-range index only logs an error; no NPC is touched.
        if (iIndex < 0 || iIndex >= m_ListNpc.Count)
        {
            GlobalData.Error("NPC Index Not Find:" + iIndex.ToString());
            return;
        }

        m_ListNpc[iIndex].SetActive(bActive);
    }

    //NPC 포인트 가져오기
    public CNpcBase GetNpcObject(enNpcType enNpc)
    {
        // Returns a new, unconfigured instance that AddNpc finishes with SetNpc. Several types
        // share a class, for example the DRACHEN types get CEnemyNpc_AirBalloon like AIRBALOON_1
        // and 2, while AIRBALOON_3 gets the event variant. Any unlisted type returns null.
        switch (enNpc)
        {
            case enNpcType.enCP_INFARNY:
                return new CEnemyNpc_Infarny();
            case enNpcType.enCP_AAGUN_H:
            case enNpcType.enCP_AAA_H:
            case enNpcType.enCP_AAA:
                return new CEnemyNpc_AAAGun();
           
            case enNpcType.enCP_AVEHICLE_1:
            case enNpcType.enCP_AVEHICLE_2:
            case enNpcType.enCP_LIGHT_TANK:
            case enNpcType.enCP_MID_TANK_1:
            case enNpcType.enCP_MID_TANK_2:
            case enNpcType.enCP_CARRY_VEHICLE_1:
            case enNpcType.enCP_CARRY_VEHICLE_2:
            case enNpcType.enCP_CARRY_VEHICLE_3:
            case enNpcType.enCP_HIGHANGL_GUN:
                return new CEnemyNPC_TANK();
            case enNpcType.enCP_AIRBALOON_1:
            case enNpcType.enCP_AIRBALOON_2:
                return new CEnemyNpc_AirBalloon();
           
            case enNpcType.enCP_AIRBALOON_3:
                return new CEventNpc_AirBalloon();
            case enNpcType.enCP_AIRCRAFT:
            case enNpcType.enCP_INTERCEPTER_1:
            case enNpcType.enCP_INTERCEPTER_2:
            case enNpcType.enCP_INTERCEPTER_3:
                return new CEnemyNpc_Intercepter();
            case enNpcType.enCP_DRACHEN1:
            case enNpcType.enCP_DRACHEN2:
            case enNpcType.enCP_DRACHEN3 :
                return new CEnemyNpc_AirBalloon();
            case enNpcType.enCP_ZEPPELIN1:
            case enNpcType.enCP_ZEPPELIN2:
            case enNpcType.enCP_ZEPPELIN3:
            case enNpcType.enCP_SUPERZEPPELIN:
                return new CEnemyNpc_SuperZepplein();

            case enNpcType.enNPC_STATIC_ITEMBOX:
            case enNpcType.enNPC_STATIC_ITEMMONEY:
            case enNpcType.enNPC_STATIC_ITEMSTARPOINT:
                return new CStaticNpc();
            default:
                return null;
        }

    }
    //NPC 추가
    public void AddNpc(GameObject pObj, string szName, int iIndex, CNPCGroup pGroup, CNPCStage pStage, string szNpcName, int iAiType, bool bEvent)
    {
        CNpcBase pNpcBase;
        // The NPC's type comes from the keyword table entry for szNpcName.
        enNpcType enNpc = Singleton<GlobalTableMgr>.Instance.GetNpcMapKeywordNameTable().GetData(szNpcName).m_enNpcType;

        pNpcBase = GetNpcObject(enNpc);

        if (pNpcBase != null)
        {
            // m_pWayPoint must be set before AddNpc, and the group position is passed as a new
            // copy. The NPC's list position is the order of successful AddNpc calls, which is the
            // index GetNpc and NPCActive expect.
            pNpcBase.SetNpc(pObj, enNpc, m_iGroupIndex, m_iStageIndex, iIndex, new Vector3(m_vPos.x, m_vPos.y, m_vPos.z), m_pWayPoint.transform.position, iAiType, bEvent);
            Singleton<CInGameStageMgr>.Instance.GetInGameMissionInfoMgr().SetNpcObject(pNpcBase, enNpc, bEvent);
            m_ListNpc.Add(pNpcBase);
        }
        else
        {
            // A type with no class is logged and not added, so later NPCs shift down one list
            // position.
            GlobalData.Error("NpcLoad Err:" + szNpcName);
        }

    }

    //NPC 선택
    public void SetTargetActive(bool bActive)
    {
        // Each NPC is told through SelectionGroup, which is empty in CNpcBase and left to
        // subclasses.
        m_bTargetGroup = bActive;
        foreach (CNpcBase pNpcBase in m_ListNpc)
        {
            pNpcBase.SelectionGroup(bActive);
        }
    }

    //NPC 그룹이 선택이 되있냐?
    public bool GetTargetGroup()
    {
        return m_bTargetGroup;
    }

    //NPC 그룹 활성화
    public void SetActive(bool bActive)
    {
        // Deactivating clears the group selection before the NPCs are turned off. In CNpcBase,
        // SetActive(false) also stops AI and hides the NPC.
        m_bActive = bActive;

        if (!bActive)
        {
            SetTargetActive(false);
        }

        foreach (CNpcBase pNpcBase in m_ListNpc)
        {
            pNpcBase.SetActive(bActive);
        }
    }

    public bool GetActive()
    {
        return m_bActive;
    }

    //내 몬스터의 다음 타켓 설정
    public CNpcBase FIndNextNpc(CNpcBase pCurTargetNpc, int iType)
    {

        // Returns the first candidate in list order on the requested side, not the nearest.
        // Candidates skip the current target and any NPC that is dead, dying or static.
        // pCurTargetNpc must not be null because its position is read.
        foreach (CNpcBase pNpcBase in m_ListNpc)
        {
            if (pNpcBase == pCurTargetNpc)
                continue;

            if (pNpcBase.ISDead())
                continue;

            if (pNpcBase.GetDesdRiging())
                continue;

            if (pNpcBase.m_bStatic)
                continue;




            GameObject pObj = pNpcBase.GetObject();

            Vector3 vMyCharPos = Singleton<CInGameStageMgr>.Instance.GetMyChar().GetTransForm().position;
            // Both directions start at the player, so the angle compares where the current target
            // and the candidate lie as seen from the player.
            Vector3 vCur = pCurTargetNpc.GetObject().transform.position - vMyCharPos;
            Vector3 vMap = pObj.transform.position - vMyCharPos;

            vCur.Normalize();
            vMap.Normalize();

            float fAngle = CMath.ContAngle(vCur, vMap);

            // iType 1 accepts angles of 180 or more and iType 0 accepts angles under 180. Any
            // other iType never matches, so the method returns null.
            if ((iType == 1) && (fAngle >= 180))
            {//좌측네비

                return pNpcBase;
            }
            else if ((iType == 0) && (fAngle < 180))
            {//우측네비

                return pNpcBase;
            }

        }

        return null;
    }

    //내 몬스터에게만 적용됨
    public void SetHitBomb(CFireObjectBase pBomb, Collider pCollider, CNpcBase pNpc, int iType)
    {

        // Splash damage applies only for iType 2 or 0, and only to living NPCs within the bomb's
        // splash range of the collider. Damage falls off linearly with distance: damage 100, range
        // 20, distance 5 gives 100 - 5 * 5 = 75, cast to int, and 0 at the edge. The fourth
        // argument, range / distance, grows as the NPC gets closer (20 / 5 = 4).
        for (int i = 0; i < m_ListNpc.Count; i++)
        {
            // 여기선 관통탄을 제외하고 폭탄으로 피격시키자
            GameObject pNpcObject = m_ListNpc[i].GetObject();

            float Dist = Vector3.Distance(pCollider.transform.position, pNpcObject.transform.position);
            if (iType == 2)
            {
                if (Dist <= pBomb.GetSplashRange() && !m_ListNpc[i].ISDead())
                {
                    int iHit = (int)(pBomb.GetDamage() - (pBomb.GetDamage() / pBomb.GetSplashRange()) * Dist);
                    m_ListNpc[i].SetHitNPC(pBomb.GetObject().transform.forward, pBomb.GetObject().transform.position, pBomb.GetSplashRange() / Dist, true, iHit, iType);
                }
            }
            else if (iType == 0)
            {
                if (Dist <= pBomb.GetSplashRange() && !m_ListNpc[i].ISDead())
                {
                    int iHit = (int)(pBomb.GetDamage() - (pBomb.GetDamage() / pBomb.GetSplashRange()) * Dist);
                    m_ListNpc[i].SetHitNPC(pBomb.GetObject().transform.forward, pBomb.GetObject().transform.position, pBomb.GetSplashRange() / Dist, true, iHit, iType);
                }
            }
        }
    }

    //내 몬스터에게만 적용됨
    public bool SetHitBomb(CFireObjectBase pBomb, Collider pCollider, int iType)
    {
        // Uses the same falloff as the overload above, but only iType 0 hits set the result.
        // CNPCStage uses that result to stop at the first group that was hit.
        bool bHit = false;

        for (int i = 0; i < m_ListNpc.Count; i++)
        {
            // 여기선 관통탄을 제외하고 폭탄으로 피격시키자
            GameObject pNpcObject = m_ListNpc[i].GetObject();

            float Dist = Vector3.Distance(pCollider.transform.position, pNpcObject.transform.position);
            if (iType == 2)
            {

                if (Dist <= pBomb.GetSplashRange() && !m_ListNpc[i].ISDead())
                {
                    int iHit = (int)(pBomb.GetDamage() - (pBomb.GetDamage() / pBomb.GetSplashRange()) * Dist);
                    m_ListNpc[i].SetHitNPC(pBomb.GetObject().transform.forward, pBomb.GetObject().transform.position, pBomb.GetSplashRange() / Dist, true, iHit, 2);

                }
            }
            else if (iType == 0)
            {

                if (Dist <= pBomb.GetSplashRange() && !m_ListNpc[i].ISDead())
                {

                    int iHit = (int)(pBomb.GetDamage() - (pBomb.GetDamage() / pBomb.GetSplashRange()) * Dist);
                    // For iType 0 the hit position passed is the collider's position, while the
                    // iType 2 branch passes the bomb's position.
                    m_ListNpc[i].SetHitNPC(pBomb.GetObject().transform.forward, pCollider.transform.position, pBomb.GetSplashRange() / Dist, true, iHit, 0);
                    bHit = true;
                }
            }

        }

        return bHit;
    }

    //적 몬스터 최소 거리가 몇인지 찾기, 그리고 적 위치에 폭발여부
    public bool FindBombTargetHit(Vector3 vPos, float fSplashRadius)
    {
        // Counts living NPCs within 1.5 times the splash radius and returns true once the count
        // passes three. With radius 10 the reach is 15 units, and the fourth NPC inside it makes
        // the result true. Otherwise the result stays false.
        bool bHit = false;
        int iTypeHit = 0;

        for (int i = 0; i < m_ListNpc.Count; i++)
        {
            if (m_ListNpc[i].ISDead())
                continue;



            GameObject pNpcObject = m_ListNpc[i].GetObject();

            //광역폭탄
            float fDist = Vector3.Distance(vPos, pNpcObject.transform.position);


            //spalsh    폭파반경

            if (fDist <= fSplashRadius * 1.5f && !m_ListNpc[i].ISDead())
            {
                iTypeHit++;

                if(iTypeHit > 3 ) // 트루 리턴
                {
                    return true;
                    
                }
            }
        }

        return bHit;

    }
    /// <summary>
    /// Returns the nearest eligible NPC, or null if there is none. Every eligible NPC in range is
    /// marked as a target, not only the one returned. With a target length of 500 and eligible NPCs
    /// at 300 and 200, both are marked and the one at 200 is returned.
    /// </summary>
    public CNpcBase GetMinDistanceNpc(Vector3 vPos)
    {
        int iIndex = -1;

      
        // The target range comes from the camera table entry for the player's current airplane.
        BaseSettingTbl BaseSetting = Singleton<GlobalTableMgr>.Instance.GetCameraTableMgr().GetBaseSetting(Singleton<UserInfo.UserInfoItem>.Instance.GetUserInfo().GetAirPlane());
        //카메라 타겟 최대 거리 만큼만 타겟
      float minDist = BaseSetting.m_fTargetLength;



        for (int i = 0; i < m_ListNpc.Count; i++)
        {
                float Dist = Vector3.Distance(vPos, m_ListNpc[i].GetPos());

                if (Dist <= BaseSetting.m_fTargetLength && !m_ListNpc[i].ISDead())
                {
                    // To be eligible an NPC must be in range, alive, not dying, not static and
                    // currently visible. All other NPCs are unmarked, although CNpcBase ignores
                    // that for dead or dying NPCs.
                    if (!m_ListNpc[i].GetDesdRiging() && !m_ListNpc[i].m_bStatic && m_ListNpc[i].GetVisible())
                    {
                        m_ListNpc[i].SetTargetActive(true);

                        float fSum = Mathf.Min(minDist, Dist);

                        // fSum equals Dist whenever Dist is not above minDist, so a later NPC at
                        // exactly the same distance replaces the earlier one.
                        if (fSum == Dist)
                        {
                            minDist = Dist;
                            iIndex = i;
                        }
                    }
                    else
                    {
                        m_ListNpc[i].SetTargetActive(false);
                    }
                }
                else
                {
                    m_ListNpc[i].SetTargetActive(false);
                }

          }

        if (iIndex != -1)
        {
            return m_ListNpc[iIndex];
        }
        return null;
    }

    //NPC 가져오기
    public CNpcBase GetNpc(int iIndex)
    {
        if (iIndex < 0 || iIndex >= m_ListNpc.Count)
        {
            GlobalData.Error("NPC Index Not Find:" + iIndex.ToString());
            return null;
        }

        return m_ListNpc[iIndex];
    }

    //NPC 사이즈
    public int GetNpcSize()
    {
        return m_ListNpc.Count();
    }

    //플레이어 카메라 보임 여부
    public void UpdateVisible()
    {
        // Sets the distance gate that NpcVisibleSentence reads. An NPC counts as near when its
        // distance to the main camera is under m_fNpcVisibleLength from the airplane's camera
        // settings.
        BaseSettingTbl BaseSetting = Singleton<GlobalTableMgr>.Instance.GetCameraTableMgr().GetBaseSetting(Singleton<UserInfo.UserInfoItem>.Instance.GetUserInfo().GetAirPlane());

        foreach (CNpcBase pNpcBase in m_ListNpc)
        {

            // Super zeppelins use their own UpdateVisible override instead of the distance test.
            if (pNpcBase.GetNpcType() == enNpcType.enCP_SUPERZEPPELIN)
            {
                pNpcBase.UpdateVisible();
                continue;

            }

            float Dist = Vector3.Distance(pNpcBase.GetObject().transform.position, Singleton<CInGameStageMgr>.Instance.GetMain3dCamera().GetTransForm().position);
           
            if (Dist < BaseSetting.m_fNpcVisibleLength)
            {
                pNpcBase.SetISVisible(true);
            }
            else
            {
                pNpcBase.SetISVisible(false);
            }
        }
    }

    public void Update()
    {
        m_fVisibleTimer += Time.deltaTime;

        // Leftover time past 0.1 s is dropped when the timer resets. This check runs before the
        // active test, so inactive groups still fade in and out.
        if (m_fVisibleTimer > 0.1f)
        {
            foreach (CNpcBase pNpcBase in m_ListNpc)
            {
                pNpcBase.NpcVisibleSentence();
            }
            m_fVisibleTimer = 0;
        }


        if (m_bActive == false)
        {
            return;
        }

        int iDead = 0;

        // Dead NPCs are counted and still updated, so their fade and light handling keep running.
        foreach (CNpcBase pNpcBase in m_ListNpc)
        {
            if (pNpcBase.ISDead())
            {
                iDead++;
            }

            pNpcBase.Update();
        }

        // An empty group also satisfies this test. The report repeats every frame for as long as
        // the group stays active with every NPC dead.
        if (iDead == m_ListNpc.Count)
        {
            // 몹이 다 죽으면 발생하는것인데 이걸 캐스팅한다.
            Singleton<CNpcMgr>.Instance.SetGroupAllDead(m_iStageIndex, m_iGroupIndex);
        }
    }

    public void FixedUpdate()
    {
        // Runs for every NPC whether or not the group is active, so forced-visibility timers keep
        // expiring.
        foreach (CNpcBase pNpcBase in m_ListNpc)
        {
            pNpcBase.FixedUpdate();
        }
    }

	/// <summary>
	/// Owned by the group, and the list position is each NPC's index for GetNpc and NPCActive.
	/// </summary>
	private List<CNpcBase> m_ListNpc = new List<CNpcBase>();
};
