/*
 * Runs a bomb weapon on top of the bullet weapon: when the shot timer runs out, it spends one
 * bomb, raises the shot event and starts a reload countdown from the table's reload time. When
 * that countdown ends, the reloading event reports true if bombs remain and false at zero.
 */
using UnityEngine;


//==============================================================================
//
// フォーマット定義
//
//==============================================================================
class CAirCraftShootingBomb : CAirCraftShootingBullet
{
	public CAirCraftShootingBomb()
	{
	}
	// 弾数をセット
	public override void SetCartrigeCount(int iCount)
	{
		// Adds to the current count rather than replacing it.
		m_iCartrige += iCount;
	}
	// 更新
	public override void Update()
	{
		if( m_bShotting == true){
			m_fSohtTimer -= Time.deltaTime;
			if( m_fSohtTimer <= 0.0f ){
				m_iCartrige --;
				if( m_pDelegateShottingEvent != null ){
					m_pDelegateShottingEvent();
				}
				Stop();
				m_fSohtTimer = m_pTable.m_fReloadTimer;
				m_bReload = true;
			}
		}
		if( m_bReload == true){
			m_fSohtTimer -= Time.deltaTime;
			if( m_fSohtTimer <= 0.0f ){
				Stop ();
				m_bReload = false;	// リロード中でない
				if( m_iCartrige == 0 ){
					if( m_pDelegateReloadingEvent != null ){
						m_pDelegateReloadingEvent(false);
					}
				}else{
					if( m_pDelegateReloadingEvent != null ){
						m_pDelegateReloadingEvent(true);
					}
				}
			}	
		}
	}
}
