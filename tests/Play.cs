// Test helpers: a fresh game on an empty save folder with fixed random values, and the player's
// moves (taps, aiming, time passing) through the example's commands.
using System;
using System.IO;
using System.Linq;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public static class Play
{
	public static readonly List<string> Log = new List<string>();

	static Play()
	{
		Application.logMessageReceived += (text, trace, type) => Log.Add(text);
	}

	/// <summary>Starts the game on a new empty save folder; with the tutorial done unless asked.</summary>
	public static string Start(bool tutorialDone = true, string folder = null)
	{
		UnityEngine.Random.InitState(7);
		folder = folder ?? NewFolder();
		if (tutorialDone)
			Saved(folder, "Help\tbool\tTrue");
		ResetStatics();
		Log.Clear();
		Social.reported.Clear();
		Host.Start(folder);
		return folder;
	}

	// What a new process would hold: the game's statics as Unity starts them.
	static void ResetStatics()
	{
		GameData.isTutorialOn = false;
		GameData._gameMode = GameMode.Level;
		GameData.IsFreezePowerActive = false;
		GameData.ISSuperPowerActive = false;
		GameData.enemiesForLevel = null;
		Prime31.GoogleIAB.answersPaid = false;
	}

	public static string Do(string command)
	{
		string screen = Host.Run(command);
		Assert.DoesNotContain("no active", screen);
		return screen;
	}

	public static string Click(string button) { return Do("click " + button); }
	public static string Wait(float seconds) { return Do("wait " + seconds); }

	public static T Find<T>() where T : Component
	{
		return EngineHost.Objects.Where(o => o.activeInHierarchy).Select(o => o.GetComponent<T>()).FirstOrDefault(c => c != null);
	}

	public static GameObject Hero { get { return GameObject.FindWithTag(Constants.TAG_PLAYER); } }

	public static List<GameObject> Enemies
	{
		get { return EngineHost.Objects.Where(o => o.activeInHierarchy && o.CompareTag(Constants.TAG_ENEMY)).ToList(); }
	}

	/// <summary>From the map, opens level n and plays it up to the fight.</summary>
	public static void StartLevel(int level)
	{
		Do("level " + level);
		Click("LevelMapManager.PlayLevel");
		Wait(0.2f);
		Click("GameController.PlayGame");
		Click("FightStartAnim.StartFight");
		Wait(1.5f);
	}

	/// <summary>
	/// Plays as a player would: waits until the spinning hero aims at the target (the nearest enemy
	/// unless a point is given), then holds the finger down to push, until done or out of time.
	/// </summary>
	public static bool Fight(Func<bool> done, float seconds, Func<Vector2> point = null)
	{
		for (float t = 0; t < seconds && !done(); t += EngineHost.FixedStep)
		{
			GameObject hero = Hero;
			Vector2 from = hero == null ? Vector2.zero : (Vector2)hero.transform.position;
			GameObject enemy = Enemies.OrderBy(e => ((Vector2)e.transform.position - from).sqrMagnitude).FirstOrDefault();
			// Off the centre, the hero first goes back to it, so as not to push itself out.
			Vector2 goal = point != null ? point() : from.magnitude > 2.2f ? Vector2.zero : enemy == null ? from : (Vector2)enemy.transform.position;
			float hold = point == null && from.magnitude > 2.2f ? 0.2f : 0.35f;
			if (hero != null && (point != null || enemy != null) && Aimed(hero, goal))
			{
				Do("press");
				Wait(hold);
				Do("release");
				t += hold;
			}
			else
				EngineHost.Frame();
		}
		return done();
	}

	/// <summary>Pushes the hero out of the arena to the right, through the wall once it hides.</summary>
	public static bool FallOut(Func<bool> done)
	{
		return Fight(done, 60f, () => new Vector2(20f, Hero.transform.position.y));
	}

	static bool Aimed(GameObject hero, Vector2 target)
	{
		Vector2 aim = (hero.GetComponent<Player>().directionPoint.position - hero.transform.position);
		Vector2 to = target - (Vector2)hero.transform.position;
		return hero.GetComponent<Rigidbody2D>().angularVelocity != 0 && Vector2.Dot(aim.normalized, to.normalized) > 0.995f;
	}

	public static bool Shown(string name) { return EngineHost.Objects.Any(o => o.name == name && o.activeInHierarchy); }

	/// <summary>Writes save data as an earlier run of the game would have left it.</summary>
	public static void Saved(string folder, params string[] lines)
	{
		Directory.CreateDirectory(folder);
		File.AppendAllLines(Path.Combine(folder, "playerprefs.txt"), lines);
	}

	public static string StartWith(params string[] saved)
	{
		string folder = NewFolder();
		Saved(folder, saved);
		return Start(folder: folder);
	}

	static string NewFolder() { return Path.Combine(Path.GetTempPath(), "arena-test-" + Guid.NewGuid().ToString("N")); }

	public static string Screen { get { return Host.Show(); } }
}
