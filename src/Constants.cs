using UnityEngine;

/// <summary>
/// Shared keys, names and tuning values; every member is a compile-time constant.
/// </summary>
public class Constants 
{
    // Ad Free version IAP Key
    public const string NO_ADS = "no_ads";

    /// <summary>
    /// Store product ids for the coin packs; each must match the id registered with the store for
    /// the purchase to resolve.
    /// </summary>
    public const string COINS_500 = "five_hundred";
    public const string COINS_1K = "one_thousand";
    public const string COINS_5K = "five_thousand";

    // Revive hours
    public const int H4 = 4;
    public const int H8 = 8;

    // Revive days
    public const int D1 = 1;
    public const int D3 = 3;
    public const int D7 = 7;
    public const int D14 = 14;
    public const int D30 = 30;

    // Scene names
    public const string SCENE_MAIN_MENU = "MainMenu";
    /// <summary>
    /// Scenes are loaded by these names, so each must match a scene in the build.
    /// </summary>
    public const string SCENE_HELP = "Help";
    public const string SCENE_MAP = "LevelMap";
    public const string SCENEL_SHOP = "Shop";

    // PlayerPref keys

    // Total coins
    public const string TOTAL_COINS = "Coins";
    // Total coins collected lifetime
    public const string TOTAL_COINS_LIFETIME = "CoinLife";
    // Total enemies bumped
    public const string ENEMIES_BUMPED = "KOCnt";
    // REVIVE count
    public const string REVIVE_COUNT = "ReviveCnt";
    // Total unlock heroes count
    public const string UNLOCK_COUNT = "HeroCnt";
    // Total freeze power up
    public const string TOTAL_FREEZE_POWER = "Freeze";
    // Total super power tumbs up
    public const string TOTAL_SUPER_POWER = "SuperP";
    // Theme 
    public const string THEME_ID = "Tid";
    // Hero Id
    public const string PLAYER_ID = "Pid";
    // Stars total
    public const string STAR_TOTAL = "Stars";
    // Endless high score
    public const string BEST_SCORE = "Best";
    // Completed tutorial
    public const string TUTORIAL = "Help";
    // Total game count
    public const string GAME_COUNT = "Games";

    // Settitings
    public const string SOUND = "Sound";
    /// <summary>
    /// Saved on the device under these PlayerPrefs keys, so renaming a key string leaves the value
    /// already stored behind.
    /// </summary>
    public const string NOTIFICATIONS = "Notif";

    // Enemy spwan delay time
    public const float ENEMY_DELAY = 2f; 
    // Maximum number of enemies on screen
    public const int MAX_ENEMY_COUNT = 4; 
    // Freeze and super power time
    public const float POWER_TIME = 15f;
    // Freeze power up cost
    public const int PRICE_FREEZE_POWER = 50;
    // Super power up cost
    public const int PRICE_FORCE_POWER = 50;
    // Rewarded coins after successful Unity Ad
    public const int REWARD_COINS = 100;
    // Initial power ups 
    public const int INITIAL_POWER_UPS = 1;

    // Tags
    public const string TAG_PLAYER = "Player";
    /// <summary>
    /// Must equal tags defined in the Unity tag manager: CompareTag on an undefined tag logs an
    /// error, while a plain == comparison just never matches.
    /// </summary>
    public const string TAG_WALL = "Wall";
    public const string TAG_ENEMY = "Enemy";
    public const string TAG_PLAY_AREA = "PlayArea";
    public const string TAG_POWER = "Power";
    public const string TAG_EDGES = "Edge";

    // Google Play Games Leader board and quest keys

    // Leader boards
    public const string LEADER_BOARD_LEVEL_CLEAR = "YOUR_LEADERBOARD_ID_LEVEL_CLEAR";
    /// <summary>
    /// Looked up by id on Google Play Games, so each must equal the id configured for the game
    /// there.
    /// </summary>
    public const string LEADER_BOARD_ENDLESS_BEST = "YOUR_LEADERBOARD_ID_ENDLESS_BEST";

    // Quests
    // Level quests
    public const string QUEST_LEVEL_1 = "YOUR_QUEST_ID_LEVEL_1";
    public const string QUEST_LEVEL_10 = "YOUR_QUEST_ID_LEVEL_10";
    public const string QUEST_LEVEL_20 = "YOUR_QUEST_ID_LEVEL_20";
    public const string QUEST_LEVEL_30 = "YOUR_QUEST_ID_LEVEL_30";
    public const string QUEST_LEVEL_40 = "YOUR_QUEST_ID_LEVEL_40";
    public const string QUEST_LEVEL_50 = "YOUR_QUEST_ID_LEVEL_50";
    // Enemy bump quests
    public const string QUEST_BUMPED_10 = "YOUR_QUEST_ID_BUMPED_10";
    public const string QUEST_BUMPED_50 = "YOUR_QUEST_ID_BUMPED_50";
    public const string QUEST_BUMPED_100 = "YOUR_QUEST_ID_BUMPED_100";
    public const string QUEST_BUMPED_300 = "YOUR_QUEST_ID_BUMPED_300";
    public const string QUEST_BUMPED_500 = "YOUR_QUEST_ID_BUMPED_500";
    // Total coins quests
    public const string QUEST_COINS_100 = "YOUR_QUEST_ID_COINS_100";
    public const string QUEST_COINS_500 = "YOUR_QUEST_ID_COINS_500";
    public const string QUEST_COINS_1K = "YOUR_QUEST_ID_COINS_1K";
    public const string QUEST_COINS_3K = "YOUR_QUEST_ID_COINS_3K";
    public const string QUEST_COINS_10K = "YOUR_QUEST_ID_COINS_10K";
    // Revive quess
    public const string QUEST_REVIVE_10 = "YOUR_QUEST_ID_REVIVE_10";
    public const string QUEST_REVIVE_30 = "YOUR_QUEST_ID_REVIVE_30";
    public const string QUEST_REVIVE_70 = "YOUR_QUEST_ID_REVIVE_70";
    public const string QUEST_REVIVE_100 = "YOUR_QUEST_ID_REVIVE_100";
    public const string QUEST_REVIVE_150 = "YOUR_QUEST_ID_REVIVE_150";
    // Unlock all
    public const string QUEST_UNLOCK_5 = "YOUR_QUEST_ID_UNLOCK_5";
    public const string QUEST_UNLOCK_ALL = "YOUR_QUEST_ID_UNLOCK_ALL";
    public const string QUEST_SHARE_SCORE = "YOUR_QUEST_ID_SHARE_SCORE";
}
