/*
 * Runs a two-sided match with a physics ball, either one human against a bot or two humans, and
 * drives the scene through singleton object holders. Start loads the saved options, or writes
 * defaults on first launch. StartOnePlayer or StartTwoPlayer then launch the StartGame coroutine,
 * which spawns the players and ball through SpawnChars and unlocks input through ReleaseChars.
 * Other code reports the end of each rally through RightScores, LeftScores or Out; each starts a
 * coroutine that pauses, respawns and reopens play, or hands off to AfterWins once a side reaches
 * five. All of these coroutines share the readyButton, ReadyGame and stopGame flags, and StopGame
 * ends a match by raising stopGame and stopping the tracked enumerators.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using TMPro;

public class Controller : SingletonComponent<Controller>
{
    /// <summary>
    /// Result of a challenge-mode match: the right side's winning margin, or zero after a loss,
    /// plus five for each rewarded ad claimed through AfterRewarded.
    /// </summary>
    private int score;

    /// <summary>
    /// Points in the current match, reset by StartGame and StopGame. Five on either side ends the
    /// match, unless endless mode is on outside challenge mode.
    /// </summary>
    private int rightScore;
    private int leftScore;

    /// <summary>
    /// Set on every StartOnePlayer or StartTwoPlayer call and cleared once StartGame has shown the
    /// tutorial. The tutorial therefore plays at the start of every match, rematches included, but
    /// never between rallies.
    /// </summary>
    private bool showTutorial;
    /// <summary>
    /// True in one-player mode. RightScores and LeftScores use it to pick the Game value they pass
    /// to AfterScore, while ReMatch and Out read currentGame instead.
    /// </summary>
    private bool onePlayerOrTwo;
    /// <summary>
    /// Raised by StopGame and lowered by StartGame. SpawnChars, the respawn steps of the coroutines
    /// and the WindOperation loop all check it, so nothing is respawned or pushed once the match
    /// has been torn down.
    /// </summary>
    private bool stopGame;
    /// <summary>
    /// Record which prefab SpawnChars picked for each side; the Girl prefab sets the flag to true.
    /// The jump and scoring sounds read these flags to choose their clip indices.
    /// </summary>
    private bool rightWoman;
    private bool leftWoman;

    /// <summary>
    /// Spawn points: each player three units to one side of centre at the same height, and the ball
    /// two units above centre.
    /// </summary>
    private Vector3 rightPlayerPos1 = new Vector3(3f, -1.6f, 0);
    private Vector3 leftPlayerPos1 = new Vector3(-3f, -1.6f, 0);
    private Vector3 ballPosition = new Vector3(0, 2f, 0);

    /// <summary>
    /// Component handles on the spawned players. They are set to null before the objects are
    /// destroyed, so the input handlers and WindOperation skip them while no player exists.
    /// </summary>
    private PlayerSag rightPlayer1;
    private PlayerSol leftPlayer1;

    /// <summary>
    /// Spawned instances owned by this class; each respawn destroys the previous ones before
    /// creating new ones.
    /// </summary>
    private GameObject tempPlayerObjectRight1;
    private GameObject tempPlayerObjectLeft1;
    private GameObject ball;

    /// <summary>
    /// Mode of the running match. ReMatch reads it to restart the same mode, Out passes it to
    /// OutEnum, and ReleaseChars uses it to decide whether to start the bot.
    /// </summary>
    private Game currentGame;
    /// <summary>
    /// Velocity added on each wind tick: eight units along x, positive for the right player and
    /// negative for the left. Both vectors are set in Start.
    /// </summary>
    private Vector2 windRight;
    private Vector2 windLeft;
    /// <summary>
    /// Delay in seconds between wind pushes, set by the wind level inside WindOperation.
    /// </summary>
    private float windSec;

    private TextMeshProUGUI WindText;

    /// <summary>
    /// Read by the ad helpers: a value of 1 makes ads random, and any other value shows them every
    /// time. It is not assigned in this class.
    /// </summary>
    [HideInInspector]
    public int AdStatus;

    [HideInInspector]
    public bool ADS;

    /// <summary>
    /// Gates the input handlers. It is true only from ReleaseChars until the next pause, so taps
    /// during countdowns and score panels do not move the players.
    /// </summary>
    [HideInInspector]
    public bool readyButton;

    /// <summary>
    /// Gates RightScores and LeftScores. SpawnChars sets it, and AfterScore, OutEnum and AfterWins
    /// clear it, so each rally can be scored once.
    /// </summary>
    [HideInInspector]
    public bool ReadyGame;

    /// <summary>
    /// Running total pushed to GPGSController. It grows by each challenge-mode winning margin and
    /// by five for each rewarded ad.
    /// </summary>
    [HideInInspector]
    public int BestScore;

    /// <summary>
    /// When true, a match ends at five even with endless on, and it finishes on the game-end panel
    /// instead of the rematch screen.
    /// </summary>
    [HideInInspector]
    public bool ChallengeMode;

    /// <summary>
    /// Handles kept so the matching coroutines can be stopped. StopGame stops the start,
    /// after-score and out coroutines, and OpenWind and StopWind stop the wind coroutine.
    /// </summary>
    private IEnumerator WindEnumerator;
    private IEnumerator StartGameEnumerator;
    private IEnumerator AfterScoreEnumerator;
    private IEnumerator OutEnumerator;

    /// <summary>
    /// Numeric score labels used in endless mode. Black is the left side in one-player mode and Red
    /// in two-player mode.
    /// </summary>
    private TextMeshProUGUI BlueScore;
    private TextMeshProUGUI RedScore;
    private TextMeshProUGUI BlackScore;   

    /// <summary>
    /// Reports ad status and a new game to ApiCall. It then loads the options if the saved "first"
    /// flag reads "true"; otherwise it writes the flag, the default options and the options UI,
    /// then saves.
    /// </summary>
    private void Start()
    {
        SingletonComponent<ApiCall>.Instance.GetAdStatus();
        SingletonComponent<ApiCall>.Instance.GetNewGame();

        windRight = new Vector2(8f, 0f);
        windLeft = new Vector2(-8f, 0f);

        // This flag is compared with the literal "true" written below, not with bool.ToString(),
        // so the read and the write must stay in step.
        if (DataIO.ReadDataStr("first") == "true")
        {
            ReadOptions();
            if (DataIO.ReadDataStr("country_status") == "false")
            {
                
            }
        }
        else
        {
            DataIO.AddStr("first", "true");
            SetDefaultSettings();
            SingletonComponent<UIController>.Instance.SetOptionsUI();
            DataIO.DataSave();
        }

        // WaitForSeconds uses scaled time, so every coroutine delay passes 1.5 times faster in
        // real time. The 3 s tutorial lasts 2 real seconds, and the 5 s score panel about 3.3.
        Time.timeScale = 1.5f;
        SingletonComponent<Objects>.Instance.VersionName.GetComponent<TextMeshProUGUI>().text = Application.version;

        // Text components are cached once, so scoring and wind updates avoid repeated GetComponent
        // lookups.
        WindText = SingletonComponent<Objects>.Instance.Wind.GetComponent<TextMeshProUGUI>();
        BlueScore = SingletonComponent<Objects>.Instance.BlueScore.GetComponent<TextMeshProUGUI>();
        RedScore = SingletonComponent<Objects>.Instance.RedScore.GetComponent<TextMeshProUGUI>();
        BlackScore = SingletonComponent<Objects>.Instance.BlackScore.GetComponent<TextMeshProUGUI>();
        // Assigned here without being started, so StopWind and OpenWind have an enumerator to pass
        // to StopCoroutine before any wind has run.
        WindEnumerator = WindOperation(WindLevel.Level1, WindDirection.Right);
    }

    /// <summary>
    /// Right-side input handlers: button 1 maps to PressRight and button 2 to PressLeft on the
    /// right player. Calls are dropped while readyButton is false or no player exists.
    /// BotController.Pressing is set on every press and release regardless, so the bot sees the
    /// human's state even during countdowns.
    /// </summary>
    public void RightPress1()
    {
        if (readyButton && rightPlayer1 != null)
        {
            rightPlayer1.PressRight();
        }
        SingletonComponent<BotController>.Instance.Pressing = true;
    }
    public void RightRelease1()
    {
        if (readyButton && rightPlayer1 != null)
        {
            rightPlayer1.ReleaseRight();
        }
        SingletonComponent<BotController>.Instance.Pressing = false;
    }
    public void RightPress2()
    {
        if (readyButton && rightPlayer1 != null)
        {
            rightPlayer1.PressLeft();
        }
        SingletonComponent<BotController>.Instance.Pressing = true;
    }
    public void RightRelease2()
    {
        if (readyButton && rightPlayer1 != null)
        {
            rightPlayer1.ReleaseLeft();
        }
        SingletonComponent<BotController>.Instance.Pressing = false;
    }
    /// <summary>
    /// Left-side handlers for two-player mode: button 1 maps to PressLeft and button 2 to
    /// PressRight. Unlike the right-side handlers, they do not touch the bot.
    /// </summary>
    public void LeftPress1()
    {
        if (readyButton && leftPlayer1 != null)
        {
            leftPlayer1.PressLeft();
        }
    }
    public void LeftRelease1()
    {
        if (readyButton && leftPlayer1 != null)
        {
            leftPlayer1.ReleaseLeft();
        }
    }
    public void LeftPress2()
    {
        if (readyButton && leftPlayer1 != null)
        {
            leftPlayer1.PressRight();
        }
    }
    public void LeftRelease2()
    {
        if (readyButton && leftPlayer1 != null)
        {
            leftPlayer1.ReleaseRight();
        }
    }

    /// <summary>
    /// Wipes all PlayerPrefs, then stores music, sound effects and ice level as on and endless and
    /// wind as off. The values go both to DataIO and to the static Options.
    /// </summary>
    public void SetDefaultSettings()
    {
        PlayerPrefs.DeleteAll();
        // Values are saved through bool.ToString(), so the stored text is "True" or "False";
        // ReadOptions compares against exactly that text.
        DataIO.AddStr(Option.music.ToString(), true.ToString());
        DataIO.AddStr(Option.soundeffect.ToString(), true.ToString());
        DataIO.AddStr(Option.icelevel.ToString(), true.ToString());

        DataIO.AddStr(Option.endless.ToString(), false.ToString());
        DataIO.AddStr(Option.wind.ToString(), false.ToString());

        DataIO.DataSave();

        Options.Music = true;
        Options.SoundEffect = true;
        Options.IceLevel = true;
        Options.Endless = false;
        Options.Wind = false;
    }

    /// <summary>
    /// An option is true only if its stored string equals "True"; a missing key or any other text
    /// reads as false. Music starts on audio source 0 when it is enabled.
    /// </summary>
    public void ReadOptions()
    {
        if (DataIO.ReadDataStr(Option.music.ToString()) == true.ToString())
        {
            Options.Music = true;
        } else
        {
            Options.Music = false;
        }
        if (DataIO.ReadDataStr(Option.soundeffect.ToString()) == true.ToString())
        {
            Options.SoundEffect = true;
        } else
        {
            Options.SoundEffect = false;
        }
        if (DataIO.ReadDataStr(Option.icelevel.ToString()) == true.ToString())
        {
            Options.IceLevel = true;
        } else
        {
            Options.IceLevel = false;
        }
        if (DataIO.ReadDataStr(Option.endless.ToString()) == true.ToString())
        {
            Options.Endless = true;
        } else
        {
            Options.Endless = false;
        }
        if (DataIO.ReadDataStr(Option.wind.ToString()) == true.ToString())
        {
            Options.Wind = true;
        } else
        {
            Options.Wind = false;
        }
        if (Options.Music)
        {
            SingletonComponent<Objects>.Instance.Audios[0].Play();
        }
    }

    /// <summary>
    /// Saves the current Options and brings the music source in line. The source is started only if
    /// it is not already playing and stopped only if it is playing, so toggling other options does
    /// not restart the track.
    /// </summary>
    public void WriteOptions()
    {
        DataIO.AddStr(Option.music.ToString(), Options.Music.ToString());
        DataIO.AddStr(Option.soundeffect.ToString(), Options.SoundEffect.ToString());
        DataIO.AddStr(Option.icelevel.ToString(), Options.IceLevel.ToString());
        DataIO.AddStr(Option.endless.ToString(), Options.Endless.ToString());
        DataIO.AddStr(Option.wind.ToString(), Options.Wind.ToString());
        DataIO.DataSave();

        if (Options.Music)
        {
            if (!SingletonComponent<Objects>.Instance.Audios[0].isPlaying)
            {
                SingletonComponent<Objects>.Instance.Audios[0].Play();
            }
        } else
        {
            if (SingletonComponent<Objects>.Instance.Audios[0].isPlaying)
            {
                SingletonComponent<Objects>.Instance.Audios[0].Stop();
            }
        }
    }
    /// <summary>
    /// Both entry points record the mode, re-arm the tutorial, clear the HUD and start StartGame.
    /// The enumerator is kept so StopGame can cancel the match mid-countdown.
    /// </summary>
    public void StartOnePlayer()
    {
        OpenPassiveStars();
        currentGame = Game.OnePlayer;
        showTutorial = true;
        onePlayerOrTwo = true;
        ClearScreen();
        StartGameEnumerator = StartGame(Game.OnePlayer);
        StartCoroutine(StartGameEnumerator);
    }
    public void StartTwoPlayer()
    {
        OpenPassiveStars();
        currentGame = Game.TwoPlayer;
        showTutorial = true;
        onePlayerOrTwo = false;
        ClearScreen();
        StartGameEnumerator = StartGame(Game.TwoPlayer);
        StartCoroutine(StartGameEnumerator);
    }

    /// <summary>
    /// AfterWins hides UpBack when a non-challenge match ends, so it is shown again here before the
    /// same mode restarts.
    /// </summary>
    public void ReMatch()
    {
        SingletonComponent<Objects>.Instance.UpBack.SetActive(true);
        if (currentGame == Game.OnePlayer)
        {
            StartOnePlayer();
        }  else
        {
            StartTwoPlayer();
        }
    }

    /// <summary>
    /// Ends the current match from any state. It hides the castles and the native ad, blocks input,
    /// cancels the tracked coroutines and the wind, clears the HUD and stops the applause.
    /// </summary>
    public void StopGame()
    {
        SingletonComponent<Objects>.Instance.BlueCastle.SetActive(false);
        SingletonComponent<Objects>.Instance.RedCastle.SetActive(false);
        SingletonComponent<Objects>.Instance.BlackCastle.SetActive(false);
        AdsController.ShowNativeAd = false;
        AdsController.NativeAdGizle();
        // Raised before the coroutines are stopped, so any coroutine still running sees it and
        // skips respawning; the wind loop also exits on its next pass.
        stopGame = true;
        readyButton = false;
        if(StartGameEnumerator != null) {
            StopCoroutine(StartGameEnumerator);
        } 
        if(AfterScoreEnumerator != null) {
            StopCoroutine(AfterScoreEnumerator);
        }
        if(OutEnumerator != null) {
            StopCoroutine(OutEnumerator);
        }
        StopWind();
        ClearScreen(); 
        StopApplause();
        // Both scores are zeroed here, so a caller that needs the final score, such as AfterWins,
        // must read it before calling StopGame.
        if (tempPlayerObjectRight1 != null || tempPlayerObjectLeft1 != null)
        {
            rightScore = 0;
            leftScore = 0;
            rightPlayer1 = null;
            leftPlayer1 = null;
            SingletonComponent<BotController>.Instance.Pressing = false;
            SingletonComponent<BotController>.Instance.StopBot();
            // DestroyImmediate removes the objects at once rather than at the end of the frame, so
            // they are already gone for any later code in the same frame.
            DestroyImmediate(tempPlayerObjectRight1);
            DestroyImmediate(tempPlayerObjectLeft1);
            DestroyImmediate(ball);
            
        }
             
    }

    /// <summary>
    /// Called when a rally ends without a point. The stored handle lets StopGame cancel the out
    /// sequence.
    /// </summary>
    public void Out()
    {  
        OutEnumerator = OutEnum(currentGame);
        StartCoroutine(OutEnumerator);    
    }

    /// <summary>
    /// Hides every HUD element used during a match: castles, buttons, all fifteen star icons,
    /// panels, win screens, wind and score labels, and star effects.
    /// </summary>
    public void ClearScreen()
    {
        SingletonComponent<Objects>.Instance.Out.SetActive(false);
        SingletonComponent<Objects>.Instance.BlueCastle.SetActive(false);
        SingletonComponent<Objects>.Instance.RedCastle.SetActive(false);
        SingletonComponent<Objects>.Instance.BlackCastle.SetActive(false);
        SingletonComponent<Objects>.Instance.RightButton1.SetActive(false);
        SingletonComponent<Objects>.Instance.LeftButton1.SetActive(false);
        SingletonComponent<Objects>.Instance.RightButton2.SetActive(false);
        SingletonComponent<Objects>.Instance.LeftButton2.SetActive(false);

        SingletonComponent<Objects>.Instance.RightStarOne.SetActive(false);
        SingletonComponent<Objects>.Instance.RightStarTwo.SetActive(false);
        SingletonComponent<Objects>.Instance.RightStarThree.SetActive(false);
        SingletonComponent<Objects>.Instance.RightStarFour.SetActive(false);
        SingletonComponent<Objects>.Instance.RightStarFive.SetActive(false);

        SingletonComponent<Objects>.Instance.LeftStarOne.SetActive(false);
        SingletonComponent<Objects>.Instance.LeftStarTwo.SetActive(false);
        SingletonComponent<Objects>.Instance.LeftStarThree.SetActive(false);
        SingletonComponent<Objects>.Instance.LeftStarFour.SetActive(false);
        SingletonComponent<Objects>.Instance.LeftStarFive.SetActive(false);

        SingletonComponent<Objects>.Instance.BlackStarOne.SetActive(false);
        SingletonComponent<Objects>.Instance.BlackStarTwo.SetActive(false);
        SingletonComponent<Objects>.Instance.BlackStarThree.SetActive(false);
        SingletonComponent<Objects>.Instance.BlackStarFour.SetActive(false);
        SingletonComponent<Objects>.Instance.BlackStarFive.SetActive(false);

        SingletonComponent<Objects>.Instance.Tutorial.SetActive(false);
        SingletonComponent<Objects>.Instance.Ready.SetActive(false);
        SingletonComponent<Objects>.Instance.Play.SetActive(false);
        SingletonComponent<Objects>.Instance.Red.SetActive(false);
        SingletonComponent<Objects>.Instance.RedScores.SetActive(false);
        SingletonComponent<Objects>.Instance.Blue.SetActive(false);
        SingletonComponent<Objects>.Instance.BlueScores.SetActive(false);
        SingletonComponent<Objects>.Instance.Black.SetActive(false);
        SingletonComponent<Objects>.Instance.BlackScores.SetActive(false);
        SingletonComponent<Objects>.Instance.RedWins.SetActive(false);
        SingletonComponent<Objects>.Instance.BlueWins.SetActive(false);
        SingletonComponent<Objects>.Instance.BlackWins.SetActive(false);
        SingletonComponent<Objects>.Instance.RedWinsText.SetActive(false);
        SingletonComponent<Objects>.Instance.BlueWinsText.SetActive(false);
        SingletonComponent<Objects>.Instance.BlackWinsText.SetActive(false);

        SingletonComponent<Objects>.Instance.DownBack.SetActive(false);
        SingletonComponent<Objects>.Instance.Rematch.SetActive(false);

        SingletonComponent<Objects>.Instance.Wind.SetActive(false);

        SingletonComponent<Objects>.Instance.BlueScore.SetActive(false);
        SingletonComponent<Objects>.Instance.RedScore.SetActive(false);
        SingletonComponent<Objects>.Instance.BlackScore.SetActive(false);

        SingletonComponent<Objects>.Instance.BlueStarEffect.SetActive(false);
        SingletonComponent<Objects>.Instance.RedStarEffect.SetActive(false);
        SingletonComponent<Objects>.Instance.BlackStarEffect.SetActive(false);

        // The blue and black effect arrays are indexed with the red array's length, so both must
        // hold at least as many entries as RedStarEffects.
        for (int i = 0; i < SingletonComponent<Objects>.Instance.RedStarEffects.Length; i++)
        {
            SingletonComponent<Objects>.Instance.RedStarEffects[i].SetActive(false);
            SingletonComponent<Objects>.Instance.BlueStarEffects[i].SetActive(false);
            SingletonComponent<Objects>.Instance.BlackStarEffects[i].SetActive(false);
        }

    }
    /// <summary>
    /// Turns off only the star icons and effects, leaving panels and labels as they are. The star
    /// methods call it when a score falls outside 1 to 5.
    /// </summary>
    public void AllStartOff()
    {
        for (int i = 0; i < SingletonComponent<Objects>.Instance.RedStarEffects.Length; i++)
        {
            SingletonComponent<Objects>.Instance.RedStarEffects[i].SetActive(false);
            SingletonComponent<Objects>.Instance.BlueStarEffects[i].SetActive(false);
            SingletonComponent<Objects>.Instance.BlackStarEffects[i].SetActive(false);
        }
        SingletonComponent<Objects>.Instance.RightStarOne.SetActive(false);
        SingletonComponent<Objects>.Instance.RightStarTwo.SetActive(false);
        SingletonComponent<Objects>.Instance.RightStarThree.SetActive(false);
        SingletonComponent<Objects>.Instance.RightStarFour.SetActive(false);
        SingletonComponent<Objects>.Instance.RightStarFive.SetActive(false);
        SingletonComponent<Objects>.Instance.LeftStarOne.SetActive(false);
        SingletonComponent<Objects>.Instance.LeftStarTwo.SetActive(false);
        SingletonComponent<Objects>.Instance.LeftStarThree.SetActive(false);
        SingletonComponent<Objects>.Instance.LeftStarFour.SetActive(false);
        SingletonComponent<Objects>.Instance.LeftStarFive.SetActive(false);
        SingletonComponent<Objects>.Instance.BlackStarOne.SetActive(false);
        SingletonComponent<Objects>.Instance.BlackStarTwo.SetActive(false);
        SingletonComponent<Objects>.Instance.BlackStarThree.SetActive(false);
        SingletonComponent<Objects>.Instance.BlackStarFour.SetActive(false);
        SingletonComponent<Objects>.Instance.BlackStarFive.SetActive(false);

        SingletonComponent<Objects>.Instance.BlueStarEffect.SetActive(false);
        SingletonComponent<Objects>.Instance.RedStarEffect.SetActive(false);
        SingletonComponent<Objects>.Instance.BlackStarEffect.SetActive(false);

    }
    /// <summary>
    /// Shows the empty star slots on both sides. The loop uses the right array's length, so the
    /// left array must be at least as long.
    /// </summary>
    public void OpenPassiveStars()
    {
        for (int i = 0; i < SingletonComponent<Objects>.Instance.RightPassiveStars.Length; i++)
        {
            SingletonComponent<Objects>.Instance.RightPassiveStars[i].SetActive(true);
            SingletonComponent<Objects>.Instance.LeftPassiveStars[i].SetActive(true);
        }
    }
    public void ClosePassiveStars()
    {
        for (int i = 0; i < SingletonComponent<Objects>.Instance.RightPassiveStars.Length; i++)
        {
            SingletonComponent<Objects>.Instance.RightPassiveStars[i].SetActive(false);
            SingletonComponent<Objects>.Instance.LeftPassiveStars[i].SetActive(false);
        }
    }
    /// <summary>
    /// Gives the right (blue) side a point, but only while ReadyGame is true. AfterScore clears
    /// ReadyGame before its first yield, inside this same call, so a second report in the same
    /// frame does not score again.
    /// </summary>
    public void RightScores()
    {
        if (ReadyGame)
        {
            // The voice played here is the left side's, chosen by leftWoman.
            PlayAyyLeft();
            rightScore += 1;
            IncreaseRightStars();
            BlueScore.text = rightScore.ToString();
            if (onePlayerOrTwo)
            {
                AfterScoreEnumerator = AfterScore(Player.right, Game.OnePlayer);
                StartCoroutine(AfterScoreEnumerator);
            } else
            {
                AfterScoreEnumerator = AfterScore(Player.right, Game.TwoPlayer);
                StartCoroutine(AfterScoreEnumerator);
            }
        }
    }
    /// <summary>
    /// Gives the left side a point. Both the Red and Black labels receive the value, because only
    /// the one that matches the mode is visible.
    /// </summary>
    public void LeftScores() 
    {
        if (ReadyGame)
        {
            // Plays the right side's voice, chosen by rightWoman.
            PlayAyyRight();
            leftScore += 1;
            RedScore.text = leftScore.ToString();
            BlackScore.text = leftScore.ToString();
            if (onePlayerOrTwo)
            {
                IncreaseLeftStars(Game.OnePlayer);
                AfterScoreEnumerator = AfterScore(Player.left, Game.OnePlayer);
                StartCoroutine(AfterScoreEnumerator);
            }
            else
            {
                IncreaseLeftStars(Game.TwoPlayer);
                AfterScoreEnumerator = AfterScore(Player.left, Game.TwoPlayer);
                StartCoroutine(AfterScoreEnumerator);
            }
        }
    }

    /// <summary>
    /// When stars are in use (endless off, or challenge mode), the score picks the star and effect
    /// to light; for example, a score of 3 lights RightStarThree and BlueStarEffects[2]. A score
    /// outside 1 to 5 clears all stars instead. In endless mode the single BlueStarEffect plays on
    /// every point.
    /// </summary>
    public void IncreaseRightStars()
    {
        if (!Options.Endless || ChallengeMode)
        {
            switch (rightScore)
            {
                case 1:
                    SingletonComponent<Objects>.Instance.RightStarOne.SetActive(true);
                    SingletonComponent<Objects>.Instance.BlueStarEffects[0].SetActive(true);
                    break;

                case 2:
                    SingletonComponent<Objects>.Instance.RightStarTwo.SetActive(true);
                    SingletonComponent<Objects>.Instance.BlueStarEffects[1].SetActive(true);
                    break;

                case 3:
                    SingletonComponent<Objects>.Instance.RightStarThree.SetActive(true);
                    SingletonComponent<Objects>.Instance.BlueStarEffects[2].SetActive(true);
                    break;

                case 4:
                    SingletonComponent<Objects>.Instance.RightStarFour.SetActive(true);
                    SingletonComponent<Objects>.Instance.BlueStarEffects[3].SetActive(true);
                    break;

                case 5:
                    SingletonComponent<Objects>.Instance.RightStarFive.SetActive(true);
                    SingletonComponent<Objects>.Instance.BlueStarEffects[4].SetActive(true);
                    break;

                default:
                    AllStartOff();
                    break;
            }
        } else
        {
            SingletonComponent<Objects>.Instance.BlueStarEffect.SetActive(true);
        }
    }

    /// <summary>
    /// Uses the same scheme as the right side, but one-player mode uses the black star set and
    /// two-player mode uses the left star row with the red effects. Each effect array needs at
    /// least five entries.
    /// </summary>
    public void IncreaseLeftStars(Game game)
    {
        if (!Options.Endless || ChallengeMode)
        {
            if (game == Game.OnePlayer)
            {
                switch (leftScore)
                {
                    case 1:
                        SingletonComponent<Objects>.Instance.BlackStarOne.SetActive(true);
                        SingletonComponent<Objects>.Instance.BlackStarEffects[0].SetActive(true);
                        break;

                    case 2:
                        SingletonComponent<Objects>.Instance.BlackStarTwo.SetActive(true);
                        SingletonComponent<Objects>.Instance.BlackStarEffects[1].SetActive(true);
                        break;

                    case 3:
                        SingletonComponent<Objects>.Instance.BlackStarThree.SetActive(true);
                        SingletonComponent<Objects>.Instance.BlackStarEffects[2].SetActive(true);
                        break;

                    case 4:
                        SingletonComponent<Objects>.Instance.BlackStarFour.SetActive(true);
                        SingletonComponent<Objects>.Instance.BlackStarEffects[3].SetActive(true);
                        break;

                    case 5:
                        SingletonComponent<Objects>.Instance.BlackStarFive.SetActive(true);
                        SingletonComponent<Objects>.Instance.BlackStarEffects[4].SetActive(true);
                        break;

                    default:
                        AllStartOff();
                        break;
                }
            }
            else
            {
                switch (leftScore)
                {
                    case 1:
                        SingletonComponent<Objects>.Instance.LeftStarOne.SetActive(true);
                        SingletonComponent<Objects>.Instance.RedStarEffects[0].SetActive(true);
                        break;

                    case 2:
                        SingletonComponent<Objects>.Instance.LeftStarTwo.SetActive(true);
                        SingletonComponent<Objects>.Instance.RedStarEffects[1].SetActive(true);
                        break;

                    case 3:
                        SingletonComponent<Objects>.Instance.LeftStarThree.SetActive(true);
                        SingletonComponent<Objects>.Instance.RedStarEffects[2].SetActive(true);
                        break;

                    case 4:
                        SingletonComponent<Objects>.Instance.LeftStarFour.SetActive(true);
                        SingletonComponent<Objects>.Instance.RedStarEffects[3].SetActive(true);
                        break;

                    case 5:
                        SingletonComponent<Objects>.Instance.LeftStarFive.SetActive(true);
                        SingletonComponent<Objects>.Instance.RedStarEffects[4].SetActive(true);
                        break;

                    default:
                        AllStartOff();
                        break;
                }
            }
        } else
        {
            if (game == Game.OnePlayer)
            {
                SingletonComponent<Objects>.Instance.BlackStarEffect.SetActive(true);
            } else
            {
                SingletonComponent<Objects>.Instance.RedStarEffect.SetActive(true);
            }
        }

    }

    /// <summary>
    /// Resets a rally: it destroys the previous ball and players, stops the bot, shows the castles
    /// for the mode and spawns fresh players and a ball. It does nothing once stopGame is set.
    /// </summary>
    public void SpawnChars(Game game)
    {
        if (!stopGame)
        {
            // The references are cleared before the objects are destroyed, so the input handlers
            // and the wind loop stop using them.
            rightPlayer1 = null;
            leftPlayer1 = null;
            DestroyImmediate(ball);
            SingletonComponent<BotController>.Instance.StopBot();
            DestroyImmediate(tempPlayerObjectRight1);
            DestroyImmediate(tempPlayerObjectLeft1);
            if (game == Game.OnePlayer)
            {
                SingletonComponent<Objects>.Instance.BlueCastle.SetActive(true);
                SingletonComponent<Objects>.Instance.RedCastle.SetActive(false);
                SingletonComponent<Objects>.Instance.BlackCastle.SetActive(true);

                // Random.Range with int arguments excludes the upper bound, so the roll is 0 to 9.
                // Rolls 0 to 5 (six of ten, 60%) spawn the plain prefab and 6 to 9 (40%) the Girl
                // prefab. Each side rolls on its own.
                int TempRandom = UnityEngine.Random.Range(0, 10);
                if (TempRandom < 6)
                {
                    tempPlayerObjectRight1 = Instantiate(SingletonComponent<Objects>.Instance.BluePlayer, rightPlayerPos1, Quaternion.identity);
                    rightWoman = false;
                }
                else
                {
                    tempPlayerObjectRight1 = Instantiate(SingletonComponent<Objects>.Instance.BluePlayerGirl, rightPlayerPos1, Quaternion.identity);
                    rightWoman = true;
                }

                TempRandom = UnityEngine.Random.Range(0, 10);
                if (TempRandom < 6)
                {
                    tempPlayerObjectLeft1 = Instantiate(SingletonComponent<Objects>.Instance.BlackPlayer, leftPlayerPos1, Quaternion.identity);
                    leftWoman = false;
                }
                else
                {
                    tempPlayerObjectLeft1 = Instantiate(SingletonComponent<Objects>.Instance.BlackPlayerGirl, leftPlayerPos1, Quaternion.identity);
                    leftWoman = true;
                }
            }
            else
            {
                SingletonComponent<Objects>.Instance.BlueCastle.SetActive(true);
                SingletonComponent<Objects>.Instance.RedCastle.SetActive(true);
                SingletonComponent<Objects>.Instance.BlackCastle.SetActive(false);

                int TempRandom = UnityEngine.Random.Range(0, 10);
                if (TempRandom < 6)
                {
                    tempPlayerObjectRight1 = Instantiate(SingletonComponent<Objects>.Instance.BluePlayer, rightPlayerPos1, Quaternion.identity);
                    rightWoman = false;
                }
                else
                {
                    tempPlayerObjectRight1 = Instantiate(SingletonComponent<Objects>.Instance.BluePlayerGirl, rightPlayerPos1, Quaternion.identity);
                    rightWoman = true;
                }

                TempRandom = UnityEngine.Random.Range(0, 10);
                if (TempRandom < 6)
                {
                    tempPlayerObjectLeft1 = Instantiate(SingletonComponent<Objects>.Instance.RedPlayer, leftPlayerPos1, Quaternion.identity);
                    leftWoman = false;
                }
                else
                {
                    tempPlayerObjectLeft1 = Instantiate(SingletonComponent<Objects>.Instance.RedPlayerGirl, leftPlayerPos1, Quaternion.identity);
                    leftWoman = true;
                }
            }

            ball = Instantiate(SingletonComponent<Objects>.Instance.Ball, ballPosition, Quaternion.identity);
            // The ball is spawned kinematic, so it hangs at its start point through the Ready and
            // Play countdown until ReleaseChars turns its physics on.
            ball.GetComponent<Rigidbody2D>().isKinematic = true;

            rightPlayer1 = tempPlayerObjectRight1.GetComponent<PlayerSag>();
            leftPlayer1 = tempPlayerObjectLeft1.GetComponent<PlayerSol>();

            // The bot is handed the left player in both modes, but ReleaseChars starts it only in
            // one-player mode.
            SingletonComponent<BotController>.Instance.Player = leftPlayer1;

            // ReadyGame turns on here, while input stays blocked until ReleaseChars sets
            // readyButton.
            ReadyGame = true;
        }
    }
    /// <summary>
    /// Ends the countdown: it enables input, starts the bot in one-player mode and lets the ball
    /// fall. It needs a ball already spawned by SpawnChars.
    /// </summary>
    public void ReleaseChars()
    {
        readyButton = true;
        if(currentGame == Game.OnePlayer)
        {
            SingletonComponent<BotController>.Instance.StartBot();
        }
        ball.GetComponent<Rigidbody2D>().isKinematic = false;
    }
    public void OpenMap()
    {
        
    }
    /// <summary>
    /// Rolls a strength from 0 to 4 and a direction of 0 or 1, stops the running wind coroutine and
    /// starts a new one. The number of arrows in the label equals the level: a strength roll of 2
    /// with direction 1 gives "&gt;&gt;&gt; WIND" and Level3 to the right, pushing every 0.3 s.
    /// </summary>
    public void OpenWind()
    {
        int TempRan = Random.Range(0, 5);
        int TempRan2 = Random.Range(0, 2);

        if (TempRan == 0)
        {
            if (TempRan2 == 0)
            {
                // Stopping the old coroutine first keeps a single wind coroutine running;
                // otherwise every rally would add another pusher.
                StopCoroutine(WindEnumerator);
                WindText.text = "< WIND";
                WindEnumerator = WindOperation(WindLevel.Level1, WindDirection.Left);
                StartCoroutine(WindEnumerator);
            }
            else
            {
                StopCoroutine(WindEnumerator);
                WindText.text = "> WIND";
                WindEnumerator = WindOperation(WindLevel.Level1, WindDirection.Right);
                StartCoroutine(WindEnumerator);
            }
        }
        if (TempRan == 1)
        {
            if (TempRan2 == 0)
            {
                StopCoroutine(WindEnumerator);
                WindText.text = "<< WIND";
                WindEnumerator = WindOperation(WindLevel.Level2, WindDirection.Left);
                StartCoroutine(WindEnumerator);
            }
            else
            {
                StopCoroutine(WindEnumerator);
                WindText.text = ">> WIND";
                WindEnumerator = WindOperation(WindLevel.Level2, WindDirection.Right);
                StartCoroutine(WindEnumerator);
            }
        }
        if (TempRan == 2)
        {
            if (TempRan2 == 0)
            {
                StopCoroutine(WindEnumerator);
                WindText.text = "<<< WIND";
                WindEnumerator = WindOperation(WindLevel.Level3, WindDirection.Left);
                StartCoroutine(WindEnumerator);
            }
            else
            {
                StopCoroutine(WindEnumerator);
                WindText.text = ">>> WIND";
                WindEnumerator = WindOperation(WindLevel.Level3, WindDirection.Right);
                StartCoroutine(WindEnumerator);
            }
        }
        if (TempRan == 3)
        {
            if (TempRan2 == 0)
            {
                StopCoroutine(WindEnumerator);
                WindText.text = "<<<< WIND";
                WindEnumerator = WindOperation(WindLevel.Level4, WindDirection.Left);
                StartCoroutine(WindEnumerator);
            }
            else
            {
                StopCoroutine(WindEnumerator);
                WindText.text = ">>>> WIND";
                WindEnumerator = WindOperation(WindLevel.Level4, WindDirection.Right);
                StartCoroutine(WindEnumerator);
            }
        }
        if (TempRan == 4)
        {
            if (TempRan2 == 0)
            {
                StopCoroutine(WindEnumerator);
                WindText.text = "<<<<< WIND";
                WindEnumerator = WindOperation(WindLevel.Level5, WindDirection.Left);
                StartCoroutine(WindEnumerator);
            }
            else
            {
                StopCoroutine(WindEnumerator);
                WindText.text = ">>>>> WIND";
                WindEnumerator = WindOperation(WindLevel.Level5, WindDirection.Right);
                StartCoroutine(WindEnumerator);
            }
        }

    }
    /// <summary>
    /// Stops the wind coroutine at once, rather than waiting for its loop to notice stopGame.
    /// </summary>
    public void StopWind()
    {
        StopCoroutine(WindEnumerator);
    }
    /// <summary>
    /// With AdStatus 1, an interstitial is shown when the 0 to 9 roll is below 3, a 30% chance;
    /// with any other status it is requested every time. The roll is logged to the console.
    /// </summary>
    public void ShowIntertitialAd()
    {
        if(AdStatus == 1){
            int TempRandom = 0;
            TempRandom = Random.Range(0, 10);
            print(TempRandom);
            if(TempRandom < 3){
                AdsController.InsterstitialGoster();
            }
        } else {
            AdsController.InsterstitialGoster();
        }
    }
    /// <summary>
    /// Shows nothing itself; it only sets AdsController.ShowNativeAd. With AdStatus 1 that happens
    /// on a roll below 6 (60%), and with any other status every time.
    /// </summary>
    public void ShowNativeAd()
    {
        if(AdStatus == 1){
            int TempRandom = 0;
            TempRandom = Random.Range(0, 10);
            if(TempRandom < 6){
                AdsController.ShowNativeAd = true;
            }
        } else {
            AdsController.ShowNativeAd = true;
        }

    }
    /// <summary>
    /// Reward for watching the rewarded ad on the game-end panel. It adds five to both score and
    /// BestScore, refreshes the panel texts, hides the button so the reward cannot be claimed again
    /// from this panel, and pushes the new best. For example, a 5-2 win gives a score of 3, which
    /// becomes 8.
    /// </summary>
    public void AfterRewarded()
    {
        score = score + 5;
        BestScore = BestScore + 5;
        SingletonComponent<Objects>.Instance.GameEnd_Score.GetComponent<TextMeshProUGUI>().text = "Your Score: " + score.ToString();
        SingletonComponent<Objects>.Instance.GameEnd_BestScore.GetComponent<TextMeshProUGUI>().text = "Best Score: " + BestScore.ToString();
        SingletonComponent<Objects>.Instance.GameEnd_RewardedAdButton.SetActive(false);
        SingletonComponent<GPGSController>.Instance.PushScore(BestScore);
    }

    // Sounds

    public void PlayJumpRight()
    {
        // Random.Range(6, 8) picks clip 6 or 7 for the Girl variant, and Range(2, 4) picks 2 or 3
        // otherwise.
        if (Options.SoundEffect)
        {
            if (rightWoman)
            {
                int TempRan = Random.Range(6, 8);
                SingletonComponent<Objects>.Instance.Audios[TempRan].Play();
            }
            else
            {
                int TempRan = Random.Range(2, 4);
                SingletonComponent<Objects>.Instance.Audios[TempRan].Play();
            }
        }
    }
    public void PlayJumpLeft()
    {
        if (Options.SoundEffect)
        {
            if (leftWoman)
            {
                int TempRan = Random.Range(6, 8);
                SingletonComponent<Objects>.Instance.Audios[TempRan].Play();
            }
            else
            {
                int TempRan = Random.Range(2, 4);
                SingletonComponent<Objects>.Instance.Audios[TempRan].Play();
            }
        }
    }
    /// <summary>
    /// Reuses the plain jump clips 2 and 3.
    /// </summary>
    public void PlayUI()
    {
        if (Options.SoundEffect)
        {
            int TempRan = Random.Range(2, 4);
            SingletonComponent<Objects>.Instance.Audios[TempRan].Play();
        }
    }
    /// <summary>
    /// Source 1 holds the applause. StopGame calls StopApplause, so a win's applause does not carry
    /// into the next match.
    /// </summary>
    public void PlayApplause()
    {
        if (Options.SoundEffect)
        {
            SingletonComponent<Objects>.Instance.Audios[1].Play();
        }
    }
    public void StopApplause()
    {
        if (SingletonComponent<Objects>.Instance.Audios[1].isPlaying)
        {
            SingletonComponent<Objects>.Instance.Audios[1].Stop();
        }
    }
    /// <summary>
    /// Uses index 9 for the Girl variant and 5 otherwise. Since other sounds use indices 10 and 11,
    /// Audios must hold at least twelve sources.
    /// </summary>
    public void PlayAyyRight()
    {
        if (Options.SoundEffect)
        {
            if (rightWoman)
            {
                SingletonComponent<Objects>.Instance.Audios[9].Play();
            } else
            {
                SingletonComponent<Objects>.Instance.Audios[5].Play();
            }
        }


    }
    public void PlayAyyLeft()
    {
        if (Options.SoundEffect)
        {
            if (leftWoman)
            {
                SingletonComponent<Objects>.Instance.Audios[9].Play();
            }
            else
            {
                SingletonComponent<Objects>.Instance.Audios[5].Play();
            }
        }

    }

    /// <summary>
    /// Source 10, played at the start of every AfterScore.
    /// </summary>
    public void PlayNetSound()
    {
        if (Options.SoundEffect)
        {
            SingletonComponent<Objects>.Instance.Audios[10].Play();
        }
    }

    /// <summary>
    /// Source 11, played by OutEnum.
    /// </summary>
    public void PlayDitSound()
    {
        if (Options.SoundEffect)
        {
            SingletonComponent<Objects>.Instance.Audios[11].Play();
        }
    }

    /// <summary>
    /// Match start sequence. It hides the native ad, removes leftover players, zeroes the scores
    /// and clears stopGame, then sets up the buttons and score display for the mode before the
    /// tutorial, spawn and countdown.
    /// </summary>
    IEnumerator StartGame(Game game)
    {
        AdsController.ShowNativeAd = false;
        AdsController.NativeAdGizle();
        // Destroy takes effect at the end of the frame; SpawnChars replaces these references later
        // in the sequence.
        if(tempPlayerObjectRight1 != null)
        {  Destroy(tempPlayerObjectRight1);}
        if(tempPlayerObjectLeft1 != null)
        {Destroy(tempPlayerObjectLeft1);}
        rightScore = 0;
        leftScore = 0;
        stopGame = false;
        if (game == Game.OnePlayer)
        {
            // One-player mode shows only the right buttons, because the bot drives the left
            // player.
            SingletonComponent<Objects>.Instance.RightButton1.SetActive(true);
            SingletonComponent<Objects>.Instance.RightButton2.SetActive(true);
            SingletonComponent<Objects>.Instance.BlackJump.SetActive(true);
            SingletonComponent<Objects>.Instance.BlueJump.SetActive(true);
            SingletonComponent<Objects>.Instance.RedJump.SetActive(false);
            // Endless mode outside challenge mode uses numeric score labels starting at "0" and
            // hides the star slots; otherwise the stars are used and the labels hidden.
            if (Options.Endless && !ChallengeMode)
            {
                ClosePassiveStars();
                BlackScore.SetText("0");
                BlueScore.SetText("0");
                SingletonComponent<Objects>.Instance.BlackScore.SetActive(true);
                SingletonComponent<Objects>.Instance.BlueScore.SetActive(true);
                SingletonComponent<Objects>.Instance.RedScore.SetActive(false);
            } else
            {
                OpenPassiveStars();
                SingletonComponent<Objects>.Instance.BlackScore.SetActive(false);
                SingletonComponent<Objects>.Instance.BlueScore.SetActive(false);
                SingletonComponent<Objects>.Instance.RedScore.SetActive(false);
            }
            
        }
        else if (game == Game.TwoPlayer)
        {
            SingletonComponent<Objects>.Instance.BlackJump.SetActive(false);
            SingletonComponent<Objects>.Instance.BlueJump.SetActive(true);
            SingletonComponent<Objects>.Instance.RedJump.SetActive(true);
            SingletonComponent<Objects>.Instance.RightButton1.SetActive(true);
            SingletonComponent<Objects>.Instance.LeftButton1.SetActive(true);
            SingletonComponent<Objects>.Instance.RightButton2.SetActive(true);
            SingletonComponent<Objects>.Instance.LeftButton2.SetActive(true);
            // In two-player challenge mode neither branch runs, so the star slots and labels keep
            // the state StartTwoPlayer and ClearScreen left them in.
            if (Options.Endless && !ChallengeMode)
            {
                ClosePassiveStars();
                RedScore.SetText("0");
                BlueScore.SetText("0");
                SingletonComponent<Objects>.Instance.BlackScore.SetActive(false);
                SingletonComponent<Objects>.Instance.BlueScore.SetActive(true);
                SingletonComponent<Objects>.Instance.RedScore.SetActive(true);
            } else if(!Options.Endless && !ChallengeMode){
                OpenPassiveStars();
                SingletonComponent<Objects>.Instance.BlackScore.SetActive(false);
                SingletonComponent<Objects>.Instance.BlueScore.SetActive(false);
                SingletonComponent<Objects>.Instance.RedScore.SetActive(false);
            }
        }

        // The tutorial shows for 3 s of game time, about 2 real seconds at a time scale of 1.5.
        if (showTutorial)
        {
            SingletonComponent<Objects>.Instance.Tutorial.SetActive(true);
            yield return new WaitForSeconds(3f);
            SingletonComponent<Objects>.Instance.Tutorial.SetActive(false);
            showTutorial = false;
        }

        // Ready and Play each show for 1 s; then ReleaseChars unlocks input and the ball.
        SpawnChars(game);
        SingletonComponent<Objects>.Instance.Ready.SetActive(true);
        yield return new WaitForSeconds(1f);
        SingletonComponent<Objects>.Instance.Ready.SetActive(false);
        SingletonComponent<Objects>.Instance.Play.SetActive(true);
        yield return new WaitForSeconds(1f);
        SingletonComponent<Objects>.Instance.Play.SetActive(false);
        ReleaseChars();
        // Here the wind label stays up for 1 s, against 2 s after later rallies.
        if (Options.Wind)
        {
            OpenWind();
            SingletonComponent<Objects>.Instance.Wind.SetActive(true);
            yield return new WaitForSeconds(1f);
            SingletonComponent<Objects>.Instance.Wind.SetActive(false);
        }
    }

    /// <summary>
    /// Sequence after a point: it blocks input and scoring, shows the scoring side's panel for 5 s,
    /// then either ends the match or respawns for the next rally.
    /// </summary>
    IEnumerator AfterScore(Player player, Game game)
    {
        PlayNetSound();
        //Panel Open 
        if (game == Game.OnePlayer)
        {
            if (player == Player.right)
            {
                // Both flags are cleared before the first yield, so they take effect inside the
                // same RightScores or LeftScores call that started this coroutine.
                readyButton = false;
                ReadyGame = false;
                SingletonComponent<Objects>.Instance.Blue.SetActive(true);
                SingletonComponent<Objects>.Instance.BlueScores.SetActive(true);
                // 5 s of game time, about 3.3 real seconds.
                yield return new WaitForSeconds(5f);
                SingletonComponent<Objects>.Instance.Blue.SetActive(false);
                SingletonComponent<Objects>.Instance.BlueScores.SetActive(false);

            }
            else if (player == Player.left)
            {
                readyButton = false;
                ReadyGame = false;
                SingletonComponent<Objects>.Instance.Black.SetActive(true);
                SingletonComponent<Objects>.Instance.BlackScores.SetActive(true);
                yield return new WaitForSeconds(5f);
                SingletonComponent<Objects>.Instance.Black.SetActive(false);
                SingletonComponent<Objects>.Instance.BlackScores.SetActive(false);
            }
        }
        else if (game == Game.TwoPlayer)
        {
            if (player == Player.right)
            {
                readyButton = false;
                ReadyGame = false;
                SingletonComponent<Objects>.Instance.Blue.SetActive(true);
                SingletonComponent<Objects>.Instance.BlueScores.SetActive(true);
                yield return new WaitForSeconds(5f);
                SingletonComponent<Objects>.Instance.Blue.SetActive(false);
                SingletonComponent<Objects>.Instance.BlueScores.SetActive(false);

            }
            else if (player == Player.left)
            {
                readyButton = false;
                ReadyGame = false;
                SingletonComponent<Objects>.Instance.Red.SetActive(true);
                SingletonComponent<Objects>.Instance.RedScores.SetActive(true);
                yield return new WaitForSeconds(5f);
                SingletonComponent<Objects>.Instance.Red.SetActive(false);
                SingletonComponent<Objects>.Instance.RedScores.SetActive(false);
            }
        }

        // Right is tested first, so if both sides somehow reached 5 the right side is declared the
        // winner. In endless mode, outside challenge mode, this branch is skipped and play
        // continues with no upper limit.
        if (rightScore == 5 && (!Options.Endless || ChallengeMode))
        {
            // AfterWins runs as a separate coroutine whose handle is not stored, so the
            // StopCoroutine calls in StopGame do not cancel it.
            StartCoroutine(AfterWins(Player.right, game));
        }
        else if (leftScore == 5 && (!Options.Endless || ChallengeMode))
        {
            StartCoroutine(AfterWins(Player.left, game));
        }
        else
        {
            // An interstitial is considered when the total number of points is a multiple of
            // seven. At 4-3 or 2-5 the total is 7 and ShowIntertitialAd rolls; at 4-2 it is 6 and
            // no ad is considered.
            int totalScore = rightScore + leftScore;
            
            if (totalScore % 7 == 0)
            {
                ShowIntertitialAd();
            }

            // Respawning is skipped once stopGame has been raised.
            if (!stopGame)
            {
                SpawnChars(game);
                SingletonComponent<Objects>.Instance.Ready.SetActive(true);
                yield return new WaitForSeconds(1f);
                SingletonComponent<Objects>.Instance.Ready.SetActive(false);
                SingletonComponent<Objects>.Instance.Play.SetActive(true);
                yield return new WaitForSeconds(1f);
                SingletonComponent<Objects>.Instance.Play.SetActive(false);
                ReleaseChars();
            }

            // Wind is re-rolled for every rally, so its strength and direction change with each
            // point.
            if (Options.Wind)
            {
                OpenWind();
                SingletonComponent<Objects>.Instance.Wind.SetActive(true);
                yield return new WaitForSeconds(2f);
                SingletonComponent<Objects>.Instance.Wind.SetActive(false);
            }
            
        }
    }

    /// <summary>
    /// End of a match. It plays applause, then either shows the winner screen with a rematch button
    /// in normal play, or scores the match and opens the game-end panel in challenge mode. On
    /// either path it removes the ball afterwards.
    /// </summary>
    IEnumerator AfterWins(Player player, Game game)
    {
        PlayApplause();
        if(!ChallengeMode) {
            // UpBack is hidden here and shown again by ReMatch.
            SingletonComponent<Objects>.Instance.UpBack.SetActive(false);
            // The native ad flag is set before the panels are shown; StartGame and StopGame clear
            // it again.
            ShowNativeAd();
            ShowIntertitialAd();
            //Panel Open 
            if (game == Game.OnePlayer)
            {
                if (player == Player.right)
                {
                    readyButton = false;
                    ReadyGame = false;
                    SingletonComponent<Objects>.Instance.BlueWins.SetActive(true);
                    SingletonComponent<Objects>.Instance.BlueWinsText.SetActive(true);
                    SingletonComponent<Objects>.Instance.DownBack.SetActive(true);

                }
                else
                {
                    readyButton = false;
                    ReadyGame = false;
                    SingletonComponent<Objects>.Instance.BlackWins.SetActive(true);
                    SingletonComponent<Objects>.Instance.BlackWinsText.SetActive(true);
                    SingletonComponent<Objects>.Instance.DownBack.SetActive(true);
                }

            }
            else
            {
                if (player == Player.right)
                {
                    readyButton = false;
                    ReadyGame = false;
                    SingletonComponent<Objects>.Instance.BlueWins.SetActive(true);
                    SingletonComponent<Objects>.Instance.BlueWinsText.SetActive(true);
                    SingletonComponent<Objects>.Instance.DownBack.SetActive(true);

                }
                else
                {
                    readyButton = false;
                    ReadyGame = false;
                    SingletonComponent<Objects>.Instance.RedWins.SetActive(true);
                    SingletonComponent<Objects>.Instance.RedWinsText.SetActive(true);
                    SingletonComponent<Objects>.Instance.DownBack.SetActive(true);

                }
            }
            SingletonComponent<Objects>.Instance.Wind.SetActive(false);
            SingletonComponent<Objects>.Instance.Rematch.SetActive(true);
            yield return null;
        } else
        {  
            readyButton = false;
            ReadyGame = false;
            if (player == Player.right)
            {
                SingletonComponent<Objects>.Instance.GameEnd_Status.GetComponent<TextMeshProUGUI>().text = "You WON!";
                // In challenge mode the human plays the right side. A 5-2 win scores 3, which is
                // added to BestScore and pushed; a loss scores 0 and leaves BestScore unchanged
                // and unpushed.
                score = rightScore - leftScore;
                BestScore = BestScore + score;
                SingletonComponent<GPGSController>.Instance.PushScore(BestScore);
            } else
            {
                SingletonComponent<Objects>.Instance.GameEnd_Status.GetComponent<TextMeshProUGUI>().text = "You LOST!";
                score = 0;
            }
            SingletonComponent<Objects>.Instance.GameEnd_Score.GetComponent<TextMeshProUGUI>().text = "Your Score: " + score.ToString();
            // Shown as left score first, then right, for example "Match Score: 2-5" for a
            // right-side 5-2 win.
            SingletonComponent<Objects>.Instance.GameEnd_MatchScore.GetComponent<TextMeshProUGUI>().text = "Match Score: " + leftScore.ToString() + "-" + rightScore.ToString();
            SingletonComponent<Objects>.Instance.GameEnd_BestScore.GetComponent<TextMeshProUGUI>().text = "Best Score: " + BestScore.ToString();
            // Called after the texts are written, because StopGame zeroes both scores.
            StopGame();
            // The rewarded button is shown only when AdsController reports an ad ready.
            if (AdsController.RewardedAdReady())
            {
                SingletonComponent<Objects>.Instance.GameEnd_RewardedAdButton.SetActive(true);
            } else
            {
                SingletonComponent<Objects>.Instance.GameEnd_RewardedAdButton.SetActive(false);
            }
            SingletonComponent<UIController>.Instance.Panel(SingletonComponent<Objects>.Instance.GameEndPanel);
            yield return null;
        }
        // Runs on the frame after the yield. The null check covers the case where StopGame has
        // already destroyed the ball.
        if(ball != null){
            DestroyImmediate(ball); 
        }
         
    }

    /// <summary>
    /// Applies wind until stopGame is raised or the coroutine is stopped. Every level adds the same
    /// eight-unit push and only sets the interval, from 0.5 s at Level1 down to 0.1 s at Level5, so
    /// Level5 pushes five times as often. Left wind pushes only the left player, and right wind
    /// only the right player.
    /// </summary>
    IEnumerator WindOperation(WindLevel level, WindDirection direction)
    {
        while (!stopGame)
        {
            if (level == WindLevel.Level1)
            {   
                 if (direction == WindDirection.Left)
                 {                                      
                     // Players are nulled and respawned between rallies, so both the component and
                     // its body are checked on every pass.
                     if (leftPlayer1 != null)
                     {
                        if (leftPlayer1.BodyRB != null)
                        {
                            leftPlayer1.BodyRB.velocity = leftPlayer1.BodyRB.velocity + windLeft;
                        }
                         
                     }
                 } else
                 {
                     if (rightPlayer1 != null)                    
                     {
                        if (rightPlayer1.BodyRB != null)
                        {
                            rightPlayer1.BodyRB.velocity = rightPlayer1.BodyRB.velocity + windRight;
                        }                                                 
                     }
                 }
                // At a time scale of 1.5 this is about 0.33 real seconds between pushes.
                windSec = 0.5f;
            }
            else if (level == WindLevel.Level2)
            {
                if (direction == WindDirection.Left)
                {
                    if (leftPlayer1 != null)
                    {
                        if (leftPlayer1.BodyRB != null)
                        {
                            leftPlayer1.BodyRB.velocity = leftPlayer1.BodyRB.velocity + windLeft;
                        }
                        
                    }
                } else
                {
                    if (rightPlayer1 != null)
                    {
                        if (rightPlayer1.BodyRB != null)
                        {
                            rightPlayer1.BodyRB.velocity = rightPlayer1.BodyRB.velocity + windRight;
                        }
                        
                    }
                }
                windSec = 0.4f;
            }
            else if (level == WindLevel.Level3)
            {
                if (direction == WindDirection.Left)
                {
                    if (leftPlayer1 != null)
                    {
                        if (leftPlayer1.BodyRB != null)
                        {
                            leftPlayer1.BodyRB.velocity = leftPlayer1.BodyRB.velocity + windLeft;
                        }
                        
                    }
                } else
                {
                    if (rightPlayer1 != null)
                    {
                        if (rightPlayer1.BodyRB != null)
                        {
                            rightPlayer1.BodyRB.velocity = rightPlayer1.BodyRB.velocity + windRight;
                        }
                        
                    }
                }
                windSec = 0.3f;
            }
            else if (level == WindLevel.Level4)
            {
                if (direction == WindDirection.Left)
                {
                    if (leftPlayer1 != null)
                    {
                        if (leftPlayer1.BodyRB != null)
                        {
                            leftPlayer1.BodyRB.velocity = leftPlayer1.BodyRB.velocity + windLeft;
                        }
                        
                    }
                } else
                {
                    if (rightPlayer1 != null)
                    {
                        if (rightPlayer1.BodyRB != null)
                        {
                            rightPlayer1.BodyRB.velocity = rightPlayer1.BodyRB.velocity + windRight;
                        }
                        
                    }
                }
                windSec = 0.2f;
            }
            else if (level == WindLevel.Level5)
            {
                if (direction == WindDirection.Left)
                {
                    if (leftPlayer1 != null)
                    {
                        if (leftPlayer1.BodyRB != null)
                        {
                            leftPlayer1.BodyRB.velocity = leftPlayer1.BodyRB.velocity + windLeft;
                        }
                        
                    }
                } else
                {
                    if (rightPlayer1 != null)
                    {
                        if (rightPlayer1.BodyRB != null)
                        {
                            rightPlayer1.BodyRB.velocity = rightPlayer1.BodyRB.velocity + windRight;
                        }
                        
                    }
                }
                windSec = 0.1f;
            }
            // windSec is set in every level branch; a level that matched no branch would reuse
            // whatever value windSec last held.
            yield return new WaitForSeconds(windSec);
        }
    }

    /// <summary>
    /// Ball-out sequence: it plays the out sound, blocks scoring and shows the Out panel for 2 s.
    /// Unless the match was stopped, it then respawns, counts down and re-rolls the wind.
    /// </summary>
    IEnumerator OutEnum(Game game)
    {
        PlayDitSound();
        // readyButton is left as it is during the Out panel, so input still reaches the existing
        // players until SpawnChars replaces them.
        ReadyGame = false;
        SingletonComponent<Objects>.Instance.Out.SetActive(true);
        yield return new WaitForSeconds(2f);
        SingletonComponent<Objects>.Instance.Out.SetActive(false);
        if (!stopGame)
        {
            SpawnChars(game);
            SingletonComponent<Objects>.Instance.Ready.SetActive(true);
            yield return new WaitForSeconds(1f);
            SingletonComponent<Objects>.Instance.Ready.SetActive(false);
            SingletonComponent<Objects>.Instance.Play.SetActive(true);
            yield return new WaitForSeconds(1f);
            SingletonComponent<Objects>.Instance.Play.SetActive(false);
            ReleaseChars();

        }
        
        // Unlike the wind step in AfterScore, this one also checks stopGame.
        if (Options.Wind && !stopGame)
        {
            OpenWind();
            SingletonComponent<Objects>.Instance.Wind.SetActive(true);
            yield return new WaitForSeconds(2f);
            SingletonComponent<Objects>.Instance.Wind.SetActive(false);
        }

    }
}
