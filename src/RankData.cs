/*
 * Plain data holder with four public fields and no behavior.
 */
using UnityEngine;
using LitJson;

class RankData 
{
	public int m_iIndex;
	public string m_szName;
	public int m_iStarPoint;
	public int m_iNationalInfo;	
}
