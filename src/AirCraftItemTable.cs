/*
 * Reads a CSV item table keyed by item index. Each row holds names, damage, a charge count,
 * timers, two prices and a splash range. Two text columns are keywords that are turned into
 * integers through the keyword table in GlobalTableMgr, so that table has to be reachable when
 * rows are parsed. GetData returns null for an index with no row.
 */
using System;
using System.Collections.Generic;
using System.Globalization;

using UnityEngine;

internal class AirCraftItemTbl
{
    public int m_iItemIndex;
    public string m_szResurceName;
    public string m_szItemName;
    public string m_szDesc;
    public int m_iItemSpecialType;
    public float m_fDmg;
    public int m_iChargingCount;
    public float m_fBulletTimer;
    public float m_fReloadTimer;
    public int m_iItemType;
    public int m_iGameMoney;
    public int m_iCashMoney;
    public float m_fSplashRange;

    public AirCraftItemTbl()
    {
    }
}

internal class AirCraftItemTable : CSVParser
{
    private Dictionary<int, AirCraftItemTbl> m_mapAirCrafItemTbl =
       new Dictionary<int, AirCraftItemTbl>();

    public AirCraftItemTable(string szFileName)
    {
        LoadFile(szFileName);
    }


    public void AllClear()
    {
        m_mapAirCrafItemTbl.Clear();
    }

    public override void Parse(string[] inputData)
    {
        int ii = 0;
        AirCraftItemTbl pAirCraftItem = new AirCraftItemTbl();

        // Thirteen columns are read in this order; a short row throws IndexOutOfRangeException.
        pAirCraftItem.m_iItemIndex = System.Convert.ToInt32(inputData[ii++]);

        pAirCraftItem.m_szResurceName = inputData[ii++];

        pAirCraftItem.m_szItemName = inputData[ii++];
        pAirCraftItem.m_szDesc = inputData[ii++];

        // This column holds a keyword, not a number; GetDataIndex maps it to the keyword table's
        // integer index, as is done again for the item type.
        pAirCraftItem.m_iItemSpecialType = Singleton<GlobalTableMgr>.Instance.GetKeywordTable().GetDataIndex(inputData[ii++]);
        pAirCraftItem.m_fDmg = Convert.ToSingle(inputData[ii++], CultureInfo.InvariantCulture);

        //misssiled 의 경우 차장 횟수
        pAirCraftItem.m_iChargingCount = Convert.ToInt32(inputData[ii++]);

        pAirCraftItem.m_fBulletTimer = Convert.ToSingle(inputData[ii++], CultureInfo.InvariantCulture);

        pAirCraftItem.m_fReloadTimer = Convert.ToSingle(inputData[ii++], CultureInfo.InvariantCulture);
        pAirCraftItem.m_iItemType = Singleton<GlobalTableMgr>.Instance.GetKeywordTable().GetDataIndex(inputData[ii++]);
        pAirCraftItem.m_iGameMoney = Convert.ToInt32(inputData[ii++]);
        pAirCraftItem.m_iCashMoney = Convert.ToInt32(inputData[ii++]);
        pAirCraftItem.m_fSplashRange = Convert.ToSingle(inputData[ii++], CultureInfo.InvariantCulture);


        // A repeated item index makes Add throw ArgumentException.
        m_mapAirCrafItemTbl.Add(pAirCraftItem.m_iItemIndex, pAirCraftItem);
    }

    public int GetSize()
    {
        return m_mapAirCrafItemTbl.Count;
    }

    public AirCraftItemTbl GetData(int iID)
    {
        AirCraftItemTbl pTbl;
        if (m_mapAirCrafItemTbl.TryGetValue(iID, out pTbl))
        {
            return pTbl;
        }

        return null;
    }

};
