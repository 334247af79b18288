/*
 * Checks the game's rules by driving it through the base class's Start, Play, Ball and Host calls,
 * then asserting on scene objects, saved preferences and the captured Output log. Each test calls
 * Start first, and tests that score or press buttons call Play before doing so. The ad tests share
 * Interstitial. It clears Output, asks the controller for an ad, runs one frame and returns the
 * first network whose "shows" line appeared, or null if none did.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GoogleMobileAds.Api;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

/// <summary>The rules, branches and error paths that the jobs rest on.</summary>
public class RuleTests : GameTest
{
	[Fact]
	public void DataIOHoldsValuesThroughDeleteAllUntilDataSave()
	{
		Start();
		DataIO.AddStr("key", "value");
		PlayerPrefs.DeleteAll();
		// DataIO keeps answering from its own values after DeleteAll, while PlayerPrefs stays
		// empty until DataSave writes them back.
		Assert.Equal("value", DataIO.ReadDataStr("key"));
		Assert.Equal("", PlayerPrefs.GetString("key", ""));
		DataIO.DataSave();
		Assert.Equal("value", PlayerPrefs.GetString("key", ""));
		// An absent key reads as an empty string, not null.
		Assert.Equal("", DataIO.ReadDataStr("missing"));
		Start();
		// After a restart, the "table" key reads "true" without this test having written it.
		Assert.Equal("true", DataIO.ReadDataStr("table"));
	}

	[Fact]
	public void ReadOptionsTakesOnlyTrueAsOn()
	{
		Start();
		PlayerPrefs.SetString("music", "true");
		PlayerPrefs.SetString("wind", "True");
		PlayerPrefs.Save();
		// Stored options are read only at this second Start, so the values set above matter only
		// after it.
		Start();
		Assert.False(Options.Music);
		Assert.False(Objects.Audios[0].isPlaying);
		Assert.True(Options.Wind);
	}

	[Fact]
	public void APointCountsOnlyWhileTheBallIsInPlay()
	{
		Start();
		Play();
		Ball("BlackCastle", 0);
		// A second castle hit in the same rally adds no star.
		Ball("BlackCastle", 7);
		Assert.False(Objects.RightStarTwo.activeSelf);
		Ball("OutZone", 0);
		Ball("BlueCastle", 4);
		Assert.False(Objects.BlackStarOne.activeSelf);
		// Only this hit lights the star, not the earlier one made with 4.
		Ball("BlueCastle", 0);
		Assert.True(Objects.BlackStarOne.activeSelf);
	}

	[Fact]
	public void StarsPastFiveAreClearedAndDoNotWin()
	{
		Start();
		UI.SetEndless(true);
		Play();
		// Endless mode lets five points pass without a win. With it switched off, a sixth point
		// lights no star or effect, and six seconds later the game is ready again instead of
		// showing a win.
		for (int i = 0; i < 5; i++)
		{
			Ball("BlackCastle");
		}
		UI.SetEndless(false);
		Ball("BlackCastle", 1);
		Assert.False(Objects.RightStarOne.activeSelf || Objects.BlueStarEffects[0].activeSelf);
		Host.Wait(6);
		Assert.False(Objects.BlueWins.activeSelf);
		Assert.True(Controller.ReadyGame);
	}

	[Fact]
	public void EverySeventhPointAsksForAnInterstitial()
	{
		Start();
		Play();
		for (int i = 0; i < 6; i++)
		{
			// Three points for each side make six points with no interstitial, and the seventh
			// brings an AdMob one.
			Ball(i < 3 ? "BlackCastle" : "BlueCastle");
		}
		Assert.DoesNotContain("interstitial", Output());
		Ball("BlackCastle");
		Assert.Contains("AdMob shows interstitial", Output());
	}

	string Interstitial()
	{
		Output();
		Controller.ShowIntertitialAd();
		Host.Frame();
		string shown = Output();
		return new[] { "AdMob", "Unity Ads", "AppLovin" }.FirstOrDefault(n => shown.Contains(n + " shows"));
	}

	[Theory]
	[InlineData(true, 0, false, "AdMob,Unity Ads,AppLovin")]
	[InlineData(false, 6, false, "Unity Ads,AppLovin")]
	[InlineData(false, 7, false, "AppLovin,Unity Ads")]
	[InlineData(false, 5, false, "")]
	[InlineData(true, 0, true, "Unity Ads")]
	[InlineData(false, 7, true, "Unity Ads")]
	public void InterstitialsFollowTheRegionAndTypeOrder(bool us, int type, bool noAds, string order)
	{
		Start();
		AdsController.US = us;
		AdsController.Type = type;
		Controller.ADS = noAds;
		var shown = new List<string>();
		// Each pass marks the network that just showed as out of ads, so the next call reveals the
		// fallback. The cap of four stops the loop if one network keeps showing. For example, in
		// the US with type 0 the order is AdMob, Unity Ads, AppLovin, while type 5 outside the US
		// shows nothing.
		for (string network = Interstitial(); network != null && shown.Count < 4; network = Interstitial())
		{
			shown.Add(network);
			// The network that showed has no more ads.
			InterstitialAd.Ready &= network != "AdMob";
			Advertisement.Ready &= network != "Unity Ads";
			AppLovin.Ready &= network != "AppLovin";
		}
		Assert.Equal(order, string.Join(",", shown));
	}

	[Fact]
	public void AdStatusOneShowsThreeInTen()
	{
		Start();
		Controller.AdStatus = 1;
		// Seeding twice with the same value replays the controller's draws. With AdStatus 1, an ad
		// shows exactly when Range(0, 10) is below 3, about 30 in 100.
		UnityEngine.Random.InitState(7);
		int expected = Enumerable.Range(0, 100).Count(i => UnityEngine.Random.Range(0, 10) < 3);
		UnityEngine.Random.InitState(7);
		int shown = 0;
		for (int i = 0; i < 100; i++)
		{
			shown += Interstitial() == null ? 0 : 1;
		}
		Assert.Equal(expected, shown);
	}

	[Fact]
	public void TheBotLetsGoWhileThePlayerHoldsAButton()
	{
		Start();
		Play();
		Controller.RightPress1();
		float highest = 0;
		// While the player holds the right button, the left figure's two leg angles together stay
		// under 60 degrees for 500 frames.
		for (int frame = 0; frame < 500; frame++)
		{
			Host.Frame();
			highest = Math.Max(highest, Math.Abs(Angle(Left.SolBacak)) + Math.Abs(Angle(Left.SagBacak)));
		}
		Assert.True(highest < 60);
	}

	[Fact]
	public void ButtonsCountOnlyFromPlayToTheNextPoint()
	{
		Start();
		Controller.StartOnePlayer();
		// A press four seconds after start leaves the leg at 0. The next press raises it past 80,
		// and after a point a press again does nothing.
		Host.Wait(4);
		Controller.RightPress2();
		Host.Wait(1.5f);
		Assert.Equal(0, Angle(Right.SolBacak));
		Controller.RightPress2();
		Host.Wait(0.5f);
		Assert.True(Angle(Right.SolBacak) > 80);
		Ball("BlackCastle", 6);
		Controller.RightPress2();
		Host.Wait(0.5f);
		Assert.Equal(0, Angle(Right.SolBacak));
	}

	[Fact]
	public void AHopWaitsForTheGroundAndOnlyTheGroundRightsTheFigure()
	{
		Start();
		Play(false);
		Host.Key(KeyCode.I, true);
		Host.Wait(0.5f);
		Assert.Equal(0, Right.BodyRB.velocity.y);
		Host.Collide(Right.gameObject, Host.Find("Ground"), true);
		Host.Frame();
		Assert.True(Right.BodyRB.velocity.y > 0);
		Host.Collide(Right.gameObject, Host.Find("Ground"), false);
		// In the air, a 30 degree tilt stays put. Only ground contact turns it back, to between 20
		// and 29 after one second.
		Right.transform.rotation = Quaternion.Euler(0, 0, 30);
		Host.Wait(1);
		Assert.Equal(30, Right.transform.rotation.eulerAngles.z, 3);
		Host.Collide(Right.gameObject, Host.Find("Ground"), true);
		Host.Wait(1);
		Assert.InRange(Right.transform.rotation.eulerAngles.z, 20, 29);
	}

	[Fact]
	public void StoppingDuringABannerKeepsTheFieldEmpty()
	{
		Start();
		Play();
		// The game is stopped once after a point and once after an out, with eight seconds each
		// for pending steps. Afterwards there must be no figure, no ball and no banner.
		Ball("BlackCastle", 1);
		Controller.StopGame();
		Host.Wait(8);
		Play();
		Ball("OutZone", 1);
		Controller.StopGame();
		Host.Wait(8);
		Assert.Null(Right);
		Assert.Null(Host.Find("Ball(Clone)"));
		Assert.False(Objects.Ready.activeSelf || Objects.Out.activeSelf || Objects.Blue.activeSelf);
	}
}
