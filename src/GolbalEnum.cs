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
