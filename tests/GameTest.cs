using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using TMPro;
using UnityEngine;
using Xunit;

// The engine's state is static: the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Runs the game as the example does: the scene of example/, the game's server stand-in, game time
/// in frames; what the game prints is kept in Output.
/// </summary>
public abstract class GameTest : IDisposable
{
	static readonly GameServer server = new GameServer();
	// The game's static fields as a new process has them.
	static readonly Dictionary<FieldInfo, object> initial = typeof(Controller).Assembly.GetTypes()
		.Where(t => !t.ContainsGenericParameters && !t.IsDefined(typeof(CompilerGeneratedAttribute)))
		.SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic).Where(f => !f.IsLiteral && !f.IsInitOnly))
		.ToDictionary(f => f, f => f.GetValue(null));
	readonly TextWriter console = Console.Out;
	readonly StringWriter output = new StringWriter();
	protected readonly string Data = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));

	protected GameTest()
	{
		Console.SetOut(output);
	}

	public void Dispose()
	{
		Console.SetOut(console);
		if (Directory.Exists(Data))
		{
			Directory.Delete(Data, true);
		}
	}

	/// <summary>Everything printed since the last call.</summary>
	protected string Output()
	{
		string text = output.ToString();
		output.GetStringBuilder().Clear();
		return text;
	}

	/// <summary>A new start of the game, as a new process on this test's data: the game's static state
	/// fresh, the scene loaded, the server's answers in.</summary>
	protected void Start(string api = null)
	{
		Host.Reset(Data);
		foreach (KeyValuePair<FieldInfo, object> field in initial)
		{
			field.Key.SetValue(null, field.Value is ICollection ? Activator.CreateInstance(field.Value.GetType()) : field.Value);
		}
		Scene.Load(api ?? server.Address);
		Host.Frame();
	}

	protected static Controller Controller => SingletonComponent<Controller>.Instance;

	protected static Objects Objects => SingletonComponent<Objects>.Instance;

	protected static UIController UI => SingletonComponent<UIController>.Instance;

	protected static string Text(GameObject go) => go.GetComponent<TextMeshProUGUI>().text;

	protected static PlayerSag Right => Host.LiveObjects().Select(go => go.GetComponent<PlayerSag>()).FirstOrDefault(p => p != null);

	protected static PlayerSol Left => Host.LiveObjects().Select(go => go.GetComponent<PlayerSol>()).FirstOrDefault(p => p != null);

	protected static float Angle(GameObject leg) => leg.GetComponent<HingeJoint2D>().jointAngle;

	/// <summary>Starts a match and lets the tutorial and the countdown pass.</summary>
	protected static void Play(bool onePlayer = true)
	{
		if (onePlayer)
		{
			Controller.StartOnePlayer();
		}
		else
		{
			Controller.StartTwoPlayer();
		}
		Host.Wait(5);
	}

	/// <summary>The ball enters the castle (or the out zone); then the banner and the countdown pass.</summary>
	protected static void Ball(string into, float wait = 7)
	{
		Host.Trigger(Host.Find(into), Host.Find("Ball(Clone)"));
		Host.Wait(wait);
	}
}
