using UnityEngine;
using System.Collections.Generic;
using System;
using UI;

class CInGameRadar
{
	public enum enUIImage {
		enIMG_RADARBASE = 0,
		enIMG_RADARBASE_GAGE,
		enIMG_DUMMY
	};

	private CUIBase m_pRadaBase;

	private CUserInterface m_pUserInterface;
	private CUITexture m_pRadarTexture;

	/// <summary>
	/// Pool of radar marks, filled from the front each frame; m_iCurCount is the number in use
	/// since the last reset, and m_iMaxCount is the pool size built in the constructor.
	/// </summary>
	private List<CUIImage> m_pListImage = new List<CUIImage>();
	private Vector2 m_vPos;
	int m_iCurCount = 0;
	int m_iMaxCount = 70;
	bool m_bVisible = true;

	public CInGameRadar()
	{
		m_pUserInterface = new CUserInterface();
		m_pUserInterface.Init("UICAMERA", -8.0f);
		m_pUserInterface.LoadUI("Table/UI/InGame_Radar");

		CUIBase pRaderGage = m_pUserInterface.GetUI(enUIType.enUIIMG, (int)enUIImage.enIMG_RADARBASE);
		m_vPos = new Vector2(pRaderGage.GetPosX(),pRaderGage.GetPosY());
		pRaderGage = m_pUserInterface.GetUI(enUIType.enUIIMG, (int)enUIImage.enIMG_RADARBASE_GAGE);
		pRaderGage.SetColor(CMath.GetColor(64,255,255,255));

		
		//레이다 표시베이스를 만들어준다.

		GameObject uiCamera = GameObject.Find("UICAMERA");
		m_pRadaBase = new CUIBase();
		m_pRadaBase.CreateObjectEmpty(-8.0f);
		m_pRadaBase.SetParent(uiCamera.transform);
		m_pRadaBase.SetPos(0.0f, 0.0f);

		m_pRadarTexture = Singleton<CUITextureMgr>.Instance.AddTexture("UI/InGame/Radar/W1_ui_game_rader_03");

		pRaderGage = m_pUserInterface.GetUI(enUIType.enUIIMG, (int)enUIImage.enIMG_DUMMY);

		

		CTempTexRect tempRect = new CTempTexRect();
		tempRect.fRectLeft = 0.0f;
		tempRect.fRectRight = 1.0f;

		tempRect.fRectTop = 0.0f;
		tempRect.fRectBottom = 1.0f;

		// Builds the pool once: each mark is a hidden 10x10 image that uses the whole radar
		// texture and is parented to the dummy image, so the marks move with it.
		for (int i = 0; i < m_iMaxCount; i++ )
		{
			CUIImage pImage = new CUIImage();
			pImage.AddImage(i,-1,10,10,-1,-0.02f);
			pImage.SetUVRect(tempRect);
			pImage.SetMaterial(m_pRadarTexture.GetTexture());
			pImage.SetVisible(false);
			pImage.SetParent(pRaderGage.GetObject().transform);

			m_pListImage.Add(pImage);
		}

		pRaderGage = m_pUserInterface.GetUI(enUIType.enUIIMG, (int)enUIImage.enIMG_RADARBASE_GAGE);
		// Starting rotation only; Update overwrites it each frame while the radar is visible.
		pRaderGage.SetEulerAngle(45);

	}

	public void SetVisible(bool bVisible)
	{
		m_bVisible = bVisible;
		m_pUserInterface.SetVisible(bVisible);
		// Hides the slots not filled since the last reset, and then the counter restarts at zero.
		if( !m_bVisible )
		{
			for( int i = m_iCurCount ; i < m_iMaxCount ; ++i )
			{
				m_pListImage[i].SetVisible(false);
			}
		}

		m_iCurCount = 0;
	}

	public void AllClear()
	{
		m_pUserInterface.AllClearUI();
		m_pRadaBase.AllClear();
		m_pListImage.Clear();
		m_pRadarTexture.RemoveTexture();
	}

	public CUserInterface GetUserInterface()
	{
		return m_pUserInterface;
	}

	public void AddNpcPosition(CNpcBase pNpc,float fLength)
	{
		if( !m_bVisible )
			return;

		// Stops one short of the pool, so at most m_iMaxCount-1 (69) marks show per frame.
		if(m_iCurCount == m_iMaxCount-1)
		{
			m_iCurCount = m_iMaxCount - 1;
			return;
		}

		// Offset points from the NPC toward the player character; after normalizing, its length is
		// 200 * fLength / g_fRadarNpcDIstance. For example, a setting of 1000 with fLength 500
		// gives 100 radar units.
		Vector3 vNormal = Singleton<CInGameStageMgr>.Instance.GetMyChar().GetTransForm().position - pNpc.GetObject().transform.position;
		vNormal.Normalize();
		vNormal = vNormal * fLength / (GlobalData.g_fRadarNpcDIstance/ 200);
		// Marks more than 120 units from the center are skipped; in the example above, fLength 700
		// gives 140 and is dropped.
		if( Vector2.Distance(new Vector2(0,0),new Vector2(vNormal.x,vNormal.z)) > 120)
		{//이거보다 멀어지면 표시 하지 말아라.
			return;
		}

		if(vNormal.x > 120 || vNormal.x < -120 ||
			vNormal.z > 120 || vNormal.z < -120)
		{
			return;
		}

        // The mark's color comes from the mission table entry for the NPC type, or white when
        // there is none.
        MissionInfoTbl pTbl = Singleton<CInGameStageMgr>.Instance.GetInGameMissionInfoMgr().GetMissionTbl(pNpc.GetNpcType());
        if (pTbl != null)
        {
            m_pListImage[m_iCurCount].SetColor(pTbl.m_Color);
        }
        else
        {
            m_pListImage[m_iCurCount].SetColor(CMath.GetColor(255, 255, 255, 255));
        }
		m_pListImage[m_iCurCount].SetVisible(true);
		// Adds 5, half the 10-unit mark size, and maps world x/z onto the radar's x/y.
		m_pListImage[m_iCurCount].SetPos(5+vNormal.x,5+vNormal.z);
		m_iCurCount++;
	}


	/// <summary>
	/// Call this after the frame's AddNpcPosition calls: it hides the slots left unused, turns the
	/// gage to follow the player's heading and resets the counter for the next frame.
	/// </summary>
	public void Update()
	{
		if( !m_bVisible )
			return;

		for( int i = m_iCurCount ; i < m_iMaxCount ; ++i )
		{
			m_pListImage[i].SetVisible(false);
		}

		Vector3 vNormal = Singleton<CInGameStageMgr>.Instance.GetMyChar().GetTransForm().forward.normalized;
		Vector3 vUpDir = new Vector3(0,0,1);
		float fRadian = CMath.ContAngle (vNormal,vUpDir);
		CUIBase pImage = m_pUserInterface.GetUI(enUIType.enUIIMG,(int)(enUIImage.enIMG_RADARBASE_GAGE));
		// Rotation is the angle that CMath.ContAngle gives between the character's forward and
		// world +Z, plus a fixed 245.
		pImage.SetEulerAngle(fRadian + 245 );

		m_iCurCount = 0;
	}
}
