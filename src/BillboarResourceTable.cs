/*
 * Reads a CSV table of parent and child name pairs keyed by an integer ID. The constructor passes
 * the file name to the base LoadFile, Parse builds one record per row, and GetData returns the
 * record for an ID or null.
 */
using System;
using System.Collections.Generic;

using UnityEngine;

//////////////////////////////////////
/// BillboarResouceTable
/// 

internal class BillboarResourceTbl
{
    public string m_szStrParent { get; set; }
    public string m_szStrChild { get; set; }
    public int m_iID { get; set; }

    public BillboarResourceTbl()
    {
    }
};

internal class BillboarResourceTable : CSVParser
{
    private Dictionary<int, BillboarResourceTbl> m_mapBillboarResourceTbl = new Dictionary<int, BillboarResourceTbl>();

    public BillboarResourceTable(string szFileName)
    {
        LoadFile(szFileName);

    }


    public void AllClear()
    {
        m_mapBillboarResourceTbl.Clear();
    }

    override public void Parse(string[] inputData)
    {
        int ii = 0;
        BillboarResourceTbl pTbl = new BillboarResourceTbl();

        // The file's column order is ID, parent, child, which differs from the order in which the
        // properties are declared.
        pTbl.m_iID = Convert.ToInt32(inputData[ii++]);
        pTbl.m_szStrParent = inputData[ii++];
        pTbl.m_szStrChild = inputData[ii++];


        // A duplicated ID makes Add throw ArgumentException.
        m_mapBillboarResourceTbl.Add(pTbl.m_iID, pTbl);
    }

    public int GetSize()
    {
        return m_mapBillboarResourceTbl.Count;
    }

    public BillboarResourceTbl GetData(int iID)
    {
        BillboarResourceTbl pTbl;
        if (m_mapBillboarResourceTbl.TryGetValue(iID, out pTbl))
        {
            return pTbl;
        }

        return null;
    }

};
