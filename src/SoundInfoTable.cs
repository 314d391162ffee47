/*
 * Holds two tables with the same row layout, one for background music and one for sound effects,
 * each parsed into SoundTbl records keyed by index. The columns are index, path string, loop
 * value, volume, min and max. The two classes share the record type but keep separate
 * dictionaries, so the same index can appear in both. GetData returns null on a miss.
 */
using System.Collections.Generic;
using System;
using System.Globalization;

class SoundTbl
{
    public int m_iIndex;
    public string m_szCurDir;
    /// <summary>
    /// Stored as the integer read from the file, with no conversion to bool.
    /// </summary>
    public int m_iLoop;
    public float m_fVolume;
    public float m_fMin;
    public float m_fMax;
}

class SoundBGMTable : CSVParser
{
    Dictionary<int, SoundTbl> m_mapSoundBgm = new Dictionary<int, SoundTbl>();

    public SoundBGMTable(string szFileName)
    {
        LoadFile(szFileName);
    }

    public void AllClear()
    {
        m_mapSoundBgm.Clear();
    }
    public override void Parse(string[] inputData)
    {
        int iCnt = 0;
        SoundTbl pTbl = new SoundTbl();
        pTbl.m_iIndex = Convert.ToInt32(inputData[iCnt++]);
        pTbl.m_szCurDir = (inputData[iCnt++]);
        pTbl.m_iLoop = Convert.ToInt32(inputData[iCnt++]);
        // Volume, min and max use invariant-culture parsing, so "0.8" reads the same under any
        // locale.
        pTbl.m_fVolume = Convert.ToSingle(inputData[iCnt++], CultureInfo.InvariantCulture);
        pTbl.m_fMin = Convert.ToSingle(inputData[iCnt++], CultureInfo.InvariantCulture);
        pTbl.m_fMax = Convert.ToSingle(inputData[iCnt++], CultureInfo.InvariantCulture);

        // A duplicate index within one file throws on Add.
        m_mapSoundBgm.Add(pTbl.m_iIndex, pTbl);
    }

    public int GetSize()
    {
        return m_mapSoundBgm.Count;
    }
    public SoundTbl GetData(int iIndex)
    {
        SoundTbl pOut;
        if (m_mapSoundBgm.TryGetValue(iIndex, out pOut))
        {
            return pOut;
        }
        return null;
    }
}

class SoundFXTable : CSVParser
{
    Dictionary<int, SoundTbl> m_mapSoundFX = new Dictionary<int, SoundTbl>();

    public SoundFXTable(string szFileName)
    {
        LoadFile(szFileName);
    }

    public void AllClear()
    {
        m_mapSoundFX.Clear();
    }

    /// <summary>
    /// Same column order as SoundBGMTable.Parse; a change to one layout needs the same change in
    /// the other.
    /// </summary>
    public override void Parse(string[] inputData)
    {
        int iCnt = 0;
        SoundTbl pTbl = new SoundTbl();
        pTbl.m_iIndex = Convert.ToInt32(inputData[iCnt++]);
        pTbl.m_szCurDir = (inputData[iCnt++]);
        pTbl.m_iLoop = Convert.ToInt32(inputData[iCnt++]);
        pTbl.m_fVolume = Convert.ToSingle(inputData[iCnt++], CultureInfo.InvariantCulture);
        pTbl.m_fMin = Convert.ToSingle(inputData[iCnt++], CultureInfo.InvariantCulture);
        pTbl.m_fMax = Convert.ToSingle(inputData[iCnt++], CultureInfo.InvariantCulture);

        m_mapSoundFX.Add(pTbl.m_iIndex, pTbl);
    }

    public int GetSize()
    {
        return m_mapSoundFX.Count;
    }
    public SoundTbl GetData(int iIndex)
    {
        SoundTbl pOut;
        if (m_mapSoundFX.TryGetValue(iIndex, out pOut))
        {
            return pOut;
        }
        return null;
    }
}
