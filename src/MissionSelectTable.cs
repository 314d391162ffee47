/*
 * Loads mission rows into a dictionary keyed by mission index and answers lookups by that index.
 * Parse reads fixed column positions: index, name, three objectives, story and reward points.
 * GetData returns null for an unknown index instead of throwing.
 */
using System.Collections.Generic;
using System;

class MissionSelectTbl
{
    public int m_iIndex;
    /// <summary>
    /// Each parsed row adds exactly three entries here, one per objective column, and placeholder
    /// objectives are stored as empty strings.
    /// </summary>
    public List<string> m_szMissionObj = new List<string>();
    public string m_szMissionName;
    public string m_szMissionStory;
    public int m_iRewardPoint;
}

class MissionSelectTable : CSVParser
{
    Dictionary<int, MissionSelectTbl> m_mapMissionSelect = new Dictionary<int, MissionSelectTbl>();

    public MissionSelectTable(string szFileName)
    {
        LoadFile(szFileName);
    }

    public void AllClear()
    {
        m_mapMissionSelect.Clear();
    }

    public override void Parse(string[] inputData)
    {
        int iCnt = 0;

        MissionSelectTbl pTbl = new MissionSelectTbl();
        pTbl.m_iIndex = Convert.ToInt32(inputData[iCnt++]);
        pTbl.m_szMissionName = inputData[iCnt++];

        for (int i = 0; i < 3; i++)
        {
            // Any cell containing "NONE" anywhere, such as "NONE" or "OBJ_NONE", becomes an empty
            // string, so the list keeps all three slots.
            string szObj = inputData[iCnt++]; if (szObj.Contains("NONE")) szObj = string.Empty;
            pTbl.m_szMissionObj.Add(szObj);
        }

        string szStory = inputData[iCnt++];
        // A slash marks a line break, so "Go north/Find base" becomes two lines; a story can't
        // contain a literal slash.
        szStory = szStory.Replace ("/", "\n");
        pTbl.m_szMissionStory = szStory;
        pTbl.m_iRewardPoint = Convert.ToInt32(inputData[iCnt++]);

        // Add throws on a repeated index, so each mission index must be unique in the file.
        m_mapMissionSelect.Add(pTbl.m_iIndex, pTbl);
    }

    public int GetSize()
    {
        return m_mapMissionSelect.Count;
    }
    public MissionSelectTbl GetData(int iIndex)
    {
        MissionSelectTbl pOut;
        if (m_mapMissionSelect.TryGetValue(iIndex, out pOut))
        {
            return pOut;
        }
        return null;
    }
}
