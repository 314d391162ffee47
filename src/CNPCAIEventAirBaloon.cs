/*
 * Drives an event balloon NPC through per-frame states. Idle circles a waypoint and, depending on
 * the attack attribute and horizontal distance to the target, switches to attack, move or avoid.
 * Avoid steers toward a fixed far point, and dead tumbles and sinks. The attack update does
 * nothing, and SetTargeting only stores the targeting flag.
 */
using UnityEngine;

class CNPCAIEventAirBaloon : CNPCAIBase 
{
  public Vector3 m_pWayPointPos;

  private float m_fIdleTimer;

  public CNPCAIEventAirBaloon()
  {
  }

  public void SetWayPoint(Vector3 vPos)
  {
    m_pWayPointPos = vPos;
  }

  protected override void UpdateAttack()
  {
  }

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

          }
          break;

        case enNpcAttAtribute.enAI_TIMIDITY:
          {

          }
          break;
      }
    }
  }

  /// <summary>
  /// This runs for every attack type, with no air-type check. Timid balloons switch to avoid when
  /// the target is within twice m_fMovingArea horizontally, e.g. inside 200 units for an area of
  /// 100. Middle balloons outside the attack radius only set their aim and keep circling.
  /// </summary>
  protected override void UpdateIdle()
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

      case enNpcAttAtribute.enAI_TIMIDITY:
        {
          if (fDis < m_fMovingArea * 2)
          {
            SetState(enAIState.enAS_AVOID);
          }
        }
        break;


    }
    m_fIdleTimer += Time.deltaTime;
    // Orbits about the world down axis, the opposite turn direction to an up-axis orbit, at
    // m_fMovingMinSpeed degrees per second.
    m_pRigidbody.transform.RotateAround(m_pWayPointPos, Vector3.down, m_fMovingMinSpeed * Time.deltaTime);
  }
  protected override void UpdateAvoid()
  {
    // A zero maximum speed skips both the turning and the moving.
    if (m_fMovingMaxSpeed == 0)
    {
      return;
    }

    // Steers toward the point with the start x, the current height and a fixed z of 4000, turning
    // at most Time.deltaTime / 8 radians per frame. This method checks no exit condition, so the
    // balloon keeps flying until the state is changed from outside it.
    Vector3 vVel = new Vector3(m_vFirstPos.x, m_pRigidbody.transform.position.y, 4000) - m_pRigidbody.transform.position;
    Vector3 vDes = Vector3.RotateTowards(m_pRigidbody.transform.forward.normalized, vVel, Time.deltaTime / 8f, 0);
    vDes.y = m_pRigidbody.transform.forward.y;
    m_pRigidbody.MoveRotation(Quaternion.LookRotation(vDes));

    m_pRigidbody.MovePosition(m_pRigidbody.transform.position + m_pRigidbody.transform.forward * Time.deltaTime * m_fMovingMaxSpeed);
  }

  /// <summary>
  /// Uses the same tumble and sink as the other air NPCs: (20, 15, 10) degrees and (2, -10, 1)
  /// units per second, then the dead event once m_fDeadTimer passes m_fReactionDead.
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
