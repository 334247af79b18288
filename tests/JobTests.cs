using System;
using System.IO;
using System.Linq;
using GooglePlayGames;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

/// <summary>One test for each job of JOBS.md, in its order.</summary>
public class JobTests : GameTest
{
	static void Near(float expected, float actual) => Assert.InRange(actual, expected - 0.5f, expected + 0.5f);

	[Fact]
	public void StartWritesDefaultOptionsOnceAndALaterStartReadsThem()
	{
		Start();
		Assert.Equal(new[] { "True", "True", "True", "False", "False" }, Enum.GetNames(typeof(Option)).Select(o => PlayerPrefs.GetString(o, null)));
		Assert.Equal("1.0", Text(Objects.VersionName));
		UI.SetWind(true);
		Start();
		Assert.True(Options.Music && Options.SoundEffect && Options.IceLevel && !Options.Endless && Options.Wind);
		Assert.True(Objects.Audios[0].isPlaying);
	}

	[Fact]
	public void OptionsScreenShowsAndSavesOptionsAndSwitchesMusic()
	{
		Start();
		Start();
		UI.Panel(Objects.OptionsPanel);
		UI.SetOptionsUI();
		Assert.False(Objects.MainPanel.activeSelf);
		Assert.Equal(new[] { true, true, true, false, false }, Objects.OptionMarks.Select(m => m.activeInHierarchy));
		UI.SetMusic(false);
		Assert.False(Objects.Audios[0].isPlaying);
		Assert.False(Objects.OptionMarks[0].activeSelf);
		UI.SetEndless(true);
		UI.SetMusic(true);
		Assert.True(Objects.Audios[0].isPlaying);
		Start();
		Assert.True(Options.Endless);
	}

	[Fact]
	public void ServerAnswersReachTheGameAndADownServerChangesNothing()
	{
		string api = Directory.CreateDirectory(Path.Combine(Data, "api")).FullName;
		File.WriteAllText(Path.Combine(api, "adstatus.json"), "{\"AdStatus\": 1}");
		File.WriteAllText(Path.Combine(api, "adapi.json"), "{\"US\": true, \"Type\": 7, \"ApiAdmobId\": \"server-id\", \"DifferentAdmobId\": true}");
		File.WriteAllText(Path.Combine(api, "newgame.json"), "{\"Name\": \"Other\"}");
		string address;
		using (var server = new GameServer(api))
		{
			address = server.Address;
			Start(address);
		}
		Assert.Equal(1, Controller.AdStatus);
		Assert.Equal((true, 7, "server-id", true, true), (AdsController.US, AdsController.Type, AdsController.ApiAdmobId, AdsController.DifferentAdmobId, AdsController.AdmobApiReady));
		Host.Frame();
		AdsController.InsterstitialGoster();
		Host.Frame();
		Assert.Contains("AdMob shows interstitial server-id", Output());
		Assert.Equal("New game: Other", Text(Objects.NewGame));
		Assert.True(Objects.NewGame.activeInHierarchy);

		Start(address);
		Assert.Equal(0, Controller.AdStatus);
		Assert.Equal((false, 0, false), (AdsController.US, AdsController.Type, AdsController.AdmobApiReady));
		Assert.False(Objects.NewGame.activeSelf);
		Assert.Contains("ApiCall adstatus failed", Output());
		Play();
		Assert.NotNull(Right);
	}

	[Fact]
	public void OnePlayerMatchShowsTutorialAndCountdownAndTheBotMovesTheBlackFigure()
	{
		Start();
		Controller.StartOnePlayer();
		Assert.True(Objects.Tutorial.activeSelf);
		Host.Wait(3);
		Assert.False(Objects.Tutorial.activeSelf);
		Assert.True(Objects.Ready.activeSelf);
		Host.Wait(1);
		Assert.True(Objects.Play.activeSelf);
		Host.Wait(1);
		Assert.False(Objects.Play.activeSelf);
		Assert.StartsWith("BluePlayer", Right.name);
		Assert.StartsWith("BlackPlayer", Left.name);
		Assert.NotNull(Host.Find("Ball(Clone)"));
		int lifted = -1;
		int lowered = -1;
		for (int frame = 0; frame < 500 && lowered < 0; frame++)
		{
			Host.Frame();
			float angle = Math.Abs(Angle(Left.SolBacak)) + Math.Abs(Angle(Left.SagBacak));
			lifted = lifted < 0 && angle > 80 ? frame : lifted;
			lowered = lifted >= 0 && angle < 1 ? frame : lowered;
		}
		Assert.True(lowered > lifted && lifted >= 0);
	}

	[Fact]
	public void TwoPlayerMatchPutsBlueAgainstRedWithFourButtons()
	{
		Start();
		Play(false);
		Assert.StartsWith("BluePlayer", Right.name);
		Assert.StartsWith("RedPlayer", Left.name);
		Assert.All(new[] { Objects.RightButton1, Objects.RightButton2, Objects.LeftButton1, Objects.LeftButton2, Objects.RedJump }, b => Assert.True(b.activeSelf));
		Assert.False(Objects.BlackJump.activeSelf);
		Controller.LeftPress1();
		Controller.RightPress2();
		Host.Wait(1);
		Near(90, Angle(Left.SagBacak));
		Near(90, Angle(Right.SolBacak));
	}

	[Fact]
	public void KeysLiftTheLegsAndAPressOnTheGroundGivesOneHop()
	{
		Start();
		Play(false);
		Host.Collide(Right.gameObject, Host.Find("Ground"), true);
		Host.Collide(Left.gameObject, Host.Find("Ground"), true);
		Host.Key(KeyCode.I, true);
		Host.Key(KeyCode.U, true);
		Host.Key(KeyCode.Y, true);
		Host.Key(KeyCode.T, true);
		Host.Wait(1);
		Near(-90, Angle(Right.SagBacak));
		Near(90, Angle(Right.SolBacak));
		Near(-90, Angle(Left.SolBacak));
		Near(90, Angle(Left.SagBacak));
		float hop = Right.BodyRB.velocity.y;
		Assert.True(hop > 0 && Left.BodyRB.velocity.y > 0);
		Host.Key(KeyCode.I, false);
		Host.Wait(1);
		Near(0, Angle(Right.SagBacak));
		Assert.Equal(hop, Right.BodyRB.velocity.y);
	}

	[Fact]
	public void ABallInACastleScoresForTheOtherSideAndFiveStarsWin()
	{
		Start();
		Play();
		GameObject figure = Right.gameObject;
		Ball("BlackCastle", 4.9f);
		Assert.True(Objects.RightStarOne.activeSelf && Objects.BlueStarEffects[0].activeSelf && Objects.Blue.activeSelf);
		Host.Wait(0.2f);
		Assert.False(Objects.Blue.activeSelf);
		Assert.True(Objects.Ready.activeSelf);
		Assert.True(figure == null && Right != null);
		Host.Wait(2);
		Ball("BlueCastle");
		Assert.True(Objects.BlackStarOne.activeSelf);
		for (int i = 0; i < 4; i++)
		{
			Ball("BlackCastle");
		}
		Assert.True(Objects.BlueWins.activeSelf && Objects.Rematch.activeSelf);
		Assert.False(Controller.ReadyGame);
	}

	[Fact]
	public void ABallInTheOutZoneShowsOutAndNewFiguresWithNoPoint()
	{
		Start();
		Play();
		GameObject ball = Host.Find("Ball(Clone)");
		Ball("OutZone", 1.9f);
		Assert.True(Objects.Out.activeSelf);
		Host.Wait(0.2f);
		Assert.False(Objects.Out.activeSelf);
		Assert.True(Objects.Ready.activeSelf);
		Assert.True(ball == null);
		Host.Wait(2);
		Assert.True(Controller.ReadyGame && Controller.readyButton);
		Assert.False(Objects.RightStarOne.activeSelf || Objects.BlackStarOne.activeSelf);
		Ball("OutZone", 2.5f);
		Controller.StopGame();
		Host.Wait(3);
		Assert.False(Controller.readyButton);
	}

	[Fact]
	public void EndlessShowsNumbersAndDoesNotEndAtFive()
	{
		Start();
		UI.SetEndless(true);
		Play();
		Assert.Equal("0", Text(Objects.BlueScore));
		Assert.False(Objects.RightPassiveStars[0].activeSelf);
		for (int i = 0; i < 6; i++)
		{
			Ball("BlackCastle");
		}
		Assert.Equal("6", Text(Objects.BlueScore));
		Assert.True(Objects.BlueScore.activeSelf && Objects.BlueStarEffect.activeSelf);
		Assert.False(Objects.RightStarOne.activeSelf || Objects.BlueWins.activeSelf);
		Assert.True(Controller.ReadyGame);
	}

	[Fact]
	public void WindLabelShowsTheWindThatPushesItsSideUntilTheMatchStops()
	{
		Start();
		UI.SetWind(true);
		Play();
		string wind = Text(Objects.Wind);
		Assert.Matches("^(<{1,5}|>{1,5}) WIND$", wind);
		Assert.True(Objects.Wind.activeSelf);
		Rigidbody2D pushed = wind.StartsWith("<") ? Left.BodyRB : Right.BodyRB;
		Rigidbody2D other = wind.StartsWith("<") ? Right.BodyRB : Left.BodyRB;
		Host.Wait(1);
		float first = pushed.velocity.x;
		Host.Wait(1);
		Assert.True(Math.Abs(pushed.velocity.x) > Math.Abs(first) && Math.Sign(first) == (wind.StartsWith("<") ? -1 : 1));
		Assert.Equal(0, other.velocity.x);
		Controller.StopGame();
		float stopped = pushed.velocity.x;
		Host.Wait(1);
		Assert.Equal(stopped, pushed.velocity.x);
	}

	[Fact]
	public void ChallengeEndScreenShowsTheScoresAndTheRewardAddsFiveOnce()
	{
		Start();
		UI.SetChallengeMode(true);
		Play();
		Ball("BlueCastle");
		for (int i = 0; i < 5; i++)
		{
			Ball("BlackCastle");
		}
		Assert.True(Objects.GameEndPanel.activeSelf);
		Assert.Equal(new[] { "You WON!", "Match Score: 1-5", "Your Score: 4", "Best Score: 4" },
			new[] { Objects.GameEnd_Status, Objects.GameEnd_MatchScore, Objects.GameEnd_Score, Objects.GameEnd_BestScore }.Select(Text));
		Assert.True(Objects.GameEnd_RewardedAdButton.activeSelf);
		UI.ShowRewarded();
		Assert.Equal("Your Score: 9", Text(Objects.GameEnd_Score));
		Assert.False(Objects.GameEnd_RewardedAdButton.activeSelf);
		Assert.Null(Right);

		UI.Panel(Objects.GamePanel);
		Play();
		for (int i = 0; i < 5; i++)
		{
			Ball("BlueCastle");
		}
		Assert.Equal(new[] { "You LOST!", "Your Score: 0", "Best Score: 9" },
			new[] { Objects.GameEnd_Status, Objects.GameEnd_Score, Objects.GameEnd_BestScore }.Select(Text));
		Start();
		Assert.Equal("Best Score: 9", Text(Objects.Main_Score));
		UI.SetChallengeMode(true);
		UI.SetEndless(true);
		Play();
		Ball("BlackCastle");
		Assert.True(Objects.RightStarOne.activeSelf);
		for (int i = 0; i < 4; i++)
		{
			Ball("BlackCastle");
		}
		Assert.Equal(new[] { "You WON!", "Best Score: 14" }, new[] { Objects.GameEnd_Status, Objects.GameEnd_BestScore }.Select(Text));
	}

	[Fact]
	public void RematchStartsTheSameMatchAgainAndLeavingClearsTheField()
	{
		Start();
		Play(false);
		for (int i = 0; i < 5; i++)
		{
			Ball("RedCastle");
		}
		Assert.True(Objects.BlueWins.activeSelf);
		Controller.ReMatch();
		Assert.True(Objects.UpBack.activeSelf && Objects.Tutorial.activeSelf);
		Assert.False(Objects.BlueWins.activeSelf || Objects.RightStarOne.activeSelf);
		Host.Wait(5);
		Assert.StartsWith("RedPlayer", Left.name);
		Assert.True(Objects.LeftButton1.activeSelf);
		Controller.StopGame();
		Host.Wait(8);
		Assert.Null(Right);
		Assert.Null(Left);
		Assert.Null(Host.Find("Ball(Clone)"));
		Assert.False(Objects.BlueCastle.activeSelf || Objects.RedCastle.activeSelf || Objects.Ready.activeSelf);
	}

	[Fact]
	public void AdsComeFromTheirNetworksAndOnlyAFinishedRewardedAdPays()
	{
		Start();
		Controller.ShowIntertitialAd();
		Host.Frame();
		Assert.Contains("AdMob shows interstitial", Output());
		Advertisement.Result = ShowResult.Skipped;
		AdsController.Rewarded();
		Assert.Contains("Unity Ads shows rewardedVideo: Skipped", Output());
		Assert.Equal(0, Controller.BestScore);
		Advertisement.Result = ShowResult.Finished;
		AdsController.Rewarded();
		Assert.Equal(5, Controller.BestScore);
		Advertisement.Ready = false;
		AdsController.Rewarded();
		Assert.Contains("AppLovin shows a rewarded ad", Output());
		Assert.Equal(10, Controller.BestScore);
		AppLovin.Ready = false;
		AdsController.Rewarded();
		Assert.Contains("AdColony shows rewarded ad", Output());
		Assert.Equal(15, Controller.BestScore);
	}

	[Fact]
	public void SignInSeedsTheLeaderboardOnceThenLoadsTheBestScore()
	{
		Start();
		Assert.True(Objects.MainPanel.activeSelf && Objects.LoginOn.activeSelf);
		Assert.False(Objects.WaitPanel.activeSelf || Objects.LoginOff.activeSelf);
		Assert.Contains("Leaderboard update success: True", Output());
		Assert.Equal("Best Score: 0", Text(Objects.Main_Score));
		SingletonComponent<GPGSController>.Instance.PushScore(1234);
		Output();
		Start();
		Assert.DoesNotContain("Leaderboard update", Output());
		Assert.Equal("Best Score: 1234", Text(Objects.Main_Score));
		Assert.Equal(1234, Controller.BestScore);
		SingletonComponent<GPGSController>.Instance.OpenLeaderboard();
		Assert.Contains("your best 1,234", Output());
		SingletonComponent<GPGSController>.Instance.Logout();
		SingletonComponent<GPGSController>.Instance.OpenLeaderboard();
		Assert.DoesNotContain("leaderboard", Output());
		PlayGamesPlatform.SignInFails = true;
		SingletonComponent<GPGSController>.Instance.Login();
		Assert.True(Objects.LoginOff.activeSelf && Objects.MainPanel.activeSelf);
		Assert.False(Objects.LoginOn.activeSelf);
		File.Delete(Path.Combine(Data, "playerprefs.json"));
		Start();
		Assert.Equal("Best Score: 1234", Text(Objects.Main_Score));
		File.Delete(Path.Combine(Data, "leaderboard.json"));
		Start();
		Assert.True(Objects.MainPanel.activeSelf && Objects.LoginOn.activeSelf);
	}

	[Fact]
	public void SoundsPlayForJumpsPointsOutsAndWinsUnlessSwitchedOff()
	{
		Start();
		Play(false);
		bool girl = Right.name.StartsWith("BluePlayerGirl");
		Output();
		Controller.PlayJumpRight();
		Assert.Matches(girl ? "Sound: GirlJump[12]" : "Sound: Jump[12]", Output());
		Controller.PlayUI();
		Assert.Matches("Sound: Jump[12]", Output());
		Ball("BlueCastle");
		string point = Output();
		Assert.Contains(girl ? "Sound: GirlCry" : "Sound: Cry", point);
		Assert.Contains("Sound: Net", point);
		Ball("OutZone", 4);
		Assert.Contains("Sound: Whistle", Output());
		for (int i = 0; i < 5; i++)
		{
			Ball("RedCastle");
		}
		Assert.Contains("Sound: Applause", Output());
		UI.SetSoundEffect(false);
		Play(false);
		Output();
		Ball("RedCastle");
		Ball("OutZone");
		Controller.PlayUI();
		Assert.DoesNotContain("Sound:", Output());
	}
}
