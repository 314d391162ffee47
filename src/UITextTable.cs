/*
 * Stores font settings per integer ID. The constructor hands the file name to LoadFile, Parse maps
 * one row of eight fields to a TextFontTbl, and GetData looks one up, returning null for an
 * unknown ID.
 */
using System.Collections.Generic;

class TextFontTbl
{
    public int m_iID                { get; set; }
	public string m_szFontName      { get; set; }
	public int m_iFontSize          { get; set; }
    public int m_iFontType          { get; set; }
    public float m_fFontColorA      { get; set; }
    public float m_fFontColorR      { get; set; }
    public float m_fFontColorG      { get; set; }
    public float m_fFontColorB      { get; set; }
}

class TextFontTable : CSVParser
{
	private Dictionary<int, TextFontTbl> m_mapTextFontTable = new Dictionary<int, TextFontTbl>();
	
	public TextFontTable(string szFileName)
	{
		LoadFile(szFileName);
	}
	
	public void AllClear()
	{
		m_mapTextFontTable.Clear();
	}
	
	public override void Parse(string[] inputData)
	{
		int	Index	    = 0;
		
		TextFontTbl    pTbl = new TextFontTbl();
		
        // Fields come in a fixed order: ID, font name, size, type, then alpha, red, green and
        // blue. A non-numeric value in a number field makes Convert throw FormatException.
        pTbl.m_iID         = System.Convert.ToInt32(inputData[Index++]);
		pTbl.m_szFontName  = inputData[Index++];
        pTbl.m_iFontSize   = System.Convert.ToInt32(inputData[Index++]);
        pTbl.m_iFontType   = System.Convert.ToInt32(inputData[Index++]);
		
		// Channels are given on a 0–255 scale and divided down to 0–1, so 255 becomes 1.0 and 128
		// about 0.502.
		pTbl.m_fFontColorA = System.Convert.ToSingle(inputData[Index++]) / 255.0f;
		pTbl.m_fFontColorR = System.Convert.ToSingle(inputData[Index++]) / 255.0f;
		pTbl.m_fFontColorG = System.Convert.ToSingle(inputData[Index++]) / 255.0f;
		pTbl.m_fFontColorB = System.Convert.ToSingle(inputData[Index++]) / 255.0f;
		
		// A repeated ID makes Add throw ArgumentException.
		m_mapTextFontTable.Add(pTbl.m_iID, pTbl);
	}
	
	public int GetSize()
	{
		return m_mapTextFontTable.Count;
	}

    public TextFontTbl GetData(int Iindex)
	{
		TextFontTbl data;
		if(m_mapTextFontTable.TryGetValue(Iindex, out data))
		{
			return data;
		}
		return null;
	}
}
