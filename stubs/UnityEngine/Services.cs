// Stand-in for the Unity engine (UnityEngine): time, input, logging, PlayerPrefs (kept in a
// JSON file), yield instructions, UnityWebRequest (a real HTTP GET) and JsonUtility.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Text.Json;
using System.Threading.Tasks;

namespace UnityEngine
{
	public static class Time
	{
		/// <summary>The fixed frame of the host, in game time.</summary>
		public static float deltaTime => Host.Step;

		public static float timeScale { get; set; } = 1f;
	}

	public static class Application
	{
		public static string version { get; set; } = "1.0";
	}

	public enum KeyCode
	{
		T,
		U,
		I,
		Y
	}

	public static class Input
	{
		internal static readonly HashSet<KeyCode> down = new HashSet<KeyCode>();
		internal static readonly HashSet<KeyCode> up = new HashSet<KeyCode>();

		public static bool GetKeyDown(KeyCode key) => down.Contains(key);

		public static bool GetKeyUp(KeyCode key) => up.Contains(key);

		internal static void Clear()
		{
			down.Clear();
			up.Clear();
		}
	}

	public static class Debug
	{
		public static void Log(object message) => Console.WriteLine(message);

		public static void LogException(Exception exception) => Console.WriteLine(exception);
	}

	public static class PlayerPrefs
	{
		static Dictionary<string, string> values = new Dictionary<string, string>();

		internal static string path;

		internal static void Open(string file)
		{
			path = file;
			Directory.CreateDirectory(Path.GetDirectoryName(file));
			values = File.Exists(file) ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(file)) : new Dictionary<string, string>();
		}

		public static string GetString(string key, string defaultValue) => values.TryGetValue(key, out string value) ? value : defaultValue;

		public static void SetString(string key, string value) => values[key] = value;

		public static void DeleteAll() => values.Clear();

		/// <summary>Writes the values to the file.</summary>
		public static void Save() => File.WriteAllText(path, JsonSerializer.Serialize(values));
	}

	public class YieldInstruction
	{
	}

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;

		public WaitForSeconds(float seconds)
		{
			this.seconds = seconds;
		}
	}

	public class AsyncOperation : YieldInstruction
	{
	}

	public static class JsonUtility
	{
		public static T FromJson<T>(string json) => JsonSerializer.Deserialize<T>(json, new JsonSerializerOptions { IncludeFields = true });
	}
}

namespace UnityEngine.Networking
{
	public class UnityWebRequestAsyncOperation : AsyncOperation
	{
	}

	public class DownloadHandler
	{
		public string text { get; internal set; }
	}

	public class UnityWebRequest
	{
		static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(5) };

		public enum Result
		{
			InProgress,
			Success,
			ConnectionError,
			ProtocolError
		}

		readonly string url;

		UnityWebRequest(string url)
		{
			this.url = url;
		}

		public static UnityWebRequest Get(string uri) => new UnityWebRequest(uri);

		public Result result { get; private set; } = Result.InProgress;

		public string error { get; private set; }

		public DownloadHandler downloadHandler { get; } = new DownloadHandler();

		/// <summary>Sends the GET and waits for its answer; the coroutine that yields it goes on in the next frame.</summary>
		public UnityWebRequestAsyncOperation SendWebRequest()
		{
			try
			{
				using HttpResponseMessage response = client.GetAsync(url).GetAwaiter().GetResult();
				downloadHandler.text = response.Content.ReadAsStringAsync().GetAwaiter().GetResult();
				result = response.IsSuccessStatusCode ? Result.Success : Result.ProtocolError;
				error = response.IsSuccessStatusCode ? null : "HTTP/1.1 " + (int)response.StatusCode + " " + response.ReasonPhrase;
			}
			catch (Exception e) when (e is HttpRequestException || e is TaskCanceledException || e is InvalidOperationException)
			{
				result = Result.ConnectionError;
				error = e.Message;
			}
			return new UnityWebRequestAsyncOperation();
		}
	}
}

namespace UnityEngine.SocialPlatforms
{
	public interface ILocalUser
	{
		bool authenticated { get; }
	}

	public interface IScore
	{
		long value { get; }

		string formattedValue { get; }
	}
}
