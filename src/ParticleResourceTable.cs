/*
 * Loads particle resource rows into ParticlcleTbl records keyed by index: resource name,
 * simulation time, dead time, cache count and a destroy value. GetData returns null for an unknown
 * index.
 */
using System.Collections.Generic;
using System;
using System.Globalization;

class ParticlcleTbl
{
    public int m_iIndex;
    public string m_szResourceName;
    public float m_fSimTime;
    public float m_fDeadTime;
    public int m_iCacheCount;
    public int m_iDestroy;
}

class ParticleResourceTable : CSVParser
{
    private Dictionary<int, ParticlcleTbl> m_mapParticleResource = new Dictionary<int, ParticlcleTbl>();

    public ParticleResourceTable(string szFileName)
    {
        LoadFile(szFileName);
    }

    public void AllClear()
    {
        m_mapParticleResource.Clear();
    }

    public override void Parse(string[] inputData)
    {
        int iCnt = 0;
        ParticlcleTbl pTbl = new ParticlcleTbl();
        pTbl.m_iIndex = Convert.ToInt32(inputData[iCnt++]);
        pTbl.m_szResourceName = inputData[iCnt++];
        // Times use invariant-culture float parsing, while the cache count and destroy value must
        // be plain integers.
        pTbl.m_fSimTime = Convert.ToSingle(inputData[iCnt++], CultureInfo.InvariantCulture);
        pTbl.m_fDeadTime = Convert.ToSingle(inputData[iCnt++], CultureInfo.InvariantCulture);
        pTbl.m_iCacheCount = Convert.ToInt32(inputData[iCnt++]);
        pTbl.m_iDestroy = Convert.ToInt32(inputData[iCnt++]);
        // A duplicate index throws on Add.
        m_mapParticleResource.Add(pTbl.m_iIndex, pTbl);
    }

    public int GetSize()
    {
        return m_mapParticleResource.Count;
    }
    public ParticlcleTbl GetData(int iIndex)
    {
        ParticlcleTbl pOut;
        if (m_mapParticleResource.TryGetValue(iIndex, out pOut))
        {
            return pOut;
        }
        return null;
    }
}
