/*
 * Drives one Unity camera object through a set of modes held in m_enCameraType, and UpdateCamera
 * runs the matching per-frame method. Setters such as SetCameraType, SetTargetBomb, SetCharThird
 * and SetDeadFallTerrainColl change the mode, while the FOV-transition and turbo updates switch
 * the mode back themselves when their timers run out. The chase modes build a goal point from the
 * position and direction given to SetCameraPos plus distances read from the camera tables, then
 * ease the camera toward it. The bomb, third-person and dead-fall modes instead hand two distance
 * values to m_pThirdCamera and let it follow a transform. The field of view lives in the integer
 * m_iFov and is copied to the camera at the end of every UpdateCamera call.
 */
using UnityEngine;

class CMain3dCamera
{
    /// <summary>
    /// Mode that UpdateCamera dispatches on. enCT_LEFT and enCT_RIGHT have no case there, so in
    /// those modes only the field-of-view copy runs each frame.
    /// </summary>
    public enum enCameraType
    {
        enCT_CHAR_BACK,
        enCT_CHAR_THIRD,
        enCT_NPC,
        enCT_BOMB,
        enCT_LEFT,
        enCT_RIGHT,
        enCT_CHAR_FOV,
        /// <summary>
        /// Eases from the FOV view back to the chase view and then becomes enCT_CHAR_BACK;
        /// enCT_CHANGE_FOV_TO goes the other way and ends in enCT_CHAR_FOV.
        /// </summary>
        enCT_CHANGE_TO_FOV,
        enCT_CHANGE_FOV_TO,
        enCT_TURBO,
        enCT_DEAD_FALL,
    }
    public enum enBombCameraType
    {
        enBT_CAMERATYPE_1,
        enBT_CAMERATYPE_2,
        enBT_CAMERATYPE_3,
    }
    /// <summary>
    /// Values 1 to 3 are animated by UpdateCamera_DeadFall. END and NONE have no case there, so the
    /// distance stops changing while the third-person follow goes on; NONE is the reset value set
    /// by SetCamera.
    /// </summary>
    public enum enDeadFallCameraType
    {
        enDEADFALL_CAMERATYPE_1,
        enDEADFALL_CAMERATYPE_2,
        enDEADFALL_CAMERATYPE_3,
        enDEADFALL_CAMERATYPE_END,
        enDEADFALL_CAMERATYPE_NONE,
    }
    //-----------------------------------------

    int m_iBombCameraType;
    int m_iBombCameraSceneType;
    enDeadFallCameraType m_enDeadFallCameraType;
    enCameraType m_enCameraType;
	GameObject m_pCamera;
    /// <summary>
    /// m_vPos is moved by SetDirCamera, SetPitch and SetYaw, but only SetStartPoint writes it to
    /// the transform.
    /// </summary>
    Vector3 m_vPos = new Vector3(640, 100, 400);			// Position				
    Vector3 m_vRot = new Vector3(0, 0, 0);			// Rotation				
    Vector3 m_vLook = new Vector3(0, 0, 0);			// Look At				
    /// <summary>
    /// Per-frame input from SetCameraPos. The chase updates scale m_vTargetDir in place, so the
    /// stored direction is consumed by each update.
    /// </summary>
    Vector3 m_vTargetDir = new Vector3(0, 0, 0);
    Vector3 m_vTargetPos = new Vector3(640, 100, 400);
    Vector3 m_vRight = new Vector3(0, 0, 0);         // Right Vector
    Vector3 m_vUp = new Vector3(0, 0, 0);            // Up vector
    /// <summary>
    /// The pair passed to SetCameraDistance while in bomb mode, x as the first argument and y as
    /// the second.
    /// </summary>
    Vector2 m_vHighlightBomb;
    CFireObjectBase m_pHighlightBomp;
    CThirdPersonCameraCS m_pThirdCamera;

    //카메라 회피 벡터
    float m_fAvoidTimer;
    float m_fMoveCameraLR;

    //충격관련
    bool m_bPikkak;
    float m_fPikkakTimer;

    //폭탄 카메라
    float m_fBomTimer;

    //Fov
    int m_iFov;
    int m_iCurFov;
    float m_fChangeFovTimer;
    float m_fCameraDistance;
    /// <summary>
    /// Speed-dependent chase distance, negative when the table distance is positive. The back,
    /// return-from-FOV and turbo updates recompute it, and UpdateCamera_Change_Fov_To uses it as
    /// its lerp start.
    /// </summary>
    float m_fCurCameraDIstance;
    float m_fThirdCameraTimer;
    float m_fCurDistanceSpeed;

    //피깍
    float m_fHitTimer;
    bool m_bHit;
    Vector2 m_vDeadFallCameraDistance;

    /// <summary>
    /// Accumulated angles in radians, because Mathf.Sin and Mathf.Cos take radians.
    /// </summary>
    float m_fPitch;
    float m_fYaw;

    /// <summary>
    /// Both FOV fields are read before SetCamera runs, because SetCamera writes m_iFov into the
    /// camera's fieldOfView.
    /// </summary>
    public CMain3dCamera(string szName)
    {
        m_iFov = Singleton<GlobalTableMgr>.Instance.GetCameraTableMgr().GetNorCamera().m_iFov;
        m_iCurFov = Singleton<GlobalTableMgr>.Instance.GetCameraTableMgr().GetNorCamera().m_iFov;        
		SetCamera(szName);
    }

    /// <summary>
    /// Returns the applied value m_iFov, not the lerp start m_iCurFov.
    /// </summary>
    public int GetCurFov()
    {
        return m_iFov;
    }
    /// <summary>
    /// Types 1 and 2 enter dead-fall mode and attach the third-person camera to the player at
    /// distance (2, 1). Type 3 only restarts the timer and sets its start distance, leaving the
    /// mode and follow target as they were. Other values do nothing.
    /// </summary>
    public void SetDeadFallTerrainColl(enDeadFallCameraType enType)
    {
        switch (enType)
        {
            case enDeadFallCameraType.enDEADFALL_CAMERATYPE_1:
                {
                    m_pThirdCamera.SetCameraDistance(2, 1);
                    m_vDeadFallCameraDistance = new Vector2(2, 1);
                    m_enDeadFallCameraType = enDeadFallCameraType.enDEADFALL_CAMERATYPE_1;
                    m_enCameraType = enCameraType.enCT_DEAD_FALL;
                    m_pThirdCamera.Set(Singleton<CInGameStageMgr>.Instance.GetMyChar().GetTransForm(), m_pCamera.camera);
                    m_fThirdCameraTimer = 0;
                }
                break;
            case enDeadFallCameraType.enDEADFALL_CAMERATYPE_2:
                {
                    m_pThirdCamera.SetCameraDistance(2, 1);
                    m_vDeadFallCameraDistance = new Vector2(2, 1);
                    m_enDeadFallCameraType = enDeadFallCameraType.enDEADFALL_CAMERATYPE_2;
                    m_enCameraType = enCameraType.enCT_DEAD_FALL;
                    m_pThirdCamera.Set(Singleton<CInGameStageMgr>.Instance.GetMyChar().GetTransForm(), m_pCamera.camera);
                    m_fThirdCameraTimer = 0;
                }
                break;
            case enDeadFallCameraType.enDEADFALL_CAMERATYPE_3:
                {                    
                    m_vDeadFallCameraDistance = new Vector2(2, 1);
                    m_enDeadFallCameraType = enDeadFallCameraType.enDEADFALL_CAMERATYPE_3;
                    m_fThirdCameraTimer = 0;
                }
                break;
        }
    }
    /// <summary>
    /// Restarts the hit shake from zero even if one is already playing.
    /// </summary>
    public void SetHit()
    {
        m_bHit = true; 
        m_fHitTimer = 0;
    }
    /// <summary>
    /// Switches to a third-person orbit around the player at distance (5, 1). Unlike SetCameraType,
    /// this has no dead-fall guard, so it also replaces a dead-fall view.
    /// </summary>
    public void SetCharThird()
    {
        m_enCameraType = enCameraType.enCT_CHAR_THIRD;
        m_pThirdCamera.SetCameraDistance(5, 1);
        m_pThirdCamera.Set(Singleton<CInGameStageMgr>.Instance.GetMyChar().GetTransForm(), m_pCamera.camera);
    }

    /// <summary>
    /// Random.Range with int arguments excludes the maximum, so the first draw is 0, 1 or 2. A draw
    /// of 0 or 1 becomes type 0, with a 2/3 chance. A draw of 2 becomes 1 + Random.Range(0, 2), so
    /// types 1 and 2 each have a 1/6 chance. Each type gets its own start distance before the
    /// third-person camera is pointed at the bomb.
    /// </summary>
    public void SetTargetBomb(CFireObjectBase pBomb)
    {
        m_iBombCameraType = Random.Range(0, 3);
        m_iBombCameraSceneType = 0;
        if (m_iBombCameraType < 2)
        {
            m_iBombCameraType = 0;
        }
        else
        {
            m_iBombCameraType = 1 + Random.Range(0, 2);
        }
        m_pHighlightBomp = pBomb;
        m_enCameraType = enCameraType.enCT_BOMB;
        switch (m_iBombCameraType)
        {
            case 0:
                m_vHighlightBomb = new Vector2(8, 8);
                break;
            case 1:
                m_vHighlightBomb = new Vector2(2, -5);
                break;
            case 2:
                m_vHighlightBomb = new Vector2(8, -5);
                break;
        }
        m_pThirdCamera.SetCameraDistance(m_vHighlightBomb.x, m_vHighlightBomb.y);
        m_pThirdCamera.Set(m_pHighlightBomp.GetTransform(), m_pCamera.camera);
        m_fBomTimer = 0;
    }

    /// <summary>
    /// Only the bomb currently followed can end the close-up, and only while it is shown. Other
    /// indices, or a crash view that took over, return false and leave the time scale alone.
    /// </summary>
    public bool SetTargetBombExit(int iIndex)
    {
        if (m_pHighlightBomp != null && m_pHighlightBomp.GetIndex() == iIndex && m_enCameraType == enCameraType.enCT_BOMB)
        {
            Time.timeScale = 1.0f;
            m_pHighlightBomp = null;
            m_enCameraType = enCameraType.enCT_CHAR_BACK;            
            return true;
        }
        return false;
    }
    /// <summary>
    /// Only the followed bomb triggers slow motion. Time.timeScale drops to the table's bullet-time
    /// scale, and a queued animation event restores it through
    /// OnDelegateUIAnimateEventBulletTimeExit when it finishes. The camera mode is not changed
    /// here.
    /// </summary>
    public void SetExplosionBomb(int iIndex)
    {
        if (m_pHighlightBomp != null && m_pHighlightBomp.GetIndex() == iIndex)
        {
            NorCameraTbl pCameraTbl = Singleton<GlobalTableMgr>.Instance.GetCameraTableMgr().GetNorCamera();
            Time.timeScale = pCameraTbl.m_fBulletTimeScale;
            CAnimationEventBase pAni = new CAnimationEventBase();
            pAni.AddEvent(new Vector2(1, 0), new Vector2(1, 0), CAnimationEventBase.enAnimationType.enANITYPE_SIN, null, 1, 5, pCameraTbl.m_fBulletTime);
            pAni.SetAnimateDoneDelegate(OnDelegateUIAnimateEventBulletTimeExit);
            Singleton<CUIAnimationEventMgr>.Instance.AddEvent(pAni);
        }
    }
    /// <summary>
    /// Both parameters are ignored; the signature only has to match the done delegate.
    /// </summary>
    public void OnDelegateUIAnimateEventBulletTimeExit(CUIBase p, int iIndex)
    {
        Time.timeScale = 1.0f;
    }
    public GameObject GetObject()
    {
        return m_pCamera;
    }
	public Transform GetTransForm()
	{
		return m_pCamera.transform;
	}
    
    /// <summary>
    /// Starts the light shake from zero for any collider; the argument is not read.
    /// </summary>
    public void CollisionNPCAttackHit(Collider Other)
    {
        m_bPikkak = true;
        m_fPikkakTimer = 0;
    }

    /// <summary>
    /// The early return keeps repeated calls with the same state from restarting the shake timer.
    /// Turning the shake on or off both reset the timer.
    /// </summary>
    public void SetShakeCamera(bool bSHake)
    {
        if (m_bPikkak == bSHake)
            return;
        m_bPikkak = bSHake;
        m_fPikkakTimer = 0;
    }

    /// <summary>
    /// Dead-fall is sticky, and asking for the current mode is a no-op. Turbo is entered only from
    /// the back mode; it resets both FOV fields to the table value. Requests for the back or FOV
    /// views become transitions. For example, asking for CHAR_BACK while in CHAR_FOV gives
    /// CHANGE_TO_FOV, which after the table's lerp time becomes CHAR_BACK. Asking for CHAR_BACK
    /// during CHANGE_TO_FOV, or CHAR_FOV during CHANGE_FOV_TO, falls to the else branch and jumps
    /// straight to the end mode.
    /// </summary>
    public void SetCameraType(enCameraType enType)
    {
        if (m_enCameraType == enCameraType.enCT_DEAD_FALL)
            return;

        if (m_enCameraType != enType)
        {
            if (m_enCameraType == enCameraType.enCT_CHAR_BACK && enType == enCameraType.enCT_TURBO)
            {
                m_enCameraType = enCameraType.enCT_TURBO;
                NorCameraTbl pCameraTbl = Singleton<GlobalTableMgr>.Instance.GetCameraTableMgr().GetNorCamera();
                m_iCurFov = pCameraTbl.m_iFov;
                m_iFov = pCameraTbl.m_iFov;
                m_fChangeFovTimer = 0;
                return;
            }
            if (m_enCameraType != enCameraType.enCT_CHAR_BACK && enType == enCameraType.enCT_TURBO)
                return;

            if (enType == enCameraType.enCT_CHAR_BACK && m_enCameraType == enCameraType.enCT_CHANGE_FOV_TO)
            {
                m_enCameraType = enCameraType.enCT_CHANGE_TO_FOV;
            }
            else if (enType == enCameraType.enCT_CHAR_FOV && m_enCameraType == enCameraType.enCT_CHANGE_TO_FOV)
            {
                m_enCameraType = enCameraType.enCT_CHANGE_FOV_TO;
            }
            else if (enType == enCameraType.enCT_CHAR_BACK && m_enCameraType == enCameraType.enCT_CHAR_FOV)
            {
                m_enCameraType = enCameraType.enCT_CHANGE_TO_FOV;
            }
            else if (enType == enCameraType.enCT_CHAR_FOV && m_enCameraType == enCameraType.enCT_CHAR_BACK)
            {
                m_enCameraType = enCameraType.enCT_CHANGE_FOV_TO;
            }
            else
            {
                m_enCameraType = enType;
            }
            // Records the FOV reached so far as the new lerp start, so a reversed transition
            // starts from where the previous one stopped.
            m_iCurFov = m_iFov;
            m_fChangeFovTimer = 0;
        }        
    }
	/// <summary>
	/// The update methods multiply m_vTargetDir in place, so a fresh direction must be set before
	/// every UpdateCamera call or the offset compounds from frame to frame.
	/// </summary>
	public void SetCameraPos(Vector3 vDir, Vector3 vPos)
	{
		m_vTargetDir = vDir;
		m_vTargetPos = vPos;
	}
	public Vector3 GetCameraPos()
	{
		return m_vPos;
	}
    /// <summary>
    /// Type 0 shifts the goal point +1 along world x and type 1 shifts it -1; any other value is
    /// ignored. Either shift restarts the 1-second avoid timer.
    /// </summary>
    public void SetCameraAvoid(int iType)
    {
        switch (iType)
        {
            case 0:
                m_fAvoidTimer = 0;
                m_fMoveCameraLR = 1;
                break;
            case 1:
                m_fAvoidTimer = 0;
                m_fMoveCameraLR = -1;
                break;
        }
    }
	//************************
	// Method:     SetCamera
	// Returns:    void
	// Commont:    카메라만 가져오는 초기화
	//*************************
	public void SetCamera(string szName)
	{
		// The named object must exist and carry a Camera component, because m_pCamera.camera is
		// used further down.
		m_pCamera = GameObject.Find(szName);
        m_enCameraType = enCameraType.enCT_CHAR_BACK;
        // A new third-person camera is made on every call, so re-initialising drops any distance
        // or target set earlier. m_bHit and the FOV fields are not reset here.
        m_pThirdCamera = new CThirdPersonCameraCS();
        m_iBombCameraType = 0;
        m_iBombCameraSceneType = 0;
        m_enCameraType = enCameraType.enCT_CHAR_BACK;
        m_vPos = new Vector3(640, 100, 400);			// Position				
        m_vRot = new Vector3(0, 0, 0);			// Rotation				
        m_vLook = new Vector3(0, 0, 0);			// Look At				
        m_vTargetDir = new Vector3(0, 0, 0);
        m_vTargetPos = new Vector3(640, 100, 400);
        //카메라 회피 벡터
        m_fAvoidTimer = 0;
        m_fMoveCameraLR = 0;

        //충격관련
        m_bPikkak = false;
        m_fPikkakTimer = 0;

        //폭탄 카메라
        m_fBomTimer = 0;
        m_pCamera.camera.fieldOfView = m_iFov;
        m_enDeadFallCameraType = enDeadFallCameraType.enDEADFALL_CAMERATYPE_NONE;
    }

    /// <summary>
    /// Progress is t = timer / lerpTime, and Mathf.Lerp clamps t at 1. For example, with lerpTime
    /// 0.5 and timer 0.25, t is 0.5, so an FOV going from 60 to 40 is at 50. The heading is copied
    /// from the character and then pitched about the camera's local x by an angle rising from 0 to
    /// the table's m_fDegree.
    /// </summary>
    public void UpdateCamera_Change_Fov_To(float fElapsedTime)
    {
        FovCameraTbl pFovCameraTbl = Singleton<GlobalTableMgr>.Instance.GetCameraTableMgr().GetFovCamera();
        NorCameraTbl pCameraTbl = Singleton<GlobalTableMgr>.Instance.GetCameraTableMgr().GetNorCamera();

        m_fChangeFovTimer += fElapsedTime;

        m_iFov = (int)Mathf.Lerp(m_iCurFov, pFovCameraTbl.m_iFov, m_fChangeFovTimer * 1 / pFovCameraTbl.m_fLerpTime);

        m_vTargetDir *= -Mathf.Lerp(m_fCurCameraDIstance, pFovCameraTbl.m_fCameraDIstance, m_fChangeFovTimer * 1 / pFovCameraTbl.m_fLerpTime);
        Vector3 vNovCameraPos = new Vector3(m_vTargetPos.x, m_vTargetPos.y + pFovCameraTbl.m_fHeightDistance, m_vTargetPos.z);
        vNovCameraPos = vNovCameraPos + m_vTargetDir;

        Vector3 vT = vNovCameraPos - m_pCamera.transform.position;
        vT = vT.normalized;
		Vector3 vDir = Vector3.Slerp(m_pCamera.transform.forward, vT, fElapsedTime * pFovCameraTbl.m_fRotSpeed);
        m_pCamera.transform.forward = Singleton<CInGameStageMgr>.Instance.GetMyChar().GetObject().transform.forward;
        m_pCamera.transform.rotation *= Quaternion.Euler(Mathf.Lerp(0, pFovCameraTbl.m_fDegree, m_fChangeFovTimer * 1 / pFovCameraTbl.m_fLerpTime), 0, 0);

        Vector3 vCurPos = Vector3.Slerp(m_pCamera.transform.position, vNovCameraPos, fElapsedTime * pFovCameraTbl.m_fPosSpeed);
        m_pCamera.transform.position = vCurPos;

        // When the time is up, the FOV snaps to the table value so that integer truncation in the
        // lerp leaves no gap, and the mode becomes enCT_CHAR_FOV.
        if (m_fChangeFovTimer >= pFovCameraTbl.m_fLerpTime)
        {
            m_fChangeFovTimer = 0;
            m_iFov = pFovCameraTbl.m_iFov;
            m_iCurFov = m_iFov;
            m_enCameraType = enCameraType.enCT_CHAR_FOV;
        }
    }
    public void UpdateCamera_Change_To_Fov(float fElapsedTime)
    {
        FovCameraTbl pFovCameraTbl = Singleton<GlobalTableMgr>.Instance.GetCameraTableMgr().GetFovCamera();
        NorCameraTbl pCameraTbl = Singleton<GlobalTableMgr>.Instance.GetCameraTableMgr().GetNorCamera();
        // Distance and height grow with speed above the aircraft minimum. For example, with base
        // distance 5, speed 30, minimum 20 and m_fSpeedPerDistance 5, the distance is -5 - 10/5 =
        // -7.
        m_fCurDistanceSpeed = CMyChar.m_fCurSpeed - Singleton<CInGameStageMgr>.Instance.GetMyChar().GetAirCraftTbl().m_fMinSpeed;
        m_fCurCameraDIstance = -pCameraTbl.m_fCameraDIstance - m_fCurDistanceSpeed / pCameraTbl.m_fSpeedPerDistance;

        m_fChangeFovTimer += fElapsedTime;

        m_iFov = (int)Mathf.Lerp(m_iCurFov, pCameraTbl.m_iFov, m_fChangeFovTimer * 1 / pCameraTbl.m_fLerpTime);

        m_vTargetDir *= -Mathf.Lerp(pFovCameraTbl.m_fCameraDIstance, m_fCurCameraDIstance, m_fChangeFovTimer * 1 / pCameraTbl.m_fLerpTime);
        Vector3 vNovCameraPos = new Vector3(m_vTargetPos.x, m_vTargetPos.y + pCameraTbl.m_fCameraHeight + m_fCurDistanceSpeed / pCameraTbl.m_fHeightPerDistance, m_vTargetPos.z);
        vNovCameraPos = vNovCameraPos + m_vTargetDir;

        Vector3 vCurPos = Vector3.Lerp(m_pCamera.transform.position, vNovCameraPos, fElapsedTime * pCameraTbl.m_fPosSpeed);
        m_pCamera.transform.position = vCurPos;

        Vector3 vT = vNovCameraPos - m_pCamera.transform.position;
        vT = vT.normalized;
		// The rotation eases toward the character's forward at twice the table rotation speed, the
		// same as in the back mode, so the hand-over at the end does not jump.
		Vector3 vDir = Vector3.Lerp(m_pCamera.transform.forward, Singleton<CInGameStageMgr>.Instance.GetMyChar().GetTransForm().forward, fElapsedTime * pCameraTbl.m_fRotSpeed * 2);
        m_pCamera.transform.forward = vDir;

        if (m_fChangeFovTimer >= pCameraTbl.m_fLerpTime)
        {
            m_fChangeFovTimer = 0;
            m_iFov = pCameraTbl.m_iFov;
            m_iCurFov = m_iFov;
            m_enCameraType = enCameraType.enCT_CHAR_BACK;
        }
    }

    /// <summary>
    /// Steady FOV view at the fixed table distance and height, with its heading and pitch rebuilt
    /// every frame. The shake timer advances here, but no shake offset is applied in this mode.
    /// </summary>
    public void UpdateCamera_Char_Fov(float fElapsedTime)
    {
        FovCameraTbl pFovCameraTbl = Singleton<GlobalTableMgr>.Instance.GetCameraTableMgr().GetFovCamera();
        NorCameraTbl pCameraTbl = Singleton<GlobalTableMgr>.Instance.GetCameraTableMgr().GetNorCamera();

        m_vTargetDir *= -pFovCameraTbl.m_fCameraDIstance;
        Vector3 vNovCameraPos = new Vector3(m_vTargetPos.x, m_vTargetPos.y + pFovCameraTbl.m_fHeightDistance, m_vTargetPos.z);
        vNovCameraPos = vNovCameraPos + m_vTargetDir;

        Vector3 vT = vNovCameraPos - m_pCamera.transform.position;
        vT = vT.normalized;
        Vector3 vDir = Vector3.Slerp(m_pCamera.transform.forward, vT, fElapsedTime * pFovCameraTbl.m_fRotSpeed);
        m_pCamera.transform.forward = Singleton<CInGameStageMgr>.Instance.GetMyChar().GetObject().transform.forward;
        m_pCamera.transform.rotation *= Quaternion.Euler(pFovCameraTbl.m_fDegree, 0, 0);

        Vector3 vCurPos = Vector3.Slerp(m_pCamera.transform.position, vNovCameraPos, fElapsedTime * pFovCameraTbl.m_fPosSpeed);
        m_pCamera.transform.position = vCurPos;

        if (m_bPikkak == true)
            m_fPikkakTimer += Time.deltaTime;
    }

    /// <summary>
    /// Main chase view. The position moves a fraction fElapsedTime * m_fPosSpeed of the remaining
    /// gap each frame; for example, with m_fPosSpeed 5 at 0.02 s that is 10%.
    /// </summary>
    public void UpdateCamera_Char_Back(float fElapsedTime)
    {
        FovCameraTbl pFovCameraTbl = Singleton<GlobalTableMgr>.Instance.GetCameraTableMgr().GetFovCamera();
        NorCameraTbl pCameraTbl = Singleton<GlobalTableMgr>.Instance.GetCameraTableMgr().GetNorCamera();
        m_fCurDistanceSpeed = CMyChar.m_fCurSpeed - Singleton<CInGameStageMgr>.Instance.GetMyChar().GetAirCraftTbl().m_fMinSpeed;
        m_fCurCameraDIstance = -pCameraTbl.m_fCameraDIstance - m_fCurDistanceSpeed / pCameraTbl.m_fSpeedPerDistance;

        m_vTargetDir *= m_fCurCameraDIstance;
        Vector3 vNovCameraPos = new Vector3(m_vTargetPos.x + m_fMoveCameraLR, m_vTargetPos.y + pCameraTbl.m_fCameraHeight + m_fCurDistanceSpeed / pCameraTbl.m_fHeightPerDistance, m_vTargetPos.z);
        vNovCameraPos = vNovCameraPos + m_vTargetDir;

        Vector3 vCurPos = Vector3.Lerp(m_pCamera.transform.position, vNovCameraPos, fElapsedTime * pCameraTbl.m_fPosSpeed);
        m_pCamera.transform.position = vCurPos;

        Vector3 vT = vNovCameraPos - m_pCamera.transform.position;
        vT = vT.normalized;
		Vector3 vDir = Vector3.Lerp(m_pCamera.transform.forward, Singleton<CInGameStageMgr>.Instance.GetMyChar().GetTransForm().forward, fElapsedTime * pCameraTbl.m_fRotSpeed * 2);
        m_pCamera.transform.forward = vDir;

        if (m_fMoveCameraLR != 0)
        {
            m_fAvoidTimer += fElapsedTime;
            if (m_fAvoidTimer > 1.0f)
            {
                m_fMoveCameraLR = 0;
            }
        }

        // Light shake is sin(t*40)/40, about 0.025 units on x and y together at about 6.4 Hz. It
        // is timed with Time.deltaTime rather than fElapsedTime.
        if (m_bPikkak == true)
        {
            m_fPikkakTimer += Time.deltaTime;
            m_pCamera.transform.position = new Vector3(vCurPos.x + (float)System.Math.Sin(m_fPikkakTimer * 40) / 40, vCurPos.y + (float)System.Math.Sin(m_fPikkakTimer * 40) / 40, vCurPos.z);
        }

        // Hit shake is sin(t*20)/10, about 0.1 units at about 3.2 Hz. It is applied after the
        // light shake and also starts from vCurPos, so while both are on the hit offset replaces
        // the light one.
        if (m_bHit == true)
        {
            m_fHitTimer += fElapsedTime;
            m_pCamera.transform.position = new Vector3(vCurPos.x + (float)System.Math.Sin(m_fHitTimer * 20) / 10, vCurPos.y + (float)System.Math.Sin(m_fHitTimer * 20) / 10, vCurPos.z);

            if (m_fHitTimer > 0.8f)
                m_bHit = false;
        }
    }

    /// <summary>
    /// The third-person camera follows the player transform every frame, using the distance last
    /// given to it.
    /// </summary>
    public void UpdateCamera_Char_THIRD(float fElapsedTime)
    {
		m_pThirdCamera.LateUpdate(Singleton<CInGameStageMgr>.Instance.GetMyChar().GetTransForm());
    }

    public void UpdateCamera_Npc(float fElapsedTime)
    {
    }

    /// <summary>
    /// Each bomb type is a short sequence of distance goals eased toward with Vector2.Lerp. The
    /// step advances after its time threshold, and the timer is reset at each step, so type 0
    /// changes after 1 s and types 1 and 2 change after 0.5 s and again after another 0.5 s. The
    /// last step holds. SetTargetBombExit clears the bomb only while leaving this mode, so this
    /// method does not run with the bomb cleared by that path.
    /// </summary>
    public void UpdateCamera_Bomb(float fElapsedTime)
    {
        m_fBomTimer += fElapsedTime;
        switch (m_iBombCameraType)
        {
            case 0:
                switch (m_iBombCameraSceneType)
                {
                    case 0:
                        // With t = fElapsedTime * 1.5, each frame closes that share of the gap;
                        // for example, 3% at 0.02 s, so the goal is approached but not reached
                        // exactly.
                        m_vHighlightBomb = Vector2.Lerp(m_vHighlightBomb, new Vector2(12f, 25f), fElapsedTime * 1.5f);
                        if (m_fBomTimer >= 1.0f)
                        {
                            m_fBomTimer = 0;
                            m_iBombCameraSceneType++;
                        }
                        break;
                    case 1:
                        m_vHighlightBomb = Vector2.Lerp(m_vHighlightBomb, new Vector2(5, 25), fElapsedTime * 1.5f);
                        break;
                }
                break;
            case 1:
                switch (m_iBombCameraSceneType)
                {
                    case 0:
                        m_vHighlightBomb = Vector2.Lerp(m_vHighlightBomb, new Vector2(7f, -5f), fElapsedTime * 2.5f);
                        if (m_fBomTimer >= 0.5f)
                        {
                            m_fBomTimer = 0;
                            m_iBombCameraSceneType++;
                        }
                        break;
                    case 1:
                        m_vHighlightBomb = Vector2.Lerp(m_vHighlightBomb, new Vector2(7, 10), fElapsedTime * 2.5f);
                        if (m_fBomTimer >= 0.5f)
                        {
                            m_fBomTimer = 0;
                            m_iBombCameraSceneType++;
                        }
                        break;
                    case 2:
                        m_vHighlightBomb = Vector2.Lerp(m_vHighlightBomb, new Vector2(10, 25), fElapsedTime * 1.5f);
                        break;
                }
                break;
            case 2:
                switch (m_iBombCameraSceneType)
                {
                    case 0:
                        m_vHighlightBomb = Vector2.Lerp(m_vHighlightBomb, new Vector2(7, 10), fElapsedTime * 2.5f);
                        if (m_fBomTimer >= 0.5f)
                        {
                            m_fBomTimer = 0;
                            m_iBombCameraSceneType++;
                        }
                        break;
                    case 1:
                        m_vHighlightBomb = Vector2.Lerp(m_vHighlightBomb, new Vector2(4, 5), fElapsedTime * 2.5f);
                        if (m_fBomTimer >= 0.5f)
                        {
                            m_fBomTimer = 0;
                            m_iBombCameraSceneType++;
                        }
                        break;
                    case 2:
                        m_vHighlightBomb = Vector2.Lerp(m_vHighlightBomb, new Vector2(10f, 25f), fElapsedTime * 1.5f);
                        break;
                }
                break;
        }
        m_pThirdCamera.SetCameraDistance(m_vHighlightBomb.x, m_vHighlightBomb.y);
        m_pThirdCamera.LateUpdate(m_pHighlightBomp.GetObject().transform);
    }

    /// <summary>
    /// The timer runs three times as fast, so the effect lasts about a third of a second. The FOV
    /// is base - (int)(sin(3.14*t)*20), so with a base of 60 it bottoms at 41 near t = 0.5 because
    /// of truncation and is back at the base when t reaches 1.
    /// </summary>
    public void UpdateCamera_Turbo(float fElapsedTime)
    {
        NorCameraTbl pCameraTbl = Singleton<GlobalTableMgr>.Instance.GetCameraTableMgr().GetNorCamera();

        m_fChangeFovTimer += fElapsedTime * 3;

        m_iFov = pCameraTbl.m_iFov - (int)(Mathf.Sin(3.14f * m_fChangeFovTimer) * 20f);

        m_fCurDistanceSpeed = CMyChar.m_fCurSpeed - Singleton<CInGameStageMgr>.Instance.GetMyChar().GetAirCraftTbl().m_fMinSpeed;
        // The lerp factor here is the frame time, not the timer. For example, at 0.02 s with a
        // base distance of 5, only 0.3 of the base distance is used, and the speed term is added
        // on top.
        m_fCurCameraDIstance = -Mathf.Lerp(0, pCameraTbl.m_fCameraDIstance, fElapsedTime * 3) - m_fCurDistanceSpeed / pCameraTbl.m_fSpeedPerDistance;

        m_vTargetDir *= m_fCurCameraDIstance;
        Vector3 vNovCameraPos = new Vector3(m_vTargetPos.x + m_fMoveCameraLR, m_vTargetPos.y + pCameraTbl.m_fCameraHeight + m_fCurDistanceSpeed / pCameraTbl.m_fHeightPerDistance, m_vTargetPos.z);
        vNovCameraPos = vNovCameraPos + m_vTargetDir;

        Vector3 vCurPos = Vector3.Lerp(m_pCamera.transform.position, vNovCameraPos, fElapsedTime * pCameraTbl.m_fPosSpeed);
        m_pCamera.transform.position = vCurPos;

        Vector3 vT = vNovCameraPos - m_pCamera.transform.position;
        vT = vT.normalized;
		Vector3 vDir = Vector3.Lerp(m_pCamera.transform.forward, Singleton<CInGameStageMgr>.Instance.GetMyChar().GetTransForm().forward, fElapsedTime * pCameraTbl.m_fRotSpeed * 2);
        m_pCamera.transform.forward = vDir;

        if (m_fChangeFovTimer >= 1.0f)
        {
            m_fChangeFovTimer = 0;
            m_iFov = pCameraTbl.m_iFov;
            m_iCurFov = m_iFov;
            m_enCameraType = enCameraType.enCT_CHAR_BACK;
        }
    }

    /// <summary>
    /// Types 1 and 3 run for 2 seconds and then move to END; type 3 then also reports mission
    /// failure, and because the state has changed this happens once. Type 2 never ends on its own,
    /// and the clamped lerp holds it at (8, 8) after 4 seconds. The follow at the bottom runs in
    /// every dead-fall state, END and NONE included.
    /// </summary>
    public void UpdateCamera_DeadFall(float fElapsedTime)
    {
        switch (m_enDeadFallCameraType)
        {
            case enDeadFallCameraType.enDEADFALL_CAMERATYPE_1:
                {
                    m_fThirdCameraTimer += fElapsedTime;
                    // For example, after 1 second t is 0.5, so the distance is halfway from (2, 1)
                    // to (15, 2), which is (8.5, 1.5).
                    m_vDeadFallCameraDistance = Vector2.Lerp(new Vector2(2f, 1f), new Vector2(15f, 2f), m_fThirdCameraTimer / 2f);
                    m_pThirdCamera.SetCameraDistance(m_vDeadFallCameraDistance.x, m_vDeadFallCameraDistance.y);
                    if (m_fThirdCameraTimer >= 2f)
                    {
                        m_enDeadFallCameraType = enDeadFallCameraType.enDEADFALL_CAMERATYPE_END;
                    }
                }
                break;
            case enDeadFallCameraType.enDEADFALL_CAMERATYPE_2:
                {
                    m_fThirdCameraTimer += fElapsedTime;
                    m_vDeadFallCameraDistance = Vector2.Lerp(new Vector2(2f, 1f), new Vector2(8f, 8f), m_fThirdCameraTimer / 4f);
                    m_pThirdCamera.SetCameraDistance(m_vDeadFallCameraDistance.x, m_vDeadFallCameraDistance.y);
                }
                break;
            case enDeadFallCameraType.enDEADFALL_CAMERATYPE_3:
                {
                    m_fThirdCameraTimer += fElapsedTime;
                    m_vDeadFallCameraDistance = Vector2.Lerp(new Vector2(8f, 8f), new Vector2(25f,20f), m_fThirdCameraTimer/2f);
                    m_pThirdCamera.SetCameraDistance(m_vDeadFallCameraDistance.x, m_vDeadFallCameraDistance.y);
                    if(m_fThirdCameraTimer >= 2.0f)
                    {
                        m_enDeadFallCameraType = enDeadFallCameraType.enDEADFALL_CAMERATYPE_END;
                        Singleton<CInGameStageMgr>.Instance.SetGameMissionFail();
                    }
                }
                break;
        }
        m_pThirdCamera.LateUpdate(Singleton<CInGameStageMgr>.Instance.GetMyChar().GetTransForm());
    }

    //************************
	// Method:     UpdateCamera
	// Returns:    void
	// Parameter:  float fElapsedTime
	// Commont:    언제나 호출되고 있는 매서드
	//*************************
	public void UpdateCamera(float fElapsedTime)
	{
	    // The FOV copy comes after the mode update, so a mode or FOV change made during this call
	    // reaches the camera in the same frame.
	    switch(m_enCameraType)
	    {
            case enCameraType.enCT_CHAR_BACK:
                UpdateCamera_Char_Back(fElapsedTime);
            	break;
            case enCameraType.enCT_CHAR_THIRD:
                UpdateCamera_Char_THIRD(fElapsedTime);
                break;
            case enCameraType.enCT_BOMB:
                UpdateCamera_Bomb(fElapsedTime);
                break;
            case enCameraType.enCT_NPC:
                UpdateCamera_Npc(fElapsedTime);
                break;
            case enCameraType.enCT_CHAR_FOV:
                UpdateCamera_Char_Fov(fElapsedTime);
                break;
            case enCameraType.enCT_CHANGE_TO_FOV:
                UpdateCamera_Change_To_Fov(fElapsedTime);
                break;
            case enCameraType.enCT_CHANGE_FOV_TO:
                UpdateCamera_Change_Fov_To(fElapsedTime);
                break;
            case enCameraType.enCT_TURBO:
                UpdateCamera_Turbo(fElapsedTime);
                break;
            case enCameraType.enCT_DEAD_FALL:
                UpdateCamera_DeadFall(fElapsedTime);
                break;
	    }

        if (m_pCamera.camera.fieldOfView != m_iFov)
        {
            m_pCamera.camera.fieldOfView = m_iFov;
        }
	}

	//*******************************
	// Method:    SetStartPoint
	// Returns:   void
	// Parameter: Vector3 & vPos
	// Commont:   카메라 초기 게임 위치
	//*******************************
	public void SetStartPoint(Vector3 vPos)
	{
		// Moves the camera immediately and captures its right, forward and up vectors as the basis
		// that SetPitch and SetYaw later rebuild.
		m_vPos = new Vector3(vPos.x, vPos.y, vPos.z);
		m_pCamera.transform.position = m_vPos;
		m_vRight = GetTransForm().right;
		m_vLook = GetTransForm().forward;
		m_vUp = GetTransForm().up;
	}
	//************************
	// Method:     SetPos
	// Returns:    void
	// Parameter:  Vector3 vPos
	// Commont:    Pos 직접입력
	//*************************
	public void SetPos(Vector3 vPos) { m_vPos = vPos; }

	//************************
	// Method:     SetRot
	// Returns:    void
	// Parameter:  Vector3 vPos
	// Commont:    Rot 직접입력
	//*************************
	public void SetRot(Vector3 vPos) { m_vRot = vPos; }
	public void SetRotX(float fX)
	{
		m_vRot.x += fX;
	}
	public void SetRotY(float fY)
	{
		m_vRot.y += fY;
	}
	public void SetRotZ(float fZ)
	{
		m_vRot.z += fZ;
	}

	//************************
	// Method:     SetLook
	// Returns:    void
	// Parameter:  Vector3 vLook
	// Commont:    카메라 바라보는 방향 쿼터니언 값 셋팅
	//*************************
	public void SetLook(Vector3 vLook)
	{
		// Quaternion.LookRotation uses world up as the up direction here.
		GetTransForm().transform.rotation = Quaternion.LookRotation(vLook);
	}

	//************************
	// Method:     SetDirCamera
	// Returns:    void
	// Parameter:  float fWalk
	// Commont:    카메라 위치 셋팅
	//*************************
	public void SetDirCamera(float fWalk)
	{
		// Only the stored m_vPos moves, by fWalk units along the camera's current forward; the
		// transform itself is not moved.
		Vector3 vPos = m_pCamera.transform.forward;
		vPos *= fWalk;
		m_vPos += vPos;
	}

	/// <summary>
	/// Rotates m_vPos about an x-parallel axis through the target by angle radians. For example,
	/// angle 0.1 with offset (0, 0, 10) gives y ≈ -0.998 and z ≈ 9.95.
	/// </summary>
	private void SetPitch(float angle, Vector3 target)
	{
		m_fPitch += angle;
		float y = 0;
		float z = 0;
		float sinAng = 0;
		float cosAng = 0;

		float limitRot = 0.7353982f;

		sinAng = Mathf.Sin(angle);
		cosAng = Mathf.Cos(angle);

		m_vPos -= target;
		y = m_vPos.y;
		z = m_vPos.z;
		m_vPos.y = (y * cosAng) + (z * -sinAng);
		m_vPos.z = (y * sinAng) + (z * cosAng);
		m_vPos += target;

		m_vLook = target - m_vPos;

		// The accumulated pitch is clamped to ±0.7353982. At the limit the position has still been
		// rotated, but the basis vectors are not rebuilt.
		if (m_fPitch > limitRot)
		{
			m_fPitch = limitRot;
		}
		else if (m_fPitch < -limitRot)
		{
			m_fPitch = -limitRot;
		}
		else
		{
			Pitch(angle);
		}
	}
	private void Pitch(float angle)
	{
		// If the look vector is parallel to world up, the cross product is zero, and Unity's
		// Normalize then leaves the right vector as zero.
		m_vLook.Normalize();
		m_vRight = Vector3.Cross(Vector3.up, m_vLook);
		m_vRight.Normalize();
		m_vUp = Vector3.Cross(m_vLook, m_vRight);
	}

	//////////////////////////////////////////////////////////////////////////
	//
	// Y 회전을 캠 위치와 타겟 상황에 맞춰 구한다.
	//
	//////////////////////////////////////////////////////////////////////////
	private void SetYaw(float angle, Vector3 target)
	{

		m_fYaw += angle;
		float x = 0;
		float z = 0;
		float sinAng = 0;
		float cosAng = 0;

		sinAng = Mathf.Sin(angle);
		cosAng = Mathf.Cos(angle);

		m_vPos -= target;
		x = m_vPos.x;
		z = m_vPos.z;
		m_vPos.x = (x * cosAng) + (z * sinAng);
		m_vPos.z = (x * -sinAng) + (z * cosAng);
		m_vPos += target;

		m_vLook = target - m_vPos;
		Yaw(angle);
	}
	//////////////////////////////////////////////////////////////////////////
	//
	// 캠 Z 방향 Right Vector 의 Y 축을 0으로 고정시킨다.
	//
	//////////////////////////////////////////////////////////////////////////
	private void Yaw(float angle)
	{
		// Same basis rebuild as Pitch, except that the up vector is also normalized.
		m_vLook.Normalize();

		Vector3 up = new Vector3(0, 1, 0);
		m_vRight = Vector3.Cross(up, m_vLook);
		m_vRight.Normalize();
		m_vUp = Vector3.Cross(m_vLook, m_vRight);
		m_vUp.Normalize();
	}


}
