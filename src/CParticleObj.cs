/*
 * Wraps one pooled particle instance and its life cycle. Set instantiates the table's prefab
 * inactive; SetPlayParticle activates it at a position and restarts its timer, adding a sound or
 * emitter velocity for two types; Update advances the timer and, at the dead time, deactivates the
 * instance and asks CParticleMgr to delete it, which destroys it only when the pool is above its
 * cache count. ISVisible, called from the pool's visibility pass, turns the ParticleRenderer on or
 * off from where the instance lands on the main camera's screen or the render-target camera's
 * view.
 */
using UnityEngine;

class CParticleObj
{
    protected GameObject m_pParticleObject;


    /// <summary>
    /// 파티클 표시/비표시 시간 
    /// </summary>
	private float m_fTImer = 0.0f;  
	/// <summary>
	/// 보이는 시간
	/// </summary>
    private float m_fSetVisibleTime = 0.0f;

    /// <summary>
    /// 파티클 제거 시간
    /// </summary>
	private float m_fDeadTime = 0.0f;   

	/// <summary>
	/// 화면에 보여지나 판별.
	/// </summary>
	public bool m_bVisible
	{	get; set;
	}

    private bool m_bVisibleTime = false;    

	/// <summary>
	/// 타입
	/// </summary>
	private int m_iType = 0;
	
	/// <summary>
	/// 파티클 번호(클래스 내)
	/// </summary>
	private int m_iIndex = 0;

    private int m_iParentIndex = 0;

    /// <summary>
    /// AllClear destroys the instance only when this is 1; otherwise the object is left to go with
    /// its parent.
    /// </summary>
    private int m_iDestroy = 0;    

    /// <summary>
    /// The pool hands out an instance again only while this is false.
    /// </summary>
    private bool m_bActive = false;

    public bool GetActive()
	{	return m_bActive;
	}

    public void SetVisible(bool bVisible)
	{
        m_bVisible = bVisible;
        // Without a ParticleRenderer only the flag changes; the GameObject stays active either
        // way.
        if (m_pParticleObject.GetComponent<ParticleRenderer>())   
            m_pParticleObject.GetComponent<ParticleRenderer>().enabled = bVisible;
    }

    public bool ISVisible() 
	{
        // In view means x between 0 and Screen.width, y between 0 and Screen.height, and z above 0
        // so the point is in front of the camera; a point at screen (500, -10) fails.
        if (Singleton<CInGameStageMgr>.Instance.GetMain3dCamera().GetObject().camera.WorldToScreenPoint(m_pParticleObject.transform.position).x < Screen.width
            && Singleton<CInGameStageMgr>.Instance.GetMain3dCamera().GetObject().camera.WorldToScreenPoint(m_pParticleObject.transform.position).x > 0 &&
            Singleton<CInGameStageMgr>.Instance.GetMain3dCamera().GetObject().camera.WorldToScreenPoint(m_pParticleObject.transform.position).y < Screen.height &&
            Singleton<CInGameStageMgr>.Instance.GetMain3dCamera().GetObject().camera.WorldToScreenPoint(m_pParticleObject.transform.position).y > 0 &&
            Singleton<CInGameStageMgr>.Instance.GetMain3dCamera().GetObject().camera.WorldToScreenPoint(m_pParticleObject.transform.position).z > 0)
        {
            SetVisible(true);
            return true;
        }
        else
        {
            // When the main camera misses it, the render-target camera is tried only if it has a
            // target, against a 128 by 128 pixel area.
            if (Singleton<CInGameStageMgr>.Instance.GetRenderTargetCamera().GetTarget())
            {
                if (Singleton<CInGameStageMgr>.Instance.GetRTCameraObject().camera.WorldToScreenPoint(m_pParticleObject.transform.position).x < 128.0f
                    && Singleton<CInGameStageMgr>.Instance.GetRTCameraObject().camera.WorldToScreenPoint(m_pParticleObject.transform.position).x > 0
                    && Singleton<CInGameStageMgr>.Instance.GetRTCameraObject().camera.WorldToScreenPoint(m_pParticleObject.transform.position).y < 128.0f
                    && Singleton<CInGameStageMgr>.Instance.GetRTCameraObject().camera.WorldToScreenPoint(m_pParticleObject.transform.position).y > 0 
                    && Singleton<CInGameStageMgr>.Instance.GetRTCameraObject().camera.WorldToScreenPoint(m_pParticleObject.transform.position).z > 0)
                {
                    SetVisible(true);
                    return true;
                }
                else
                {
                    SetVisible(false);
                    return false;
                }
            }
            else
            {
                SetVisible(false);
                return false;
            }
        }
    }

	/// <summary>
	/// 고유번호 가져오기.
	/// </summary>
	/// <returns></returns>
	public int GetIndex()
	{	return m_iIndex;
	}

    public Transform GetTransform()
    {
        return m_pParticleObject.transform;
    }

    public GameObject GetObject()
    {
        return m_pParticleObject;
    }

    public void Set(ParticlcleTbl pTable, int iIndex, int iParentIndex)
    {   
        m_iDestroy = pTable.m_iDestroy;

        m_bVisibleTime = false;
        m_iParentIndex = iParentIndex;

        m_iType = pTable.m_iIndex;
        m_iIndex = iIndex;
        m_fSetVisibleTime = pTable.m_fSimTime;
        m_fDeadTime = pTable.m_fDeadTime;
        m_pParticleObject = Object.Instantiate(Resources.Load(pTable.m_szResourceName)) as GameObject;
        // Type and per-pool index make the name unique within a type.
        m_pParticleObject.name = "Type_" + m_iType + "_Particle_" + m_iIndex;   

        // Starts inactive so the pool can hand it out on the first request.
        SetActive(false);
    }

    public void AllClear()
    {
        if (m_iDestroy == 1)
        {
            GameObject.Destroy(m_pParticleObject);
        }
    }

    public void SetActive(bool bActive)
    {
        m_pParticleObject.SetActive(bActive);
        m_bVisible = bActive;
        m_bActive = bActive;
        // Activating or deactivating always restarts the life timer.
        m_fTImer = 0;
    }

	public CParticleObj SetPlayParticle(Vector3 vPos, Vector3 vDir, int iParentIndex)
    {
        m_iParentIndex = iParentIndex;
        SetActive(true);
        m_bVisibleTime = false;

        m_pParticleObject.transform.position = vPos;
		m_fTImer = 0.0f;


        // Flak explosions play the AAA gun effect attached to the particle object.
        if (m_iType == (int)CParticleMgr.enTableType.enTT_EXPLOSIONFLAK)
        {
            Singleton<CSoundMgr>.Instance.PlayFX((int)enSoundFX.enSFX_AAAGUN, m_pParticleObject);
        }
        if (m_iType == (int)CParticleMgr.enTableType.enTT_MYHIT_2)
        {
            // vDir is used as a point: the velocity aims from the player's aircraft toward it, so
            // vDir (10,0,0) with the player at the origin gives (4,0,0).
            Vector3 vDirResult = vDir - Singleton<CInGameStageMgr>.Instance.GetMyChar().GetTransForm().position;

            ParticleEmitter pEmitter = m_pParticleObject.GetComponent<ParticleEmitter>();
            if (pEmitter != null)
                pEmitter.localVelocity = vDirResult.normalized * 4.0f;

            // Inactive children are included; the root is skipped and only the first child with an
            // emitter gets the velocity.
            Transform[] trans = m_pParticleObject.GetComponentsInChildren<Transform>(true);
            foreach (Transform parControl in trans)
            {
                if (parControl != null && parControl != m_pParticleObject.transform && parControl.gameObject != null && parControl.gameObject.GetComponent<ParticleEmitter>() != null)
                {
                    parControl.gameObject.GetComponent<ParticleEmitter>().localVelocity = vDirResult.normalized * 4.0f;
                    break;
                }
            }
        }


        return this;
    }

    public void SetParticleDir(Vector3 vDir)
    {
    }


    
	/// <summary>
	/// 업데이트
	/// </summary>
	public void Update()
    {   
        if (m_bActive)
        {
            m_fTImer = m_fTImer + Time.deltaTime;
            // Once m_fDeadTime is reached the instance goes inactive and free for reuse, and the
            // delete request may destroy it if the pool has grown past its cache.
            if (m_fTImer >= m_fDeadTime)
            {
                SetVisible(false);
                SetActive(false);
                Singleton<CParticleMgr>.Instance.DeleteParticle(m_iType, m_iIndex);
                // Return right away, since the delete call may have removed this instance from its
                // pool.
                return;
            }
            else if (m_fTImer >= m_fSetVisibleTime && !m_bVisibleTime)
            {
                m_bVisibleTime = true;
            }
        }
    }
}
