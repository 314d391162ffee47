/*
 * Maps keyword strings to integer type values loaded from a two-column CSV, so other tables can
 * turn keyword text into enum values through GetDataIndex.
 */
using System.Collections.Generic;
using System;
using UnityEngine;


class KeyWordTbl
{
    public string m_szKeyWord { get; set; }
    public int m_iKeyWordType { get; set; }
}

class KeyWordTable : CSVParser
{
    private Dictionary<string, KeyWordTbl> m_mapKeyWordTbl = new Dictionary<string, KeyWordTbl>();

    public KeyWordTable(string szFileName)
    {
        LoadFile(szFileName);
    }

    public void AllClear()
    {
        m_mapKeyWordTbl.Clear();
    }

    /// <summary>
    /// A repeated keyword is logged and skipped, keeping the first record's value, instead of
    /// reaching Dictionary.Add, which would throw.
    /// </summary>
    public override void Parse(string[] inputData)
    {
        int iIndex = 0;

        KeyWordTbl pTbl = new KeyWordTbl();
        pTbl.m_szKeyWord = inputData[iIndex++];
        pTbl.m_iKeyWordType = Convert.ToInt32(inputData[iIndex++]);

        KeyWordTbl pFind;
        if (m_mapKeyWordTbl.TryGetValue(pTbl.m_szKeyWord, out pFind))
        {
            Debug.LogError("KEYWORD DUPLE NAME:" + pTbl.m_szKeyWord);
            return;
        }
        else
            m_mapKeyWordTbl.Add(pTbl.m_szKeyWord, pTbl);
    }

    public int GetSize()
    {
        return m_mapKeyWordTbl.Count;
    }

    /// <summary>
    /// Logs an error on a miss and returns null.
    /// </summary>
    public KeyWordTbl GetData(string szName)
    {
        KeyWordTbl pTbl;
        if (m_mapKeyWordTbl.TryGetValue(szName, out pTbl))
        {
            return pTbl;
        }

        Debug.LogError("Error Find Keyword:" + szName);
        return null;
    }

    /// <summary>
    /// Returns -1 on a miss without logging; MissionInfoTable casts this result straight into its
    /// enum fields.
    /// </summary>
    public int GetDataIndex(string szName)
    {
        KeyWordTbl pTbl;
        if (m_mapKeyWordTbl.TryGetValue(szName, out pTbl))
        {
            return pTbl.m_iKeyWordType;
        }

        return -1 ;
    }
}
