/*
 * Holds tutorial texts keyed by integer index. The constructor hands the file name to LoadFile,
 * and Parse turns one row of fields into a TutorialTbl.
 */
using UnityEngine;
using System.Collections.Generic;
using LitJson;

class TutorialTable : CSVParser
{
    private Dictionary<int, TutorialTbl>  m_mapString       = new Dictionary<int, TutorialTbl>();

    public TutorialTable(string szFileName)
    {
        LoadFile(szFileName);
    }

    public void AllClear()
    {
        m_mapString.Clear();
    }

    public override void Parse(string[] inputData)
    {
        int     Index   = 0;

        TutorialTbl    pTbl = new TutorialTbl();

        pTbl.m_iIndex  =         System.Convert.ToInt32(inputData[Index++]);
        pTbl.m_szString        = inputData[Index++];
        // Each '/' becomes a line break, so "A/B" is stored as two lines.
        pTbl.m_szString        = pTbl.m_szString.Replace("/", "\n");

	    // Dictionary.Add throws ArgumentException if the same index appears twice.
	    m_mapString.Add(pTbl.m_iIndex,  pTbl);
    }

    public int GetSize()
    {
        return m_mapString.Count;
    }

    public TutorialTbl GetData(int iIndex)
    {
        TutorialTbl data;
        if(m_mapString.TryGetValue(iIndex, out data))
        {
            return data;
        }
        return null;
    }
}
