/*
 * On GameInit it spawns the player prefab named from GameData.playerID, so 2 gives
 * "Prefabs/Players/Player_2", and places it at the origin.
 */
using UnityEngine;

public class FightManager : MonoBehaviour 
{
	void OnEnable()
	{
		GameEventManager.GameInit += Initialize;

	}

	void OnDisable()
	{
		GameEventManager.GameInit -= Initialize;

	}
	// Use this for initialization
	void Start () 
	{

	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}

	void Initialize()
	{
		var player = Instantiate(Resources.Load("Prefabs/Players/Player_"+GameData.playerID)) as GameObject;

		if(player == null)
		{
			Debug.Log("Player not instansisate");
			return;
		}

		player.transform.position = Vector3.zero;
	}
}
