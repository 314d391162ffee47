/*
 * Rocket variant: SetCartrigeCount adds to the rounds left, and Update fires like the base class
 * but, when empty, only raises the reload event with false and stops, never refilling.
 */
using UnityEngine;

class CAirCraftShootingRocket : CAirCraftShootingBullet
{
	public CAirCraftShootingRocket()
	{
		
	}
	public override void SetCartrigeCount( int iCount )
	{
		m_iCartrige +=  iCount;
	}

	public override void Update()
	{
		if (m_bShotting)
		{
			m_fSohtTimer -= Time.deltaTime;
			if (m_fSohtTimer <= 0)
			{
				m_iCartrige--;
				m_fSohtTimer = m_fShotTermTimer;

				if (m_pDelegateShottingEvent != null) 
				{
					m_pDelegateShottingEvent();
				}

				if (m_iCartrige <= 0)
				{
					m_iCartrige = 0;
					if (m_pDelegateReloadingEvent != null) 
					{
						m_pDelegateReloadingEvent(false);
					}
					Stop();
				}
			}
		}
	}
}
