using UnityEngine;
using UI;

// 기본 파티클 셋...
class BillboardParticle	: CBillboad3D
{
	private float m_fAniTimer;
	private float m_fVelocity;
	private float m_fLifeTime;
	// 셋팅값 
	public void ResetParticle(Vector3 vPos,float fVel,float fLifeTime)
	{
		m_fAniTimer = 0;
		m_fVelocity = fVel;
		m_fLifeTime = fLifeTime;
		SetVisible(true);
		SetPos(vPos);
	}

	public void Init(int iParticleCount)
	{
		CUITexture pTex = Singleton<CUITextureMgr>.Instance.AddTexture("UI/Sand_1_pt01");
		CreateMesh(iParticleCount,pTex,true,0f,-1);
	}

	public override void Update ()
	{
		if(m_bVisible == false)
		{
			return;
		}

		base.Update();

		// The timer advances at twice the velocity per second. For example, with a velocity of 1
		// and a lifetime of 1 the particle lives 0.5 seconds.
		m_fAniTimer += Time.deltaTime * m_fVelocity * 2 ;
		if(m_fAniTimer > m_fLifeTime)
		{
			// 라이프 타임으로 비저블을 없에준다..
			SetVisible(false);
			return;
		}
		// 화면 상의 모니터의 스케일을 키워준다...
		// 천천히 키우고서 천천히 줄인다..
		m_fScaleY  = Mathf.Sin(m_fAniTimer*3.141592f) * 4;
		SetScale(m_fScaleX,m_fScaleY,1.0f);
	}
}
