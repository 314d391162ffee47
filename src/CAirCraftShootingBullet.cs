/*
 * Runs one weapon's fire and reload cycle. Init loads the table and fills the magazine, Shot
 * starts firing, and each Update counts the shot interval down, spending a round and raising the
 * shooting event once per interval. When the magazine empties it raises the reload event with
 * false, waits the table's reload time in the same timer, then refills and raises it with true.
 */
using UnityEngine;

class CAirCraftShootingBullet
{
	protected bool m_bReload;
	protected float m_fSohtTimer;
	protected float m_fShotTermTimer;
	protected bool m_bShotting;
	protected int m_iShotType;
	protected int m_iCartrige;
	protected AirCraftItemTbl m_pTable;
	

	protected DelegateShottingEvent m_pDelegateShottingEvent;
	protected DelegateReloadingEvent m_pDelegateReloadingEvent;


	public CAirCraftShootingBullet()
	{

	}

	public void SetDelegateShottingEvent(DelegateShottingEvent p)
	{
		m_pDelegateShottingEvent = p;
	}
	
	public void SetDelegateReloadingEvent(DelegateReloadingEvent p)
	{
		m_pDelegateReloadingEvent = p;
	}

	public int GetCartrige()
	{
		return m_iCartrige;
	}


	public virtual void SetCartrigeCount( int iCount )
	{
		// The count is added to the table's full load, not to the rounds left: 30 plus 10 gives
		// 40.
		m_iCartrige = m_pTable.m_iChargingCount + iCount;
	}

	public virtual void Init( AirCraftItemTbl pTbl , float fShotTimer , int iType )
	{
		m_pTable = pTbl;
		m_iShotType = iType;
		m_iCartrige = pTbl.m_iChargingCount;
		m_fShotTermTimer = fShotTimer;
		// A zero timer makes the first Update after Shot fire at once.
		m_fSohtTimer = 0.0f;
		m_bReload = false;
		m_bShotting = false;

	}



	public virtual bool Shot()
	{
		if (m_bReload || GetCartrige() == 0 )
		{
			return false;
		}
		m_bShotting = true;
		return true;
	}

	public virtual void Stop()
	{
		m_bShotting = false;
		m_fSohtTimer = 0;
	}

	public virtual void Update()
	{
		if (m_bShotting)
		{
			m_fSohtTimer -= Time.deltaTime;
			if (m_fSohtTimer <= 0)
			{
				m_iCartrige--;
				
				if (m_pDelegateShottingEvent != null) 
				{
					m_pDelegateShottingEvent();
				}

				m_fSohtTimer = m_fShotTermTimer;
				if (m_iCartrige <= 0)
				{
					m_iCartrige = 0;
					if (m_pDelegateReloadingEvent != null) 
					{
						m_pDelegateReloadingEvent(false);
					}
					Stop();
					
					m_fSohtTimer = m_pTable.m_fReloadTimer;
					m_bReload = true;
				}
			}
		}

		if (m_bReload)
		{
			m_fSohtTimer -= Time.deltaTime;
			if (m_fSohtTimer <= 0)
			{
				Stop();
				m_bReload = false;
				m_iCartrige = m_pTable.m_iChargingCount;
				if (m_pDelegateReloadingEvent != null) 
				{
					m_pDelegateReloadingEvent(true);
				}
				
			}
		}
	}
	

}
