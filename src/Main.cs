/*
 * Keeps one Main alive across scenes. The first instance marks itself DontDestroyOnLoad and copies
 * saved counters and flags from PlayerPrefs into the static GameData, while any later copy hands
 * over its settings panel and destroys itself. Start signs in through Social, and only on success
 * refreshes quest status and posts achievements. It also starts menu music when sound is on and
 * sends a player without a finished tutorial to the help scene. The public methods serve the menu
 * buttons, playing the click sound before loading a scene, and pass scores, achievements and share
 * links to Social and Application.OpenURL.
 */
using UnityEngine;
using PreviewLabs;
using PlayerPrefs = PreviewLabs.PlayerPrefs;

/// <summary>
/// The game's start, in the MainMenu scene: one Main lives across scenes, loads the saved progress,
/// signs in to the game service and serves the menu's buttons, sounds, sharing and reports.
/// </summary>
public class Main : MonoBehaviour
{
	/// <summary>
	/// Set by the first Awake and never cleared in this class.
	/// </summary>
	public static Main Instance;

	// Gameplay camera size, read by CameraZoom and TutorialController.
	public float camSize = 5f;
	public QuestCheck questChecker;
	public PurchaseManager _purchaseManager;
	public AudioSource menuAudioSource;
	public AudioClip buttonSound;
	public AudioClip menuMusic;
	public GameObject settingsPanel;
	public string pageURL;
	public string shareURL;

	void Awake()
	{
		// MainMenu is loaded again from other scenes; only the first Main is kept.
		if (Instance != null)
		{
			// The kept Main opens the settings panel of the menu that is shown.
			Instance.settingsPanel = settingsPanel;
			// Destroy takes effect later, so the duplicate's OnEnable still runs. The Instance
			// checks there keep it from subscribing to SoundOnOff.
			Destroy(gameObject);
			return;
		}
		Instance = this;
		DontDestroyOnLoad(gameObject);

		// Each value falls back to a default when unsaved: counters and the player id to 0, both
		// power-up totals to Constants.INITIAL_POWER_UPS, sound to on, and the tutorial and
		// isNoads flags to false.
		GameData.totalCoinsAvailable = PlayerPrefs.GetInt(Constants.TOTAL_COINS, 0);
		GameData.coinsLifeTime = PlayerPrefs.GetInt(Constants.TOTAL_COINS_LIFETIME, 0);
		GameData.enemiesBumped = PlayerPrefs.GetInt(Constants.ENEMIES_BUMPED, 0);
		GameData.reviveCount = PlayerPrefs.GetInt(Constants.REVIVE_COUNT, 0);
		GameData.characterCount = PlayerPrefs.GetInt(Constants.UNLOCK_COUNT, 0);
		GameData.totalFreezePower = PlayerPrefs.GetInt(Constants.TOTAL_FREEZE_POWER, Constants.INITIAL_POWER_UPS);
		GameData.totalSuperPower = PlayerPrefs.GetInt(Constants.TOTAL_SUPER_POWER, Constants.INITIAL_POWER_UPS);
		GameData.playerID = PlayerPrefs.GetInt(Constants.PLAYER_ID, 0);
		GameData.totalGames = PlayerPrefs.GetInt(Constants.GAME_COUNT, 0);
		GameData.isTutorialDone = PlayerPrefs.GetBool(Constants.TUTORIAL, false);
		GameData.isSound = PlayerPrefs.GetBool(Constants.SOUND, true);
		GameData.isNoads = PlayerPrefs.GetBool(Constants.NO_ADS, false);
	}

	void OnEnable()
	{
		if (Instance == this)
			GameEventManager.SoundOnOff += HandleSoundOnOff;
	}

	void OnDisable()
	{
		if (Instance == this)
			GameEventManager.SoundOnOff -= HandleSoundOnOff;
	}

	void Start()
	{
		// Quests and achievements are touched only after a successful sign-in. A failed sign-in
		// does nothing.
		Social.localUser.Authenticate(success =>
		{
			if (success)
			{
				questChecker.UpdateQuestStatus();
				questChecker.PostAchievements();
			}
		});

		if (GameData.isSound)
		{
			PlayMenuBGMusic();
		}

		if (!GameData.isTutorialDone)
		{
			// Until the tutorial flag is saved as done, every start of the menu sends the player
			// to the help scene.
			Application.LoadLevel(Constants.SCENE_HELP);
		}
	}

	public void PlayButtonSound()
	{
		if (GameData.isSound)
		{
			menuAudioSource.PlayOneShot(buttonSound);
		}
	}

	public void PlayMenuBGMusic()
	{
		menuAudioSource.clip = menuMusic;
		menuAudioSource.Play();
	}

	public void StopMenuBGMusic()
	{
		menuAudioSource.Stop();
	}

	void HandleSoundOnOff()
	{
		if (GameData.isSound)
			PlayMenuBGMusic();
		else
			StopMenuBGMusic();
	}

	#region Menu buttons

	public void Play()
	{
		PlayButtonSound();
		Application.LoadLevel(Constants.SCENE_MAP);
	}

	public void Endless()
	{
		PlayButtonSound();
		StopMenuBGMusic();
		// Endless mode always starts on L_1, and it goes through the Loading scene rather than
		// straight to the level.
		GameData._gameMode = GameMode.Endless;
		GameData.sceneID = "L_1";
		Application.LoadLevel("Loading");
	}

	public void Shop()
	{
		PlayButtonSound();
		// Cleared here, when the shop is opened from the menu.
		GameData.isLastSceenMap = false;
		Application.LoadLevel(Constants.SCENEL_SHOP);
	}

	public void Settings()
	{
		PlayButtonSound();
		settingsPanel.SetActive(true);
	}

	#endregion

	#region Game service

	public void PostAchievement(string id)
	{
		Social.ReportProgress(id, 100.0, success => { });
	}

	public void PostScoreToLeaderBoardLevelClear(int level)
	{
		Social.ReportScore(level, Constants.LEADER_BOARD_LEVEL_CLEAR, success => { });
	}

	public void PostScoreToLeaderBoardEndless(int score)
	{
		Social.ReportScore(score, Constants.LEADER_BOARD_ENDLESS_BEST, success => { });
	}

	public void ShowAcheivementsUI()
	{
		Social.ShowAchievementsUI();
	}

	public void ShowAllLeaderBoards()
	{
		Social.ShowLeaderboardUI();
	}

	public void ShowLeaderBoardForLevels()
	{
		Social.ShowLeaderboardUI();
	}

	#endregion

	#region Sharing

	public void ShareUniversal(int enemies)
	{
		ShareFromShop("I knocked out " + enemies + " enemies! ");

		// The share achievement is reported only while questChecker does not mark it done. The
		// saved flag is set first, then quest status is refreshed, then full progress is posted.
		if (!questChecker.ACHIV_SHARE_SCORE)
		{
			PlayerPrefs.SetBool("YOUR_ACHIEVEMENT_ID_SHARE_SCORE", true);
			questChecker.UpdateQuestStatus();
			PostAchievement("YOUR_ACHIEVEMENT_ID_SHARE_SCORE");
		}
	}

	public void ShareFromShop(string message)
	{
		// The message is percent-escaped before it is appended, so its spaces go out as %20.
		Application.OpenURL(shareURL + System.Uri.EscapeDataString(message));
	}

	public void FBConnect()
	{
		Application.OpenURL(pageURL);
	}

	#endregion
}
