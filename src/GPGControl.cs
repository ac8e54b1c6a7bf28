/*
 * On Start, sets up Google Play Games as the platform behind Unity's Social API and signs the user
 * in. Score reporting and the leaderboard UI then go through Social. The platform must be
 * initialized and activated before any Social call, which Start ensures by calling Singin last.
 */
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using UnityEngine;
using UnityEngine.SocialPlatforms;

public class GPGControl : MonoBehaviour
{

    // Start is called before the first frame update
    void Start()
    {
        //撰寫GooglePlayGames初始化程式碼，否則無效。
        PlayGamesClientConfiguration config = new
           PlayGamesClientConfiguration.Builder()
           .Build();

        PlayGamesPlatform.InitializeInstance(config);
        PlayGamesPlatform.DebugLogEnabled = true;
        // Activate makes PlayGamesPlatform the active Social implementation, so the Social calls
        // below go to Play Games.
        PlayGamesPlatform.Activate();
        Singin();
    }

    public void Singin()
    {
        //驗證目前為登入狀態或是未登入
        Social.localUser.Authenticate(success =>
        {
            print("IsSingin:" + success); //執行成功後，調用回調函數。
        });
    }

    /// <summary>
    /// Reports to one fixed leaderboard ID; the result is only logged.
    /// </summary>
    public void UpdataScore(int _Score)
    {
        //取得Google Play Games 排行榜ID
        Social.ReportScore(_Score, "YOUR_LEADERBOARD_ID", success =>
         {
             print("上傳分數:" + success); //執行成功後，調用回調函數。
         });
    }

    public void ShowRank()
    {
        Social.ShowLeaderboardUI(); //顯示Google Play Games內建排行榜。
    }
}
