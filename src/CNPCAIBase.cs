/*
 * Provides a timed state machine for NPC AI. AIAttackAttr holds one weapon slot's burst-and-reload
 * timer. CNPCAIBase copies an AI table row in SetAI, caches the player's transform as its target,
 * and enters IDLE. SetState runs a per-state start hook and then records the new state; Update
 * dispatches to the per-state routine each frame. Those routines switch state by distance to the
 * player and to the spawn point. Firing, state entries and death are reported to the owner through
 * a delegate taking (state, shot type, slot index).
 */
using System.Collections.Generic;

using UnityEngine;

/// <summary>
/// Burst timer for one weapon slot. UpdateAttack adds frame time to m_fAttTime, and Update reports
/// whether the slot fires this frame.
/// </summary>
class AIAttackAttr
{
    public float m_fAttackDmg { get; set; }
    public float m_fFireTime { get; set; }
    public float m_fReloadTime { get; set; }
    public int m_iFireCount { get; set; }

    /// <summary>
    /// This can be negative while a reload is counting back up.
    /// </summary>
    public float m_fAttTime = 0.0f;
    public int m_iAttackCount = 0;

    public void Reset()
    {
        m_fAttTime = 0.0f;
        m_iAttackCount = 0;
    }

    /// <summary>
    /// Worked case: with fire time 0.5, fire count 3 and reload 2, shots come each time the timer
    /// passes 0.5. After the third shot the timer drops to -2, so the next shot comes about 2.5
    /// seconds later.
    /// </summary>
    public bool Update()
    {
        // A slot with zero damage never fires, though its timer keeps growing.
        if (m_fAttackDmg == 0.0f)
        {
            return false;
        }

        // 공격이 준비가 되엇는지 체크.
        if (m_fFireTime < m_fAttTime)
        {
            // The timer restarts at zero, so any time past the threshold is dropped.
            m_fAttTime = 0.0f;
            ++m_iAttackCount;

            // Once the burst is used up, the slot waits for a reload and starts a new burst.
            if (m_iAttackCount >= m_iFireCount)
            {
                // The next shot must climb from minus the reload time past the fire time, so the
                // pause equals reload plus fire time.
                m_fAttTime = -(m_fReloadTime);
                m_iAttackCount = 0;

            }

            return true;
        }
        return false;
    }
}


class CNPCAIBase
{
    public enNpcAttType m_enAttType;
    public enNpcAttAtribute m_enAttAtribute;
    public enOBJType m_enObjType;

    public int m_enNpcType { get; set; }                    // Npc Type
    public bool m_bAttack { get; set; }

    public int m_iHP { get; set; }                          // Npc 타입별 HP.
    public float m_fMovingArea { get; set; }                // Npc 이동범위.
    public float m_fMovingMinSpeed { get; set; }            // 최소 이동속도
    public float m_fMovingMaxSpeed { get; set; }            // 최대 이동속도
    public float m_fAttackRadius { get; set; }              // 공격 범위 반경.
    public float m_fBulletSpeed { get; set; }               // Npc 타입별 총알 스피드.
    /// <summary>
    /// Seconds spent in the dead state before the dead event is sent.
    /// </summary>
    public float m_fReactionDead { get; set; }
    public int m_iDeclaw { get; set; }
    public bool m_bMove { get; set; }
    /// <summary>
    /// A sub-mode chosen alongside the state. MOVE approaches the player on ATTACK and backs away
    /// otherwise; WAIT uses it to pick ATTACK or AVOID; AVOID only moves while it is AVOID.
    /// </summary>
    public enActiveAim m_enActiveAim { get; set; }

    // 트리거쪽
    public enAIState m_enCurState;                          // 현재 상태값.
    /// <summary>
    /// Written by SetState before each transition.
    /// </summary>
    protected enAIState m_enOldState;                       // 이전 상태값.
    /// <summary>
    /// The owner's callback, taking (enAIState, enShotType, slot index).
    /// </summary>
    protected DelegateAIPatternEvent m_pDelegateAIPatternEvent;
    /// <summary>
    /// Snapshot of the spawn position. It is the center of the moving area and the point REDRAW
    /// returns to.
    /// </summary>
    public Vector3 m_vFirstPos;

    /// <summary>
    /// One timer per table entry. A list index is the slot index sent through the delegate.
    /// </summary>
    public List<AIAttackAttr> m_ListShot = new List<AIAttackAttr>();
    public List<AIAttackAttr> m_ListRocket = new List<AIAttackAttr>();

    /// <summary>
    /// The player's transform, cached in SetAI. Every distance check measures against it.
    /// </summary>
    protected Transform m_pTargetTransForm;
    protected Rigidbody m_pRigidbody;
    /// <summary>
    /// While set, UpdateAttack lets the target go 30% further before giving up.
    /// </summary>
    protected bool m_bTargeting;                              // Target되는지 체크.

    /// <summary>
    /// Static objects refuse every SetState, even SetAI's initial IDLE, so they stay in NONE and
    /// Update only reaches UpdateAlways.
    /// </summary>
    protected bool m_bStatic;
    
    protected float m_fDeadTimer = 0;

    public void SetDelegateAIPatternEvent(DelegateAIPatternEvent p)
    {
        m_pDelegateAIPatternEvent = p;
    }


    public virtual void SetTargeting(bool bActive)
    {
        // The flag is always stored. How the AI reacts depends on its attitude; attitudes not
        // listed here only store the flag.
        m_bTargeting = bActive;

        switch (m_enAttAtribute)
        {
            case enNpcAttAtribute.enAI_ATTAKER:
                // Attackers enter ATTACK only if they can hit air targets.
                if ((m_enAttType == enNpcAttType.enATTTYPE_AIR) || (m_enAttType == enNpcAttType.enATTTYPE_BOTH))
                {
                    SetState(enAIState.enAS_ATTACK);
                }
                break;
            case enNpcAttAtribute.enAI_TIMIDITY:
                m_enActiveAim = enActiveAim.enActiveAim_AVOID;
                // Timid NPCs flee whenever targeting changes, whether it is switched on or off.
                SetState(enAIState.enAS_AVOID);
                break;
            case enNpcAttAtribute.enAI_MIDDLE:
                if ((m_enAttType == enNpcAttType.enATTTYPE_AIR) || (m_enAttType == enNpcAttType.enATTTYPE_BOTH))
                {
                    // This check uses 3D distance, while IDLE and WAIT compare horizontal
                    // distance. Inside the radius, being targeted makes a middle NPC flee and
                    // being untargeted makes it attack; outside the radius it flees.
                    float dist = Vector3.Distance(m_pRigidbody.transform.position, m_pTargetTransForm.transform.position);

                    if (dist < m_fAttackRadius)
                    {// 강제타게팅 거리안에있음 !!
                        m_enActiveAim = enActiveAim.enActiveAim_ATTACK;

                        if (bActive)
                        {
                            m_enActiveAim = enActiveAim.enActiveAim_AVOID;
                            SetState(enAIState.enAS_AVOID);
                        }
                        else
                        {
                            m_enActiveAim = enActiveAim.enActiveAim_ATTACK;
                            SetState(enAIState.enAS_ATTACK);
                        }

                    }
                    else
                    {// 강제 타게팅 거리 밖으로나감 !
                        m_enActiveAim = enActiveAim.enActiveAim_AVOID;
                        SetState(enAIState.enAS_AVOID);
                    }
                }
                else
                {
                    // A middle NPC that cannot hit air targets always flees.
                    m_enActiveAim = enActiveAim.enActiveAim_AVOID;
                    SetState(enAIState.enAS_AVOID);
                }
                break;


        }



    }

    public void SetAI(AITbl pTable, Rigidbody pRigidbody)
    {
        // Npc 타입별 HP.
        m_pRigidbody = pRigidbody;
        // A separate copy of the spawn position is kept, so later movement does not shift the
        // leash center.
        m_vFirstPos = new Vector3(m_pRigidbody.transform.position.x, m_pRigidbody.transform.position.y, m_pRigidbody.transform.position.z);
        // The target is the player's transform at setup, so CInGameStageMgr must already have a
        // player character.
        m_pTargetTransForm = Singleton<CInGameStageMgr>.Instance.GetMyChar().GetTransForm();

        m_iHP = pTable.m_iHP;

        // Slots are appended to the lists, one per table entry in table order.
        for (int i = 0; i < pTable.m_ListShot.Count; i++)
        {
            AIAttackAttr pAttr = new AIAttackAttr();
            pAttr.m_fAttackDmg = pTable.m_ListShot[i].m_fAttackDmg;
            pAttr.m_fFireTime = pTable.m_ListShot[i].m_fFireTime;
            pAttr.m_fReloadTime = pTable.m_ListShot[i].m_fReloadTime;
            pAttr.m_iFireCount = pTable.m_ListShot[i].m_iFireCount;

            m_ListShot.Add(pAttr);
        }

        for (int i = 0; i < pTable.m_ListRocket.Count; i++)
        {
            AIAttackAttr pAttr = new AIAttackAttr();
            pAttr.m_fAttackDmg = pTable.m_ListRocket[i].m_fAttackDmg;
            pAttr.m_fFireTime = pTable.m_ListRocket[i].m_fFireTime;
            pAttr.m_fReloadTime = pTable.m_ListRocket[i].m_fReloadTime;
            pAttr.m_iFireCount = pTable.m_ListRocket[i].m_iFireCount;

            m_ListRocket.Add(pAttr);
        }

        m_fMovingArea = pTable.m_fMovingArea;
        m_fMovingMinSpeed = pTable.m_fMovingMinSpeed;
        m_fMovingMaxSpeed = pTable.m_fMovingMaxSpeed;
        m_fAttackRadius = pTable.m_fAttackRadius;

        m_fReactionDead = pTable.m_fReactionDead;

        // Table integers are cast straight to the enums.
        m_enAttType = (enNpcAttType)pTable.m_enAttType;
        m_enAttAtribute = (enNpcAttAtribute)pTable.m_enAttAtribute;
        m_enObjType = (enOBJType)pTable.m_enObjType;

        m_iDeclaw = pTable.m_iDeclaw;
        // 총알 스피드.
        m_fBulletSpeed = pTable.m_fBulletSpeed;

        m_bMove = false;

        // State is reset to NONE first, so the SetState(enAS_IDLE) below is not ignored as a
        // repeat.
        m_enCurState = enAIState.enAS_NONE;
        m_enOldState = enAIState.enAS_NONE;
        m_enActiveAim = enActiveAim.enActiveAim_NONE;

        m_bTargeting = false;

        if (m_enObjType == enOBJType.enOBJ_STATIC)
        {
            m_bStatic = true;
        }

        SetState(enAIState.enAS_IDLE);
    }

    public virtual void SetState(enAIState enState)
    {
        if (enState == m_enCurState)
        {
            return;
        }

        if (m_bStatic == true)
        {
            return;
        }

        // The start hook runs before m_enCurState changes, so it still sees the old state there.
        m_enOldState = m_enCurState;

        switch (enState)
        {
            case enAIState.enAS_IDLE:
                UpdateIdleStart();
                break;
            case enAIState.enAS_ATTACK:
                UpdateAttackStart();
                break;
            case enAIState.enAS_MOVE:
                UpdateMoveStart();
                break;
            case enAIState.enAS_AVOID:
                UpdateAvoidStart();
                break;
            case enAIState.enAS_DEAD:
                UpdateDeadStart();
                break;
            case enAIState.enAS_WAIT:
                UpdateWaitStart();
                break;
            case enAIState.enAS_REDRAW:
                UpdateReDrawStart();
                break;
        }


        m_enCurState = enState;
    }

    /// <summary>
    /// IDLE, AVOID and REDRAW return early. ATTACK, MOVE, DEAD, WAIT and NONE fall through to
    /// UpdateAlways.
    /// </summary>
    public void Update()
    {
        switch (m_enCurState)
        {
            case enAIState.enAS_IDLE:
                UpdateIdle();
                return;
            case enAIState.enAS_ATTACK:
                UpdateAttack();
                break;
            case enAIState.enAS_MOVE:
                UpdateMove();
                break;
            case enAIState.enAS_AVOID:
                UpdateAvoid();
                return;
            case enAIState.enAS_DEAD:
                UpdateDead();
                break;
            case enAIState.enAS_WAIT:
                UpdateWait();
                break;
            case enAIState.enAS_REDRAW:
                UpdateReDraw();
                return;

        }

        UpdateAlways();
    }

    protected virtual void UpdateAlways()
    {

    }

    protected virtual void UpdateReDraw()
    {
        // Turns toward the spawn point at up to 1 radian per second and keeps the current pitch.
        // It then moves forward at the minimum speed.
        Vector3 lookVec = m_vFirstPos - m_pRigidbody.transform.position;
        Vector3 newDir = Vector3.RotateTowards(m_pRigidbody.transform.forward.normalized, lookVec, Time.deltaTime, 0.0f);
        //y축은 회전하지 않기.
        newDir.y = m_pRigidbody.transform.forward.y;

        m_pRigidbody.MoveRotation(Quaternion.LookRotation(newDir));
        m_pRigidbody.MovePosition(m_pRigidbody.transform.position + m_pRigidbody.transform.forward * Time.deltaTime * m_fMovingMinSpeed);

        // Within 1 unit of the spawn point, the NPC goes back to IDLE.
        float fDist = Vector3.Distance(m_pRigidbody.transform.position, m_vFirstPos);
        if (fDist <= 1.0f)
        {
            SetState(enAIState.enAS_IDLE);
        }
    }

    /// <summary>
    /// Decides the next state each idle frame from horizontal distance. With radius 50, an attacker
    /// 30 units from the player attacks and one 80 units away moves toward it. Middle and timid
    /// NPCs attack with aim NONE when in range and otherwise wait with aim ATTACK. NPCs that cannot
    /// hit air targets always wait.
    /// </summary>
    protected virtual void UpdateIdle()
    {
        if ((m_enAttType == enNpcAttType.enATTTYPE_AIR) || (m_enAttType == enNpcAttType.enATTTYPE_BOTH))
        {
            Vector2 vPos2D = new Vector2(m_pRigidbody.transform.position.x, m_pRigidbody.transform.position.z);
            Vector2 vTarget2D = new Vector2(m_pTargetTransForm.position.x, m_pTargetTransForm.position.z);
            float fDist = Vector2.Distance(vPos2D, vTarget2D);

            switch (m_enAttAtribute)
            {
                case enNpcAttAtribute.enAI_ATTAKER:
                    // 공격 시범
                    if (fDist < m_fAttackRadius)
                    {

                        // In both branches, attackers keep aim ATTACK so MOVE approaches the
                        // player.
                        m_enActiveAim = enActiveAim.enActiveAim_ATTACK;
                        SetState(enAIState.enAS_ATTACK);
                    }
                    else
                    {

                        m_enActiveAim = enActiveAim.enActiveAim_ATTACK;
                        SetState(enAIState.enAS_MOVE);
                    }
                    break;

                case enNpcAttAtribute.enAI_MIDDLE:
                case enNpcAttAtribute.enAI_TIMIDITY:
                    // 공격 시범
                    if (fDist < m_fAttackRadius)
                    {
                        m_enActiveAim = enActiveAim.enActiveAim_NONE;
                        SetState(enAIState.enAS_ATTACK);
                    }
                    else
                    {
                        m_enActiveAim = enActiveAim.enActiveAim_ATTACK;
                        SetState(enAIState.enAS_WAIT);
                    }
                    break;
            }

        }
        else
        {
            // Non-air NPCs wait with aim NONE, so UpdateWait never wakes them.
            switch (m_enAttAtribute)
            {
                case enNpcAttAtribute.enAI_ATTAKER:
                case enNpcAttAtribute.enAI_MIDDLE:
                case enNpcAttAtribute.enAI_TIMIDITY:
                    m_enActiveAim = enActiveAim.enActiveAim_NONE;
                    SetState(enAIState.enAS_WAIT);
                    break;
            }
        }
    }

    protected virtual void UpdateAttack()
    {
        // Turns toward the player at 0.5 radians per second, half the rate used elsewhere, keeping
        // pitch.
        Vector3 lookVec = m_pTargetTransForm.position - m_pRigidbody.transform.position;
        Vector3 newDir = Vector3.RotateTowards(m_pRigidbody.transform.forward.normalized, lookVec, Time.deltaTime / 2.0f, 0.0f);

        //y축은 회전하지 않기.
        newDir.y = m_pRigidbody.transform.forward.y;

        m_pRigidbody.MoveRotation(Quaternion.LookRotation(newDir));

        // 샷
        for (int i = 0; i < m_ListShot.Count; i++)
        {
            // Each slot advances independently, and a firing slot reports its own index so the
            // owner can pick the matching dummy.
            m_ListShot[i].m_fAttTime += Time.deltaTime;
            if (m_ListShot[i].Update() == true && m_pDelegateAIPatternEvent != null)
            {
                m_pDelegateAIPatternEvent(((int)enAIState.enAS_ATTACK), ((int)enShotType.enST_SHOOT), i);
            }
        }

        // 로켓
        for (int i = 0; i < m_ListRocket.Count; i++)
        {
            m_ListRocket[i].m_fAttTime += Time.deltaTime;
            if (m_ListRocket[i].Update() == true && m_pDelegateAIPatternEvent != null)
            {
                m_pDelegateAIPatternEvent(((int)enAIState.enAS_ATTACK), ((int)enShotType.enST_ROCKET), i);
            }
        }


        //거리 체크해서 멀어졌나 체크.
        float fDist = Vector3.Distance(m_pRigidbody.transform.position, m_pTargetTransForm.transform.position);
        // Leash check in 3D: with radius 40, an untargeted NPC leaves ATTACK past 40 units and a
        // targeted one past 52.
        float fTargetDist = 1.0f;
        if (m_bTargeting == true)
        {
            fTargetDist = 1.3f;
        }
        if (fDist > (m_fAttackRadius * fTargetDist))
        {
            SetState(enAIState.enAS_IDLE);
        }
    }

    // 기본적으로 날라다니며 총을 쏘고있는 케릭이다.
    // 따라서 여기서 타겟을 찾도록 한다.
    protected virtual void UpdateMove()
    {
        // An NPC with no moving area never moves and waits instead.
        if (m_fMovingArea == 0.0f)
        {
            SetState(enAIState.enAS_WAIT);
            return;
        }

        // Both distances are 3D: one to the player and one from the spawn point.
        float fDist = Vector3.Distance(new Vector3(m_pRigidbody.transform.position.x, m_pRigidbody.transform.position.y, m_pRigidbody.transform.position.z), new Vector3(m_pTargetTransForm.position.x, m_pTargetTransForm.position.y, m_pTargetTransForm.position.z));
        float fAreaDist = Vector3.Distance(new Vector3(m_pRigidbody.transform.position.x, m_pRigidbody.transform.position.y, m_pRigidbody.transform.position.z), new Vector3(m_vFirstPos.x, m_vFirstPos.y, m_vFirstPos.z));

        // 멀리서 공격시도해 멈춤.
        if (fDist <= m_fAttackRadius)
        {
            // Being in attack range wins over the leash check, but only for NPCs that can hit air
            // targets.
            if ((m_enAttType == enNpcAttType.enATTTYPE_AIR) || (m_enAttType == enNpcAttType.enATTTYPE_BOTH))
            {
                SetState(enAIState.enAS_ATTACK);
                return;
            }
        }

        // 거리 벗어남.
        if (fAreaDist >= m_fMovingArea)
        {
            // Past the moving area, the NPC stops and waits.
            SetState(enAIState.enAS_WAIT);
            return;
        }

        if (m_enActiveAim == enActiveAim.enActiveAim_ATTACK)
        {
            Vector3 lookVec = m_pTargetTransForm.position - m_pRigidbody.transform.position;
            // The approach turn rate scales with the minimum speed; speed 2 turns at up to 2
            // radians per second.
            Vector3 newDir = Vector3.RotateTowards(m_pRigidbody.transform.forward.normalized, lookVec, Time.deltaTime * m_fMovingMinSpeed, 0.0f);

            //y축은 회전하지 않기.
            newDir.y = m_pRigidbody.transform.forward.y;

            m_pRigidbody.MoveRotation(Quaternion.LookRotation(newDir));
            m_pRigidbody.MovePosition(m_pRigidbody.transform.position + m_pRigidbody.transform.forward * Time.deltaTime * m_fMovingMinSpeed);
            // 앞으로
        }
        else if (m_enActiveAim == enActiveAim.enActiveAim_AVOID || m_enActiveAim == enActiveAim.enActiveAim_NONE)
        {
            // Retreat direction points away from the player and turns at 1 radian per second.
            Vector3 lookVec = m_pRigidbody.transform.position - m_pTargetTransForm.position;
            Vector3 newDir = Vector3.RotateTowards(m_pRigidbody.transform.forward.normalized, lookVec, Time.deltaTime, 0.0f);

            //y축은 회전하지 않기.
            newDir.y = m_pRigidbody.transform.forward.y;


            m_pRigidbody.MoveRotation(Quaternion.LookRotation(newDir));
            m_pRigidbody.MovePosition(m_pRigidbody.transform.position + m_pRigidbody.transform.forward * Time.deltaTime * m_fMovingMinSpeed);
        }
        // 뒤로
    }

    protected virtual void UpdateAvoid()
    {
        // As in MOVE, an NPC with no moving area waits instead of fleeing.
        if (m_fMovingArea == 0.0f)
        {
            SetState(enAIState.enAS_WAIT);
            return;
        }

        Vector2 vPos2D = new Vector2(m_pRigidbody.transform.position.x, m_pRigidbody.transform.position.z);
        Vector2 vFirstPos = new Vector2(m_vFirstPos.x, m_vFirstPos.z);

        // Horizontal distance from the spawn point. With area 30, fleeing stops at 30 units, aim
        // becomes NONE and REDRAW heads back.
        float fDist = Vector2.Distance(vPos2D, vFirstPos);

        if (fDist >= m_fMovingArea)
        {
            if (m_enActiveAim == enActiveAim.enActiveAim_AVOID)
            {
                m_enActiveAim = enActiveAim.enActiveAim_NONE;
                SetState(enAIState.enAS_REDRAW);
                return;
            }
        }
        else
        {
            // Within the area, the NPC flees only while aim is AVOID. With aim NONE it holds
            // position.
            if (m_enActiveAim == enActiveAim.enActiveAim_AVOID)
            {
                Vector3 lookVec = m_pRigidbody.transform.position - m_pTargetTransForm.position;
                Vector3 newDir = Vector3.RotateTowards(m_pRigidbody.transform.forward.normalized, lookVec, Time.deltaTime, 0.0f);

                //y축은 회전하지 않기.
                newDir.y = m_pRigidbody.transform.forward.y;

                m_pRigidbody.MoveRotation(Quaternion.LookRotation(newDir));
                m_pRigidbody.MovePosition(m_pRigidbody.transform.position + m_pRigidbody.transform.forward * Time.deltaTime * m_fMovingMinSpeed);
            }
        }

        // 뒤로
    }

    protected virtual void UpdateDead()
    {
        // After m_fReactionDead seconds, the dead event is sent on every following frame until the
        // owner stops calling Update. The balloon's handler does that by setting m_bIsDead.
        m_fDeadTimer += Time.deltaTime;
        if (m_fDeadTimer > m_fReactionDead)
        {
            m_pDelegateAIPatternEvent(((int)enAIState.enAS_DEAD), 0, 0);
        }
    }

    protected virtual void UpdateWait()
    {
        // Only air-capable NPCs leave WAIT here. Once in horizontal range they resume ATTACK or
        // AVOID according to aim; with aim NONE they keep waiting.
        if ((m_enAttType == enNpcAttType.enATTTYPE_AIR) || (m_enAttType == enNpcAttType.enATTTYPE_BOTH))
        {
            Vector2 vPos2D = new Vector2(m_pRigidbody.transform.position.x, m_pRigidbody.transform.position.z);
            Vector2 vTarget2D = new Vector2(m_pTargetTransForm.position.x, m_pTargetTransForm.position.z);
            float fDist = Vector2.Distance(vPos2D, vTarget2D);
            if (fDist <= m_fAttackRadius && m_enActiveAim == enActiveAim.enActiveAim_ATTACK)
            {
                SetState(enAIState.enAS_ATTACK);
                return;
            }
            else if (fDist <= m_fAttackRadius && m_enActiveAim == enActiveAim.enActiveAim_AVOID)
            {
                SetState(enAIState.enAS_AVOID);
                return;
            }
        }
    }



    protected virtual void UpdateIdleStart()
    {
        // Start hooks notify the owner with the new state and zero arguments.
        if (m_pDelegateAIPatternEvent != null)
            m_pDelegateAIPatternEvent(((int)enAIState.enAS_IDLE), 0, 0);
    }

    /// <summary>
    /// Entering ATTACK or DEAD sends no event. The dead event comes later from UpdateDead.
    /// </summary>
    protected virtual void UpdateAttackStart()
    { }

    protected virtual void UpdateMoveStart()
    {
        if (m_pDelegateAIPatternEvent != null)
            m_pDelegateAIPatternEvent(((int)enAIState.enAS_MOVE), 0, 0);
    }

    protected virtual void UpdateAvoidStart()
    {
        if (m_pDelegateAIPatternEvent != null)
            m_pDelegateAIPatternEvent(((int)enAIState.enAS_AVOID), 0, 0);
    }

    protected virtual void UpdateDeadStart()
    { }


    protected virtual void UpdateReDrawStart()
    {
        if (m_pDelegateAIPatternEvent != null)
            m_pDelegateAIPatternEvent(((int)enAIState.enAS_REDRAW), 0, 0);
    }

    protected virtual void UpdateWaitStart()
    {
        if (m_pDelegateAIPatternEvent != null)
            m_pDelegateAIPatternEvent(((int)enAIState.enAS_WAIT), 0, 0);
    }

}
