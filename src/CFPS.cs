using UnityEngine;

/// <summary>
/// Frame timer on real time: m_fElapsedTime is the last frame's length whatever Time.timeScale is,
/// so UI animations keep running while the game is frozen (touch to start, results, gyro reload).
/// </summary>
class CFPS
{
	static CFPS m_pInstance;

	float m_fLastTime;

	public float m_fElapsedTime;

	/// <summary>
	/// Made on first use, which can come before Init.
	/// </summary>
	public static CFPS GetInstance()
	{
		if (m_pInstance == null)
			m_pInstance = new CFPS();

		return m_pInstance;
	}

	/// <summary>
	/// Starts timing from now, so the next Update measures from the end of loading.
	/// </summary>
	public void Init()
	{
		m_fLastTime = Time.realtimeSinceStartup;
		m_fElapsedTime = 0.0f;
	}

	public void Update()
	{
		float fTime = Time.realtimeSinceStartup;
		m_fElapsedTime = fTime - m_fLastTime;
		m_fLastTime = fTime;
	}
}
