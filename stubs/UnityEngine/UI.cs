// Stand-in for Unity's UI and event system (UnityEngine.UI Image and Button,
// UnityEngine.EventSystems EventSystem) and for TextMesh Pro's text. Nothing is drawn: each keeps
// its state, and the host reads it to print the screen.
using UnityEngine;

namespace UnityEngine.UI
{
	public class Image : Behaviour
	{
		public Sprite sprite;
		public Color color = Color.white;
		public float fillAmount = 1f;
	}

	public class Button : Behaviour
	{
		public Image image { get { return GetComponent<Image>(); } }
	}
}

namespace UnityEngine.EventSystems
{
	public class EventSystem
	{
		public static EventSystem current { get; } = new EventSystem();

		/// <summary>The host's presses are on the arena; its UI taps go through the buttons.</summary>
		public bool IsPointerOverGameObject(int pointerId) { return false; }
	}
}

namespace TMPro
{
	public enum FontStyles { Normal = 0, Bold = 1, Italic = 2, Underline = 4 }

	public class TextMeshProUGUI : Behaviour
	{
		public string text = string.Empty;
		public FontStyles fontStyle;
	}
}
