/*
 * Shows a loading screen while the inGame scene loads asynchronously, turning the loading bar
 * image by a growing angle each frame until the load is done; OnDestroy clears the UI, textures
 * and the loading camera.
 */
using UnityEngine;
using System.Collections;

class LoadingScene : MonoBehaviour {

    CUserInterface m_pUserInterface = null;
    CUIImage m_pUILoadingBar = null;
    float m_fElapsedTimer = 0;

	// Use this for initialization
	void Start () {
        m_pUserInterface = new CUserInterface();
        m_pUserInterface.Init("LOADINGUICAMERA", -9.5f);
        m_pUserInterface.LoadUI("Table/UI/Loading");

        m_pUILoadingBar = m_pUserInterface.GetUI(enUIType.enUIIMG, 1) as CUIImage;
        StartCoroutine(Loading ());
        Debug.Log ("Loading complete");
	}
 
	IEnumerator Loading() {                    
		AsyncOperation async = Application.LoadLevelAsync("inGame");              
		while (!async.isDone) {                   
			// Advances 5 per frame, not per second, so the spin speed follows the frame rate.
			m_fElapsedTimer += 5;
			m_pUILoadingBar.SetEulerAngle(-m_fElapsedTimer);
			yield return true;           
		}       	
	}
	
	public void SetStartBtnClickDelegate()
	{
	}
	
	// Update is called once per frame
	void Update () {
	}

    public void OnDestroy()
    {
        m_pUserInterface.AllClearUI();
        Singleton<UI.CUITextureMgr>.Instance.AllClear();

        GameObject.Destroy(GameObject.Find("LOADINGUICAMERA"));
        GameObject.Destroy(this);
    }

}
