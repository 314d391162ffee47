/*
 * Creates the event, game and button string tables for one language and exposes them. The language
 * folder is chosen once in the constructor from UserInfo.CUserInfoOption.m_bKor, so changing that
 * flag later has no effect until a new manager is built.
 */
using UnityEngine;
using System;

class StringTableMgr
{
    private EventString m_pEventString;
    private GameStringTable m_pGameString;
    private BtnStringTable m_pBtnString;

    public StringTableMgr()
    {
        string szResourceRoot = "Table/Android/";
        // True selects "String/Kor/" and false selects "String/Eng/"; the file names are the same
        // under both.
        if (UserInfo.CUserInfoOption.m_bKor)
        {
            m_pEventString = new EventString(szResourceRoot + "String/Kor/npc_event_string");
            m_pGameString = new GameStringTable(szResourceRoot + "String/Kor/game_string");
            m_pBtnString = new BtnStringTable(szResourceRoot + "String/Kor/Btn_string");
           
        }
        else
        {
            m_pEventString = new EventString(szResourceRoot + "String/Eng/npc_event_string");
            m_pGameString = new GameStringTable(szResourceRoot + "String/Eng/game_string");
            m_pBtnString = new BtnStringTable(szResourceRoot + "String/Eng/Btn_string");
         
        }
    }

    public void AllClear()
    {
        if(m_pEventString != null)
            m_pEventString.AllClear();
        
        if(m_pGameString != null)
            m_pGameString.AllClear();
        
        if(m_pBtnString != null)
            m_pBtnString.AllClear();
    }

    /// <summary>
    /// Returns the whole event table, unlike the other getters, which return single entries.
    /// </summary>
    public EventString GetEventString(){
        return m_pEventString;
    }

    public string GetGameString(string szMsg)
    {
        // Forwards to GameStringTable.GetData, so a missing key logs an error and returns null.
        return m_pGameString.GetData(szMsg);
    }

    public BtnStringTbl GetBtnString(string szMsg)
    {
        return m_pBtnString.GetData(szMsg);
    }
}
