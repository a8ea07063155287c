/*
 * Guides the player through a tutorial by showing one step panel at a time. Start shows step 1.
 * MoveToStep, called with 2, 3, 5 or 6, switches panels. Steps 3 and 6 spawn the tutorial player
 * and enemy, then after 0.25 s raise the game-start event and set step 3. In step 3 the first
 * mouse press shows the aim panel. Finishing or skipping stores the "Help" flag and loads the main
 * menu.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TutorialController : MonoBehaviour {

	public GameObject step1, step2, step3, step4, stepClear, stepFail;
	public GameObject playerForTutorial, enemyForTutorial;
	/// <summary>
	/// Runs from 1 to 5. Update acts only on 3, and the 5 set by TutorialClear ends that click
	/// check.
	/// </summary>
	private int currentStep;

	void Start () {
		GameData.isTutorialOn = true;
		Camera.main.orthographicSize = Main.Instance.camSize;
		playerForTutorial.SetActive (false);
		enemyForTutorial.SetActive (false);
		step1.SetActive (true);
		step2.SetActive (false);
		step3.SetActive (false);
		step4.SetActive (false);
		stepClear.SetActive (false);
		stepFail.SetActive (false);
		currentStep = 1;
	}

	void Update() {
		if (currentStep == 3) {
			if (Input.GetMouseButtonDown (0)) {
				currentStep = 4;
				ShowAimMsg ();
			}
		}
	}

	public void MoveToStep(int step) {
		switch (step) {
		case 2:
			step1.SetActive (false);
			step2.SetActive (true);
			step3.SetActive (false);
			step4.SetActive (false);
			stepClear.SetActive (false);
			stepFail.SetActive (false);
			currentStep = 2;
			break;
		case 3:
			// The player is turned off before being moved and then re-enabled, so its enable logic
			// runs again at the origin.
			playerForTutorial.SetActive (false);
			step1.SetActive (false);
			step2.SetActive (false);
			step3.SetActive (true);
			step4.SetActive (false);
			stepClear.SetActive (false);
			stepFail.SetActive (false);
			playerForTutorial.transform.position = Vector3.zero;
			playerForTutorial.SetActive (true);
			enemyForTutorial.SetActive (true);
			StartCoroutine (StartTutorialPlay ());
			break;
		case 5:
			GameData.isTutorialOn = false;
			GameData.isTutorialDone = true;
			PreviewLabs.PlayerPrefs.SetBool ("Help", true);
			PreviewLabs.PlayerPrefs.Flush ();
			Application.LoadLevelAsync ("MainMenu");
			break;
		// Same as case 3, except the player is not deactivated first and the enemy is placed at
		// local (-1.5, 2).
		case 6:
			step1.SetActive (false);
			step2.SetActive (false);
			step3.SetActive (true);
			step4.SetActive (false);
			stepClear.SetActive (false);
			stepFail.SetActive (false);
			playerForTutorial.transform.position = Vector3.zero;
			playerForTutorial.SetActive (true);
			enemyForTutorial.SetActive (true);
			enemyForTutorial.transform.localPosition = new Vector3 (-1.5f, 2f, 0f);
			StartCoroutine (StartTutorialPlay ());
			break;
		default:
			break;
		}
	}

	/// <summary>
	/// currentStep becomes 3 only after the delay, so a click during the 0.25 s wait doesn't
	/// advance to the aim panel.
	/// </summary>
	IEnumerator StartTutorialPlay() {
		yield return new WaitForSeconds (0.25f);
		GameEventManager.TriggerGameStart ();
		currentStep = 3;
	}

	public void SkipHelp() {
		GameData.isTutorialOn = false;
		GameData.isTutorialDone = true;
		PreviewLabs.PlayerPrefs.SetBool ("Help", true);
		PreviewLabs.PlayerPrefs.Flush ();
		Application.LoadLevelAsync ("MainMenu");
	}

	void ShowAimMsg() {
		step1.SetActive (false);
		step2.SetActive (false);
		step3.SetActive (false);
		step4.SetActive (true);
		stepClear.SetActive (false);
		stepFail.SetActive (false);
	}

	void TutorialClear() {
		currentStep = 5;
		StartCoroutine (ClearMsg ());
	}

	/// <summary>
	/// After half a second, hides the player and shows the clear panel over the step 3 panel.
	/// FailMsg does the same with the fail panel.
	/// </summary>
	IEnumerator ClearMsg() {
		yield return new WaitForSeconds (0.5f);
		playerForTutorial.SetActive (false);
		step1.SetActive (false);
		step2.SetActive (false);
		step3.SetActive (true);
		step4.SetActive (false);
		stepClear.SetActive (true);
		stepFail.SetActive (false);
	}

	void TutorialFail() {
		StartCoroutine (FailMsg ());
	}

	IEnumerator FailMsg() {
		yield return new WaitForSeconds (0.5f);
		playerForTutorial.SetActive (false);
		step1.SetActive (false);
		step2.SetActive (false);
		step3.SetActive (true);
		step4.SetActive (false);
		stepClear.SetActive (false);
		stepFail.SetActive (true);
	}
}
