/*
 * Keeps a mission's start point, a waypoint marker and two parallel per-stage lists of waypoint
 * and fence objects, where m_iMissionWayPointCount picks the current stage's entries for
 * GetWayPoint and GetFence, and AllClear destroys all of them.
 */
using UnityEngine;
using System.Collections.Generic;

class CMissionWaypoint
{
    public int m_iMissionStageCount;
    public int m_iMissionWayPointCount;
    public GameObject m_pMissionWayPont;

    public GameObject m_pStartPoint;

    public List<GameObject> m_ListWayPoint = new List<GameObject>();
    public List<GameObject> m_ListFence = new List<GameObject>();

    public void AllClear()
    {
        // Both lists must hold at least m_iMissionStageCount entries or indexing throws.
        for (int i = 0; i < m_iMissionStageCount; i++)
        {
            Object.Destroy(m_ListWayPoint[i]);
            Object.Destroy(m_ListFence[i]);
        }
        m_ListWayPoint.Clear();
        m_ListFence.Clear();
        Object.Destroy(m_pStartPoint);
        Object.Destroy(m_pMissionWayPont);
    }


    public Vector3 GetWayPoint()
    {
        return m_ListWayPoint[m_iMissionWayPointCount].transform.position;
    }

    public GameObject GetFence()
    {
        return m_ListFence[m_iMissionWayPointCount];
    }
}
