/*
 * Drives a large airship enemy whose mesh fades in and out according to camera culling points,
 * together with its floating health gauge, its death effects and its item drop. CNPCBossMeshSlice
 * decides visibility from Cull_ child objects and fades the material alpha.
 * CEnemyNpc_SuperZepplein owns one of these and calls UpdateVisible and then Update on it each
 * frame. SetNpc must run first: it builds the CNPCAIZepplein, reads the AI and physics tables,
 * finds the child objects and claims a billboard index. The AI calls back through
 * OnDelegateAIPatternEvent to fire bullets or rockets and, on death, to darken and deactivate the
 * object, after which Update does nothing.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Holds a renderer and its culling points; m_bVisible is the target state and m_fAlpha moves
/// toward it on a 0 to 255 scale.
/// </summary>
class CNPCBossMeshSlice
{
	public MeshRenderer m_pMesh;
	/// <summary>
	/// Culling points tested against the cameras; if this list stays empty, UpdateVisible always
	/// reports hidden and the mesh never appears.
	/// </summary>
	public List<GameObject> m_pDummy = new List<GameObject>();
	public bool m_bVisible;
	public float m_fAlpha;
	public void Update()
	{
		// The int cast keeps the fade running until alpha truly reaches 255, e.g. 254.9 truncates
		// to 254; at 512 per second a full fade from 0 to 255 takes about half a second.
		if (m_bVisible && (int)m_fAlpha != 255)
		{
			m_fAlpha += Time.deltaTime * 512f;
			if (m_fAlpha >= 255f)
			{
				m_fAlpha = 255f;
			}
			Color color = m_pMesh.material.color;
			color.a = m_fAlpha / 255f;
			m_pMesh.material.color = color;
		}
		if (!m_bVisible && (int)m_fAlpha != 0)
		{
			m_fAlpha -= Time.deltaTime * 512f;
			// The renderer is switched off only when the fade-out finishes, so the mesh stays
			// drawn while it fades.
			if (m_fAlpha <= 0f)
			{
				m_pMesh.enabled = false;
				m_fAlpha = 0f;
			}
			Color color = m_pMesh.material.color;
			color.a = m_fAlpha / 255f;
			m_pMesh.material.color = color;
		}
	}
	
	public void SetVisible(bool bVisible)
	{
		if (m_bVisible == bVisible)
		{
			return;
		}
		// Each switch resets alpha to the start of the new fade, so toggling mid-fade jumps:
		// showing starts fully transparent and hiding starts fully opaque. Only showing enables
		// the renderer here; hiding leaves it on until Update reaches zero alpha.
		m_bVisible = bVisible;
		if (m_bVisible && m_pMesh != null)
		{
			m_pMesh.enabled = bVisible;
		}
		if (m_bVisible)
		{
			m_fAlpha = 0f;
		}
		else
		{
			m_fAlpha = 255f;
		}
	}
	
	public void UpdateVisible()
	{
		bool bTargetView = false;
		// The mesh is shown as soon as any culling point lies inside the main camera's screen with
		// positive depth, i.e. in front of the camera. It is also shown if the point lies inside
		// the render-target camera's view while that camera has a target. Bounds are strict, so a
		// point exactly on an edge counts as outside.
		foreach (GameObject pDummy in m_pDummy)
		{
			if (Singleton<CInGameStageMgr>.Instance.GetMain3dCamera().GetObject().GetComponent<Camera>().WorldToScreenPoint(pDummy.transform.position).x < Screen.width && Singleton<CInGameStageMgr>.Instance.GetMain3dCamera().GetObject().GetComponent<Camera>().WorldToScreenPoint(pDummy.transform.position).x > 0f && Singleton<CInGameStageMgr>.Instance.GetMain3dCamera().GetObject().GetComponent<Camera>().WorldToScreenPoint(pDummy.transform.position).y < Screen.height && Singleton<CInGameStageMgr>.Instance.GetMain3dCamera().GetObject().GetComponent<Camera>().WorldToScreenPoint(pDummy.transform.position).y > 0f && Singleton<CInGameStageMgr>.Instance.GetMain3dCamera().GetObject().GetComponent<Camera>().WorldToScreenPoint(pDummy.transform.position).z > 0f)
			{
				bTargetView = true;
				SetVisible(bTargetView);
				return;
			}
			// The render-target camera check uses fixed bounds of 256 in x and y instead of the
			// Screen size.
			if (Singleton<CInGameStageMgr>.Instance.GetRenderTargetCamera().GetTarget() && Singleton<CInGameStageMgr>.Instance.GetRTCameraObject().GetComponent<Camera>().WorldToScreenPoint(pDummy.transform.position).x < 256f && Singleton<CInGameStageMgr>.Instance.GetRTCameraObject().GetComponent<Camera>().WorldToScreenPoint(pDummy.transform.position).x > 0f && Singleton<CInGameStageMgr>.Instance.GetRTCameraObject().GetComponent<Camera>().WorldToScreenPoint(pDummy.transform.position).y < 256f && Singleton<CInGameStageMgr>.Instance.GetRTCameraObject().GetComponent<Camera>().WorldToScreenPoint(pDummy.transform.position).y > 0f && Singleton<CInGameStageMgr>.Instance.GetRTCameraObject().GetComponent<Camera>().WorldToScreenPoint(pDummy.transform.position).z > 0f)
			{
				bTargetView = true;
				SetVisible(bTargetView);
				return;
			}
		}
		SetVisible(bTargetView);
	}
}


class CEnemyNpc_SuperZepplein : CNpcBase
{

	protected CStaticNpc m_pItemBox;
	/// <summary>
	/// Mesh fade controller owned by this ship; it is separate from the inherited m_bVisible flag.
	/// </summary>
	private CNPCBossMeshSlice m_pMeshRender = new CNPCBossMeshSlice();
	protected CNPCAIZepplein m_pNpcAi;
	/// <summary>
	/// Index into CBillboardMgr for the floating health gauge, obtained in SetNpc and reused on
	/// every hit and every frame.
	/// </summary>
	private int m_iNpcGageBarIndex;

	public override float GetNpcHp()
	{
		// m_pNpcAi.m_iHP holds the starting HP from the AI table while m_iNpcHP is the current
		// value, so this is a fraction, e.g. 150 of 600 gives 0.25.
		return (float)m_iNpcHP / m_pNpcAi.m_iHP;
	}

	public override void SetTargetActive(bool bActive)
	{
		// Dead or dying ships ignore targeting changes, and repeated values are dropped, so the AI
		// is told only on a real change.
		if (m_bIsDead || m_bNpcDeadRighing)
		{
			return;
		}
		if (m_bTargetActive == bActive)
		{
			return;
		}
		m_bTargetActive = bActive;
		m_pNpcAi.SetTargeting(bActive);
	}
	
	public override void SetVisible(bool bVisible)
	{
		if (m_bVisible == bVisible)
		{
			return;
		}
		// Only records the flag; here it gates the night light blink in Update, not the mesh,
		// which CNPCBossMeshSlice controls.
		m_bVisible = bVisible;
	}
	
	public override void UpdateVisible()
	{
		float fDistance = Vector3.Distance(m_pNpcObject.transform.position, Singleton<CInGameStageMgr>.Instance.GetMain3dCamera().GetTransForm().position);
		BaseSettingTbl pBase = Singleton<GlobalTableMgr>.Instance.GetCameraTableMgr().GetBaseSetting(Singleton<UserInfo.UserInfoItem>.Instance.GetUserInfo().GetAirPlane());
		// The ship counts as in range out to twice the camera table's NPC visible length for the
		// player's current aircraft.
		if (fDistance < pBase.m_fNpcVisibleLength * 2f)
		{
			SetISVisible(true);
		}
		else
		{
			SetISVisible(false);
		}
	}
	
	public override void NpcVisibleSentence()
	{
		// A forced-visible ship is shown regardless of range and an out-of-range one is hidden;
		// otherwise m_bVisible keeps its current value.
		if (m_bMustVisible)
		{
			SetVisible(true);
			return;
		}
		if (!m_bISVisible)
		{
			SetVisible(false);
			return;
		}
	}

	public override void SetNpc(GameObject pObj, enNpcType enType, int iGroupIndex, int iStageIndex, int iIndex, Vector3 vParentPos, Vector3 vWayPoint, int iAiIndex, bool bEvent)
	{
		m_bNpcEventUnit = bEvent;
		m_vWaypoint = vWayPoint;
		m_pNpcObject = pObj;
		// The spawn position is relative: the parent offset is added to the object's placed
		// position.
		m_pNpcObject.GetComponent<Rigidbody>().transform.position += vParentPos;
		if (iAiIndex == -1)
		{
			// -1 means no AI index was given, so the first AI entry is used.
			iAiIndex = 0;
		}
		m_pNpcAi = new CNPCAIZepplein();
		// The callback is registered on the new AI before SetAI and SetWayPoint configure it.
		m_pNpcAi.SetDelegateAIPatternEvent(OnDelegateAIPatternEvent);
		AITbl pAiData = Singleton<GlobalTableMgr>.Instance.GetNpcObjAiPhyTableMgr().GetAI(enType, iAiIndex);
		m_pNpcAi.SetAI(pAiData, m_pNpcObject.GetComponent<Rigidbody>() );
		m_pNpcAi.SetWayPoint(vWayPoint);
		
		m_iGroupIndex = iGroupIndex;
		m_iStageIndex = iStageIndex;
		m_enType = enType;
		m_vParentPos = vParentPos;
		
		// Current and last-reported HP both start at the AI table's HP, so the first damaging hit
		// registers as a change.
		m_iOldHP = m_pNpcAi.m_iHP;
		m_iNpcHP = m_iOldHP;
		m_iNpcIndex = iIndex;
		m_pNpcObject.GetComponent<NpcCollisonTest>().SetNpcType(this);
		
		var pBox = m_pNpcObject.GetComponent<BoxCollider>();
		m_vBoundBoxCenter = pBox.center;
		
		m_pPhyTbl = Singleton<GlobalTableMgr>.Instance.GetNpcObjectPhysicsTable().GetData(enType);
		m_pNpcObject.GetComponent<Rigidbody>().angularDrag = m_pPhyTbl.m_fAngularDrag;
		m_pNpcObject.GetComponent<Rigidbody>().drag = m_pPhyTbl.m_fDrag;
		m_pNpcObject.GetComponent<Rigidbody>().mass = m_pPhyTbl.m_fMass;
		m_pNpcObject.GetComponent<Rigidbody>().useGravity = false;
		m_pNpcObject.transform.localScale = new Vector3(pAiData.m_fScale, pAiData.m_fScale, pAiData.m_fScale);
		m_fScale = pAiData.m_fScale;
		m_pHPBar = GameObject.Find(m_pNpcObject.name + "/HPBar");
		m_pLight = GameObject.Find(m_pNpcObject.name + "/LIGHT");
		m_iNpcPoint = pAiData.m_iPoint;
		
		if (m_pLight != null)
		{
			m_pLight.SetActive(false);
		}

		m_pMeshRender.m_pMesh = m_pNpcObject.GetComponent<MeshRenderer>();
		m_pMeshRender.m_pMesh.material.color = pAiData.m_pColor;
		// The mesh starts hidden; CNPCBossMeshSlice.SetVisible turns it on when a culling point
		// comes into view.
		m_pMeshRender.m_pMesh.enabled = false;

		// Looks for up to four culling children, Cull_0 to Cull_3, and skips any that are missing.
		for (int i = 0; i < 4; i++)
		{
			var pCullDummy = GameObject.Find(m_pNpcObject.name + "/Cull_" + i);
			if (pCullDummy != null)
			{
				m_pMeshRender.m_pDummy.Add(pCullDummy);
			}
		}
		m_bStatic = false;
		m_bVisible = false;
		SetVisible(false);
		m_fAlpha = 0.0f;
		// At most one drop is prepared, checked in the order box, money, star point. It is set up
		// as a static NPC but kept inactive until death.
		if (GameObject.Find(m_pNpcObject.name + "/NPC_STATIC_ITEMBOX") != null)
		{
			GameObject pItemObject = GameObject.Find(m_pNpcObject.name + "/NPC_STATIC_ITEMBOX");
			m_pItemBox = new CStaticNpc();
			m_pItemBox.SetNpc(pItemObject, enNpcType.enNPC_STATIC_ITEMBOX, 0, 0, -1, Vector3.zero, Vector3.zero, -1, false);
			m_pItemBox.GetObject().SetActive(false);
		}
		else if (GameObject.Find(m_pNpcObject.name + "/NPC_STATIC_ITEMMONEY") != null)
		{
			GameObject pItemObject = GameObject.Find(m_pNpcObject.name + "/NPC_STATIC_ITEMMONEY");
			m_pItemBox = new CStaticNpc();
			m_pItemBox.SetNpc(pItemObject, enNpcType.enNPC_STATIC_ITEMMONEY, 0, 0, -1, Vector3.zero, Vector3.zero, -1, false);
			m_pItemBox.GetObject().SetActive(false);
		}
		else if (GameObject.Find(m_pNpcObject.name + "/NPC_STATIC_ITEMSTARPOINT") != null)
		{
			GameObject pItemObject = GameObject.Find(m_pNpcObject.name + "/NPC_STATIC_ITEMSTARPOINT");
			m_pItemBox = new CStaticNpc();
			m_pItemBox.SetNpc(pItemObject, enNpcType.enNPC_STATIC_ITEMSTARPOINT, 0, 0, -1, Vector3.zero, Vector3.zero, -1, false);
			m_pItemBox.GetObject().SetActive(false);
		}
		// Claims a type-1 billboard for the health gauge and shows it at once.
		m_iNpcGageBarIndex = Singleton<CBillboardMgr>.Instance.SetBillboardType(1);
		CBillboad3D billboard = Singleton<CBillboardMgr>.Instance.GetBillboard(m_iNpcGageBarIndex);
		billboard.SetVisible(true);
	}
	
	public override void SetHitNPC(Vector3 vDir, Vector3 vPos, float fLength, bool bBomb, int iHit, int iType)
	{
		// A zero hit leaves HP equal to m_iOldHP, so the gauge and billboard are not redrawn.
		m_iNpcHP -= iHit;
		CBillboad3D billboard = Singleton<CBillboardMgr>.Instance.GetBillboard(m_iNpcGageBarIndex);
		if (m_iNpcHP != m_iOldHP)
		{
			Singleton<CInGameStageMgr>.Instance.GetMyChar().UpdateNpcGageBar(this, (float)m_iNpcHP / m_pNpcAi.m_iHP);
			m_iOldHP = m_iNpcHP;
			billboard.ReMeshRect(GetNpcHp());
		}
		// m_bNpcDeadRighing makes the death sequence run once; later hits that keep HP at or below
		// zero skip this block.
		if (m_iNpcHP <= 0 && !m_bNpcDeadRighing)
		{
			Singleton<CInGameStageMgr>.Instance.GetUserInteface().SetDestroyMsgString(this, (int)GetNpcType(), m_bNpcEventUnit, false);
			m_iNpcHP = 0;
			m_pNpcAi.SetState(enAIState.enAS_DEAD);
			m_bNpcDeadRighing = true;
			
			// Explosion and fire effects spawn at each Effect_0 to Effect_3 child found, and the
			// fire is parented to the ship so it moves with the wreck.
			for (int i = 0; i < 4; i++)
			{
				GameObject effect = GameObject.Find(m_pNpcObject.name + "/Effect_" + i);
				if (effect != null)
				{
					Singleton<CParticleMgr>.Instance.SetParticle((int)CParticleMgr.enTableType.enTT_AIR_EXPLOSION, new Vector3(effect.transform.position.x, effect.transform.position.y, effect.transform.position.z), new Vector3(0f, 0f, 0f), m_iNpcIndex);
					Singleton<CParticleMgr>.Instance.SetParticle((int)CParticleMgr.enTableType.enTT_AIR_FIRE, new Vector3(effect.transform.position.x, effect.transform.position.y, effect.transform.position.z), new Vector3(0f, 0f, 0f), 0).GetTransform().parent = m_pNpcObject.transform;
				}
			}

			Singleton<CSoundMgr>.Instance.PlayFX((int)enSoundFX.enSFX_EXPLOSION, m_pNpcObject);

			// Clearing m_pItemBox after handing it to CNpcMgr places the drop once, at the ship's
			// position at the moment of death.
			if (m_pItemBox != null)
			{
				Singleton<CNpcMgr>.Instance.SetAddStaticObject(m_pItemBox, new Vector3(m_pNpcObject.transform.position.x, m_pNpcObject.transform.position.y, m_pNpcObject.transform.position.z));
				m_pItemBox.GetObject().SetActive(true);
				m_pItemBox = null;
			}
			
			billboard.SetVisible(false);
		}
	}

	public override void Update()
	{
		// Once the AI's dead event sets m_bIsDead, nothing below runs, including fading and gauge
		// placement.
		if (!m_bIsDead)
		{
			m_pNpcAi.Update();
		}
		else
		{
			return;
		}
		float dis = 0f;
		if (!m_bStatic && !m_bIsDead && !m_bNpcDeadRighing)
		{
			dis = Vector3.Distance(GetObject().transform.position, Singleton<CInGameStageMgr>.Instance.GetMyChar().GetTransForm().position);
			if (dis < GlobalData.g_fRadarNpcDIstance)
			{
				Singleton<CInGameStageMgr>.Instance.GetUserInteface().GetInGameRadarDot().AddNpcPosition(this, dis);
			}
		}
		// Visibility is decided before the fade step, so the fade moves toward this frame's
		// target.
		m_pMeshRender.UpdateVisible();
		m_pMeshRender.Update();
		CBillboad3D billboard = Singleton<CBillboardMgr>.Instance.GetBillboard(m_iNpcGageBarIndex);
		dis = Vector3.Distance(Singleton<CInGameStageMgr>.Instance.GetMain3dCamera().GetTransForm().position, GetObject().transform.position);
		if (billboard != null)
		{
			// The gauge sits 5 units above the HPBar child and grows with camera distance: at 100
			// units the scale is 0.2 + 0.5 = 0.7, and at 0 it is 0.2.
			billboard.SetPos(new Vector3(m_pHPBar.transform.position.x, m_pHPBar.transform.position.y + 5f, m_pHPBar.transform.position.z));
			billboard.SetScale(0.2f + dis / 200f, 0.2f + dis / 200f, 0.2f + dis / 200f);
		}
		if (Singleton<CInGameStageMgr>.Instance.m_iNight == 1)
		{
			// At night the timer runs every frame, but the light toggles only while visible, once
			// the timer passes one second; a ship hidden for a long time therefore toggles on its
			// first visible frame.
			m_fLightTimer += Time.deltaTime;
			if (m_bVisible && m_pLight != null && m_fLightTimer > 1.0)
			{
				m_fLightTimer = 0f;
				m_bLightVisible = !m_bLightVisible;
				m_pLight.SetActive(m_bLightVisible);
			}
		}
		if (!m_bActive)
		{
			return;
		}
	}
	
	public void OnDelegateAIPatternEvent(int iType, int iShotType, int iFlag)
	{
		switch ((enAIState)iType)
		{
		case enAIState.enAS_ATTACK:
		{
			// Aims at a point ahead of the player. The lead distance along the player's forward is
			// random between half and all of CMyChar.m_fCurSpeed (e.g. 50 to 100 at speed 100),
			// plus a world-x jitter of up to 0.5 units before normalizing.
			var pMyChar = Singleton<CInGameStageMgr>.Instance.GetMyChar();
			if (iShotType == (int)enShotType.enST_SHOOT)
			{
				// iFlag selects both the muzzle child Dummy_Shot plus iFlag and the damage entry
				// m_ListShot[iFlag].
				var pShotDummy = GameObject.Find(m_pNpcObject.name + "/Dummy_Shot" + iFlag);
				if (pShotDummy != null)
				{
					Vector3 vAirPos = new Vector3(pMyChar.GetPos().x, pMyChar.GetPos().y, pMyChar.GetPos().z);
					Vector3 vAirGuns = new Vector3(pShotDummy.transform.position.x, pShotDummy.transform.position.y, pShotDummy.transform.position.z);
					Vector3 vDir = vAirPos + pMyChar.GetTransForm().forward * (UnityEngine.Random.Range(CMyChar.m_fCurSpeed, CMyChar.m_fCurSpeed * 2.0f) / 2.0f) - vAirGuns;
					vDir += UnityEngine.Random.Range(-10f, 10f) * Vector3.right / 20f;
					vDir.Normalize();
					vAirPos = new Vector3(pMyChar.GetPos().x, pMyChar.GetPos().y, pMyChar.GetPos().z);
					// The target point passed to the fire object lies along the aim direction from
					// the player, at a random distance between half and twice the current speed.
					vAirPos += vDir * UnityEngine.Random.Range(CMyChar.m_fCurSpeed / 2.0f, CMyChar.m_fCurSpeed * 2.0f);

					Singleton<CFireObjectMgr>.Instance.AddFireObject(new Vector3(pShotDummy.transform.position.x, pShotDummy.transform.position.y, pShotDummy.transform.position.z), vDir, vAirPos, m_pNpcAi.m_fBulletSpeed, m_pNpcAi.m_ListShot[iFlag].m_fAttackDmg, 0f, enFireObjectType.enFT_NPCBULLET);
				}
			}
			else if (iShotType == (int)enShotType.enST_ROCKET)
			{
				var pShotDummy = GameObject.Find(m_pNpcObject.name + "/Dummy_Rocket" + iFlag);
				if (pShotDummy != null)
				{
					Vector3 vAirPos = new Vector3(pMyChar.GetPos().x, pMyChar.GetPos().y, pMyChar.GetPos().z);
					Vector3 vAirGuns = new Vector3(pShotDummy.transform.position.x, pShotDummy.transform.position.y, pShotDummy.transform.position.z);
					Vector3 vDir = vAirPos + pMyChar.GetTransForm().forward * (UnityEngine.Random.Range(CMyChar.m_fCurSpeed, CMyChar.m_fCurSpeed * 2.0f) / 2.0f) - vAirGuns;
					vDir += UnityEngine.Random.Range(-10f, 10f) * Vector3.right / 20f;
					vDir.Normalize();
					vAirPos = new Vector3(pMyChar.GetPos().x, pMyChar.GetPos().y, pMyChar.GetPos().z);
					vAirPos += vDir * UnityEngine.Random.Range(CMyChar.m_fCurSpeed / 2.0f, CMyChar.m_fCurSpeed * 2.0f);

					// No rocket is launched if any collider lies within 20 units of the muzzle
					// along the aim direction.
					if (!Physics.Raycast(vAirGuns, vDir, 20f))
					{
						Singleton<CFireObjectMgr>.Instance.AddFireObject(new Vector3(pShotDummy.transform.position.x, pShotDummy.transform.position.y, pShotDummy.transform.position.z), vDir, vAirPos, m_pNpcAi.m_fBulletSpeed, m_pNpcAi.m_ListRocket[iFlag].m_fAttackDmg, 0f, enFireObjectType.enFT_NPCBULLET_ROCKET);
					}
				}
			}
			break;
		}
		case enAIState.enAS_DEAD:
		{
			// Sets the material to a fixed dark grey, keeping alpha, and deactivates the object;
			// m_bIsDead then stops further Update work.
			var meshRenderer = m_pNpcObject.GetComponent<MeshRenderer>();
			var color = meshRenderer.material.color;
			color.r = 0.11764706f;
			color.g = 0.11764706f;
			color.b = 0.11764706f;
			meshRenderer.material.color = color;
			m_bIsDead = true;
			m_pNpcObject.SetActive(false);
			break;
		}
		// Avoid events need no action here.
		case enAIState.enAS_AVOID:
			break;
		}
	}
}
