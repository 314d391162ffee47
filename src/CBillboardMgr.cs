/*
 * Owns all billboards built through these methods, keyed by an integer handle that only grows.
 * init creates the root object and loads the textures listed in the billboard resource table.
 * SetBillboardType and SetBillboardBulletTail then build billboards, register them and return a
 * handle; the table-based ones hang under that root. Callers pass the handle to SetActive,
 * GetBillboard and DeleteBillboard, and Update turns visible billboards to the camera. AllClear
 * tears everything down and unloads the textures, after which init has to run again.
 */
using UnityEngine;
using System.Collections.Generic;
using UI;

class CBillboardMgr : Singleton<CBillboardMgr>
{
    private GameObject m_pBillboardRoot = null;

    /// <summary>
    /// Parents and children both live here under their own handles; a child is reachable only
    /// through its stored parent index.
    /// </summary>
    private Dictionary<int, CBillboad3D> m_mapBillboad3D = new Dictionary<int, CBillboad3D>();
    /// <summary>
    /// The next handle to hand out. It only grows until AllClear, so Dictionary.Add never meets a
    /// duplicate key and deleted handles are not reused before then.
    /// </summary>
    private int m_iBillboardCount = 0;

	/// <summary>
	/// Unloads the same texture names init loaded, skipping child entries marked "NONE", and resets
	/// the handle counter to 0. The root is destroyed at the end of the frame, so init must run
	/// again before new billboards are parented to it.
	/// </summary>
	public void AllClear() {
        foreach (KeyValuePair<int, CBillboad3D> iter in m_mapBillboad3D)
        {
            iter.Value.AllClear();
        }

        m_mapBillboad3D.Clear();

        for (int i = 0; i < Singleton<GlobalTableMgr>.Instance.GetBillboarResourceTable().GetSize(); ++i)
        {
            BillboarResourceTbl data = Singleton<GlobalTableMgr>.Instance.GetBillboarResourceTable().GetData(i);
            Singleton<UI.CUITextureMgr>.Instance.RemoveTexture(data.m_szStrParent);

            if (data.m_szStrChild != "NONE")
                Singleton<UI.CUITextureMgr>.Instance.RemoveTexture(data.m_szStrChild);
        }
        m_iBillboardCount = 0;
        Object.Destroy(m_pBillboardRoot);
    }

    public void init()
    {
        m_pBillboardRoot = new GameObject( "BILLBOARD_ROOT" );

        for (int i = 0; i < Singleton<GlobalTableMgr>.Instance.GetBillboarResourceTable().GetSize(); ++i)
        {
            BillboarResourceTbl data = Singleton<GlobalTableMgr>.Instance.GetBillboarResourceTable().GetData(i);
            Singleton<UI.CUITextureMgr>.Instance.AddTexture(data.m_szStrParent);

            if (data.m_szStrChild != "NONE")
                Singleton<UI.CUITextureMgr>.Instance.AddTexture(data.m_szStrChild);
        }
    }

    public CBillboad3D GetBillboard( int iIndex )
    {
        CBillboad3D Billboard3d;
        if (m_mapBillboad3D.TryGetValue( iIndex, out Billboard3d ))
        {
            return Billboard3d;
        }
        return null;
    }

    /// <summary>
    /// A linear scan that returns the first billboard whose parent index equals iIndex, or null;
    /// passing -1 matches any billboard that has no parent.
    /// </summary>
    public CBillboad3D GetBillboardChild(int iIndex)
    {
        foreach (KeyValuePair<int, CBillboad3D> iter in m_mapBillboad3D)
        {
            if (iter.Value.GetParentIndex() == iIndex)
                return iter.Value;
        }

        return null;
    }

    /// <summary>
    /// Shows or hides the billboard and its child together; an unknown handle is ignored.
    /// </summary>
    public void SetActive( int iIndex, bool bActive )
    {
        CBillboad3D Billboard3d;
        if (m_mapBillboad3D.TryGetValue(iIndex, out Billboard3d))
        {
            Billboard3d.SetVisible(bActive);

            CBillboad3D Billboard3dChild = GetBillboardChild(iIndex);
            if( Billboard3dChild != null )
                Billboard3dChild.SetVisible(bActive);
        }
    }

    /// <summary>
    /// Deleting a parent handle also clears and unregisters its child, while deleting a child
    /// handle directly leaves the parent in place.
    /// </summary>
    public void DeleteBillboard( int iIndex )
    {
        CBillboad3D Billboard3d;
        if (m_mapBillboad3D.TryGetValue(iIndex, out Billboard3d))
        {
            Billboard3d.AllClear();
            CBillboad3D Billboard3dChild = GetBillboardChild(iIndex);
            if (Billboard3dChild != null)
            {
                Billboard3dChild.AllClear();
                m_mapBillboad3D.Remove(Billboard3dChild.GetIndex());
            }
            m_mapBillboad3D.Remove(Billboard3d.GetIndex());
        }
    }

	// 빌보드 메쉬 만들기
	public int SetBillboardType(int iType) {
        int iRes = 0;

        // iType serves both as the enum value and as the resource table row index, so table rows
        // must follow the order of enBillboardType. A value with no matching case creates nothing
        // and returns 0.
        switch ((enBillboardType)iType)
        {
            case enBillboardType.enBT_TARGET:
                {
                    BillboarResourceTbl data = Singleton<GlobalTableMgr>.Instance.GetBillboarResourceTable().GetData(iType);
                    CUITexture pTex = Singleton<CUITextureMgr>.Instance.AddTexture(data.m_szStrParent);

                    CBillboad3D pBilboard = new CBillboad3D();
                    pBilboard.CreateMesh(m_iBillboardCount, pTex, true, -0.5f, -1);
                    m_mapBillboad3D.Add(m_iBillboardCount, pBilboard);
                    iRes = m_iBillboardCount;

                    ++m_iBillboardCount;
                    pBilboard.GetObject().transform.parent = m_pBillboardRoot.transform;
                    return m_iBillboardCount - 1;
                }
            // Builds a parent from m_szStrParent at z 0 and a child from m_szStrChild at z 0.1,
            // with the child's parent index set to the parent's handle. With a counter of 5, the
            // parent gets 5 and the child 6, the counter ends at 7, and 5 is returned; the child
            // is then reached through GetBillboardChild(5).
            case enBillboardType.enBT_GAGE:
                {
                    BillboarResourceTbl data = Singleton<GlobalTableMgr>.Instance.GetBillboarResourceTable().GetData(iType);
                    CUITexture pTex = Singleton<CUITextureMgr>.Instance.AddTexture(data.m_szStrParent);

                    CBillboad3D pBilboard = new CBillboad3D();
                    pBilboard.CreateMesh(m_iBillboardCount, pTex, true, 0.0f, -1);
                    m_mapBillboad3D.Add(m_iBillboardCount, pBilboard);
                    iRes = m_iBillboardCount;

                    ++m_iBillboardCount;
                    pTex = Singleton<CUITextureMgr>.Instance.AddTexture(data.m_szStrChild);

                    CBillboad3D pBilboardChild = new CBillboad3D();
                    pBilboardChild.CreateMesh(m_iBillboardCount, pTex, true, 0.1f, iRes);
                    m_mapBillboad3D.Add(m_iBillboardCount, pBilboardChild);

                    // The child follows the parent's transform, and only the parent hangs under
                    // the root; each still runs its own camera turn in Update.
                    pBilboardChild.GetObject().transform.parent = pBilboard.GetObject().transform;
                    pBilboard.GetObject().transform.parent = m_pBillboardRoot.transform;

                    ++m_iBillboardCount;
                    return m_iBillboardCount - 2;
                }
            case enBillboardType.enBT_STAR:
                {
                    BillboarResourceTbl data = Singleton<GlobalTableMgr>.Instance.GetBillboarResourceTable().GetData(iType);
                    CUITexture pTex = Singleton<CUITextureMgr>.Instance.AddTexture(data.m_szStrParent);
                    CBillboad3D pBilboard = new CBillboad3D();
                    pBilboard.CreateMesh(m_iBillboardCount, pTex, true, -0.5f, -1);
                    m_mapBillboad3D.Add(m_iBillboardCount, pBilboard);
                    iRes = m_iBillboardCount;
                    ++m_iBillboardCount;
                    pBilboard.GetObject().transform.parent = m_pBillboardRoot.transform;

                    return m_iBillboardCount - 1;
                }
            case enBillboardType.enBT_BULLET_TAIL:
                {
                    BillboarResourceTbl data = Singleton<GlobalTableMgr>.Instance.GetBillboarResourceTable().GetData(iType);
                    CUITexture pTex = Singleton<CUITextureMgr>.Instance.AddTexture(data.m_szStrParent);

                    CBillboad3D pBilboard = new CBillboad3D();
                    // Uses the fixed-size, left-anchored overload, unlike SetBillboardBulletTail,
                    // which builds a centred quad from the same table row.
                    pBilboard.CreateMesh(m_iBillboardCount, pTex);
                    m_mapBillboad3D.Add(m_iBillboardCount, pBilboard);
                    iRes = m_iBillboardCount;

                    ++m_iBillboardCount;
                    pBilboard.GetObject().transform.parent = m_pBillboardRoot.transform;
                    return m_iBillboardCount - 1;
                }
        }

        return iRes;
    }

    public int SetBillboardBulletTail( Vector3 vStartPos )
    {
        // vStartPos is not used.
        BillboarResourceTbl data = Singleton<GlobalTableMgr>.Instance.GetBillboarResourceTable().GetData((int)enBillboardType.enBT_BULLET_TAIL);
        CUITexture pTex = Singleton<CUITextureMgr>.Instance.AddTexture(data.m_szStrParent);

        CBillboad3D pBilboard = new CBillboad3D();
        pBilboard.CreateMesh(m_iBillboardCount, pTex, true, 0.0f, -1);
        m_mapBillboad3D.Add(m_iBillboardCount, pBilboard);

        ++m_iBillboardCount;
        pBilboard.GetObject().transform.parent = m_pBillboardRoot.transform;
        return m_iBillboardCount - 1;
    }

    /// <summary>
    /// Wraps a raw Texture in a centred billboard; its object is not parented under the root.
    /// </summary>
    public int SetBillboardType(Texture pTex)
    {
        CBillboad3D pBilboard = new CBillboad3D();
        pBilboard.CreateMesh(m_iBillboardCount, pTex, true, 0.0f, -1);
        m_mapBillboad3D.Add(m_iBillboardCount, pBilboard);

        ++m_iBillboardCount;
        return m_iBillboardCount - 1;
    }
    
    /// <summary>
    /// Every registered billboard, child or not, turns itself to the camera. Billboards must not be
    /// added or deleted from inside this loop, because changing a Dictionary while enumerating it
    /// throws.
    /// </summary>
    public void Update() {

        foreach (KeyValuePair<int, CBillboad3D> iter in m_mapBillboad3D)
        {
            iter.Value.Update();
        }
	}
}
