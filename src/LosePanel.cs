/*
 * Reads the static results left by GameController and EnemyManager once, in Start, and writes them
 * into the text fields. Any mode other than GameMode.Level takes the endless branch.
 */
using UnityEngine;
using TMPro;

/// <summary>
/// Lose screen: shows the failed level and its best time in Level mode, or the run summary and
/// endless records in Endless mode.
/// </summary>
public class LosePanel : MonoBehaviour
{
    public GameObject star0, endlessInfo, endlessBestInfo;

    public TextMeshProUGUI levelText, bestTime, failedText;
    public TextMeshProUGUI gameTimeText, timeCoinText, enemyInfoText, enemyCoinText, totalCoinText;
    public TextMeshProUGUI endBestTimeText, endBestEnemyText;

    void Start()
    {
        if (GameData._gameMode == GameMode.Level)
        {
            failedText.gameObject.SetActive(true);
            endlessInfo.SetActive(false);
            endlessBestInfo.SetActive(false);

            star0.SetActive(true);

            levelText.text = "LEVEL " + GameData.currentLevelPlayed;

            // Times are whole seconds shown as minutes:seconds with two-digit padding, so 125
            // gives "02:05". A best time of 10000 or more shows "?" instead.
            if (GameController.bestTimeForLevelCompleted < 10000)
                bestTime.text = "BEST - " + string.Format("{0:D2}:{1:D2}", GameController.bestTimeForLevelCompleted / 60, GameController.bestTimeForLevelCompleted % 60);
            else
                bestTime.text = "BEST - ?";
        }
        else
        {
            // bestTime is only disabled, not deactivated, so its object stays active while its
            // text is not drawn.
            star0.SetActive(false);
            bestTime.enabled = false;
            failedText.gameObject.SetActive(false);

            levelText.text = "GAME OVER";

            gameTimeText.text = "TIME - " + string.Format("{0:D2}:{1:D2}", GameController.gameTime / 60, GameController.gameTime % 60);
            enemyInfoText.text = "ENEMIES - " + EnemyManager.enemyKOCount;
            // Coin counts are turned into text by concatenating them with string.Empty.
            timeCoinText.text = string.Empty + GameController.timeBonusCoins;
            enemyCoinText.text = string.Empty + GameController.enemyBonusCoins;
            totalCoinText.text = string.Empty + GameController.totalEarnedCoins;

            // The endless records use the same minutes:seconds format as the run time above.
            endBestTimeText.text = "TIME - " + string.Format("{0:D2}:{1:D2}", GameController.bestTimeForEndless / 60, GameController.bestTimeForEndless % 60);
            endBestEnemyText.text = "ENEMIES - " + GameController.mostEnemyForEndless;

            endlessInfo.SetActive(true);
            endlessBestInfo.SetActive(true);
        }
    }
}
