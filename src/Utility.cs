using UnityEngine;

public class Utility : MonoBehaviour {

	/// <summary>
	/// Visible world width of the orthographic main camera. Example: size 5 at aspect 1.6 gives
	/// height 10 and width 16.
	/// </summary>
	public static float WorldWidth() {
		float height = 2f * Camera.main.orthographicSize;
		float width = height * Camera.main.aspect;

		return width;
	}

	public static float WorldHeight() {
		float height = 2f * Camera.main.orthographicSize;
		
		return height;
	}
}
