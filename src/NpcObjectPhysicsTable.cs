/*
 * Loads physics settings for each NPC type into a dictionary keyed by enNpcType: drag, angular
 * drag, mass, bullet and bomb forces with random ranges, a weight class and hit points. The type
 * and weight columns are keyword names resolved through the global keyword table, and the rest are
 * numbers in a fixed column order. NpcObject_AIPHY_Table.GetPhysics reads from this table.
 */
using System.Collections.Generic;
using System;
using System.Globalization;
class NpcObjectPhysicsTbl
{
    public enNpcType m_enNpcType;
    public float m_fAngularDrag;
    public float m_fDrag;
    public float m_fMass;
    public float m_fBulletForce;
    public float m_fBulletangularVelocity;
    public int m_iBulletForceRandomMin;
    public int m_iBulletForceRandomMax;
    public float m_fBombForce;
    public float m_fBombangularVelocity;
    public int m_iBombForceRandomMin;
    public int m_iBombForceRandomMax;
    public enPhyWeight m_enPhyWeight;
    public int m_iHP;
}

class NpcObjectPhysicsTable : CSVParser
{
    private Dictionary<enNpcType, NpcObjectPhysicsTbl> m_mapNpcObjectPhysicsTable = new Dictionary<enNpcType,NpcObjectPhysicsTbl>();

    public NpcObjectPhysicsTable(string szFileName)
    {
        LoadFile(szFileName);
    }

    public void AllClear()
    {
        m_mapNpcObjectPhysicsTable.Clear();
    }

    public override void Parse(string[] inputData)
    {
        int iCnt = 0;
        NpcObjectPhysicsTbl pTbl = new NpcObjectPhysicsTbl();
        // The first column is a keyword name, not a number; its m_iKeyWordType becomes the
        // dictionary key, so two rows that resolve to the same type throw on Add.
        pTbl.m_enNpcType = (enNpcType)Singleton<GlobalTableMgr>.Instance.GetKeywordTable().GetData(inputData[iCnt++]).m_iKeyWordType;

        // Floats use the invariant culture, so "0.25" parses with a dot on any device locale.
        pTbl.m_fAngularDrag = Convert.ToSingle(inputData[iCnt++], CultureInfo.InvariantCulture);
        pTbl.m_fDrag = Convert.ToSingle(inputData[iCnt++], CultureInfo.InvariantCulture);
        pTbl.m_fMass = Convert.ToSingle(inputData[iCnt++], CultureInfo.InvariantCulture);
        // The bullet and bomb groups each take four columns in the same order: force, angular
        // velocity, random min and random max.
        pTbl.m_fBulletForce = Convert.ToSingle(inputData[iCnt++], CultureInfo.InvariantCulture);
        pTbl.m_fBulletangularVelocity = Convert.ToSingle(inputData[iCnt++], CultureInfo.InvariantCulture);
        pTbl.m_iBulletForceRandomMin = Convert.ToInt32(inputData[iCnt++]);
        pTbl.m_iBulletForceRandomMax = Convert.ToInt32(inputData[iCnt++]);

        pTbl.m_fBombForce = Convert.ToSingle(inputData[iCnt++], CultureInfo.InvariantCulture);
        pTbl.m_fBombangularVelocity = Convert.ToSingle(inputData[iCnt++], CultureInfo.InvariantCulture);
        pTbl.m_iBombForceRandomMin = Convert.ToInt32(inputData[iCnt++]);
        pTbl.m_iBombForceRandomMax = Convert.ToInt32(inputData[iCnt++]);

        // Weight is also a keyword name cast to enPhyWeight; its column sits after the bomb group
        // and before hit points.
        pTbl.m_enPhyWeight = (enPhyWeight)Singleton<GlobalTableMgr>.Instance.GetKeywordTable().GetData(inputData[iCnt++]).m_iKeyWordType;
        pTbl.m_iHP = Convert.ToInt32(inputData[iCnt++]);

        m_mapNpcObjectPhysicsTable.Add(pTbl.m_enNpcType, pTbl);
    }

    public int GetSize()
    {
        return m_mapNpcObjectPhysicsTable.Count;
    }
    public NpcObjectPhysicsTbl GetData(enNpcType enType)
    {
        NpcObjectPhysicsTbl pOut;
        if (m_mapNpcObjectPhysicsTable.TryGetValue(enType, out pOut))
        {
            return pOut;
        }
        return null;
    }
}
