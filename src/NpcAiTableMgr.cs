/*
 * Works in two levels: each row of its own file names an AI resource, which is loaded into a
 * separate NpcAiTable and stored under the row's first column as a string key. AllClear empties
 * every child table before dropping them.
 */
using System.Collections.Generic;

class NpcAiTableMgr : CSVParser
{
    Dictionary<string, NpcAiTable> m_mapNpcAiTable = new Dictionary<string, NpcAiTable>();

    public NpcAiTableMgr(string szFileName)
    {
        LoadFile(szFileName);
    }
    public void AllClear()
    {
        foreach (KeyValuePair<string, NpcAiTable> pair in m_mapNpcAiTable)
        {
            pair.Value.AllClear();
        }
        m_mapNpcAiTable.Clear();
    }

    public override void Parse(string[] inputData)
    {
        int iCnt = 0;
        string szIndex = inputData[iCnt++];
        string szResourceName = inputData[iCnt++];

        NpcAiTable pTbl = new NpcAiTable();
        // Resource names are relative to this fixed folder, so a row "A,ai_basic" loads
        // "Table/Android/ai_basic" under key "A".
        string szAiRootFolder = "Table/Android/";
        pTbl.LoadFile(szAiRootFolder + szResourceName);
        m_mapNpcAiTable.Add(szIndex, pTbl);
    }

    public int GetSize()
    {
        return m_mapNpcAiTable.Count;
    }
    public NpcAiTable GetData(string szIndex)
    {
        NpcAiTable pOut;
        if (m_mapNpcAiTable.TryGetValue(szIndex, out pOut))
        {
            return pOut;
        }
        return null;
    }
}
