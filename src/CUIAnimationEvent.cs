/*
 * Animates a CUIBase over time with chained events. AddEvent sets start, target, curve type and
 * duration. Each per-frame Update call advances the timer, applies the value for that event type
 * (position, scale, angle, alpha or displayed number) and clears m_bActive once the timer reaches
 * the duration. A finished event forwards its Update calls to the event linked by NextEvent, so
 * calling Update on one head event drives the whole chain. Update returns true while an event in
 * the chain still runs and false once none does, and single values travel in the x component.
 */
using UnityEngine;

//CAnimationEventBase
class CAnimationEventBase
{
    public enum enEventType
    {
        enEVENTTYPE_POS,                                       // 포지션 이벤트
		enEVENTTYPE_ANGLE,									   // 각도 이벤트
        enEVENTTYPE_SCALE,                                     // 크기 변화 이벤트
        enEVENTTYPE_COLOR,                                     // 색 변화 이벤트
        enEVENTTYPE_TEXTCOUNT,                                 // 텍스트보드용
    }

    public enum enAnimationType
    {
        enANITYPE_LERP,                                      // 선형보간 
        enANITYPE_SIN,                                       // sin곡선 
		enANITYPE_VESSEL,									 // 포물선 곡선
		enANITYPE_NOTIME,
    }

    protected enEventType  m_enEventType;
    protected enAnimationType m_enAnimationType;

    protected float m_fTimer;
    protected float m_fTargetTimer;
    protected CAnimationEventBase  m_pNextEvent;           // 다음 이벤트

	protected CUIBase m_pAniUI;
	protected DelegateUIAnimateEventDone m_pAnimateDoneDelegate;

    protected Vector2 m_vOriPos;
    protected Vector2 m_vTargetPos;
    protected Vector2 m_vCurPos;

    protected bool    m_bActive;

	/// <summary>
	/// Amplitude of the sine curves used by the scale and color events.
	/// </summary>
	protected float m_fVelopcity;
    /// <summary>
    /// Multiplies the timer inside the sine curves, and sets the per-second rate of the color LERP
    /// step.
    /// </summary>
    protected float m_fSpeed;

	/// <summary>
	/// Handed back together with the animated UI when OnAnimateDoneDelegate fires.
	/// </summary>
	public int m_iIndex;
	
	public void SetAnimateDoneDelegate( DelegateUIAnimateEventDone pDelegate )
	{
		m_pAnimateDoneDelegate = pDelegate;
	}
	
	public void OnAnimateDoneDelegate()
	{
		if( m_pAnimateDoneDelegate != null )
		{
			m_pAnimateDoneDelegate( this.m_pAniUI, m_iIndex );
		}
	}
	
	public Vector2 GetValue()
    {
		return m_vCurPos;
    }

    /// <summary>
    /// The base event only runs its timer and applies no value to the UI. NOTIME events advance by
    /// fElapsedTime, and all other types advance by Time.deltaTime.
    /// </summary>
    public virtual bool Update(float fElapsedTime)
    {
        if (m_bActive)
        {
			if ( m_enAnimationType == CAnimationEventBase.enAnimationType.enANITYPE_NOTIME )
			{
				m_fTimer += fElapsedTime;
			}
			else
			{
				m_fTimer += Time.deltaTime;	
			}

            if(m_fTargetTimer <= m_fTimer)
            {
                m_bActive = false;
            }

            return true;
        }

        // Once this event has finished, every call passes down the chain, so events play one after
        // another in link order.
        if(m_pNextEvent !=null)
            return m_pNextEvent.Update(fElapsedTime);

        return false;
    }

    /// <summary>
    /// Resets the timer, target, duration and type and marks the event active; the x component
    /// carries the value for scale, angle, alpha and count events.
    /// </summary>
    public void AddEvent(Vector2 vPos_1, Vector2 vPos_2, enAnimationType enType, CUIBase pUI, float fVel, float fSpeed, float fTime)
    {
        m_fSpeed          = fSpeed;
	    m_fVelopcity      = fVel;
		
        m_enAnimationType = enType;

		m_vOriPos         = vPos_1;
		m_vTargetPos      = vPos_2;
        m_vCurPos         = new Vector2(vPos_1.x, vPos_1.y);
        m_pAniUI          = pUI;

	    m_fTargetTimer    = fTime;
	    m_fTimer          = 0.0f;
        m_bActive         = true; 
	    m_vCurPos         = m_vOriPos;         
    }

    public virtual void NextEvent(CAnimationEventBase pEvent)
    {
        m_pNextEvent = pEvent;
    }
}

//CAnimationEventPosition
class CAnimationEventPosition : CAnimationEventBase
{
	public CAnimationEventPosition()
	{
        m_enEventType = enEventType.enEVENTTYPE_POS;
	}

    public override bool Update(float fElapsedTime)
    {
        if (m_bActive)
        {
            m_fTimer   += fElapsedTime;

	        // Vector2.Lerp clamps its factor to 0..1. With start (0,0), target (100,0), duration
	        // 0.5 and 0.1 per call, the first call gives x 20, and a timer that overshoots the
	        // duration still lands exactly on the target.
	        m_vCurPos   = Vector2.Lerp( m_vOriPos, m_vTargetPos, m_fTimer / m_fTargetTimer );

            m_pAniUI.SetPos(m_vCurPos.x, m_vCurPos.y);
            
            if(m_fTargetTimer <= m_fTimer)
            {
                m_bActive = false;
            }

            return true;
        }

        if(m_pNextEvent !=null)
            return m_pNextEvent.Update(fElapsedTime);

        return false;
    }
}


//CAnimationEventScale
class CAnimationEventScale : CAnimationEventBase
{
    public CAnimationEventScale()
	{
        m_enEventType = enEventType.enEVENTTYPE_SCALE;
	}

    public override bool Update(float fElapsedTime)
    {
        if (m_bActive)
        {
            m_fTimer += fElapsedTime;

			switch( m_enAnimationType )
			{
				case enAnimationType.enANITYPE_LERP:
		        	m_vCurPos = Vector2.Lerp( m_vOriPos, m_vTargetPos, m_fTimer / m_fTargetTimer );
					break;
				case enAnimationType.enANITYPE_SIN:
					// With start x 1, velocity 0.5 and speed 2, a timer of 0.785 gives sin ≈ 1, so
					// x is 1.5. At a timer of 1.57 the sine is ≈ 0 and x drops back to 1; the
					// target is never used by this curve.
					m_vCurPos.x = m_vOriPos.x + Mathf.Abs( Mathf.Sin( m_fTimer * m_fSpeed ) ) * m_fVelopcity;
					break;
				case enAnimationType.enANITYPE_VESSEL:
					m_vCurPos.x = m_vOriPos.x + Mathf.Abs( Mathf.Sin( m_fTimer * m_fSpeed ) ) * m_fVelopcity;
					break;
			}

            // Only x is applied. A NOTIME event keeps the start value that AddEvent stored, so the
            // scale stays at its starting size.
            m_pAniUI.SetScale(m_vCurPos.x);

            if(m_fTargetTimer <= m_fTimer)
            {
                m_bActive = false;

                // Unlike the other events, scale returns false on its finishing call when nothing
                // follows it.
                if( m_pNextEvent == null)
                    return false;
            }

            return true;
        }

        if(m_pNextEvent !=null)
            return m_pNextEvent.Update(fElapsedTime);

        return false;
    }
}

//CAnimationEventRot
class CAnimationEventRot : CAnimationEventBase
{
    public CAnimationEventRot()
	{
        m_enEventType = enEventType.enEVENTTYPE_ANGLE;
	}

    public override bool Update(float fElapsedTime)
    {
        if (m_bActive)
        {
            m_fTimer += fElapsedTime;

			m_vCurPos = Vector2.Lerp( m_vOriPos, m_vTargetPos, m_fTimer / m_fTargetTimer );

            m_pAniUI.SetEulerAngle(m_vCurPos.x);

            if(m_fTargetTimer <= m_fTimer)
            {
                m_bActive = false;
            }

            return true;
        }

        if(m_pNextEvent !=null)
            return m_pNextEvent.Update(fElapsedTime);

        return false;
    }
}

//CAnimationEventColor
class CAnimationEventColor : CAnimationEventBase
{
    public CAnimationEventColor()
	{
        m_enEventType = enEventType.enEVENTTYPE_COLOR;
	}

    public override bool Update(float fElapsedTime)
    {
        if (m_bActive)
        {
            // The timer advances by Time.fixedDeltaTime whatever fElapsedTime is passed in, so the
            // duration is measured in fixed steps per call.
            m_fTimer += Time.fixedDeltaTime;

            Color color;
            color = new Color();

			switch( m_enAnimationType )
			{
				case enAnimationType.enANITYPE_LERP:
		        	// Each call closes a fixed share of the remaining gap. From 0 toward 1 with
		        	// 0.02 elapsed and speed 5, the share is 0.1, giving 0.1, then 0.19, then
		        	// 0.271, so alpha approaches the target without reaching it.
		        	m_vCurPos = Vector2.Lerp( m_vCurPos, m_vTargetPos, fElapsedTime*m_fSpeed);
					break;
				case enAnimationType.enANITYPE_SIN:
					// The sine is subtracted here, so alpha dips below the start value and
					// returns, rather than rising.
					m_vCurPos.x = m_vOriPos.x - Mathf.Abs( Mathf.Sin( m_fTimer * m_fSpeed ) ) * m_fVelopcity;
					break;
				case enAnimationType.enANITYPE_VESSEL:
					m_vCurPos = Vector2.Lerp( m_vCurPos, m_vTargetPos, m_fTimer / m_fTargetTimer );
					break;
			}

            color.a = m_vCurPos.x;
            // Red, green and blue are read back from the UI each call, so only alpha changes.
            color.r = m_pAniUI.GetColorR();
            color.g = m_pAniUI.GetColorG();
            color.b = m_pAniUI.GetColorB();

            m_pAniUI.SetColor(color);

            if (m_fTargetTimer <= m_fTimer)
            {
                // The final call writes the target alpha exactly, which covers the LERP curve
                // never arriving on its own.
                color.a = m_vTargetPos.x;
                color.r = m_pAniUI.GetColorR();
                color.g = m_pAniUI.GetColorG();
                color.b = m_pAniUI.GetColorB();

                m_pAniUI.SetColor(color);

				m_bActive = false;
            }

            return true;
        }

        if(m_pNextEvent !=null)
            return m_pNextEvent.Update(fElapsedTime);

        return false;
    }
}

//CAnimationEventTextCount
class CAnimationEventTextCount : CAnimationEventBase
{
    public CAnimationEventTextCount()
	{
        m_enEventType = enEventType.enEVENTTYPE_TEXTCOUNT;
	}

    public override bool Update(float fElapsedTime)
    {
        if (m_bActive)
        {
            m_fTimer += fElapsedTime;

            switch( m_enAnimationType )
			{
				// Only VESSEL interpolates the count. Other types keep the start value until the
				// final call writes the target.
				case enAnimationType.enANITYPE_VESSEL:
		        	m_vCurPos = Vector2.Lerp( m_vOriPos, m_vTargetPos, m_fTimer / m_fTargetTimer );
					break;
			}

            // The animated UI must be a CUIText; otherwise the cast throws InvalidCastException.
            CUIText pText = (CUIText)m_pAniUI;
            // The cast to int truncates, so 12.9 is shown as "12". The final call writes the
            // target number, so the count always ends on it.
            pText.SetString(string.Empty + (int)m_vCurPos.x);

            if(m_fTargetTimer <= m_fTimer)
            {
                pText.SetString(string.Empty + (int)m_vTargetPos.x);
                m_bActive = false;
            }

            return true;
        }

        if(m_pNextEvent !=null)
            return m_pNextEvent.Update(fElapsedTime);

        return false;
    }
}
