using UnityEngine;

/// <summary>
/// One round of a CFireObjectMgr pool: a bullet, rocket or shell of the player or an NPC. Fired,
/// its Rigidbody carries it along its direction at its speed; it ends when its life time is over
/// or it has flown past its target point, and a hit ends it through CFireObjectMgr.DestroyObject.
/// An AAA shell that reaches its target point bursts, hurting the player within its splash range.
/// </summary>
class CFireObjectBase
{
	protected GameObject m_pObject;
	protected enFireObjectType m_enType;
	protected int m_iIndex;
	protected bool m_bActive;

	protected float m_fLifeTime;
	protected float m_fTimer;
	protected float m_fDamage;
	protected float m_fSplashRange;
	protected Vector3 m_vDir;
	protected Vector3 m_vTargetPos;

	/// <summary>
	/// Takes the pooled object, named by its kind and index, and keeps it hidden until fired.
	/// </summary>
	public void Init(GameObject pObj, int iIndex, enFireObjectType enType, float fLifeTime, Transform pParent)
	{
		m_pObject = pObj;
		m_iIndex = iIndex;
		m_enType = enType;
		m_fLifeTime = fLifeTime;
		m_pObject.name = pObj.name.Replace("(Clone)", "") + "_" + iIndex;
		m_pObject.transform.parent = pParent;
		m_pObject.SetActive(false);
		m_bActive = false;
	}

	public virtual void SetFire(Vector3 vStart, Vector3 vDir, Vector3 vTargetPos, float fSpeed, float fDamage, float fSplash)
	{
		m_vDir = vDir.normalized;
		m_vTargetPos = vTargetPos;
		m_fDamage = fDamage;
		m_fSplashRange = fSplash;
		m_fTimer = 0;
		m_bActive = true;

		m_pObject.transform.position = vStart;
		m_pObject.transform.rotation = Quaternion.LookRotation(m_vDir);
		m_pObject.rigidbody.velocity = m_vDir * fSpeed;
		m_pObject.GetComponent<Collider>().enabled = true;
		m_pObject.SetActive(true);
	}

	/// <summary>
	/// Returns false once the round has ended.
	/// </summary>
	public virtual bool Update()
	{
		m_fTimer += Time.deltaTime;
		if (m_fTimer >= m_fLifeTime)
		{
			SetEnd();
			return false;
		}

		if (Vector3.Dot(m_vTargetPos - m_pObject.transform.position, m_vDir) < 0)
		{
			if (m_enType == enFireObjectType.enFT_AAAGUN)
			{
				SetBurst();
			}
			SetEnd();
			return false;
		}
		return true;
	}

	/// <summary>
	/// The shell bursts where it is; the player within the splash range takes the damage less a
	/// share for the distance, as splash hits on NPCs do (CNPCGroup.SetHitBomb).
	/// </summary>
	void SetBurst()
	{
		Vector3 vPos = m_pObject.transform.position;
		Singleton<CParticleMgr>.Instance.SetParticle((int)CParticleMgr.enTableType.enTT_EXPLOSIONFLAK, vPos, Vector3.zero, -1);

		CMyChar pMyChar = Singleton<CInGameStageMgr>.Instance.GetMyChar();
		float fDist = Vector3.Distance(pMyChar.GetPos(), vPos);
		if (fDist <= m_fSplashRange)
		{
			Singleton<CInGameStageMgr>.Instance.GetMain3dCamera().CollisionNPCAttackHit(m_pObject.GetComponent<Collider>());
			pMyChar.SetHitDamage((int)(m_fDamage - (m_fDamage / m_fSplashRange) * fDist));
		}
	}

	/// <summary>
	/// The round hit something: its hit effect plays where it is and it ends.
	/// </summary>
	public virtual void SetHit()
	{
		int iParticle;
		switch (m_enType)
		{
			case enFireObjectType.enFT_BULLET:
				iParticle = (int)CParticleMgr.enTableType.enTT_MYHIT_1;
				break;
			case enFireObjectType.enFT_AAAGUN:
				iParticle = (int)CParticleMgr.enTableType.enTT_EXPLOSIONFLAK;
				break;
			case enFireObjectType.enFT_ROCKET:
				iParticle = (int)CParticleMgr.enTableType.enTT_ROCKETBOMB;
				break;
			default:
				iParticle = (int)CParticleMgr.enTableType.enTT_MYHIT_2;
				break;
		}
		Singleton<CParticleMgr>.Instance.SetParticle(iParticle, m_pObject.transform.position, Vector3.zero, -1);
		SetEnd();
	}

	public virtual void SetEnd()
	{
		m_bActive = false;
		m_pObject.SetActive(false);
	}

	public bool GetActive()
	{
		return m_bActive;
	}

	public float GetDamage()
	{
		return m_fDamage;
	}

	public float GetSplashRange()
	{
		return m_fSplashRange;
	}

	public GameObject GetObject()
	{
		return m_pObject;
	}

	public Transform GetTransform()
	{
		return m_pObject.transform;
	}

	public int GetIndex()
	{
		return m_iIndex;
	}
}
