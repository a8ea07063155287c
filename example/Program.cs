// The host program: starts the game on the engine stand-in, turns typed commands into the
// player's taps and prints what the screen shows after each.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using Assets.Plugins.SmartLevelsMap.Scripts;
using TMPro;
using UnityEngine;

/// <summary>
/// Drives the engine loop directly. Start builds the first scene once, and each Run call then acts
/// on the live objects and answers with Show's text. All state sits in EngineHost's static lists,
/// so one process runs one game.
/// </summary>
public static class Host
{
	public static void Start(string saveFolder)
	{
		// Reset comes first so a repeated Start begins with no objects, scenes or resources left.
		// The save folder is set before Start builds scene 0, so scripts that read
		// Application.persistentDataPath while starting already see it.
		EngineHost.Reset();
		Application.persistentDataPath = saveFolder;
		Scenes.Register();
		EngineHost.Start();
		// 0.1 seconds at the 0.02 fixed step is 5 frames, so the first scene's Start calls and
		// early frames run before the first Show.
		EngineHost.Run(0.1f);
	}

	/// <summary>Runs one command and returns what the screen shows after it.</summary>
	public static string Run(string line)
	{
		// Empty entries are dropped, so "  click   Main.Play " gives the two words click and
		// Main.Play. A blank line returns an empty string without running a frame.
		string[] words = line.Trim().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0)
			return string.Empty;
		// Recorded before the command so the loop after the switch can tell whether the command
		// led to a scene switch.
		int loads = EngineHost.SceneLoads;
		switch (words[0])
		{
			case "click":
				// The target must split into exactly two parts: Main.Play gives Main and Play,
				// while UI.Button.Foo gives three and is refused.
				string[] target = words.Length > 1 ? words[1].Split('.') : new string[0];
				if (target.Length != 2)
					return "usage: click Type.Method [arg]";
				string error = Click(target[0], target[1], words.Length > 2 ? words[2] : null);
				if (error != null)
					return error;
				EngineHost.Frame();
				break;
			case "level":
				// Compares the button's Number as text, so level 7 finds the seventh MapLevel but
				// level 07 finds nothing. Only buttons on active objects count.
				MapLevel button = Active<MapLevel>().FirstOrDefault(b => words.Length > 1 && b.Number.ToString() == words[1]);
				if (button == null)
					return "no level button " + (words.Length > 1 ? words[1] : "") + " on this screen";
				button.Click();
				EngineHost.Frame();
				break;
			case "drag":
				ShopController shop = Active<ShopController>().FirstOrDefault();
				float dx;
				if (shop == null || words.Length < 2 || !float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out dx))
					return "usage: drag DX, in the shop";
				// The content moves between StartDrag and EndDrag with one frame in between, so
				// the shop's Update sees the moved position during the drag. Another frame follows
				// EndDrag.
				shop.StartDrag();
				shop.scrollContent.anchoredPosition += new Vector2(dx, 0);
				EngineHost.Frame();
				shop.EndDrag();
				EngineHost.Frame();
				break;
			case "press":
				// press and release only change pointer state. Each runs one frame so scripts
				// polling input see the change.
				EngineHost.PointerDown();
				EngineHost.Frame();
				break;
			case "release":
				EngineHost.PointerUp();
				EngineHost.Frame();
				break;
			case "wait":
				float seconds;
				if (words.Length < 2 || !float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out seconds))
					return "usage: wait S";
				// Rounded to whole frames, with at least one: wait 1 gives 50 frames, and wait
				// 0.01 gives one.
				EngineHost.Run(seconds);
				break;
			case "show":
				break;
			default:
				return "commands: click Type.Method [arg], level N, drag DX, press, release, wait S, show";
		}
		// A scene that was just loaded shows after its first frame, once its scripts have started.
		for (int i = 0; i < 5 && loads != EngineHost.SceneLoads; i++)
		{
			// Each pass catches one more switch, such as a scene that starts its own load. The
			// loop stops once a frame loads nothing new, or after five passes.
			loads = EngineHost.SceneLoads;
			EngineHost.Frame();
		}
		return Show();
	}

	/// <summary>
	/// Yields the first component of type T on each active object, skipping objects without one.
	/// </summary>
	static System.Collections.Generic.IEnumerable<T> Active<T>() where T : Component
	{
		return EngineHost.Objects.Where(o => o.activeInHierarchy).Select(o => o.GetComponent<T>()).Where(c => c != null);
	}

	static string Click(string typeName, string method, string arg)
	{
		foreach (GameObject go in EngineHost.Objects.Where(o => o.activeInHierarchy))
		{
			// The name is looked up first as a UnityEngine type, then in the game's assembly. An
			// unknown name falls back to Component, and a Transform returned for it is skipped.
			Component c = go.GetComponent(typeof(Component).Assembly.GetType("UnityEngine." + typeName) ?? typeof(Main).Assembly.GetType(typeName) ?? typeof(Component));
			if (c == null || c.GetType() == typeof(Transform) || (c is Behaviour b && !b.enabled))
				continue;
			// Only the first enabled match is tried. If it lacks a public instance method of that
			// name, the answer is no button, whatever later objects hold.
			MethodInfo m = c.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public);
			if (m == null)
				return "no button " + typeName + "." + method;
			object[] args = null;
			// A one-parameter method gets the word after the target as an int when it parses.
			// Otherwise it gets the string itself, or null when none was typed. Other methods get
			// no arguments.
			if (m.GetParameters().Length == 1)
			{
				int number;
				args = new object[] { int.TryParse(arg, out number) ? (object)number : arg };
			}
			m.Invoke(c, args);
			return null;
		}
		return "no active " + typeName + " on this screen";
	}

	/// <summary>
	/// Builds the screen in a fixed order: scene name, UI objects without text, enabled non-empty
	/// texts, heroes and enemies, wall count, playing clips, then the latest GUI lines.
	/// </summary>
	public static string Show()
	{
		StringBuilder screen = new StringBuilder();
		screen.AppendLine("scene: " + Application.loadedLevelName);
		var active = EngineHost.Objects.Where(o => o.activeInHierarchy).ToList();
		// Every UI object that shows without a text: panels, buttons, marks and images with their sprite.
		var shown = active.Where(o => o.transform is RectTransform && o.GetComponent<TextMeshProUGUI>() == null).Select(o =>
		{
			UnityEngine.UI.Image image = o.GetComponent<UnityEngine.UI.Image>();
			// A partly filled image shows its fill as a rounded percent, so 0.456 prints as [46%].
			if (image != null && image.fillAmount < 1f)
				return o.name + "[" + Math.Round(image.fillAmount * 100) + "%]";
			return image != null && image.sprite != null ? o.name + "[" + image.sprite.name + "]" : o.name;
		});
		screen.AppendLine("shown: " + string.Join(", ", shown));
		foreach (GameObject go in active)
		{
			TextMeshProUGUI text = go.GetComponent<TextMeshProUGUI>();
			if (text != null && text.enabled && text.text.Length > 0)
				screen.AppendLine("  " + go.name + ": " + text.text);
		}
		foreach (GameObject go in active.Where(o => o.CompareTag(Constants.TAG_PLAYER) || o.CompareTag(Constants.TAG_ENEMY)))
		{
			Player hero = go.GetComponent<Player>();
			string what = hero != null ? "hero" : "enemy";
			screen.Append(what + " " + go.name + " at " + (Vector2)go.transform.position);
			if (hero != null)
			{
				// The aim is the vector from the hero to its direction point. Atan2 gives -180 to
				// 180 degrees, and adding 360 then taking the remainder maps that to 0 to 360, so
				// (0,-1) gives -90 and then 270.
				Vector3 aim = hero.directionPoint.position - go.transform.position;
				screen.Append(string.Format(CultureInfo.InvariantCulture, " aiming {0:F0} degrees", (Math.Atan2(aim.y, aim.x) * 180 / Math.PI + 360) % 360));
			}
			screen.AppendLine();
		}
		var walls = active.Where(o => o.CompareTag(Constants.TAG_WALL)).ToList();
		// A block counts as up while its y is above -30.
		if (walls.Count > 0)
			screen.AppendLine("walls: " + walls.Count(w => w.transform.position.y > -30f) + " of " + walls.Count + " blocks up");
		var playing = active.Select(o => o.GetComponent<AudioSource>()).Where(a => a != null && a.isPlaying && a.clip != null).ToList();
		if (playing.Count > 0)
			screen.AppendLine("playing: " + string.Join(", ", playing.Select(a => a.clip.name)));
		// Keeps only the last five lines drawn by the latest OnGUI pass.
		foreach (string drawn in EngineHost.Drawn.Skip(Math.Max(0, EngineHost.Drawn.Count - 5)))
			screen.AppendLine("  gui: " + drawn);
		return screen.ToString();
	}
}

public static class Program
{
	public static void Main(string[] args)
	{
		// Makes the invariant culture the default for threads, so culture-dependent number text
		// does not follow the machine's settings.
		CultureInfo.DefaultThreadCurrentCulture = CultureInfo.InvariantCulture;
		// The save folder is the first argument, or else .arena-game under the user's profile
		// folder.
		string folder = args.Length > 0 ? args[0] : Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".arena-game");
		Host.Start(folder);
		Console.Write(Host.Show());
		string line;
		// Reads until input ends. Each command is echoed before its screen so the transcript pairs
		// them.
		while ((line = Console.ReadLine()) != null)
		{
			Console.WriteLine("> " + line);
			Console.Write(Host.Run(line));
		}
	}
}
