/*
 * In Level mode, Start reads the saved star count for the current level and static timing, enemy
 * and coin values, then shows the matching star object and writes every label once.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

/// <summary>
/// Fills the level-complete labels once, when the panel starts; outside Level mode every label
/// keeps its scene value.
/// </summary>
public class WinPanel : MonoBehaviour {
	public GameObject star0;
	public GameObject star1;
	public GameObject star2;
	public GameObject star3;

	public TextMeshProUGUI levelText;
	public TextMeshProUGUI gameTime;
	public TextMeshProUGUI enemyText;
	public TextMeshProUGUI bestTime;
	public TextMeshProUGUI timeCoinText;
	public TextMeshProUGUI enemyCoinText;
	public TextMeshProUGUI totalCoinText;

	void Start(){
		//---Update stars---
		if( GameData._gameMode == GameMode.Level ){			
			int starsCount = Assets.Plugins.SmartLevelsMap.Scripts.LevelsMap._mapProgressManager.LoadLevelStarsCount(GameData.currentLevelPlayed);
			// Only counts from 0 to 3 show a star object; any other count leaves all four hidden.
			star0.SetActive(starsCount == 0);
			star1.SetActive(starsCount == 1);
			star2.SetActive(starsCount == 2);
			star3.SetActive(starsCount == 3);

			//---End level labels---
			levelText.text = "LEVEL "+GameData.currentLevelPlayed;
			// Whole seconds are split into minutes and seconds, each padded to two digits, so 125
			// gives "TIME - 02:05".
			gameTime.text = "TIME - "+string.Format("{0:D2}:{1:D2}", GameController.gameTime/60, GameController.gameTime%60);
			enemyText.text = "ENEMIES - "+GameData.enemiesForLevel.TotalEnemies;


			// Any best time of 10000 or more is shown as a question mark instead of a time.
			if( GameController.bestTimeForLevelCompleted < 10000 ){
				bestTime.text = "BEST - "+string.Format("{0:D2}:{1:D2}", GameController.bestTimeForLevelCompleted/60, GameController.bestTimeForLevelCompleted%60);
			}else{
				bestTime.text = "BEST - ?";
			}

			//---End level coins---
			timeCoinText.text = string.Empty+GameController.timeBonusCoins;
			enemyCoinText.text = string.Empty+GameController.enemyBonusCoins;
			totalCoinText.text = string.Empty+GameController.totalEarnedCoins;
		}
	}
}
