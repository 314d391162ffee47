/*
 * Maps a name string to an NPC type by resolving the second column through the global keyword
 * table's m_iKeyWordType and casting it to enNpcType. Lookups by name return null on a miss.
 */
using System.Collections.Generic;

class NpcMapKeywordNameTbl
{
    public string m_szName;
    public enNpcType m_enNpcType;
}

class NpcMapKeywordNameTable : CSVParser
{
    private Dictionary<string, NpcMapKeywordNameTbl> m_mapNpcMapKeywordNameTable = new Dictionary<string, NpcMapKeywordNameTbl>();

    public NpcMapKeywordNameTable(string szFileName)
    {
        LoadFile(szFileName);
    }

    public void AllClear()
    {
        m_mapNpcMapKeywordNameTable.Clear();
    }

    public override void Parse(string[] inputData)
    {
        int iCnt = 0;

        NpcMapKeywordNameTbl pTbl = new NpcMapKeywordNameTbl();

        pTbl.m_szName = inputData[iCnt++];
        pTbl.m_enNpcType = (enNpcType)Singleton<GlobalTableMgr>.Instance.GetKeywordTable().GetData(inputData[iCnt++]).m_iKeyWordType;

        // Names act as keys, so a duplicate name throws on Add.
        m_mapNpcMapKeywordNameTable.Add(pTbl.m_szName, pTbl);
    }

    public int GetSize()
    {
        return m_mapNpcMapKeywordNameTable.Count;
    }
    public NpcMapKeywordNameTbl GetData(string szName)
    {
        NpcMapKeywordNameTbl pOut;
        if (m_mapNpcMapKeywordNameTable.TryGetValue(szName, out pOut))
        {
            return pOut;
        }
        return null;
    }
}
