/*
 * Drives an interceptor NPC that attacks by steering its whole rotation toward the target while
 * banking and flying forward at full speed. Idle circles the waypoint three times faster than the
 * other air NPCs and switches to attack or move the same way for every attribute, using horizontal
 * distance. Wait passes straight to redraw. In attack, weapon timers always advance, but guns and
 * rockets are only asked to fire on frames when the heading toward the player character falls
 * inside a cone, and m_bTArgetCheck carries that result into the next frame's steering choice.
 * Leaving range resets every weapon and the banking before returning to idle.
 */
using UnityEngine;

class CNPCAIIntercepter : CNPCAIBase 
{
  /// <summary>
  /// Euler angles handed to MoveRotation each attack frame. x and y come from the steering, and z
  /// is the bank eased toward m_fTargetRotZ.
  /// </summary>
  private Vector3 m_vRot = Vector3.zero;
  /// <summary>
  /// True when the last attack frame passed the facing test. While set, the ordinary approach
  /// steering is skipped, so the current heading is held.
  /// </summary>
  private bool m_bTArgetCheck = false;
  public Vector3 m_pWayPointPos;

  private float m_fIdleTimer;
  /// <summary>
  /// Bank target in degrees: -60 or 60 depending on the side test in UpdateAttack, and 0 after
  /// leaving attack.
  /// </summary>
  protected float m_fTargetRotZ;

  public CNPCAIIntercepter()
  {
  }

  public void SetWayPoint(Vector3 vPos)
  {
    m_pWayPointPos = vPos;
  }
  /// <summary>
  /// All three attributes take the same branch: attack inside m_fAttackRadius horizontally, move
  /// outside it.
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
        case enNpcAttAtribute.enAI_TIMIDITY:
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
      }    }
  }

  /// <summary>
  /// Overrides with an empty body and does not call the base version.
  /// </summary>
  protected override void UpdateAlways()
  {

  }

  protected override void UpdateIdle()
  {

    if (m_enAttType == enNpcAttType.enATTTYPE_AIR || m_enAttType == enNpcAttType.enATTTYPE_BOTH)
    {
      float fDis = Vector2.Distance(new Vector2(m_pRigidbody.transform.position.x, m_pRigidbody.transform.position.z),
                                        new Vector2(m_pTargetTransForm.position.x, m_pTargetTransForm.position.z));
      switch (m_enAttAtribute)
      {
        case enNpcAttAtribute.enAI_ATTAKER:
        case enNpcAttAtribute.enAI_MIDDLE:
        case enNpcAttAtribute.enAI_TIMIDITY:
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
      }
    }

    m_fIdleTimer += Time.deltaTime;
    // The orbit speed is tripled, so m_fMovingMinSpeed 20 gives 60 degrees per second.
    m_pRigidbody.transform.RotateAround(m_pWayPointPos, Vector3.up, m_fMovingMinSpeed * 3f * Time.deltaTime);

  }

  /// <summary>
  /// Leaves wait on its first update by switching to redraw.
  /// </summary>
  protected override void UpdateWait()
  {
    SetState(enAIState.enAS_REDRAW);
  }

  protected override void UpdateAttack()
  {
    // Timers advance every frame. The weapons' Update calls further down run only on frames that
    // pass the facing test.
    for (int i = 0; i < m_ListShot.Count; i++)
    {
      m_ListShot[i].m_fAttTime += Time.deltaTime;
    }

    for (int i = 0; i < m_ListRocket.Count; i++)
    {
      m_ListRocket[i].m_fAttTime += Time.deltaTime;
    }

    Vector3 vVel = m_pTargetTransForm.position - m_pRigidbody.transform.position;
    Vector3 lastVel = Vector3.zero;
    // A ContAngle result at or above 180 picks the point 20 units along the target's negative
    // right axis and a -60 bank. A lower result picks the point 20 units along its positive right
    // axis and a 60 bank.
    float fDotAngle = CMath.ContAngle(vVel, m_pTargetTransForm.forward);
    float fDis = Vector3.Distance(m_pRigidbody.transform.position, m_pTargetTransForm.position);

    if (fDotAngle >= 180) // 몬스터가 왼쪽에 있으면
    {
      m_fTargetRotZ = -60;
      lastVel = m_pTargetTransForm.position - (m_pTargetTransForm.right * 20f);
    }
    else if (fDotAngle < 180) // 몬스터가 오른쪽에 있으면
    {
      m_fTargetRotZ = 60;
      lastVel = m_pTargetTransForm.position + (m_pTargetTransForm.right * 20f);
    }

    // Lerp with t = Time.deltaTime closes that fraction of the gap each frame. At 0.02 s, a bank
    // of 0 heading toward 60 becomes 1.2, so the bank eases in rather than snapping.
    m_vRot.z = Mathf.Lerp(m_vRot.z, m_fTargetRotZ, Time.deltaTime);

    // Approach steering runs only while not lined up and while at least one gun exists. The first
    // gun's timer gates it, so a negative timer there delays pursuit until it counts up to 0.
    if (!m_bTArgetCheck && m_ListShot.Count != 0 && m_ListShot[0].m_fAttTime >= 0)
    {
      // Beyond 20 units, the turn rates are 0.7 rad per second for attacker, 0.4 for middle and
      // 0.2 for timid, so at 60 fps an attacker turns about 0.0117 rad per frame. Within 20 units,
      // all three swing at 2 rad per second toward the side point rather than the target itself.
      switch (m_enAttAtribute)
      {
        case enNpcAttAtribute.enAI_ATTAKER:
          {
            if (fDis <= 20) // 최후방대시수행
            {
              vVel = lastVel - m_pRigidbody.transform.position;
              Vector3 vDes = Vector3.RotateTowards(m_pRigidbody.transform.forward.normalized, vVel, Time.deltaTime * 2.0f, 0);
              // Only x and y of the FromQ2 result are kept, so the bank z eased above is not
              // overwritten.
              Vector3 vDesRot = CMath.FromQ2(Quaternion.LookRotation(vDes));
              m_vRot.x = vDesRot.x;
              m_vRot.y = vDesRot.y;
            }
            else // 순차대시
            {
              Vector3 vDes = Vector3.RotateTowards(m_pRigidbody.transform.forward.normalized, vVel, Time.deltaTime * 0.7f, 0);
              Vector3 vDesRot = CMath.FromQ2(Quaternion.LookRotation(vDes));
              m_vRot.x = vDesRot.x;
              m_vRot.y = vDesRot.y;
            }
          }
          break;

        case enNpcAttAtribute.enAI_MIDDLE:
          {
            if (fDis <= 20) // 최후방대시수행
            {
              vVel = lastVel - m_pRigidbody.transform.position;
              Vector3 vDes = Vector3.RotateTowards(m_pRigidbody.transform.forward.normalized, vVel, Time.deltaTime * 2.0f, 0);
              Vector3 vDesRot = CMath.FromQ2(Quaternion.LookRotation(vDes));
              m_vRot.x = vDesRot.x;
              m_vRot.y = vDesRot.y;
            }
            else // 순차대시
            {
              Vector3 vDes = Vector3.RotateTowards(m_pRigidbody.transform.forward.normalized, vVel, Time.deltaTime * 0.4f, 0);
              Vector3 vDesRot = CMath.FromQ2(Quaternion.LookRotation(vDes));
              m_vRot.x = vDesRot.x;
              m_vRot.y = vDesRot.y;
            }
          }
          break;

        case enNpcAttAtribute.enAI_TIMIDITY:
          {
            if (fDis <= 20) // 최후방대시수행
            {
              vVel = lastVel - m_pRigidbody.transform.position;
              Vector3 vDes = Vector3.RotateTowards(m_pRigidbody.transform.forward.normalized, vVel, Time.deltaTime * 2.0f, 0);
              Vector3 vDesRot = CMath.FromQ2(Quaternion.LookRotation(vDes));
              m_vRot.x = vDesRot.x;
              m_vRot.y = vDesRot.y;
            }
            else // 순차대시
            {
              Vector3 vDes = Vector3.RotateTowards(m_pRigidbody.transform.forward.normalized, vVel, Time.deltaTime * 0.2f, 0);
              Vector3 vDesRot = CMath.FromQ2(Quaternion.LookRotation(vDes));
              m_vRot.x = vDesRot.x;
              m_vRot.y = vDesRot.y;
            }
          }
          break;
      }
    }
    else
    {
      // When already lined up, the heading is held, except inside 20 units, where the same
      // side-point swing still runs.
      if (fDis <= 20) // 최후방대시수행
      {
        vVel = lastVel - m_pRigidbody.transform.position;
        Vector3 vDes = Vector3.RotateTowards(m_pRigidbody.transform.forward.normalized, vVel, Time.deltaTime * 2.0f, 0);
        Vector3 vDesRot = CMath.FromQ2(Quaternion.LookRotation(vDes));
        m_vRot.x = vDesRot.x;
        m_vRot.y = vDesRot.y;
      }
    }

    // Rotation and forward motion at m_fMovingMaxSpeed happen every attack frame, before and
    // regardless of the facing test.
    m_pRigidbody.MoveRotation(Quaternion.Euler(m_vRot));
    m_pRigidbody.MovePosition(m_pRigidbody.position + m_pRigidbody.transform.forward * Time.deltaTime * m_fMovingMaxSpeed);

    // The facing test uses the player's own character from the stage manager, not
    // m_pTargetTransForm. Both vectors are normalised, so the cross magnitude and the dot are the
    // sine and cosine of the angle between them.
    vVel = Singleton<CInGameStageMgr>.Instance.GetMyChar().GetTransForm().position - m_pRigidbody.transform.position;
    vVel.Normalize();

    Vector3 vDesFront = m_pRigidbody.transform.forward;
    vDesFront.Normalize();

    Vector3 cross = Vector3.Cross(vVel, vDesFront);
    float dot = Vector3.Dot(vVel, vDesFront);

    // The cross magnitude is sin(angle) and the dot is cos(angle), both scaled by Rad2Deg. A value
    // of fSinDeg < 20 means sin < 0.349, which is about 20 degrees. A value of fCosDeg > 30 means
    // cos > 0.524, which is under about 58 degrees. Since cos never exceeds 1, fCosDeg never
    // exceeds about 57.3, so the < 65 test always passes.
 
    float fSinDeg = Mathf.Rad2Deg * cross.magnitude;
    float fCosDeg = Mathf.Rad2Deg * dot;

    // A pass sets m_bTArgetCheck and goes on to fire. A fail clears it and returns, so the weapons
    // and the range check below are skipped that frame and the NPC stays in attack.
    if ((fSinDeg < 20) && (fCosDeg < 65 && fCosDeg > 30))
    {
      m_bTArgetCheck = true; 
    }
    else
    {
      m_bTArgetCheck = false;
      return;
    }

    for (int i = 0; i < m_ListShot.Count; i++)
    {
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
      if (m_ListRocket[i].Update() == true)
      {
        if (m_pDelegateAIPatternEvent != null)
        {
          m_pDelegateAIPatternEvent((int)enAIState.enAS_ATTACK, (int)enShotType.enST_ROCKET, i);
        }
      }
    }
    // Exit uses 3D distance with a limit 30% wider while targeted, e.g. 130 units for an attack
    // radius of 100.
    float fDisOff = 1f;
    if (m_bTargeting)
    {
      fDisOff = 1.3f;
    }
    if (fDis > m_fAttackRadius * fDisOff)
    {
      // Resetting every gun and rocket, the lined-up flag and the bank target makes the next
      // attack start fresh.
      foreach (var p in m_ListShot)
      {
        p.Reset();
      }
      foreach (var p in m_ListRocket)
      {
        p.Reset();
      }
      m_bTArgetCheck = false;
      m_fTargetRotZ = 0;
      SetState(enAIState.enAS_IDLE);
    }
  }

  /// <summary>
  /// Turns away from the target at up to Time.deltaTime radians per frame (1 rad per second) with
  /// pitch held, then flies forward. It returns to idle once it is beyond m_fMovingArea from the
  /// start position. Unlike the other air NPCs, there is no zero-speed early exit here.
  /// </summary>
  protected override void UpdateAvoid()
  {
    Vector3 vVel = m_pRigidbody.transform.transform.position - m_pTargetTransForm.transform.position;
    Vector3 vDes = Vector3.RotateTowards(m_pRigidbody.transform.forward.normalized, vVel, Time.deltaTime, 0);
    vDes.y = m_pRigidbody.transform.forward.y;
    m_pRigidbody.MoveRotation(Quaternion.LookRotation(vDes));

    m_pRigidbody.MovePosition(m_pRigidbody.transform.position + m_pRigidbody.transform.forward * Time.deltaTime * m_fMovingMaxSpeed);

    float fDis = Vector3.Distance(m_pRigidbody.transform.transform.position, m_vFirstPos);
    if (fDis > m_fMovingArea)
    {
      SetState(enAIState.enAS_IDLE);
    }
  }

  /// <summary>
  /// Tumbles by (20, 15, 10) degrees and drifts by (2, -10, 1) units per second, then reports death
  /// once m_fDeadTimer passes m_fReactionDead.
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
