/*
 * Owns the map info and map render setting tables, both loaded in the constructor, plus a list of
 * mission tables for one map, built on demand. SetStageMissionInfo replaces that list with one
 * MissionInfoTable per stage of the chosen map, and GetListMissionInfo reads it back by zero-based
 * position. Until that call the count is 0 and the getter returns null.
 */
using UnityEngine;
using System.Collections.Generic;

class MapInfoTableMgr
{
    MapInfoTable m_pMapInfo;
    MapRSTable m_pMapRenderSetting;
    List<MissionInfoTable> m_pListMissionInfo;

    public MapInfoTableMgr()
    {
        string szRootPath = "Table/Android/";
        m_pMapInfo = new MapInfoTable();
        m_pMapInfo.SetResourceTable(szRootPath + "Map/Map_Info");

        m_pMapRenderSetting = new MapRSTable();
        m_pMapRenderSetting.SetResourceTable(szRootPath + "Map/Map_Render_Setting");
    }

    public void AllClear()
    {
        if (m_pMapInfo != null)
            m_pMapInfo.AllClear();
        m_pMapInfo = null;

        if (m_pMapRenderSetting != null)
            m_pMapRenderSetting.AllClear();
        m_pMapRenderSetting = null;

        if (m_pListMissionInfo != null)
        {
            foreach (MissionInfoTable pTable in m_pListMissionInfo)
            {
                pTable.AllClear();
            }
            m_pListMissionInfo.Clear();
            m_pListMissionInfo = null;
        }
    }

    public MapInfoTable GetMapinfoTable()
    {
        return m_pMapInfo;
    }

    public MapRSTable GetMapRSTable()
    {
        return m_pMapRenderSetting;
    }

    public int GetListMissionInfoCount()
    {
        if (m_pListMissionInfo != null)
            return m_pListMissionInfo.Count;

        return 0;
    }

    /// <summary>
    /// Once the list exists, a position outside it throws ArgumentOutOfRangeException.
    /// </summary>
    public MissionInfoTable GetListMissionInfo(int iIndex)
    {
        if (m_pListMissionInfo != null)
            return m_pListMissionInfo[iIndex];

        return null;
    }

    /// <summary>
    /// The map index must exist in Map_Info, because GetData returns null for a missing index and
    /// the loop below then throws NullReferenceException on m_iStageCount.
    /// </summary>
    public void SetStageMissionInfo(int iMapIndex)
    {
        MapInfoTbl pTbl = m_pMapInfo.GetData(iMapIndex);

        // The previous map's mission tables are emptied and dropped first, so the list only holds
        // the current map's stages.
        if (m_pListMissionInfo != null)
        {
            foreach (MissionInfoTable pTable in m_pListMissionInfo)
            {
                pTable.AllClear();
            }
            m_pListMissionInfo.Clear();
            m_pListMissionInfo = null;
        }

        m_pListMissionInfo = new List<MissionInfoTable>();
        for (int i = 0; i < pTbl.m_iStageCount; i++)
        {
            // Stage numbers start at 1 while list positions start at 0, so stage 1 ends up at
            // GetListMissionInfo(0). With a format such as Map/{0}/Stage_ and three stages in
            // English, the names are Map/Eng/Stage_1 to Map/Eng/Stage_3, which MissionInfoTable
            // then prefixes with Table/Android/.
            int iStageIndex = i + 1;
            string filename = string.Empty;
            if (UserInfo.CUserInfoOption.m_bKor)
                filename = string.Format(pTbl.m_szStageResource, "Kor") + iStageIndex;
            else
                filename = string.Format(pTbl.m_szStageResource, "Eng") + iStageIndex;

            MissionInfoTable pTableMgr = new MissionInfoTable();
            pTableMgr.SetResourceTable(filename);

            m_pListMissionInfo.Add(pTableMgr);
        }
    }
}
