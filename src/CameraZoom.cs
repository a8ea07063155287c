/*
 * Zooms the main camera between a fixed size of 10 and Main.Instance.camSize, driven by game
 * events that set two flags which Update reads each frame.
 */
using UnityEngine;

public class CameraZoom : MonoBehaviour 
{
    private const float startCamSize = 10f;
    private bool gameStarted;
    private bool gameOver;

	void OnEnable()
	{
		GameEventManager.GameInit += Initialize;
		GameEventManager.GameStart += GameStarted;
		GameEventManager.GameOver += GameOver;
	}

	void OnDisable()
	{
		GameEventManager.GameInit -= Initialize;
		GameEventManager.GameStart -= GameStarted;
		GameEventManager.GameOver -= GameOver;
	}
	
	void Start () 
	{
	    Camera.main.orthographicSize = startCamSize;
	    gameStarted = false;
	    gameOver = false;
	}
	
	void Update () 
	{
	    if (gameStarted)
	    {
			// Moves at 10 units per second, so shrinking from 10 to a camSize of 6 takes about 0.4
			// seconds.
			Camera.main.orthographicSize = Mathf.MoveTowards(Camera.main.orthographicSize, Main.Instance.camSize, startCamSize * Time.deltaTime);
	    }

        if (gameOver)
        {
			// Zooms back out faster, at 15 units per second.
			Camera.main.orthographicSize = Mathf.MoveTowards(Camera.main.orthographicSize, startCamSize, 15f * Time.deltaTime);
        }
	}


	void Initialize()
	{

	}
	
	void GameStarted()
	{
		gameStarted = true;
		gameOver = false;
	}

    void GameOver()
    {
        gameStarted = false;
        gameOver = true;
    }
}
