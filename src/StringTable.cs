/*
 * Three text tables. EventString keys rows by a keyword index from the global keyword table and
 * stores two NPC name strings, GameStringTable maps a keyword to display text, and BtnStringTable
 * maps a key to text plus font and color integers. Game and button text turn "/" into a newline.
 * On a miss, each GetData logs an error and returns null.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
class EventStringTbl
{
    public int		m_iIndex;
    public string   m_szNpcDestroyName;
    public string   m_szNpcName;
}

class EventString : CSVParser
{
    private Dictionary<int, EventStringTbl> m_mapEventString = new Dictionary<int, EventStringTbl>();

    public EventString(string szFileName)
    {
        LoadFile(szFileName);
    }

    public void AllClear()
    {
        m_mapEventString.Clear();
    }
    public override void Parse(string[] inputData)
    {
        int iCnt = 0;

        EventStringTbl pTbl = new EventStringTbl();

        // The first column is a keyword name converted to its keyword index, and that number is
        // the key callers pass to GetData.
        pTbl.m_iIndex = Singleton<GlobalTableMgr>.Instance.GetKeywordTable().GetDataIndex(inputData[iCnt++]);
        pTbl.m_szNpcDestroyName = (inputData[iCnt++]);
        pTbl.m_szNpcName = (inputData[iCnt++]);

        // Two rows that resolve to the same keyword index throw on Add.
        m_mapEventString.Add(pTbl.m_iIndex, pTbl);
    }

    public int GetSize()
    {
        return m_mapEventString.Count;
    }
    public EventStringTbl GetData(int iIndex)
    {
        EventStringTbl pOut;
        if (m_mapEventString.TryGetValue(iIndex, out pOut))
        {
            return pOut;
        }
        Debug.LogError("Error Find EventString:" + iIndex);
        return null;
    }
}

///////////////////////
class GameStringTable : CSVParser
{
    /// <summary>
    /// Maps a keyword to its display text, with line breaks already applied.
    /// </summary>
    private Dictionary<string, string> m_mapGameString = new Dictionary<string, string>();

    public GameStringTable(string szFileName)
    {
        LoadFile(szFileName);
    }

    public void AllClear()
    {
        m_mapGameString.Clear();
    }

    public override void Parse(string[] inputData)
    {
        int iCnt = 0;
        string szKeyWord = inputData[iCnt++];
      
        string szString = inputData[iCnt++];
        // "Hello/World" is stored as "Hello" and "World" on two lines.
        szString = szString.Replace("/", "\n");

        m_mapGameString.Add(szKeyWord, szString);
    }

    public int GetSize()
    {
        return m_mapGameString.Count;
    }
    public string GetData(string szStr)
    {
        string szOut;
        if (m_mapGameString.TryGetValue(szStr, out szOut))
        {
            return szOut;
        }
        // Logs the missing key so absent strings show up in the console.
        Debug.LogError("Error Find GameString:" + szStr);
        return null;
    }
}

///////////////////////
class BtnStringTbl
{
    public string szIndex;
    public string szMsg;
    /// <summary>
    /// Font and color are kept as raw integers, and the four color columns come in A, R, G, B
    /// order.
    /// </summary>
    public int m_iFont;
    public int m_iColorA;
    public int m_iColorR;
    public int m_iColorG;
    public int m_iColorB;
}

class BtnStringTable : CSVParser
{
    private Dictionary<string, BtnStringTbl> m_mapBtnString = new Dictionary<string, BtnStringTbl>();

    public BtnStringTable(string szFileName)
    {
        LoadFile(szFileName);
    }

    public void AllClear()
    {
        m_mapBtnString.Clear();
    }

    public override void Parse(string[] inputData)
    {
        int iCnt = 0;

        BtnStringTbl pTbl = new BtnStringTbl();

        pTbl.szIndex = (inputData[iCnt++]);
        string szString = inputData[iCnt++];
        // Same slash-to-newline rule as game strings.
        szString = szString.Replace("/", "\n");
        pTbl.szMsg = szString;
        pTbl.m_iFont = Convert.ToInt32(inputData[iCnt++]);
        pTbl.m_iColorA = Convert.ToInt32(inputData[iCnt++]);
        pTbl.m_iColorR = Convert.ToInt32(inputData[iCnt++]);
        pTbl.m_iColorG = Convert.ToInt32(inputData[iCnt++]);
        pTbl.m_iColorB = Convert.ToInt32(inputData[iCnt++]);

        m_mapBtnString.Add(pTbl.szIndex, pTbl);
    }

    public int GetSize()
    {
        return m_mapBtnString.Count;
    }
    public BtnStringTbl GetData(string szStr)
    {
        BtnStringTbl pOut;
        if (m_mapBtnString.TryGetValue(szStr, out pOut))
        {
            return pOut;
        }
        Debug.LogError("Error Find BtnString:" + szStr);
        return null;
    }
}
