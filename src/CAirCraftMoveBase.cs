/*
 * Holds the state shared by aircraft movement modes: the transform being moved, its position, its
 * rotation in radians, the target roll and the aircraft table. The input methods and Update do
 * nothing here; only SetTransform, which subclasses may override, fills the state.
 */
using UnityEngine;

class CAirCraftMoveBase
{
	protected Transform m_pMoveTransform;
	protected enGamePlayType m_enGamePlayType;
	protected Vector3	m_vPosition;
	protected Vector3 	m_vRotationRadian;
	protected float m_fTargetRotation;
	protected AirCrafTbl m_pAirCraftTbl;


	
	public enGamePlayType GetGamePlayType()
	{
		return m_enGamePlayType;
	}

	public virtual void SetTransform( Transform pTranform )
	{
		m_pMoveTransform = pTranform;
		m_vPosition = new Vector3( pTranform.position.x,pTranform.position.y,pTranform.position.z);
		m_vRotationRadian = CMath.FromQ2( pTranform.rotation );
		m_fTargetRotation = 0;

		m_pAirCraftTbl = Singleton<GlobalTableMgr>.Instance.GetAirCrafTable().GetData(Singleton<UserInfo.UserInfoItem>.Instance.GetUserInfo().GetAirPlane());
	}

	public virtual void SetTilt(float fDeg )
	{
	}
	
	public virtual void SetTurn(float fDeg )
	{
	}
	
	public virtual void  SetRotate(float fDeg )
	{
	}
	
	public virtual  void Update()
	{
	
	}

}
