// Stand-in for the Google Play games service (sign-in, saved games, leaderboards). Sign-in
// succeeds at once, with no account. A saved game is a copy of the player's save in a slot folder
// under the data folder; loading one fills the player's save back in. Leaderboards keep the reported
// scores in a file under the data folder, and Show... prints them. Results come back through the
// delegates at once.
using System.Collections.Generic;
using System.IO;
using LitJson;
using UnityEngine;

public delegate void DelegateGooglePlayService(bool bResult);

public class GooglePlayGameService
{
    public bool m_bAuthenticate = false;
    private DelegateGooglePlayService m_pDelegateAuthenticate;
    private DelegateGooglePlayService m_pDelegateServiceEvent;

    public void SetDelegateAuthenticate(DelegateGooglePlayService pDelegate)
    {
        m_pDelegateAuthenticate = pDelegate;
    }

    public void SetDelegateServiceEvent(DelegateGooglePlayService pDelegate)
    {
        m_pDelegateServiceEvent = pDelegate;
    }

    public void Init()
    {
        m_bAuthenticate = true;
        if (m_pDelegateAuthenticate != null)
            m_pDelegateAuthenticate(true);
    }

    private static string SlotPath(string szSlot)
    {
        return Path.Combine(Application.persistentDataPath, "SavedGames", szSlot + ".json");
    }

    public void OpenSavedGame(string szSlot)
    {
        Directory.CreateDirectory(Path.GetDirectoryName(SlotPath(szSlot)));
        File.WriteAllText(SlotPath(szSlot), JsonMapper.ToJson(Singleton<UserInfo.UserInfoItem>.Instance.GetUserInfo()));
        if (m_pDelegateServiceEvent != null)
            m_pDelegateServiceEvent(true);
    }

    /// <summary>The service delegate gets false when the slot was never saved.</summary>
    public void OpenLoadGame(string szSlot)
    {
        bool bFound = File.Exists(SlotPath(szSlot));
        if (bFound)
        {
            Directory.CreateDirectory(Application.persistentDataPath);
            File.Copy(SlotPath(szSlot), Path.Combine(Application.persistentDataPath, "UserInfo.json"), true);
            bFound = Singleton<UserInfo.UserInfoItem>.Instance.GetUserInfo().Load();
        }
        if (m_pDelegateServiceEvent != null)
            m_pDelegateServiceEvent(bFound);
    }

    private static string BoardPath()
    {
        return Path.Combine(Application.persistentDataPath, "Leaderboards.json");
    }

    private static Dictionary<string, List<long>> LoadBoards()
    {
        if (!File.Exists(BoardPath()))
            return new Dictionary<string, List<long>>();
        return JsonMapper.ToObject<Dictionary<string, List<long>>>(File.ReadAllText(BoardPath()));
    }

    private static void Report(string szBoard, long lScore)
    {
        Dictionary<string, List<long>> boards = LoadBoards();
        if (!boards.ContainsKey(szBoard))
            boards[szBoard] = new List<long>();
        boards[szBoard].Add(lScore);
        Directory.CreateDirectory(Application.persistentDataPath);
        File.WriteAllText(BoardPath(), JsonMapper.ToJson(boards));
    }

    private static void Show(string szBoard)
    {
        List<long> scores;
        LoadBoards().TryGetValue(szBoard, out scores);
        scores = scores ?? new List<long>();
        scores.Sort((a, b) => b.CompareTo(a));
        Debug.Log("Leaderboard " + szBoard + ": " + (scores.Count == 0 ? "no scores" : string.Join(", ", scores)));
    }

    public void ReportTotalScore(long lScore) { Report("TotalScore", lScore); }
    public void ReportDestroyUnitScore(int iScore) { Report("DestroyUnit", iScore); }
    public void ReportMissionScore(int iMission, int iScore) { Report("Mission" + (iMission + 1), iScore); }

    public void ShowLeaderboardTotalScore() { Show("TotalScore"); }
    public void ShowLeaderboardDestroyScore() { Show("DestroyUnit"); }
    public void ShowLeaderboardMissionScore(int iMission) { Show("Mission" + (iMission + 1)); }

    public void ShowLeaderboardAll()
    {
        Show("TotalScore");
        Show("DestroyUnit");
        for (int i = 0; i < 30; ++i)
            Show("Mission" + (i + 1));
    }
}
