/*
 * Plain data holder pairing an ownership flag with an integer index.
 */
namespace UserInfo
{
	public class CAirplaneIventory
	{
		public bool m_bHave ;                          
		public int m_iIndex;       
		
	}
}
