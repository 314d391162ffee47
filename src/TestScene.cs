/*
 * Shows the title UI on start and loads the MissionStart scene once more than 3 seconds of scaled
 * frame time have passed. On destruction it removes the objects named MainCamera and UICAMERA and
 * clears the UI.
 */
using UnityEngine;

public class TestScene : MonoBehaviour
{
    private CUserInterface m_pUserInterface;
    private bool m_bSkipScene;
    private float m_fTimer;

    void Start()
    {
        m_pUserInterface = new CUserInterface();
        m_pUserInterface.Init("UICAMERA", 0.0f);
        m_pUserInterface.LoadUI("Table/Title");

    }


    void Update()
    {

        if (m_bSkipScene)
            return;

        m_fTimer += Time.deltaTime;

        if (m_fTimer > 3.0f)
        {
             // Set before LoadLevel so that frames running before the scene changes return early
             // and do not load it again.
             m_bSkipScene = true;
             Application.LoadLevel("MissionStart");



        }

    }

    public void OnDestroy()
    {
        Destroy(GameObject.Find("MainCamera"));
        Destroy(GameObject.Find("UICAMERA"));

        m_pUserInterface.AllClearUI();

        Destroy(this);
    }

};
