/*
 * Tracks one touch as a swipe. GestureStart records the start point and finger ID, and GestureEnd
 * for the same finger records the end point, classifies the swipe and resets the state. Udpate
 * must be fed the elapsed time; a gesture held over one second is cleared, so a later GestureEnd
 * for it is ignored. The delegate must be set with SetDelegateGesture before any swipe ends,
 * because it is called without a null check.
 */
using UnityEngine;

//=============================================================================
//		共通定数定義
//=============================================================================



//-------------------------------------------------------------
//
// ジェスチャークラス
//
//-------------------------------------------------------------
class CGesture
{
	Vector2				m_vGestureStart;			// ジェスチャー情報
	Vector2				m_vGestureEnd;				// ジェスチャー情報
	Vector2[]			m_vGesturePos		= new Vector2[12] ;		// ジェスチャー情報
	int					m_iGestureIndex;
	float				m_fGestureTimer;
	float				m_fGestureUpdateTimer;
	bool				m_bGestureStart;
	/// <summary>
	/// This is -1 after a clear, so end and update calls match no finger until GestureStart sets
	/// one.
	/// </summary>
	int					m_iFingerID;
	Vector2				m_vTempPos;


	// ジェスチャーの通知
	private	DelegateGestureEvent	m_pDelegateGestureEvent;


	public CGesture()
	{
	}


	public void SetDelegateGesture( DelegateGestureEvent p)
	{
		m_pDelegateGestureEvent = p;
	}
	// ジェスチャーを探す
	public bool FindGesture()
	{
		// 距離
		float	fLen = Vector2.Distance( m_vGestureStart ,m_vGestureEnd );

		// 方向
		Vector2 vCalc = m_vGestureEnd - m_vGestureStart;
		// Example: a start of (0,0) and an end of (150,50) give a length of about 158 and a
		// normalised x of about 0.95, so the swipe counts as a right line.
		vCalc.Normalize();


		// The direction is normalised, so x ranges from -1 to 1; any swipe over 100 units goes to
		// exactly one of right, left or vertical (RIGHT_ANGLE), with exactly ±0.5 matching none.
		if( vCalc.x > 0.5f && fLen > 100){
			// 右の物があるか
			m_pDelegateGestureEvent((int)enGesture.enGesture_RIGHT_LINE);
			return true;
		}else if(vCalc.x < -0.5f && fLen > 100 ){
			// 左の物があるか
			m_pDelegateGestureEvent((int)enGesture.enGesture_LEFT_LINE);
			return true;
		}else if(vCalc.x > -0.5f && vCalc.x < 0.5f && fLen > 100){
			m_pDelegateGestureEvent((int)enGesture.enGesture_RIGHT_ANGLE);
			return true;
		}


		return false;
	}

	// ジェスチャー情報のクリア
	public void GestureClear()
	{

		m_vGestureStart =  new Vector2( 0,0 );
		m_vGestureEnd   =  new Vector2( 0,0 );
		for( int i = 0;i < 12 ;i ++)
		{
			m_vGesturePos[i] =  new Vector2( 0,0 );
		}
		m_fGestureTimer = 0;
		m_bGestureStart = false;
		m_iGestureIndex = 0;
		m_iFingerID = -1;
	}
	// ジェスチャーのスタート
	public void GestureStart( Vector2 vPos , int iFingerID)
	{
		// クリア
		GestureClear();
		m_iFingerID = iFingerID;

		m_bGestureStart = true;				// ジェスチャースタート
		m_vGestureStart =  vPos;				// 情報の格納
	}


	// ジェスチャーの終了確認
	public void GestureEnd( Vector2 vPos , int iFingerID)
	{
		if( m_iFingerID != iFingerID){
			return;
		}

		if(!m_bGestureStart){
			return;								// ジェスチャー中でない
		}

		m_vGestureEnd = vPos;

		// The bool result is discarded; the state is cleared whether or not a swipe matched.
		FindGesture();

		// ジェスチャーのクリア
		GestureClear();

	}

	// ジェスチャーのアップデート
	public void GestureUdpate( Vector2 vPos , int iFingerID)
	{
		if( m_iFingerID != iFingerID){
			return;
		}
		if(!m_bGestureStart){
			return;				// ジェスチャー中でない
		}

	}


	// アップデート
	public void Udpate( float fElapsedTime)
	{
		// ジェスチャー検出中でない
		if( !m_bGestureStart){
			return;
		}

		// ジェスチャータイマー
		m_fGestureUpdateTimer += fElapsedTime;

		// ジェスチャーのタイムアウト
		m_fGestureTimer += fElapsedTime;
		// Compared against the elapsed seconds passed in by the caller, not Time.deltaTime, so the
		// caller sets the time base.
		if( m_fGestureTimer > 1f ){
			GestureClear();
			return ;
		}

	}
}
