/*
 * Runs the in-game scene. Start sets quality level 0, 60 fps and no screen sleep, then starts the
 * stage manager's loading coroutine for either the inspector's map index or the user's saved
 * stage. Unity update and render callbacks and native touch and accelerometer string messages are
 * forwarded to the CInGameStageMgr singleton. OnPause and OnResume toggle m_bPause, which stops
 * that forwarding in between.
 */
using UnityEngine;

public class InGameScene : SceneBase {
	public int m_iMapIndex;
	private bool m_bPopup = false;
	
	private void Awake()
	{
	
	}
	
			// Use this for initialization
	void Start () {
		m_fOldTimeScale = 1.0f;
		QualitySettings.SetQualityLevel(0);	
			
		Application.targetFrameRate = 60;
		Screen.sleepTimeout = (int)SleepTimeout.NeverSleep;
		
		// An index of -1 selects the stage index saved in the user info.
		if( m_iMapIndex == -1 )
		{
			int iMap = Singleton<UserInfo.UserInfoItem>.Instance.GetUserInfo().m_iStageIndex;
			StartCoroutine( Singleton<CInGameStageMgr>.Instance.Loading(iMap) );
		}
		else
		{
			StartCoroutine( Singleton<CInGameStageMgr>.Instance.Loading(m_iMapIndex) );
		}
	}
	
	public override void OnCancel( string szStr )
	{
			
	}
	
	public override void OnOK( string szStr )
	{
			
	}
	
	/// <summary>
	/// The message is split on '_' as a tag followed by touch type, finger, x and y, so it needs
	/// at least five parts or indexing throws.
	/// </summary>
	public override void OnAndroidTouchEvent( string szStr )
	{
		string[] szData = szStr.Split( '_' );
		
		int iType = System.Convert.ToInt32( szData[1] );
		int iTouchIndex = System.Convert.ToInt32( szData[2] );
		int iPosX = System.Convert.ToInt32( szData[3] );
		// Flips y so it is measured from the bottom, as Unity screen coordinates are; with a 720
		// pixel screen, 100 becomes 620.
		int iPosY = Screen.height - System.Convert.ToInt32( szData[4] );
		
		Singleton<CInGameStageMgr>.Instance.OnTouchEvent( iType, iTouchIndex, iPosX, iPosY );
	}
	
	public override void OnGyroEvent( string szStr )
	{
		string[] szData = szStr.Split( '_' );
			
		int x = System.Convert.ToInt32( szData[1] ) / 500;
		int y = System.Convert.ToInt32( szData[2] ) / 500;
		int z = System.Convert.ToInt32( szData[3] ) / 500;
	}
	

	public override void OnAccelEvent( string szStr )
	{
		// Expects a tag followed by x, y and z, so the message needs at least four parts.
		string[] szData = szStr.Split( '_' );
			
		int x = System.Convert.ToInt32( szData[1] );
		int y = System.Convert.ToInt32( szData[2] );
		int z = System.Convert.ToInt32( szData[3] );
		
		Singleton<CInGameStageMgr>.Instance.OnAccelEvent( x, y, z );
	}
	
	public override void OnPause( string szStr )
	{
		m_bPause = true;
	}
	
	public override void OnResume( string szStr )
	{
		m_bPause = false;
	}
	
	private void OnPreRender()
	{
		if( !m_bPause )
			Singleton<CInGameStageMgr>.Instance.OnPreRender();
	}

	private void FixedUpdate()
	{
		if( !m_bPause )
			Singleton<CInGameStageMgr>.Instance.OnFixedUpdate();
	}
	
	private void Update () {
		if( m_bPause ) return;
		Singleton<CInGameStageMgr>.Instance.OnUpdate();

	
			// On Android, the back key opens the pause menu only during gameplay, with no popup
			// open and the result screen hidden.
			if( RuntimePlatform.Android == Application.platform )
			{
				if(Input.GetKeyUp (KeyCode.Escape) && 
					!Singleton<CPopupMgr>.Instance.ISPopup() &&
					Singleton<CInGameStageMgr>.Instance.GetSceneState() == CInGameStageMgr.enInGameState.enIGS_GAME &&
					!Singleton<CInGameStageMgr>.Instance.GetUserInteface().GetUIInGameResult().m_bVisible )
			    {
					Singleton<CInGameStageMgr>.Instance.GetUserInteface().OnDelegateClickPause(0, 0);
			    }	
			}	
	}
	
	public void LateUpdate()
	{
		if( !m_bPause )
		Singleton<CInGameStageMgr>.Instance.OnLateUpdate();
	}
	
	private void OnDestroy()
	{
		// The stage manager is cleaned up first, and then unreferenced assets are released.
		Singleton<CInGameStageMgr>.Instance.OnDestroy();
		Resources.UnloadUnusedAssets();
		Destroy( this );
	}
}
