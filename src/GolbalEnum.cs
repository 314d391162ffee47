#region Using Clauses

using System.Runtime.CompilerServices;

#endregion


public enum enUIType
{
	enUIBASE,	  // UI 기본
	enUIIMG,	  // 이미지 UI
	enUIBTN,	  // 버튼형 UI
	enUIANI,	  // 애니메이션
	enUIAREA,	  // 스크롤영역
	enUITEXT,	  // 텍스트박스
}


public enum enUIPopupStyle
{
	enPopup_MSGEBOX,
	enPopup_INGAMEPAUSE,
}


public enum enUIPopupMessageBox
{
    enUIPopupMessageBox_CONFIRM,
    enUIPopupMessageBox_OKNCANCEL,
}


internal enum enSoundBGM
{
	enBGM_INGAME,
	enBGM_RESULT_COMPLETE,
	enBGM_RESULT_FAIL,

	/// <summary>
	/// Must stay last: numbered from zero, its value is the track count, 3.
	/// </summary>
	enBGM_MAX
};


internal enum enSoundFX
{
	enSFX_UIBTN,
	enSFX_GUN_01,
	enSFX_ENGINE_START,
	enSFX_EXPLOSION,
	enSFX_RELOAD,
	enSFX_BULLET_PASS_01,
	enSFX_BULLET_PASS_02,
	enSFX_ENGINE,
	enSFX_ROCKET,
	enSFX_AAAGUN,
	
	/// <summary>
	/// Must stay last; its value is the effect count, 10.
	/// </summary>
	enSFX_MAX
};


/// <summary>
/// Every enum below is read from String/keyword: a keyword row holds the member name and its int
/// value, so the values here and in that table must stay the same.
/// </summary>
internal enum enNpcType
{
	enCP_INFARNY,
	enCP_AAA,
	enCP_AAA_H,
	enCP_AAGUN_H,
	enCP_AVEHICLE_1,
	enCP_AVEHICLE_2,
	enCP_LIGHT_TANK,
	enCP_MID_TANK_1,
	enCP_MID_TANK_2,
	enCP_CARRY_VEHICLE_1,
	enCP_CARRY_VEHICLE_2,
	enCP_CARRY_VEHICLE_3,
	enCP_HIGHANGL_GUN,
	enCP_AIRBALOON_1,
	enCP_AIRBALOON_2,
	enCP_AIRBALOON_3,
	enCP_AIRCRAFT,
	enCP_INTERCEPTER_1,
	enCP_INTERCEPTER_2,
	enCP_INTERCEPTER_3,
	enCP_DRACHEN1,
	enCP_DRACHEN2,
	enCP_DRACHEN3,
	enCP_ZEPPELIN1,
	enCP_ZEPPELIN2,
	enCP_ZEPPELIN3,
	enCP_SUPERZEPPELIN,
	enNPC_STATIC_ITEMBOX,
	enNPC_STATIC_ITEMMONEY,
	enNPC_STATIC_ITEMSTARPOINT,
};


internal enum enMissionType
{
	enMISSION_DESTROY,	  // destroy a set number of the target NPC
};


internal enum enShopItem
{
	enItem_AIRPLANE,
	enItem_ROCKET,
	enItem_REPAIRKIT,
	enItem_GODOFBLESS,
	enItem_GAS,
	enItem_CASH,
	enItem_MISSIONMONEY,
};


internal enum enPhyWeight
{
	enPHY_LIGHT,
	enPHY_MIDDLE,
	enPHY_HEAVY,
};


internal enum enNpcAttAtribute
{
	enAI_ATTAKER,	  // attacks first
	enAI_MIDDLE,	  // attacks or evades by distance
	enAI_TIMIDITY,	  // evades
};


internal enum enNpcAttType
{
	enATTTYPE_GROUND,	  // never fires at the air
	enATTTYPE_AIR,
	enATTTYPE_BOTH,
};


internal enum enOBJType
{
	/// <summary>
	/// CNPCAIBase locks the AI state of a static object, so it never attacks or dies through its AI.
	/// </summary>
	enOBJ_STATIC,
	enOBJ_DYNAMIC,
};


internal enum enAIState
{
	enAS_NONE,
	enAS_IDLE,
	enAS_MOVE,
	enAS_ATTACK,
	enAS_AVOID,
	enAS_DEAD,
	enAS_WAIT,
	enAS_REDRAW,
};


internal enum enActiveAim
{
	enActiveAim_NONE,
	enActiveAim_ATTACK,
	enActiveAim_AVOID,
};


/// <summary>
/// Shot kinds of the AI pattern event: 1 gun, 2 rocket, as the handlers test them.
/// </summary>
internal enum enShotType
{
	enST_SHOOT = 1,
	enST_ROCKET = 2,
};


internal enum enGamePlayType
{
	enGamePlayType_FREESHOOTING,
};


internal enum enFLIGHTYEP
{
	enFT_FREE,
	enFT_DEADFALL,
};


public enum enPay
{
	enPay_GOOGLE,
};


/// <summary>
/// Same codes as MouseTouchBtnCheck's press, move and release.
/// </summary>
public enum enTouchType
{
	enTOUCH_PRESS = 0,
	enTOUCH_MOVE = 1,
	enTOUCH_RELEASE = 2,
};


/// <summary>
/// Rows of the billboard resource table.
/// </summary>
internal enum enBillboardType
{
	enBT_TARGET = 0,
	enBT_GAGE = 1,
	enBT_STAR = 2,
	enBT_BULLET_TAIL = 3,
};


/// <summary>
/// Kinds of fire object CFireObjectMgr.AddFireObject makes; each value is its row of
/// Resource/bullet_resource, the pool it is taken from.
/// </summary>
internal enum enFireObjectType
{
	enFT_BULLET,
	enFT_ROCKET,
	enFT_BOMB,
	enFT_NPCBULLET,
	enFT_NPCBULLET_ROCKET,
	enFT_AAAGUN,
};
