/*
 * Loads four settings tables from CSV files into integer-keyed dictionaries and exposes them
 * through CameraTableMgr. Each table class pairs a plain record type with a CSVParser subclass.
 * Its Parse override turns one array of field strings into one record, reading the fields strictly
 * by position, and adds the record under its first field. CameraTableMgr builds all four tables in
 * its constructor from fixed paths under Table/Android/Setting, so lookups work as soon as it
 * exists. The two camera tables are only read at index 0, while the gyro and base-setting tables
 * are looked up by a caller-supplied index.
 */
using System.Collections.Generic;
using System;
using System.Globalization;
using UnityEngine;

/// <summary>
/// One record of the norcamera file; the fields are declared in the same order as the columns Parse
/// reads them from.
/// </summary>
class NorCameraTbl 
{
    public  int m_iIndex; 
    public float m_fLerpTime;
    public int m_iFov;
    public float m_fCameraDIstance;
    public float m_fHeightPerDistance;
    public float m_fSpeedPerDistance;
    public float m_fCameraHeight;
    public float m_fRotSpeed;
    public float m_fPosSpeed;
    public float m_fDegree;
    public float m_fBulletTimeScale;
    public float m_fBulletTime;
}

class NorCameraTable : CSVParser
{
    /// <summary>
    /// Keyed by each record's first column; Parse fills it and GetData reads it.
    /// </summary>
    private Dictionary<int, NorCameraTbl> m_mapCameraTbl = new Dictionary<int, NorCameraTbl>();

    public NorCameraTable(string szFileName)
    {
        // Loading happens in the constructor, so the object is filled before any GetData call can
        // reach it.
        LoadFile(szFileName);
    }

    public void AllClear()
    {
        m_mapCameraTbl.Clear();
    }

    /// <summary>
    /// Reads twelve fields in order: an integer index, the lerp time, an integer FOV, then nine
    /// floats. Floats use the invariant culture, so "0.5" parses the same on a device whose locale
    /// writes decimals with a comma. A record with fewer than twelve fields throws
    /// IndexOutOfRangeException, and text that is not a number throws FormatException.
    /// </summary>
    public override void Parse(string[] inputData)
    {
        int iIndex = 0;

        NorCameraTbl pTbl = new NorCameraTbl();
        pTbl.m_iIndex = Convert.ToInt32(inputData[iIndex++]);
        pTbl.m_fLerpTime = Convert.ToSingle(inputData[iIndex++], CultureInfo.InvariantCulture);
        pTbl.m_iFov = Convert.ToInt32(inputData[iIndex++]);
        pTbl.m_fCameraDIstance = Convert.ToSingle(inputData[iIndex++], CultureInfo.InvariantCulture);
        pTbl.m_fHeightPerDistance = Convert.ToSingle(inputData[iIndex++], CultureInfo.InvariantCulture);
        pTbl.m_fSpeedPerDistance = Convert.ToSingle(inputData[iIndex++], CultureInfo.InvariantCulture);
        pTbl.m_fCameraHeight = Convert.ToSingle(inputData[iIndex++], CultureInfo.InvariantCulture);
        pTbl.m_fRotSpeed = Convert.ToSingle(inputData[iIndex++], CultureInfo.InvariantCulture);
        pTbl.m_fPosSpeed = Convert.ToSingle(inputData[iIndex++], CultureInfo.InvariantCulture);
        pTbl.m_fDegree = Convert.ToSingle(inputData[iIndex++], CultureInfo.InvariantCulture);
        pTbl.m_fBulletTimeScale = Convert.ToSingle(inputData[iIndex++], CultureInfo.InvariantCulture);
        pTbl.m_fBulletTime = Convert.ToSingle(inputData[iIndex++], CultureInfo.InvariantCulture);

        // Dictionary.Add throws ArgumentException if two records share an index, so indexes must
        // be unique within the file.
        m_mapCameraTbl.Add(pTbl.m_iIndex, pTbl);
    }

    public int GetSize()
    {
        return m_mapCameraTbl.Count;
    }

    /// <summary>
    /// Returns null rather than throwing when the index is absent, so callers must check the
    /// result.
    /// </summary>
    public NorCameraTbl GetData(int iID)
    {
        NorCameraTbl pTbl;
        if (m_mapCameraTbl.TryGetValue(iID, out pTbl))
        {
            return pTbl;
        }

        return null;
    }
}

class FovCameraTbl
{
    public int m_iIndex;
    public float m_fLerpTime;
    public int m_iFov;
    public float m_fCameraDIstance;
    public float m_fHeightDistance;
    public float m_fRotSpeed;
    public float m_fPosSpeed;
    public float m_fDegree;
}

class FovCameraTable : CSVParser
{
    private Dictionary<int, FovCameraTbl> m_mapCameraTbl = new Dictionary<int, FovCameraTbl>();

    public FovCameraTable(string szFileName)
    {
        LoadFile(szFileName);
    }

    public void AllClear()
    {
        m_mapCameraTbl.Clear();
    }

    /// <summary>
    /// Same scheme as the norcamera parser but with eight fields: index, lerp time, integer FOV,
    /// then five floats ending with the degree; the fifth column lands in m_fHeightDistance.
    /// </summary>
    public override void Parse(string[] inputData)
    {
        int iIndex = 0;

        FovCameraTbl pTbl = new FovCameraTbl();
        pTbl.m_iIndex = Convert.ToInt32(inputData[iIndex++]);
        pTbl.m_fLerpTime = Convert.ToSingle(inputData[iIndex++], CultureInfo.InvariantCulture);
        pTbl.m_iFov = Convert.ToInt32(inputData[iIndex++]);
        pTbl.m_fCameraDIstance = Convert.ToSingle(inputData[iIndex++], CultureInfo.InvariantCulture);
        pTbl.m_fHeightDistance = Convert.ToSingle(inputData[iIndex++], CultureInfo.InvariantCulture);
        pTbl.m_fRotSpeed = Convert.ToSingle(inputData[iIndex++], CultureInfo.InvariantCulture);
        pTbl.m_fPosSpeed = Convert.ToSingle(inputData[iIndex++], CultureInfo.InvariantCulture);
        pTbl.m_fDegree = Convert.ToSingle(inputData[iIndex++], CultureInfo.InvariantCulture);

        m_mapCameraTbl.Add(pTbl.m_iIndex,pTbl);
    }

    public int GetSize()
    {
        return m_mapCameraTbl.Count;
    }

    public FovCameraTbl GetData(int iID)
    {
        FovCameraTbl pTbl;
        if (m_mapCameraTbl.TryGetValue(iID, out pTbl))
        {
            return pTbl;
        }

        return null;
    }
};

class GyroTbl
{
    public int m_iIndex;
    public float m_fAccelateMinGam;
    public float m_fDeadZoneX;
    public float m_fXValue;
    public float m_fMaxXValue;

	public float m_fDeadZoneY;
	public float m_fYValue;
	public float m_fMaxYValue;
}

class GyroTable : CSVParser
{
    private Dictionary<int, GyroTbl> m_mapGyroTbl = new Dictionary<int, GyroTbl>();   

    public GyroTable(string szFileName)
    {
        LoadFile(szFileName);
    }

    public void AllClear()
    {
        m_mapGyroTbl.Clear();
    }

    /// <summary>
    /// Eight fields: index and m_fAccelateMinGam, then dead zone, value and maximum for X, then the
    /// same three for Y, all floats parsed with the invariant culture.
    /// </summary>
    public override void Parse(string[] inputData)
    {
        int iIndex = 0;

        GyroTbl pTbl = new GyroTbl();
        pTbl.m_iIndex = Convert.ToInt32(inputData[iIndex++]);
        pTbl.m_fAccelateMinGam = Convert.ToSingle(inputData[iIndex++], CultureInfo.InvariantCulture);
        pTbl.m_fDeadZoneX = Convert.ToSingle(inputData[iIndex++], CultureInfo.InvariantCulture);
        pTbl.m_fXValue = Convert.ToSingle(inputData[iIndex++], CultureInfo.InvariantCulture);
        pTbl.m_fMaxXValue = Convert.ToSingle(inputData[iIndex++], CultureInfo.InvariantCulture);

		pTbl.m_fDeadZoneY = Convert.ToSingle(inputData[iIndex++], CultureInfo.InvariantCulture);
		pTbl.m_fYValue = Convert.ToSingle(inputData[iIndex++], CultureInfo.InvariantCulture);
		pTbl.m_fMaxYValue = Convert.ToSingle(inputData[iIndex++], CultureInfo.InvariantCulture);
        m_mapGyroTbl.Add(pTbl.m_iIndex, pTbl);
    }

    public int GetSize()
    {
        return m_mapGyroTbl.Count;
    }

    public GyroTbl GetData(int iID)
    {
        GyroTbl pTbl;
        if (m_mapGyroTbl.TryGetValue(iID, out pTbl))
        {
            return pTbl;
        }

        return null;
    }
};

class BaseSettingTbl
{
    public int m_iIndex;
    public float m_fTargetLength;
    public float m_fNpcVisibleLength;
}

class BaseSettingTable : CSVParser
{
    private Dictionary<int, BaseSettingTbl> m_mapBaseSettingTbl = new Dictionary<int, BaseSettingTbl>();

    public BaseSettingTable(string szFileName)
    {
        LoadFile(szFileName);
    }

    public void AllClear()
    {
        m_mapBaseSettingTbl.Clear();
    }

    /// <summary>
    /// Three fields: the index, the target length and the NPC visible length.
    /// </summary>
    public override void Parse(string[] inputData)
    {
        int iIndex = 0;

        BaseSettingTbl pTbl = new BaseSettingTbl();
        pTbl.m_iIndex = Convert.ToInt32(inputData[iIndex++]);
        pTbl.m_fTargetLength = Convert.ToSingle(inputData[iIndex++], CultureInfo.InvariantCulture);
        pTbl.m_fNpcVisibleLength = Convert.ToSingle(inputData[iIndex++], CultureInfo.InvariantCulture);
        m_mapBaseSettingTbl.Add(pTbl.m_iIndex, pTbl);
    }

    public int GetSize()
    {
        return m_mapBaseSettingTbl.Count;
    }

    public BaseSettingTbl GetData(int iID)
    {
        BaseSettingTbl pTbl;
        if (m_mapBaseSettingTbl.TryGetValue(iID, out pTbl))
        {
            return pTbl;
        }

        return null;
    }
}

/// <summary>
/// Owns the four settings tables; GlobalTableMgr creates one of these in SetTableScript and hands
/// it out through GetCameraTableMgr.
/// </summary>
class CameraTableMgr
{
    FovCameraTable m_pFov;
    NorCameraTable m_pNor;

    GyroTable m_pGyroTable;

    BaseSettingTable m_pBaseSettingTable;

    public CameraTableMgr()
    {
        // The same root string is repeated in GlobalTableMgr, MapInfoTableMgr and
        // MissionInfoTable, so a change to the folder layout has to be made in each of them.
        string szRootPath = "Table/Android/";
        m_pFov = new FovCameraTable(szRootPath + "Setting/fovcamera");
        m_pNor = new NorCameraTable(szRootPath + "Setting/norcamera");
        m_pGyroTable = new GyroTable(szRootPath + "Setting/Gyro");
        m_pBaseSettingTable = new BaseSettingTable(szRootPath + "Setting/BaseSetting");
    }

    /// <summary>
    /// Empties each table's dictionary but keeps the table objects, so later lookups return null
    /// instead of throwing.
    /// </summary>
    public void AllClear()
    {
        if (m_pFov != null)
            m_pFov.AllClear();
        if (m_pNor != null)
            m_pNor.AllClear();
        if (m_pGyroTable != null)
            m_pGyroTable.AllClear();
        if (m_pBaseSettingTable != null)
            m_pBaseSettingTable.AllClear();
    }

    /// <summary>
    /// Always reads index 0 of the fov table, so that file needs a record whose first column is 0
    /// or the result is null.
    /// </summary>
    public FovCameraTbl GetFovCamera()
    {
        return m_pFov.GetData(0);
    }

    /// <summary>
    /// The same fixed index 0 lookup, against the norcamera table.
    /// </summary>
    public NorCameraTbl GetNorCamera()
    {
        return m_pNor.GetData(0);
    }

    /// <summary>
    /// Index lookups pass straight through to the table; a missing index returns null.
    /// </summary>
    public GyroTbl GetGyro(int iIndex)
    {
        return m_pGyroTable.GetData(iIndex);
    }

    public BaseSettingTbl GetBaseSetting(int iIndex)
    {
        return m_pBaseSettingTable.GetData(iIndex);
    }
}
