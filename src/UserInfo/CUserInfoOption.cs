/*
 * Global option values kept as statics. The player controller reads stick mode, gyro table index,
 * tilt scale, dead zones and sensitivity divisors from here.
 */
using UnityEngine;

namespace UserInfo
{
	public static class CUserInfoOption
	{
		public static string g_szUserContry = null;
		public static string g_szUserDeviceID = null; 
		public static float g_fSoundVolume = 0f; 
		public static int g_iGyroMingame = 0;
		
		public static bool m_bBGM = true;
		public static bool m_bFX = true;
		public static bool m_bKor = true;
		
		public static bool m_bJoyMode = false;
		
		public static int m_iGyro = 1;
		/// <summary>
		/// Multiplies raw acceleration before it is truncated to int; at 18, a 0.3 reading becomes
		/// 5.
		/// </summary>
		public static float m_fGyro_MinGam = 18;
		
		public static float m_fGyro_LandScpae_DeadZone = 1.5f;
		public static float m_fGyro_LandScpae = 4;
		
		public static float m_fGyro_Portrait_DeadZone = 1.5f;
		public static float m_fGyro_Portrait = 4;
	}
}
