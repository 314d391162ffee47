/*
 * Base MonoBehaviour for scenes. It offers overridable handlers that each take one string and,
 * apart from OnFinish, do nothing by default. It also holds touch flags, a saved time scale, and
 * two static flags shared by every scene.
 */
using UnityEngine;

using System.Xml.Serialization;

public class SceneBase : MonoBehaviour
{
	protected bool m_bGetTouchBegin;
	protected bool m_bGetTouchMove;
	protected bool m_bGetTouchEnd;
    protected float m_fOldTimeScale = 1.0f;

    /// <summary>
    /// Static, so one value is shared by all scenes and outlasts a scene change while the app runs.
    /// </summary>
    public static bool m_bBackKeyPress = false;
    public static bool m_bPause;

    public CUIText m_pDebugText;

    private void Awake()
    {
    }

    //인앱 처리
    public virtual void InAppConsumeResult(string szString)
    {
    }

    public virtual void InAppBuyItemResult(string strResult)
    {

    }

    public virtual void InAppInitResult(string szString)
    {

    }

    public void AndroidSetUP(string szStr)
    {

    }


    public virtual void OnPause(string szStr)
    {

    }

    public virtual void OnResume(string szStr)
    {
    
    }

    /// <summary>
    /// The default quits the application; an override that does not call base does not quit.
    /// </summary>
    public virtual void OnFinish(string szStr)
    {
        Application.Quit();
    }

    public virtual void OnTouchEvent(string szStr)
    {

    }

    public virtual void OnGyroEvent(string szStr)
    {

    }

    public virtual void OnAccelEvent(string szStr)
    {

    }

    public void OnBackKeyPressCancel(string szStr)
    {
        m_bBackKeyPress = false;
    }


    public virtual void OnCancel(string szStr)
    {

    }

    public virtual void OnOK(string szStr)
    {

    }

    public virtual void OnAndroidTouchEvent(string szStr)
    {
    }

}
