/*
 * Builds one textured quad in Unity and keeps it turned toward the main 3D camera. A CreateMesh
 * overload must run first: it creates the GameObject, a four-vertex, two-triangle mesh sized from
 * the texture, and an unshadowed Sprites/Default material. ReMeshRect and SetUVRect then reshape
 * or remap the quad. SetPos, SetScale and SetVisible place, size and show or hide it. While
 * visible, Update turns it toward the camera each frame, and AllClear releases the mesh, material
 * and object together.
 */
using UnityEngine;
using UI;

class CBillboad3D {
    /// <summary>
    /// -1 means no parent; a child billboard stores its parent's handle here, and that is the only
    /// link GetBillboardChild uses to find it.
    /// </summary>
    protected int m_iParentIndex = -1;
    
    /// <summary>
    /// Null until a CreateMesh overload runs; SetVisible, SetPos, SetScale, ReMeshRect, SetUVRect
    /// and AllClear all dereference it without a check.
    /// </summary>
    protected GameObject m_pBillObject = null;
    protected Vector3 m_vPos;
    /// <summary>
    /// Texture size in pixels; ReMeshRect reuses these to rebuild the quad with the same aspect
    /// ratio.
    /// </summary>
    protected float m_fWidth = 0;
    protected float m_fHeight = 0;

    protected float m_fScaleX = 0;
    protected float m_fScaleY = 0;

    protected bool m_bVisible = false;
    /// <summary>
    /// CreateMesh sets it to min(width,height) divided by itself, which is 1 for any texture with
    /// non-zero sides; SetPos adds it to the y of the stored m_vPos.
    /// </summary>
    protected float m_fTextureRate = 0;

    protected string m_szTexName;
    protected int m_iIndex = 0;
    protected bool m_bCenter = false;

	public virtual void AllClear()
    {
        // The mesh and material these properties return are per-object instances that Unity does
        // not free along with the GameObject, so each is destroyed explicitly; all three go at the
        // end of the frame.
        Object.Destroy(m_pBillObject.GetComponent<MeshFilter>().mesh);
        Object.Destroy(m_pBillObject.GetComponent<MeshRenderer>().material);
        Object.Destroy(m_pBillObject);
    }

    public bool GetVisible()
    {
        return m_bVisible;
    }

    public int GetIndex()
    {
        return m_iIndex;
    }

    public int GetParentIndex()
    {
        return m_iParentIndex;
    }

    public GameObject GetObject()
    {
        return m_pBillObject;
    }

    public void SetVisible( bool bVisible )
    {
        m_bVisible = bVisible;
        // Only the renderer is switched, so the object stays active; the stored flag is what makes
        // Update skip the camera turn while hidden.
        m_pBillObject.GetComponent<MeshRenderer>().enabled = bVisible;
    }

    public void SetPos( Vector3 vPos )
    {
        m_vPos = new Vector3( vPos.x, vPos.y + m_fTextureRate, vPos.z );

        m_pBillObject.transform.position = vPos;
    }

    public void SetScale(float fScaleX, float fScaleY, float fScaleZ )
    {
        m_fScaleX = fScaleX;
        m_fScaleY = fScaleY;

        // Only X and Y are remembered; Z goes straight to the transform.
        m_pBillObject.transform.localScale = new Vector3(m_fScaleX, m_fScaleY, fScaleZ);
    }

    /// <summary>
    /// The shorter texture side becomes one world unit, so a 256x128 texture gives fStandardSize
    /// 128 and a 2 by 1 quad. With bCenter, the quad is centred on the pivot at depth fZ (x -1..1,
    /// y -0.5..0.5). Without it, the left edge sits on the pivot (x 0..2) and z is 0 whatever fZ
    /// is.
    /// </summary>
    public void CreateMesh(int iIndex, CUITexture pTexture, bool bCenter, float fZ, int iParentIndex )
    {
        m_bCenter = bCenter;
        m_bVisible = true;
        m_iIndex = iIndex;
        m_iParentIndex = iParentIndex;

        m_szTexName = pTexture.GetTexName();
        m_fScaleX = m_fScaleY = 1.0f;
        m_pBillObject = new GameObject("Billboard_" + iIndex);

        m_fWidth = pTexture.GetTextureWidth();
        m_fHeight = pTexture.GetTextureHeight();

        float fStandardSize = Mathf.Min(m_fWidth, m_fHeight);
        float fTextureLengthSize = Mathf.Min(m_fWidth, m_fHeight);

#region Make Mesh
        m_pBillObject.AddComponent<MeshFilter>();
            
        Mesh mesh = new Mesh();
        mesh.name = "Plane";
        if (bCenter)
        {
            // Vertex order is top-left, top-right, bottom-left, bottom-right; the UV array, the
            // triangle list and SetUVRect all depend on this order.
            Vector3 Vertices0 = new Vector3( -(m_fWidth / fStandardSize) / 2, (m_fHeight / fStandardSize) / 2, fZ);
            Vector3 Vertices1 = new Vector3(  (m_fWidth / fStandardSize) / 2, (m_fHeight / fStandardSize) / 2, fZ);
            Vector3 Vertices2 = new Vector3( -(m_fWidth / fStandardSize) / 2, -(m_fHeight / fStandardSize) / 2, fZ);
            Vector3 Vertices3 = new Vector3(  (m_fWidth / fStandardSize) / 2, -(m_fHeight / fStandardSize) / 2, fZ);

            mesh.vertices = new Vector3[4] { Vertices0, Vertices1, Vertices2, Vertices3 };
        }
        else
        {
            Vector3 Vertices0 = new Vector3(0, (m_fHeight / fStandardSize) / 2, 0);
            Vector3 Vertices1 = new Vector3((m_fWidth / fStandardSize), (m_fHeight / fStandardSize) / 2, 0);
            Vector3 Vertices2 = new Vector3(0, -(m_fHeight / fStandardSize) / 2, 0);
            Vector3 Vertices3 = new Vector3((m_fWidth / fStandardSize), -(m_fHeight / fStandardSize) / 2, 0);
            mesh.vertices = new Vector3[4] { Vertices0, Vertices1, Vertices2, Vertices3 };
        }

        	Vector2 uv0 = new Vector2( 0, 1 );

	        Vector2 uv1 = new Vector2( 1, 1 );
	
	        Vector2 uv2 = new Vector2( 0, 0 );
	
	        Vector2 uv3 = new Vector2( 1, 0 );
        // Each corner takes the matching texture corner, so the whole texture is shown once,
        // unflipped.
        mesh.uv = new Vector2[4] {uv0, uv1, uv2, uv3};

        	// Triangles 0-1-2 and 2-1-3 share the 1-2 diagonal and both wind clockwise when seen
        	// from -Z, so the quad's front faces -Z, which the turn in Update relies on.
        	int[] triangles = new int[6] {0, 1, 2, 2, 1, 3};
        mesh.triangles = triangles;

        	mesh.RecalculateNormals( );
	    	mesh.RecalculateBounds( );
        	mesh.Optimize( );

        m_pBillObject.GetComponent<MeshFilter>().mesh = mesh;
#endregion Make Mesh 

#region Set Material 

        if (m_pBillObject.GetComponent<MeshRenderer>() == null)
            m_pBillObject.AddComponent<MeshRenderer>();

        m_pBillObject.GetComponent<MeshRenderer>().material.mainTexture = pTexture.GetTexture();
        // Shader.Find looks the shader up by name at run time, so Sprites/Default has to be
        // present in the build for the material to get it.
        m_pBillObject.GetComponent<MeshRenderer>().material.shader = Shader.Find("Sprites/Default");

        Color color;
        color = new Color();
        color.a = 1.0f;
        color.r = 1.0f;
        color.g = 1.0f;
        color.b = 1.0f;
        // Opaque white leaves the texture colours untinted.
        m_pBillObject.GetComponent<MeshRenderer>().material.color = color;

#endregion Set Material 

        m_fTextureRate = fTextureLengthSize / fStandardSize;
        
#region Set GameObject Flag (Don't Cast Shadow)

        m_pBillObject.GetComponent<MeshRenderer>().castShadows = false;
        m_pBillObject.GetComponent<MeshRenderer>().receiveShadows = false;

        // Set Layer Billboard
        m_pBillObject.layer = 11;

#endregion Set GameObject Flag
    }
    
    /// <summary>
    /// Same construction as the CUITexture overload, but the size comes from the raw Texture's
    /// pixel width and height, and m_szTexName is left unset.
    /// </summary>
    public void CreateMesh(int iIndex, Texture pTexture, bool bCenter, float fZ, int iParentIndex)
    {
        m_bCenter = bCenter;
        m_bVisible = true;
        m_iIndex = iIndex;
        m_iParentIndex = iParentIndex;

        m_fScaleX = m_fScaleY = 1.0f;
        m_pBillObject = new GameObject("Billboard_" + iIndex);

        m_fWidth = pTexture.width;
        m_fHeight = pTexture.height;

        float fStandardSize = Mathf.Min(m_fWidth, m_fHeight);
        float fTextureLengthSize = Mathf.Min(m_fWidth, m_fHeight);

        #region Make Mesh
        m_pBillObject.AddComponent<MeshFilter>();

        Mesh mesh = new Mesh();
        mesh.name = "Plane";
        if (bCenter)
        {
            Vector3 Vertices0 = new Vector3(-(m_fWidth / fStandardSize) / 2, (m_fHeight / fStandardSize) / 2, fZ);
            Vector3 Vertices1 = new Vector3((m_fWidth / fStandardSize) / 2, (m_fHeight / fStandardSize) / 2, fZ);
            Vector3 Vertices2 = new Vector3(-(m_fWidth / fStandardSize) / 2, -(m_fHeight / fStandardSize) / 2, fZ);
            Vector3 Vertices3 = new Vector3((m_fWidth / fStandardSize) / 2, -(m_fHeight / fStandardSize) / 2, fZ);

            mesh.vertices = new Vector3[4] { Vertices0, Vertices1, Vertices2, Vertices3 };
        }
        else
        {
            Vector3 Vertices0 = new Vector3(0, (m_fHeight / fStandardSize) / 2, 0);
            Vector3 Vertices1 = new Vector3((m_fWidth / fStandardSize), (m_fHeight / fStandardSize) / 2, 0);
            Vector3 Vertices2 = new Vector3(0, -(m_fHeight / fStandardSize) / 2, 0);
            Vector3 Vertices3 = new Vector3((m_fWidth / fStandardSize), -(m_fHeight / fStandardSize) / 2, 0);
            mesh.vertices = new Vector3[4] { Vertices0, Vertices1, Vertices2, Vertices3 };
        }

        Vector2 uv0 = new Vector2(0, 1);

        Vector2 uv1 = new Vector2(1, 1);

        Vector2 uv2 = new Vector2(0, 0);

        Vector2 uv3 = new Vector2(1, 0);
        mesh.uv = new Vector2[4] { uv0, uv1, uv2, uv3 };

        int[] triangles = new int[6] { 0, 1, 2, 2, 1, 3 };
        mesh.triangles = triangles;

        mesh.RecalculateNormals();
        mesh.RecalculateBounds();
        mesh.Optimize();

        m_pBillObject.GetComponent<MeshFilter>().mesh = mesh;
        #endregion Make Mesh 

        #region Set Material 

        if (m_pBillObject.GetComponent<MeshRenderer>() == null)
            m_pBillObject.AddComponent<MeshRenderer>();

        m_pBillObject.GetComponent<MeshRenderer>().material.mainTexture = pTexture;
        m_pBillObject.GetComponent<MeshRenderer>().material.shader = Shader.Find("Sprites/Default");

        Color color;
        color = new Color();
        color.a = 1.0f;
        color.r = 1.0f;
        color.g = 1.0f;
        color.b = 1.0f;
        m_pBillObject.GetComponent<MeshRenderer>().material.color = color;

        #endregion Set Material 

        m_fTextureRate = fTextureLengthSize / fStandardSize;

        #region Set GameObject Flag (Don't Cast Shadow)

        m_pBillObject.GetComponent<MeshRenderer>().castShadows = false;
        m_pBillObject.GetComponent<MeshRenderer>().receiveShadows = false;

        // Set Layer Billboard
        m_pBillObject.layer = 11;

        #endregion Set GameObject Flag
    }


    /// <summary>
    /// Always builds a 1 by 1 quad anchored at its left edge (x 0..1, y -0.5..0.5, z 0), whatever
    /// the texture's proportions, so the texture is stretched to fit. There is no parent, bCenter
    /// is false, and the final size is set through SetScale.
    /// </summary>
    public void CreateMesh(int iIndex, CUITexture pTexture)
    {
        m_bCenter = false;
        m_bVisible = true;
        m_iIndex = iIndex;
        m_iParentIndex = -1;

        m_fScaleX = m_fScaleY = 1.0f;
        m_pBillObject = new GameObject("Billboard_" + iIndex);

        m_fWidth = pTexture.GetTextureWidth();
        m_fHeight = pTexture.GetTextureHeight();

        float fStandardSize = Mathf.Min(m_fWidth, m_fHeight);
        float fTextureLengthSize = Mathf.Min(m_fWidth, m_fHeight);

        #region Make Mesh
        m_pBillObject.AddComponent<MeshFilter>();

        Mesh mesh = new Mesh();
        mesh.name = "Plane";
        {
            Vector3 Vertices0 = new Vector3(0, 0.5f, 0);
            Vector3 Vertices1 = new Vector3(1, 0.5f, 0);
            Vector3 Vertices2 = new Vector3(0, -0.5f, 0);
            Vector3 Vertices3 = new Vector3(1, -0.5f, 0);
            mesh.vertices = new Vector3[4] { Vertices0, Vertices1, Vertices2, Vertices3 };
        }

        Vector2 uv0 = new Vector2(0, 1);

        Vector2 uv1 = new Vector2(1, 1);

        Vector2 uv2 = new Vector2(0, 0);

        Vector2 uv3 = new Vector2(1, 0);
        mesh.uv = new Vector2[4] { uv0, uv1, uv2, uv3 };

        int[] triangles = new int[6] { 0, 1, 2, 2, 1, 3 };
        mesh.triangles = triangles;

        mesh.RecalculateNormals();
        mesh.RecalculateBounds();
        mesh.Optimize();

        m_pBillObject.GetComponent<MeshFilter>().mesh = mesh;
        #endregion Make Mesh 

        #region Set Material 

        if (m_pBillObject.GetComponent<MeshRenderer>() == null)
            m_pBillObject.AddComponent<MeshRenderer>();

        m_pBillObject.GetComponent<MeshRenderer>().material.mainTexture = pTexture.GetTexture();
        m_pBillObject.GetComponent<MeshRenderer>().material.shader = Shader.Find("Sprites/Default");

        Color color;
        color = new Color();
        color.a = 1.0f;
        color.r = 1.0f;
        color.g = 1.0f;
        color.b = 1.0f;
        m_pBillObject.GetComponent<MeshRenderer>().material.color = color;

        #endregion Set Material 

        m_fTextureRate = fTextureLengthSize / fStandardSize;

        #region Set GameObject Flag (Don't Cast Shadow)

        m_pBillObject.GetComponent<MeshRenderer>().castShadows = false;
        m_pBillObject.GetComponent<MeshRenderer>().receiveShadows = false;

        // Set Layer Billboard
        m_pBillObject.layer = 11;

        #endregion Set GameObject Flag
    }

    /// <summary>
    /// Rebuilds the quad in the centred layout at z 0, whatever bCenter and fZ it was created with,
    /// so that only the leftmost fScale fraction of the quad and of the texture remains. The
    /// right-edge x and the right-edge u shrink together, so the texture is cropped rather than
    /// squeezed.
    /// </summary>
    public void ReMeshRect(float fScale)
    {
        float fStandardSize = Mathf.Min(m_fWidth, m_fHeight);
        float fTextureLengthSize = Mathf.Min(m_fWidth, m_fHeight);

        // The previous mesh is destroyed (at the end of the frame) before the replacement is
        // assigned, so repeated calls leave no Mesh behind.
        Object.Destroy(m_pBillObject.GetComponent<MeshFilter>().mesh);
        Mesh mesh = new Mesh();
        mesh.name = "Plane";

        Vector3 Vertices0 = new Vector3(-(m_fWidth / fStandardSize) / 2, (m_fHeight / fStandardSize) / 2, 0);
        // For example, a 256x128 texture gives a half width of 1 and a full width of 2. With
        // fScale 0.25 the right edge is 1 - 2*0.75 = -0.5, so the quad spans -1..-0.5 and shows u
        // 0..0.25. fScale 1 gives the full quad, and 0 collapses it to zero width.
        Vector3 Vertices1 = new Vector3((m_fWidth / fStandardSize) / 2 - (m_fWidth/fStandardSize)*(1- fScale) , (m_fHeight / fStandardSize) / 2, 0);
        Vector3 Vertices2 = new Vector3(-(m_fWidth / fStandardSize) / 2, -(m_fHeight / fStandardSize) / 2, 0);
        Vector3 Vertices3 = new Vector3( (m_fWidth / fStandardSize) / 2 - (m_fWidth/fStandardSize)*(1- fScale) , -(m_fHeight / fStandardSize) / 2, 0);
        
        mesh.vertices = new Vector3[4] { Vertices0, Vertices1, Vertices2, Vertices3 };
        Vector2 uv0 = new Vector2(0, 1);
        Vector2 uv1 = new Vector2(fScale, 1);
        Vector2 uv2 = new Vector2(0, 0);
        Vector2 uv3 = new Vector2(fScale, 0);
        mesh.uv = new Vector2[4] { uv0, uv1, uv2, uv3 };

        int[] triangles = new int[6] { 0, 1, 2, 2, 1, 3 };
        mesh.triangles = triangles;

        mesh.RecalculateNormals();
        mesh.RecalculateBounds();
        mesh.Optimize();

        m_pBillObject.GetComponent<MeshFilter>().mesh = mesh;
    }

    /// <summary>
    /// Replaces only the UVs of the current mesh and keeps its vertices. The top-edge vertices 0
    /// and 1 take fRectBottom and the bottom-edge vertices 2 and 3 take fRectTop, so the rect's
    /// bottom value is sampled at the top of the quad. A later ReMeshRect discards these UVs.
    /// </summary>
    public void SetUVRect( CTempTexRect rcRect )
    {
        m_pBillObject.GetComponent<MeshFilter>().mesh.uv = new Vector2[4] { new Vector2(rcRect.fRectLeft, rcRect.fRectBottom), new Vector2(rcRect.fRectRight, rcRect.fRectBottom),
                                                                            new Vector2(rcRect.fRectLeft, rcRect.fRectTop   ), new Vector2(rcRect.fRectRight, rcRect.fRectTop   ) };
    }

    public virtual void Update()
    {
        if( false == m_bVisible )
            return;

        // LookAt points the object's +Z at the camera, but the quad's front faces -Z; the half
        // turn about Y brings that front toward the camera so the texture is not seen mirrored.
        m_pBillObject.transform.LookAt(Singleton<CInGameStageMgr>.Instance.GetMain3dCamera().GetObject().transform);

        m_pBillObject.transform.rotation *= Quaternion.Euler(new Vector3(0f, 180f, 0f));

    }

}
