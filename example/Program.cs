using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using TMPro;
using UnityEngine;

/// <summary>
/// The start: does the host's part of Unity. Starts the game's server stand-in, loads the scene,
/// then runs the commands read from standard input, one a line (see README.md).
/// The optional argument names the folder for PlayerPrefs and the leaderboard; --server-down stops
/// the server before the scene loads.
/// </summary>
public static class Program
{
	public static void Main(string[] args)
	{
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		using var server = new GameServer();
		if (args.Contains("--server-down"))
		{
			server.Dispose();
		}
		Host.Reset(args.FirstOrDefault(a => a != "--server-down"));
		Scene.Load(server.Address);
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			Run(line);
		}
	}

	/// <summary>Runs one command line; an unknown command or name prints one line saying so.</summary>
	public static void Run(string line)
	{
		string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0)
		{
			return;
		}
		Console.WriteLine("> " + line.Trim());
		switch (words[0])
		{
			case "show":
				Show();
				return;
			case "wait" when words.Length == 2 && float.TryParse(words[1], out float seconds):
				Host.Wait(seconds);
				return;
			case "key" when words.Length == 3 && Enum.TryParse(words[1], out KeyCode key) && (words[2] == "down" || words[2] == "up"):
				Host.Key(key, words[2] == "down");
				return;
			case "trigger":
			case "collide":
			case "uncollide":
				GameObject a = words.Length == 3 ? Host.Find(words[1]) : null;
				GameObject b = words.Length == 3 ? Host.Find(words[2]) : null;
				if (a == null || b == null)
				{
					Console.WriteLine("No such objects: " + line.Trim());
				}
				else if (words[0] == "trigger")
				{
					Host.Trigger(a, b);
				}
				else
				{
					Host.Collide(a, b, words[0] == "collide");
				}
				return;
		}
		try
		{
			Call(words, line.Trim());
		}
		catch (Exception e) when (e is FormatException || e is ArgumentException || e is InvalidCastException || e is TargetInvocationException)
		{
			Console.WriteLine("Failed: " + line.Trim() + ": " + (e.InnerException ?? e).Message);
		}
	}

	/// <summary>Type.Method [argument] calls a method of the scene's component or a static one, as a button does;
	/// Type.Field [value] sets a field, or prints it without a value.</summary>
	static void Call(string[] words, string line)
	{
		int dot = words[0].LastIndexOf('.');
		Type type = dot < 0 ? null : new[] { typeof(Controller).Assembly, typeof(Host).Assembly }.SelectMany(a => a.GetTypes())
			.FirstOrDefault(t => t.Name == words[0].Substring(0, dot) || t.FullName == words[0].Substring(0, dot));
		MemberInfo member = type?.GetMember(words[0].Substring(dot + 1), BindingFlags.Public | BindingFlags.Static | BindingFlags.Instance)
			.FirstOrDefault(m => m is FieldInfo || m is MethodInfo method && method.GetParameters().Length == words.Length - 1);
		object target = type == null || !type.IsSubclassOf(typeof(Component)) ? null
			: typeof(UnityEngine.Object).GetMethod("FindObjectOfType").MakeGenericMethod(type).Invoke(null, null);
		if (member == null || words.Length > 2 || !(member is FieldInfo { IsStatic: true } || member is MethodInfo { IsStatic: true } || target != null))
		{
			Console.WriteLine("Unknown command: " + line);
			return;
		}
		if (member is MethodInfo call)
		{
			call.Invoke(target, call.GetParameters().Select(p => Argument(p.ParameterType, words[1])).ToArray());
		}
		else if (words.Length == 2)
		{
			((FieldInfo)member).SetValue(target, Argument(((FieldInfo)member).FieldType, words[1]));
		}
		else
		{
			Console.WriteLine(words[0] + " = " + ((FieldInfo)member).GetValue(target));
		}
	}

	static object Argument(Type type, string word)
	{
		if (type == typeof(GameObject))
		{
			return Host.Find(word);
		}
		return type.IsEnum ? Enum.Parse(type, word) : Convert.ChangeType(word, type);
	}

	/// <summary>The active GameObjects of Objects with their texts, then each live figure and the ball.</summary>
	static void Show()
	{
		Objects objects = UnityEngine.Object.FindObjectOfType<Objects>();
		foreach (FieldInfo field in typeof(Objects).GetFields())
		{
			object value = field.GetValue(objects);
			foreach (GameObject go in value as GameObject[] ?? new[] { value as GameObject })
			{
				if (go != null && go.activeInHierarchy)
				{
					TextMeshProUGUI label = go.GetComponent<TextMeshProUGUI>();
					Console.WriteLine("  " + go.name + (label == null ? "" : ": " + label.text));
				}
			}
		}
		foreach (GameObject go in Host.LiveObjects())
		{
			PlayerSag sag = go.GetComponent<PlayerSag>();
			PlayerSol sol = go.GetComponent<PlayerSol>();
			if (sag != null)
			{
				ShowFigure(go, sag.SolBacak, sag.SagBacak, sag.OnGround);
			}
			else if (sol != null)
			{
				ShowFigure(go, sol.SolBacak, sol.SagBacak, sol.OnGround);
			}
			else if (go.tag == "ball")
			{
				Console.WriteLine("  " + go.name + " at " + go.transform.position);
			}
		}
	}

	static void ShowFigure(GameObject body, GameObject solBacak, GameObject sagBacak, bool onGround)
	{
		Console.WriteLine("  " + body.name + " at " + body.transform.position
			+ ", legs " + solBacak.GetComponent<HingeJoint2D>().jointAngle.ToString("F1") + " / " + sagBacak.GetComponent<HingeJoint2D>().jointAngle.ToString("F1")
			+ ", velocity " + body.GetComponent<Rigidbody2D>().velocity
			+ ", rotation " + body.transform.rotation.eulerAngles.z.ToString("F1")
			+ ", OnGround " + onGround);
	}
}
