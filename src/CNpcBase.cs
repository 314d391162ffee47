/*
 * Base class for every NPC kind. It holds identity (type, stage, group, index) and state flags
 * (active, dead, dying, static, visible), and declares virtual hooks such as SetNpc, SetHitNPC and
 * SelectionGroup for subclasses. Visibility works in stages. CNPCGroup.UpdateVisible sets the
 * distance gate m_bISVisible, and NpcVisibleSentence, called about every 0.1 s, combines that gate
 * with forced visibility and screen projection to call SetVisible. Update then fades the material
 * alpha toward the new state and blinks the light at night, and FixedUpdate ends forced visibility
 * after three seconds.
 */
using UnityEngine;

class CNpcBase
{
    //ai   사용하지 않는 npc
    public bool m_bStatic;

    protected enNpcType m_enType;

    protected GameObject m_pNpcObject;

    // Physics-related coefficients
    // 물리 관련 계수들
    protected NpcObjectPhysicsTbl m_pPhyTbl;

    protected bool m_bAIActive;

    protected bool m_bVisible;

    protected Vector3 m_vBoundBoxCenter;

    public Vector3 m_vParentPos { get; set; }            // 처음 위치   Plane의 자식으로 들어감

    protected bool m_bActive;

    protected bool m_bIsDead;

    protected int m_iNpcIndex;// 자신의 인덱스

    public float m_fScale; //느끼하게 크다 싶으면 여기서 변경

    public int m_iGroupIndex { get; set; }       // 자신의 그룹 번호

    public int m_iStageIndex { get; set; }      // 자신의 고도 번호(Floor Stage)

    public string m_szName { get; set; }           // 몬스터 이름

    public string m_szGroupName { get; set; }

    protected int m_iOldHP;

    protected int m_iNpcHP;

    protected bool m_bTargetActive;

    /// <summary>
    /// Set while an NPC is dying. Dying NPCs are excluded from targeting and the radar, and
    /// SetTargetActive ignores them.
    /// </summary>
    protected bool m_bNpcDeadRighing;

    protected Vector3 m_vWaypoint;

    protected bool m_bNpcEventUnit;


    public int GetNpcPoint()
    {
        return m_iNpcPoint;
    }


    public bool GetEventUnit()
    {
        return m_bNpcEventUnit;
    }

    public virtual void UpdateVisible()
    { }

    /// <summary>
    /// GetNpcHpReal returns the raw HP value, while GetNpcHp returns 0 here unless a subclass
    /// overrides it.
    /// </summary>
    public virtual int GetNpcHpReal()
    {
        return m_iNpcHP;
    }

    public virtual float GetNpcHp()
    {
        return 0.0f;
    }


    /// <summary>
    /// The distance gate written by CNPCGroup.UpdateVisible. When it is false, NpcVisibleSentence
    /// hides the NPC without projecting it.
    /// </summary>
    protected bool m_bISVisible;
    public bool GetMustVisible()
    {
        return m_bMustVisible;
    }
    /// <summary>
    /// Forces the NPC visible and restarts the timer that FixedUpdate ends after three seconds.
    /// </summary>
    public void SetMustVisible(bool bIS)
    {
        m_bMustVisible = bIS;
        m_fMustVisibleTimer = 0f;
    }

    public void SetISVisible(bool bIS)
    {
        m_bISVisible = bIS;
    }

    public bool GetVisible()
    {
        return m_bVisible;
    }

    public bool GetDesdRiging()
    {
        return m_bNpcDeadRighing;
    }

    public Vector3 GetWayPoint()
    {
        return m_vWaypoint;
    }

    public enNpcType GetNpcType()
    {
        return m_enType;
    }

    public void SetDead(bool bDead)
    {
        m_bIsDead = bDead;
    }

    public virtual void SetCollDead()
    {

    }

    public void Clear()
    {
    }

    public bool ISDead()
    {
        return m_bIsDead;
    }

    public virtual void SetTargetActive(bool bActive)
    {
        // Dead or dying NPCs keep whatever target flag they had last.
        if (m_bIsDead || m_bNpcDeadRighing)
        {
            return;
        }
        m_bTargetActive = bActive;
    }

    public virtual void SelectionGroup(bool bActive)
    {

    }

    public virtual void SetActive(bool bActive)
    {

        // Activation does not show the NPC again. Visibility returns through NpcVisibleSentence.
        if (bActive == false)
        {
            SetAIActive(false);
            SetVisible(false);
        }


        m_bActive = bActive;
    }

    public virtual void SetVisible(bool bVisible)
    {
        // Returns early on no change, so the repeated checks every 0.1 s do not restart a fade in
        // progress.
        if (m_bVisible == bVisible)
            return;

        m_bVisible = bVisible;

        if (m_bVisible == true)
        {
            if (m_pNpcObject.GetComponent<MeshRenderer>() != null)
            {
                // The renderer is enabled only when the NPC becomes visible. Hiding leaves it on
                // until Update has faded alpha to 0.
                if (!m_bMustNotVisible)
                    m_pNpcObject.GetComponent<MeshRenderer>().enabled = bVisible;

                if (m_bVisible == false || m_pLight != null)
                {
                    m_pLight.SetActive(false);
                }
            }

        }

        // When shown, the effect object is switched on only if m_bParticleEffect is set. When
        // hidden, it is always switched off.
        if (m_pEffectObject != null)
        {
            if (m_bParticleEffect && bVisible)
                m_pEffectObject.SetActive(m_bParticleEffect);
            else if (!bVisible)
                m_pEffectObject.SetActive(bVisible);
        }

        // Alpha starts from the opposite end so Update fades in from transparent or out from
        // opaque.
        if (m_bVisible)
        {
            m_fAlpha = 0;
        }
        else
        {
            m_fAlpha = 255;
        }

    }

    public virtual void SetHitNPC(Vector3 vDir, Vector3 vPos, float fLength, bool bBomb, int iHit, int iType)
    {

    }

    public void SetAIActive(bool bActive)
    {
        m_bAIActive = bActive;
    }

    public GameObject GetObject()
    {
        return m_pNpcObject;
    }

    public Vector3 GetPos()
    {
        return m_pNpcObject.transform.position;
    }

    public void SetPos(Vector3 vPos)
    {
        m_pNpcObject.transform.position = vPos;
    }

    public virtual void SetNpc(GameObject pObj, enNpcType enType, int iGroupIndex, int iStageIndex, int iIndex, Vector3 vParentPos, Vector3 vWayPoint, int iAiIndex, bool bEvent)
    {

    }

    public Vector3 GetBoundBoxCenter()
    {
        return m_vBoundBoxCenter;
    }

    public virtual void NpcVisibleSentence()
    {
        //카메라와의 거리 및 player 프래스텀 체크
        if (m_bMustVisible)
        {
            SetVisible(true);
            return;
        }

        if (!m_bISVisible)
        {
            SetVisible(false);
            return;
        }

        // The NPC is visible when its projection lies strictly inside the screen and in front of
        // the camera (z > 0). A point at x = -5 or behind the camera fails the test.
        Vector3 vPos = Singleton<CInGameStageMgr>.Instance.GetMain3dCamera().GetObject().camera.WorldToScreenPoint(m_pNpcObject.transform.position);

        if (vPos.x < Screen.width && vPos.x > 0 && vPos.y < Screen.height && vPos.y > 0 && vPos.z > 0)
        {
            SetVisible(true);
        }
        else
        {
            // Off the main screen, an NPC can still count as visible when the render-target camera
            // has a target. The projection must then fall inside a 256 by 256 area of that camera.
            if (Singleton<CInGameStageMgr>.Instance.GetRenderTargetCamera().GetTarget())
            {
                Vector3 rtPos = Singleton<CInGameStageMgr>.Instance.GetRTCameraObject().camera.WorldToScreenPoint(m_pNpcObject.transform.position);
                if (rtPos.x < 256 && rtPos.x > 0 && rtPos.y < 256 && rtPos.y > 0 && rtPos.z > 0)
                {
                    SetVisible(true);
                    return;
                }
                else
                {
                    SetVisible(false);
                    return;
                }
            }
            else
            {
                SetVisible(false);
            }
        }
    }

    public virtual void Update()
    {
        // Each frame, living NPCs that are not static or dying and are closer than
        // g_fRadarNpcDIstance to the player are sent to the radar with their distance.
        if (!m_bStatic && !m_bIsDead && !m_bNpcDeadRighing)
        {
            float fLength = Vector3.Distance(GetObject().transform.position, Singleton<CInGameStageMgr>.Instance.GetMyChar().GetTransForm().position);

            if (fLength < GlobalData.g_fRadarNpcDIstance)
            {
                    Singleton<CInGameStageMgr>.Instance.GetUserInteface().GetInGameRadarDot().AddNpcPosition(this, fLength);
            }
        }


        // Alpha rises 512 per second on a 0 to 255 scale and is written to the material as a
        // fraction. At 60 fps that is about 8.5 per frame, so a full fade takes about 30 frames.
        // The object must have a MeshRenderer.
        if (m_bVisible && (int)m_fAlpha != 255)
        {
            m_fAlpha += (Time.deltaTime * 512);

            if (m_fAlpha >= 255)
            {
                m_fAlpha = 255;

            }

            Color color = m_pNpcObject.GetComponent<MeshRenderer>().material.color;
            color.a = (m_fAlpha / 255);

            m_pNpcObject.GetComponent<MeshRenderer>().material.color = color;
        }

        // Fading out uses the same rate. The renderer is disabled once alpha reaches 0.
        if (!m_bVisible && m_fAlpha != 0)
        {
            m_fAlpha -= (Time.deltaTime * 512);

            if (m_fAlpha <= 0)
            {

                m_pNpcObject.GetComponent<MeshRenderer>().enabled = false;
                m_fAlpha = 0;
            }
            Color color = m_pNpcObject.GetComponent<MeshRenderer>().material.color;
            color.a = (m_fAlpha / 255);
            m_pNpcObject.GetComponent<MeshRenderer>().material.color = color;
        }

        if (Singleton<CInGameStageMgr>.Instance.m_iNight == 1)
        {
            // The timer keeps counting while the NPC is hidden, so the first toggle after it
            // becomes visible can happen at once.
            m_fLightTimer += Time.deltaTime;

            if (m_bVisible && m_pLight != null && m_fLightTimer > 1.0)
            {
                m_fLightTimer = 0.0f;
                m_bLightVisible = !m_bLightVisible;
                m_pLight.SetActive(m_bLightVisible);
            }
        }
    }

    public void FixedUpdate()
    {
        // Forced visibility is measured in FixedUpdate time.
        if (m_bMustVisible)
        {
            m_fMustVisibleTimer += Time.deltaTime;
            if (m_fMustVisibleTimer > 3.0f)
            {
                m_bMustVisible = false;
                m_fMustVisibleTimer = 0f;
            }
        }

        if (!m_bMustVisible && m_bNpcEventUnit)
        {

            m_fMustVisibleTimer += Time.deltaTime;
            float fDis = Vector3.Distance(Singleton<CInGameStageMgr>.Instance.GetMain3dCamera().GetTransForm().position, m_pNpcObject.rigidbody.position);

        }


    }

    //이펙트 비활성화 오브젝트
    protected GameObject m_pEffectObject;

    /// <summary>
    /// Decides whether SetVisible switches the effect object on when the NPC is shown.
    /// </summary>
    protected bool m_bParticleEffect;

    /// <summary>
    /// When set, SetVisible leaves the MeshRenderer disabled even when the NPC becomes visible.
    /// </summary>
    protected bool m_bMustNotVisible;

    protected bool m_bMustNotVisibleReady;


    protected GameObject m_pLight;
    protected float m_fLightTimer;
    protected bool m_bLightVisible;


    protected bool m_bMustVisible;
    protected float m_fMustVisibleTimer;
    /// <summary>
    /// Kept on a 0 to 255 scale and divided by 255 only when written to the material color.
    /// </summary>
    protected float m_fAlpha;

    public GameObject m_pHPBar;

    protected int m_iEventBillboardIndex = -1;

    protected int m_iNpcPoint;// NPC마다 처치시 점수 넣기(스테이지 클리어 한 후 보스 해치)


}
