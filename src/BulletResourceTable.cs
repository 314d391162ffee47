/*
 * Reads a CSV table of bullet settings keyed by index: resource name, lifetime, speed and
 * remaining count. The constructor passes the file name to the base LoadFile, Parse turns one row
 * into a record, and GetData returns the record for an index or null.
 */
using System;
using System.Collections.Generic;
using System.Globalization;

using UnityEngine;

///////////////////////////////////////////
//BulletTbl

internal class BulletResourceTbl
{
    public int m_iIndex { get; set; }
    public string m_szResourceName { get; set; }
    public float m_fLifeTime { get; set; }
    public float m_fSpeed { get; set; }
    public int m_iRemainCount { get; set; }
    public BulletResourceTbl()
    {
    }
};

internal class BulletResourceTable : CSVParser
{
    private Dictionary<int, BulletResourceTbl> m_mapBulletResource = new Dictionary<int, BulletResourceTbl>();

    public BulletResourceTable(string szFileName)
    {
        LoadFile(szFileName);
    }


    public void AllClear()
    {
        m_mapBulletResource.Clear();
    }

    override public void Parse(string[] inputData)
    {
        int ii = 0;
        BulletResourceTbl pTbl = new BulletResourceTbl();

        // Five columns are read by position. The two floats use InvariantCulture, so a dot is
        // always the decimal point whatever the device locale.
        pTbl.m_iIndex = System.Convert.ToInt32(inputData[ii++]);
        pTbl.m_szResourceName = inputData[ii++];
        pTbl.m_fLifeTime = Convert.ToSingle(inputData[ii++], CultureInfo.InvariantCulture);
        pTbl.m_fSpeed = Convert.ToSingle(inputData[ii++], CultureInfo.InvariantCulture);

        pTbl.m_iRemainCount = Convert.ToInt32(inputData[ii++]);
        // Add throws ArgumentException if an index repeats, so indices must be unique across rows.
        m_mapBulletResource.Add(pTbl.m_iIndex, pTbl);

    }

    public int GetSize()
    {
        return m_mapBulletResource.Count;
    }

    public BulletResourceTbl GetData(int iIndex)
    {
        BulletResourceTbl pTbl;
        if (m_mapBulletResource.TryGetValue(iIndex, out pTbl))
        {
            return pTbl;
        }

        return null;
    }

};
