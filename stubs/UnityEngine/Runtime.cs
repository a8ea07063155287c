// Stand-in for Unity's runtime services that the game calls: Time, Application (scenes by name
// and index, persistentDataPath, OpenURL, the log callback), Resources, Input, Debug, Camera,
// Screen, GUI, and the renderer and audio components, which keep their state and draw or play
// nothing.
using System;

namespace UnityEngine
{
	/// <summary>
	/// Scene, resource and input state comes from EngineHost. Input holds host presses as pending
	/// until BeginFrame exposes them for exactly one frame.
	/// </summary>
	public static class Time
	{
		public static float deltaTime { get; internal set; }
		public static float timeScale = 1f;
	}

	public enum LogType { Error, Assert, Warning, Log, Exception }

	public static class Application
	{
		public delegate void LogCallback(string condition, string stackTrace, LogType type);

		public static event LogCallback logMessageReceived;

		/// <summary>The save folder; the host sets it.</summary>
		public static string persistentDataPath { get; set; }
		public static int loadedLevel { get { return EngineHost.SceneIndex; } }
		public static string loadedLevelName { get { return EngineHost.SceneName; } }

		public static void LoadLevel(int index) { EngineHost.LoadScene(index); }
		public static void LoadLevel(string name) { EngineHost.LoadScene(EngineHost.SceneIndexOf(name)); }
		public static AsyncOperation LoadLevelAsync(int index) { return EngineHost.LoadSceneAsync(index); }
		public static AsyncOperation LoadLevelAsync(string name) { return EngineHost.LoadSceneAsync(EngineHost.SceneIndexOf(name)); }

		/// <summary>
		/// This only logs the address; Unity opens it.
		/// </summary>
		public static void OpenURL(string url) { Debug.Log("OpenURL " + url); }

		internal static void Log(string message)
		{
			logMessageReceived?.Invoke(message, string.Empty, LogType.Log);
		}
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			string text = message == null ? "Null" : message.ToString();
			Console.WriteLine(text);
			Application.Log(text);
		}
	}

	public static class Resources
	{
		public static Object Load(string path) { return EngineHost.LoadResource(path); }
		public static T Load<T>(string path) where T : Object { return EngineHost.LoadResource(path) as T; }
	}

	public static class Input
	{
		static bool pendingDown, pendingUp, down, up;

		internal static void Press(bool press)
		{
			if (press)
				pendingDown = true;
			else
				pendingUp = true;
		}

		internal static void BeginFrame()
		{
			down = pendingDown;
			up = pendingUp;
			pendingDown = pendingUp = false;
		}

		internal static void Clear() { pendingDown = pendingUp = down = up = false; }

		public static bool GetMouseButtonDown(int button) { return button == 0 && down; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && up; }
	}

	public static class Screen
	{
		public static int width = 720;
		public static int height = 1280;
	}

	public class Camera : Behaviour
	{
		public float orthographicSize = 5f;

		public float aspect { get { return (float)Screen.width / Screen.height; } }

		public static Camera main
		{
			get
			{
				GameObject go = GameObject.FindWithTag("MainCamera");
				return go == null ? null : go.GetComponent<Camera>();
			}
		}
	}

	public class Texture : Object { }

	public class Sprite : Object { }

	public class GUI
	{
		internal static float rotation;

		public static void DrawTexture(Rect position, Texture image)
		{
			EngineHost.Drawn.Add(string.Format("texture {0} at ({1}, {2}) size {3}x{4} turned {5:F0} degrees", image == null ? "none" : image.name, position.x, position.y, position.width, position.height, rotation));
			rotation = 0;
		}

		public static void Label(Rect position, string text) { EngineHost.Drawn.Add(text); }
	}

	public class GUIUtility
	{
		/// <summary>
		/// The pivot is ignored, and the angle applies only to the next DrawTexture, which resets
		/// it; Unity keeps the rotation in GUI.matrix until it is changed.
		/// </summary>
		public static void RotateAroundPivot(float angle, Vector2 pivotPoint) { GUI.rotation += angle; }
	}

	public class Renderer : Component
	{
		public bool enabled = true;
	}

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite;
	}

	public class TrailRenderer : Renderer
	{
		public string sortingLayerName = "Default";
		public int sortingOrder;
	}

	public class AudioClip : Object { }

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1f;
		bool paused;

		public bool isPlaying { get; private set; }

		public void Play() { isPlaying = true; paused = false; }
		public void Pause() { if (isPlaying) { isPlaying = false; paused = true; } }
		public void UnPause() { if (paused) { isPlaying = true; paused = false; } }
		public void Stop() { isPlaying = paused = false; }
		public void PlayOneShot(AudioClip clip) { }
	}
}
