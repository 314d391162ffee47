using UnityEngine;

/// <summary>
/// The player's bomb (GODBLESS): it drops from the aircraft with its speed and falls by gravity
/// until it bursts on the ground or an NPC. Falling among four or more NPCs
/// (CNpcMgr.FindBombTargetHit) slows time for the bomb camera. A second after the burst, or at
/// the end of its life time unexploded, the cameras and controls are given back
/// (CInGameStageMgr.SetTargetBombExit).
/// </summary>
class CFireObjectBomb : CFireObjectBase
{
	const float EXPLOSION_TIME = 1.0f;

	bool m_bExplosion;
	bool m_bBulletTime;

	public override void SetFire(Vector3 vStart, Vector3 vDir, Vector3 vTargetPos, float fSpeed, float fDamage, float fSplash)
	{
		base.SetFire(vStart, vDir, vTargetPos, fSpeed, fDamage, fSplash);
		m_bExplosion = false;
		m_bBulletTime = false;
	}

	public override bool Update()
	{
		m_fTimer += Time.deltaTime;
		if (m_bExplosion)
		{
			if (m_fTimer >= EXPLOSION_TIME)
			{
				SetEnd();
				return false;
			}
			return true;
		}

		if (m_fTimer >= m_fLifeTime)
		{
			SetEnd();
			return false;
		}

		if (!m_bBulletTime && Singleton<CNpcMgr>.Instance.FindBombTargetHit(m_pObject.transform.position, m_fSplashRange))
		{
			m_bBulletTime = true;
			Singleton<CInGameStageMgr>.Instance.GetMain3dCamera().SetExplosionBomb(m_iIndex);
		}
		return true;
	}

	/// <summary>
	/// Bursts: the bomb stops and no longer touches anything, but stays for the cameras until
	/// EXPLOSION_TIME has passed.
	/// </summary>
	public override void SetHit()
	{
		if (m_bExplosion)
			return;

		m_bExplosion = true;
		m_fTimer = 0;
		m_pObject.rigidbody.velocity = Vector3.zero;
		m_pObject.rigidbody.useGravity = false;
		m_pObject.GetComponent<Collider>().enabled = false;
		m_pObject.renderer.enabled = false;
		Singleton<CParticleMgr>.Instance.SetParticle((int)CParticleMgr.enTableType.enTT_ROCKETBOMB, m_pObject.transform.position, Vector3.zero, -1);
	}

	public override void SetEnd()
	{
		base.SetEnd();
		m_pObject.rigidbody.useGravity = true;
		m_pObject.renderer.enabled = true;
		Singleton<CInGameStageMgr>.Instance.SetTargetBombExit(m_iIndex);
	}
}
