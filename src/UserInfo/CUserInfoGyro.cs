namespace UserInfo
{
	/// <summary>
	/// The gyro modes, each a row of the Setting/Gyro table (CUserInfoOption.m_iGyro).
	/// </summary>
	public class CUserInfoGyro
	{
		public const int GYRO_0 = 0;
		public const int GYRO_1 = 1;
		public const int GYRO_2 = 2;
	}
}
