/*
 * Links each NPC type to an AI table keyword and a physics type, so callers can fetch both from
 * one type. GetAI goes through the global NpcAiTableMgr: the stored keyword picks an AI table, and
 * iAIIndex picks the row within it. GetPhysics looks up the stored physics type in the global
 * physics table. Each getter returns null when the NPC type has no row.
 */
using System.Collections.Generic;

class NpcObject_AIPHY_Tbl
{
    public enNpcType m_enIndex;
    public string m_szAIKeyWord;
    /// <summary>
    /// Can name a different type than m_enIndex, which lets several NPC types share one physics
    /// row.
    /// </summary>
    public enNpcType m_enPhyIndex;
}

class NpcObject_AIPHY_Table : CSVParser
{
    private Dictionary<enNpcType, NpcObject_AIPHY_Tbl> m_mapAiPhyTable = new Dictionary<enNpcType, NpcObject_AIPHY_Tbl>();

    public NpcObject_AIPHY_Table(string szFileName)
    {
        LoadFile(szFileName);
    }

    public void AllClear()
    {
        m_mapAiPhyTable.Clear();
    }
    public override void Parse(string[] inputData)
    {
        int iCnt = 0;

        NpcObject_AIPHY_Tbl pTbl = new NpcObject_AIPHY_Tbl();
        pTbl.m_enIndex = (enNpcType)Singleton<GlobalTableMgr>.Instance.GetKeywordTable().GetData(inputData[iCnt++]).m_iKeyWordType;
        // Kept as raw text because it is the string key NpcAiTableMgr uses, not a keyword-table
        // entry.
        pTbl.m_szAIKeyWord = inputData[iCnt++];
        pTbl.m_enPhyIndex = (enNpcType)Singleton<GlobalTableMgr>.Instance.GetKeywordTable().GetData(inputData[iCnt++]).m_iKeyWordType;

        m_mapAiPhyTable.Add(pTbl.m_enIndex, pTbl);
    }

    public int GetSize()
    {
        return m_mapAiPhyTable.Count;
    }
    public NpcObject_AIPHY_Tbl GetData(enNpcType iIndex)
    {
        NpcObject_AIPHY_Tbl pOut;
        if (m_mapAiPhyTable.TryGetValue(iIndex, out pOut))
        {
            return pOut;
        }
        return null;
    }
    public AITbl GetAI(enNpcType iIndex, int iAIIndex)
    {
        NpcObject_AIPHY_Tbl pOut;
        if (m_mapAiPhyTable.TryGetValue(iIndex, out pOut))
        {
           // For a row with keyword "A" and iAIIndex 3, this returns row 3 of the AI table
           // registered under "A".
           return Singleton<GlobalTableMgr>.Instance.GetNpcAiTableMgr().GetData(pOut.m_szAIKeyWord).GetData(iAIIndex);
        }
        return null;
    }
    /// <summary>
    /// Looks up physics by the row's stored physics type; iAIIndex is not used.
    /// </summary>
    public NpcObjectPhysicsTbl GetPhysics(enNpcType iIndex, int iAIIndex)
    {
        NpcObject_AIPHY_Tbl pOut;
        if (m_mapAiPhyTable.TryGetValue(iIndex, out pOut))
        {
            return Singleton<GlobalTableMgr>.Instance.GetNpcObjectPhysicsTable().GetData(pOut.m_enPhyIndex);
        }
        return null;
    }
}
