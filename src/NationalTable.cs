/*
 * Loads national rows of index, name, key and server index into a dictionary keyed by the first
 * column; GetData returns null for an unknown index.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

class NationalTbl
{
    public int m_iIndex;
    public string m_szName;
    public string m_szKEY;
    public int m_iServerIndex;
}

class NationalTable : CSVParser
{
    private Dictionary<int, NationalTbl> m_mapNationalTbl = new Dictionary<int, NationalTbl>();
    public NationalTable(string szFileName)
    {
        LoadFile(szFileName);
    }

    public void AllClear()
    {
        m_mapNationalTbl.Clear();
    }
    public override void Parse(string[] inputData)
    {
        int iCnt = 0;

        NationalTbl pTbl = new NationalTbl();
        pTbl.m_iIndex = Convert.ToInt32(inputData[iCnt++]);
        pTbl.m_szName = inputData[iCnt++];
        pTbl.m_szKEY = inputData[iCnt++];
        // The server index must parse as an integer, or Convert.ToInt32 throws FormatException and
        // the row is not added.
        pTbl.m_iServerIndex = Convert.ToInt32(inputData[iCnt++]);

        // A repeated index throws on Add.
        m_mapNationalTbl.Add(pTbl.m_iIndex, pTbl);
    }

    public int GetSize()
    {
        return m_mapNationalTbl.Count;
    }
    public NationalTbl GetData(int iIndex)
    {
        NationalTbl pOut;
        if (m_mapNationalTbl.TryGetValue(iIndex, out pOut))
        {
            return pOut;
        }
        return null;
    }
}
