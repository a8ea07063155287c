/*
 * Runs the level-selection map. On Start it shows the coin total and the current hero's stats,
 * hides every overlay, and, when the map reports a newly unlocked level, posts any milestone
 * achievement and then opens that level's confirmation one second later. Taps on map levels arrive
 * through the static LevelsMap.LevelSelected event and go to ShowSelectedLevel. That method stores
 * SelectedLevelNumber, fills the stars, title and enemy preview, and opens the confirmation
 * overlay. PlayLevel later reads the stored number, and SelectLevel writes the theme, scene name
 * and mode into GameData before loading the scene asynchronously. MapCamera.ShouldScrollMap is
 * turned off while an overlay is open and back on when it closes.
 */
using Assets.Plugins.SmartLevelsMap.Scripts;

using UnityEngine;
using UnityEngine.UI;

using TMPro;


public class LevelMapManager : MonoBehaviour
{
    /// <summary>
    /// Overlay and HUD objects are toggled as a group. Opening a level's confirmation hides homeBtn
    /// and coinInfo and shows grayBg, ConfirmationView and bottomMenu; CancelGame and
    /// BackFromSetting undo this.
    /// </summary>
    public GameObject ConfirmationView ,bottomMenu, settingPanel, grayBg, homeBtn, coinInfo;

    /// <summary>
    /// Only the object that matches a level's saved star count (0–3) is active, so a count outside
    /// that range leaves all four hidden.
    /// </summary>
    public GameObject star0, star1, star2, star3;
    /// <summary>
    /// Each trio indicates a stat level from 1 to 3, set in SetPlayerInfo, and exactly one object
    /// of a trio is active when the stat is in range.
    /// </summary>
    public GameObject spin1, spin2, spin3;
    public GameObject power1, power2, power3;
    public GameObject weight1, weight2, weight3;
    /// <summary>
    /// There is one preview object per EnemyTypes value, and ShowSelectedLevel activates the one
    /// that matches the level's EnemySet.EnemyType.
    /// </summary>
    public GameObject enemy1, enemy2,emeny3;

    public SpriteRenderer mapCharacter;

    public Image selectedCharIcon;

    public TextMeshProUGUI playerName, levelInfo, coinCount;

    /// <summary>
    /// This is the level number PlayLevel hands to SelectLevel; ShowSelectedLevel writes it
    /// whenever the map has confirmation enabled.
    /// </summary>
    private int SelectedLevelNumber;

    /// <summary>
    /// These hold the current hero's stat levels (1–3), filled by SetPlayerInfo. newLevelUnlocked
    /// keeps the unlocked level number from Start until NewLevel reads it one second later.
    /// </summary>
    private int _spinLevel, _powerLevel, _weightLevel, newLevelUnlocked;

    /// <summary>
    /// The LevelsMap events are static, so subscribing here and removing the handlers in OnDisable
    /// stops them from calling this component while it is disabled or after it is destroyed.
    /// </summary>
    public void OnEnable()
    {
        LevelsMap.LevelSelected   += OnLevelSelected;
        LevelsMap.LevelReached   += OnLevelReached;
    }

    public void OnDisable()
    {
        LevelsMap.LevelSelected   -= OnLevelSelected;
        LevelsMap.LevelReached   -= OnLevelReached;
    }

    private void OnLevelReached(object sender, LevelReachedEventArgs e)
    {

    }

    private void Start()
    {
        // Scrolling starts on; each overlay turns it off while it is open.
        MapCamera.ShouldScrollMap = true;

        // Concatenating with string.Empty turns the coin total into text.
        coinCount.text = string.Empty + GameData.totalCoinsAvailable;

        SetPlayerInfo();

        // All overlays start hidden regardless of their saved scene state, so the map opens with
        // only the HUD showing.
        grayBg.SetActive(false);
        settingPanel.SetActive(false);
        ConfirmationView.SetActive(false);
        bottomMenu.SetActive(false);




        // A latest unlocked level of 2, 11, 21, 31 or 41 (one past level 1, 10, 20, 30 or 40) runs
        // the matching block, and only while that questChecker flag is false. Each block stores
        // the flag under the same key it posts, then refreshes the quest status.
        if (LevelsMap.ISNewLevelUnlocked())
        {
            newLevelUnlocked = LevelsMap._mapProgressManager.GetLatestUnlockedLevelNumber();

            if(newLevelUnlocked == 2 && !Main.Instance.questChecker.ACHIV_LEVEL_1)
            {
                PreviewLabs.PlayerPrefs.SetBool("YOUR_ACHIEVEMENT_ID_LEVEL_1", true);
                Main.Instance.questChecker.UpdateQuestStatus();
                Main.Instance.PostAchievement("YOUR_ACHIEVEMENT_ID_LEVEL_1");
            }
            if (newLevelUnlocked == 11 && !Main.Instance.questChecker.ACHIV_LEVEL_10)
            {
                PreviewLabs.PlayerPrefs.SetBool("YOUR_ACHIEVEMENT_ID_LEVEL_10", true);
                Main.Instance.questChecker.UpdateQuestStatus();
                Main.Instance.PostAchievement("YOUR_ACHIEVEMENT_ID_LEVEL_10");
            }
            if (newLevelUnlocked == 21 && !Main.Instance.questChecker.ACHIV_LEVEL_20)
            {
                PreviewLabs.PlayerPrefs.SetBool("YOUR_ACHIEVEMENT_ID_LEVEL_20", true);
                Main.Instance.questChecker.UpdateQuestStatus();
                Main.Instance.PostAchievement("YOUR_ACHIEVEMENT_ID_LEVEL_20");
            }
            if (newLevelUnlocked == 31 && !Main.Instance.questChecker.ACHIV_LEVEL_30)
            {
                PreviewLabs.PlayerPrefs.SetBool("YOUR_ACHIEVEMENT_ID_LEVEL_30", true);
                Main.Instance.questChecker.UpdateQuestStatus();
                Main.Instance.PostAchievement("YOUR_ACHIEVEMENT_ID_LEVEL_30");
            }
            if (newLevelUnlocked == 41 && !Main.Instance.questChecker.ACHIV_LEVEL_40)
            {
                PreviewLabs.PlayerPrefs.SetBool("YOUR_ACHIEVEMENT_ID_LEVEL_40", true);
                Main.Instance.questChecker.UpdateQuestStatus();
                Main.Instance.PostAchievement("YOUR_ACHIEVEMENT_ID_LEVEL_40");
            }

            
            // Invoke looks up NewLevel by name after one second, so renaming the method stops the
            // automatic confirmation without any compile error.
            Invoke("NewLevel", 1);
        }
        // Menu music starts only when sound is on and the shared menu audio source is not already
        // playing, so a track that is already running is not restarted.
        if (GameData.isSound && !Main.Instance.menuAudioSource.isPlaying)
        {
            Main.Instance.PlayMenuBGMusic();
        }
    }

    /// <summary>
    /// This is the delayed target of Invoke in Start, and it goes through the same overlay and lock
    /// checks as a tap on the map.
    /// </summary>
    private void NewLevel()
    {
        ShowSelectedLevel(newLevelUnlocked);
    }

    /// <summary>
    /// Maps GameData.playerID to fixed spin, power and weight levels and a display name. An ID
    /// outside 0–9 leaves the stats at their previous values (0 on the first call, which hides
    /// every indicator) and leaves the name unchanged.
    /// </summary>
    void SetPlayerInfo()
    {
        switch (GameData.playerID)
        {
            case 0: //Bumpy
                _spinLevel = 1;
                _powerLevel = 1;
                _weightLevel = 1;
                playerName.GetComponent<TextMeshProUGUI>().text = "BUMPY";
                break;

            case 1: //Dippy
                _spinLevel = 2;
                _powerLevel = 1;
                _weightLevel = 2;
                playerName.GetComponent<TextMeshProUGUI>().text = "DIPPY";
                break;

            case 2: //Mauy
                _spinLevel = 1;
                _powerLevel = 2;
                _weightLevel = 1;
                playerName.GetComponent<TextMeshProUGUI>().text = "MAUY";
                break;

            case 3: //Ningy
                _spinLevel = 3;
                _powerLevel = 1;
                _weightLevel = 1;
                playerName.GetComponent<TextMeshProUGUI>().text = "NINGY";
                break;

            case 4: //Zomby
                _spinLevel = 1;
                _powerLevel = 2;
                _weightLevel = 2;
                playerName.GetComponent<TextMeshProUGUI>().text = "ZOMBY";
                break;

            case 5: //Mousy
                _spinLevel = 2;
                _powerLevel = 1;
                _weightLevel = 1;
                playerName.GetComponent<TextMeshProUGUI>().text = "MOUSY";
                break;

            case 6: //Pandy
                _spinLevel = 2;
                _powerLevel = 2;
                _weightLevel = 3;
                playerName.GetComponent<TextMeshProUGUI>().text = "PANDY";
                break;

            case 7: //Queeny
                _spinLevel = 2;
                _powerLevel = 3;
                _weightLevel = 1;
                playerName.GetComponent<TextMeshProUGUI>().text = "QUEENY";
                break;

            case 8: //Princy
                _spinLevel = 3;
                _powerLevel = 2;
                _weightLevel = 3;
                playerName.GetComponent<TextMeshProUGUI>().text = "PRINCY";
                break;

            case 9: //Kingy
                _spinLevel = 3;
                _powerLevel = 3;
                _weightLevel = 3;
                playerName.GetComponent<TextMeshProUGUI>().text = "KINGY";
                break;
        }

        // Each comparison activates exactly one object per trio. For example, playerID 6 gives
        // spin 2, power 2 and weight 3, which shows spin2, power2 and weight3.
        spin1.SetActive(_spinLevel == 1);
        spin2.SetActive(_spinLevel == 2);
        spin3.SetActive(_spinLevel == 3);

        power1.SetActive(_powerLevel == 1);
        power2.SetActive(_powerLevel == 2);
        power3.SetActive(_powerLevel == 3);

        weight1.SetActive(_weightLevel == 1);
        weight2.SetActive(_weightLevel == 2);
        weight3.SetActive(_weightLevel == 3);

        // Both sprites are loaded from the same Resources path built from the ID; for example, ID
        // 3 loads "Textures/Heros/Hero_3".
        mapCharacter.sprite = Resources.Load<Sprite>("Textures/Heros/Hero_"+GameData.playerID);
        selectedCharIcon.sprite = Resources.Load<Sprite>("Textures/Heros/Hero_" + GameData.playerID);
    }

    /// <summary>
    /// Levels 1–10 use theme 1, 11–20 use theme 2, and so on up to 50, and the theme number also
    /// names the scene: level 25 gives theme 3 and scene "L_3". A level of 0 or below counts as
    /// theme 1, while a level above 50 keeps whatever themeID GameData already held.
    /// </summary>
    private void SelectLevel(int levelId)
    {
        GameData.currentLevelPlayed = levelId;

        if(levelId <= 10)
        {
            GameData.themeID = 1;
        }
        else if(levelId > 10 && levelId <= 20)
        {
            GameData.themeID = 2;
        }
        else if (levelId > 20 && levelId <= 30)
        {
            GameData.themeID = 3;
        }
		else if (levelId > 30 && levelId <= 40)
        {
            Debug.Log("Theme 4");
			GameData.themeID = 4;
		}
		else if (levelId > 40 && levelId <= 50)
        {
			GameData.themeID = 5;
		}

		// The mode and scene ID are written to GameData before the async load starts.
		GameData._gameMode = GameMode.Level;
        GameData.sceneID = "L_"+GameData.themeID;
        
        Application.LoadLevelAsync(GameData.sceneID);
    }


    /// <summary>
    /// Taps on the map and the delayed NewLevel call both end up in ShowSelectedLevel.
    /// </summary>
    private void OnLevelSelected(object sender, LevelReachedEventArgs e)
    {
        ShowSelectedLevel(e.Number);
    }

    private void ShowSelectedLevel(int levelId)
    {
        // An open confirmation or settings panel blocks new selections, so taps on the map behind
        // an overlay are ignored.
        if (ConfirmationView.activeSelf || settingPanel.activeSelf)
            return;
      
        
         // With confirmation turned off on the map, nothing happens here. A locked level plays the
         // button sound and updates SelectedLevelNumber but opens no overlay.
         if (LevelsMap.GetIsConfirmationEnabled())
        {
            Main.Instance.PlayButtonSound();

            SelectedLevelNumber = levelId;
           
            if(!LevelsMap.IsLevelLocked(SelectedLevelNumber))
            {
                int numOfStars = LevelsMap._mapProgressManager.LoadLevelStarsCount(SelectedLevelNumber);
                star0.SetActive(numOfStars == 0);
                star1.SetActive(numOfStars == 1);
                star2.SetActive(numOfStars == 2);
                star3.SetActive(numOfStars == 3);

                levelInfo.GetComponent<TextMeshProUGUI>().text = "LEVEL " + SelectedLevelNumber;

                // The enemy set is kept in GameData rather than used only for the preview; only
                // its EnemyType is read here.
                GameData.enemiesForLevel = GetEnemiesInfoForLevel(SelectedLevelNumber);

                enemy1.SetActive(GameData.enemiesForLevel.EnemyType == EnemyTypes.One);
                enemy2.SetActive( GameData.enemiesForLevel.EnemyType == EnemyTypes.Two);
                emeny3.SetActive( GameData.enemiesForLevel.EnemyType == EnemyTypes.Three);

                // CancelGame undoes these toggles fully, and BackFromSetting undoes them partly.
                homeBtn.SetActive(false);
                coinInfo.SetActive(false);
                grayBg.SetActive(true);
                ConfirmationView.SetActive(true);
                bottomMenu.SetActive(true);
                MapCamera.ShouldScrollMap = false;
            }
        }
    }

    #region Buttons

    public void MainMenu()
    {
        Main.Instance.PlayButtonSound();
        Application.LoadLevel("MainMenu");
    }

    public void PlayLevel()
    {
        Main.Instance.PlayButtonSound();
        Main.Instance.StopMenuBGMusic();

        SelectLevel(SelectedLevelNumber);
    }

    public void CancelGame()
    {
        Main.Instance.PlayButtonSound();
        grayBg.SetActive(false);
        ConfirmationView.SetActive(false);
        bottomMenu.SetActive(false);
        homeBtn.SetActive(true);
        coinInfo.SetActive(true);
        MapCamera.ShouldScrollMap = true;
    }

    /// <summary>
    /// Hides the confirmation but leaves grayBg and bottomMenu as they are. The activeSelf check
    /// stops a second press from replaying the sound or touching scrolling.
    /// </summary>
    public void Settings()
    {
        ConfirmationView.SetActive(false);

        if (!settingPanel.activeSelf)
        {
            Main.Instance.PlayButtonSound();
            settingPanel.SetActive(true);
            MapCamera.ShouldScrollMap = false;
        }
    }

    public void LeaderBoard()
    {
        Main.Instance.PlayButtonSound();
        Main.Instance.ShowLeaderBoardForLevels();
    }

    /// <summary>
    /// GameData.isLastSceenMap is set before the Shop scene load begins.
    /// </summary>
    public void Shop()
    {
        Main.Instance.PlayButtonSound();
        GameData.isLastSceenMap = true;
        Application.LoadLevelAsync("Shop");
    }

    /// <summary>
    /// Closes settings if they are open, then always hides bottomMenu and grayBg and restores
    /// homeBtn and coinInfo. A confirmation that Settings hid therefore stays closed afterwards.
    /// </summary>
    public void BackFromSetting()
    {
        if (settingPanel.activeSelf)
        {
            Main.Instance.PlayButtonSound();
            settingPanel.SetActive(false);
            MapCamera.ShouldScrollMap = true;
        }
            

        bottomMenu.SetActive(false);
        grayBg.SetActive(false);
        homeBtn.SetActive(true);
        coinInfo.SetActive(true);
    }

    #endregion


    /// <summary>
    /// Picks a level's enemy set from a fixed table: the level range chooses the theme block and
    /// levelId % 10 chooses the entry, with 0 standing for levels 10, 20 and so on. In every entry
    /// the fourth argument equals the sum of the first three. EnemyTypes.One appears only when the
    /// second and third are 0, and Three appears whenever the third is non-zero. For example, level
    /// 25 gives 25 % 10 = 5, which returns (4, 4, 3, 11, Three).
    /// </summary>
    private EnemySet GetEnemiesInfoForLevel(int levelId)
    {
        if (levelId <= 10) //first Theme
        {
            switch (levelId % 10)
            {
                case 1:
                    return new EnemySet(1, 0, 0, 1, EnemyTypes.One);

                case 2:
                    return new EnemySet(2, 0, 0, 2, EnemyTypes.One);
                case 3:
                    return new EnemySet(2, 1, 0, 3, EnemyTypes.Two);
                case 4:
                    return new EnemySet(2, 2, 0, 4, EnemyTypes.Two);
                case 5:
                    return new EnemySet(2, 2, 1, 5, EnemyTypes.Three);
                case 6:
                    return new EnemySet(3, 2, 0, 5, EnemyTypes.Two);
                case 7:
                    return new EnemySet(4, 2, 0, 6, EnemyTypes.Two);
                case 8:
                    return new EnemySet(4, 3, 0, 7, EnemyTypes.Two);
                case 9:
                    return new EnemySet(4, 4, 0, 8, EnemyTypes.Two);
                case 0:
                    return new EnemySet(4, 4, 2, 10, EnemyTypes.Three);
            }
        }
        else if (levelId > 10 && levelId <= 20) //second Theme
        {
            // Each later block repeats the first block's pattern with larger counts; for example,
            // the first argument of entry 1 is 1, 2, 3, 4 and 5 across the five blocks.
            switch (levelId % 10)
            {
                case 1:
                    return new EnemySet(2, 0, 0, 2, EnemyTypes.One);
                case 2:
                    return new EnemySet(3, 0, 0, 3, EnemyTypes.One);
                case 3:
                    return new EnemySet(3, 2, 0, 5, EnemyTypes.Two);
                case 4:
                    return new EnemySet(3, 3, 0, 6, EnemyTypes.Two);
                case 5:
                    return new EnemySet(3, 3, 2, 8, EnemyTypes.Three);
                case 6:
                    return new EnemySet(4, 3, 0, 7, EnemyTypes.Two);
                case 7:
                    return new EnemySet(5, 3, 0, 8, EnemyTypes.Two);
                case 8:
                    return new EnemySet(5, 4, 0, 9, EnemyTypes.Two);
                case 9:
                    return new EnemySet(5, 5, 0, 10, EnemyTypes.Two);
                case 0:
                    return new EnemySet(5, 5, 2, 12, EnemyTypes.Three);
            }
        }
        else if (levelId > 20 && levelId <= 30) //third theme
        {
            switch (levelId % 10)
            {
                case 1:
                    return new EnemySet(3, 0, 0, 3, EnemyTypes.One);
                case 2:
                    return new EnemySet(4, 0, 0, 4, EnemyTypes.One);
                case 3:
                    return new EnemySet(4, 3, 0, 7, EnemyTypes.Two);
                case 4:
                    return new EnemySet(4, 4, 0, 8, EnemyTypes.Two);
                case 5:
                    return new EnemySet(4, 4, 3, 11, EnemyTypes.Three);
                case 6:
                    return new EnemySet(5, 4, 0, 9, EnemyTypes.Two);
                case 7:
                    return new EnemySet(6, 4, 0, 10, EnemyTypes.Two);
                case 8:
                    return new EnemySet(6, 5, 0, 11, EnemyTypes.Two);
                case 9:
                    return new EnemySet(6, 6, 0, 12, EnemyTypes.Two);
                case 0:
                    return new EnemySet(6, 6, 3, 15, EnemyTypes.Three);
            }
        }
		else if (levelId > 30 && levelId <= 40) //Fourth theme
		{
            Debug.Log("Theme 4");
			switch (levelId % 10)
			{
				case 1:
					return new EnemySet(4, 0, 0, 4, EnemyTypes.One);
				case 2:
					return new EnemySet(5, 0, 0, 5, EnemyTypes.One);
				case 3:
					return new EnemySet(5, 4, 0, 9, EnemyTypes.Two);
				case 4:
					return new EnemySet(5, 5, 0, 10, EnemyTypes.Two);
				case 5:
					return new EnemySet(5, 5, 4, 14, EnemyTypes.Three);
				case 6:
					return new EnemySet(6, 5, 0, 11, EnemyTypes.Two);
				case 7:
					return new EnemySet(7, 5, 0, 12, EnemyTypes.Two);
				case 8:
					return new EnemySet(7, 6, 0, 13, EnemyTypes.Two);
				case 9:
					return new EnemySet(7, 7, 0, 14, EnemyTypes.Two);
				case 0:
					return new EnemySet(7, 7, 4, 18, EnemyTypes.Three);
			}
		}
		else if (levelId > 40 && levelId <= 50) //five theme
		{
			switch (levelId % 10)
			{
				case 1:
					return new EnemySet(5, 0, 0, 5, EnemyTypes.One);
				case 2:
					return new EnemySet(6, 0, 0, 6, EnemyTypes.One);
				case 3:
					return new EnemySet(6, 5, 0, 11, EnemyTypes.Two);
				case 4:
					return new EnemySet(6, 6, 0, 12, EnemyTypes.Two);
				case 5:
					return new EnemySet(6, 6, 5, 17, EnemyTypes.Three);
				case 6:
					return new EnemySet(7, 6, 0, 13, EnemyTypes.Two);
				case 7:
					return new EnemySet(8, 6, 0, 14, EnemyTypes.Two);
				case 8:
					return new EnemySet(8, 7, 0, 15, EnemyTypes.Two);
				case 9:
					return new EnemySet(8, 8, 0, 16, EnemyTypes.Two);
				case 0:
					return new EnemySet(8, 8, 5, 21, EnemyTypes.Three);
			}
		}

		// This fallback is reached for levels above 50 and for negative levels whose remainder is
		// not 0, since a negative remainder matches no case. It returns the same set as level 1.
		return new EnemySet(1,0,0,1, EnemyTypes.One);
    }
}
