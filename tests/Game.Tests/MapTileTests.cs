/*
 * Builds a MapTile tool on a 6 by 6 layout and checks what its calls lay out. That covers the cull
 * points on a map piece, the tiles under MapRoot, and a later layout that replaces them.
 */
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class MapTileTests
    {
        /// <summary>
        /// A 6 by 6 size gives 36 positions, numbered 0..35. Init is called once the fields are
        /// set.
        /// </summary>
        static MapTile Tool()
        {
            MapTile pTool = new GameObject("MapTool").AddComponent<MapTile>();
            pTool.m_iMapSizeX = 6;
            pTool.m_iMapSizeY = 6;
            pTool.m_fMapSpaceX = 200;
            pTool.m_fMapSpaceY = 100;
            pTool.m_iSelectMap = 1;
            pTool.Init();
            return pTool;
        }

        [Fact]
        public void TheInspectorsCallsLayTheMapPiecesUnderMapRootAndTheCullPoints()
        {
            using (new Play("LogoScene"))
            {
                MapTile pTool = Tool();
                // Init fills the options with NONE at index 0, so selection 1 is MapPiece_1.
                Assert.Equal(new[] { "NONE", "MapPiece_1" }, pTool.m_szOption);

                pTool.DummyMake();
                Assert.Equal(new Vector3(-140, 0, 100), GameObject.Find("MapPiece_1(Clone)/Cull_6").transform.position);
                Assert.NotNull(GameObject.Find("MapPiece_1(Clone)/Cull_35"));

                pTool.SetTileMap();
                Assert.Equal(new Vector3(1200, 0, 1300), GameObject.Find("MapRoot/Map_9").transform.position);
                Assert.NotNull(GameObject.Find("MapRoot/Map_35").GetComponent<MeshRenderer>());
                Assert.Null(GameObject.Find("MapRoot/Map_36"));
            }
        }

        [Fact]
        public void ALaterLayoutReplacesTheMapRootAndSelectionZeroLaysNothing()
        {
            using (new Play("LogoScene"))
            {
                MapTile pTool = Tool();
                pTool.SetTileMap();
                pTool.m_iMapSizeX = 1;
                pTool.SetTileMap();
                // With X cut to 1, only 6 tiles remain, up to Map_5, so Map_6 onward went with the
                // replaced root.
                Assert.Null(GameObject.Find("MapRoot/Map_6"));
                Assert.NotNull(GameObject.Find("MapRoot/Map_5"));

                pTool.m_iSelectMap = 0;
                GameObject pRoot = GameObject.Find("MapRoot");
                pTool.SetTileMap();
                // Selection 0 is NONE, and the existing MapRoot is left as it was.
                Assert.Same(pRoot, GameObject.Find("MapRoot"));
            }
        }
    }
}
