/*
 * Sets up a popup's root UI object under the CAMERA child of a scene object found by name, then
 * loads a UI layout into it. SetPopup must run first, because SetParentPopup and SetPopupDepth
 * both work on the m_pBaseUI that it creates.
 */
using UnityEngine;

#region Base
public class CPopupBase : CUserInterface
{
	protected int	m_iUniqueIndex;

	public int GetUniqueIndex()
	{
		return m_iUniqueIndex;
	}

   public void ClearPopup()
   {
      AllClearUI();      
   }

   public virtual void SetPopup( int iindex, string szName, string szLoadUIName, Transform pParents, float fDepth )
   {
     // GameObject.Find returns null when no active object has this name, and the next line would
     // then throw.
     GameObject pCameraObj = GameObject.Find(szName);

		 // Each axis is scaled by 2 / Screen.height, so a 720-pixel-high screen gives about
		 // 0.00278.
		 pCameraObj.transform.localScale = new Vector3(1.0f / Screen.height * 2, 1.0f / Screen.height * 2, 1.0f / Screen.height * 2);

     GameObject pObj  = GameObject.Find( szName + "/CAMERA" );
     m_pBaseUI = new CUIBase();

     m_pBaseUI.CreateObjectEmpty(fDepth); 
     m_pBaseUI.SetParent(pObj.transform);
     m_pBaseUI.SetPos(0, 0);
     
     m_fOriDepth = fDepth;

     LoadUI(szLoadUIName);

   }

   public void SetParentPopup(Transform pTrans)
   {
		m_pBaseUI.GetObject().transform.parent = pTrans;
   }

   public void SetPopupDepth(float fDepth)
   {
     m_pBaseUI.m_fDepth = fDepth;     
     m_pBaseUI.SetPos(0, 0);

     // The recorded original depth follows the new value, as it does in SetPopup.
     m_fOriDepth = fDepth;
   }

   public virtual void PopupInitStart()
   {
      return;
   }

   public virtual void OnUpdate()
   {
      if(Application.platform == RuntimePlatform.Android && UnityEngine.Input.GetKeyUp(KeyCode.Escape))
      {
	       return;
      }
   }
}
#endregion
