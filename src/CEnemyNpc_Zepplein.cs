/*
 * Runs a plain airship enemy. SetNpc builds a CNPCAIAir from the AI and physics tables and must
 * run before Update, which advances the AI and then defers to the base class. Hits lower HP and
 * report it to the player's gauge, and the first hit that takes HP to zero or below plays the
 * death effects and sets the AI to its dead state. The AI's pattern callback fires aimed bullets
 * or rockets and, on its dead event, darkens and deactivates the object, after which Update
 * returns at once.
 */
using System;
using UnityEngine;


class CEnemyNpc_Zepplein : CNpcBase
{

	protected CNPCAIAir m_pNpcAi;
	/// <summary>
	/// Cached renderer; this class has no fade controller, so the mesh is only switched off here,
	/// during setup.
	/// </summary>
	private MeshRenderer m_pMeshRender;

	public override float GetNpcHp()
	{
		// A fraction of the AI table's starting HP, e.g. 300 of 1200 gives 0.25.
		return (float)m_iNpcHP / m_pNpcAi.m_iHP;
	}

	public override void SetTargetActive(bool bActive)
	{
		// Targeting changes are ignored once dying and forwarded to the AI only when the state
		// actually changes.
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

	public override void SetNpc(GameObject pObj, enNpcType enType, int iGroupIndex, int iStageIndex, int iIndex, Vector3 vParentPos, Vector3 vWayPoint, int iAiIndex, bool bEvent)
	{
		m_bNpcEventUnit = bEvent;
		m_vWaypoint = vWayPoint;
		m_pNpcObject = pObj;
		// The parent offset is added to the placed position, so the spawn point is relative.
		m_pNpcObject.GetComponent<Rigidbody>().transform.position = m_pNpcObject.GetComponent<Rigidbody>().transform.position + vParentPos;
		// -1 selects the first AI entry.
		if (iAiIndex == -1)
		{
			iAiIndex = 0;
		}
		m_pNpcAi = new CNPCAIAir();
		m_pNpcAi.SetDelegateAIPatternEvent(OnDelegateAIPatternEvent);
		AITbl pAiData = Singleton<GlobalTableMgr>.Instance.GetNpcObjAiPhyTableMgr().GetAI(enType, iAiIndex);
		m_pNpcAi.SetAI(pAiData, m_pNpcObject.GetComponent<Rigidbody>());
		m_pNpcAi.SetWayPoint(vWayPoint);
		
		m_iGroupIndex = iGroupIndex;
		m_iStageIndex = iStageIndex;
		m_enType = enType;
		m_vParentPos = vParentPos;
		
		// m_pNpcAi.m_iHP serves as the maximum; current and last-reported HP both start there.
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

		m_pMeshRender = m_pNpcObject.GetComponent<MeshRenderer>();
		m_pMeshRender.material.color = pAiData.m_pColor;

		m_pHPBar = GameObject.Find(m_pNpcObject.name + "/HPBar");
		m_pLight = GameObject.Find(m_pNpcObject.name + "/LIGHT");

		m_iNpcPoint = pAiData.m_iPoint;

		if (m_pLight != null)
		{
			m_pLight.SetActive(false);
		}

		m_bStatic = false;
		m_bVisible = false;
		SetVisible(false);
		// The renderer is switched off directly in addition to SetVisible(false).
		m_pNpcObject.GetComponent<MeshRenderer>().enabled = false;
		m_fAlpha = 0.0f;
	}

	public override void SetHitNPC(Vector3 vDir, Vector3 vPos, float fLength, bool bBomb, int iHit, int iType)
	{
		m_iNpcHP -= iHit;
		// The player's gauge is updated only when HP changed, so a zero hit sends nothing.
		if (m_iNpcHP != m_iOldHP)
		{
			Singleton<CInGameStageMgr>.Instance.GetMyChar().UpdateNpcGageBar(this, (float)m_iNpcHP / m_pNpcAi.m_iHP);
			m_iOldHP = m_iNpcHP;
		}
		// The dying flag limits the death message, effects and sound to a single play; both
		// particles spawn at the ship's centre and the fire is parented to it.
		if (m_iNpcHP <= 0 && !m_bNpcDeadRighing)
		{
			Singleton<CInGameStageMgr>.Instance.GetUserInteface().SetDestroyMsgString(this, (int)GetNpcType(), m_bNpcEventUnit, false);
			m_iNpcHP = 0;
			m_pNpcAi.SetState(enAIState.enAS_DEAD);
			m_bNpcDeadRighing = true;
			Singleton<CParticleMgr>.Instance.SetParticle((int)CParticleMgr.enTableType.enTT_AIR_EXPLOSION, new Vector3(m_pNpcObject.transform.position.x, m_pNpcObject.transform.position.y, m_pNpcObject.transform.position.z), new Vector3(0f, 0f, 0f), m_iNpcIndex);
			Singleton<CParticleMgr>.Instance.SetParticle((int)CParticleMgr.enTableType.enTT_AIR_FIRE, new Vector3(m_pNpcObject.transform.position.x, m_pNpcObject.transform.position.y, m_pNpcObject.transform.position.z), new Vector3(0f, 0f, 0f), 0).GetTransform().parent = m_pNpcObject.transform;
			Singleton<CSoundMgr>.Instance.PlayFX((int)enSoundFX.enSFX_EXPLOSION, m_pNpcObject);
		}
	}

	public override void Update()
	{
		// After the dead event sets m_bIsDead, neither the AI nor base.Update runs again.
		if (!m_bIsDead)
		{
			m_pNpcAi.Update();
		}
		else
		{
			return;
		}
		base.Update();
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
					
					var pMyChar = Singleton<CInGameStageMgr>.Instance.GetMyChar();
					// Leads ahead of the player by half to all of the current speed, with up to
					// 0.5 units of world-x jitter; iFlag picks both the muzzle child and the
					// damage entry.
					if (iShotType == (int)enShotType.enST_SHOOT)
					{
						var pShotDummy = GameObject.Find(m_pNpcObject.name + "/Dummy_Shot" + iFlag);
						if (pShotDummy != null)
						{
							Vector3 vAirPos = new Vector3(pMyChar.GetPos().x, pMyChar.GetPos().y, pMyChar.GetPos().z);
							Vector3 vAirGuns = new Vector3(pShotDummy.transform.position.x, pShotDummy.transform.position.y, pShotDummy.transform.position.z);
							Vector3 vDir = vAirPos + pMyChar.GetTransForm().forward * (UnityEngine.Random.Range(CMyChar.m_fCurSpeed, CMyChar.m_fCurSpeed * 2.0f) / 2.0f) - vAirGuns;
							vDir += UnityEngine.Random.Range(-10f, 10f) * Vector3.right / 20f;
							vDir.Normalize();
							vAirPos = new Vector3(pMyChar.GetPos().x, pMyChar.GetPos().y, pMyChar.GetPos().z);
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

							// Rockets are skipped when a collider lies within 20 units along the
							// aim.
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
					// Fixed dark grey with alpha kept, then the object is deactivated so Update
					// stops.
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
			case enAIState.enAS_AVOID:
				{
					break;
				}
		}
	}
}
