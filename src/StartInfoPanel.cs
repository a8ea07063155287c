/*
 * Fills the pre-level info panel when a level-mode game starts, showing the saved star count by
 * activating the matching star object, plus the level number and enemy total. In other game modes,
 * every star and text keeps its scene state.
 */
using UnityEngine;
using TMPro;

public class StartInfoPanel : MonoBehaviour {
	public GameObject star0, star1, star2, star3;
	public TextMeshProUGUI enemyInfo;
	public TextMeshProUGUI levelText;
	public TextMeshProUGUI targetText;
	public TextMeshProUGUI timeText;

	void Start () {
		if (GameData._gameMode == GameMode.Level) {
			// Star count comes from saved map progress. A value outside 0 to 3 shows no star
			// object.
			int starCnt = Assets.Plugins.SmartLevelsMap.Scripts.LevelsMap._mapProgressManager.LoadLevelStarsCount (GameData.currentLevelPlayed);
			star0.SetActive (starCnt == 0);
			star1.SetActive (starCnt == 1);
			star2.SetActive (starCnt == 2);
			star3.SetActive (starCnt == 3);
			levelText.text = "LEVEL " + GameData.currentLevelPlayed;
			enemyInfo.text = "ENEMY - " + GameData.enemiesForLevel.TotalEnemies;
		}
	}	
}
