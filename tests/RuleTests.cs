// The rules that the jobs rest on, related cases grouped.
using System.Linq;
using Assets.Plugins.SmartLevelsMap.Scripts;
using UnityEngine;
using Xunit;

public class RuleTests
{
	/// <summary>
	/// Completes every level below upTo with three stars, so upTo becomes the newest open level;
	/// Unlock(41) completes levels 1 to 40, and level 41 is the one the map then opens.
	/// </summary>
	static void Unlock(int upTo)
	{
		for (int n = 1; n < upTo; n++)
			LevelsMap.CompleteLevel(n, 3);
	}

	/// <summary>
	/// Fails the test unless the fight reaches the win panel within the limit of 180f passed to
	/// Play.Fight.
	/// </summary>
	static void WinRound()
	{
		Assert.True(Play.Fight(() => Play.Shown("WinPanel"), 180f));
	}

	/// <summary>
	/// Plays the same level again through the replay, play and fight-start buttons, then waits 1.5f
	/// so the round is running before the next WinRound.
	/// </summary>
	static void Replay()
	{
		Play.Click("GameController.ReplayGame");
		Play.Click("GameController.PlayGame");
		Play.Click("FightStartAnim.StartFight");
		Play.Wait(1.5f);
	}

	[Fact]
	public void LineUp_FollowsTheLevelsThemeAndPlaceInIt()
	{
		Play.Start();
		Unlock(41);
		Play.Click("Main.Play");
		// Play.Wait returns the screen text, which here is the info panel of the newest open
		// level.
		string newest = Play.Wait(1.2f);
		Assert.Contains("LevelInfo: LEVEL 41", newest);
		Assert.Contains("LineUp1", newest);
		Assert.Contains("SmallCount: X 5", newest);
		Play.Click("LevelMapManager.CancelGame");

		string ten = Play.Do("level 10");
		Assert.Contains("LineUp3", ten);
		// Level 10 has 4 small, 4 mid and 2 large enemies, and these add up to the total of 10.
		Assert.Equal(new[] { 4, 4, 2, 10 }, new[] { GameData.enemiesForLevel.SmallEnemy, GameData.enemiesForLevel.MidEnemy, GameData.enemiesForLevel.LargeEnemy, GameData.enemiesForLevel.TotalEnemies });
		Assert.Contains("BigCount: X 2", ten);
		Play.Click("LevelMapManager.CancelGame");

		string twentyThree = Play.Do("level 23");
		Assert.Contains("LineUp2", twentyThree);
		Assert.Contains("MidCount: X 3", twentyThree);
		Assert.Equal(EnemyTypes.Two, GameData.enemiesForLevel.EnemyType);
		Play.Click("LevelMapManager.PlayLevel");
		// Playing level 23 loads scene L_3 and sets themeID to 3.
		Assert.Contains("scene: L_3", Play.Wait(0.1f));
		Assert.Equal(3, GameData.themeID);
	}

	[Fact]
	public void StarsAndCoins_FollowTheTime_AndTheBestTimeIsTheLowest()
	{
		Play.Start();
		Play.Click("Main.Play");
		Play.StartLevel(1);
		// Starting the clock at 150 makes the win land between 150 and 180, which this test
		// expects to give two stars.
		GameController.gameTime = 150;
		WinRound();
		int slow = GameController.gameTime;
		Assert.InRange(slow, 150, 180);
		Assert.Equal(2, LevelsMap._mapProgressManager.LoadLevelStarsCount(1));
		// Integer division: if the win lands at 160, the time bonus is 100 - (160 - 120) / 2 = 80.
		Assert.Equal(100 - (slow - 120) / 2, GameController.timeBonusCoins);
		Assert.Equal(15, GameController.enemyBonusCoins);

		Replay();
		// Starting at 250 gives no time bonus, and the best time stays at the lower first time.
		GameController.gameTime = 250;
		WinRound();
		Assert.Equal(0, GameController.timeBonusCoins);
		Assert.Equal(slow, GameController.bestTimeForLevelCompleted);
		Assert.Equal(2, LevelsMap._mapProgressManager.LoadLevelStarsCount(1));
		// Total coins are the first round's time bonus plus 15 enemy coins from each of the two
		// rounds; the second round adds no time bonus.
		Assert.Equal(100 - (slow - 120) / 2 + 15 + 15, GameData.totalCoinsAvailable);
	}

	[Fact]
	public void EndlessRecords_KeptByCoins_WithTheirTimeAndKnockOuts()
	{
		// Each StartWith argument seeds one saved preference as tab-separated name, type and
		// value.
		Play.StartWith("InfiBestCoin\tint\t1000", "InfiBestTime\tint\t500", "InfiBestEnemy\tint\t7");
		Play.Click("Main.Endless");
		Play.Wait(0.2f);
		Play.Click("FightStartAnim.StartFight");
		Assert.True(Play.FallOut(() => Play.Shown("RevivePanel")));
		Play.Click("GameController.CancelRevive");
		string lost = Play.Wait(1f);
		Assert.Equal(1000, PreviewLabs.PlayerPrefs.GetInt("InfiBestCoin", 0));
		Assert.Equal(500, PreviewLabs.PlayerPrefs.GetInt("InfiBestTime", 0));
		// The stored best of 500 is shown as 08:20, that is 8 minutes and 20 seconds.
		Assert.Contains("BestTime: TIME - 08:20", lost);
		Assert.Contains("BestEnemies: ENEMIES - 7", lost);
		// A run that keeps the old records sends no ENDLESS report.
		Assert.DoesNotContain(Social.reported, r => r.Contains("ENDLESS"));
	}

	[Fact]
	public void Win_ComesAtTheExactKnockOutCount_WithAtMostFourEnemiesOnTheField()
	{
		// The saved freeze count of 20 lets the fight below keep the freeze power running.
		Play.StartWith("Freeze\tint\t20");
		Unlock(5);
		Play.Click("Main.Play");
		Play.Wait(1.2f);
		Play.Click("LevelMapManager.CancelGame");
		Play.StartLevel(5);
		Assert.Equal(4, Play.Enemies.Count);
		int most = 0;
		bool early = false;
		Assert.True(Play.Fight(() =>
		{
			// Counts the enemies within 3.5 of the origin on both axes, and most keeps the highest
			// count seen.
			most = Mathf.Max(most, Play.Enemies.Count(e => Mathf.Abs(e.transform.position.x) < 3.5f && Mathf.Abs(e.transform.position.y) < 3.5f));
			// early turns true if the game is won before the fifth knockout.
			early |= Player.gameWon && EnemyManager.enemyKOCount < 5;
			if (Play.Shown("RevivePanel"))
				Play.Click("GameController.ReviveWithVedio");
			else if (!GameData.IsFreezePowerActive && Play.Shown("HudPanel"))
				Play.Click("GameController.UseFreezePower");
			return Play.Shown("WinPanel");
		}, 600f), Play.Screen + EnemyManager.enemyKOCount);
		Assert.Equal(4, most);
		Assert.False(early);
		Assert.Equal(5, EnemyManager.enemyKOCount);
	}

	[Fact]
	public void Revive_NeedsTenCoinsOrAReadyVideo()
	{
		Play.Start();
		Play.Click("Main.Play");
		Play.StartLevel(1);
		Assert.True(Play.FallOut(() => Play.Shown("RevivePanel")));
		// With no coins, the coin revive does nothing: the panel stays open and reviveCount stays
		// 0.
		Play.Click("GameController.ReviveWithCoin");
		Assert.True(Play.Shown("RevivePanel"));
		Assert.Equal(0, GameData.reviveCount);
		Play.Click("GameController.ReviveWithVedio");
		Assert.False(Play.Shown("RevivePanel"));
		Assert.Equal(1, GameData.reviveCount);
		// The video revive costs no coins.
		Assert.Equal(0, GameData.totalCoinsAvailable);
	}

	[Fact]
	public void Boosters_Cost50Coins_AndAnEmptyOneOpensThePanel()
	{
		// 99 coins is one short of paying for two boosters at 50 each.
		Play.StartWith("Coins\tint\t99", "SuperP\tint\t0");
		Play.Click("Main.Play");
		Play.StartLevel(1);
		Assert.Contains("SuperPowerButton: +", Play.Screen);
		// With no super powers the button shows "+", and pressing it opens the booster panel
		// instead of using a power.
		Assert.Contains("BoosterPanel", Play.Click("GameController.UseSuperPower"));
		Play.Click("GameController.BuyForcePower");
		Assert.Equal(49, GameData.totalCoinsAvailable);
		Assert.Equal(1, GameData.totalSuperPower);
		Play.Click("GameController.BuyFreezePower");
		// After the first purchase, 99 - 50 = 49 coins are left, so the freeze purchase is refused
		// and no coins are taken.
		Assert.Equal(49, GameData.totalCoinsAvailable);
		Assert.Equal(1, GameData.totalFreezePower);
		Play.Click("GameController.CloseBoosterPanel");
		Play.Click("GameController.UseSuperPower");
		Assert.True(GameData.ISSuperPowerActive);
		// Using the one bought super power leaves a saved count of zero.
		Assert.Equal(0, PreviewLabs.PlayerPrefs.GetInt("SuperP", -1));
	}

	[Fact]
	public void Heroes_CostTheirPrice_AndHero1OpensOnlyByTheLike()
	{
		Play.StartWith("Coins\tint\t299");
		Play.Click("Main.Shop");
		// Each drag of -300 moves the shop on to the next hero.
		Play.Do("drag -300");
		Play.Wait(0.5f);
		Play.Click("ShopController.BuyCharacter");
		// Hero_1 is not sold for coins, even with 299 available.
		Assert.False(PreviewLabs.PlayerPrefs.GetBool("Hero_1", false));
		Play.Do("drag -300");
		Play.Wait(0.5f);
		Play.Click("ShopController.BuyCharacter");
		Assert.False(PreviewLabs.PlayerPrefs.GetBool("Hero_2", false));
		Assert.Equal(299, GameData.totalCoinsAvailable);
		GameData.totalCoinsAvailable = 300;
		// Hero_2 is refused at 299 coins and bought at exactly 300, which leaves 0.
		Play.Click("ShopController.BuyCharacter");
		Assert.True(PreviewLabs.PlayerPrefs.GetBool("Hero_2", false));
		Assert.Equal(0, GameData.totalCoinsAvailable);
	}

	[Fact]
	public void Store_CreditsOnlyWhatIsPaid_AndRestoresOnlyWhatWasBought()
	{
		string folder = Play.Start();
		// Set again after each start so that store purchases complete as paid.
		Prime31.GoogleIAB.answersPaid = true;
		Play.Click("Main.Shop");
		Play.Click("ShopController.MoreCoins");
		Play.Click("ShopController.BuyCoins 500");
		Play.Click("ShopController.BuyCoins 1000");
		// Both packs are credited, 500 + 1000, and saved to the Coins preference.
		Assert.Equal(1500, GameData.totalCoinsAvailable);
		Assert.Equal(1500, PreviewLabs.PlayerPrefs.GetInt("Coins", 0));
		Play.Click("ShopController.HomePressed");
		Play.Wait(0.1f);
		Play.Click("Main.Settings");
		Play.Click("SettingsPref.BuyNoAds");
		Assert.True(GameData.isNoads);
		Assert.DoesNotContain("Purchase Restored", string.Join("\n", Play.Log));

		// Starting again with the same folder keeps the saved data, so isNoads is true before any
		// restore.
		Play.Start(folder: folder);
		Prime31.GoogleIAB.answersPaid = true;
		Assert.True(GameData.isNoads);
		Play.Wait(0.6f);
		Play.Click("Main.Settings");
		Play.Click("SettingsPref.RestorePurchase");
		Assert.Contains("Restore Purchase", Play.Log);
		Assert.Contains(Play.Log, l => l.Contains("Purchase Restored"));
	}

	[Fact]
	public void TieredAchievements_HigherTierFirst_LowerOnTheNextRound_EachOnce()
	{
		// Seeds counts just below the next tiers, so one win reports BUMPED_50 and COINS_3K, while
		// BUMPED_10 comes only in a later round.
		Play.StartWith("KOCnt\tint\t59", "CoinLife\tint\t2950", "YOUR_ACHIEVEMENT_ID_COINS_100\tbool\tTrue",
			"YOUR_ACHIEVEMENT_ID_COINS_500\tbool\tTrue", "YOUR_ACHIEVEMENT_ID_COINS_1K\tbool\tTrue");
		Play.Click("Main.Play");
		Play.StartLevel(1);
		WinRound();
		Assert.Contains("achievement YOUR_ACHIEVEMENT_ID_BUMPED_50 100", Social.reported);
		Assert.DoesNotContain("achievement YOUR_ACHIEVEMENT_ID_BUMPED_10 100", Social.reported);
		Assert.Contains("achievement YOUR_ACHIEVEMENT_ID_COINS_3K 100", Social.reported);
		Replay();
		WinRound();
		Replay();
		WinRound();
		// Over the three wins, each achievement is reported exactly once.
		Assert.Single(Social.reported, r => r.Contains("BUMPED_50"));
		Assert.Single(Social.reported, r => r.Contains("BUMPED_10"));
		Assert.Single(Social.reported, r => r.Contains("COINS_3K"));
	}
}
