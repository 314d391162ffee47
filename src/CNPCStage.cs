/*
 * Holds the NPC groups of one stage. It passes lifecycle calls (Update, FixedUpdate,
 * UpdateVisible, SetActiveStage, Clear) on to every group. Targeting and bomb queries are sent to
 * one group by the m_iGroupIndex carried on an NPC, or scanned across groups in list order and
 * stopped at the first group that gives a result. A group's index is its position in m_ListGroup,
 * set by AddGroup order, so an NPC's m_iGroupIndex must match that position.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

//인게임 NPC 스테이지
class CNPCStage
{
    public string m_szStageName { get; set; }

    public int m_iStageindex { get; set; }

    public bool m_bActive { get; set; }

    public bool m_bStatgeEnd { get; set; }

    public GameObject m_pStartPoint { get; set; }

    public Vector3 m_vPos { get; set; }

    //NPC 제거
    public void Clear()
    {
        foreach (CNPCGroup pGroup in m_ListGroup)
        {
            pGroup.Clear();
        }

        m_ListGroup.Clear();
    }

    //그룹 개수
    public int GetGroupCount()
    {
        return m_ListGroup.Count();
    }

    //그룹 추가
    public void AddGroup(CNPCGroup pGroup)
    {
        m_ListGroup.Add(pGroup);
    }

    //스테이지 활성화
    public void SetActiveStage(bool bActive)
    {
        // Deactivating a stage also clears each group's selection through CNPCGroup.SetActive.
        m_bActive = bActive;

        foreach (CNPCGroup pGroup in m_ListGroup)
        {
            pGroup.SetActive(bActive);
        }
    }

    //그룹 선택
    public void SetTargetActiveGroup(int iGroupIndex, bool bActive)
    {
        // A bad index logs an error and changes nothing.
        if (iGroupIndex < 0 || iGroupIndex >= m_ListGroup.Count)
        {
            GlobalData.Error("Not FInd Group:" + iGroupIndex.ToString());
            return;
        }

        m_ListGroup[iGroupIndex].SetTargetActive(bActive);
    }

    //그룹 가져오기
    public CNPCGroup GetGroup(int iGroupIndex)
    {
        if (iGroupIndex < 0 || iGroupIndex >= m_ListGroup.Count)
        {
            GlobalData.Error("Not FInd Group:" + iGroupIndex.ToString());
            return null;
        }

        return m_ListGroup[iGroupIndex];
    }

  //내 몬스터의 다음 타켓 설정
    public CNPCGroup FindGroup(int iType)
    {

        // Returns the first group in list order that is not ended and whose waypoint lies on the
        // requested side of the player's heading, not the nearest such group. Every group's
        // m_pWayPoint must be set.
        for (int iIndex = 0; iIndex < m_ListGroup.Count; iIndex++)
        {
            if (m_ListGroup[iIndex].m_bGroupEnd)
                continue;


            Vector3 vWayPointPos = m_ListGroup[iIndex].m_pWayPoint.transform.position;

            Vector3 vMyCharPos = Singleton<CInGameStageMgr>.Instance.GetMyChar().GetTransForm().position;
            // The point 10 units ahead minus the player's position becomes, once normalised, the
            // player's forward direction.
            Vector3 vAheadPos = Singleton<CInGameStageMgr>.Instance.GetMyChar().GetTransForm().position + Singleton<CInGameStageMgr>.Instance.GetMyChar().GetTransForm().forward * 10;

            Vector3 vMiddle = vAheadPos - vMyCharPos;

            Vector3 vMap = vWayPointPos - vMyCharPos;

            vMiddle.Normalize();
            vMap.Normalize();

            float fAngle = CMath.ContAngle(vMiddle, vMap);

            // Uses the same split as CNPCGroup.FIndNextNpc: iType 1 needs an angle of 180 or more
            // and iType 0 needs less than 180. Any other value returns null.
            if ((iType == 1) && (fAngle >= 180))
            {//좌측네비

                return m_ListGroup[iIndex];
            }
            else if ((iType == 0) && (fAngle < 180))
            {//우측네비



                return m_ListGroup[iIndex];
            }

        }

        return null;
    }




    //가장 가까운 타켓 위치 검사
    public CNpcBase SetFindFirstNpc(Vector3 vPos, int iGroup)
    {
        if (iGroup < 0 || iGroup >= m_ListGroup.Count)
        {
            GlobalData.Error("Group Index Not Find:" + iGroup.ToString());
            return null;
        }

        // Besides returning the nearest NPC, this also updates the target flags of that group's
        // NPCs.
        return m_ListGroup[iGroup].GetMinDistanceNpc(vPos);


    }

    //이전에 비에 몬스터 중에 제일 가까운 몬스터 찾기
    public CNpcBase SetFindFirstNpc(Vector3 vPos)
    {
        // Returns the nearest NPC from the first group that has any candidate, so a closer NPC in
        // a later group is not considered. Groups after that one keep their old target flags.
        for (int i = 0; i < m_ListGroup.Count; i++)
        {
            CNpcBase pTarget = m_ListGroup[i].GetMinDistanceNpc(vPos);

                if (pTarget != null)
                {
                    return pTarget;
                }
        }

        return null;
    }


    //이전 NPC 그룹에서 다른 그룹 불러오기(비상)
    public CNpcBase FIndNextNpc(CNpcBase pNpc, int iType)
    {

        // The NPC's group index is used without a bounds check, so an index out of range throws.
        return m_ListGroup[pNpc.m_iGroupIndex].FIndNextNpc(pNpc, iType);
    }

    //NPC 가져오기
    public CNpcBase FindNpc(int iGroupIndex, int iNpcIndex)
    {
        // Only the NPC index is range-checked, by GetNpc. A bad group index throws here.
        return m_ListGroup[iGroupIndex].GetNpc(iNpcIndex);
    }

    //NPC 업데이트
    public void Update()
    {
        foreach (CNPCGroup pGroup in m_ListGroup)
        {
            pGroup.Update();
        }
    }

    public void FixedUpdate()
    {
        foreach (CNPCGroup pGroup in m_ListGroup)
        {
            pGroup.FixedUpdate();
        }
    }

    //플레이어 카메라 보임 여부
    public void UpdateVisible()
    {
        foreach (CNPCGroup pGroup in m_ListGroup)
        {
            pGroup.UpdateVisible();
        }
    }


    //내 몬스터에게만 적용됨
    public void SetHitBomb(CFireObjectBase pBomb, Collider pCollider, CNpcBase pNpc, int iType)
    {
        // Splash is applied only to the group of the NPC that was hit.
        m_ListGroup[pNpc.m_iGroupIndex].SetHitBomb(pBomb, pCollider, pNpc, iType);
    }

    //내 몬스터에게 적용된다.
    public void SetHitBomb(CFireObjectBase pBomb, Collider pCollider, int iType)
    {
        // The scan stops at the first group that reports a hit. Only iType 0 hits report one, so
        // other bomb types reach every group.
        foreach (CNPCGroup pGroup in m_ListGroup)
        {
            if (pGroup.SetHitBomb(pBomb, pCollider, iType))
            {
                return;
            }
        }
    }

    //적 몬스터 최소 거리가 몇인지 찾기, 그리고 적 위치에 폭발여부
    public bool FindBombTargetHit(Vector3 vPos, float fSplashRadius)
    {
        // Each group counts on its own, so two groups with two NPCs each in range do not make the
        // result true.
        foreach (CNPCGroup pGroup in m_ListGroup)
        {
            if (pGroup.FindBombTargetHit(vPos, fSplashRadius))
            {
                return true;
            }
        }

        return false;
    }

	private List<CNPCGroup> m_ListGroup = new List<CNPCGroup>();
};
