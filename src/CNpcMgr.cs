using UnityEngine;
using System.Collections.Generic;
using UI;
using LitJson;
using UserInfo;
/////////////////////////////////////////////////////////////////////////////////////////////////
// 적기 스테이지 온라인...
class CNpcMgr : Singleton<CNpcMgr> 
{
	/// <summary>
	/// The delegates are called without a null check in GetStageWayPoint, SetCurNpcStage and
	/// SetNextGroup, so they must be set before those run.
	/// </summary>
	private DelegateNextStage		m_pDelegateNextSatge;
	private DelegateStageEnd		m_pDelegateStageEnd;
	private DelegateNextGroup		m_pDelegateNextGroup;
	private DelegateGroupEnd 		m_pDelegateGroupEnd;
	private DelegateGameEnd 		m_pDelegateGameEnd;
	private DelegateWayPoint 		m_pDelegateWayPoint;

	protected List<CNpcHitNumber> m_ListHitNumber		= new List<CNpcHitNumber>();
	protected GameObject		m_pHitNumberObjectRoot		= null;
	protected int				m_iCurStage					= 0;
	protected int				m_iCurGroup					= -1;
	protected bool				m_bGameStart				= false;
	Dictionary<int,CNPCStage> 	m_mapNpcStage				= new Dictionary<int,CNPCStage>();
	protected List<CNpcBase> 	m_ListStaticObject			= new List<CNpcBase>();
	protected float				m_fStaticObjectTiemr		= 0;
	// 미션구간지점...
	protected CMissionWaypoint	m_pMissionWaypoint			= null;

	public  void SetDelegateNextStage(DelegateNextStage p)
	{
		if(null != m_pDelegateNextSatge)
			m_pDelegateNextSatge = null;
		m_pDelegateNextSatge = p;	
	}

	public  void SetDelegateStageEnd(DelegateStageEnd p)
	{
		if(null != m_pDelegateStageEnd)
			m_pDelegateStageEnd = null;
		m_pDelegateStageEnd = p;	
	}
	
	public  void SetDelegateNextGroup(DelegateNextGroup p)
	{
		if(null != m_pDelegateNextGroup)
			m_pDelegateNextGroup = null;
		m_pDelegateNextGroup = p;	
	}

	public  void SetDelegateGroupEnd(DelegateGroupEnd p)
	{
		if(null != m_pDelegateGroupEnd)
			m_pDelegateGroupEnd = null;
		m_pDelegateGroupEnd = p;	
	}
	
	public  void SetDelegateGameEnd(DelegateGameEnd p)
	{
		if(null != m_pDelegateGameEnd)
			m_pDelegateGameEnd = null;
		m_pDelegateGameEnd = p;	
	}

	public  void SetDelegateWayPoint(DelegateWayPoint p)
	{
		if(null != m_pDelegateWayPoint)
			m_pDelegateWayPoint = null;
		m_pDelegateWayPoint = p;	
	}

	// 테스트 게임 구간 가져오기..
	public CMissionWaypoint GetMissionWaypoint()
	{
		return m_pMissionWaypoint;
	}

	#region Clear
	public void AllClear()
	{
		foreach(KeyValuePair<int,CNPCStage> _p in m_mapNpcStage)
		{
			_p.Value.Clear();
		}
		m_mapNpcStage.Clear();


		foreach(CNpcHitNumber _p in m_ListHitNumber)
		{
			_p.Clear();
		}
		m_ListHitNumber.Clear();

		foreach( CNpcBase _p in m_ListStaticObject )
		{
			_p.Clear();
		}
		m_ListStaticObject.Clear();
		m_iCurStage			= 0;
		m_iCurGroup			= -1;
		m_bGameStart		= false;
		m_fStaticObjectTiemr= 0;
	}
	#endregion

	public bool ISGameStart()
	{
		return m_bGameStart;
	}

	public void SetGameStart()
	{
		// Stages are numbered from 1, the same as the keys in m_mapNpcStage.
		m_bGameStart = true;
		m_iCurStage  = 1;
	}

	// 웨이포인트...
	public void GetStageWayPoint()
	{
		CNPCStage _p;
		if(m_mapNpcStage.TryGetValue(m_iCurStage,out _p))
		{
			m_pDelegateWayPoint(_p.m_pStartPoint.transform.position,0);
		}

	}

	public void SetStageWayPointCheck()
	{
		CNPCStage _p;
		if(m_mapNpcStage.TryGetValue(m_iCurStage,out _p))
		{
			_p.SetActiveStage(true);
		}
	}

	public void SetGroupAllDead(int iStageIndex,int iGroupIndex)
	{
	}
	
	// 스테이지 셋팅...
	public void SetActiveStage(int iIndex,bool bActive)
	{
		m_iCurStage = iIndex;

		CNPCStage p;
		if(m_mapNpcStage.TryGetValue(iIndex,out p))
		{
			p.SetActiveStage(bActive);
		}
	}
	#region NpcLoad
	public void StartNpcLoad()
	{
		// 초기화...
		AllClear();

		m_pHitNumberObjectRoot 	= new GameObject("NPCHITNUMBER_ROOT");
		// NpcObj를 찾아서 강제로 원점으로 셋팅해준다...
		GameObject pNpcParent 	= GameObject.Find ("NPCOBJ");
		if(null == pNpcParent)
		{
			return;
		}


		// 게임 시작전 셋팅하기전에 전체 씬오브젝트의 포지션을 0,0,0으로 셋팅해준다..
		Vector3 vPos	= new Vector3(pNpcParent.transform.position.x,
									  pNpcParent.transform.position.y,
									  pNpcParent.transform.position.z);
		// The saved NPCOBJ position in vPos is added back to every stage, start point and fence
		// below, so each keeps its world location even though its parents are moved to the origin.
		// For example, with NPCOBJ at (100,0,50) and Stage2 at (10,0,0), Stage2 gets m_vPos
		// (110,0,50).
		pNpcParent.transform.position = new Vector3(0,0,0);
		//////////////////////////////////////////////////////////////////////////////////////
		for(int i=0; i<10; ++i)
		{
			// 스테이지 번호 매기기...
			int iStageIndex = i+1;
			// Only Stage1 to Stage10 are searched, and missing numbers are skipped, so the stage
			// keys can have gaps.
			GameObject pStage = GameObject.Find ("NPCOBJ/Stage"+iStageIndex);
			// 인덱스 셋팅...
			string szObjectName = "Stage"+(i+1);
			if(null == pStage)
			{
				continue;
			}
			// 해당 스테이지에 넘버를 매긴다 
			// 해당 스테이지 그룹에 대한 그룹들을 찾아서 넘버링을 한다...
			

			// 해당 스테이지에 대한 테이블 정보에서 분류한다.. 
			// 해당 구간의 Param에 대한 스테이지 정보를 셋팅한다...
			// 해당 스테이지에 대한 전체 Group을 가져온다... 

			CNPCStage pNpcStage = new CNPCStage();			// 해당 스테이지에 
			// NPC 오브젝트를 새로 생성해서 입력해준다... 
			pNpcStage.m_iStageindex = i+1;
			pNpcStage.m_vPos	= new Vector3(pStage.transform.position.x+vPos.x,
									  pStage.transform.position.y+vPos.y,
									  pStage.transform.position.z+vPos.z);
			// The stage is moved to the origin only after its offset is stored in m_vPos.
			pStage.transform.position = Vector3.zero;
			
			// 시작 위치를 받아온다..
			GameObject pStartPoint = GameObject.Find ("NPCOBJ/"+szObjectName+"/StartPoint");
			pNpcStage.m_pStartPoint = pStartPoint;
			// The start point moves by the stage offset, because its parent stage was just moved
			// to the origin.
			pNpcStage.m_pStartPoint.transform.position += pNpcStage.m_vPos;

			// Group에 대한 인덱스를 찾아낸다...
			SetFindGroup(pNpcStage,szObjectName,pNpcStage.m_vPos);
			// 스테이지 정보를 셋팅해준다... 
			m_mapNpcStage.Add(i+1,pNpcStage);
		}
		SetFindStaticObject();
		// 미션구간 서칭도 면서..
		SetFindMissionWayPoint(vPos);
	}
	
	protected void  SetFindGroup(CNPCStage pStage,string szStageName,Vector3 vParentPos)
	{
		// Only Group1 to Group40 are searched. m_iGroupIndex is zero-based, so Group1 gets index
		// 0, and that index is what m_iCurGroup and GetGroup use.
		for(int i=0; i<40; ++i)
		{
			// 그룹 번호 매기기...
			int iGroupIndex = i+1;
			GameObject pGroup = GameObject.Find ("NPCOBJ/"+szStageName+"/Group"+(iGroupIndex));
			// 그룹 이 없으면...
			if(null == pGroup)
			{
				continue;
			}
			// 인덱스 셋팅...
			string szObjectName = "Group"+(iGroupIndex);
			CNPCGroup pNpcGroup = new CNPCGroup();
			pNpcGroup.m_iGroupIndex 	= i;
			pNpcGroup.m_iStageIndex		= pStage.m_iStageindex;
			pNpcGroup.m_szGroupName 	= szObjectName;
			// 웨이포인트들을 찾아서 각 그룹 별로 이동할 수 있도록 해서 입력해준다.. 
			pNpcGroup.m_pWayPoint 		= GameObject.Find("NPCOBJ/"+szStageName+"/Group"+(iGroupIndex)+"/WayPoint");
			// The group offset is the stage offset plus the group's own position, and it must be
			// read before the group is moved to the origin below.
			pNpcGroup.m_vPos			= vParentPos + pGroup.transform.position;
			pNpcGroup.m_pWayPoint.transform.position += pNpcGroup.m_vPos;

			// NPC 오브젝트를 새로 생성해서 입력해준다... 
			// 스테이지 에서 가장 부모 오브젝트의 Vector 값을 받아서 그룹인 자신을 이동 시켜주고 
			pGroup.transform.position = Vector3.zero;
			
			// Passing true also collects inactive children, so hidden NPCs are registered too.
			Transform []_Transforms = pGroup.GetComponentsInChildren<Transform>(true);
			int iNpcIndex = 0;
			foreach(Transform _p in _Transforms)
			{
				if(null != _p)
				{
					if(null != _p.gameObject)
					{
						// Only objects with NpcCollisonTest count, so iNpcIndex numbers them in
						// hierarchy order within this group.
						if(null != _p.gameObject.GetComponent<NpcCollisonTest>() )
						{
							// 애이아이 인덱스의 사용...
							string[]szBuff = _p.name.Split('_');
							// 오브젝트의 네임에 인덱스 번호를 셋팅해준다...
							_p.name = szStageName+"_"+szObjectName+"_"+_p.name+"_"+iNpcIndex;
							
							bool bEvent = false;
							if(szBuff[1] == "EVENT")
							{
								bEvent = true;
							}
							// AI 번호를 셋팅해준다... 키밸류를 가지고서 서버에서  AI를 검색해서 가져간다 .. 
							if(szBuff.Length == 4)
							{
								// A four-part name gives the AI index in its last part. For
								// example, "A_B_C_7" gives 7. Convert.ToInt32 throws a
								// FormatException if that part is not a number.
								pNpcGroup.AddNpc(_p.gameObject,szObjectName,iNpcIndex,pNpcGroup,pStage,szBuff[2],System.Convert.ToInt32(szBuff[3]),bEvent);
							}
							else
							{
								// Other names get the AI index -1.
								pNpcGroup.AddNpc(_p.gameObject,szObjectName,iNpcIndex,pNpcGroup,pStage,szBuff[2],-1,bEvent);
							}

							// NPC 인덱스 찾아내기 
							iNpcIndex++;
						}
					}
				}
			}
			pStage.AddGroup(pNpcGroup);
		}
	}

	// 스태틱 오브젝트 셋팅...
	protected void SetFindStaticObject()
	{
		GameObject pStaticBoxParent = GameObject.Find("ITEMOBJECT");

		if(null == pStaticBoxParent)
		{
			return;
		}
		Transform []_Transforms = pStaticBoxParent.GetComponentsInChildren<Transform>(true);

		foreach(Transform _p in _Transforms)
		{
			if(null != _p)
			{
				if(null != _p.gameObject)
				{
					// STATIC 오브젝트를 찾아내서 넣어준다.....
					if(_p.name.Contains("STATIC"))
					{
						CStaticNpc p = new CStaticNpc();	
						if(_p.name.Contains("ITEMBOX"))
						{
							// Each static object's index is its position in m_ListStaticObject at
							// the time it is added.
							p.SetNpc(_p.gameObject,enNpcType.enNPC_STATIC_ITEMBOX,0,0,m_ListStaticObject.Count,Vector3.zero,Vector3.zero,-1,true);
						}
						else if(_p.name.Contains("ITEMMONEY"))
						{
							p.SetNpc(_p.gameObject,enNpcType.enNPC_STATIC_ITEMMONEY,0,0,m_ListStaticObject.Count,Vector3.zero,Vector3.zero,-1,true);
						}
						else if(_p.name.Contains("ITEMSTARPOINT"))
						{
							p.SetNpc(_p.gameObject,enNpcType.enNPC_STATIC_ITEMSTARPOINT,0,0,m_ListStaticObject.Count,Vector3.zero,Vector3.zero,-1,true);
						}
						m_ListStaticObject.Add( p );
					}
				}
			}
		}
	}

	// 이벤트시 아이템을 넣어준다...
	public void SetAddStaticObject( CStaticNpc p , Vector3 vPos )
	{
		// 아이템 넣을 준비...
		p.SetEventActiveVisible(true,vPos);
		m_ListStaticObject.Add( p );
	}
	#endregion NpcLoad



	// 미션구간 셋팅...
	protected void  SetFindMissionWayPoint(Vector3 vPos)
	{
		// The waypoint holder is created even when no MissionWaypoint object exists, so once
		// loading gets this far GetMissionWaypoint does not return null.
		m_pMissionWaypoint = new CMissionWaypoint();
		// 미션 구간이 있는지 점검해주고 미션구간이 있으면 스타트 구간...을 찾아서 셋팅해준다..
		m_pMissionWaypoint.m_pMissionWayPont = GameObject.Find("NPCOBJ/MissionWaypoint");
		if(null == m_pMissionWaypoint.m_pMissionWayPont)
		{
			return;
		}
		// The fences FENCE_1 to FENCE_5 and their waypoints are added in pairs, so both lists
		// share indices, and m_iMissionStageCount equals the number of fences found.
		for (int i=0; i<5; ++i)
		{
			int iStageIndex = i + 1;
			// 미션 오브젝트의 구간을 가져온다...
			string szMissionName	= "NPCOBJ/MissionWaypoint/FENCE_"+iStageIndex;
			GameObject pStage 		= GameObject.Find(szMissionName);

			// 스테이지 정보를 확인해서 오브젝트 를 찾는다.. 
			if(null == pStage)
			{
				continue;
			}
			// 미션위치를 이동시켜준다..
			pStage.transform.position += vPos;
			m_pMissionWaypoint.m_ListFence.Add(pStage);

			//웨이 포인트를 입력해준다... 			
			GameObject pWayPoint = GameObject.Find(szMissionName+"/WayPoint");
			m_pMissionWaypoint.m_ListWayPoint.Add(pWayPoint);
			m_pMissionWaypoint.m_iMissionStageCount++;
		}

		m_pMissionWaypoint.m_pStartPoint = GameObject.Find("NPCOBJ/MissionWaypoint/STARTPOINT");
		m_pMissionWaypoint.m_pStartPoint.transform.position += vPos;
	}
	
	// 인덱스로 그룹을 찾는다..
	public CNPCGroup FindNpc(int iStageIndex,int iGroupIndex)
	{
		CNPCStage p;
		if(m_mapNpcStage.TryGetValue(iStageIndex,out p))
		{
			if(null != p)
			{	
				return p.FindGroup(iGroupIndex);
			}
		}
		return null;
	}

	// 히트 넘버를 가져온다...
	public void SetHitNumber( string    szStr ,Vector3 vPos )
	{
		bool bSetting = false;
		for(int i=0; i<m_ListHitNumber.Count; ++i)
		{
			if(false == m_ListHitNumber[i].GetActive())
			{
				m_ListHitNumber[i].SetString(szStr,vPos);
				m_ListHitNumber[i].SetActive(true);
				bSetting = true;
				break;
			}
		}

		// A new hit number is created only when no pooled one is inactive, so the pool grows to
		// the largest number shown at once.
		if(false == bSetting)
		{
			CNpcHitNumber _p = new CNpcHitNumber(m_pHitNumberObjectRoot);
			_p.SetString(szStr,vPos);
			_p.SetActive( true );
			m_ListHitNumber.Add( _p );
		}
	}

	// 넥스트 스테이지 입니다..
	public CNPCStage SetNexStage()
	{
		// -1 means no target group until SetNextGroup picks one.
		m_iCurGroup = -1;
		// 다음 매핑된 필드로 넘어가게 한다...
 		return SetCurNpcStage(m_iCurStage+1);
	}
	
	// 인덱스로 그룹을 찾는다..
	public CNPCStage SetCurNpcStage(int iStage)
	{
		CNPCStage pStage;

		// 현재의 그룹을 false...
		if(m_mapNpcStage.TryGetValue(m_iCurStage,out pStage))
		{
			pStage.SetActiveStage(false);
		}

		// 현재의 그룹을 top 로 바꿔준다... 
		m_iCurStage = iStage;
		
		//스테이지를 받아온다.... 
		if(m_mapNpcStage.TryGetValue(iStage,out pStage))
		{
			if(null != pStage)
			{													
				// 해당 스테이지의 셋팅우이 나가게 설정해주고 스테이지의 웨이포인트를 찾아낸다...
				GetStageWayPoint();
			}
		}
		else
		{
			// 스테이지를 찾지 못하면 게임 종료...
			m_pDelegateGameEnd();
		}
		
		// This is null when the stage is not in the map, which also fires the game-end delegate
		// above.
		return pStage;
	}

	public CNPCStage GetCurNpcStage()
	{
		CNPCStage pStage;
		if(m_mapNpcStage.TryGetValue(m_iCurStage,out pStage))
		{
			return pStage;
		}
		return null; 
	}

	// 변경된 스테이지의 Npc를 찾아낸다...
	public CNpcBase FindFirstNpc(Vector3 vPos,bool bFreeType)
	{
		CNPCStage p = GetCurNpcStage();
		if(null != p)
		{
			// fix position
			if(bFreeType)
			{
				return p.SetFindFirstNpc(vPos);
			}
			else
			{
				return p.SetFindFirstNpc(vPos,m_iCurGroup);
			}
		}
		return null;
	}

	// 변경된 스테이지의 Npc를 찾아낸다...
	public CNpcBase FindNextNpc(CNpcBase pNpc,int iType)
	{
		CNPCStage p;
		if(m_mapNpcStage.TryGetValue(pNpc.m_iStageIndex,out p))
		{
			if(null != p)
			{	
				return p.FIndNextNpc(pNpc,iType);
			}
		}
		return null;
	}

	// 스태틱 오브젝트 업데이트..
	public void StaticObjUpdate(float fElapsedTime)
	{
		// 일정 거리..
		m_fStaticObjectTiemr += Time.deltaTime;
		// Visibility is checked every 0.15 seconds instead of every frame. The timer uses
		// Time.deltaTime, not fElapsedTime.
		if(m_fStaticObjectTiemr > 0.15f)
		{
			m_fStaticObjectTiemr = 0;
			BaseSettingTbl pTbl = Singleton<GlobalTableMgr>.Instance.GetCameraTableMgr().GetBaseSetting(Singleton<UserInfo.UserInfoItem>.Instance.GetUserInfo().GetAirPlane());

			foreach ( CNpcBase _pStaticObject in m_ListStaticObject)
			{
				float fVisibleLength = Vector3.Distance(	_pStaticObject.GetObject().transform.position, 
															Singleton<CInGameStageMgr>.Instance.GetMain3dCamera().GetTransForm().position);
				// An object is visible when it is closer to the main camera than the table
				// distance set for the player's aircraft.
				if( pTbl.m_fNpcVisibleLength > fVisibleLength )
				{
					_pStaticObject.SetISVisible( true );
				}
				else
				{
					_pStaticObject.SetISVisible( false );
				}
				_pStaticObject.NpcVisibleSentence();
			}
		}

		// 업데이트...
		foreach ( CNpcBase _pStaticObject in m_ListStaticObject)
		{
			// The animation update runs on every call, not only when the timer fires.
			_pStaticObject.Update();
		}
	}

	// 업데이트..
	public void Update(float fElapsedTime)
	{
		if(false == m_bGameStart)
		{
			return;
		}
		int iMaxCount 		= 0;
		int iDeathCount 	= 0;
		// 필드 업데이트...
		foreach(KeyValuePair<int,CNPCStage> _p in m_mapNpcStage)
		{
			iMaxCount = _p.Value.GetGroupCount();

			// Inactive stages are only counted if they have ended. Only the active stage gets its
			// visibility and update calls.
			if(false == _p.Value.m_bActive)
			{
				if(_p.Value.m_bStatgeEnd)
				{
					iDeathCount++;
				}
			}
			else
			{
				_p.Value.UpdateVisible();
				_p.Value.Update();			
			}
		}
		// 정적 오브젝트 업데이트...
		StaticObjUpdate(fElapsedTime);

		for(int i=0; i<m_ListHitNumber.Count; ++i)
		{
			if(true == m_ListHitNumber[i].GetActive())
			{
				m_ListHitNumber[i].Updatet();
			}
		}
	}

	// 업데이트..
	public void FIxedUpdate()
	{
		// 히트 검사..
		foreach(KeyValuePair<int,CNPCStage> _p in m_mapNpcStage)
		{
			// Unlike Update, this runs for every stage, active or not.
			_p.Value.FixedUpdate();			// 필드 업데이트...
		}
	}
	
	#region NPCGroup
	// 현재의 그룹을 찾아서 가져온다.... 현재의 스테이지만 찾으면within
	public CNPCGroup FindGroup(int iType)
	{
		// 현재의 스테이지를 찾아내서 그룹을 지정한다..
		CNPCStage p;
		if(m_mapNpcStage.TryGetValue(m_iCurStage,out p))
		{
			if(null != p)
			{	
				return p.FindGroup(iType);
			}
		}
		return null;
	}

	// 현재의 그룹의 Target를 가져온다.... 
	public CNPCGroup GetGroup(int iStageIndex,int iGroupIndex)
	{
		CNPCStage p;
		if(m_mapNpcStage.TryGetValue(iStageIndex,out p))
		{
			if(null != p)
			{	
				return p.GetGroup(iGroupIndex);
			}
		}
		return null;
	}

	// 현재의 그룹의 Target를 가져온다.... 
	public CNPCGroup GetCurGroup()
	{
		CNPCStage p;
		if(m_mapNpcStage.TryGetValue(m_iCurStage,out p))
		{
			if(null != p)
			{	
				return p.GetGroup(m_iCurGroup);
			}
		}
		return null;
	}
	// 현재의 그룹을 End로 바꿔준다..
	public void SetGroupEnd()
	{
		// 현재의 스테이지를 찾아서 셋팅해준다.. 
		CNPCGroup p = GetGroup(m_iCurStage,m_iCurGroup);
		if(null != p)
		{	
			p.m_bGroupEnd = true;					// 그룹 엔드 시키고..
			p.SetTargetActive(false);				// 타겟 이펙트 삭제하낟....
		}
	}

	// 넥그룹으로 넘겨준다...
	public void SetNextGroup(CNPCGroup pGroup)
	{
		CNPCGroup p = GetGroup(m_iCurStage,m_iCurGroup);
		if(null != p)
		{	
			// The previous group's target effect is turned off first, so only one group shows it
			// at a time.
			p.SetTargetActive	(false	);		// 새로 Active 넘겨주기 전에 타겟 이펙트 셋팅하고
		}

		m_iCurGroup = pGroup.m_iGroupIndex;		// 현재의 그룹을 새로 셋팅해주고
		pGroup.SetTargetActive	(true	);		// 타겟 오브제 셋팅한다....
		m_pDelegateNextGroup(m_iCurStage,pGroup.m_iGroupIndex);	// 그룹이 바꼈다고 날려준다...
	}
	#endregion NPCGroup


	// 히트 밤...
	public void SetHitBomb(CFireObjectBase pBomb, Collider pCollider, CNpcBase pNpc,int iType)
	{
		CNPCStage p;
		if(m_mapNpcStage.TryGetValue(pNpc.m_iStageIndex,out p))
		{
			if(null != p)
			{	
				p.SetHitBomb(pBomb,pCollider,pNpc,iType);
			}
		}
	}

	// 히트 밤...
	public void SetHitBomb(CFireObjectBase pBomb, Collider pCollider,int iType)
	{
		CNPCStage p;
		if(m_mapNpcStage.TryGetValue(m_iCurStage,out p))
		{
			if(null != p)
			{	
				p.SetHitBomb(pBomb,pCollider,iType);
			}
		}
	}

	public bool FindBombTargetHit( Vector3 vPos, float fSplashRadius)
	{
		CNPCStage p;
		if(m_mapNpcStage.TryGetValue(m_iCurStage,out p))
		{
			if(null != p)
			{	
				return p.FindBombTargetHit(vPos,fSplashRadius);
			}
		}
		return false;
	}

}
