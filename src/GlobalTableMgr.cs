/*
 * Holds every game data table in one singleton and controls when they are built and released.
 * SetTableScript first releases any existing tables, then constructs each one from fixed paths
 * under Table/Android/, and finally loads the language-dependent tables through LoadStringTable.
 * The keyword table doubles as the loaded flag, because GetTableActive and AllClear both test it
 * alone. ClearStringTable and LoadStringTable rebuild the string, shop, national and
 * mission-select tables as a pair, and LoadStringTable reads UserInfo.CUserInfoOption.m_bKor at
 * call time. The getters hand out whatever field is current, which is null before loading or after
 * clearing.
 */
using System;
using UnityEngine;

class GlobalTableMgr : Singleton<GlobalTableMgr>
{
    /// <summary>
    /// Every field stays null until SetTableScript runs.
    /// </summary>
    KeyWordTable            m_pKeyWordTable;
    ParticleResourceTable   m_pParticleResourceTable;
    BulletResourceTable     m_pBulletResourceTable;
    NpcAiTableMgr           m_pNpcAiTableMgr;
    BillboarResourceTable   m_pBillboarResourceTable;
    TextFontTable           m_pTextFontTable;
    NpcObject_AIPHY_Table   m_pNpcObjAiPhyTableMgr;
    NpcObjectPhysicsTable   m_pNpcObjectPhysicsTable;
    NpcMapKeywordNameTable  m_pNpcMapKeywordNameTable;

    SoundInfoTableMgr       m_pSoundTable;
    AirCrafTable            m_pAirCraftTable;
    AirCraftItemTableMgr    m_pAirCraftItemTableMgr;   
    MapInfoTableMgr         m_pMapInfoTableMgr;
    StringTableMgr          m_pStringTable;
    CameraTableMgr          m_pCameraTableMgr;
    AirCraftEffectTable     m_pAirCraftEffect;
    ShopTable               m_pShopTable;       //  ShopItem Table
    NationalTable           m_pNationalTable;
    MissionSelectTable      m_pMissionSelectTable;

    public GlobalTableMgr()
    {

    }

    /// <summary>
    /// Reports only whether the keyword table exists; the other fields are expected to be set
    /// together with it.
    /// </summary>
    public bool GetTableActive()
    {
        if (null == m_pKeyWordTable)
        { 
            return false;
        }
        return true;
    }

    public void AllClear()
    {
        // The early return when nothing is loaded lets SetTableScript call AllClear before the
        // first load.
        if (null == m_pKeyWordTable)
            return ;

        // Past this point every table is dereferenced without a null check. All of them, including
        // the four that ClearStringTable nulls, must therefore be present whenever the keyword
        // table is.
        m_pMissionSelectTable.AllClear();
        m_pNationalTable.AllClear();
        m_pAirCraftEffect.AllClear();
        m_pCameraTableMgr.AllClear();

        m_pStringTable.AllClear();
        m_pMapInfoTableMgr.AllClear();
        m_pAirCraftTable.AllClear();
        m_pKeyWordTable.AllClear();
        m_pParticleResourceTable.AllClear();
        m_pBulletResourceTable.AllClear();
        m_pNpcAiTableMgr.AllClear();
        m_pBillboarResourceTable.AllClear();
        m_pTextFontTable.AllClear();
        m_pNpcObjAiPhyTableMgr.AllClear();
        m_pNpcObjectPhysicsTable.AllClear();
        m_pNpcMapKeywordNameTable.AllClear();

        m_pSoundTable.AllClear();
        m_pShopTable.AllClear();

        // Setting the keyword table to null marks the manager as unloaded, both for GetTableActive
        // and for the early return above.
        m_pKeyWordTable = null;
        m_pParticleResourceTable = null;
        m_pBulletResourceTable = null;
        m_pNpcAiTableMgr = null;
        m_pBillboarResourceTable = null;
        m_pTextFontTable = null;
        m_pNpcObjAiPhyTableMgr = null;
        m_pNpcObjectPhysicsTable = null;
        m_pNpcMapKeywordNameTable = null;

        m_pSoundTable = null;
        m_pAirCraftTable = null;
        m_pAirCraftItemTableMgr = null;
        m_pMapInfoTableMgr = null;
        m_pStringTable = null;
        m_pCameraTableMgr = null;
        m_pAirCraftEffect = null;
        m_pShopTable = null;
        m_pMissionSelectTable = null;
    }

    public void SetTableScript()
    {
        // Releases any earlier load first; the fresh objects created below replace the old ones.
        AllClear();

        string szRootPath = "Table/Android/";
        // The keyword table is created first. MissionInfoTable.Parse maps its type columns through
        // GetKeywordTable on the singleton instance, so mission files can only be read after this
        // assignment.
        m_pKeyWordTable = new KeyWordTable(szRootPath + "String/keyword");
        m_pNpcAiTableMgr = new NpcAiTableMgr(szRootPath + "ai_table_manager");
        m_pNpcObjAiPhyTableMgr = new NpcObject_AIPHY_Table(szRootPath + "npc_object_aiphy_manager");
        m_pNpcObjectPhysicsTable = new NpcObjectPhysicsTable(szRootPath + "npc_object_phy");
        m_pNpcMapKeywordNameTable = new NpcMapKeywordNameTable(szRootPath + "String/npc_map_keyword_to_name");

        m_pParticleResourceTable = new ParticleResourceTable(szRootPath + "Resource/ParticleResource");
        m_pBulletResourceTable = new BulletResourceTable(szRootPath + "Resource/bullet_resource");

        m_pBillboarResourceTable = new BillboarResourceTable(szRootPath + "Resource/billboard_resource");
        m_pTextFontTable = new TextFontTable(szRootPath + "String/text_font");
        
        // These managers take no path and choose their own files; CameraTableMgr, for example,
        // reads four files under Setting, and MapInfoTableMgr reads Map_Info and
        // Map_Render_Setting.
        m_pSoundTable = new SoundInfoTableMgr();
        m_pAirCraftTable = new AirCrafTable(szRootPath + "Item/AirCraft");
        m_pAirCraftItemTableMgr = new AirCraftItemTableMgr();
        m_pMapInfoTableMgr = new MapInfoTableMgr();
        m_pCameraTableMgr = new CameraTableMgr();
        m_pAirCraftEffect = new AirCraftEffectTable(szRootPath + "Resource/aircraft_effect");
        LoadStringTable();
    }

    /// <summary>
    /// Dereferences each of the four tables, so it must only run while they are loaded.
    /// LoadStringTable has to follow before AllClear, which expects all of them to be present.
    /// </summary>
    public void ClearStringTable()
    {
        m_pStringTable.AllClear();
        m_pStringTable = null;

        m_pShopTable.AllClear();
        m_pShopTable = null;

        m_pNationalTable.AllClear();
        m_pNationalTable = null;

        m_pMissionSelectTable.AllClear();
        m_pMissionSelectTable = null;
    }

    public void LoadStringTable()
    {
        m_pStringTable = new StringTableMgr();
        // Picks the Kor or Eng subfolder from the current flag, giving for example
        // Table/Android/Item/Kor/ShopItem versus Table/Android/Item/Eng/ShopItem.
        if(UserInfo.CUserInfoOption.m_bKor)
        {
            m_pShopTable = new ShopTable("Table/Android/" + "Item/" + "Kor/" + "ShopItem");
            m_pNationalTable = new NationalTable("Table/Android/" + "String/" + "Kor/" + "National");
            m_pMissionSelectTable = new MissionSelectTable("Table/Android/" + "String/" + "Kor/" + "MissionSelect");
        }
        else
        {
            m_pShopTable = new ShopTable("Table/Android/" + "Item/" + "Eng/" + "ShopItem");
            m_pNationalTable = new NationalTable("Table/Android/" + "String/" + "Eng/" + "National");
            m_pMissionSelectTable = new MissionSelectTable("Table/Android/" + "String/" + "Eng/" + "MissionSelect");
        }
        
    }

    /// <summary>
    /// The getters return the current field, which is null before SetTableScript and after
    /// AllClear, and, for the four string tables, also after ClearStringTable.
    /// </summary>
    public MissionSelectTable GetMissionSelectTable()
    {
        return m_pMissionSelectTable;
    }

    public NationalTable GetNationalTable()
    {
        return m_pNationalTable;
    }

    public ShopTable GetShopTable()
    {
        return m_pShopTable;
    }

    public AirCraftEffectTable GetAirCraftEffectTable()
    {
        return m_pAirCraftEffect;
    }

    public CameraTableMgr GetCameraTableMgr()
    {
        return m_pCameraTableMgr;
    }

    public StringTableMgr GetStringMgr()
    {
        return m_pStringTable;
    }

    public MapInfoTableMgr GetMapInfoTableMgr()
    {
        return m_pMapInfoTableMgr;
    }

    public AirCraftItemTableMgr GetAirCrafItemTable()
    {
        return m_pAirCraftItemTableMgr;
    }

    public AirCrafTable GetAirCrafTable()
    {
        return m_pAirCraftTable;
    }

    public SoundInfoTableMgr GetSoundInfoTableMgr()
    {
        return m_pSoundTable;
    }

    public NpcMapKeywordNameTable GetNpcMapKeywordNameTable()
    {
        return m_pNpcMapKeywordNameTable;
    }

    public NpcObjectPhysicsTable GetNpcObjectPhysicsTable()
    {
        return m_pNpcObjectPhysicsTable;
    }

    public NpcObject_AIPHY_Table GetNpcObjAiPhyTableMgr()
    {
        return m_pNpcObjAiPhyTableMgr;
    }

    public NpcAiTableMgr GetNpcAiTableMgr()
    {
        return m_pNpcAiTableMgr;
    }

    public TextFontTable GetTextFontTable()
    {
        return m_pTextFontTable;
    }

    public BillboarResourceTable GetBillboarResourceTable()
    {
        return m_pBillboarResourceTable;
    }

    public KeyWordTable GetKeywordTable()
    {
        return m_pKeyWordTable;
    }

    public ParticleResourceTable GetParticleResourceTable()
    {
        return m_pParticleResourceTable;
    }

    public BulletResourceTable GetBulletResourceTable()
    {
        return m_pBulletResourceTable;
    }
}
