/*
 * Builds the music and effects tables from fixed paths when constructed and forwards index lookups
 * to them.
 */
using UnityEngine;

class SoundInfoTableMgr
{
    private SoundBGMTable m_pSoundBGMTable;
    private SoundFXTable m_pSoundFXTable;

    public SoundInfoTableMgr()
    {
        // Both files live under this fixed root plus a "Resource/" subfolder.
        string szResourceRoot = "Table/Android/";

        m_pSoundBGMTable = new SoundBGMTable(szResourceRoot + "Resource/sound_bgm_table");
        m_pSoundFXTable = new SoundFXTable(szResourceRoot + "Resource/sound_fx_table");
    }

    public void AllClear()
    {
		// AllClear allows null tables, but the getters below do not check for null.
		if(m_pSoundBGMTable != null)
        	m_pSoundBGMTable.AllClear();
        if (m_pSoundFXTable != null)
        	m_pSoundFXTable.AllClear();
    }
    /// <summary>
    /// The int overload returns one record, while the parameterless overload returns the whole
    /// table.
    /// </summary>
    public SoundTbl GetSoundBGM(int iIndex)
    {
        return m_pSoundBGMTable.GetData(iIndex);
    }
    public SoundTbl GetSoundFX(int iIndex)
    {
        return m_pSoundFXTable.GetData(iIndex);
    }

    public SoundBGMTable GetSoundBGM()
    {
        return m_pSoundBGMTable;
    }
    public SoundFXTable GetSoundFX()
    {
        return m_pSoundFXTable;
    }
}
