/*
 * Floating hit text. The constructor instantiates the UI/HITNUMBER prefab from Resources under a
 * parent and hides it. SetString sets the text and start position, SetActive(true) shows it and
 * restarts its timer, and Updatet, which the caller must run each frame, bobs it vertically,
 * scales it with camera distance, turns it to face the camera and hides it after one second.
 */
using UnityEngine;

class CNpcHitNumber
{
    private float m_fTimer;

    //NPC 포인트 텍스트
    protected GameObject m_pHitText;

    public CNpcHitNumber(GameObject pParent)
    {

        m_pHitText = Object.Instantiate(Resources.Load("UI/HITNUMBER")) as GameObject;
        m_pHitText.transform.parent = pParent.transform;

        SetActive(false);
    }

    public void Clear()
    {
        Object.Destroy(m_pHitText);
    }

    public bool GetActive()
    {
        return m_bActive;
    }

    public void SetActive(bool bActive)
    {
        m_bActive = bActive;
        m_pHitText.SetActive(bActive);
        // Resetting here gives every activation a full second on screen.
        m_fTimer = 0;
    }

    public void SetString(string szText, Vector3 vPos)
    {
        TextMesh mesh = m_pHitText.GetComponent<TextMesh>();
        mesh.text = szText;
        m_vPos = vPos;
        m_pHitText.transform.position = vPos;
    }
    Vector3 m_vPos;

    bool m_bActive;

    public void Updatet()
    {
        if (!m_bActive)
        {
            return;
        }

        m_fTimer += Time.deltaTime;

        // sin(4t) is positive until about 0.785 s (π/4), so the text rises and then drifts back
        // down before it hides at one second.
        float speed = Mathf.Sin(m_fTimer * 4);

        // A GameObject named MainCamera must exist, because it is looked up by name every frame.
        GameObject pCamera = GameObject.Find("MainCamera");

        float distance = Vector3.Distance(m_vPos, pCamera.transform.position);

        // Scaled by frame time: a fifth of a unit a frame at 60 frames a second.
        m_vPos.y += speed * 12f * Time.deltaTime;

        m_pHitText.transform.position = new Vector3(m_vPos.x, m_vPos.y, m_vPos.z);

        // Scale grows with distance so the text stays readable, for example 200 units away gives a
        // scale of 3.
        m_pHitText.transform.localScale = new Vector3(1 + distance / 100, 1 + distance / 100, 1 + distance / 100);

        m_pHitText.transform.LookAt(pCamera.transform);

        // LookAt points the text's forward axis at the camera, and the half turn about y keeps the
        // text from showing mirrored.
        m_pHitText.transform.Rotate(new Vector3(0, 180, 0));

        if (m_fTimer > 1.0f)
            SetActive(false);
    }
};
