/*
 * Scene whose pause and resume do nothing. A finish message quits the application, and the
 * logo-done animation delegate loads the "MissionStart" level. When destroyed, it removes the main
 * camera and UI root objects.
 */
using UnityEngine;


class MissionStartScene : SceneBase
{
	private GameObject m_pLogoSprite;
	
	private float m_fElapsedTimer = 0.0f;
	
	
	public override void OnPause( string szStr )
	{
	}
	
	public override void OnResume( string szStr )
	{
	}
	
	public override void OnFinish( string szStr )
	{
		Application.Quit();
	}

	// Use this for initialization
	void Start () {
	}
	
	void OnDelgateAlphaFirst()
	{
			
	}
	
	void OnDelegateUIAnimateEventLogoDone()
	{
		Application.LoadLevel("MissionStart");
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	public void OnDestroy()
	{
    		Destroy( GameObject.Find("MainCamera") );
		Destroy( GameObject.Find("UI Root") );
		Destroy( this );	
	}
}
