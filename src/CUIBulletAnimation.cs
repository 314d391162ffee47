/*
 * Drives a gun HUD's ammo display: a ring image, seven bullet slot images and a spent-casing
 * image. All motion comes from scale, rotation and color events queued on the shared
 * CUIAnimationEventMgr. The constructor hides everything, and SetStart then chains callbacks that
 * scale and spin the ring and pop each slot into view. SetAnimationBullet maps the character's
 * remaining rounds onto 0 to 7 slots, squashes away the top slot when that number falls, and
 * flashes the casing. SetReloadCatrige spins the ring and refills all seven slots in its done
 * callback; ResetCatrige refills them straight away unless a reload spin is still running.
 */
using UnityEngine;

class CUIBulletAnimation
{
    CUserInterface m_pUserInterface = null;                         //< 사용자 인터페이스 포인터

    Vector2[] m_vFirstPosition = null;                              //< UI들의 처음 포지션들
    
    CUIImage m_pBulletDummy = null;                                 //< 총알 만드는 녀석
    Vector2 m_vBulletDummyPos;                                      //< 총알 스타트 포지션


    CUIImage m_pBulletBG = null;                                    //< 총알 BG

    /// <summary>
    /// Used as the full-magazine divisor in SetAnimationBullet, so it must not be zero.
    /// </summary>
    int m_iBulletCount = 0;                                         //< 총알 개수 초기값
    /// <summary>
    /// Number of slots counted as shown, from 7 down to 0. SetAnimationBullet lowers it; the reload
    /// callback and ResetCatrige put it back to 7.
    /// </summary>
    int m_iBulletSlotCount = 0;

    /// <summary>
    /// Set for the length of a reload spin and cleared in its done callback. While it is set,
    /// ResetCatrige does nothing.
    /// </summary>
    bool                                    m_bAnimation = false;                    //< 애니매이션 진행

    public CUIBulletAnimation(CUserInterface pInterface, int iBulletCount)
    {
        m_pUserInterface = pInterface;

        // The seven slots from enIMG_GUN_BULLET, the ring (enIMG_GUN_BASE) and the casing dummy
        // all stay hidden until SetStart.
        m_vFirstPosition = new Vector2[7];

        for (int i = 0; i < 7; i++)
        {
            // Slot IDs are enIMG_GUN_BULLET plus 0 to 6, so the seven slot images must sit at
            // consecutive enum values. Each must be a CUIImage, or the cast throws.
            CUIImage pImage = (CUIImage)m_pUserInterface.GetUI(enUIType.enUIIMG, (int)CInGameUserInterface.enUIImage.enIMG_GUN_BULLET + i);
            m_vFirstPosition[i] = new Vector2(pImage.GetPosX(), pImage.GetPosY());
            pImage.SetVisible(false);
        }

        m_pBulletBG = (CUIImage)m_pUserInterface.GetUI(enUIType.enUIIMG, (int)CInGameUserInterface.enUIImage.enIMG_GUN_BASE);
        m_pBulletBG.SetVisible(false);

        m_pBulletDummy = (CUIImage)m_pUserInterface.GetUI(enUIType.enUIIMG, (int)CInGameUserInterface.enUIImage.enIMG_GUN_BULLET_DUMMY);
        m_pBulletDummy.SetVisible(false);

        // Kept so every casing flash can be moved back to this spot before it plays.
        m_vBulletDummyPos = new Vector2(m_pBulletDummy.GetPosX(), m_pBulletDummy.GetPosY());
        m_iBulletCount = iBulletCount;
        m_iBulletSlotCount = 7;
    }

    /// <summary>
    /// Begins the intro chain. The ring is scaled from 3 down to 1 here,
    /// OnDelegateUIAnimationStartBulletBG_1 then spins it a full turn, and
    /// OnDelegateUIAnimationStartBulletBG_2 pops the slots in.
    /// </summary>
    public void SetStart()
    {
        m_pBulletBG = (CUIImage)m_pUserInterface.GetUI(enUIType.enUIIMG, (int)CInGameUserInterface.enUIImage.enIMG_GUN_BASE);
        m_pBulletBG.SetVisible(true);

        // The scale is set to the event's start value first, so the ring is drawn at 3 before the
        // event's first step.
        m_pBulletBG.SetScale(3.0f);
        CAnimationEventScale cAnimationEventScale = new CAnimationEventScale();
        cAnimationEventScale.AddEvent(new Vector2(3.0f, 3.0f), new Vector2(1.0f, 1.0f), CAnimationEventBase.enAnimationType.enANITYPE_LERP, m_pBulletBG, 1.0f, 1.0f, 0.3f);
        cAnimationEventScale.SetAnimateDoneDelegate(OnDelegateUIAnimationStartBulletBG_1);
        Singleton<CUIAnimationEventMgr>.Instance.AddEvent(cAnimationEventScale);
    }

    private void OnDelegateUIAnimationStartBulletBG_1(CUIBase p, int iIndex)
    {
        // Snaps to the exact end scale before the spin starts.
        p.SetScale(1f);
        CAnimationEventRot cAnimationEventRot = new CAnimationEventRot();
        cAnimationEventRot.AddEvent(new Vector2(0.0f, 0.0f), new Vector2(360.0f, 0f), CAnimationEventBase.enAnimationType.enANITYPE_LERP, p, 0.0f, 0.0f, 0.5f);

        cAnimationEventRot.SetAnimateDoneDelegate(OnDelegateUIAnimationStartBulletBG_2);
        Singleton<CUIAnimationEventMgr>.Instance.AddEvent(cAnimationEventRot);
    }

    private void OnDelegateUIAnimationStartBulletBG_2(CUIBase p, int iIndex)
    {
        // A full 360 turn faces the same way as 0, so the angle is reset and later spins start
        // from 0.
        p.SetEulerAngle(0);
        for(int i = 0; i < 7; i ++)
        {
            CUIImage pImage = (CUIImage)m_pUserInterface.GetUI(enUIType.enUIIMG, (int)CInGameUserInterface.enUIImage.enIMG_GUN_BULLET + i);
            CAnimationEventScale cAnimationEventScale = new CAnimationEventScale();
            // Each slot is stretched on x from 1 to 2 while still hidden. The last argument grows
            // by 0.1 per slot, from 0.1 for slot 0 to 0.7 for slot 6.
            cAnimationEventScale.AddEvent(new Vector2(1, 1), new Vector2(2.0f, 1.0f), CAnimationEventBase.enAnimationType.enANITYPE_LERP, pImage, 0.0f, 0.0f, 0.1f+i*0.1f);
            cAnimationEventScale.SetAnimateDoneDelegate(OnDelegateUIAnimationStartBullet);
            Singleton<CUIAnimationEventMgr>.Instance.AddEvent(cAnimationEventScale);
        }
    }

    private void OnDelegateUIAnimationStartBullet(CUIBase p, int iIndex)
    {
        // A slot becomes visible only here, at the end of its stretch, and then shrinks on x from
        // 2 back to 1. The intro, the reload refill and ResetCatrige all share this step.
        p.SetVisible(true);
        CAnimationEventScale cAnimationEventScale = new CAnimationEventScale();
        cAnimationEventScale.AddEvent(new Vector2(2, 1), new Vector2(1.0f, 1.0f), CAnimationEventBase.enAnimationType.enANITYPE_LERP, p, 0.0f, 0.0f, 0.2f);
        Singleton<CUIAnimationEventMgr>.Instance.AddEvent(cAnimationEventScale);
    }

    public void SetAnimationBullet()
    {
        // Maps remaining rounds to 0 to 7 slots in float math, truncated by the cast. With
        // m_iBulletCount 30 and 20 rounds left, 7 * 20 / 30 = 4.67, which gives 4. With 1 round
        // left, 0.23 gives 0.
        int iBulletSlot = (int)(7.0f * Singleton<CInGameStageMgr>.Instance.GetMyChar().GetBulletCartrige() / m_iBulletCount);

        // Only one slot is hidden per call, even if the computed count dropped by more than one, and
        // none while rounds above the capacity give more than 7. Once the count reaches zero,
        // nothing shrinks again until the reload callback or ResetCatrige sets it back to 7.
        if(iBulletSlot < m_iBulletSlotCount && m_iBulletSlotCount != 0)
        {
            // The index is taken from the old count before it is overwritten, so the slot hidden
            // is the top one still shown.
            CUIImage pImage = (CUIImage)m_pUserInterface.GetUI(enUIType.enUIIMG, (int)CInGameUserInterface.enUIImage.enIMG_GUN_BULLET + m_iBulletSlotCount - 1);
            m_iBulletSlotCount = iBulletSlot;

            CAnimationEventScale cAnimationEventScale = new CAnimationEventScale();
            // The slot is widened to 3 on x and collapsed to 0, then hidden by
            // OnDelegateUIAnimationShotBulletCartrigeEnd.
            cAnimationEventScale.AddEvent(new Vector2(3, 1), new Vector2(0.0f, 1.0f), CAnimationEventBase.enAnimationType.enANITYPE_LERP, pImage, 0.0f, 0.0f, 0.3f);
            cAnimationEventScale.SetAnimateDoneDelegate(OnDelegateUIAnimationShotBulletCartrigeEnd);
            Singleton<CUIAnimationEventMgr>.Instance.AddEvent(cAnimationEventScale);
        }

        CUIImage pDummyImage = (CUIImage)m_pUserInterface.GetUI(enUIType.enUIIMG, (int)CInGameUserInterface.enUIImage.enIMG_GUN_BULLET_DUMMY);

        // The casing stays visible until its scale event ends, so a shot during that time does not
        // restart the flash.
        if (pDummyImage.GetVisible())
            return;

        pDummyImage.SetScale(2.0f);
        pDummyImage.SetVisible(true);
        // Position and color are set each time, so every flash starts from the stored spot and the
        // color 255,255,255,255.
        pDummyImage.SetPos(m_vBulletDummyPos.x, m_vBulletDummyPos.y);
        pDummyImage.SetColor(CMath.GetColor(255, 255, 255, 255));
        CAnimationEventScale cAnimationEventScale_2 = new CAnimationEventScale();
        cAnimationEventScale_2.AddEvent(new Vector2(3, 1), new Vector2(1.0f, 1.0f), CAnimationEventBase.enAnimationType.enANITYPE_LERP, pDummyImage, 0.0f, 0.0f, 0.1f);
        CAnimationEventColor cAnimationEventColor_2 = new CAnimationEventColor();
        // Queued alongside the scale event. Only the scale event has a done callback, so the
        // casing is hidden when the scale event ends.
        cAnimationEventColor_2.AddEvent(new Vector2(1f, 0.0f), new Vector2(0f, 0.0f), CAnimationEventBase.enAnimationType.enANITYPE_LERP, pDummyImage, 1.0f, 1.0f, 0.1f);
        cAnimationEventScale_2.SetAnimateDoneDelegate(OnDelegateUIAnimationShotBullet);
        Singleton<CUIAnimationEventMgr>.Instance.AddEvent(cAnimationEventScale_2);
        Singleton<CUIAnimationEventMgr>.Instance.AddEvent(cAnimationEventColor_2);
    }

    /// <summary>
    /// Hiding the casing here clears the check in SetAnimationBullet, so the next shot can flash it
    /// again.
    /// </summary>
    private void OnDelegateUIAnimationShotBullet(CUIBase p, int iIndex)
    {
        p.SetVisible(false);
    }

    /// <summary>
    /// Hides a squashed slot. It serves both the top slot on a shot and slot 0 at reload start, and
    /// OnDelegateUIAnimationStartBullet shows them again later.
    /// </summary>
    private void OnDelegateUIAnimationShotBulletCartrigeEnd(CUIBase p, int iIndex)
    {
        p.SetVisible(false);
    }

    /// <summary>
    /// Raising m_bAnimation first keeps ResetCatrige from refilling the slots while the ring spins.
    /// </summary>
    public void SetReloadCatrige(float fReloadTimer)
    {
        m_bAnimation = true;
        // Only slot 0 is squashed here. The other slots keep their current visibility until the
        // refill.
        CUIImage pImage = (CUIImage)m_pUserInterface.GetUI(enUIType.enUIIMG, (int)CInGameUserInterface.enUIImage.enIMG_GUN_BULLET);

        CAnimationEventScale cAnimationEventScale = new CAnimationEventScale();
        cAnimationEventScale.AddEvent(new Vector2(3, 1), new Vector2(0.0f, 1.0f), CAnimationEventBase.enAnimationType.enANITYPE_LERP, pImage, 0.0f, 0.0f, 0.3f);
        cAnimationEventScale.SetAnimateDoneDelegate(OnDelegateUIAnimationShotBulletCartrigeEnd);
        Singleton<CUIAnimationEventMgr>.Instance.AddEvent(cAnimationEventScale);

        CAnimationEventRot cAnimationEventRot_1 = new CAnimationEventRot();
        // More reload time gives more turns: four turns (1440) above 6, three (1080) above 4,
        // otherwise one. The last argument is the reload time minus 1.7, so fReloadTimer 5 picks
        // 1080 with 3.3.
        if (fReloadTimer > 6.0f)
        {
            cAnimationEventRot_1.AddEvent(new Vector2(0.0f, 0.0f), new Vector2(1440.0f, 0f), CAnimationEventBase.enAnimationType.enANITYPE_LERP, m_pBulletBG, 0.0f, 0.0f, fReloadTimer-1.7f);

        }
        else if (fReloadTimer > 4.0f)
        {
            cAnimationEventRot_1.AddEvent(new Vector2(0.0f, 0.0f), new Vector2(1080.0f, 0f), CAnimationEventBase.enAnimationType.enANITYPE_LERP, m_pBulletBG, 0.0f, 0.0f, fReloadTimer - 1.7f);
        }
        else
        {
            cAnimationEventRot_1.AddEvent(new Vector2(0.0f, 0.0f), new Vector2(360.0f, 0f), CAnimationEventBase.enAnimationType.enANITYPE_LERP, m_pBulletBG, 0.0f, 0.0f, fReloadTimer - 1.7f);
        }
        // The spin is followed by a swing to 50 degrees and back to 0, with 0.6 and 0.2 as their
        // last arguments.
        CAnimationEventRot cAnimationEventRot_2 = new CAnimationEventRot();
        cAnimationEventRot_2.AddEvent(new Vector2(0, 0), new Vector2(50, 0), CAnimationEventBase.enAnimationType.enANITYPE_LERP, m_pBulletBG, 0.0f, 0.0f, 0.6f);
        CAnimationEventRot cAnimationEventRot_3 = new CAnimationEventRot();
        cAnimationEventRot_3.AddEvent(new Vector2(50, 0), new Vector2(0, 0), CAnimationEventBase.enAnimationType.enANITYPE_LERP, m_pBulletBG, 0.0f, 0.0f, 0.2f);

        // The tail is linked first, so rot_2 already carries rot_3 when it is attached to rot_1.
        // Only rot_1 is added to the manager.
        cAnimationEventRot_2.NextEvent(cAnimationEventRot_3);
        cAnimationEventRot_1.NextEvent(cAnimationEventRot_2);
        cAnimationEventRot_1.SetAnimateDoneDelegate(OnDelegateUIAnimationShotBulletCartrigeReload);
        Singleton<CUIAnimationEventMgr>.Instance.AddEvent(cAnimationEventRot_1);
    }

    /// <summary>
    /// Ends the reload. It clears the flag, restores the count to 7 so shots can hide slots again,
    /// zeroes the ring angle and runs the same slot pop-in as the intro.
    /// </summary>
    private void OnDelegateUIAnimationShotBulletCartrigeReload(CUIBase p, int iIndex)
    {
        m_bAnimation = false;
        m_iBulletSlotCount = 7;

        p.SetEulerAngle(0);
        for (int i = 0; i < 7; i++)
        {
            CUIImage pImage = (CUIImage)m_pUserInterface.GetUI(enUIType.enUIIMG, (int)CInGameUserInterface.enUIImage.enIMG_GUN_BULLET + i);
            CAnimationEventScale cAnimationEventScale = new CAnimationEventScale();
            cAnimationEventScale.AddEvent(new Vector2(1, 1), new Vector2(2.0f, 1.0f), CAnimationEventBase.enAnimationType.enANITYPE_LERP, pImage, 0.0f, 0.0f, 0.1f + i * 0.1f);
            cAnimationEventScale.SetAnimateDoneDelegate(OnDelegateUIAnimationStartBullet);
            Singleton<CUIAnimationEventMgr>.Instance.AddEvent(cAnimationEventScale);
        }
    }

    /// <summary>
    /// Refills the slots with the same pop-in as a reload, without the ring spin. It is skipped
    /// while a reload spin runs, so in that case only the reload's done callback refills.
    /// </summary>
    public void ResetCatrige()
    {
        if (m_bAnimation)
            return;

        m_iBulletSlotCount = 7;
        for (int i = 0; i < 7; i++)
        {
            CUIImage pImage = (CUIImage)m_pUserInterface.GetUI(enUIType.enUIIMG, (int)CInGameUserInterface.enUIImage.enIMG_GUN_BULLET + i);
            CAnimationEventScale cAnimationEventScale = new CAnimationEventScale();
            cAnimationEventScale.AddEvent(new Vector2(1, 1), new Vector2(2.0f, 1.0f), CAnimationEventBase.enAnimationType.enANITYPE_LERP, pImage, 0.0f, 0.0f, 0.1f + i * 0.1f);
            cAnimationEventScale.SetAnimateDoneDelegate(OnDelegateUIAnimationStartBullet);
            Singleton<CUIAnimationEventMgr>.Instance.AddEvent(cAnimationEventScale);
        }
    }

    /// <summary>
    /// No per-frame work; every motion here comes from events queued on CUIAnimationEventMgr.
    /// </summary>
    public void Update()
    {
        
    }
}
