/*
 * Each frame, if bBilboard is set and CInGameStageMgr has a main 3D camera, turns the renderer's
 * transform to face that camera and then applies the Euler offset in Rotate. ExecuteInEditMode
 * makes this run in the editor as well.
 */
using UnityEngine;

[ExecuteInEditMode()]
[System.Serializable]
public class BillboardInspector : MonoBehaviour
{

    public bool bBilboard = true;
    public Vector3 Rotate = new Vector3(0, 0, 0);


    void Start()
    {
    }

    void OnEnable()
    {
    }

    void Update()
    {
        Camera pCamera = null;

        if (Singleton<CInGameStageMgr>.Instance.GetMain3dCamera() != null)
            pCamera = Singleton<CInGameStageMgr>.Instance.GetMain3dCamera().GetObject().camera;

        if (bBilboard && pCamera != null)
        {
            renderer.transform.LookAt(pCamera.transform);
            renderer.transform.rotation *= Quaternion.Euler(Rotate);
        }
    }
}
