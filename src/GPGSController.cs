using UnityEngine;
using System;
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using UnityEngine.SocialPlatforms;
using TMPro;

//
// Unity instrument for communication with google play game service
//
public class GPGSController : SingletonComponent<GPGSController>
{
    // success flag
    public bool Status;

    // API init configuration
    PlayGamesClientConfiguration config;

    //
    // Start is called before the first frame update
    //
    private void Start()
    {
        config = new PlayGamesClientConfiguration.Builder().Build();
        PlayGamesPlatform.DebugLogEnabled = true;
        // Activate the Google Play Games platform
        PlayGamesPlatform.InitializeInstance(config);
        // Activate must follow InitializeInstance so PlayGamesPlatform.Instance uses this config
        // before Login runs.
        PlayGamesPlatform.Activate();

        Login();
    }

    //
    // sign in with Google play game service
    // 
    public void Login()
    {
        // The wait panel is shown first; Login_Status is expected to replace it once sign-in
        // resolves.
        SingletonComponent<UIController>.Instance.Panel(SingletonComponent<Objects>.Instance.WaitPanel);
        if (!PlayGamesPlatform.Instance.localUser.authenticated)
        {
            // Sign in with Play Game Services, showing the consent dialog
            // by setting the second parameter to isSilent=false.
            PlayGamesPlatform.Instance.Authenticate(SignInCallback, false);
        }
        else
        {
            // Already signed in, so the callback, score load and first-run seeding are skipped.
            SingletonComponent<UIController>.Instance.Login_Status(true);
        }
    }

    //
    // sign out
    //
    public void Logout()
    {
        PlayGamesPlatform.Instance.SignOut();
    }

    //
    // Show leaderboard
    //
    public void OpenLeaderboard()
    {
        if (PlayGamesPlatform.Instance.localUser.authenticated)
        {
            // Show Leaderboard
            PlayGamesPlatform.Instance.ShowLeaderboardUI(GPGSIds.leaderboard_leaderboard);
        }
        else
        {
            // not logged in cannot see leaderboard
        }
    }

    //
    // push score to leaderboard
    // @param score - new date to write
    //
    public void PushScore(int score)
    {
        if (PlayGamesPlatform.Instance.localUser.authenticated)
        {
            // Update progress
            PlayGamesPlatform.Instance.ReportScore(score, GPGSIds.leaderboard_leaderboard,
                (bool success) => {
                    Debug.Log("Leaderboard update success: " + success);
                    // Runs whether or not the report succeeded, so BestScore and the label show
                    // this score even when the service rejected it.
                    SingletonComponent<Controller>.Instance.BestScore = score;
                    SingletonComponent<Objects>.Instance.Main_Score.GetComponent<TextMeshProUGUI>().text = "Best Score: " + score;
                });
        }
    }


    //
    // get user's best score from promotion history
    //
    public void GetUserScore()
    {

        if (PlayGamesPlatform.Instance.localUser.authenticated)
        {
            // Player-centred with one result returns the player's own entry in data.PlayerScore.
            PlayGamesPlatform.Instance.LoadScores(
           GPGSIds.leaderboard_leaderboard, // leaderboard ID
                LeaderboardStart.PlayerCentered,    // leaderboard start timeSpan
                1,  // source maxresult
                LeaderboardCollection.Public,   // leaderboard collection
                LeaderboardTimeSpan.AllTime,    // leaderboard timeSpan
                (data) => {
                    // value is the score's number; formattedValue is display text with separators.
                    // A player with no score on the board has no PlayerScore.
                    if (data.PlayerScore != null)
                    {
                        SingletonComponent<Controller>.Instance.BestScore = Convert.ToInt32(data.PlayerScore.value);
                        SingletonComponent<Objects>.Instance.Main_Score.GetComponent<TextMeshProUGUI>().text = "Best Score: " + data.PlayerScore.value;
                    }
                });
        }
    }

    //
    // success listener for sign in with Google play game service
    // @param success - success flag
    // 
    public void SignInCallback(bool success)
    {
        if (success)
        {
            Debug.Log("(wrestle) Signed in!");
            if (DataIO.ReadDataStr("table") == "true")
            {
                GetUserScore();
            }
            else
            { 
                // The "table" flag is saved before the score push, so a failed push is not retried
                // on the next sign-in.
                DataIO.AddStr("table", "true");
                DataIO.DataSave();
                // First sign-in on this device seeds the leaderboard with 0, which the board keeps
                // only when it holds no better score, then loads the stored best like later
                // sign-ins do.
                PushScore(0);
                GetUserScore();
            }
            // tell UIController to switch image
            SingletonComponent<UIController>.Instance.Login_Status(true);
        }
        else
        {
            // not signed in
            SingletonComponent<UIController>.Instance.Login_Status(false);
        }
        // Status is set on failure too; it marks that a sign-in attempt finished, not that it
        // succeeded.
        Status = true;
    }
}
