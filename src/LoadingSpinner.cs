/*
 * While loading is true, draws loadingTexture centred on screen, rotated by an angle that advances
 * rotSpeed degrees per second.
 */
using UnityEngine;

public class LoadingSpinner : MonoBehaviour
{
	public void Update()
	{
		if (loading)
			rotAngle += rotSpeed * Time.deltaTime;
	}

	public void OnGUI()
	{
		if (loading)
		{
			Vector2 pivot = new Vector2(Screen.width / 2, Screen.height / 2);
			// The rotation changes the GUI matrix for drawing after this call, so it must come
			// before DrawTexture.
			GUIUtility.RotateAroundPivot(rotAngle % 360, pivot);
			GUI.DrawTexture(new Rect((Screen.width - size) / 2, (Screen.height - size) / 2, size, size), loadingTexture);
		}
	}

	public bool loading;

	public Texture loadingTexture;

	public float size = 70;

	float rotAngle;

	public float rotSpeed = 300;
}
