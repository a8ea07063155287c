/*
 * Holds the game's shared settings, counters and current-session choices as static fields, so
 * every scene and class reads and writes the same values without an instance. GameController reads
 * the mode and level here and updates coins, powers and counts, saving them through PlayerPrefs
 * itself.
 */
using UnityEngine;

public enum GameScene
{
	Menu,
	Game,
	Result
}

public enum GameMode
{
	Level,
	Endless
}

public class GameData
{
	public static bool isTutorialOn = false;
	public static bool isSound;
	public static bool isNotifcations = false;
	public static bool isNoads = false;
	public static int bestScore = 0;
	public static int starsCnt = 0;
	public static int totalGames = 0;
	public static EnemySet enemiesForLevel;
	public static int themeID;
	public static int playerID;
	public static int currentLevelPlayed;
	public static int enemiesBumped;
	public static int reviveCount;
	public static int characterCount;
	public static int totalCoinsAvailable;
	public static int coinsLifeTime;
	public static int totalFreezePower = 0;
	public static int totalSuperPower = 0;
	public static string sceneID;
	/// <summary>
	/// Set by GameController.UseFreezePower and cleared by its Unfreeze coroutine when the freeze
	/// time ends.
	/// </summary>
	public static bool IsFreezePowerActive = false;
	public static bool ISSuperPowerActive = false;
	public static bool isLastSceenMap = false;
	public static bool isTutorialDone = false;
	public static GameMode _gameMode;
}
