/*
 * Reuses the tank's setup, hit handling and HP logic for an anti-air gun, and replaces Update and
 * the reaction to AI events. The base SetNpc binds the virtual OnDelegateAIPatternEvent, so the AI
 * calls this override. The gun fires only in the attack state, and only when the player is at
 * least 45 degrees off its forward. It shoots from an EFFECT_SHOT child when one exists, and on
 * death tints the mesh gray.
 */
using UnityEngine;
using Random = UnityEngine.Random;

class CEnemyNpc_AAAGun : CEnemyNPC_TANK
{
    public CEnemyNpc_AAAGun()
    {

    }

    // Update is called once per frame
    public override void Update()
    {
        if (m_bIsDead == false)
        {
            m_pNpcAi.Update();
        }

        base.Update();

        if (m_bActive == false)
        {
            return;
        }
    }

    /// <summary>
    /// 베이스 클래스 Ai 원장님 스케쥴
    /// </summary>
    /// <param name="iType">Ai 상태</param>
    /// <param name="iShotType">총 기본 공격(NULL) / 탑재 된 총 공격이면 0<0 , 1부터 )</param>
    /// <param name="iFlag">iShotType 이 탑재 된총이면 어느 총일때 인지</param>
    public override void OnDelegateAIPatternEvent(int iType, int iShotType, int iFlag)
    {
        // Idle, wait and none are not handled. Unlike the tank, this class never toggles the
        // effect object or m_bParticleEffect.
        switch ((enAIState)iType)
        {
            case enAIState.enAS_ATTACK:
                CMyChar pMyChar = Singleton<CInGameStageMgr>.Instance.GetMyChar();

                //총열이랑 각도 계산
                Vector2 CoordMe = pMyChar.GetObject().transform.position - m_pNpcObject.rigidbody.position;
                // Assigning the Vector3 difference to a Vector2 keeps only x and y, and Angle
                // turns it back into a Vector3 with z at 0. The shot is skipped when that
                // direction lies within 45 degrees of the gun's forward.
                float fAngle = Vector3.Angle(m_pNpcObject.rigidbody.transform.forward.normalized, CoordMe.normalized);
                if (fAngle < 45.0f)
                {
                    return;
                }

                // The muzzle child is looked up by path on every shot.
                GameObject EFFECT_SHOT = GameObject.Find(m_pNpcObject.name + "/EFFECT_SHOT");
                
                Vector3 vPos = new Vector3(pMyChar.GetPos().x, pMyChar.GetPos().y, pMyChar.GetPos().z);
                Vector3 vNpcPos = m_pNpcObject.rigidbody.transform.position;
                // Same lead as the tank: 0.5 to 2 times current speed along the player's forward,
                // plus up to 1 unit of world-X scatter.
                Vector3 vTgt = vPos + ((pMyChar.GetTransForm().forward * (Random.Range(CMyChar.m_fCurSpeed, CMyChar.m_fCurSpeed * 4.0f)) / 2.0f) - vNpcPos);
                vTgt += Random.Range(-10.0f, 10.0f) * Vector3.right / 10.0f;
                vTgt.Normalize();
                vPos = new Vector3(pMyChar.GetPos().x, pMyChar.GetPos().y, pMyChar.GetPos().z);
                // Without a muzzle child, the shell starts at the body position and no muzzle
                // particle is spawned.
                if (EFFECT_SHOT == null)
                {
                    Singleton<CFireObjectMgr>.Instance.AddFireObject(
                        new Vector3(m_pNpcObject.rigidbody.transform.position.x, m_pNpcObject.rigidbody.transform.position.y, m_pNpcObject.rigidbody.transform.position.z),
                        vTgt, vPos, m_pNpcAi.m_fBulletSpeed, m_pNpcAi.m_ListShot[iFlag].m_fAttackDmg, 5.0f, enFireObjectType.enFT_AAAGUN);
                }
                else
                {
                    Singleton<CFireObjectMgr>.Instance.AddFireObject(
                        new Vector3(EFFECT_SHOT.transform.position.x, EFFECT_SHOT.transform.position.y, EFFECT_SHOT.transform.position.z), vTgt, vPos,
                        m_pNpcAi.m_fBulletSpeed, m_pNpcAi.m_ListShot[iFlag].m_fAttackDmg, 5.0f, enFireObjectType.enFT_AAAGUN);
                    // Spawns the muzzle flash at the same point, facing the gun's forward.
                    Singleton<CParticleMgr>.Instance.SetParticle((int)CParticleMgr.enTableType.enTT_NPCAIRGUN_BULLET_EFFECT,
                    new Vector3(EFFECT_SHOT.transform.position.x, EFFECT_SHOT.transform.position.y, EFFECT_SHOT.transform.position.z), m_pNpcObject.transform.forward, -1);
                }
                break;
            case enAIState.enAS_MOVE:
                // Move and avoid are accepted but do nothing here.
                break;
            case enAIState.enAS_AVOID:
                break;
            case enAIState.enAS_DEAD:
                // Flags death and sets RGB to 80/255, about 0.31, which is lighter than the tank's
                // 30/255. Alpha is kept.
                m_bIsDead = true;
                Color color = m_pNpcObject.GetComponent<MeshRenderer>().material.color;
                color.r = 80.0f / 255.0f;
                color.g = 80.0f / 255.0f;
                color.b = 80.0f / 255.0f;
                m_pNpcObject.GetComponent<MeshRenderer>().material.color = color;
                break;
        }
    }
}
