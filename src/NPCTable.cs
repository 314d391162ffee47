/*
 * Parses NPC AI rows into AITbl records keyed by index. Each row gives hit points, a shot group
 * and a rocket group, movement and attack values, three keyword-typed columns, a tint color, a
 * scale and a point value. Weapon columns hold pipe-separated lists: the first column of each
 * group sets how many AttackAttr entries exist, and the next three fill fields by position. Parse
 * uses the global keyword table for the three keyword columns. GetData logs and returns null when
 * the index is missing.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using System.Globalization;

/// <summary>
/// One firing pattern, with damage, fire time, fire count and reload time filled from four parallel
/// columns.
/// </summary>
class AttackAttr
{
    public float m_fAttackDmg { get; set; }
    public float m_fFireTime { get; set; }
    public int m_iFireCount { get; set; }
    public float m_fReloadTime { get; set; }
}

class AITbl
{
    public int m_iIndex { get; set; }
    public int m_iHP { get; set; }
    /// <summary>
    /// Both lists line up by position with the pipe-separated columns of their group, and their
    /// length comes from the damage column.
    /// </summary>
    public List<AttackAttr> m_ListShot = new List<AttackAttr>();
    public List<AttackAttr> m_ListRocket = new List<AttackAttr>();
    public int m_iDeclaw { get; set; }
    public float m_fMovingMinSpeed { get; set; }
    public float m_fMovingMaxSpeed { get; set; }
    public float m_fMovingArea { get; set; }
    public float m_fAttackRadius { get; set; }
    public float m_fBulletSpeed { get; set; }
    public float m_fReactionDead { get; set; }
    public int m_enAttType { get; set; }
    public int m_enAttAtribute { get; set; }

    public int m_enObjType { get; set; }

    public Color m_pColor;
    public float m_fScale;
    public int m_iPoint;
}
class NpcAiTable : CSVParser
{
    Dictionary<int, AITbl> m_mapAiTable = new Dictionary<int, AITbl>();

    /// <summary>
    /// The constructor loads nothing: the table is filled through SetResourceTable or by calling
    /// LoadFile directly, as NpcAiTableMgr does.
    /// </summary>
    public NpcAiTable()
    {
    }

    public void AllClear()
    {
        m_mapAiTable.Clear();
    }

    public void SetResourceTable(string szFileName)
    {
        Debug.Log(szFileName);
        LoadFile(szFileName);
    }

    public override void Parse(string[] inputData)
    {
        int iCnt = 0;

        AITbl pTbl = new AITbl();

        pTbl.m_iIndex = Convert.ToInt32(inputData[iCnt++]);
        pTbl.m_iHP = Convert.ToInt32(inputData[iCnt++]);

        #region Attack Condition

        // The damage column sets the shot count; "10|15" creates two AttackAttr entries with
        // damages 10 and 15.
        string[] aData = inputData[iCnt++].Split('|');
        for(int i=0; i<aData.Length; i++)
        {
            AttackAttr pAtribute = new AttackAttr();
            // Floats are read with the invariant culture, so "0.5" parses with a dot whatever the
            // device locale.
            pAtribute.m_fAttackDmg = Convert.ToSingle(aData[i], CultureInfo.InvariantCulture);

            pTbl.m_ListShot.Add(pAtribute);
        }
        aData = inputData[iCnt++].Split('|');
        for (int i = 0; i < aData.Length; i++)
        {
            // Writes by position into the entries made above; "0.5|1.2" gives shot 0 a fire time
            // of 0.5 and shot 1 a fire time of 1.2. A column with more values than the damage
            // column throws ArgumentOutOfRangeException, and one with fewer leaves the remaining
            // entries at 0.
            pTbl.m_ListShot[i].m_fFireTime = Convert.ToSingle(aData[i], CultureInfo.InvariantCulture);
        }
        aData = inputData[iCnt++].Split('|');
        for (int i = 0; i < aData.Length; i++)
        {
            pTbl.m_ListShot[i].m_iFireCount = Convert.ToInt32(aData[i]);
        }
        aData = inputData[iCnt++].Split('|');
        for (int i = 0; i < aData.Length; i++)
        {
            pTbl.m_ListShot[i].m_fReloadTime = Convert.ToSingle(aData[i], CultureInfo.InvariantCulture);
        }

        // The rocket group repeats the same four-column scheme in its own list, independent of the
        // shot count.
        aData = inputData[iCnt++].Split('|');
        for (int i = 0; i < aData.Length; i++)
        {
            AttackAttr pAtribute = new AttackAttr();
            pAtribute.m_fAttackDmg = Convert.ToSingle(aData[i], CultureInfo.InvariantCulture);

            pTbl.m_ListRocket.Add(pAtribute);
        }
        aData = inputData[iCnt++].Split('|');
        for (int i = 0; i < aData.Length; i++)
        {
            pTbl.m_ListRocket[i].m_fFireTime = Convert.ToSingle(aData[i], CultureInfo.InvariantCulture);
        }
        aData = inputData[iCnt++].Split('|');
        for (int i = 0; i < aData.Length; i++)
        {
            pTbl.m_ListRocket[i].m_iFireCount = Convert.ToInt32(aData[i]);
        }
        aData = inputData[iCnt++].Split('|');
        for (int i = 0; i < aData.Length; i++)
        {
            pTbl.m_ListRocket[i].m_fReloadTime = Convert.ToSingle(aData[i], CultureInfo.InvariantCulture);
        }

        #endregion

        pTbl.m_iDeclaw = Convert.ToInt32(inputData[iCnt++]);
        pTbl.m_fMovingMinSpeed = Convert.ToSingle(inputData[iCnt++], CultureInfo.InvariantCulture);
        pTbl.m_fMovingMaxSpeed = Convert.ToSingle(inputData[iCnt++], CultureInfo.InvariantCulture);
        pTbl.m_fMovingArea = Convert.ToSingle(inputData[iCnt++], CultureInfo.InvariantCulture);
        pTbl.m_fAttackRadius = Convert.ToSingle(inputData[iCnt++], CultureInfo.InvariantCulture);
        pTbl.m_fBulletSpeed = Convert.ToSingle(inputData[iCnt++], CultureInfo.InvariantCulture);
        pTbl.m_fReactionDead = Convert.ToSingle(inputData[iCnt++], CultureInfo.InvariantCulture);
        // These three columns hold keyword names, stored as the index the keyword table returns
        // for each.
        pTbl.m_enAttAtribute = Singleton<GlobalTableMgr>.Instance.GetKeywordTable().GetDataIndex(inputData[iCnt++]);
        pTbl.m_enAttType = Singleton<GlobalTableMgr>.Instance.GetKeywordTable().GetDataIndex(inputData[iCnt++]);
        pTbl.m_enObjType = Singleton<GlobalTableMgr>.Instance.GetKeywordTable().GetDataIndex(inputData[iCnt++]);

        // The color cell is "R|G|B" with integer components; alpha is fixed at 255 for the
        // CMath.GetColor call, and any components after the third are ignored.
        aData = inputData[iCnt++].Split('|');
        pTbl.m_pColor = CMath.GetColor(255, Convert.ToInt32(aData[0]), Convert.ToInt32(aData[1]), Convert.ToInt32(aData[2]));
        pTbl.m_fScale = Convert.ToSingle(inputData[iCnt++], CultureInfo.InvariantCulture);
        pTbl.m_iPoint = Convert.ToInt32(inputData[iCnt++]);
        // A repeated index throws on Add, so each AI row index must be unique within one file.
        m_mapAiTable.Add(pTbl.m_iIndex, pTbl);
    }

    public int GetSize()
    {
        return m_mapAiTable.Count;
    }
    public AITbl GetData(int iIndex)
    {
        AITbl pOut;
        if (m_mapAiTable.TryGetValue(iIndex, out pOut))
        {
            return pOut;
        }
        // Logs the missing index before returning null.
        Debug.Log(pOut + ":" + iIndex);
        return null;
    }
}
