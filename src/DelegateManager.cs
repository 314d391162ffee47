/*
 * Declares callback signatures for gameplay, collision, stage, reload, gesture and UI events. They
 * hold no state or logic, and each only fixes what a handler receives, such as Unity Collider or
 * Collision objects, stage and group numbers, or integer type and flag codes.
 */
using UnityEngine;

public delegate void DelegateAnimateEnd();
public delegate void DelegateBombTime();
public delegate void DelegateButtonUp();
/// <summary>
/// The trigger form takes a Collider, while DelegateCollisionDelegate takes a Collision, which also
/// carries contact points and relative velocity.
/// </summary>
public delegate void DelegateCollderTrrigerDelegate(int enType, int iWhoIndex, int iTarget, Collider collder);
public delegate void DelegateCollisionBullet(Collider collder);
public delegate void DelegateCollisionDelegate(int enType, int iWhoIndex, int iTarget, Collision collder);
public delegate void DelegateCollisionNPC(Collider collder);
public delegate void DelegateCollisionNPCAttackHit(Collider collder);
public delegate void DelegateCollisionOK(Collider collder);
public delegate void DelegateCollisionWaypointSelection(int iType);
public delegate void DelegateEventMission(int IiIndex);
public delegate void DelegateGameEnd();
public delegate void DelegateGameModeSelect(int iSel);
public delegate void DelegateGestureEvent(int iType);
/// <summary>
/// Group callbacks pass both the stage and the group index, so a group number is read together with
/// its stage.
/// </summary>
public delegate void DelegateGroupEnd(int iStage, int iGroup);
public delegate void DelegateNextGroup(int iStage, int iGroup);
public delegate void DelegateNextStage(int iStage);
public delegate void DelegateReloadingEvent(bool bEnd);
public delegate void DelegateShottingEvent();
public delegate void DelegateSliderButton(int iValue);
public delegate void DelegateStageEnd(int iStage);
public delegate void DelegateStartPointCheck(int iType);
public delegate void DelegateWayPoint(Vector3 vPos, int iType);
/// <summary>
/// Button callbacks get the touch position in layout units.
/// </summary>
public delegate void DelegateButtonClick(float fPosX, float fPosY);
public delegate void DelegateButtonMove(float fPosX, float fPosY);
public delegate void DelegateMessageBox(int iFlag);
/// <summary>
/// Passes the UI object along with an index, so one handler can tell several sources apart.
/// </summary>
public delegate void DelegateUIAnimateEventDone(CUIBase pUI, int iIndex);
public delegate void DelegateAIPatternEvent(int iType, int iShotType, int iFlag);
