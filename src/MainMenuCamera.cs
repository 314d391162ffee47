/*
 * Shows a picked bomb or NPC through the disabled RTCAMERA camera, rendered into a small texture.
 * Init must run first: it finds both cameras and creates the textures and the follow-camera
 * helper. SetTarget and SetTargetNPC pick the subject and hide the radar dot, with a bomb taking
 * priority over an NPC, and Update moves the follow camera toward the subject each frame.
 * OutUpdate throttles rendering and moves the skybox to the subject. It also ends the view after a
 * timeout, showing the radar dot again unless the result screen has started.
 */
using System;
using UnityEngine;


class MainMenuCamera : MonoBehaviour
{
	public Camera source;
	public Camera destination;
	public RenderTexture renderTexture;
	public RenderTexture TargetrenderTexture ;
	public Texture2D sourceRender;

	bool m_bTarget;

	private CUIImage m_pImage;
	private CUIImage m_pImageBase;
	private CFireObjectBase m_pBomb;
	private CNpcBase m_pNpc ;
	/// <summary>
	/// m_fSkipTimer gathers time between renders in OutUpdate; m_fVisibleTimer counts how long the
	/// current subject has been shown.
	/// </summary>
	float m_fSkipTimer;
	float m_fVisibleTimer;
	CThirdPersonCameraCS m_pThirdPersonCamera;
	
	public void SetPannel( CUIImage pImg  , CUIImage  pBase )
	{
		m_pImage = pImg;
		m_pImageBase = pBase;
	}
	public bool GetTarget()
	{
		return m_bTarget;
	}

	public void SetTarget( CFireObjectBase pBomb )
	{
		m_bTarget = true;
		m_pBomb = pBomb;
		m_fVisibleTimer = 0.0f;

		GameObject pCamera = GameObject.Find( "RTCAMERA" );
		// A bomb is framed 7 units behind and 8 above.
		m_pThirdPersonCamera.SetCameraDistance( 7.0f,8.0f );
		m_pThirdPersonCamera.Set(m_pBomb.GetObject().transform, pCamera.camera);
		m_fVisibleTimer = 0.0f;
		Singleton<CInGameStageMgr>.Instance.GetUserInteface().GetInGameRadarDot().SetVisible(false) ;

	}

	public void SetTargetNPC( CNpcBase pTarget  )
	{
		// While a bomb is shown, NPC requests are ignored.
		if (m_pBomb != null)
		{
			return;
		}
		
		m_bTarget = true;
		m_pNpc = pTarget;
		m_fVisibleTimer = 0.0f;

		GameObject pCamera = GameObject.Find( "RTCAMERA" );

		m_pThirdPersonCamera.SetCameraDistance( 10.0f,5.0f );
		// Larger NPC classes are framed from further back and higher up; types not listed get 1.5
		// behind and 3 above.
		switch( pTarget.GetNpcType() )
		{
		case enNpcType.enCP_AIRBALOON_1:
		case enNpcType.enCP_AIRBALOON_2:
		case enNpcType.enCP_INTERCEPTER_1:
		case enNpcType.enCP_INTERCEPTER_2:
		case enNpcType.enCP_INTERCEPTER_3:
			m_pThirdPersonCamera.SetCameraDistance( 10.0f,5.0f );
			break;
		case enNpcType.enCP_DRACHEN1:
		case enNpcType.enCP_DRACHEN2:
		case enNpcType.enCP_DRACHEN3:
			m_pThirdPersonCamera.SetCameraDistance( 35.0f,10.0f );
			break;
		case enNpcType.enCP_ZEPPELIN1:
		case enNpcType.enCP_ZEPPELIN2:
		case enNpcType.enCP_ZEPPELIN3:
			m_pThirdPersonCamera.SetCameraDistance( 200.0f,30.0f );
			break;
		case enNpcType.enCP_SUPERZEPPELIN:
			m_pThirdPersonCamera.SetCameraDistance( 200.0f,30.0f );
			break;
		default:
			m_pThirdPersonCamera.SetCameraDistance( 1.5f,3.0f );
			break;
		}
		m_pThirdPersonCamera.Set(m_pNpc.GetObject().transform, pCamera.camera);
		Singleton<CInGameStageMgr>.Instance.GetUserInteface().GetInGameRadarDot().SetVisible(false) ;
	}

	public void SetTargetLost()
	{
		// With a bomb shown, only the NPC reference is dropped and the view goes on.
		if (m_pBomb != null)
		{
			m_pNpc = null;
			return;
		}
		m_bTarget = false;
		m_fVisibleTimer = 0.0f;
		// The radar dot comes back only if the result screen has not started.
		if (!Singleton<CInGameStageMgr>.Instance.GetUserInteface().GetResultStart()) {
			Singleton<CInGameStageMgr>.Instance.GetUserInteface().GetInGameRadarDot().SetVisible(true);
		}
	}

	void Update()
	{
		if (!m_bTarget)
		{
			return;
		}
		if (m_pNpc == null && m_pBomb == null)
		{
			return;
		}
		GameObject TargetObject;
		if( m_pBomb != null )
		{
			TargetObject = m_pBomb.GetObject();
		}else{
			TargetObject = m_pNpc.GetObject();
		}
		m_pThirdPersonCamera.LateUpdate(TargetObject.transform);
	}

	public void Init()
	{
		// While disabled, the camera renders only through the explicit Render call in OutUpdate.
		source = GameObject.Find("RTCAMERA").camera;
		source.enabled = false;
		destination = GameObject.Find("MainCamera").camera;

		renderTexture = new RenderTexture( Screen.width , Screen.height , 24  );

		sourceRender = new Texture2D( 256 , 256 , TextureFormat.ARGB4444, true );

		TargetrenderTexture = new RenderTexture( 256 + 10 , 256 , 24 ,RenderTextureFormat.RGB565 );
		m_bTarget = false;
		m_pImage = null;
		m_pImageBase = null;
		m_pBomb = null;
		m_pNpc = null;
		m_fSkipTimer = 0.0f;
		m_fVisibleTimer = 0.0f;

		m_pThirdPersonCamera = new CThirdPersonCameraCS();
	}
	void Start()
	{
	
	}

	public void SetTargetLost( int iIndex  )
	{
		if (m_bTarget)
		{
			if (m_pBomb != null)
			{
				// Only the shown bomb with a matching index ends the view; NPC views are not
				// affected.
				if (m_pBomb.GetIndex() == iIndex)
				{
					m_pBomb = null;
					m_bTarget = false;
					m_pImage.SetVisible( false );
					m_pImageBase.SetVisible( false );
					m_fVisibleTimer = 0.0f;
					if(!Singleton<CInGameStageMgr>.Instance.GetUserInteface().GetResultStart()) {
						Singleton<CInGameStageMgr>.Instance.GetUserInteface().GetInGameRadarDot().SetVisible(true);
					}
				}
			}
		}
	}
	
	public void SetTargetLostBomb(  )
	{
		m_pBomb = null;
		m_bTarget = false;
		m_pImage.SetVisible( false );
		m_pImageBase.SetVisible( false );
		m_fVisibleTimer = 0.0f;
		if(!Singleton<CInGameStageMgr>.Instance.GetUserInteface().GetResultStart()) {
			Singleton<CInGameStageMgr>.Instance.GetUserInteface().GetInGameRadarDot().SetVisible(true);
		}
	}

	public bool OutUpdate()
	{
		m_fSkipTimer += Time.deltaTime;
		if (!m_bTarget)
		{
			return false;
		}
		// Renders at most once per 0.04 seconds and returns true in between; at 60 frames per
		// second three frames add up to 0.05, so every third frame renders.
		if (m_fSkipTimer > 0.04f)
		{
			m_fSkipTimer = 0.0f;
		}else
		{
			return true;
		}
		
		bool bShotting = false;
		
		if (m_pBomb != null)
		{
			bShotting = true;
			// The skybox follows a bomb in all three axes, but an NPC only in x and z, at height
			// 0.
			Singleton<CInGameStageMgr>.Instance
					.GetSkyBox().transform.position =  new Vector3(m_pBomb.GetTransform().position.x,m_pBomb.GetTransform().position.y,m_pBomb.GetTransform().position.z);	
		}else
		{
			bShotting = false;
			Singleton<CInGameStageMgr>.Instance
				.GetSkyBox().transform.position =  new Vector3(m_pNpc.GetObject().transform.position.x,0,m_pNpc.GetObject().transform.position.z);
	
		}
			// An NPC view ends after 1.5 seconds of visible time and a bomb view after 7. Only
			// rendering frames add their own deltaTime, so at 60 frames per second 1.5 seconds
			// takes about 4.5 seconds.
			if(!bShotting )
			{
				m_fVisibleTimer += Time.deltaTime;
				if (m_fVisibleTimer > 1.5f )
				{
					m_fVisibleTimer = 0.0f;
					m_bTarget = false;
					m_pImage.SetVisible( false );
					m_pImageBase.SetVisible( false );
					SetTargetLost();
					return false;
				}
			}else
			{
				m_fVisibleTimer += Time.deltaTime;
				if (m_fVisibleTimer > 7.0f )
				{
					m_fVisibleTimer = 0.0f;
					m_pBomb = null;
					m_bTarget = false;
					m_pImage.SetVisible( false );
					m_pImageBase.SetVisible( false );
					if(!Singleton<CInGameStageMgr>.Instance.GetUserInteface().GetResultStart()) {
						Singleton<CInGameStageMgr>.Instance.GetUserInteface().GetInGameRadarDot().SetVisible(true);
					}
					return false;
				}
			}
		// The source camera renders into TargetrenderTexture while that texture is active; the
		// previous target and active texture are put back afterwards.
		RenderTexture saveActive = RenderTexture.active;
		RenderTexture.active =  TargetrenderTexture;
		RenderTexture saveTarget = source.targetTexture;
    	source.targetTexture = TargetrenderTexture;
	
		source.Render();		
		source.targetTexture = saveTarget;
		source.targetTexture.DiscardContents(true, true);
		
		saveTarget = destination.targetTexture;
		destination.targetTexture = renderTexture;
		destination.targetTexture.DiscardContents(true, true);
		destination.targetTexture = saveTarget;
        RenderTexture.active = saveActive;
		return true;
	}

	void OnDestroy()
	{
		// Destroys the three textures Init created, drops every reference and then destroys this
		// component.
		UnityEngine.Object.Destroy(renderTexture);
		UnityEngine.Object.Destroy(sourceRender);
		UnityEngine.Object.Destroy(TargetrenderTexture);
		renderTexture = null;
		sourceRender = null;
		TargetrenderTexture = null;
		
		m_bTarget = false;
		m_pImage= null;
		m_pImageBase = null;
		m_pBomb= null;
		m_pNpc= null;
		m_fSkipTimer = 0.0f;
		m_fVisibleTimer = 0.0f;
			
		m_pThirdPersonCamera = null;

		UnityEngine.Object.Destroy(this);
	}
}
