/*
 * Reads a CSV table of effect resource names and keeps one record per index in a dictionary. The
 * constructor hands the file name to the base class's LoadFile, Parse builds a record from one row
 * of string columns, and GetData looks a record up by index, returning null when none matches.
 */
using System;
using System.Collections.Generic;

using UnityEngine;

internal class AirCrafEffectTbl
{
    public int m_iIndex;
    public string m_szTailEffect;
    public string m_szBulletEffect;
    public string m_szShootingEffect;
    public string m_szFireEffect;
    public string m_szSmokeEffect;

    public AirCrafEffectTbl()
    {
    }
};

internal class AirCraftEffectTable : CSVParser
{
    private Dictionary<int, AirCrafEffectTbl> m_mapAirCrafEffectTbl =
        new Dictionary<int, AirCrafEffectTbl>();

    public AirCraftEffectTable(string szFileName)
    {
        LoadFile(szFileName);
    }


    public void AllClear()
    {
        m_mapAirCrafEffectTbl.Clear();
    }

    override public void Parse(string[] inputData)
    {
        int ii = 0;
        AirCrafEffectTbl pTbl = new AirCrafEffectTbl();

        // Columns are read strictly by position: the index, then the tail, bullet, shooting, fire
        // and smoke names; a short row throws IndexOutOfRangeException.
        pTbl.m_iIndex = System.Convert.ToInt32(inputData[ii++]);
        pTbl.m_szTailEffect = inputData[ii++];
        pTbl.m_szBulletEffect = inputData[ii++];
        pTbl.m_szShootingEffect = inputData[ii++];
        pTbl.m_szFireEffect = inputData[ii++];
        pTbl.m_szSmokeEffect = inputData[ii++];

        // Add throws ArgumentException if two rows share an index.
        m_mapAirCrafEffectTbl.Add(pTbl.m_iIndex, pTbl);
    }

    public int GetSize()
    {
        return m_mapAirCrafEffectTbl.Count;
    }

    public AirCrafEffectTbl GetData(int iID)
    {
        AirCrafEffectTbl pTbl;
        if (m_mapAirCrafEffectTbl.TryGetValue(iID, out pTbl))
        {
            return pTbl;
        }

        return null;
    }
}
