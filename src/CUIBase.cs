/*
 * Each element owns one GameObject. CreateObjectEmpty makes a bare root and CreateMesh makes a
 * quad. SetParent and SetParentUI link the element into a CUserInterface, whose texture list feeds
 * SetMaterial and SetUVRect. Position, scale and depth are kept in fields and reach the transform
 * only through SetPos, so SetScale works by re-running SetPos. Colour, texture and UV calls go
 * straight to the object's MeshRenderer or MeshFilter, so they need a mesh object. AllClear
 * destroys the object and leaves m_pUIObject null.
 */
using UnityEngine;

/// <summary>
/// One UI element: a GameObject on layer 10 under the interface's root, placed in layout units
/// (GlobalData.g_fBaseWidth by g_fBaseHeight, origin bottom left), scaled to the screen by SetPos.
/// Images and buttons are quads of m_fWidth by m_fHeight, from their position or centred on it.
/// </summary>
public class CUIBase
{
    /// <summary>
    /// Same order as the global enUIType.
    /// </summary>
    public enum enUIType
    {
        enUIBASE,
        enUIIMG,
        enUIBTN,
        enUIANI,
        enUIAREA,
        enUITEXT,
    }

    /// <summary>
    /// Null until CreateObjectEmpty or CreateMesh runs, and null again after AllClear. The setters
    /// use it without a null check.
    /// </summary>
    protected GameObject m_pUIObject;
    protected CUserInterface m_pUserInterface;

    protected float m_fPosX;
    protected float m_fPosY;
    protected float m_fLocalScale = 1.0f;
    /// <summary>
    /// Used as the local z in SetPos, so it must be set before the first SetPos.
    /// </summary>
    public float m_fDepth;

    protected float m_fWidth;
    protected float m_fHeight;

    protected int m_iUIIndex;
    /// <summary>
    /// -1 means no texture or sub-image, which matches the guards in SetMaterial and SetUVRect.
    /// </summary>
    protected int m_iTexIndex = -1;
    protected int m_iChildIndex = -1;

    protected bool m_bVisible = true;
    /// <summary>
    /// Set before the mesh is made: the position is the quad's centre instead of its lower left.
    /// </summary>
    public bool m_bCenter;

    public CUIBase()
    {
    }

    public void CreateObjectEmpty(float fDepth)
    {
        m_fDepth = fDepth;
        // The bare root has no mesh or renderer, so the colour, material and UV calls cannot be
        // used on it. It only groups children.
        m_pUIObject = new GameObject("UIROOT");
        m_pUIObject.layer = 10;
    }

    protected void CreateMesh(string szName, int iIndex)
    {
        m_pUIObject = new GameObject(szName + iIndex);

        // Example: a centred 100 by 40 quad spans -50..50 by -20..20. Uncentred, it spans 0..100
        // by 0..40.
        float fLeft = m_bCenter ? -m_fWidth / 2 : 0;
        float fBottom = m_bCenter ? -m_fHeight / 2 : 0;

        Mesh mesh = new Mesh();
        // The vertex order is top left, top right, bottom left, bottom right. Both the uv arrays
        // and the two triangles (0,1,2 and 2,1,3) depend on this order.
        mesh.vertices = new Vector3[4] { new Vector3(fLeft, fBottom + m_fHeight, 0), new Vector3(fLeft + m_fWidth, fBottom + m_fHeight, 0),
                                         new Vector3(fLeft, fBottom, 0), new Vector3(fLeft + m_fWidth, fBottom, 0) };
        mesh.uv = new Vector2[4] { new Vector2(0, 1), new Vector2(1, 1), new Vector2(0, 0), new Vector2(1, 0) };
        mesh.triangles = new int[6] { 0, 1, 2, 2, 1, 3 };
        mesh.RecalculateNormals();
        mesh.RecalculateBounds();

        m_pUIObject.AddComponent<MeshFilter>().mesh = mesh;

        MeshRenderer pRender = m_pUIObject.AddComponent<MeshRenderer>();
        // Each element gets its own new material, so a colour or texture set on one element does
        // not reach another.
        pRender.material = new Material(Shader.Find("Sprites/Default"));
        pRender.castShadows = false;
        pRender.receiveShadows = false;
    }

    public void SetParent(Transform pParent)
    {
        m_pUIObject.transform.parent = pParent;
    }

    public void SetParentUI(CUserInterface pUserInterface)
    {
        m_pUserInterface = pUserInterface;
    }

    public virtual void SetPos(float fX, float fY)
    {
        m_fPosX = fX;
        m_fPosY = fY;

        // The next lines compute pos - pos * (1 - screen/base), which equals pos * screen/base.
        // Example: on a 1920 wide screen the factor is -0.5, so x 640 becomes 640 - 640 * (-0.5) =
        // 960.
        float fScaleDevideX = 1.0f - ((float)Screen.width / GlobalData.g_fBaseWidth);
        float fScaleDevideY = 1.0f - ((float)Screen.height / GlobalData.g_fBaseHeight);

        float fModifyPosX = (m_fPosX) - (m_fPosX) * fScaleDevideX;
        float fModifyPosY = (m_fPosY) - (m_fPosY) * fScaleDevideY;

        // Scale is written here rather than in SetScale, so every SetPos also refreshes it.
        m_pUIObject.transform.localScale = new Vector3(m_fLocalScale, m_fLocalScale, m_fLocalScale);
        // Only the transform gets the scaled value. The stored fields stay in layout units, so
        // GetPosX returns exactly what was passed in.
        m_pUIObject.transform.localPosition = new Vector3(fModifyPosX, fModifyPosY, m_fDepth);
    }

    public float GetPosX()
    {
        return m_fPosX;
    }

    public float GetPosY()
    {
        return m_fPosY;
    }

    public virtual float GetWidth()
    {
        return m_fWidth;
    }

    public float GetHeight()
    {
        return m_fHeight;
    }

    public GameObject GetObject()
    {
        return m_pUIObject;
    }

    public int GetIndex()
    {
        return m_iUIIndex;
    }

    public void AllClear()
    {
        if (m_pUIObject != null)
            GameObject.Destroy(m_pUIObject);

        m_pUIObject = null;
    }

    public virtual void SetVisible(bool bVisible)
    {
        m_bVisible = bVisible;
        m_pUIObject.SetActive(bVisible);
    }

    public bool GetVisible()
    {
        return m_bVisible;
    }

    public void SetScale(float fScale)
    {
        m_fLocalScale = fScale;
        // Re-applies the stored position so the new scale reaches the transform.
        SetPos(m_fPosX, m_fPosY);
    }

    public void SetEulerAngle(float fAngle)
    {
        m_pUIObject.transform.localEulerAngles = new Vector3(0, 0, fAngle);
    }

    public virtual void SetColor(Color pColor)
    {
        m_pUIObject.GetComponent<MeshRenderer>().material.color = pColor;
    }

    public float GetColorR()
    {
        return m_pUIObject.GetComponent<MeshRenderer>().material.color.r;
    }

    public float GetColorG()
    {
        return m_pUIObject.GetComponent<MeshRenderer>().material.color.g;
    }

    public float GetColorB()
    {
        return m_pUIObject.GetComponent<MeshRenderer>().material.color.b;
    }

    /// <summary>
    /// Index into the interface's texture list; -1 keeps the plain white material.
    /// </summary>
    public void SetMaterial(int iTexIndex)
    {
        if (iTexIndex == -1)
            return;

        // Throws if SetParentUI was never called, or if the interface has no TEX row with this
        // index, because GetTexture reads its dictionary directly.
        SetMaterial(m_pUserInterface.GetTexture(iTexIndex).m_pTexture.GetTexture());
    }

    public void SetMaterial(Texture pTexture)
    {
        m_pUIObject.GetComponent<MeshRenderer>().material.mainTexture = pTexture;
    }

    public void SetMaterial(Material pMaterial)
    {
        m_pUIObject.GetComponent<MeshRenderer>().material = pMaterial;
    }

    public Material GetMaterial()
    {
        return m_pUIObject.GetComponent<MeshRenderer>().material;
    }

    /// <summary>
    /// Sub-image iChildIndex of texture iTexIndex; -1 for either keeps the whole texture.
    /// </summary>
    public void SetUVRect(int iTexIndex, int iChildIndex)
    {
        if (iTexIndex == -1 || iChildIndex == -1)
            return;

        SetUVRect(m_pUserInterface.GetTexture(iTexIndex).GetRect(iChildIndex));
    }

    /// <summary>
    /// Same mapping as CBillboad3D.SetUVRect: the rect's bottom goes to the top vertices.
    /// </summary>
    public void SetUVRect(CTempTexRect rcRect)
    {
        // Example: a rect with top 0 and bottom 0.25 gives the top vertices v 0.25 and the bottom
        // vertices v 0. The values are the 0..1 fractions made from the RECT rows.
        m_pUIObject.GetComponent<MeshFilter>().mesh.uv = new Vector2[4] { new Vector2(rcRect.fRectLeft, rcRect.fRectBottom), new Vector2(rcRect.fRectRight, rcRect.fRectBottom),
                                                                         new Vector2(rcRect.fRectLeft, rcRect.fRectTop), new Vector2(rcRect.fRectRight, rcRect.fRectTop) };
    }

    public virtual int MouseTouchBtnCheck(int iClick, int iPosX, int iPosY, int iTouchIndex)
    {
        // Plain elements take no touches. -1 is the "no button" value that
        // CUserInterface.MouseTouchBtnCheck also uses.
        return -1;
    }

    /// <summary>
    /// Has no body. Drawing is done by the object's MeshRenderer, not by this call.
    /// </summary>
    public void Render(float fX, float fY)
    {
    }
}
