/*
 * Holds the scene's objects, and other components reach them through
 * SingletonComponent<Objects>.Instance. The field names matter: Scene.Load creates, names and
 * places objects by them through reflection. Program.Show walks these public fields to list the
 * active ones.
 */
using UnityEngine;

/// <summary>
/// The scene's references, set in the scene.
/// </summary>
public class Objects : SingletonComponent<Objects>
{
    /// <summary>
    /// UIController.Panel shows the panel passed to it and hides the others among these five.
    /// </summary>
    public GameObject WaitPanel;
    public GameObject MainPanel;
    public GameObject OptionsPanel;
    public GameObject GamePanel;
    public GameObject GameEndPanel;

    /// <summary>
    /// Scene.Load places these under MainPanel. Login_Status shows LoginOn or LoginOff, never both.
    /// ApiCall.GetNewGame turns NewGame on, with its text, only when the server's answer has a
    /// non-empty name.
    /// </summary>
    public GameObject VersionName;
    public GameObject Main_Score;
    public GameObject LoginOn;
    public GameObject LoginOff;
    public GameObject NewGame;

    // One mark for each Option, in the order of the enum, shown while that option is on.
    public GameObject[] OptionMarks;

    /// <summary>
    /// In Scene.Load these hang under an inactive parent. The blue figures carry PlayerSag, and the
    /// red and black ones carry PlayerSol.
    /// </summary>
    public GameObject BluePlayer;
    public GameObject BluePlayerGirl;
    public GameObject BlackPlayer;
    public GameObject BlackPlayerGirl;
    public GameObject RedPlayer;
    public GameObject RedPlayerGirl;
    public GameObject Ball;

    /// <summary>
    /// In Scene.Load, RedCastle and BlackCastle carry LeftCastle, so the ball entering either
    /// scores for the right side.
    /// </summary>
    public GameObject BlueCastle;
    public GameObject RedCastle;
    public GameObject BlackCastle;

    public GameObject RightButton1;
    public GameObject RightButton2;
    public GameObject LeftButton1;
    public GameObject LeftButton2;
    public GameObject BlueJump;
    public GameObject RedJump;
    public GameObject BlackJump;
    public GameObject UpBack;
    public GameObject DownBack;
    public GameObject Tutorial;
    public GameObject Ready;
    public GameObject Play;
    public GameObject Out;
    public GameObject Wind;

    public GameObject BlueScore;
    public GameObject RedScore;
    public GameObject BlackScore;

    public GameObject Blue;
    public GameObject Red;
    public GameObject Black;
    public GameObject BlueScores;
    public GameObject RedScores;
    public GameObject BlackScores;

    public GameObject RightStarOne;
    public GameObject RightStarTwo;
    public GameObject RightStarThree;
    public GameObject RightStarFour;
    public GameObject RightStarFive;
    public GameObject LeftStarOne;
    public GameObject LeftStarTwo;
    public GameObject LeftStarThree;
    public GameObject LeftStarFour;
    public GameObject LeftStarFive;
    public GameObject BlackStarOne;
    public GameObject BlackStarTwo;
    public GameObject BlackStarThree;
    public GameObject BlackStarFour;
    public GameObject BlackStarFive;
    /// <summary>
    /// In Scene.Load, each of these arrays gets five inactive objects.
    /// </summary>
    public GameObject[] RightPassiveStars;
    public GameObject[] LeftPassiveStars;
    public GameObject[] BlueStarEffects;
    public GameObject[] RedStarEffects;
    public GameObject[] BlackStarEffects;
    public GameObject BlueStarEffect;
    public GameObject RedStarEffect;
    public GameObject BlackStarEffect;

    public GameObject BlueWins;
    public GameObject BlueWinsText;
    public GameObject RedWins;
    public GameObject RedWinsText;
    public GameObject BlackWins;
    public GameObject BlackWinsText;
    public GameObject Rematch;

    /// <summary>
    /// Scene.Load moves every field whose name starts with GameEnd_ under GameEndPanel, so renaming
    /// one takes it out of that panel.
    /// </summary>
    public GameObject GameEnd_Status;
    public GameObject GameEnd_Score;
    public GameObject GameEnd_MatchScore;
    public GameObject GameEnd_BestScore;
    public GameObject GameEnd_RewardedAdButton;

    // 0 music, 1 applause, 2-3 jump, 5 cry, 6-7 girl's jump, 9 girl's cry, 10 net, 11 whistle.
    public AudioSource[] Audios;
}
