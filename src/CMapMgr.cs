/*
 * CMapObject hides or shows one map piece's MeshRenderer depending on whether any of its "Cull_N"
 * marker children lands on screen, and CMapMgr owns one CMapObject per "Map_N" child of the map
 * root and forwards Update to each. Checks start only after a per-piece delay, and then run about
 * every 0.1 s. UpdateColor separately blends fog, ambient, light and skybox colors from the map's
 * table row toward its target colors over m_fTargetTimer seconds. At the end it snaps to the
 * targets, sets the stage manager's night flag and stops.
 */
using UnityEngine;
using System.Collections.Generic;

public class CMapObject
{
	private GameObject m_pMapObj;
    private MeshRenderer m_pMapMesh;
	public float m_fStartTime;
	private bool m_bVIsible = true;
		
	private List<GameObject> m_ListCullObj = new List<GameObject>();
    public float m_fVisibleTime = 0.1f;
	
    public CMapObject( GameObject pMesh )
	{
        m_pMapObj = pMesh; 
		m_pMapMesh = pMesh.GetComponent<MeshRenderer>();
		// Collects Cull_0, Cull_1 and so on through the "parent/Cull_i" path, stopping at the
		// first missing index or at 100, so markers must be numbered without gaps.
		for( int i = 0; i < 100; i ++ )
		{
			GameObject pCullObj = GameObject.Find( pMesh.name + "/Cull_" + i );
			if( pCullObj == null ) break;	
			m_ListCullObj.Add( pCullObj );
		}
	}
	
	public void AllClear()
	{
		m_ListCullObj.Clear();
		m_ListCullObj = null;	
	}
	
	private void SetVisible( bool bVIsible )
	{
	    // Writes to the renderer only when the state actually changes.
	    if( bVIsible == m_bVIsible ) return ;
		m_bVIsible = bVIsible;
        m_pMapMesh.enabled = m_bVIsible;
	}
	
	public void Update()
	{
		//[Perf] Map 오브젝트도 첫 번에 한번에 렌더링되지 않도록 해준다.
		m_fStartTime -= Time.deltaTime;
				
		// Each piece waits out its own start delay before any check; the delay keeps shrinking
		// below zero after that.
		if ( m_fStartTime > 0.0f ) return;
	
		m_fVisibleTime -= Time.deltaTime;
		
		if( m_fVisibleTime <= 0.0f )
		{
			// The timer is reset to 0.1 rather than carried over, so a check runs at most once per
			// 0.1 s of frame time.
			m_fVisibleTime = 0.1f;
			
		bool bVisible = false;
		
		for( int i = 0; i < m_ListCullObj.Count; i ++ )
		{
	             

				Vector3 pos = Singleton<CInGameStageMgr>.Instance.GetMain3dCamera().GetObject().camera.WorldToScreenPoint( m_ListCullObj[i].transform.position );
	             // A marker counts when it projects strictly inside the screen rectangle and in
	             // front of the camera (z > 0); the first such marker shows the mesh and ends the
	             // check.
	             if ( pos.x < Screen.width && pos.x > 0
	                  && pos.y < Screen.height && pos.y > 0
	                  && pos.z > 0 )
	             {
	                bVisible = true;
	                SetVisible( bVisible );
                    return ;
	             }
                 else if (Singleton<CInGameStageMgr>.Instance.GetRenderTargetCamera().GetTarget())
                 {
                     // When a render-target camera has a target, the same test runs against a
                     // fixed 256 by 256 pixel area of that camera.
                     Vector3 rtPos = Singleton<CInGameStageMgr>.Instance.GetRTCameraObject().camera.WorldToScreenPoint( m_ListCullObj[i].transform.position );
	             if ( rtPos.x < 256.0f && rtPos.x > 0
		                  && rtPos.y < 256.0f && rtPos.y > 0
		                  && rtPos.z > 0 )
	             {
	                bVisible = true;
	                SetVisible( bVisible );
                    return ;
	             }
                 }
			}
		
			// Reached only when no marker passed either test, which includes a piece with no
			// markers, so such a piece ends up hidden after its first check.
			SetVisible( bVisible );
		}
	}
}


class CMapMgr
{
	GameObject m_pMap;
	GameObject m_pLight;
	
	Color m_pFogColor;
	Color m_pAmbientColor;
	Color m_pSkyBoxColor;
	Color m_pLightColor;
	MeshRenderer m_pSkybox;
	MapRSTbl m_pMapRSTbl;
	float m_fTargetTimer;
	float m_fTimer;
	bool m_bNightLerpMode = false;
	
	List<CMapObject> m_pMapChild = new List<CMapObject>();
	
	public CMapMgr( GameObject pMap, int iMapIndex, MeshRenderer pSkyBox )
	{
		m_pMap = pMap;
		m_pLight = GameObject.Find( m_pMap.name + "/LIGHT" );
		// Wraps Map_0 through Map_35 at most, stopping at the first gap; piece i waits i * 0.1 s,
		// so Map_5 starts culling after 0.5 s.
		for( int i = 0; i < 36; i ++ )
		{
			GameObject pMapChildObj = GameObject.Find( m_pMap.name + "/Map_" + i );
			if( pMapChildObj == null ) break;	
			CMapObject pMapObj = new CMapObject( pMapChildObj );
			pMapObj.m_fStartTime = i * 0.1f;
			m_pMapChild.Add( pMapObj );
		}
		
		m_pMapRSTbl = Singleton<GlobalTableMgr>.Instance.GetMapInfoTableMgr().GetMapRSTable().GetData( iMapIndex );		
		if( m_pMapRSTbl != null ) 
		{
			   m_pFogColor = m_pMapRSTbl.m_pFogColor;
			   m_pAmbientColor = m_pMapRSTbl.m_pAmbientColor;
			   m_pSkyBoxColor = m_pMapRSTbl.m_pSkyBoxColor;
			
			   // The starting light color comes from the scene light, not from the table row.
			   if( m_pLight != null )
			     m_pLightColor = m_pLight.light.color;
			 
			   m_fTargetTimer = m_pMapRSTbl.m_fTargetTimer;
		}
		
		m_pSkybox = pSkyBox;
		
		// With no table row, the colors keep their default values and UpdateColor does nothing.
		m_bNightLerpMode = m_pMapRSTbl != null;
	}
	
	/// <summary>
	/// Leaves both lists null, so Update must not run on this object afterwards.
	/// </summary>
	public void AllClear()
	{
		foreach( CMapObject pMapObject in m_pMapChild )
		{
			pMapObject.AllClear();
		}
		
		m_pMapChild.Clear();
		m_pMapChild = null;
	}
	
	public GameObject GetGameObject()
	{
		return m_pMap;
	}
	
	public void UpdateColor()
	{
		if( m_bNightLerpMode == false ) return ;
		
		m_fTimer += Time.deltaTime;
		// A target time of zero or less makes the first call snap straight to the targets.
		if( m_fTargetTimer <= m_fTimer ) 
		{
		    RenderSettings.fogColor = m_pMapRSTbl.m_pTargetFogColor;
		    RenderSettings.ambientLight = m_pMapRSTbl.m_pTargetAmbientColor;
		    if( m_pLight != null )
		      m_pLight.light.color = m_pMapRSTbl.m_pTargetLightColor;
		    m_pSkybox.material.color = m_pMapRSTbl.m_pTargetSkyBoxColor;
			
			Singleton<CInGameStageMgr>.Instance.m_iNight = 1; 
			m_bNightLerpMode = false;
		}
		else
		{
		    // The blend factor is m_fTimer / m_fTargetTimer; with a 10 s target and 2.5 s elapsed
		    // it is 0.25.
		    m_pFogColor = Color.Lerp( m_pMapRSTbl.m_pFogColor, m_pMapRSTbl.m_pTargetFogColor, m_fTimer / m_fTargetTimer );
		    m_pAmbientColor = Color.Lerp( m_pMapRSTbl.m_pAmbientColor, m_pMapRSTbl.m_pTargetAmbientColor, m_fTimer / m_fTargetTimer );
		    m_pSkyBoxColor = Color.Lerp( m_pMapRSTbl.m_pSkyBoxColor, m_pMapRSTbl.m_pTargetSkyBoxColor, m_fTimer / m_fTargetTimer );
		    // The light color blends from its own previous value each frame, so it nears the
		    // target sooner than the other three colors, which blend from fixed table start
		    // values.
		    m_pLightColor = Color.Lerp( m_pLightColor, m_pMapRSTbl.m_pTargetLightColor, m_fTimer / m_fTargetTimer );
		
		    RenderSettings.fogColor = m_pFogColor;
		    RenderSettings.ambientLight = m_pAmbientColor;
		    if( m_pLight != null )
		      m_pLight.light.color = m_pLightColor;
		    m_pSkybox.material.color = m_pSkyBoxColor;
		}
	}
	public void Update()
	{
		foreach( CMapObject pMapObject in m_pMapChild )
		{
			pMapObject.Update();	
		} 
	}
}
