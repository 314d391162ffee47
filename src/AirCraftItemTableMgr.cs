/// <summary>
/// Holds three item tables, for bullets, bombs and rockets, each loaded from its own file under a
/// shared path prefix when the manager is constructed. Each indexed getter forwards to that table's
/// GetData, so an unknown index gives null, and the parameterless overloads return the whole table.
/// AllClear empties the tables but keeps the objects, so later lookups return null rather than
/// throwing.
/// </summary>
internal class AirCraftItemTableMgr
{
    private AirCraftItemTable m_pBulletItem;
    private AirCraftItemTable m_pBombItem;
    private AirCraftItemTable m_pRocketItem;

    public AirCraftItemTableMgr()
    {
        string szFix = "Table/Android/";
        m_pBulletItem = new AirCraftItemTable(szFix + "Item/item_bullet");
        m_pBombItem = new AirCraftItemTable(szFix + "Item/item_bomb");
        m_pRocketItem = new AirCraftItemTable(szFix + "Item/item_rocket");
    }

    public void AllClear()
    {
        if (m_pBulletItem != null) m_pBulletItem.AllClear();
        if (m_pBombItem != null) m_pBombItem.AllClear();
        if (m_pRocketItem != null) m_pRocketItem.AllClear();
    }

    public AirCraftItemTbl GetBulletItem(int iIndex)
    {
        return m_pBulletItem.GetData(iIndex);
    }

    public AirCraftItemTable GetBulletItem()
    {
        return m_pBulletItem;
    }

    public AirCraftItemTbl GetBombItem(int iIndex)
    {
        return m_pBombItem.GetData(iIndex);
    }

    public AirCraftItemTable GetBombItem()
    {
        return m_pBombItem;
    }

    public AirCraftItemTbl GetRocketItem(int iIndex)
    {
        return m_pRocketItem.GetData(iIndex);
    }

    public AirCraftItemTable GetRocketItem()
    {
        return m_pRocketItem;
    }
};
