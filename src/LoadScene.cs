/*
 * On Start, begins an async load of GameData.sceneID and keeps the operation in a field so each
 * OnGUI call can copy its progress into fillBar.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class LoadScene : MonoBehaviour {
	public Image fillBar;
	AsyncOperation async;
	IEnumerator LoadALevel()
	{
        async = Application.LoadLevelAsync (GameData.sceneID);
        yield return async;
	}

	IEnumerator NewGame()
	{
		AsyncOperation async = Application.LoadLevelAsync (1);
		while (!async.isDone) 
		{
			fillBar.fillAmount = async.progress;
			yield return null;
		}
	}

	void Start () {
		StartCoroutine(LoadALevel());
	}

	void Update () {
	
	}

	void OnGUI(){
		if(async != null)
		fillBar.fillAmount = async.progress;
	}
}
