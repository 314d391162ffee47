/*
 * Loads shop items into one dictionary keyed by item index and also sorts them by category into
 * seven ordered lists. Each row's category column is a keyword name resolved through the global
 * keyword table and cast to enShopItem. The category getters index into their list by position,
 * while GetData and GetStringToTable search all items by index or by name. AllClear empties the
 * dictionary and every list together.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

class ShopTbl
{
    public int m_iIndex; 
    public string m_szName;
    public enShopItem m_enShopItem;
    public int m_iValue;
    public int m_iMissionMoney;
    public int m_iCash;
    public int m_iRealCadh;
    public string m_szDesc;
}

class ShopTable : CSVParser
{
    Dictionary<int, ShopTbl> m_mapAllItemTbl = new Dictionary<int, ShopTbl>();
    /// <summary>
    /// Category lists keep the order in which Parse added rows, so position 0 is the first row of
    /// that category.
    /// </summary>
    List<ShopTbl> m_ListAirplaneItem = new List<ShopTbl>();
    List<ShopTbl> m_ListRocketItem = new List<ShopTbl>();
    List<ShopTbl> m_ListRepairItem = new List<ShopTbl>();
    List<ShopTbl> m_ListGoBItem = new List<ShopTbl>();
    List<ShopTbl> m_ListGasItem = new List<ShopTbl>();
    List<ShopTbl> m_ListCashItem = new List<ShopTbl>();
    List<ShopTbl> m_ListMMoneyItem = new List<ShopTbl>();

    public ShopTable(string szFileName)
    {
        LoadFile(szFileName);
    }

    public void AllClear()
    {
        m_mapAllItemTbl .Clear();
        m_ListAirplaneItem.Clear();
        m_ListRocketItem.Clear();
        m_ListRepairItem.Clear();
        m_ListGoBItem.Clear();
        m_ListGasItem.Clear();
        m_ListCashItem.Clear();
        m_ListMMoneyItem.Clear();
    }

    public override void Parse(string[] inputData)
    {
        int iCnt = 0;

        ShopTbl pTbl = new ShopTbl();
        pTbl.m_iIndex = Convert.ToInt32(inputData[iCnt++]); 
        pTbl.m_szName = inputData[iCnt++];
        // The category decides which list the row joins below.
        pTbl.m_enShopItem = (enShopItem)Singleton<GlobalTableMgr>.Instance.GetKeywordTable().GetData(inputData[iCnt++]).m_iKeyWordType;
        pTbl.m_iValue = Convert.ToInt32(inputData[iCnt++]);
        pTbl.m_iMissionMoney = Convert.ToInt32(inputData[iCnt++]);
        pTbl.m_iCash = Convert.ToInt32(inputData[iCnt++]);
        pTbl.m_iRealCadh = Convert.ToInt32(inputData[iCnt++]);

        string szShopStory = inputData[iCnt++];
        // Slashes in the description become line breaks.
        szShopStory = szShopStory.Replace("/", "\n");
        pTbl.m_szDesc = szShopStory;

        // A category with no case here is stored only in the dictionary and appears in no list.
        switch (pTbl.m_enShopItem)
        {
            case enShopItem.enItem_AIRPLANE:
                m_ListAirplaneItem.Add(pTbl);
                break;
            case enShopItem.enItem_ROCKET:
                m_ListRocketItem.Add(pTbl);
                break;
            case enShopItem.enItem_REPAIRKIT:
                m_ListRepairItem.Add(pTbl);
                break;
            case enShopItem.enItem_GODOFBLESS:
                m_ListGoBItem.Add(pTbl);
                break;
            case enShopItem.enItem_GAS:
                m_ListGasItem.Add(pTbl);
                break;
            case enShopItem.enItem_CASH:
                m_ListCashItem.Add(pTbl);
                break;
            case enShopItem.enItem_MISSIONMONEY:
                m_ListMMoneyItem.Add(pTbl);
                break;
        }
        // This runs after the list insert, so a duplicate index throws here after the row has
        // already joined its category list.
        m_mapAllItemTbl.Add(pTbl.m_iIndex, pTbl);
    }
    
    /// <summary>
    /// The argument is a position within the category list, not an item index: with airplane rows
    /// of index 5 and 9, GetAirplaneData(1) returns item 9. A position outside 0..count-1 throws
    /// ArgumentOutOfRangeException.
    /// </summary>
    public ShopTbl GetAirplaneData(int iIndex)
    {
        return m_ListAirplaneItem[iIndex];
    }
    public ShopTbl GetRocketData(int iIndex)
    {
        return m_ListRocketItem[iIndex];
    }
    public ShopTbl GetRepairKitData(int iIndex)
    {
        return m_ListRepairItem[iIndex];
    }
    public ShopTbl GetGoBData(int iIndex)
    {
        return m_ListGoBItem[iIndex];
    }
    public ShopTbl GetGasData(int iIndex)
    {
        return m_ListGasItem[iIndex];
    }
    public ShopTbl GetCashData(int iIndex)
    {
        return m_ListCashItem[iIndex];
    }
    public ShopTbl GetMMoneyData(int iIndex)
    {
        return m_ListMMoneyItem[iIndex];
    }
    /// <summary>
    /// Pair with the matching Get*Data call to keep positions in range.
    /// </summary>
    public int GetAirplaneDataSize()
    {
        return m_ListAirplaneItem.Count;
    }
    public int GetRocketDataSize()
    {
        return m_ListRocketItem.Count;
    }
    public int GetRepairKitDataSize()
    {
        return m_ListRepairItem.Count;
    }
    public int GetGoBDataSize()
    {
        return m_ListGoBItem.Count;
    }
    public int GetGasDataSize()
    {
        return m_ListGasItem.Count;
    }
    public int GetCashDataSize()
    {
        return m_ListCashItem.Count;
    }
    public int GetMMoneyDataSize()
    {
           return m_ListMMoneyItem.Count;
    }

    public ShopTbl GetData(int iID)
    {
        ShopTbl pTbl;
        if (m_mapAllItemTbl.TryGetValue(iID, out pTbl))
        {
            return pTbl;
        }
        return null;
    }
    /// <summary>
    /// Scans every item for an exact, case-sensitive name match; returns the first one found in
    /// dictionary enumeration order, or null.
    /// </summary>
    public ShopTbl GetStringToTable(string szName)
    {
        foreach (KeyValuePair<int, ShopTbl> data in m_mapAllItemTbl)
	    {
            if (data.Value.m_szName == szName)
            {
                return data.Value;
            }
        }
        return null;
    }
        
}
