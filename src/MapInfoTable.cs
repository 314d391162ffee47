/*
 * Parses the map info file into MapInfoTbl records keyed by map index. Unlike the camera tables,
 * construction loads nothing: SetResourceTable must be called with a full path, as MapInfoTableMgr
 * does with Table/Android/Map/Map_Info. GetData returns null for an unknown index.
 */
using System.Collections.Generic;
using System;
using System.Globalization;
using UnityEngine;

class MapInfoTbl
{
    public int m_iIndex;
    public string m_szMapResource;
    public string m_szMapInfoString;
    public string m_szUnitResource;
    public string m_szIetmObject;
    public string m_szSkyBox;
    public int m_iStageCount;
    /// <summary>
    /// A composite format string; MapInfoTableMgr substitutes Kor or Eng into it and appends the
    /// stage number to name each mission file.
    /// </summary>
    public string m_szStageResource;
    public string m_szCloudEffect;  // 구름
    public float m_fMissionTime;
    public int m_iNight;
    public float m_fMapSizeX;
    public float m_fMapSizeY;
    public float m_fMapLow;
    public float m_fMapHeight;
}

class MapInfoTable : CSVParser
{
    private Dictionary<int,MapInfoTbl> m_mapMapTable = new Dictionary<int, MapInfoTbl>();
    public MapInfoTable()
    {
    }

    public void AllClear()
    {
        m_mapMapTable.Clear();
    }

    public void SetResourceTable(string szFileName)
    {
        LoadFile( szFileName);
    }   

    /// <summary>
    /// Reads fifteen fields by position. The file order differs from the field declarations,
    /// running mission time, then the night flag, then the cloud effect, so a new column must be
    /// read here at its position in the file, not beside the matching field.
    /// </summary>
    public override void Parse(string[] inputData)
    {
        int iIndex = 0;

        MapInfoTbl pTbl = new MapInfoTbl();
        pTbl.m_iIndex = Convert.ToInt32(inputData[iIndex++]);
        pTbl.m_szMapResource = inputData[iIndex++];
        pTbl.m_szMapInfoString = inputData[iIndex++];
        pTbl.m_szUnitResource = inputData[iIndex++];
        pTbl.m_szIetmObject = inputData[iIndex++];
        pTbl.m_szSkyBox = inputData[iIndex++];
        pTbl.m_iStageCount = Convert.ToInt32(inputData[iIndex++]);
        pTbl.m_szStageResource = inputData[iIndex++];
        pTbl.m_fMissionTime = Convert.ToSingle(inputData[iIndex++], CultureInfo.InvariantCulture);
        pTbl.m_iNight = Convert.ToInt32(inputData[iIndex++]);
        pTbl.m_szCloudEffect =  inputData[iIndex++];
        pTbl.m_fMapSizeX = Convert.ToSingle(inputData[iIndex++], CultureInfo.InvariantCulture);
        pTbl.m_fMapSizeY = Convert.ToSingle(inputData[iIndex++], CultureInfo.InvariantCulture);
        pTbl.m_fMapLow = Convert.ToSingle(inputData[iIndex++], CultureInfo.InvariantCulture);
        pTbl.m_fMapHeight = Convert.ToSingle(inputData[iIndex++], CultureInfo.InvariantCulture);

        m_mapMapTable.Add(pTbl.m_iIndex, pTbl);
    }

    public int GetSize()
    {
        return m_mapMapTable.Count;
    }

    public MapInfoTbl GetData(int iIndex)
    {
        MapInfoTbl pTbl;
        if (m_mapMapTable.TryGetValue(iIndex, out pTbl))
        {
            return pTbl;
        }

        return null;
    }
}
