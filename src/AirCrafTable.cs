/*
 * Reads a CSV table of aircraft stats into records keyed by the first column: HP, speeds, bullet
 * and tail counts, dummy and smoke names, bonus time and a description. The constructor passes the
 * file name to the base LoadFile, Parse turns one row into a record, and GetData returns the
 * record for an index or null.
 */
using System;
using System.Collections.Generic;
using System.Globalization;

using UnityEngine;

///////////////////////////////////////////
//Pc

internal class AirCrafTbl
{
    public int m_iIndex;

    //프리팹
    public string m_szResourceName;

    public int m_iHP;
    public float m_fMinSpeed;
    public float m_fMaxSpeed;

    public float m_fTurningSpeed;
    public float m_fAccelSpeed;

    //Bullet
    public int m_iBulletCount;
    public string m_szBulletDummyName_1;
    public string m_szBulletDummyName_2;

    //Bomb
    public string m_szBombDummyName;

    //Tail & Peoplell
    public int m_iTailCount;
    public string m_szTailName;
    public string m_szPeofellerName;


    // Damage 처리시 어느정도 Dmg가 되면 Smoke 처리
    public string m_szSmokeName_1;
    public string m_szSmokeName_2;

    public float m_fBounusTime;
    public string m_szDesc;

    public AirCrafTbl()
    {
    }
};

internal class AirCrafTable : CSVParser
{
    private Dictionary<int, AirCrafTbl> m_mapAirCrafTbl =
        new Dictionary<int, AirCrafTbl>();

    public AirCrafTable(string szFileName)
    {
        LoadFile(szFileName);
    }


    public void AllClear()
    {
        m_mapAirCrafTbl.Clear();
    }

    override public void Parse(string[] inputData)
    {
        int ii = 0;
        AirCrafTbl pTbl = new AirCrafTbl();

        // Parse reads 18 columns in this fixed order, and ii advances once per field. Inserting a
        // column in the file shifts every later field, and a numeric conversion then usually
        // throws.
        pTbl.m_iIndex = System.Convert.ToInt32(inputData[ii++]);

        pTbl.m_szResourceName = inputData[ii++];

        pTbl.m_iHP = Convert.ToInt32(inputData[ii++]);
        // InvariantCulture makes "1.5" parse as 1.5 on every device. A current-culture parse under
        // a locale with a comma decimal separator would not treat the dot as a decimal point.
        pTbl.m_fMinSpeed = Convert.ToSingle(inputData[ii++], CultureInfo.InvariantCulture);
        pTbl.m_fMaxSpeed = Convert.ToSingle(inputData[ii++], CultureInfo.InvariantCulture);
        pTbl.m_fTurningSpeed = Convert.ToSingle(inputData[ii++], CultureInfo.InvariantCulture);
        pTbl.m_fAccelSpeed = Convert.ToSingle(inputData[ii++], CultureInfo.InvariantCulture);

        pTbl.m_iBulletCount = Convert.ToInt32(inputData[ii++]);
        pTbl.m_szBulletDummyName_1 = inputData[ii++];
        pTbl.m_szBulletDummyName_2 = inputData[ii++];

        pTbl.m_szBombDummyName = inputData[ii++];

        pTbl.m_iTailCount = Convert.ToInt32(inputData[ii++]);

        pTbl.m_szTailName = inputData[ii++];
        pTbl.m_szPeofellerName = inputData[ii++];

        pTbl.m_szSmokeName_1 = inputData[ii++];
        pTbl.m_szSmokeName_2 = inputData[ii++];

        pTbl.m_fBounusTime = Convert.ToSingle(inputData[ii++], CultureInfo.InvariantCulture);
        pTbl.m_szDesc = inputData[ii++];
        // Add throws ArgumentException on a repeated index, so every row needs a unique first
        // column.
        m_mapAirCrafTbl.Add(pTbl.m_iIndex, pTbl);
    }

    public int GetSize()
    {
        return m_mapAirCrafTbl.Count;
    }

    public AirCrafTbl GetData(int iID)
    {
        AirCrafTbl pTbl;
        if (m_mapAirCrafTbl.TryGetValue(iID, out pTbl))
        {
            return pTbl;
        }

        return null;
    }

};
