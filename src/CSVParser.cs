using UnityEngine;

/// <summary>
/// Base of every table. LoadFile reads a text resource, skips its first line (the column names)
/// and blank lines, and hands each row's comma-separated cells to Parse.
/// </summary>
public class CSVParser
{
    public CSVParser()
    {
    }

    public void LoadFile(string szFileName)
    {
        TextAsset pText = (TextAsset)Resources.Load(szFileName, typeof(TextAsset));

        if (pText == null)
        {
            Debug.LogError("Table Not Loading:" + szFileName);
            return;
        }

        string[] szLines = pText.text.Split('\n');

        for (int i = 1; i < szLines.Length; ++i)
        {
            string szLine = szLines[i].Trim('\r', '\uFEFF');

            if (szLine.Trim().Length == 0)
                continue;

            Parse(szLine.Split(','));
        }
    }

    public virtual void Parse(string[] inputData)
    {
    }
}
