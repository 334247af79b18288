// Stand-in for Google Play Games (GooglePlayGames, GooglePlayGames.BasicApi): sign-in answers
// success unless the host sets SignInFails; the leaderboard keeps each board's best reported
// score in a file beside the PlayerPrefs file.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;
using UnityEngine;
using UnityEngine.SocialPlatforms;
using GooglePlayGames.BasicApi;

namespace GooglePlayGames.BasicApi
{
	public class PlayGamesClientConfiguration
	{
		public class Builder
		{
			public PlayGamesClientConfiguration Build() => new PlayGamesClientConfiguration();
		}
	}

	public enum LeaderboardStart
	{
		TopScores,
		PlayerCentered
	}

	public enum LeaderboardCollection
	{
		Public,
		Social
	}

	public enum LeaderboardTimeSpan
	{
		Daily,
		Weekly,
		AllTime
	}

	public class LeaderboardScoreData
	{
		public IScore PlayerScore { get; internal set; }
	}
}

namespace GooglePlayGames
{
	public class PlayGamesScore : IScore
	{
		public long value { get; internal set; }

		/// <summary>The score as the service shows it, with thousands separators.</summary>
		public string formattedValue => value.ToString("#,0", System.Globalization.CultureInfo.InvariantCulture);
	}

	public class PlayGamesLocalUser : ILocalUser
	{
		public bool authenticated { get; internal set; }
	}

	public class PlayGamesPlatform
	{
		/// <summary>Set by the host: the next sign-ins fail.</summary>
		public static bool SignInFails;

		public static bool DebugLogEnabled { get; set; }

		public static PlayGamesPlatform Instance { get; private set; } = new PlayGamesPlatform();

		readonly PlayGamesLocalUser user = new PlayGamesLocalUser();

		public ILocalUser localUser => user;

		internal static void Reset()
		{
			SignInFails = false;
			Instance = new PlayGamesPlatform();
		}

		public static void InitializeInstance(PlayGamesClientConfiguration configuration)
		{
		}

		public static PlayGamesPlatform Activate() => Instance;

		public void Authenticate(Action<bool> callback, bool silent)
		{
			user.authenticated = !SignInFails;
			callback(user.authenticated);
		}

		public void SignOut()
		{
			user.authenticated = false;
			Debug.Log("Play Games: signed out");
		}

		static string BoardFile => Path.Combine(Path.GetDirectoryName(PlayerPrefs.path), "leaderboard.json");

		static Dictionary<string, long> Boards() =>
			File.Exists(BoardFile) ? JsonSerializer.Deserialize<Dictionary<string, long>>(File.ReadAllText(BoardFile)) : new Dictionary<string, long>();

		/// <summary>Keeps the score when it beats the player's best on that board.</summary>
		public void ReportScore(long score, string board, Action<bool> callback)
		{
			if (!user.authenticated)
			{
				callback(false);
				return;
			}
			Dictionary<string, long> boards = Boards();
			if (!boards.TryGetValue(board, out long best) || score > best)
			{
				boards[board] = score;
				File.WriteAllText(BoardFile, JsonSerializer.Serialize(boards));
			}
			callback(true);
		}

		/// <summary>Answers the player's own best score on the board, or no PlayerScore when the player has none.</summary>
		public void LoadScores(string board, LeaderboardStart start, int rowCount, LeaderboardCollection collection, LeaderboardTimeSpan timeSpan, Action<LeaderboardScoreData> callback)
		{
			bool found = Boards().TryGetValue(board, out long best);
			callback(new LeaderboardScoreData { PlayerScore = found ? new PlayGamesScore { value = best } : null });
		}

		public void ShowLeaderboardUI(string board)
		{
			Boards().TryGetValue(board, out long best);
			Debug.Log("Play Games leaderboard " + board + ": your best " + new PlayGamesScore { value = best }.formattedValue);
		}
	}
}
