/*
 * Shows a random title on enable; StartFight hides the panel and then fires game start.
 */
using UnityEngine;
using TMPro;

public class FightStartAnim : MonoBehaviour {

	public TextMeshProUGUI titleText;
	public string[] allTexts;
	void OnEnable () 
	{
		titleText.text = allTexts[UnityEngine.Random.Range(0,allTexts.Length)];
	}

	public void StartFight()
	{
		gameObject.SetActive(false);
		GameEventManager.TriggerGameStart();
	}
}
