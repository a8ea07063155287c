using System;

[Serializable]
public class LoadingSpinner : UnityEngine.MonoBehaviour
{
	public LoadingSpinner() : base()
	{
		this.size = 70;
		this.rotSpeed = 300;
	}

	public virtual void Update()
	{
		// Degrees per second, scaled by frame time. At 300 and 0.02 s this gives 6 degrees per
		// frame.
		if (this.loading)
			this.rotAngle = this.rotAngle + this.rotSpeed * UnityEngine.Time.deltaTime;
	}

	public virtual void OnGUI()
	{
		if (this.loading)
		{
			UnityEngine.Vector2 pivot = new UnityEngine.Vector2((float)(UnityEngine.Screen.width / 2), (float)(UnityEngine.Screen.height / 2));
			// Modulo keeps the applied angle below 360, though rotAngle itself keeps growing.
			UnityEngine.GUIUtility.RotateAroundPivot(this.rotAngle % 360, pivot);
			UnityEngine.GUI.DrawTexture(new UnityEngine.Rect((UnityEngine.Screen.width - this.size) / 2, (UnityEngine.Screen.height - this.size) / 2, this.size, this.size), this.loadingTexture);
		}
	}

	public virtual void Main()
	{
	}

	public bool loading;

	public UnityEngine.Texture loadingTexture;

	public float size;

	float rotAngle;

	public float rotSpeed;
} //class LoadingSpinner
