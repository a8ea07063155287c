/*
 * Forwards every OnGUI pass to the sibling Reporter component cached in Awake.
 */
using UnityEngine;

public class ReporterGUI : MonoBehaviour
{
	private Reporter reporter = null;
	
	private void Awake()
	{
		reporter = gameObject.GetComponent(typeof(Reporter)) as Reporter;
	}
	
	private void OnGUI()
	{
		reporter.OnGUIDraw();
	}
}
