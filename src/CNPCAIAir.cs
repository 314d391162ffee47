/*
 * Drives a flying NPC through per-frame states: idle circles a waypoint and picks attack, move or
 * avoid from the target's horizontal distance and the attack attribute, attack turns slowly toward
 * the target while ticking every gun and rocket, avoid flies away until it strays past its moving
 * area, and dead tumbles and sinks. SetTargeting runs the same range test at once when targeting
 * is switched on. Firing and death go out through the inherited pattern-event delegate as state,
 * shot kind and weapon index.
 */
using UnityEngine;

class CNPCAIAir : CNPCAIBase {

  /// <summary>
  /// Centre of the idle orbit, set through SetWayPoint.
  /// </summary>
  public Vector3 m_pWayPointPos;

  private float m_fIdleTimer;

  public CNPCAIAir()
  {
  }

  public void SetWayPoint(Vector3 vPos)
  {
    m_pWayPointPos = vPos;
  }

  protected override void UpdateAttack()
  {
    Vector3 vVel = m_pTargetTransForm.position - m_pRigidbody.transform.position;
    // The turn is at most Time.deltaTime / 6 radians per frame, about 9.5 degrees per second. y is
    // then reset to the current forward's y, so only the horizontal heading turns and pitch is
    // kept.
    Vector3 vDes = Vector3.RotateTowards(m_pRigidbody.transform.forward.normalized, vVel, Time.deltaTime / 6f, 0);
    vDes.y = m_pRigidbody.transform.forward.y;
    m_pRigidbody.MoveRotation(Quaternion.LookRotation(vDes));

    // Each gun's timer grows by the frame time, and a true Update result is reported with the
    // gun's list index.
    for (int i = 0; i < m_ListShot.Count; i++)
    {
      m_ListShot[i].m_fAttTime += Time.deltaTime;
      if (m_ListShot[i].Update() == true)
      {
        if (m_pDelegateAIPatternEvent != null)
        {
          m_pDelegateAIPatternEvent((int)enAIState.enAS_ATTACK, (int)enShotType.enST_SHOOT, i);
        }
      }
    }

    // Rockets are reported as the rocket shot kind, unlike guns, so the listener can tell the two
    // weapon lists apart by type and index.
    for (int i = 0; i < m_ListRocket.Count; i++)
    {
      m_ListRocket[i].m_fAttTime += Time.deltaTime;
      if (m_ListRocket[i].Update() == true)
      {
        if (m_pDelegateAIPatternEvent != null)
        {
          m_pDelegateAIPatternEvent((int)enAIState.enAS_ATTACK, (int)enShotType.enST_ROCKET, i);
        }
      }
    }
    // Entry uses horizontal distance but exit uses 3D distance, widened by 30% while targeted.
    // With a radius of 100, a targeted NPC drops to idle only past 130 units.
    float fDis = Vector3.Distance(m_pRigidbody.transform.position, m_pTargetTransForm.transform.position);
    float fArea = 1f;
    if (m_bTargeting)
    {
      fArea = 1.3f;
    }
    if (fDis > m_fAttackRadius * fArea)
    {
      SetState(enAIState.enAS_IDLE);
    }
  }

  /// <summary>
  /// Switching on chooses a state at once for air or both-type attackers. Attacker and middle NPCs
  /// attack inside the radius and move outside it. Timid ones attack with no active aim inside it
  /// and avoid outside it. Switching off only clears the flag and leaves the current state.
  /// </summary>
  public override void SetTargeting(bool bActive)
  {
    m_bTargeting = bActive;
    if (bActive == false)
    {
      return;
    }

    if (m_enAttType == enNpcAttType.enATTTYPE_AIR || m_enAttType == enNpcAttType.enATTTYPE_BOTH)
    {
      float fDis = Vector2.Distance(new Vector2(m_pRigidbody.transform.position.x, m_pRigidbody.transform.position.z),
                                       new Vector2(m_pTargetTransForm.position.x, m_pTargetTransForm.position.z));
      switch (m_enAttAtribute)
      {
        case enNpcAttAtribute.enAI_ATTAKER:
        case enNpcAttAtribute.enAI_MIDDLE:
          {
            if (fDis < m_fAttackRadius)
            {
              m_enActiveAim = enActiveAim.enActiveAim_ATTACK;
              SetState(enAIState.enAS_ATTACK);
            }
            else
            {
              m_enActiveAim = enActiveAim.enActiveAim_ATTACK;
              SetState(enAIState.enAS_MOVE);
            }
          }
          break;

        case enNpcAttAtribute.enAI_TIMIDITY:
          {
            if (fDis < m_fAttackRadius)
            {
              m_enActiveAim = enActiveAim.enActiveAim_NONE;
              SetState(enAIState.enAS_ATTACK);
            }
            else
            {
              m_enActiveAim = enActiveAim.enActiveAim_AVOID;
              SetState(enAIState.enAS_AVOID);
            }
          }
          break;
      }
    }
  }

  /// <summary>
  /// Unlike SetTargeting, middle NPCs here act like timid ones: outside the radius they only set
  /// their aim and stay idle, so they keep circling. Other attack types skip the switch but still
  /// circle.
  /// </summary>
  protected override void UpdateIdle()
  {

    if (m_enAttType == enNpcAttType.enATTTYPE_AIR || m_enAttType == enNpcAttType.enATTTYPE_BOTH)
    {
      float fDis = Vector2.Distance(new Vector2(m_pRigidbody.transform.position.x, m_pRigidbody.transform.position.z),
                                        new Vector2(m_pTargetTransForm.position.x, m_pTargetTransForm.position.z));
      switch (m_enAttAtribute)
      {
        case enNpcAttAtribute.enAI_ATTAKER:
          {
            if (fDis < m_fAttackRadius)
            {
              m_enActiveAim = enActiveAim.enActiveAim_ATTACK;
              SetState(enAIState.enAS_ATTACK);
            }
            else
            {
              m_enActiveAim = enActiveAim.enActiveAim_ATTACK;
              SetState(enAIState.enAS_MOVE);
            }
          }
          break;

        case enNpcAttAtribute.enAI_MIDDLE:
        case enNpcAttAtribute.enAI_TIMIDITY:
          {
            if (fDis < m_fAttackRadius)
            {
              m_enActiveAim = enActiveAim.enActiveAim_NONE;
              SetState(enAIState.enAS_ATTACK);
            }
            else
            {
              m_enActiveAim = enActiveAim.enActiveAim_ATTACK;
            }
          }
          break;
      }
    }

    m_fIdleTimer += Time.deltaTime;
    // RotateAround takes degrees, so with m_fMovingMinSpeed at 30 the NPC orbits the waypoint once
    // every 12 seconds.
    m_pRigidbody.transform.RotateAround(m_pWayPointPos, Vector3.up, m_fMovingMinSpeed * Time.deltaTime);

  }
  protected override void UpdateAvoid()
  {
    // A zero maximum speed makes avoid do nothing, so the NPC holds still while in this state.
    if (m_fMovingMaxSpeed == 0)
    {
      return;
    }

    // The vector points from the target to the NPC, so the NPC turns away at up to 0.25 rad per
    // second while flying forward.
    Vector3 vVel = m_pRigidbody.transform.position - m_pTargetTransForm.transform.position;
    Vector3 vDes = Vector3.RotateTowards(m_pRigidbody.transform.forward.normalized, vVel, Time.deltaTime / 4f, 0);
    vDes.y = m_pRigidbody.transform.forward.y;
    m_pRigidbody.MoveRotation(Quaternion.LookRotation(vDes));

    m_pRigidbody.MovePosition(m_pRigidbody.transform.position + m_pRigidbody.transform.forward * Time.deltaTime * m_fMovingMaxSpeed);

    // Avoid ends by distance from the start position m_vFirstPos, not by distance from the target.
    float fDis = Vector3.Distance(m_pRigidbody.transform.transform.position, m_vFirstPos);
    if (fDis > m_fMovingArea)
    {
      SetState(enAIState.enAS_IDLE);
    }
  }
  /// <summary>
  /// Each second it spins (20, 15, 10) degrees about its local axes and drifts (2, -10, 1) units.
  /// It then reports death once m_fDeadTimer passes m_fReactionDead.
  /// </summary>
  protected override void UpdateDead()
  {
    m_fDeadTimer += Time.deltaTime;

    m_pRigidbody.MoveRotation(m_pRigidbody.transform.rotation * Quaternion.Euler(new Vector3(Time.deltaTime * 20, Time.deltaTime * 15, Time.deltaTime * 10)));
    m_pRigidbody.MovePosition(m_pRigidbody.transform.position + new Vector3(Time.deltaTime * 2, -Time.deltaTime * 10, Time.deltaTime));

    if (m_fDeadTimer > m_fReactionDead)
    {
      m_pDelegateAIPatternEvent((int)enAIState.enAS_DEAD, 0, 0);
    }
  }
}
