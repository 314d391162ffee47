/*
 * Drives a slow airship NPC through per-frame states. Idle circles a waypoint and chooses attack,
 * move or avoid by attack attribute and horizontal distance. Attack turns toward the target at a
 * sixteenth of a radian per second while ticking every gun and rocket. Avoid heads for a fixed map
 * point while still firing when the target comes close. Firing and death are reported through the
 * pattern-event delegate as state, shot kind and weapon index. SetTargeting repeats the range test
 * for attacker and middle ships and only stores the flag for timid ones.
 */
using UnityEngine;

class CNPCAIZepplein : CNPCAIBase 
{
  public Vector3 m_pWayPointPos;

  private float m_fIdleTimer;

  public CNPCAIZepplein()
  {
  }

  public void SetWayPoint(Vector3 vPos)
  {
    m_pWayPointPos = vPos;
  }

  protected override void UpdateAttack()
  {
    // Time.deltaTime / 16 gives a turn of 0.0625 rad, about 3.6 degrees, per second. The y of the
    // current forward is kept so pitch does not change.
    Vector3 vVel = m_pTargetTransForm.position - m_pRigidbody.transform.position;
    Vector3 vDes = Vector3.RotateTowards(m_pRigidbody.transform.forward.normalized, vVel, Time.deltaTime / 16f, 0);
    vDes.y = m_pRigidbody.transform.forward.y;
    m_pRigidbody.MoveRotation(Quaternion.LookRotation(vDes));

    // Each weapon's timer grows by the frame time, and a true Update result is reported with its
    // index and kind: guns as shoot, rockets as rocket.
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
    // Exit uses 3D distance against the radius, widened by 30% while targeted, so 100 becomes 130.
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
           
          }
          break;
      }
    }
  }

  /// <summary>
  /// Middle ships inside the radius attack with no active aim; outside it they only set their aim
  /// and keep circling. Timid ships switch to avoid when the target is within twice the attack
  /// radius horizontally, e.g. 200 units for a radius of 100.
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
            if (fDis < m_fAttackRadius * 2)
            {
              SetState(enAIState.enAS_AVOID);
            }
          }
          break;
      }
    }

    m_fIdleTimer += Time.deltaTime;
    // Orbits about the world down axis at m_fMovingMinSpeed degrees per second.
    m_pRigidbody.transform.RotateAround(m_pWayPointPos, Vector3.down, m_fMovingMinSpeed * Time.deltaTime);

  }
  /// <summary>
  /// A zero maximum speed stops avoid entirely, including its firing.
  /// </summary>
  protected override void UpdateAvoid()
  {
    if (m_fMovingMaxSpeed == 0)
    {
      return;
    }

    // Steers toward the fixed point (2000, current height, 4000) at up to Time.deltaTime / 8
    // radians per frame, then flies forward. No exit condition is checked in this method.
    Vector3 vVel = new Vector3(2000, m_pRigidbody.transform.position.y, 4000) - m_pRigidbody.transform.position;
    Vector3 vDes = Vector3.RotateTowards(m_pRigidbody.transform.forward.normalized, vVel, Time.deltaTime / 8f, 0);
    vDes.y = m_pRigidbody.transform.forward.y;
    m_pRigidbody.MoveRotation(Quaternion.LookRotation(vDes));

    m_pRigidbody.MovePosition(m_pRigidbody.transform.position + m_pRigidbody.transform.forward * Time.deltaTime * m_fMovingMaxSpeed);

    // While avoiding, the ship still fires whenever the 3D distance to the target is under
    // m_fAttackRadius, and its weapon timers advance only in that case.
    float fDis = Vector3.Distance(m_pRigidbody.transform.position, m_pTargetTransForm.transform.position);
    if (fDis < m_fAttackRadius)
    {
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
    }
  }

  /// <summary>
  /// Tumbles (20, 15, 10) degrees and drifts (2, -10, 1) units per second, then sends the dead
  /// event once m_fDeadTimer passes m_fReactionDead.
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
