/*
 * Runs one play session. A state machine over GameState drives the HUD, pause, booster shop,
 * revive and result panels, the game clock and the time scale. Session events arrive through
 * GameEventManager, subscribed in OnEnable, while UI buttons call the public methods directly. A
 * finished game passes through StateChange(GameOver), which saves records and coins via
 * SaveDataForLevel and SetStarsAndCoins and posts achievements and leaderboard scores through
 * Main.Instance. Half a second later it shows the win or lose panel. Counts and coins live in
 * GameData statics and are written to PreviewLabs.PlayerPrefs as they change.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using Heyzap;
using TMPro;
using Assets.Plugins.SmartLevelsMap.Scripts;

/// <summary>
/// The session's states. GameRevived is left at once, because its case in StateChange moves
/// straight on to GamePlay.
/// </summary>
public enum GameState
{
	WaitForStart,
	GamePlay,
	GamePaused,
	GamePurchase,
	GameReviveMenu,
	GameRevived,
	GameOver,
}

public class GameController : MonoBehaviour
{
	//UI panels
	public RectTransform startInfoPanel;
	public RectTransform fightStartPanel;
	public RectTransform winPanel;
	public RectTransform losePanel;
	public RectTransform hudPanel;
	public RectTransform pausePanel;
	public RectTransform revivePanel;
	public RectTransform bottomPanel;

	public TextMeshProUGUI gameTimeText;
	public TextMeshProUGUI enemyDetails;
	public TextMeshProUGUI freezePowerCount;
	public TextMeshProUGUI superPowerCount;
	public TextMeshProUGUI freezeCountShop;
	public TextMeshProUGUI forceCountShop;
	public TextMeshProUGUI totalCoinText;

	public GameObject boosterPanel;
	public GameObject ratingPanel;
	public GameObject msgOne;
	public GameObject msgTwo;
	public GameObject msgThree;

	// Public variables
	public AudioSource audioSource;
	public AudioClip endlessMusic;
	public AudioClip levelsMusic;
	public AudioClip winSound;
	public AudioClip knockOutSound;

	/// <summary>
	/// Changed only through SetState, which stores the old value in m_ePrevState and then runs
	/// StateChange.
	/// </summary>
	public GameState m_eCurrentState;
	public GameState m_ePrevState;

	//Private variables
	private int gameLevel = 1;
	/// <summary>
	/// Seconds of play counted by CurrentTime. It is reset to zero in Start and read at game over
	/// for stars, coins and best times.
	/// </summary>
	public static int gameTime = 0;
	private RectTransform resultPanel;
	
	//For Endless
	public static int bestTimeForLevelCompleted;
	public static int bestTimeForEndless;
	public static int mostEnemyForEndless;


	/// <summary>
	/// Set by SetStarsAndCoins. totalEarnedCoins is their sum and is also the amount added to the
	/// player's balance.
	/// </summary>
	public static int timeBonusCoins;
	public static int enemyBonusCoins;
	public static int totalEarnedCoins;
	private int starCountForLevel;
	/// <summary>
	/// Step of the in-game rating dialog, from 1 to 3; see RatingNo.
	/// </summary>
	private int ratingMsg = 1;
	private static HZIncentivizedAd.AdDisplayListener ld;

	/// OnEnable OnDisable Unity Functions
	void OnEnable()
	{
		// These events are static, so they keep a reference to this handler after the scene object
		// is gone. OnDisable removes each one so that a scene reload leaves no stale handlers and
		// no doubled calls.
		GameEventManager.GameInit += Initialize;
		GameEventManager.GameStart += GameStarted;
		GameEventManager.WaitForRevive += HandleWaitForRevive;
		GameEventManager.GameRevived += HandleGameRevived;
		GameEventManager.GameOver += GameOver;
		GameEventManager.VideoWatchForRevive += RevivePlayer;
		UniRate.Instance.OnPromptedForRating += OnPromptedForRating;
	}

	void OnDisable()
	{
		GameEventManager.GameInit -= Initialize;
		GameEventManager.GameStart -= GameStarted;
		GameEventManager.WaitForRevive -= HandleWaitForRevive;
		GameEventManager.GameRevived -= HandleGameRevived;
		GameEventManager.GameOver -= GameOver;
		GameEventManager.VideoWatchForRevive -= RevivePlayer;
		UniRate.Instance.OnPromptedForRating -= OnPromptedForRating;
	}

	void OnDestroy()
	{
	}

	//Unity Functions
	void Start()
	{
		// Every panel starts hidden. SetInfo below then decides whether the start info panel shows
		// or play begins at once.
		ratingPanel.SetActive(false);
		boosterPanel.SetActive(false);

		audioSource = this.transform.GetComponent<AudioSource>();

		gameTime = 0;
		bestTimeForLevelCompleted = 0;
		starCountForLevel = 0;
		m_eCurrentState = m_ePrevState = GameState.WaitForStart;
		hudPanel.gameObject.SetActive(false);
		winPanel.gameObject.SetActive(false);
		losePanel.gameObject.SetActive(false);
		fightStartPanel.gameObject.SetActive(false);
		startInfoPanel.gameObject.SetActive(false);
		pausePanel.gameObject.SetActive(false);
		revivePanel.gameObject.SetActive(false);
		bottomPanel.gameObject.SetActive(false);

		// A zero count shows "+". Tapping the power button at zero opens the booster shop through
		// UseFreezePower or UseSuperPower.
		freezePowerCount.text = "" + GameData.totalFreezePower;
		if (GameData.totalFreezePower == 0)
		{
			freezePowerCount.text = "+";
		}

		superPowerCount.text = "" + GameData.totalSuperPower;
		if (GameData.totalSuperPower == 0)
		{
			superPowerCount.text = "+";
		}

		SetInfo();

		//Initializing Heyzap
		HZIncentivizedAd.Fetch();
		// The listener receives every rewarded-ad outcome, and only a completed view leads to a
		// revive.
		HZIncentivizedAd.SetDisplayListener(RewardListener);
	}

	/// <summary>
	/// A completed rewarded video raises VideoWatchForRevive, which reaches RevivePlayer, then
	/// GameRevived, then HandleGameRevived and SetState(GameRevived). An incomplete view is
	/// ignored, so the revive menu stays open.
	/// </summary>
	HZIncentivizedAd.AdDisplayListener RewardListener = delegate (string adState, string adTag)
	{
		if (adState.Equals("incentivized_result_complete"))
		{
			GameEventManager.TriggerVideoWatchedForRevive();
		}
		if (adState.Equals("incentivized_result_incomplete"))
		{
		}
	};

	public void StopBGMusic()
	{
		// Pauses rather than stops, so ResumeGame can continue the track from the same point with
		// UnPause.
		if (audioSource != null && GameData.isSound)
			audioSource.Pause();
	}

	void PlayBGMusic()
	{
		if (audioSource != null && GameData.isSound)
		{
			if (GameData._gameMode == GameMode.Level)
				audioSource.clip = levelsMusic;
			else
				audioSource.clip = endlessMusic;

			audioSource.volume = 0.2f;
			audioSource.Play();
		}
	}

	/// <summary>
	/// Ticks once a second and reschedules itself only while in GamePlay. A pause stalls the
	/// pending tick rather than ending it, so entering GamePlay cancels it before starting a new
	/// chain. Example: 125 s shows "02:05".
	/// </summary>
	void CurrentTime()
	{
		gameTime++;

		gameTimeText.text = string.Format("{0:D2}:{1:D2}", (gameTime / 60), (gameTime % 60));

		if (m_eCurrentState == GameState.GamePlay)
			Invoke("CurrentTime", 1f);
	}

	//Unity Update
	void Update()
	{
		// Refreshed every frame. Level mode shows knockouts against the level's total, such as
		// "4/12"; Endless shows knockouts alone.
		if (GameData._gameMode == GameMode.Level)
			enemyDetails.text = EnemyManager.enemyKOCount + "/" + EnemyManager.enemyToBeCreated;
		else
			enemyDetails.text = EnemyManager.enemyKOCount + "";
	}

	//State Machine functions

	void SetState(GameState newState)
	{
		// Setting the current state again does nothing, so StateChange never reruns a state's
		// entry actions.
		if (m_eCurrentState != newState)
		{
			m_ePrevState = m_eCurrentState;
			m_eCurrentState = newState;
			StateChange();
		}
	}

	void StateChange()
	{
		switch (m_eCurrentState)
		{
			case GameState.WaitForStart:
				break;

			// This is also the path back from pause, the booster shop and revive. The time scale
			// is restored to 1 because the pause and shop states set it to 0.
			case GameState.GamePlay:
				gameTimeText.text = string.Format("{0:D2}:{1:D2}", (gameTime / 60), (gameTime % 60));
				hudPanel.gameObject.SetActive(true);
				pausePanel.gameObject.SetActive(false);
				Time.timeScale = 1;
				// Replaces any pending tick with a new chain, so only one clock runs.
				CancelInvoke("CurrentTime");
				Invoke("CurrentTime", 1f);
				break;

			case GameState.GamePaused:
				hudPanel.gameObject.SetActive(false);
				pausePanel.gameObject.SetActive(true);
				// A zero time scale freezes physics, scaled-time Invokes and the WaitForSeconds in
				// Unfreeze until GamePlay is entered again.
				Time.timeScale = 0;
				break;

			case GameState.GamePurchase:
				freezeCountShop.text = "You have: " + GameData.totalFreezePower;
				forceCountShop.text = "You have: " + GameData.totalSuperPower;
				totalCoinText.text = "" + GameData.totalCoinsAvailable;
				boosterPanel.SetActive(true);
				Time.timeScale = 0;
				break;

			case GameState.GameReviveMenu:
				// The handler runs again while the state is already GameReviveMenu, and returns at
				// once.
				GameEventManager.TriggerWaitForRevive();
				hudPanel.gameObject.SetActive(false);
				revivePanel.gameObject.SetActive(true);
				break;

			// Reached only through HandleGameRevived. The nested SetState call leaves m_ePrevState
			// as GameRevived once play resumes.
			case GameState.GameRevived:
				GameData.reviveCount++;
				revivePanel.gameObject.SetActive(false);
				SetState(GameState.GamePlay);
				break;

			case GameState.GameOver:
				// Counted before SaveDataForLevel, which stores it under "Games".
				GameData.totalGames++;
				
				if (audioSource != null && GameData.isSound)
					audioSource.Stop();
				

				// The clock is stopped here so that gameTime is final before SaveDataForLevel
				// reads it.
				CancelInvoke("CurrentTime");
				hudPanel.gameObject.SetActive(false);
				revivePanel.gameObject.SetActive(false);
				winPanel.gameObject.SetActive(false);
				losePanel.gameObject.SetActive(false);

				// This must run before CompleteLevel. On a win it calls SetStarsAndCoins, which
				// sets starCountForLevel for the level map.
				SaveDataForLevel();
				LevelsMap.SetLastPlayedLevel(GameData.currentLevelPlayed);
				if (Player.gameWon)
				{
					//Win Condition
					if (GameData.isSound)
						audioSource.PlayOneShot(winSound);

					LevelsMap.CompleteLevel(GameData.currentLevelPlayed,starCountForLevel);

					resultPanel = winPanel;

					if (GameData.currentLevelPlayed == 50 && !Main.Instance.questChecker.ACHIV_LEVEL_50)
					{
						PreviewLabs.PlayerPrefs.SetBool("YOUR_ACHIEVEMENT_ID_LEVEL_50", true);
						Main.Instance.questChecker.UpdateQuestStatus();
						Main.Instance.PostAchievement("YOUR_ACHIEVEMENT_ID_LEVEL_50");
					}
					
					Main.Instance.PostScoreToLeaderBoardLevelClear(GameData.currentLevelPlayed);
				}
				else
				{
					//Lose Condition
					if (GameData.isSound)
						audioSource.PlayOneShot(knockOutSound);
					resultPanel = losePanel;
				}

				// Writes all of this game's changes to storage. The result panel follows 0.5 s
				// later through ShowWin.
				PreviewLabs.PlayerPrefs.Flush();
				Invoke("ShowWin", 0.5f);

				break;
		}
	}

	//Save Highscore and Star count
	void SaveDataForLevel()
	{
		// Stored best times are lower-is-better, so a level with no record reads as 10000 s and
		// any finished time replaces it. Example: a stored 95 and a run of 80 give bestScore 80.
		PreviewLabs.PlayerPrefs.SetInt("Games", GameData.totalGames);
		string score = "Best_" + GameData.currentLevelPlayed;
		int prevScore = PreviewLabs.PlayerPrefs.GetInt(score, 10000);
		int bestScore = Mathf.Min(prevScore, gameTime);

		PreviewLabs.PlayerPrefs.SetInt("KOCnt", GameData.enemiesBumped);

		// At most one knockout achievement posts per call: the first of 500, 300, 100, 50 and 10
		// whose count is met and which is not yet earned. Example: 320 knockouts, with the 300
		// award held and the 100 award not, posts the 100 award.
		if (GameData.enemiesBumped >= 500
			&& !Main.Instance.questChecker.ACHIV_BUMPED_500)
		{
			PreviewLabs.PlayerPrefs.SetBool("YOUR_ACHIEVEMENT_ID_BUMPED_500", true);
			Main.Instance.questChecker.UpdateQuestStatus();
			Main.Instance.PostAchievement("YOUR_ACHIEVEMENT_ID_BUMPED_500");
		}
		else if (GameData.enemiesBumped >= 300
			&& !Main.Instance.questChecker.ACHIV_BUMPED_300)
		{
			PreviewLabs.PlayerPrefs.SetBool("YOUR_ACHIEVEMENT_ID_BUMPED_300", true);
			Main.Instance.questChecker.UpdateQuestStatus();
			Main.Instance.PostAchievement("YOUR_ACHIEVEMENT_ID_BUMPED_300");
		}
		else if (GameData.enemiesBumped >= 100
			&& !Main.Instance.questChecker.ACHIV_BUMPED_100)
		{
			PreviewLabs.PlayerPrefs.SetBool("YOUR_ACHIEVEMENT_ID_BUMPED_100", true);
			Main.Instance.questChecker.UpdateQuestStatus();
			Main.Instance.PostAchievement("YOUR_ACHIEVEMENT_ID_BUMPED_100");
		}
		else if (GameData.enemiesBumped >= 50
			&& !Main.Instance.questChecker.ACHIV_BUMPED_50)
		{
			PreviewLabs.PlayerPrefs.SetBool("YOUR_ACHIEVEMENT_ID_BUMPED_50", true);
			Main.Instance.questChecker.UpdateQuestStatus();
			Main.Instance.PostAchievement("YOUR_ACHIEVEMENT_ID_BUMPED_50");
		}
		else if (GameData.enemiesBumped >= 10
			&& !Main.Instance.questChecker.ACHIV_BUMPED_10)
		{
			PreviewLabs.PlayerPrefs.SetBool("YOUR_ACHIEVEMENT_ID_BUMPED_10", true);
			Main.Instance.questChecker.UpdateQuestStatus();
			Main.Instance.PostAchievement("YOUR_ACHIEVEMENT_ID_BUMPED_10");
		}

		PreviewLabs.PlayerPrefs.SetInt("ReviveCnt", GameData.reviveCount);
		// Revive awards use the same one-per-call chain, at 150, 100, 70, 30 and 10 revives.
		if(GameData.reviveCount >=150
			&& !Main.Instance.questChecker.ACHIV_REVIVE_150)
		{
			PreviewLabs.PlayerPrefs.SetBool("YOUR_ACHIEVEMENT_ID_REVIVE_150", true);
			Main.Instance.questChecker.UpdateQuestStatus();
			Main.Instance.PostAchievement("YOUR_ACHIEVEMENT_ID_REVIVE_150");
		}
		else if (GameData.reviveCount >= 100
			&& !Main.Instance.questChecker.ACHIV_REVIVE_100)
		{
			PreviewLabs.PlayerPrefs.SetBool("YOUR_ACHIEVEMENT_ID_REVIVE_100", true);
			Main.Instance.questChecker.UpdateQuestStatus();
			Main.Instance.PostAchievement("YOUR_ACHIEVEMENT_ID_REVIVE_100");
		}
		else if (GameData.reviveCount >= 70
			&& !Main.Instance.questChecker.ACHIV_REVIVE_70)
		{
			PreviewLabs.PlayerPrefs.SetBool("YOUR_ACHIEVEMENT_ID_REVIVE_70", true);
			Main.Instance.questChecker.UpdateQuestStatus();
			Main.Instance.PostAchievement("YOUR_ACHIEVEMENT_ID_REVIVE_70");
		}
		else if (GameData.reviveCount >= 30
			&& !Main.Instance.questChecker.ACHIV_REVIVE_30)
		{
			PreviewLabs.PlayerPrefs.SetBool("YOUR_ACHIEVEMENT_ID_REVIVE_30", true);
			Main.Instance.questChecker.UpdateQuestStatus();
			Main.Instance.PostAchievement("YOUR_ACHIEVEMENT_ID_REVIVE_30");
		}
		else if (GameData.reviveCount >= 10
			&& !Main.Instance.questChecker.ACHIV_REVIVE_10)
		{
			PreviewLabs.PlayerPrefs.SetBool("YOUR_ACHIEVEMENT_ID_REVIVE_10", true);
			Main.Instance.questChecker.UpdateQuestStatus();
			Main.Instance.PostAchievement("YOUR_ACHIEVEMENT_ID_REVIVE_10");
		}

		if (Player.gameWon)
		{
			bestTimeForLevelCompleted = bestScore;
			PreviewLabs.PlayerPrefs.SetInt(score, bestScore);
			SetStarsAndCoins();
		}
		else
		{
			// A Level-mode loss earns no coins and shows the stored best, or 10000 when the level
			// has none.
			if (GameData._gameMode == GameMode.Level)
				bestTimeForLevelCompleted = prevScore;
			else
			{
				// An Endless loss earns coins first, so that totalEarnedCoins can be compared with
				// the stored best run.
				SetStarsAndCoins();
				int bestCoin = PreviewLabs.PlayerPrefs.GetInt("InfiBestCoin", 0);
				// A new best run replaces all three stored records together and posts its
				// knockouts to the endless leaderboard.
				if (totalEarnedCoins > bestCoin)
				{
					PreviewLabs.PlayerPrefs.SetInt("InfiBestCoin", totalEarnedCoins);
					PreviewLabs.PlayerPrefs.SetInt("InfiBestTime", gameTime);
					PreviewLabs.PlayerPrefs.SetInt("InfiBestEnemy", EnemyManager.enemyKOCount);

					bestTimeForEndless = gameTime;
					mostEnemyForEndless = EnemyManager.enemyKOCount;
					Main.Instance.PostScoreToLeaderBoardEndless(EnemyManager.enemyKOCount);
				}
				else
				{
					// Otherwise the stored time and enemy count are shown. A value of -1 means no
					// time is stored, and this run's time is saved instead.
					bestTimeForEndless = PreviewLabs.PlayerPrefs.GetInt("InfiBestTime", -1);
					if (bestTimeForEndless == -1)
					{
						bestTimeForEndless = gameTime;
						PreviewLabs.PlayerPrefs.SetInt("InfiBestTime", gameTime);
					}
					else
					{
						PreviewLabs.PlayerPrefs.SetInt("InfiBestTime", bestTimeForEndless);
					}
					mostEnemyForEndless = PreviewLabs.PlayerPrefs.GetInt("InfiBestEnemy", 0);
				}
			}
		}
	}

	void SetStarsAndCoins()
	{
		// In Level mode the time bonus starts at 50 plus 50 per theme and shrinks with play time.
		// With themeID 1 (bonus 100): 100 s gives 3 stars and 100 coins, 150 s gives 2 stars and
		// 100 - 15 = 85, 200 s gives 1 star and 100 - 40 = 60, and over 240 s gives 1 star and 0.
		if (GameData._gameMode == GameMode.Level)
		{
			timeBonusCoins = 50 + 50 * GameData.themeID;

			int dimVal = 0;
			if (gameTime <= 120)
			{
				starCountForLevel = 3;
				dimVal = 0;
			}
			else if (gameTime > 120 && gameTime <= 180)
			{
				starCountForLevel = 2;
				dimVal = ((gameTime - 120) / 2);
			}
			else if (gameTime > 180 && gameTime <= 240)
			{
				starCountForLevel = 1;
				dimVal = (gameTime - 120) / 2;
			}
			else if (gameTime > 240)
			{
				starCountForLevel = 1;
				dimVal = timeBonusCoins;
			}

			timeBonusCoins -= dimVal;
			// The enemy bonus pays 15, 30 and 50 coins for each small, mid and large enemy listed
			// for the level.
			enemyBonusCoins = (GameData.enemiesForLevel.SmallEnemy * 15) + (GameData.enemiesForLevel.MidEnemy * 30) + (GameData.enemiesForLevel.LargeEnemy * 50);
		}
		else
		{
			// Endless pays one coin per second survived plus 15 per knockout. Example: 90 s and 6
			// knockouts give 90 + 90 = 180 coins.
			timeBonusCoins = gameTime;
			enemyBonusCoins = EnemyManager.enemyKOCount * 15;
		}

		totalEarnedCoins = timeBonusCoins + enemyBonusCoins;
		// Both the spendable balance and the lifetime total grow, but only the lifetime total
		// drives the coin achievements.
		GameData.totalCoinsAvailable += totalEarnedCoins;
		GameData.coinsLifeTime += totalEarnedCoins;

		PreviewLabs.PlayerPrefs.SetInt("CoinLife", GameData.coinsLifeTime);
		PreviewLabs.PlayerPrefs.SetInt("Coins", GameData.totalCoinsAvailable);

		// The 10K check stands apart from the chain below. In that chain only the first step of
		// 3K, 1K, 500 and 100 that is met and not yet earned posts.
		if(GameData.coinsLifeTime >= 10000
			&& !Main.Instance.questChecker.ACHIV_COINS_10K)
		{
			PreviewLabs.PlayerPrefs.SetBool("YOUR_ACHIEVEMENT_ID_COINS_10K", true);
			Main.Instance.questChecker.UpdateQuestStatus();
			Main.Instance.PostAchievement("YOUR_ACHIEVEMENT_ID_COINS_10K");
		}
		if (GameData.coinsLifeTime >= 3000
			&& !Main.Instance.questChecker.ACHIV_COINS_3K)
		{
			PreviewLabs.PlayerPrefs.SetBool("YOUR_ACHIEVEMENT_ID_COINS_3K", true);
			Main.Instance.questChecker.UpdateQuestStatus();
			Main.Instance.PostAchievement("YOUR_ACHIEVEMENT_ID_COINS_3K");
		}
		else if (GameData.coinsLifeTime >= 1000
			&& !Main.Instance.questChecker.ACHIV_COINS_1K)
		{
			PreviewLabs.PlayerPrefs.SetBool("YOUR_ACHIEVEMENT_ID_COINS_1K", true);
			Main.Instance.questChecker.UpdateQuestStatus();
			Main.Instance.PostAchievement("YOUR_ACHIEVEMENT_ID_COINS_1K");
		}
		else if (GameData.coinsLifeTime >= 500
			&& !Main.Instance.questChecker.ACHIV_COINS_500)
		{
			PreviewLabs.PlayerPrefs.SetBool("YOUR_ACHIEVEMENT_ID_COINS_500", true);
			Main.Instance.questChecker.UpdateQuestStatus();
			Main.Instance.PostAchievement("YOUR_ACHIEVEMENT_ID_COINS_500");
		}
		else if (GameData.coinsLifeTime >= 100
			&& !Main.Instance.questChecker.ACHIV_COINS_100)
		{
			PreviewLabs.PlayerPrefs.SetBool("YOUR_ACHIEVEMENT_ID_COINS_100", true);
			Main.Instance.questChecker.UpdateQuestStatus();
			Main.Instance.PostAchievement("YOUR_ACHIEVEMENT_ID_COINS_100");
		}
	}

	//Button call custom functions

	public void PlayGame()
	{
		// Endless reaches this from SetInfo in Start without a tap, and the click sound plays only
		// in Level mode.
		if (GameData._gameMode == GameMode.Level)
			Main.Instance.PlayButtonSound();

		GameEventManager.TriggerGameInit();
		HideInfo();
	}

	public void ReplayGame()
	{
		Main.Instance.PlayButtonSound();
		// The time scale is global and survives a scene load, so a reload from a paused state has
		// to reset it to 1.
		Time.timeScale = 1;
		Application.LoadLevel(Application.loadedLevel);
	}

	public void PauseGame()
	{
		Main.Instance.PlayButtonSound();
		StopBGMusic();
		SetState(GameState.GamePaused);
	}

	public void ResumeGame()
	{
		Main.Instance.PlayButtonSound();
		if (audioSource != null && GameData.isSound)
			audioSource.UnPause();
		SetState(GameState.GamePlay);
	}

	public void NextLevel()
	{
		Main.Instance.PlayButtonSound();
		Application.LoadLevel("LevelMap");
	}

	public void Home()
	{
		Main.Instance.PlayButtonSound();
		Time.timeScale = 1;	
		if (GameData._gameMode == GameMode.Level)
			Application.LoadLevel("LevelMap");
		else
			Application.LoadLevel("MainMenu");
	}

	public void ReviveWithCoin()
	{
		Main.Instance.PlayButtonSound();
		// A revive costs 10 coins, the same amount HandleWaitForRevive requires before it offers
		// the menu. With fewer coins the tap does nothing.
		if (GameData.totalCoinsAvailable >= 10)
		{
			GameData.totalCoinsAvailable -= 10;
			PreviewLabs.PlayerPrefs.SetInt("Coins", GameData.totalCoinsAvailable);
			GameEventManager.TriggerGameRevived();
		}
	}

	public void ReviveWithVedio()
	{
		Main.Instance.PlayButtonSound();

		// The revive happens later, when RewardListener reports a completed view.
		if (HZIncentivizedAd.IsAvailable())
		{
			HZIncentivizedAd.Show();	
		}
	}

	public void CancelRevive()
	{
		Main.Instance.PlayButtonSound();
		GameEventManager.TriggerGameOver();
	}

	public void ShareScore()
	{
		Main.Instance.PlayButtonSound();
		Main.Instance.ShareUniversal(EnemyManager.enemyKOCount);
	}

	public void RateMe()
	{
		Main.Instance.PlayButtonSound();
		UniRate.Instance.RateIfNetworkAvailable();
	}

	public void Shop()
	{
		Main.Instance.PlayButtonSound();
		Application.LoadLevelAsync("Shop");
	}

	public void UseFreezePower()
	{
		// Only one freeze may run at a time. With none left, the booster shop opens; while one is
		// active and stock remains, the tap is ignored.
		if (!GameData.IsFreezePowerActive && GameData.totalFreezePower > 0)
		{
			GameData.totalFreezePower--;
			Main.Instance.PlayButtonSound();
			GameData.IsFreezePowerActive = true;
			GameEventManager.TriggerFreezePower();
			// Unfreeze ends the effect after Constants.POWER_TIME seconds of scaled time, so a
			// pause makes the effect last longer.
			StartCoroutine("Unfreeze");
			PreviewLabs.PlayerPrefs.SetInt("Freeze", GameData.totalFreezePower);
			freezePowerCount.text = "" + GameData.totalFreezePower;
			if (GameData.totalFreezePower == 0)
			{
				freezePowerCount.text = "+";
			}
		}
		else if (GameData.totalFreezePower == 0)
		{
			SetState(GameState.GamePurchase);
		}
	}

	public void UseSuperPower()
	{
		// Same flow as UseFreezePower, but no timed end is started here.
		if (!GameData.ISSuperPowerActive && GameData.totalSuperPower > 0)
		{
			GameData.totalSuperPower--;
			PreviewLabs.PlayerPrefs.SetInt("SuperP", GameData.totalSuperPower);
			Main.Instance.PlayButtonSound();
			GameEventManager.TriggerSuperPower();
			superPowerCount.text = "" + GameData.totalSuperPower;
			if (GameData.totalSuperPower == 0)
			{
				superPowerCount.text = "+";
			}
		}
		else if (GameData.totalSuperPower == 0)
		{
			SetState(GameState.GamePurchase);
		}
	}

	IEnumerator Unfreeze()
	{
		yield return new WaitForSeconds(Constants.POWER_TIME);
		GameData.IsFreezePowerActive = false;
		GameEventManager.TriggerFreezePowerOver();
	}

	public void CloseBoosterPanel()
	{
		boosterPanel.SetActive(false);
		SetState(GameState.GamePlay);
	}

	public void BuyFreezePower()
	{
		Main.Instance.PlayButtonSound();
		// Each booster costs 50 coins. The stock label is set back to a number, replacing any "+",
		// and storage is flushed at once.
		if (GameData.totalCoinsAvailable >= 50)
		{
			GameData.totalFreezePower++;
			GameData.totalCoinsAvailable -= 50;

			freezeCountShop.text = "You have: " + GameData.totalFreezePower;
			freezePowerCount.text = "" + GameData.totalFreezePower;
			totalCoinText.text = "" + GameData.totalCoinsAvailable;

			PreviewLabs.PlayerPrefs.SetInt("Coins", GameData.totalCoinsAvailable);
			PreviewLabs.PlayerPrefs.SetInt("Freeze", GameData.totalFreezePower);
			PreviewLabs.PlayerPrefs.Flush();
		}
	}

	public void BuyForcePower()
	{
		Main.Instance.PlayButtonSound();
		if (GameData.totalCoinsAvailable >= 50)
		{
			GameData.totalSuperPower++;
			GameData.totalCoinsAvailable -= 50;

			forceCountShop.text = "You have: " + GameData.totalSuperPower;
			superPowerCount.text = "" + GameData.totalSuperPower;
			totalCoinText.text = "" + GameData.totalCoinsAvailable;

			PreviewLabs.PlayerPrefs.SetInt("Coins", GameData.totalCoinsAvailable);
			PreviewLabs.PlayerPrefs.SetInt("SuperP", GameData.totalSuperPower);
			PreviewLabs.PlayerPrefs.Flush();
		}
	}

	/// <summary>
	/// Handler for VideoWatchForRevive. It turns a watched ad into the same GameRevived event that
	/// a coin revive raises.
	/// </summary>
	void RevivePlayer()
	{
		GameEventManager.TriggerGameRevived();
	}

	//UniRate delegate calls
	void OnPromptedForRating()
	{
		// Each prompt shows the first question of the dialog.
		msgOne.SetActive(true);
		msgTwo.SetActive(false);
		msgThree.SetActive(false);
		ratingPanel.SetActive(true);	
		
	}
	
	/// <summary>
	/// Dialog steps: 1 is the first question, 2 follows a yes, 3 follows a no. A yes on step 2, or
	/// either answer on step 3, sends the result to UniRate and closes the panel.
	/// </summary>
	public void RatingNo()
	{
		Main.Instance.PlayButtonSound();
		if (ratingMsg == 1)
		{
			msgOne.SetActive(false);
			msgTwo.SetActive(false);
			msgThree.SetActive(true);
			ratingMsg = 3;
		}
		else if (ratingMsg == 3)
		{
			UniRate.Instance.SendMessage("UniRateUserDeclinedPrompt");
			ratingPanel.SetActive(false);
		}
		else if (ratingMsg == 2)
		{
			msgTwo.SetActive(false);
			msgThree.SetActive(true);
			ratingMsg = 3;
		}
	}

	public void RatingYES()
	{
		Main.Instance.PlayButtonSound();
		if (ratingMsg == 1)
		{
			msgOne.SetActive(false);
			msgTwo.SetActive(true);
			msgThree.SetActive(false);
			ratingMsg = 2;
		}
		else if (ratingMsg == 2)
		{
			UniRate.Instance.SendMessage("UniRateUserWantToRate");
			ratingPanel.SetActive(false);
		}
		else if (ratingMsg == 3)
		{
			UniRate.Instance.SendMessage("UniRateUserWantToRate");
			ratingPanel.SetActive(false);
		}
	}

	//Internal functions to be called using delegate or invoke

	void ShowWin()
	{
		// Shows an interstitial ad first unless ads are turned off, then the result panel chosen
		// in StateChange.
		if (!GameData.isNoads && GameData.totalGames > 0)
		{
			HZInterstitialAd.Show();
		}
		resultPanel.gameObject.SetActive(true);
		bottomPanel.gameObject.SetActive(true);
		UniRate.Instance.LogEvent(true);
	}

	void HideWin()
	{
		resultPanel.gameObject.SetActive(false);
	}

	void SetInfo()
	{
		// Level mode waits on the start info panel for the play button, while Endless starts at
		// once.
		if (GameData._gameMode == GameMode.Level)
		{
			startInfoPanel.gameObject.SetActive(true);
		}
		else
		{
			PlayGame();
		}
	}

	void HideInfo()
	{
		startInfoPanel.gameObject.SetActive(false);
		fightStartPanel.gameObject.SetActive(true);
		PlayBGMusic();
	}

	void Initialize()
	{
	}

	void GameStarted()
	{
		// Play begins 0.75 s after GameStart is raised, and the clock does not run until then.
		Invoke("StartGame", 0.75f);
	}

	void StartGame()
	{
		SetState(GameState.GamePlay);
	}

	void HandleWaitForRevive()
	{
		if (m_eCurrentState == GameState.GameReviveMenu)
			return;
		// The revive menu is offered only when a revive is possible, through 10 coins or an
		// available rewarded ad. Otherwise the game ends straight away.
		if (GameData.totalCoinsAvailable >= 10 || HZIncentivizedAd.IsAvailable())
		{
			if (GameData.isSound)
				audioSource.PlayOneShot(knockOutSound);
			SetState(GameState.GameReviveMenu);
		}
		else
		{
			GameEventManager.TriggerGameOver();
		}
	}

	void HandleGameRevived()
	{
		SetState(GameState.GameRevived);
	}

	void GameOver()
	{
		SetState(GameState.GameOver);
	}

}//GameController class
