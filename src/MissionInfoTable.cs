/*
 * Parses one stage's mission file into MissionInfoTbl records keyed by mission index.
 * MapInfoTableMgr creates one instance per stage and calls SetResourceTable with a relative name,
 * which this class prefixes with Table/Android/. Two columns are keyword strings converted to enum
 * values through the global keyword table, so the singleton's tables must be loaded before any
 * mission file is read.
 */
using System.Collections.Generic;
using System;
using System.Globalization;
using UnityEngine;

class MissionInfoTbl
{
    public int m_iIndex;
    public enMissionType m_enMissionType;
    public enNpcType m_enNpcTarget;
    public int m_iCount;
    public float m_fMissionTimer;
    public string m_szMissionString;
    public int m_iSuccessPoint;
    public int m_iUnitPoint;
    public int m_iItemRandom;
    public UnityEngine.Color m_Color;
}

class MissionInfoTable : CSVParser
{
    private Dictionary<int, MissionInfoTbl> m_mapMissionTable = new Dictionary<int, MissionInfoTbl>();

    public MissionInfoTable()
    {
    }

    public void AllClear()
    {
        m_mapMissionTable.Clear();
    }

    /// <summary>
    /// Unlike in MapInfoTable and MapRSTable, the name passed in here is relative to the root
    /// folder.
    /// </summary>
    public void SetResourceTable(string szFileName)
    {
        string szRootPath = "Table/Android/";
        LoadFile(szRootPath + szFileName);
    }   

    public override void Parse(string[] inputData)
    {
        int iIndex = 0;

        MissionInfoTbl pTbl = new MissionInfoTbl();
        pTbl.m_iIndex = Convert.ToInt32(inputData[iIndex++]);
        // An unknown keyword gives -1 from GetDataIndex, so the enum field receives the value -1
        // instead of the load failing.
        pTbl.m_enMissionType = (enMissionType)Singleton<GlobalTableMgr>.Instance.GetKeywordTable().GetDataIndex(inputData[iIndex++]);
        pTbl.m_enNpcTarget = (enNpcType)Singleton<GlobalTableMgr>.Instance.GetKeywordTable().GetDataIndex(inputData[iIndex++]);
        pTbl.m_iCount = Convert.ToInt32(inputData[iIndex++]);
        pTbl.m_fMissionTimer = Convert.ToSingle(inputData[iIndex++], CultureInfo.InvariantCulture);
        pTbl.m_szMissionString = inputData[iIndex++];
        pTbl.m_iSuccessPoint = Convert.ToInt32(inputData[iIndex++]);
        pTbl.m_iUnitPoint = Convert.ToInt32(inputData[iIndex++]);
        pTbl.m_iItemRandom = Convert.ToInt32(inputData[iIndex++]);

        // The tenth column holds three dot-separated integers, converted the same way as the
        // colors in MapRSTable.
        string szData = inputData[iIndex++];
        string[] szDataBuffer = szData.Split('.');
        pTbl.m_Color = CMath.GetColor(255, Convert.ToInt32(szDataBuffer[0]), Convert.ToInt32(szDataBuffer[1]), Convert.ToInt32(szDataBuffer[2]));
        m_mapMissionTable.Add(pTbl.m_iIndex, pTbl);
    }

    public int GetSize()
    {
        return m_mapMissionTable.Count;
    }

    public MissionInfoTbl GetData(int iIndex)
    {
        MissionInfoTbl pTbl;
        if (m_mapMissionTable.TryGetValue(iIndex, out pTbl))
        {
            return pTbl;
        }

        return null;
    }
}
