// Stand-in for the Reporter plug-in (an in-game log viewer).
// Does: while enabled, keeps the last 20 messages from Application.logMessageReceived and draws
// them as GUI labels when OnGUIDraw is called (by ReporterGUI on the same object).
// Doesn't: open or close on a gesture, filter, show stack traces, or save the log.
using System.Collections.Generic;
using UnityEngine;

public class Reporter : MonoBehaviour
{
	private const int MaxKept = 20;
	private readonly Queue<string> kept = new Queue<string>();

	private void OnEnable()
	{
		Application.logMessageReceived += OnLogMessage;
	}

	private void OnDisable()
	{
		Application.logMessageReceived -= OnLogMessage;
	}

	private void OnLogMessage(string condition, string stackTrace, LogType type)
	{
		kept.Enqueue(type == LogType.Log ? condition : type + ": " + condition);
		while (kept.Count > MaxKept)
			kept.Dequeue();
	}

	public void OnGUIDraw()
	{
		float y = 10f;
		// A copy, so a message logged while drawing can't break the loop.
		foreach (string text in kept.ToArray())
		{
			GUI.Label(new Rect(10f, y, Screen.width - 20f, 20f), text);
			y += 20f;
		}
	}
}
