/*
 * Wraps the legacy Animation component of one GameObject and maps integer indices to the clip
 * names registered with AddAni. SetObjetc must be called before any play method. Every index
 * passed must be registered, because lookups go straight through the dictionary. The play
 * sequences start one clip once and queue crossfades to the clips that follow, and Update restarts
 * clip 0 whenever nothing is playing.
 */
using UnityEngine;
using System.Collections.Generic;


//-------------------------------------------------------------
//
// CAnimationCtrl
//
//-------------------------------------------------------------
class CAnimationCtrl
{
	private GameObject m_pAniObject;	// アニメーション再生オブジェクト
	/// <summary>
	/// Maps an index to a clip name; Add throws on a duplicate index.
	/// </summary>
	private Dictionary	<int,string >	m_mapAnimation = new Dictionary<int, string>();
	private WrapMode					m_WrapAnimationType = WrapMode.Loop;

	public	CAnimationCtrl()
	{
	}

	// オブジェクトをセットする
	public void SetObjetc( GameObject pObj )
	{
		m_pAniObject = pObj;
	}

	// アニメーションを登録
	public void AddAni( int iIndex, string szName)
	{
		m_mapAnimation.Add( iIndex, szName );
	}

	// ラップモードを設定
	public void SetWrapMode( WrapMode mode)
	{
		m_WrapAnimationType = mode;
	}


	// アニメーションをセット
	public void SetAnimation( int iindex, int iNextAni, float fBelndTIme )
	{
		// The first clip plays once, so the crossfade queued with CompleteOthers starts only after
		// it finishes, and the queued clip then loops.
		m_pAniObject.animation.wrapMode = WrapMode.Once;
		m_pAniObject.animation.Play( m_mapAnimation[ iindex], PlayMode.StopSameLayer );
		m_pAniObject.animation[m_mapAnimation[ iindex ]].speed = 1f;

		AnimationState AnimState = m_pAniObject.animation.CrossFadeQueued( m_mapAnimation[ iNextAni ], fBelndTIme, QueueMode.CompleteOthers, PlayMode.StopSameLayer );
		AnimState.wrapMode = WrapMode.Loop;
		AnimState.speed = 1f;

	}
	// アニメーションをセット
	public void SetAnimation( int iindex, int iNextAni, int iLastAni, float fBelndTIme )
	{
		m_pAniObject.animation.wrapMode = WrapMode.Once;
		m_pAniObject.animation.Play( m_mapAnimation[ iindex], PlayMode.StopSameLayer );
		m_pAniObject.animation[m_mapAnimation[ iindex ]].speed = 1f;

		AnimationState AnimState = m_pAniObject.animation.CrossFadeQueued( m_mapAnimation[iNextAni], fBelndTIme, QueueMode.CompleteOthers, PlayMode.StopSameLayer );
		// Unlike the three-index overload, the second clip plays once and the last clip, queued
		// after it, loops.
		AnimState.wrapMode = WrapMode.Once;
		AnimState.speed = 1f;

		AnimState = m_pAniObject.animation.CrossFadeQueued( m_mapAnimation[iLastAni], fBelndTIme, QueueMode.CompleteOthers, PlayMode.StopSameLayer );
		AnimState.wrapMode = WrapMode.Loop;
		AnimState.speed = 1f;
	}

	// アニメーションをレイヤーを設定
	public void SetAnimationLayer( int iindex, int iLayer)
	{
		// Play and CrossFadeQueued use StopSameLayer, so moving a clip to another layer keeps it
		// from being stopped by clips on this one.
		m_pAniObject.animation[ m_mapAnimation[ iindex ]].layer = iLayer;
	}

	// アニメーションをセット
	public void SetAnimation( int iindex, WrapMode mode )
	{
		m_pAniObject.animation.wrapMode = mode;
		m_pAniObject.animation.Play( m_mapAnimation[ iindex], PlayMode.StopSameLayer );
		m_pAniObject.animation[ m_mapAnimation[ iindex ]].speed = 1f;
	}

	// アニメーションのフェードを設定
	public void SetAnimationFade(int iindex, float fBelndTIme)
	{
		// Unlike the SetAnimation overloads, this sets neither the wrap mode nor the speed.
		m_pAniObject.animation.CrossFade(m_mapAnimation[iindex],fBelndTIme);
	}

	// 更新
	public void Update()
	{
		// Once nothing is playing, clip 0 is restarted with the wrap mode set by SetWrapMode
		// (Loop by default), so index 0 must always be registered.
		if( !m_pAniObject.animation.isPlaying ){
			SetAnimation( 0, m_WrapAnimationType );
		}
	}
}
