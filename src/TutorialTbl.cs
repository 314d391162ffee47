/// <summary>
/// Plain record pairing an integer index with a string.
/// </summary>
class TutorialTbl
{
    public int			m_iIndex;
    public string		m_szString;
}
