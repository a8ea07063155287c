// One test a job of shared/JOBS.md, each played from the example's start.
using System.Linq;
using Assets.Plugins.SmartLevelsMap.Scripts;
using UnityEngine;
using Xunit;

/// <summary>
/// Each test boots the game through Play and drives it with named clicks, gestures and simulated
/// waits. It then checks the returned screen text, the log, Social.reported and the saved prefs.
/// Play.Start and Play.StartWith return a save folder, and passing it back to Play.Start restarts
/// over the same saved data, which is how persistence is checked. StartWith seeds prefs from
/// tab-separated name, type and value lines. Static game state such as GameData and EnemyManager is
/// read directly, so the assertions follow the order of the clicks.
/// </summary>
public class JobTests
{
	[Fact]
	public void Start_FirstRunShowsTutorial_LaterRunShowsMenuAndPostsEarnedAchievements()
	{
		// A fresh save that has not finished the tutorial opens in Help; the returned folder is
		// restarted at the end.
		string folder = Play.Start(tutorialDone: false);
		Assert.Contains("scene: Help", Play.Screen);
		Assert.Same(Main.Instance, Play.Find<Main>());
		// These prefs must survive into the restart below, which must load 42 coins and report the
		// earned achievement at 100.
		PreviewLabs.PlayerPrefs.SetBool("YOUR_ACHIEVEMENT_ID_BUMPED_10", true);
		PreviewLabs.PlayerPrefs.SetInt(Constants.TOTAL_COINS, 42);
		Play.Click("TutorialController.SkipHelp");

		Play.Start(folder: folder);
		Assert.Contains("scene: MainMenu", Play.Screen);
		Assert.Equal(42, GameData.totalCoinsAvailable);
		Assert.Contains("achievement YOUR_ACHIEVEMENT_ID_BUMPED_10 100", Social.reported);
	}

	[Fact]
	public void MainMenu_OpensMapEndlessShopAndSettings()
	{
		Play.Start();
		Assert.Contains("scene: LevelMap", Play.Click("Main.Play"));
		Assert.Contains("scene: MainMenu", Play.Click("LevelMapManager.MainMenu"));
		// Coming back to MainMenu must not leave a second Main alive.
		Assert.Equal(1, EngineHost.Objects.Count(o => o.GetComponent<Main>() != null));
		Assert.Contains("scene: Loading", Play.Click("Main.Endless"));
		// Endless goes through the Loading scene, which reaches L_1 within 0.2 s of simulated
		// time.
		Assert.Contains("scene: L_1", Play.Wait(0.2f));
		Assert.Equal(GameMode.Endless, GameData._gameMode);
		Assert.True(Play.Shown("FightStartPanel"));
		Assert.Contains("scene: MainMenu", Play.Click("GameController.Home"));
		Assert.Contains("scene: Shop", Play.Click("Main.Shop"));
		Play.Click("ShopController.HomePressed");
		// Home from the shop changes scene only after a further wait, not on the click.
		Assert.Contains("scene: MainMenu", Play.Wait(0.1f));
		// Settings opens as a panel over MainMenu, not as a scene.
		Assert.Contains("SettingsPanel", Play.Click("Main.Settings"));
	}

	[Fact]
	public void Tutorial_StepsAimFailRetryClearAndFinish()
	{
		string folder = Play.Start(tutorialDone: false);
		Assert.True(Play.Shown("Step1Panel"));
		// Text after the space in a click name is passed as the argument, here the step number.
		Assert.Contains("Step2Panel", Play.Click("TutorialController.MoveToStep 2"));
		Assert.Contains("Step3Panel", Play.Click("TutorialController.MoveToStep 3"));
		Play.Wait(1f);
		Assert.Contains("Step4Panel", Play.Do("press"));
		Play.Do("release");

		// FallOut and Fight return whether their condition came true. Losing the hero during the
		// tutorial must bring Step6Panel, not a lose panel.
		Assert.True(Play.FallOut(() => Play.Shown("Step6Panel")));
		Play.Click("TutorialController.MoveToStep 6");
		// Step 6 sets up exactly one enemy at (-1.5, 2) in its parent's space, and Fight then has
		// up to 60 s to reach Step5Panel.
		Assert.Equal(new Vector3(-1.5f, 2f, 0f), Play.Enemies.Single().transform.localPosition);
		Assert.True(Play.Fight(() => Play.Shown("Step5Panel"), 60f));

		Play.Click("TutorialController.MoveToStep 5");
		// Finishing step 5 returns to MainMenu and clears isTutorialOn, so the restart opens
		// MainMenu instead of Help.
		Assert.Contains("scene: MainMenu", Play.Wait(0.1f));
		Assert.False(GameData.isTutorialOn);
		Play.Start(folder: folder);
		Assert.Contains("scene: MainMenu", Play.Screen);
	}

	[Fact]
	public void Settings_SoundSavedAndEachButtonReachesItsService()
	{
		string folder = Play.Start();
		Play.Click("Main.Settings");
		// The sound button's bracketed name shows its state. Off stops the menu music and the next
		// toggle restarts it.
		Assert.Contains("SoundButton[SoundOff]", Play.Click("SettingsPref.SoundOnOff"));
		Assert.False(Main.Instance.menuAudioSource.isPlaying);
		Play.Click("SettingsPref.SoundOnOff");
		Assert.True(Main.Instance.menuAudioSource.isPlaying);
		// A third toggle leaves sound off, which is the state the restart must read back.
		Play.Click("SettingsPref.SoundOnOff");
		Play.Click("SettingsPref.RateMe");
		Play.Click("SettingsPref.FBLike");
		Play.Click("SettingsPref.ShowAchievement");
		Play.Click("SettingsPref.ShowLeaderBord");
		Play.Click("SettingsPref.BuyNoAds");
		Play.Click("SettingsPref.RestorePurchase");
		// Each button is checked only by its trace: addresses through OpenURL, and social screens
		// and the purchase request in the log.
		Assert.Contains("OpenURL market://details?id=APP_ID", Play.Log);
		Assert.Contains("OpenURL https://example.com/arena-game", Play.Log);
		Assert.Contains("Social: achievements screen", Play.Log);
		Assert.Contains("Social: leaderboards screen", Play.Log);
		Assert.Contains("Purchasing product - no_ads", Play.Log);
		// Neither restore nor the purchase request may grant no-ads.
		Assert.DoesNotContain("Restore Purchase", Play.Log);
		Assert.False(GameData.isNoads);
		Assert.DoesNotContain("SettingsPanel", Play.Click("SettingsPref.BackFromSettings"));
		Play.Click("Main.Settings");
		Play.Click("SettingsPref.Help");
		string help = Play.Wait(0.1f);
		Assert.Contains("scene: Help", help);
		// Help from settings loads the Help scene, and the panel must not come with it.
		Assert.DoesNotContain("SettingsPanel", help);

		Play.Start(folder: folder);
		Assert.False(GameData.isSound);
	}

	[Fact]
	public void LevelMap_HeroInfoConfirmationLineUpAndButtons()
	{
		// A seeded Pid of 6 selects hero 6, whose name, stats and map sprite the map must show.
		Play.StartWith("Pid\tint\t6");
		string map = Play.Click("Main.Play");
		Assert.Contains("HeroName: PANDY", map);
		Assert.Contains("Spin2, Force2, Weight3", map);
		Assert.Equal("Hero_6", Play.Find<LevelMapManager>().mapCharacter.sprite.name);
		// Level 2 is not open yet, so tapping it must show no confirmation.
		Assert.DoesNotContain("ConfirmationPanel", Play.Do("level 2"));
		string confirm = Play.Do("level 1");
		Assert.Contains("LevelInfo: LEVEL 1", confirm);
		Assert.Contains("Stars0", confirm);
		Assert.Contains("LineUp1", confirm);
		Assert.Contains("SmallCount: X 1", confirm);
		Assert.DoesNotContain("ConfirmationPanel", Play.Click("LevelMapManager.CancelGame"));
		Assert.Contains("SettingsPanel", Play.Click("LevelMapManager.Settings"));
		Play.Click("LevelMapManager.BackFromSetting");
		Play.Click("LevelMapManager.LeaderBoard");
		Assert.Contains("Social: leaderboards screen", Play.Log);
		Play.Click("LevelMapManager.Shop");
		Assert.Contains("scene: Shop", Play.Wait(0.1f));
		// Leaving the map for the shop sets isLastSceenMap, so the shop's Home returns to the map.
		Assert.True(GameData.isLastSceenMap);

		// A newly unlocked level posts its achievement and opens by itself.
		for (int n = 1; n <= 10; n++)
			LevelsMap.CompleteLevel(n, 3);
		Play.Click("ShopController.HomePressed");
		Play.Wait(1.2f);
		Assert.Contains("LevelInfo: LEVEL 11", Play.Screen);
		Assert.Contains("achievement YOUR_ACHIEVEMENT_ID_LEVEL_10 100", Social.reported);
		Play.Click("LevelMapManager.PlayLevel");
		// Level 11 plays in scene L_2.
		Assert.Contains("scene: L_2", Play.Wait(0.1f));
		Play.Click("GameController.Home");
		Assert.Contains("scene: MainMenu", Play.Click("LevelMapManager.MainMenu"));
	}

	[Fact]
	public void LevelRoundWon_KnockingAllOutSavesStarsCoinsBestTimeAndOpensNextLevel()
	{
		Play.Start();
		Play.Click("Main.Play");
		Play.Do("level 1");
		Play.Click("LevelMapManager.PlayLevel");
		string info = Play.Wait(0.2f);
		Assert.Contains("Level: LEVEL 1", info);
		Assert.Contains("Enemies: ENEMY - 1", info);
		Assert.Contains("Stars0", info);
		Assert.Contains("FightTitle:", Play.Click("GameController.PlayGame"));
		Play.Click("FightStartAnim.StartFight");
		// 1.5 s after StartFight there is one enemy at (-2.2, 2.2), and the clock still reads
		// 00:00.
		string fight = Play.Wait(1.5f);
		Assert.Single(Play.Enemies);
		Assert.Equal(new Vector2(-2.2f, 2.2f), (Vector2)Play.Enemies[0].transform.position);
		Assert.Contains("KnockOuts: 0/1", fight);
		Assert.Contains("Clock: 00:00", fight);

		Assert.True(Play.Fight(() => Play.Shown("WinPanel"), 120f));
		string won = Play.Wait(0.1f);
		Assert.Equal(1, EnemyManager.enemyKOCount);
		// The best time is gameTime split as minutes and seconds, so 75 s shows 01:15, and it is
		// saved under Best_1.
		Assert.Contains("Best: BEST - " + string.Format("{0:D2}:{1:D2}", GameController.gameTime / 60, GameController.gameTime % 60), won);
		// The save starts with no coins, so the total equals what this round earned.
		Assert.Equal(GameController.totalEarnedCoins, GameData.totalCoinsAvailable);
		Assert.Equal(GameController.gameTime, PreviewLabs.PlayerPrefs.GetInt("Best_1", 0));
		Assert.Equal(3, LevelsMap._mapProgressManager.LoadLevelStarsCount(1));
		Assert.Contains("Stars3", won);
		Assert.False(LevelsMap.IsLevelLocked(2));
	}

	[Fact]
	public void LevelRoundLost_ReviveWithCoinsThenSecondFallEndsRound()
	{
		// The 25 seeded coins pay for one revive costing 10, leaving 15.
		Play.StartWith("Coins\tint\t25");
		Play.Click("Main.Play");
		Play.StartLevel(1);
		Assert.True(Play.FallOut(() => Play.Shown("RevivePanel")));
		Play.Click("GameController.ReviveWithCoin");
		// Reviving puts the hero back within 0.5 of the origin.
		Assert.True(Play.Hero.transform.position.magnitude < 0.5f);
		Assert.Equal(15, GameData.totalCoinsAvailable);
		Assert.Equal(1, GameData.reviveCount);
		Assert.True(Play.Shown("HudPanel"));
		Play.Wait(2f);

		// After one revive, the second fall goes straight to the lose panel, and with no best time
		// yet the best label shows a question mark.
		Assert.True(Play.FallOut(() => Play.Shown("LosePanel")));
		string lost = Play.Wait(0.1f);
		Assert.DoesNotContain("RevivePanel", lost);
		Assert.Contains("Failed: LEVEL FAILED", lost);
		Assert.Contains("Best: BEST - ?", lost);
	}

	[Fact]
	public void EndlessRound_CountsKnockOutsAndEndsOnFallWithRecords()
	{
		Play.Start();
		Play.Click("Main.Endless");
		Play.Wait(0.2f);
		Play.Click("FightStartAnim.StartFight");
		Play.Wait(1.5f);
		Assert.True(Play.Fight(() => EnemyManager.enemyKOCount >= 1, 120f));
		Play.Wait(2.5f);
		// Either panel is accepted, and CancelRevive then ends the round.
		Assert.True(Play.FallOut(() => Play.Shown("RevivePanel") || Play.Shown("LosePanel")));
		Play.Click("GameController.CancelRevive");
		string lost = Play.Wait(1f);
		// Enemies spawned after the opening wave go with the round too.
		Assert.Empty(Play.Enemies);
		int ko = EnemyManager.enemyKOCount;
		Assert.Contains("Level: GAME OVER", lost);
		Assert.Contains("Enemies: ENEMIES - " + ko, lost);
		Assert.Contains("BestEnemies: ENEMIES - " + ko, lost);
		// Endless pays one coin per second plus 15 per knock-out, so 40 s with 2 knock-outs gives
		// 70. That total is saved as InfiBestCoin, and the knock-out count goes to the endless
		// leaderboard.
		Assert.Equal(GameController.gameTime + 15 * ko, GameData.totalCoinsAvailable);
		Assert.Equal(GameData.totalCoinsAvailable, PreviewLabs.PlayerPrefs.GetInt("InfiBestCoin", 0));
		Assert.Contains("score " + ko + " YOUR_LEADERBOARD_ID_ENDLESS_BEST", Social.reported);
	}

	[Fact]
	public void PauseResumeReplayNextHomeAndShare()
	{
		Play.Start();
		Play.Click("Main.Play");
		Play.StartLevel(1);
		Play.Wait(2f);
		string paused = Play.Click("GameController.PauseGame");
		Assert.Contains("PausePanel", paused);
		string clock = Play.Find<GameController>().gameTimeText.text;
		Play.Wait(5f);
		// While paused, five seconds of simulated time must leave the clock text unchanged.
		Assert.Equal(clock, Play.Find<GameController>().gameTimeText.text);
		Play.Click("GameController.ResumeGame");
		Play.Wait(4f);
		// One second a second after resume: the tick stalled by the pause runs no second clock.
		System.TimeSpan gained = System.TimeSpan.Parse("00:" + Play.Find<GameController>().gameTimeText.text) - System.TimeSpan.Parse("00:" + clock);
		Assert.InRange(gained.TotalSeconds, 3, 4);

		int loads = EngineHost.SceneLoads;
		Assert.Contains("StartInfoPanel", Play.Click("GameController.ReplayGame"));
		// Replay must really reload the scene and must leave timeScale at 1.
		Assert.True(EngineHost.SceneLoads > loads);
		Assert.Equal(1f, Time.timeScale);
		Play.Click("GameController.PlayGame");
		Play.Click("FightStartAnim.StartFight");
		Play.Wait(1.5f);
		Assert.True(Play.Fight(() => Play.Shown("WinPanel"), 120f));
		Play.Click("GameController.ShareScore");
		// Share opens an address whose text carries the knock-out count, and it posts the share
		// achievement.
		Assert.Contains("OpenURL https://example.com/share?text=I%20knocked%20out%201%20enemies%21%20", Play.Log);
		Assert.Contains("achievement YOUR_ACHIEVEMENT_ID_SHARE_SCORE 100", Social.reported);
		Assert.Contains("scene: LevelMap", Play.Click("GameController.NextLevel"));
		Play.StartLevel(2);
		// Home from a level reached through the map returns to the map, not the menu.
		Assert.Contains("scene: LevelMap", Play.Click("GameController.Home"));
	}

	[Fact]
	public void Boosters_FreezeAndSuperPowerLast15Seconds_EmptyOpensPanelToBuy()
	{
		Play.StartWith("Coins\tint\t60", "SuperP\tint\t2");
		Play.Click("Main.Play");
		Play.StartLevel(1);
		Play.Click("GameController.UseFreezePower");
		Assert.True(GameData.IsFreezePowerActive);
		Assert.All(Play.Enemies, e => Assert.True(e.transform.FindChild("FreezeEffect").gameObject.activeSelf));
		// Freeze shows every enemy's FreezeEffect child. The button then shows + because no freeze
		// is left, which is why the later click opens BoosterPanel.
		Assert.Contains("FreezeButton: +", Play.Screen);
		Play.Click("GameController.UseSuperPower");
		// Super power raises the hero's mass from 1.5 to 120, and the fall below drops it back at
		// once.
		Assert.Equal(120f, Play.Hero.GetComponent<Rigidbody2D>().mass);
		// A second use after a fall and revive lasts its own 15 s, not the first use's.
		Assert.True(Play.FallOut(() => Play.Shown("RevivePanel")));
		Assert.Equal(1.5f, Play.Hero.GetComponent<Rigidbody2D>().mass);
		Play.Click("GameController.ReviveWithVedio");
		Play.Click("GameController.UseSuperPower");
		Play.Wait(14.8f);
		// 14.8 s after the second use the mass is still 120. By 15.1 s that use and the freeze
		// have both ended.
		Assert.Equal(120f, Play.Hero.GetComponent<Rigidbody2D>().mass);
		Play.Wait(0.3f);
		Assert.False(GameData.IsFreezePowerActive);
		Assert.All(Play.Enemies, e => Assert.False(e.transform.FindChild("FreezeEffect").gameObject.activeSelf));
		Assert.Equal(1.5f, Play.Hero.GetComponent<Rigidbody2D>().mass);

		Assert.Contains("BoosterPanel", Play.Click("GameController.UseFreezePower"));
		// The booster panel stops time until it is closed.
		Assert.Equal(0f, Time.timeScale);
		Play.Click("GameController.BuyFreezePower");
		// A freeze costs 50 here: 60 - 50 = 10.
		Assert.Equal(10, GameData.totalCoinsAvailable);
		Assert.Equal(1, GameData.totalFreezePower);
		Play.Click("GameController.CloseBoosterPanel");
		Assert.Equal(1f, Time.timeScale);
		Assert.True(Play.Shown("HudPanel"));
	}

	[Fact]
	public void RatingPrompt_AfterResults_ThreeStepDialogSendsAnswer()
	{
		// With the event count seeded at 2, the rating prompt follows this win's results.
		Play.StartWith("UniRate.EventCount\tint\t2");
		Play.Click("Main.Play");
		Play.StartLevel(1);
		Assert.True(Play.Fight(() => Play.Shown("WinPanel"), 120f));
		Assert.Contains("Question1: ENJOYING THE GAME?", Play.Wait(0.1f));
		// No to the first question jumps to question 3, where yes opens the store page, hides the
		// panel and saves Rated.
		Assert.Contains("Question3:", Play.Click("GameController.RatingNo"));
		Play.Click("GameController.RatingYES");
		Assert.False(Play.Shown("RatingPanel"));
		Assert.Contains("OpenURL market://details?id=APP_ID", Play.Log);
		Assert.True(PreviewLabs.PlayerPrefs.GetBool("UniRate.Rated", false));
	}

	[Fact]
	public void Shop_CarouselLikeBuySelectPlayBoostersCoinShopTabsShareHome()
	{
		string folder = Play.StartWith("Coins\tint\t400");
		string shop = Play.Click("Main.Shop");
		Assert.Contains("HeroName: BUMPY", shop);
		Assert.Contains("PlayButtonText: PLAY", shop);
		Play.Do("drag -280");
		string dippy = Play.Wait(0.5f);
		Assert.Contains("HeroName: DIPPY", dippy);
		Assert.Contains("LikeButton", dippy);
		// A drag of -280 snaps the carousel to -300, within 1 decimal, which brings DIPPY forward.
		Assert.Equal(-300f, Play.Find<ShopController>().scrollContent.anchoredPosition.x, 1);
		Play.Click("ShopController.FbLike");
		Assert.Contains("OpenURL https://example.com/arena-game", Play.Log);
		// Liking sets the Hero_1 pref.
		Assert.True(PreviewLabs.PlayerPrefs.GetBool("Hero_1", false));

		Play.Do("drag -300");
		string mauy = Play.Wait(1.3f);
		Assert.Contains("HeroName: MAUY", mauy);
		Assert.Contains("Price: 300", mauy);
		Assert.Contains("BuyButton", mauy);
		Assert.Contains("BlockPanel", Play.Click("ShopController.BuyCharacter"));
		Assert.True(Play.Shown("Unlock_2(Clone)"));
		// MAUY costs 300, so 400 - 300 = 100 and HeroCnt becomes 2. BlockPanel covers the screen
		// until the unlock animation ends within 1.3 s.
		Assert.Equal(100, GameData.totalCoinsAvailable);
		Assert.Equal(2, PreviewLabs.PlayerPrefs.GetInt("HeroCnt", 0));
		Assert.Contains("PlayButtonText: SELECT", Play.Wait(1.3f));
		Assert.DoesNotContain("BlockPanel", Play.Screen);
		Assert.Contains("PlayButtonText: PLAY", Play.Click("ShopController.PlayGame"));
		Play.Click("ShopController.PlayGame");
		Assert.Contains("HeroName: MAUY", Play.Wait(0.1f));
		// The first PlayGame selects the hero and turns the label back to PLAY, and Pid 2 is
		// saved.
		Assert.Equal(2, PreviewLabs.PlayerPrefs.GetInt("Pid", 0));

		Play.Start(folder: folder);
		// The restart must read back the 100 coins and the selected MAUY.
		Assert.Contains("Coins: 100", Play.Click("Main.Play"));
		Play.Click("LevelMapManager.Shop");
		Assert.Contains("HeroName: MAUY", Play.Wait(0.2f));
		Assert.Contains("BoosterTabPanel", Play.Click("ShopController.BoosterTab"));
		Assert.DoesNotContain("HeroTabPanel", Play.Screen);
		Assert.Contains("FreezeCount: You have: 2", Play.Click("ShopController.BuyFreezePower"));
		// A shop freeze costs 50, leaving 100 - 50 = 50.
		Assert.Equal(50, GameData.totalCoinsAvailable);
		Play.Click("ShopController.Share");
		Assert.Contains(Play.Log, l => l.StartsWith("OpenURL https://example.com/share?text=Check%20out%20the%20awesome%20powers"));
		Assert.Contains("HeroTabPanel", Play.Click("ShopController.PlayerTab"));
		Assert.Contains("CoinShopPanel", Play.Click("ShopController.MoreCoins"));
		Assert.DoesNotContain("CoinShopPanel", Play.Click("ShopController.BackFromCoinShop"));
		Play.Click("ShopController.HomePressed");
		Assert.Contains("scene: LevelMap", Play.Wait(0.1f));
	}

	[Fact]
	public void ShopVideo_Adds100CoinsCountedUpOnTheLabel()
	{
		Play.StartWith("Coins\tint\t250");
		Play.Click("Main.Shop");
		Play.Click("ShopController.MoreCoins");
		string after = Play.Click("ShopController.BuyCoins 100");
		// The video reward adds 100: 250 + 100 = 350. It is shown on the label and saved, and the
		// coin shop closes.
		Assert.Equal(350, GameData.totalCoinsAvailable);
		Assert.Contains("TotalCoins: 350", after);
		Assert.DoesNotContain("CoinShopPanel", after);
		Assert.Equal(350, PreviewLabs.PlayerPrefs.GetInt("Coins", 0));
	}

	[Fact]
	public void Purchases_InventoryAskedAtStart_UnpaidStoreCreditsNothing()
	{
		Play.Start();
		Play.Wait(0.6f);
		// 0.6 s is enough for the start-up inventory query to answer.
		Assert.Contains("queryInventorySucceededEvent. total purchases: 0, total skus: 4", Play.Log);
		Play.Click("Main.Shop");
		Play.Click("ShopController.MoreCoins");
		Play.Click("ShopController.BuyCoins 500");
		Play.Click("ShopController.BuyCoins 5000");
		// Paid packs fail here, so the total stays at 0.
		Assert.Equal(0, GameData.totalCoinsAvailable);
		Assert.Contains(Play.Log, l => l.StartsWith("purchaseFailedEvent"));
		Play.Click("ShopController.HomePressed");
		Play.Wait(0.1f);
		Play.Click("Main.Settings");
		Play.Click("SettingsPref.RestorePurchase");
		Assert.DoesNotContain("Restore Purchase", Play.Log);
		Assert.False(GameData.isNoads);
	}

	[Fact]
	public void Achievements_PostedOnceWhenCrossed_AndReadBackAtStart()
	{
		string folder = Play.StartWith("KOCnt\tint\t9");
		Play.Click("Main.Play");
		Play.StartLevel(1);
		Assert.True(Play.Fight(() => Play.Shown("WinPanel"), 120f));
		// KOCnt 9 makes this win's knock-out the tenth, crossing BUMPED_10.
		Assert.Contains("achievement YOUR_ACHIEVEMENT_ID_BUMPED_10 100", Social.reported);
		Assert.Contains("achievement YOUR_ACHIEVEMENT_ID_COINS_100 100", Social.reported);
		Play.Click("GameController.ReplayGame");
		Play.Click("GameController.PlayGame");
		Play.Click("FightStartAnim.StartFight");
		Play.Wait(1.5f);
		Assert.True(Play.Fight(() => Play.Shown("WinPanel"), 120f));
		// A second win crosses nothing new, so each achievement is reported only once.
		Assert.Single(Social.reported, r => r.Contains("BUMPED_10"));
		Assert.Single(Social.reported, r => r.Contains("COINS_100"));

		Play.Start(folder: folder);
		// At start, the saved achievements are posted again.
		Assert.Contains("achievement YOUR_ACHIEVEMENT_ID_BUMPED_10 100", Social.reported);
		Assert.Contains("achievement YOUR_ACHIEVEMENT_ID_COINS_100 100", Social.reported);
	}

	[Fact]
	public void ArenaParts_WallsHideAndReturnOnRevive_EdgesSlow_EffectsGo_CameraEases_RotateSpins()
	{
		Play.Start();
		Transform logo = EngineHost.Objects.Single(o => o.name == "Logo").transform;
		float turned = logo.eulerAngles.y;
		Play.Wait(0.5f);
		// The menu logo turns 50 degrees about y in 0.5 s.
		Assert.Equal(turned + 50f, logo.eulerAngles.y, 0);

		Play.Click("Main.Play");
		Play.StartLevel(1);
		Camera camera = Camera.main;
		Assert.Equal(7f, camera.orthographicSize);
		WallManager walls = Play.Find<WallManager>();
		var blocks = walls.topBlocks.Concat(walls.bottomBlocks).Concat(walls.leftBlocks).Concat(walls.rightBlocks).ToList();
		var places = blocks.Select(b => b.transform.position).ToList();
		Assert.True(Play.FallOut(() => Play.Shown("RevivePanel")));
		// A fall hides wall blocks by moving them to y -35, and the video revive puts each back
		// where it was.
		Assert.Contains(blocks, b => b.transform.position.y == -35f);
		Play.Click("GameController.ReviveWithVedio");
		Assert.Equal(places, blocks.Select(b => b.transform.position).ToList());
		Assert.False(Heyzap.HZIncentivizedAd.IsAvailable());

		GameObject enemy = Play.Enemies.First();
		Play.Click("GameController.UseFreezePower");
		enemy.transform.position = new Vector3(0f, 2.4f, 0f);
		enemy.GetComponent<Rigidbody2D>().velocity = new Vector2(0f, 4f);
		Play.Wait(0.1f);
		// An enemy moving up at 4 from y 2.4 must drop below 2 within 0.1 s.
		Assert.True(enemy.GetComponent<Rigidbody2D>().velocity.y < 2f);

		GameObject effect = (GameObject)Object.Instantiate(Resources.Load("Prefabs/StarParticle"));
		Play.Wait(1.6f);
		// StarParticle destroys itself within 1.6 s, so the Unity null check holds.
		Assert.True(effect == null);

		Play.Click("GameController.CancelRevive");
		Assert.True(Play.FallOut(() => Play.Shown("LosePanel")));
		Play.Wait(0.2f);
		// After the lose panel, the camera eases from 7 to 10.
		Assert.Equal(10f, camera.orthographicSize);
	}

	[Fact]
	public void LoadingScreen_BarFollowsProgressAndSpinnerTurns()
	{
		Play.Start();
		Play.Click("Main.Endless");
		Assert.Contains("FillBar[0%]", Play.Screen);
		Assert.Contains("FillBar[30%]", Play.Wait(0.02f));
		// After 0.02 s the bar shows 30% and the spinner, drawn through GUI, has turned 12
		// degrees. L_1 loads 0.04 s later.
		Assert.Contains(EngineHost.Drawn, d => d.StartsWith("texture Spinner") && d.EndsWith("turned 12 degrees"));
		Assert.Contains("scene: L_1", Play.Wait(0.04f));
	}

	[Fact]
	public void LogViewer_DrawsTheCollectedLog()
	{
		Play.Start();
		Debug.Log("a message for the log viewer");
		// Debug.Log raises logMessageReceived, and the viewer draws the collected line with a gui:
		// prefix.
		Assert.Contains("gui: a message for the log viewer", Play.Wait(0.02f));
	}

	[Fact]
	public void WorldSize_OfTheCameraView()
	{
		Play.Start();
		Play.Click("Main.Endless");
		Play.Wait(0.1f);
		Assert.Equal(20f, Utility.WorldHeight());
		// The width is the height times the screen aspect: 20 × 720 / 1280 = 11.25.
		Assert.Equal(20f * 720f / 1280f, Utility.WorldWidth(), 3);
	}
}
