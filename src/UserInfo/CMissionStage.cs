/*
 * Plain data holder pairing a stage-cleared flag with a maximum score.
 */
namespace UserInfo
{
	public class CMissionStage
	{
		public bool m_bStageClear  ;	
		public int m_iMaxScore;           
		
	}
}
