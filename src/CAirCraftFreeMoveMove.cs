/*
 * Flies the aircraft in free-shooting mode by keeping its own position and radian Euler angles.
 * These are seeded from the transform in SetTransform, changed by the tilt, turn and rotate
 * inputs, and written back to the transform in Update. SetTransform must run first, since it loads
 * the aircraft table whose turning speed scales both input and banking.
 */
using UnityEngine;

class CAirCraftFreeMoveMove : CAirCraftMoveBase
{
	public CAirCraftFreeMoveMove()
	{
		m_enGamePlayType = enGamePlayType.enGamePlayType_FREESHOOTING;
	}

	public override void SetTransform( Transform pTranform )
	{
		m_pMoveTransform = pTranform;
		m_vPosition = new Vector3( pTranform.position.x,pTranform.position.y,pTranform.position.z);
		m_vRotationRadian = CMath.FromQ2( pTranform.rotation );
		m_fTargetRotation = 0;

		m_pAirCraftTbl = Singleton<GlobalTableMgr>.Instance.GetAirCrafTable().GetData(Singleton<UserInfo.UserInfoItem>.Instance.GetUserInfo().GetAirPlane());
	}
	
	
	
	public override void SetTilt(float fDeg )
	{
		m_vRotationRadian.x += fDeg * m_pAirCraftTbl.m_fTurningSpeed;
		// Pitch is clamped to plus or minus 80 degrees; 1.3962634 is 80 degrees in radians.
		if (m_vRotationRadian.x * CDefine.RadianDegree > 80)
		{
			m_vRotationRadian.x = 1.3962634f; 
		}
		if (m_vRotationRadian.x * CDefine.RadianDegree < -80)
		{
			m_vRotationRadian.x = -1.3962634f; 
		}
	
	}
	
	public override void SetTurn(float fDeg )
	{
		m_vRotationRadian.y += fDeg * m_pAirCraftTbl.m_fTurningSpeed;
		if (m_vRotationRadian.y * CDefine.RadianDegree > 360)
		{
			m_vRotationRadian.y = 0.0f; 
		}
		// The input is converted to degrees: beyond 0.5 either way it sets a bank target of 0.87
		// radians, opposite in sign to the turn, and otherwise a level bank.
		if (CDefine.RadianDegree * fDeg  < -0.5f)
		{
			m_fTargetRotation = 0.87f;
		}else		
		if (CDefine.RadianDegree * fDeg  > 0.5f)
		{
			m_fTargetRotation = -0.87f;
		}else
		{
			m_fTargetRotation = 0.0f;
		}
		
		
	}


	public override void SetRotate(float fDeg )
	{
		// Same bank choice as SetTurn, but fDeg is compared with plus or minus 5 as given, without
		// conversion.
		if (fDeg < -5)
		{
			m_fTargetRotation = 0.87f;
		}else		
			if (fDeg > 5)
			{
				m_fTargetRotation = -0.87f;
			}else
		{
			m_fTargetRotation = 0.0f;
		}
		
		
	}

	public override  void Update()
	{
		Terrain terrain = Singleton<CInGameStageMgr>.Instance.GetMap().GetComponent<Terrain>();
		float fH = 0;
		fH = terrain.SampleHeight(new Vector3(m_vPosition.x, 0, m_vPosition.z));

		if(m_vPosition.y <= fH + 1f) 
		{
			
			m_vRotationRadian.x = Mathf.Lerp( m_vRotationRadian.x, 0 * CDefine.DegreeRadian, Time.deltaTime *2f);
			
			// Lerp clamps t to 1, so the craft jumps straight to 2 units above the sampled height.
			m_vPosition = Vector3.Lerp( m_vPosition, new Vector3( m_vPosition.x, fH + 2f, m_vPosition.z), 4.1f);
		}
		
		m_vRotationRadian.z = Mathf.Lerp( m_vRotationRadian.z, m_fTargetRotation, Time.deltaTime * m_pAirCraftTbl.m_fTurningSpeed);

		Vector3 vRotationRadian = new Vector3(m_vRotationRadian.x * CDefine.RadianDegree, m_vRotationRadian.y *CDefine.RadianDegree, m_vRotationRadian.z *CDefine.RadianDegree) ;
		
		m_pMoveTransform.rotation = Quaternion.Euler( vRotationRadian );
		m_pMoveTransform.position = m_vPosition  ;
		
		
	}
}
