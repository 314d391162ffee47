/*
 * Loads a three-column file of index, map name and resource name into a dictionary keyed by index
 * when constructed, and returns null from GetData for an unknown index.
 */
using System.Collections.Generic;
using System;
using UnityEngine;

class MapToolEditorTbl
{
    public int m_iIndex;
    public string m_szMapName;
    public string m_szResourceName;
}

class MapToolEditorTable : CSVParser
{
    private Dictionary<int,MapToolEditorTbl> m_mapMapToolEditorTbl = new Dictionary<int, MapToolEditorTbl>();

    public MapToolEditorTable(string szFileName)
    {
        LoadFile(szFileName);
    }

    public void AllClear()
    {
        m_mapMapToolEditorTbl.Clear();
    }

    public override void Parse(string[] inputData)
    {
        int iIndex = 0;
        MapToolEditorTbl pTbl = new MapToolEditorTbl();
        pTbl.m_iIndex = Convert.ToInt32(inputData[iIndex++]);
        pTbl.m_szMapName = inputData[iIndex++];
        pTbl.m_szResourceName = inputData[iIndex++];

        // A second record with the same index makes Add throw ArgumentException, which stops the
        // load at that point.
        m_mapMapToolEditorTbl.Add(pTbl.m_iIndex,pTbl);
    }

    public int GetSize()
    {
        return m_mapMapToolEditorTbl.Count;
    }

    public MapToolEditorTbl GetData(int iID)
    {
        MapToolEditorTbl pTbl;
        if (m_mapMapToolEditorTbl.TryGetValue(iID, out pTbl))
        {
            return pTbl;
        }

        return null;
    }
};
