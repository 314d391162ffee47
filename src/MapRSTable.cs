/*
 * Parses the map render setting file into MapRSTbl records keyed by index. Each record holds fog
 * settings, the current ambient and skybox colors, target colors and a target timer. Loading waits
 * for SetResourceTable, which takes a full path. Colors are stored in the file as dot-separated
 * integer triples and turned into Color values with CMath.GetColor.
 */
using System.Collections.Generic;
using System;
using System.Globalization;
using UnityEngine;

class MapRSTbl 
{
    public int m_iIndex;
    public int m_iFogEnable;
    public float m_fDensity;
    public int m_fRangeStart;
    public int m_fRangeEnd;
    public UnityEngine.Color m_pFogColor;
    public UnityEngine.Color m_pAmbientColor;
    public UnityEngine.Color m_pSkyBoxColor;
    public UnityEngine.Color m_pTargetFogColor;
    public UnityEngine.Color m_pTargetAmbientColor;
    public UnityEngine.Color m_pTargetSkyBoxColor;
    public UnityEngine.Color m_pTargetLightColor;
    public float m_fTargetTimer;
}

class MapRSTable : CSVParser
{
    private Dictionary<int, MapRSTbl> m_mapMapRSTable = new Dictionary<int, MapRSTbl>();

    public MapRSTable()
    {   
    }

    public void AllClear()
    {
        m_mapMapRSTable.Clear();
    }

    public void SetResourceTable(string szFileName)
    {
        LoadFile(szFileName);
    }

    /// <summary>
    /// Reads thirteen fields. The fog color column sits between the fog flag and the density, so
    /// the file order differs from the declarations.
    /// </summary>
    public override void Parse(string[] inputData)
    {
        int iIndex = 0;

        MapRSTbl pTbl = new MapRSTbl();
        pTbl.m_iIndex = Convert.ToInt32(inputData[iIndex++]);
        pTbl.m_iFogEnable = Convert.ToInt32(inputData[iIndex++]);

        string szData = inputData[iIndex++];
        // Each color cell holds three integers separated by dots, so "200.180.150" splits into
        // 200, 180 and 150, which are passed after the constant 255. Parts beyond the third are
        // ignored, and fewer than three parts throw IndexOutOfRangeException.
        string[] szDataBuffer = szData.Split('.');
        pTbl.m_pFogColor = CMath.GetColor(255, Convert.ToInt32(szDataBuffer[0]), Convert.ToInt32(szDataBuffer[1]), Convert.ToInt32(szDataBuffer[2]));
        pTbl.m_fDensity = Convert.ToSingle(inputData[iIndex++], CultureInfo.InvariantCulture);
        // The range start and end are parsed as integers, so a cell such as 10.5 throws
        // FormatException.
        pTbl.m_fRangeStart = Convert.ToInt32(inputData[iIndex++]);
        pTbl.m_fRangeEnd = Convert.ToInt32(inputData[iIndex++]);

        // The remaining six colors repeat the same split-and-convert steps in file order: ambient,
        // skybox, then the four target colors.
        szData = inputData[iIndex++];
        szDataBuffer = szData.Split('.');
        pTbl.m_pAmbientColor = CMath.GetColor(255, Convert.ToInt32(szDataBuffer[0]), Convert.ToInt32(szDataBuffer[1]), Convert.ToInt32(szDataBuffer[2]));

        szData = inputData[iIndex++];
        szDataBuffer = szData.Split('.');
        pTbl.m_pSkyBoxColor = CMath.GetColor(255, Convert.ToInt32(szDataBuffer[0]), Convert.ToInt32(szDataBuffer[1]), Convert.ToInt32(szDataBuffer[2]));

        szData = inputData[iIndex++];
        szDataBuffer = szData.Split('.');
        pTbl.m_pTargetFogColor = CMath.GetColor(255, Convert.ToInt32(szDataBuffer[0]), Convert.ToInt32(szDataBuffer[1]), Convert.ToInt32(szDataBuffer[2]));

        szData = inputData[iIndex++];
        szDataBuffer = szData.Split('.');
        pTbl.m_pTargetAmbientColor = CMath.GetColor(255, Convert.ToInt32(szDataBuffer[0]), Convert.ToInt32(szDataBuffer[1]), Convert.ToInt32(szDataBuffer[2]));

        szData = inputData[iIndex++];
        szDataBuffer = szData.Split('.');
        pTbl.m_pTargetSkyBoxColor = CMath.GetColor(255, Convert.ToInt32(szDataBuffer[0]), Convert.ToInt32(szDataBuffer[1]), Convert.ToInt32(szDataBuffer[2]));

        szData = inputData[iIndex++];
        szDataBuffer = szData.Split('.');
        pTbl.m_pTargetLightColor = CMath.GetColor(255, Convert.ToInt32(szDataBuffer[0]), Convert.ToInt32(szDataBuffer[1]), Convert.ToInt32(szDataBuffer[2]));

        pTbl.m_fTargetTimer = Convert.ToSingle(inputData[iIndex++], CultureInfo.InvariantCulture);

        m_mapMapRSTable.Add(pTbl.m_iIndex, pTbl);
    }

    public int GetSize()
    {
        return m_mapMapRSTable.Count;
    }

    public MapRSTbl GetData(int iIndex)
    {
        MapRSTbl pTbl;
        if (m_mapMapRSTable.TryGetValue(iIndex, out pTbl))
        {
            return pTbl;
        }

        return null;
    }
}
