/*
 * Keeps one CUserInfoBase for the whole run and copies the static CUserInfoOption fields to and
 * from a JSON object built by hand, key by key. Call Load before reading the options; until then
 * the statics keep whatever values they already had. UserInfoChange writes the save file at once,
 * so each choice survives a restart.
 */
using UnityEngine;
using System.IO;
using LitJson;

namespace UserInfo
{
	/// <summary>
	/// The saved options (the CUserInfoOption statics) and the player's save, each a JSON file under
	/// Application.persistentDataPath.
	/// </summary>
	public class UserInfoItem
	{
		private CUserInfoBase m_pUserInfo = new CUserInfoBase();

		public CUserInfoBase GetUserInfo()
		{
			return m_pUserInfo;
		}

		/// <summary>
		/// Chooses the aircraft and the bullet, bomb and rocket rows, and saves the choice.
		/// </summary>
		public void UserInfoChange(int iAirPlane, int iGun, int iBomb, int iRocket)
		{
			// Nothing checks these numbers, so they should be valid row indexes of their tables.
			m_pUserInfo.m_iAirPlane = iAirPlane;
			m_pUserInfo.m_iGun = iGun;
			m_pUserInfo.m_iBomb = iBomb;
			m_pUserInfo.m_iRocket = iRocket;
			m_pUserInfo.Save();
		}

		/// <summary>
		/// False when no options were saved yet, which marks a first run.
		/// </summary>
		public bool Load()
		{
			string szPath = Path.Combine(Application.persistentDataPath, "UserOption.json");
			if (File.Exists(szPath) == false)
				return false;

			JsonData pData = JsonMapper.ToObject(File.ReadAllText(szPath));
			CUserInfoOption.m_bBGM = (bool)pData["m_bBGM"];
			CUserInfoOption.m_bFX = (bool)pData["m_bFX"];
			CUserInfoOption.m_bKor = (bool)pData["m_bKor"];
			CUserInfoOption.m_bJoyMode = (bool)pData["m_bJoyMode"];
			CUserInfoOption.m_iGyro = (int)pData["m_iGyro"];
			// JsonData converts numbers to double, not to float, so each float is read as a double
			// and then narrowed.
			CUserInfoOption.m_fGyro_MinGam = (float)(double)pData["m_fGyro_MinGam"];
			CUserInfoOption.m_fGyro_LandScpae_DeadZone = (float)(double)pData["m_fGyro_LandScpae_DeadZone"];
			CUserInfoOption.m_fGyro_LandScpae = (float)(double)pData["m_fGyro_LandScpae"];
			CUserInfoOption.m_fGyro_Portrait_DeadZone = (float)(double)pData["m_fGyro_Portrait_DeadZone"];
			CUserInfoOption.m_fGyro_Portrait = (float)(double)pData["m_fGyro_Portrait"];
			return true;
		}

		public void Save()
		{
			JsonData pData = new JsonData();
			pData["m_bBGM"] = CUserInfoOption.m_bBGM;
			pData["m_bFX"] = CUserInfoOption.m_bFX;
			pData["m_bKor"] = CUserInfoOption.m_bKor;
			pData["m_bJoyMode"] = CUserInfoOption.m_bJoyMode;
			pData["m_iGyro"] = CUserInfoOption.m_iGyro;
			// Each float is widened to double because JsonData stores numbers as int, long or
			// double.
			pData["m_fGyro_MinGam"] = (double)CUserInfoOption.m_fGyro_MinGam;
			pData["m_fGyro_LandScpae_DeadZone"] = (double)CUserInfoOption.m_fGyro_LandScpae_DeadZone;
			pData["m_fGyro_LandScpae"] = (double)CUserInfoOption.m_fGyro_LandScpae;
			pData["m_fGyro_Portrait_DeadZone"] = (double)CUserInfoOption.m_fGyro_Portrait_DeadZone;
			pData["m_fGyro_Portrait"] = (double)CUserInfoOption.m_fGyro_Portrait;

			// CreateDirectory does nothing when the folder already exists. It makes sure
			// WriteAllText has a folder to write into on the first save.
			Directory.CreateDirectory(Application.persistentDataPath);
			File.WriteAllText(Path.Combine(Application.persistentDataPath, "UserOption.json"), pData.ToJson());
		}
	}
}
