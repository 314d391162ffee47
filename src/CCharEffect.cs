/*
 * Builds and drives the visual effects attached to an aircraft model, using the aircraft and
 * effect tables for the plane selected in the user info. The constructor instantiates the tail,
 * muzzle, bullet, fire and smoke prefabs from Resources and parents each one under a named dummy
 * transform at zero local offset. The setters then switch these effects on or off, and Update
 * spins the propeller by the current speed each frame.
 */
using UnityEngine;
using System.Collections.Generic;

using UserInfo;

//-------------------------------------------------------------
//
// キャラクター制御クラス
//
//-------------------------------------------------------------
class CCharEffect
{
	private Transform		m_pProfellerDummy;
	private GameObject		m_pShotParticle;
	private GameObject		m_pBulletParticle;
	private GameObject		m_pHitFireParticle;
	private GameObject		m_pHitSmokeParticle;

	private float			m_fProfellerRotate;

	private List<CTail>		m_ListTail = new List<CTail>();

	// ゲームオブジェクトをセットする
	public CCharEffect( GameObject pChar )
	{
		CUserInfoBase pInfoBase = Singleton<UserInfoItem>.Instance.GetUserInfo();	

		AirCrafTbl 		pAirTable	= Singleton< GlobalTableMgr >.Instance.GetAirCrafTable().GetData( pInfoBase.GetAirPlane() );
		AirCrafEffectTbl	pEffectTable= Singleton<GlobalTableMgr>.Instance.GetAirCraftEffectTable().GetData( pInfoBase.GetAirPlane());

		// テールのセット
		for(int i = 1;i < pAirTable.m_iTailCount + 1;i ++ ){
			CTail pInfo = new CTail();
			pInfo.m_pTailObject = MonoBehaviour.Instantiate( Resources.Load( pEffectTable.m_szTailEffect )) as GameObject;
			pInfo.m_pTailDummy = pChar.transform.Find( pAirTable.m_szTailName + i );
			pInfo.m_pTailObject.transform.parent = pInfo.m_pTailDummy;
			pInfo.m_pTailObject.transform.localPosition = new Vector3(0,0,0);
			pInfo.m_pTailObject.name = "TAIL";
			m_ListTail.Add( pInfo );
		}
		// パーティクルのセット
		m_pShotParticle		= MonoBehaviour.Instantiate( Resources.Load( pEffectTable.m_szBulletEffect)  ) as GameObject;
		// This parent is searched by name across the whole scene with GameObject.Find, not under
		// pChar as the tail and propeller dummies are.
		m_pShotParticle.transform.parent = GameObject.Find( pAirTable.m_szBulletDummyName_1 ).transform;
		// Emission starts at zero, so the muzzle effect stays silent until SetShotParticle(true).
		m_pShotParticle.particleEmitter.minEmission = 0;
		m_pShotParticle.particleEmitter.maxEmission = 0;
		m_pShotParticle.transform.localPosition = new Vector3( 0, 0, 0 );

		m_pBulletParticle	= MonoBehaviour.Instantiate( Resources.Load( pEffectTable.m_szShootingEffect)  ) as GameObject;
		m_pBulletParticle.transform.parent = GameObject.Find( pAirTable.m_szBulletDummyName_1 ).transform;
		m_pBulletParticle.transform.localPosition = new Vector3( 0, 0, 0 );
		m_pBulletParticle.SetActive( false ); 

		// プロペラのセット
		m_pProfellerDummy = pChar.transform.Find( pAirTable.m_szPeofellerName );

   		// Resets the propeller to identity world rotation, and Update accumulates spin from there.
   		m_pProfellerDummy.rotation  = Quaternion.identity; 

		// 被弾
		m_pHitFireParticle	= MonoBehaviour.Instantiate( Resources.Load( pEffectTable.m_szFireEffect)  ) as GameObject;
		m_pHitSmokeParticle	= MonoBehaviour.Instantiate( Resources.Load( pEffectTable.m_szSmokeEffect)  ) as GameObject;
		m_pHitFireParticle.transform.parent		= GameObject.Find( pAirTable.m_szSmokeName_1 ).transform;
		m_pHitFireParticle.transform.localPosition	= new Vector3( 0, 0, 0 );
		m_pHitSmokeParticle.transform.parent		= GameObject.Find( pAirTable.m_szSmokeName_2 ).transform;
		m_pHitSmokeParticle.transform.localPosition	= new Vector3( 0, 0, 0 );

		// The hit effects start inactive until SetHitFireParticle or SetHitSmokeParticle enables
		// them.
		m_pHitFireParticle.SetActive( false ); 
		m_pHitSmokeParticle.SetActive( false ); 

	}

	// 更新
	public void Update()
	{
		// The frame's angle is speed times time, multiplied by speed again, so the spin grows with
		// the square of the speed.
		m_fProfellerRotate = Time.deltaTime * CMyChar.m_fCurSpeed;
		// For example, at speed 2 and a 0.02 s frame, m_fProfellerRotate is 0.04 and the step is
		// 3700 × 0.04 × 2 = 296 degrees about the dummy's local z axis, because the Euler rotation
		// is multiplied on the right.
		m_pProfellerDummy.rotation *= Quaternion.Euler( new Vector3( 0, 0f, 3700f * m_fProfellerRotate * CMyChar.m_fCurSpeed ) );
	}

	// テールのセット
	public void SetTailVisible( bool bVisible )
	{
		foreach( CTail pInfo in m_ListTail )
		{
			pInfo.SetVisible( bVisible );
		}
	}

	// ショットパーティクルのセット
	public void SetShotParticle( bool bVisible )
	{
		if( bVisible == true ){
			// Turns the muzzle effect on by fixing emission at 12 particles per second; zero stops
			// new particles without deactivating the object.
			m_pShotParticle.particleEmitter.minEmission = 12;
			m_pShotParticle.particleEmitter.maxEmission = 12;

		}else{
			m_pShotParticle.particleEmitter.minEmission = 0;
			m_pShotParticle.particleEmitter.maxEmission = 0;
		}
	}

	// 弾パーティクルのセット
	public void SetBulletParticle( bool bVisible )
	{
		m_pBulletParticle.SetActive( bVisible );
	}

	// 火災のセット
	public void SetHitFireParticle( bool bVisible )
	{
		m_pHitFireParticle.SetActive( bVisible );
	}

	// 煙のセット
	public void SetHitSmokeParticle( bool bVisible )
	{
		m_pHitSmokeParticle.SetActive( bVisible );
	}
	//---------------------------------
	// テール情報
	//---------------------------------
	private class CTail
	{
		public GameObject 	m_pTailObject;
		public Transform 	m_pTailDummy;

		public CTail()
		{
		}

		/// <summary>
		/// Destroys the tail effect instance if one was created.
		/// </summary>
		public void AllClear()
		{
			if( m_pTailObject != null ){
				MonoBehaviour.Destroy( m_pTailObject );
			}			
		}

		// 出力状態のセット
		public void SetVisible( bool bVisible )
		{
			// Shows or hides the tail through its renderer only, so the object stays active.
			m_pTailObject.transform.renderer.enabled = bVisible;
		}

	}
}
