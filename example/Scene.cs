/*
 * Builds the scene by reflection over the public fields of Objects. Each GameObject field gets a
 * new object named after it, and each array field gets five. The name lists decide which objects
 * start active, which carry a text and which hang under MainPanel, GameEndPanel or OptionsPanel.
 * The castles, out zone, ground, figures and ball follow, with the figures and ball under an
 * inactive Prefabs parent. Host.Frame runs last, so every reference and BaseUrl are set before the
 * first frame.
 */
using System.Linq;
using System.Reflection;
using TMPro;
using UnityEngine;

/// <summary>
/// Builds in code what the game's Unity scene holds, then runs its first frame. Missing art is left
/// out: the objects have no sprites.
/// </summary>
public static class Scene
{
	// The labels that the game writes.
	static readonly string[] Labels = { "VersionName", "Main_Score", "NewGame", "Wind", "BlueScore", "RedScore", "BlackScore",
		"GameEnd_Status", "GameEnd_Score", "GameEnd_MatchScore", "GameEnd_BestScore" };
	/// <summary>
	/// These fields are moved under MainPanel. Each must name a GameObject field of Objects,
	/// because GetField looks it up by this exact name.
	/// </summary>
	static readonly string[] MenuItems = { "VersionName", "Main_Score", "LoginOn", "LoginOff", "NewGame" };
	/// <summary>
	/// Only these start active, but a child still hides with its parent. The GameEnd_ items are
	/// active themselves, yet not active in the hierarchy while GameEndPanel is off, so
	/// Program.Show skips them.
	/// </summary>
	static readonly string[] ShownAtStart = { "WaitPanel", "VersionName", "Main_Score", "UpBack", "GameEnd_Status", "GameEnd_Score",
		"GameEnd_MatchScore", "GameEnd_BestScore", "GameEnd_RewardedAdButton" };
	// Objects.Audios, by index.
	static readonly string[] Sounds = { "Music", "Applause", "Jump1", "Jump2", "Sound4", "Cry", "GirlJump1", "GirlJump2", "Sound8",
		"GirlCry", "Net", "Whistle" };

	/// <summary>Loads the scene with ApiCall pointed at the game's server at apiAddress.</summary>
	public static void Load(string apiAddress)
	{
		var controllers = new GameObject("Controllers");
		controllers.AddComponent<Controller>();
		controllers.AddComponent<BotController>();
		controllers.AddComponent<GPGSController>();
		controllers.AddComponent<AdsController>();
		controllers.AddComponent<UIController>();
		Objects objects = controllers.AddComponent<Objects>();
		// BaseUrl is set here, before Host.Frame, so ApiCall has its address from the first frame.
		controllers.AddComponent<ApiCall>().BaseUrl = apiAddress;

		foreach (FieldInfo field in typeof(Objects).GetFields().Where(f => f.FieldType == typeof(GameObject)))
		{
			GameObject go = new GameObject(field.Name);
			go.SetActive(ShownAtStart.Contains(field.Name));
			if (Labels.Contains(field.Name))
			{
				go.AddComponent<TextMeshProUGUI>();
			}
			field.SetValue(objects, go);
		}
		// This runs after the field loop, because MainPanel is only filled there.
		foreach (string item in MenuItems)
		{
			((GameObject)typeof(Objects).GetField(item).GetValue(objects)).transform.parent = objects.MainPanel.transform;
		}
		foreach (FieldInfo field in typeof(Objects).GetFields().Where(f => f.Name.StartsWith("GameEnd_")))
		{
			((GameObject)field.GetValue(objects)).transform.parent = objects.GameEndPanel.transform;
		}
		// Every GameObject[] field gets five inactive objects, for example RightPassiveStars0 to
		// RightPassiveStars4. OptionMarks is among them and is replaced just below.
		foreach (FieldInfo field in typeof(Objects).GetFields().Where(f => f.FieldType == typeof(GameObject[])))
		{
			field.SetValue(objects, Enumerable.Range(0, 5).Select(i => Inactive(field.Name + i)).ToArray());
		}
		// The marks are in Option order, because UIController.SetOptionsUI indexes OptionMarks by
		// each option's position.
		objects.OptionMarks = new[] { "MusicOn", "SoundEffectOn", "IceLevelOn", "EndlessOn", "WindOn" }.Select(Inactive).ToArray();
		foreach (GameObject mark in objects.OptionMarks)
		{
			mark.transform.parent = objects.OptionsPanel.transform;
		}
		// Twelve sources, whose indexes match the list on Objects.Audios.
		objects.Audios = Sounds.Select(name => new GameObject(name).AddComponent<AudioSource>()).ToArray();

		// Blue's castle takes RightCastle, while red's and black's take LeftCastle, whose trigger
		// scores for the right side.
		objects.BlueCastle.AddComponent<Collider2D>();
		objects.BlueCastle.AddComponent<RightCastle>();
		objects.RedCastle.AddComponent<Collider2D>();
		objects.RedCastle.AddComponent<LeftCastle>();
		objects.BlackCastle.AddComponent<Collider2D>();
		objects.BlackCastle.AddComponent<LeftCastle>();
		var outZone = new GameObject("OutZone");
		outZone.AddComponent<Collider2D>();
		outZone.AddComponent<OutZone>();
		new GameObject("Ground") { tag = "ground" }.AddComponent<Collider2D>();

		// Prefabs stay out of play under an inactive parent.
		var prefabs = new GameObject("Prefabs");
		prefabs.SetActive(false);
		objects.BluePlayer = Figure("BluePlayer", true, prefabs);
		objects.BluePlayerGirl = Figure("BluePlayerGirl", true, prefabs);
		objects.BlackPlayer = Figure("BlackPlayer", false, prefabs);
		objects.BlackPlayerGirl = Figure("BlackPlayerGirl", false, prefabs);
		objects.RedPlayer = Figure("RedPlayer", false, prefabs);
		objects.RedPlayerGirl = Figure("RedPlayerGirl", false, prefabs);
		objects.Ball = Child("Ball", prefabs);
		// LeftCastle and OutZone check this tag before acting.
		objects.Ball.tag = "ball";
		objects.Ball.AddComponent<Rigidbody2D>();
		objects.Ball.AddComponent<Collider2D>();

		Host.Frame();
	}

	static GameObject Inactive(string name)
	{
		var go = new GameObject(name);
		go.SetActive(false);
		return go;
	}

	static GameObject Child(string name, GameObject parent)
	{
		var go = new GameObject(name);
		go.transform.parent = parent.transform;
		return go;
	}

	/// <summary>A body with two hinged legs: PlayerSag drives the blue ones, PlayerSol the others.</summary>
	static GameObject Figure(string name, bool right, GameObject prefabs)
	{
		// Program.ShowFigure reads the body's Rigidbody2D and each leg's HingeJoint2D. The objects
		// array lists the body, then SolBacak, then SagBacak.
		GameObject body = Child(name, prefabs);
		body.AddComponent<Rigidbody2D>();
		body.AddComponent<Collider2D>();
		GameObject sol = Child("SolBacak", body);
		GameObject sag = Child("SagBacak", body);
		foreach (GameObject leg in new[] { sol, sag })
		{
			leg.AddComponent<Rigidbody2D>();
			leg.AddComponent<HingeJoint2D>();
		}
		if (right)
		{
			PlayerSag player = body.AddComponent<PlayerSag>();
			player.objects = new[] { body, sol, sag };
			player.SolBacak = sol;
			player.SagBacak = sag;
		}
		else
		{
			PlayerSol player = body.AddComponent<PlayerSol>();
			player.objects = new[] { body, sol, sag };
			player.SolBacak = sol;
			player.SagBacak = sag;
		}
		return body;
	}
}
