/*
 * Builds map layouts from the MapToolEditor table. Init must run first, since it loads the table
 * that DummyMake and SetTileMap read and fills m_szOption with its map names. SetTileMap places
 * copies of the selected map prefab in a grid under a new MapRoot, naming them Map_N as CMapMgr
 * looks them up. DummyMake adds a six by six grid of Cull_N markers under one copy.
 */
using UnityEngine;

public class MapTile : MonoBehaviour {
	
	public int m_iMapSizeX;
	public int m_iMapSizeY;
	public float m_fMapSpaceX;
	public float m_fMapSpaceY;
	public int m_iSelectMap;
	
	MapToolEditorTable m_pEditorTable;
	
	public string[] m_szOption;
	
	public void Init()
	{
		m_pEditorTable = new MapToolEditorTable( "Table/MapToolEditor" );
		
		m_szOption = new string[m_pEditorTable.GetSize()];
		
		for( int i = 0; i < m_pEditorTable.GetSize(); i ++ )
		{
			m_szOption[i] = m_pEditorTable.GetData(i).m_szMapName;	
		}
	}
	
	// Use this for initialization
	void Start () {
	
	}
	
	public void DummyMake()
	{
		MapToolEditorTbl pEditorTbl = m_pEditorTable.GetData( m_iSelectMap );
		
		GameObject pMap = Instantiate( Resources.Load( pEditorTbl.m_szResourceName )) as GameObject;
		int iCullNum = 0;
		
		for( int j = 0; j <= 5; j ++ )
		{
		for( int i = 0; i <= 5; i ++ )
		{	
		GameObject pMyCull = new GameObject( "Cull_" + iCullNum ) ;
		// -1200/5 is integer -240, so the coordinates step 100, -140 … -1100; for j = 2, i = 3 the
		// marker is Cull_15 at (-380, 0, -620).
		pMyCull.transform.position = new Vector3(((100) + (j * (-1200/5))),0,((100) + (i * (-1200/5))));
		pMyCull.transform.parent = pMap.transform;
		iCullNum ++;
		}
		}
		
	}
	
	
	public void SetTileMap()
	{
		if( m_iMapSizeX == 0 || m_iMapSizeY == 0 ) return ;
		// Index 0 is treated as no map selected.
		if( m_iSelectMap == 0 ) return ;
		
		if( GameObject.Find( "MapRoot" ) != null )
			DestroyImmediate( GameObject.Find( "MapRoot" ) );	
		
		GameObject pMapRoot = new GameObject( "MapRoot" );
		
		for( int i = 0; i < m_iMapSizeX; i ++ )
		{
		for( int j = 0; j < m_iMapSizeY; j ++ )
		{
			// With m_iMapSizeY = 4, i = 1 and j = 2, the tile becomes Map_6.
			int iMapIndex = j + (i*m_iMapSizeY);
			MapToolEditorTbl pEditorTbl = m_pEditorTable.GetData( m_iSelectMap );
			GameObject pMap = Instantiate( Resources.Load( pEditorTbl.m_szResourceName )) as GameObject;
			pMap.transform.position = new Vector3(i*m_fMapSpaceX,0,j*m_fMapSpaceY);
			pMap.transform.parent = pMapRoot.transform;
			pMap.name = "Map_" + iMapIndex;	
			}
		}
		
		// Moving the root after the tiles are placed shifts every tile by (1000, 0, 1000).
		pMapRoot.transform.position = new Vector3( 1000, 0, 1000 );
	}
}
