/*
 * Converts the main orthographic camera's size into world-space view width and height.
 */
using UnityEngine;

public class Utility : MonoBehaviour {

	public static float WorldWidth() {
		return 2f * Camera.main.orthographicSize * Camera.main.aspect;
	}

	public static float WorldHeight() {
		return 2f * Camera.main.orthographicSize;
	}
}
