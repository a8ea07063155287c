/*
 * Runs a swipeable character shop with booster and coin tabs. Each frame Update finds the
 * character image nearest the center marker, enlarges it, shows its name, stat bars and buy, like
 * or play button, and eases the scroll content toward that character's slot. Ownership is held in
 * purchaseInfo, loaded in Start from the "Hero_i" flags. BuyCharacter and FbLike update it and
 * write the unlocked count to PlayerPrefs, with BuyCharacter also saving the coin balance. A
 * completed rewarded video raises GiveVideoAward, which reaches AwardNow only while this component
 * is enabled. PlayGame selects a character on the first press and starts the game on the second.
 */
using UnityEngine;
using TMPro;
using UnityEngine.UI;
using UnityEngine.SocialPlatforms;

public class ShopController : MonoBehaviour {

	public RectTransform scrollContent;
	public Image[] characters;
	public RectTransform center;
	public TextMeshProUGUI nameOfChar;
	public TextMeshProUGUI totalCoinText;
	public TextMeshProUGUI priceText;
	public TextMeshProUGUI platBtnText;
	public TextMeshProUGUI playerTitle;
	public TextMeshProUGUI boosterTitle;
	public TextMeshProUGUI freezeCount;
	public TextMeshProUGUI forceCount;
	public Button lockBtn;
	public Button fbLikeBtn;
	public Button playBtn;
	public Button playerTabBtn;
	public Button boosterTabBtn;


	public GameObject spin1;
	public GameObject spin2;
	public GameObject spin3;
	public GameObject power1;
	public GameObject power2;
	public GameObject power3;
	public GameObject weight1;
	public GameObject weight2;
	public GameObject weight3;
	public string[] names;
	public int[] prices;
	public GameObject coinShop;
	public GameObject playerTabGameObj;
	public GameObject boosterTabGameObj;
	public GameObject coinEffect;
	public GameObject blockPanel;
	public Sprite slectedTab;
	public Sprite unslectedTab;
	private float shopScrollPosX;
	/// <summary>
	/// Two-state play button: Select makes the centered owned character the current one, and Play
	/// starts the game with it.
	/// </summary>
	enum ButtonSate { Select, Play }
	ButtonSate btnState;
	/// <summary>
	/// Static because the ad listener below is built in a field initializer, and C# field
	/// initializers can't use instance members. AwardNow grants coins only while this is true and
	/// clears it afterward.
	/// </summary>
	private static bool hasVideoDone = false;
	private int balanceCoins;
	/// <summary>
	/// Counts CoinAdd steps within one award so the count-up stops after ten.
	/// </summary>
	private int invokeCnt;
	float[] distances;
	bool dragging = false;
	/// <summary>
	/// Pixel gap between neighbouring slots, taken from the first two images' anchored x. Slot i
	/// rests at scroll x = -i * buttonDistance.
	/// </summary>
	int buttonDistance;
	/// <summary>
	/// Index of the image nearest the center marker, recomputed every frame in Update.
	/// </summary>
	int currentSelectedChar;
	/// <summary>
	/// Owned flag per image index, parallel to characters. Index 0 is always owned.
	/// </summary>
	bool[] purchaseInfo;
	Color fadedColor, highLightColor;
	private Color activeTabColor;
	private Color disabledTabColor;
	private Vector3 smallScale;
	private int _spinLevel = 0;
	private int _powerLevel = 0;
	private int _weightLevel = 0;
	private AudioSource shopAS;
	static Heyzap.HZIncentivizedAd.AdDisplayListener lm;
	/// <summary>
	/// Called by the ad SDK with the ad state. Only a complete result fetches the next ad, marks
	/// the video done and raises GiveVideoAward. An incomplete result changes nothing.
	/// </summary>
	Heyzap.HZIncentivizedAd.AdDisplayListener RewardListener = delegate(string adState, string adTag) {
		if (adState.Equals ("incentivized_result_complete")) {
			// The user should be given their reward.
			Heyzap.HZIncentivizedAd.Fetch ();
			hasVideoDone = true;
			GameEventManager.TriggerGiveVideoAward ();
		}
		if (adState.Equals ("incentivized_result_incomplete")) {
			// The user should not be given their reward, because they either didn't finish the video, or they clicked the close button.
		}
	};

	/// <summary>
	/// Pairs with OnDisable so coin and award events reach only an enabled shop, and no handler
	/// stays on the static events after it goes away.
	/// </summary>
	private void OnEnable(){
		GameEventManager.GiveVideoAward += AwardNow;
		GameEventManager.CoinUpdate += UpdateCoinsCount;
	}

	private void OnDisable(){
		GameEventManager.GiveVideoAward -= AwardNow;
		GameEventManager.CoinUpdate -= UpdateCoinsCount;
	}


	private void UpdateCoinsCount(){
		totalCoinText.text = ""+GameData.totalCoinsAvailable;
	}

	/// <summary>
	/// Stops a pending ShowActive call from an unlock, and any coroutines, when the shop is
	/// destroyed.
	/// </summary>
	void OnDestroy()
	{
		StopAllCoroutines ();
		CancelInvoke ();
	}

	/// <summary>
	/// Needs at least two entries in characters for buttonDistance. names and prices must be at
	/// least as long as characters, because Update and BuyCharacter index them by the same value.
	/// Registers the reward listener with the ad SDK after fetching an ad.
	/// </summary>
	void Start () {
		GameData.characterCount = PreviewLabs.PlayerPrefs.GetInt ("HeroCnt", 0);
		shopAS = gameObject.transform.GetComponent<AudioSource> ();
		activeTabColor = new Color (83.0f / 255.0f, 168.0f / 255.0f, 49.0f / 255.0f);
		disabledTabColor = new Color (107.0f / 255.0f, 213.0f / 255.0f, 66 / 255.0f);
		freezeCount.text = "You have: " + GameData.totalFreezePower;
		forceCount.text = "You have: " + GameData.totalSuperPower;
		int charCount = characters.Length;
		distances = new float[charCount];
		purchaseInfo = new bool[charCount];
		playerTabBtn.image.sprite = slectedTab;
		playerTitle.fontStyle = FontStyles.Underline;
		boosterTabBtn.image.sprite = unslectedTab;
		boosterTitle.fontStyle = FontStyles.Normal;

		playerTabGameObj.SetActive(true);
		boosterTabGameObj.SetActive(false);
		coinShop.SetActive(false);
		smallScale = Vector3.one * 0.5f;
		// For example, images anchored at x 0 and 320 give 320, so the fourth image (index 3)
		// rests at scroll x -960.
		buttonDistance = (int)Mathf.Abs (characters[1].GetComponent<RectTransform> ().anchoredPosition.x - characters[0].GetComponent<RectTransform> ().anchoredPosition.x);
		totalCoinText.text = "" + GameData.totalCoinsAvailable;
		GetPurchaseStatus ();
		if (GameData.isSound && !Main.Instance.menuAudioSource.isPlaying) {
			Main.Instance.PlayMenuBGMusic ();
		}
		// Written only in PlayGame's Play branch, so the shop reopens on the last played
		// character. The default 0 shows the first one.
		shopScrollPosX = PreviewLabs.PlayerPrefs.GetFloat ("ScrolPos", 0F);
		scrollContent.anchoredPosition = new Vector2 (shopScrollPosX, 0);
		Heyzap.HZIncentivizedAd.Fetch ();
		Heyzap.HZIncentivizedAd.SetDisplayListener (RewardListener);
	}


	/// <summary>
	/// Hero 0 is owned without a stored flag. Every other index reads "Hero_i" with default false,
	/// and locked images get the dark translucent tint.
	/// </summary>
	void GetPurchaseStatus() {
		fadedColor = new Color (50.0f / 255.0f, 50f / 255.0f, 50f / 255.0f, 200 / 255.0f);
		highLightColor =new Color (1,1,1,1);
		for (int i = 0; i < characters.Length; i++) {
			bool purchaseStatus = false;
			string heroName = "Hero_" + i;
			if (i == 0) {
				purchaseStatus = true;
			}else{
				purchaseStatus = PreviewLabs.PlayerPrefs.GetBool (heroName, false);
			}

			if (!purchaseStatus) {
				characters [i].color = fadedColor;
			} else {
				characters [i].color = highLightColor;
			}
			purchaseInfo [i] = purchaseStatus;
		}

	}


	/// <summary>
	/// The first loop styles every image using currentSelectedChar from the previous frame, and
	/// only then does the nearest-to-center search update it. The UI therefore trails the scroll by
	/// one frame.
	/// </summary>
	void Update () {
		for (int i = 0; i < characters.Length; i++) {
			// World-space horizontal gap to the center marker. A smaller value means the image is
			// closer.
			distances [i] = Mathf.Abs (center.transform.position.x - characters [i].transform.position.x);
			if (i == currentSelectedChar) {
				characters [i].GetComponent<RectTransform> ().transform.localScale = Vector3.one;
				nameOfChar.text = names [i];
				SetPlayerInfo ();
				if (purchaseInfo [i]) {
					playBtn.gameObject.SetActive (true);
					fbLikeBtn.gameObject.SetActive (false);
					lockBtn.gameObject.SetActive (false);
					characters [i].color = highLightColor;
					priceText.text = "";
					// The Select badge marks the character stored in GameData.playerID. The button
					// reads PLAY for that one and SELECT for any other owned character.
					if (GameData.playerID == currentSelectedChar) {
						characters [i].gameObject.transform.FindChild ("Select").gameObject.SetActive (true);
						btnState = ButtonSate.Play;
						platBtnText.text = "PLAY";
					} else {
						characters [i].gameObject.transform.FindChild ("Select").gameObject.SetActive (false);
						btnState = ButtonSate.Select;
						platBtnText.text = "SELECT";
					}
				} else {
					playBtn.gameObject.SetActive (false);
					// Index 1 is unlocked through the like button instead of coins, so no price is
					// written for it.
					if (i == 1) {
						fbLikeBtn.gameObject.SetActive (true);
						lockBtn.gameObject.SetActive (false);
					}else{
						fbLikeBtn.gameObject.SetActive (false);
						lockBtn.gameObject.SetActive (true);
						priceText.text = "" + prices [i];
					}
				}
			} else {
				characters [i].GetComponent<RectTransform> ().transform.localScale = smallScale;
				if (purchaseInfo [i]) {
					characters [i].color = highLightColor;
					if (GameData.playerID == i) {
						characters [i].gameObject.transform.FindChild ("Select").gameObject.SetActive (true);
					} else {
						characters [i].gameObject.transform.FindChild ("Select").gameObject.SetActive (false);
					}
				} else {
					characters [i].color = fadedColor;		
				}
			}
		}

		// On an exact float tie the loop below keeps the last matching index, because it doesn't
		// break.
		float minDistance = Mathf.Min (distances);

		for (int i = 0; i < characters.Length; i++) {
			if (minDistance == distances [i]) {
				currentSelectedChar = i;
			}
		}

		// While dragging, the content follows the finger. Once released, it snaps toward the
		// nearest slot.
		if (!dragging) {
			LerpToButton (currentSelectedChar * -buttonDistance);
		}
	}

	/// <summary>
	/// Maps the centered index to spin, power and weight levels from 1 to 3 and lights one of the
	/// three bar objects for each stat. Indexes above 9 fall to default and keep the previous
	/// levels.
	/// </summary>
	void SetPlayerInfo(){
		switch (currentSelectedChar) {
		case 0:
			_spinLevel = 1;
			_powerLevel = 1;
			_weightLevel = 1;
			break;
		case 1:
			_spinLevel = 2;
			_powerLevel = 1;
			_weightLevel = 2;
			break;
		case 2:
			_spinLevel = 1;
			_powerLevel = 2;
			_weightLevel = 1;
			break;
		case 3:
			_spinLevel = 3;
			_powerLevel = 1;
			_weightLevel = 1;
			break;
		case 4:
			_spinLevel = 1;
			_powerLevel = 2;
			_weightLevel = 2;
			break;
		case 5:
			_spinLevel = 2;
			_powerLevel = 1;
			_weightLevel = 1;
			break;
		case 6:
			_spinLevel = 2;
			_powerLevel = 2;
			_weightLevel = 3;
			break;
		case 7:
			_spinLevel = 2;
			_powerLevel = 3;
			_weightLevel = 1;
			break;
		case 8:
			_spinLevel = 3;
			_powerLevel = 2;
			_weightLevel = 3;
			break;
		case 9:
			_spinLevel = 3;
			_powerLevel = 3;
			_weightLevel = 3;
			break;
		default:
			break;
		}

		spin1.SetActive(_spinLevel==1);
		spin2.SetActive (_spinLevel == 2);
		spin3.SetActive (_spinLevel == 3);
		power1.SetActive (_powerLevel == 1);
		power2.SetActive (_powerLevel == 2);
		power3.SetActive (_powerLevel == 3);
		weight1.SetActive (_weightLevel == 1);
		weight2.SetActive (_weightLevel == 2);
		weight3.SetActive (_weightLevel == 3);
	}

	void LerpToButton(int position) {
		// Moves a share of the remaining gap each frame. At 60 fps the factor is 0.5, so going
		// from x 0 toward -600 gives -300, then -450, and so on. Mathf.Lerp clamps t to 1, so a
		// frame of 1/30 s or longer lands on the target at once.
		float newX = Mathf.Lerp (scrollContent.anchoredPosition.x, position, Time.deltaTime * 30f);
		Vector2 newPosition = new Vector2 (newX, scrollContent.anchoredPosition.y);

		scrollContent.anchoredPosition = newPosition;
	}

	/// <summary>
	/// StartDrag and EndDrag toggle dragging, which pauses Update's snapping and makes BuyCharacter
	/// ignore presses.
	/// </summary>
	public void StartDrag() {
		dragging = true;
	}

	public void EndDrag() {
		dragging = false;
	}

	/// <summary>
	/// Unlocks only indexes above 1 that are not yet flagged and whose price the balance covers.
	/// Otherwise the press just plays the button sound.
	/// </summary>
	public void BuyCharacter(){
		if (dragging)
			return;
		Main.Instance.PlayButtonSound();
		string heroName = "Hero_" + currentSelectedChar;
		bool isUnlocked = PreviewLabs.PlayerPrefs.GetBool (heroName,false);
		if (!isUnlocked && currentSelectedChar>1 && GameData.totalCoinsAvailable >= prices [currentSelectedChar])
		{
			Main.Instance.PlayButtonSound();
			if (shopAS != null && GameData.isSound) {
				shopAS.Play();
			}
			// blockPanel covers input while the unlock effect plays. ShowActive removes it 1.25 s
			// later and shows the hidden image again.
			blockPanel.SetActive(true);
			Instantiate(Resources.Load("Prefabs/Effects/Unlock_"+currentSelectedChar));
			playBtn.gameObject.SetActive (true);
			lockBtn.gameObject.SetActive (false);
			fbLikeBtn.gameObject.SetActive (false);
			characters [currentSelectedChar].gameObject.SetActive (false);
			Invoke ("ShowActive", 1.25f);
			// The balance, owned flag and unlocked count are all written before the single Flush
			// at the end.
			GameData.totalCoinsAvailable -= prices [currentSelectedChar];
			totalCoinText.text = "" + GameData.totalCoinsAvailable;
			purchaseInfo [currentSelectedChar] = true;
			PreviewLabs.PlayerPrefs.SetBool (heroName,true);
			GameData.characterCount++;
			PreviewLabs.PlayerPrefs.SetInt ("HeroCnt", GameData.characterCount);
			PreviewLabs.PlayerPrefs.SetInt ("Coins", GameData.totalCoinsAvailable);
			// An achievement fires only when the count reaches exactly 5 or 9 and the matching
			// quest flag is still false. Because of the else-if, at most one fires per unlock.
			if(GameData.characterCount == 5 && !Main.Instance.questChecker.ACHIV_UNLOCK_5){
				PreviewLabs.PlayerPrefs.SetBool ("YOUR_ACHIEVEMENT_ID_UNLOCK_5", true);
				Main.Instance.questChecker.UpdateQuestStatus();
				Main.Instance.PostAchievement("YOUR_ACHIEVEMENT_ID_UNLOCK_5");
			}else if(GameData.characterCount == 9 && !Main.Instance.questChecker.ACHIV_UNLOCK_ALL){
				PreviewLabs.PlayerPrefs.SetBool ("YOUR_ACHIEVEMENT_ID_UNLOCK_ALL", true);
				Main.Instance.questChecker.UpdateQuestStatus();
				Main.Instance.PostAchievement("YOUR_ACHIEVEMENT_ID_UNLOCK_ALL");
			}
			PreviewLabs.PlayerPrefs.Flush();
		}
	}

	/// <summary>
	/// Reads currentSelectedChar at the moment it runs, not when the Invoke was scheduled.
	/// </summary>
	void ShowActive(){
		Debug.Log ("ShowActive");
		characters [currentSelectedChar].gameObject.SetActive (true);
		characters [currentSelectedChar].color = highLightColor;
		blockPanel.SetActive(false);
	}

	/// <summary>
	/// Calls FBConnect, then in the same call unlocks the centered character at no coin cost if its
	/// flag is not set. Update shows this button only for index 1. No coin balance is saved here,
	/// since none is spent.
	/// </summary>
	public void FbLike(){
		Main.Instance.FBConnect ();
		string heroName = "Hero_" + currentSelectedChar;
		bool isUnlocked = PreviewLabs.PlayerPrefs.GetBool (heroName,false);
		if(!isUnlocked){
			if (shopAS != null && GameData.isSound) {
				shopAS.Play();
			}
			blockPanel.SetActive(true);
			Instantiate(Resources.Load("Prefabs/Effects/Unlock_"+currentSelectedChar));
			characters [currentSelectedChar].gameObject.SetActive (false);
			Invoke ("ShowActive", 1.25f);
			Main.Instance.PlayButtonSound();
			playBtn.gameObject.SetActive (true);
			lockBtn.gameObject.SetActive (false);
			fbLikeBtn.gameObject.SetActive (false);
			characters [currentSelectedChar].color = highLightColor;
			purchaseInfo [currentSelectedChar] = true;
			PreviewLabs.PlayerPrefs.SetBool (heroName,true);
			GameData.characterCount++;
			PreviewLabs.PlayerPrefs.SetInt ("HeroCnt", GameData.characterCount);
			if(GameData.characterCount == 5 && !Main.Instance.questChecker.ACHIV_UNLOCK_5){
				PreviewLabs.PlayerPrefs.SetBool ("YOUR_ACHIEVEMENT_ID_UNLOCK_5", true);
				Main.Instance.questChecker.UpdateQuestStatus();
				Main.Instance.PostAchievement("YOUR_ACHIEVEMENT_ID_UNLOCK_5");
			}else if(GameData.characterCount == 9 && !Main.Instance.questChecker.ACHIV_UNLOCK_ALL){
				PreviewLabs.PlayerPrefs.SetBool ("YOUR_ACHIEVEMENT_ID_UNLOCK_ALL", true);
				Main.Instance.questChecker.UpdateQuestStatus();
				Main.Instance.PostAchievement("YOUR_ACHIEVEMENT_ID_UNLOCK_ALL");
			}
			PreviewLabs.PlayerPrefs.Flush();
		}
	}

	/// <summary>
	/// In Select state only memory changes: playerID is set and the button flips to PLAY. A Play
	/// press stores "Pid" and the scroll position, flushes, then loads the map scene.
	/// </summary>
	public void PlayGame(){
		Main.Instance.PlayButtonSound();
		if(btnState == ButtonSate.Play){
			GameData.playerID = currentSelectedChar;
			shopScrollPosX = scrollContent.anchoredPosition.x;
			PreviewLabs.PlayerPrefs.SetFloat ("ScrolPos", shopScrollPosX);
			PreviewLabs.PlayerPrefs.SetInt ("Pid", GameData.playerID);
			PreviewLabs.PlayerPrefs.Flush();
			Application.LoadLevelAsync ("LevelMap");
		}else if(btnState == ButtonSate.Select){
			GameData.playerID = currentSelectedChar;
			characters [currentSelectedChar].gameObject.transform.FindChild ("Select").gameObject.SetActive (true);
			btnState = ButtonSate.Play;
			platBtnText.text = "PLAY";
		}
	}

	public void MoreCoins() {
		Main.Instance.PlayButtonSound();
		coinShop.SetActive (true);
	}

	public void HomePressed(){
		Main.Instance.PlayButtonSound();
		// GameData.isLastSceenMap decides whether Home returns to the level map or the main menu.
		if (GameData.isLastSceenMap) {
			Application.LoadLevelAsync ("LevelMap");
		} else {
			Application.LoadLevelAsync ("MainMenu");
		}
	}

	public void Share(){
		Main.Instance.PlayButtonSound();
		string shareMsg = string.Empty;
		// The message depends on the visible tab. If neither tab is active, an empty message is
		// passed on.
		if (playerTabGameObj.activeSelf) {
			shareMsg = "Check out the Character I unlocked in #BumpyClash! @belrivel ";//GAME NAME
		}else if(boosterTabGameObj.activeSelf){
			shareMsg = "Check out the awesome powers I got in #BumpyClash. How many do you have? @belrivel ";//GAME NAME
		}
		Main.Instance.ShareFromShop (shareMsg);
	}

	//Coin Shop
	public void BuyCoins(int id){
		Main.Instance.PlayButtonSound();
		switch(id){
		case 500:
			Main.Instance._purchaseManager.PurchaseProduct("five_hundred");
			break;
		case 1000:
			Main.Instance._purchaseManager.PurchaseProduct("one_thousand");
			break;
		case 5000:
			Main.Instance._purchaseManager.PurchaseProduct("five_thousand");
			break;
		case 100:
			if (Heyzap.HZIncentivizedAd.IsAvailable ()) {
				Heyzap.HZIncentivizedAd.Show ();
			}
			break;
		default:
			break;
		}
	}

	public void BackFromCoinShop() {
		Main.Instance.PlayButtonSound();
		coinShop.SetActive (false);
	}

	//Tab
	public void PlayerTab(){
		Main.Instance.PlayButtonSound();
		playerTabBtn.image.sprite = slectedTab;
		playerTitle.fontStyle = FontStyles.Underline;
		boosterTabBtn.image.sprite = unslectedTab;
		boosterTitle.fontStyle = FontStyles.Normal;
		playerTabGameObj.SetActive (true);
		boosterTabGameObj.SetActive (false);
	}

	public void BoosterTab(){
		Main.Instance.PlayButtonSound();
		boosterTabBtn.image.sprite = slectedTab;
		boosterTitle.fontStyle = FontStyles.Underline;
		playerTabBtn.image.sprite = unslectedTab;
		playerTitle.fontStyle = FontStyles.Normal;
		playerTabGameObj.SetActive (false);
		boosterTabGameObj.SetActive (true);
	}

	//Booster Shop
	public void BuyFreezePower(){
		Main.Instance.PlayButtonSound();
		if (GameData.totalCoinsAvailable >= 50) {
			GameData.totalFreezePower++;
			GameData.totalCoinsAvailable -= 50;
			freezeCount.text = "You have: " + GameData.totalFreezePower;
			totalCoinText.text = "" + GameData.totalCoinsAvailable;
			PreviewLabs.PlayerPrefs.SetInt ("Coins", GameData.totalCoinsAvailable);
			PreviewLabs.PlayerPrefs.SetInt ("Freeze", GameData.totalFreezePower);
			PreviewLabs.PlayerPrefs.Flush();
		}
	}

	public void BuyForcePower(){
		Main.Instance.PlayButtonSound();
		if (GameData.totalCoinsAvailable >= 50) {
			GameData.totalSuperPower++;
			GameData.totalCoinsAvailable -= 50;
			forceCount.text = "You have: " + GameData.totalSuperPower;
			totalCoinText.text = "" + GameData.totalCoinsAvailable;
			PreviewLabs.PlayerPrefs.SetInt ("Coins", GameData.totalCoinsAvailable);
			PreviewLabs.PlayerPrefs.SetInt ("SuperP", GameData.totalSuperPower);
			PreviewLabs.PlayerPrefs.Flush();
		}
	}

	//Adds 100 coins after the rewarded video ends
	void AwardNow(){
		if (!hasVideoDone)
			return;
		Debug.Log ("AwardNowAwardNow");
		if (coinShop == null) {
			coinShop = GameObject.FindWithTag ("CoinShop");
			coinShop.SetActive (false);
		} else {
			coinShop.SetActive (false);
		}
		balanceCoins = GameData.totalCoinsAvailable;
		GameData.totalCoinsAvailable += Constants.REWARD_COINS;
		PreviewLabs.PlayerPrefs.SetInt ("Coins", GameData.totalCoinsAvailable);
		PreviewLabs.PlayerPrefs.Flush ();
		if (coinEffect != null) {
			GameObject eff = Instantiate (Resources.Load("Prefabs/StarParticle")) as GameObject;
			if(eff != null) {
				Destroy (eff, 2f);
			}
		}
		if (totalCoinText == null) {
			totalCoinText = GameObject.FindWithTag ("TotalCoin").GetComponent<TextMeshProUGUI> ();
		}

		totalCoinText.text = "" + balanceCoins;
		invokeCnt = 0;
		CoinAdd ();
		hasVideoDone = false;
	}

	/// <summary>
	/// Recurses until invokeCnt reaches 10, adding 10 each time, so a label showing 250 ends at
	/// 350. All ten steps run inside this one call, so only the final value is drawn.
	/// </summary>
	void CoinAdd(){
		if (totalCoinText == null) {
			totalCoinText = GameObject.FindWithTag ("TotalCoin").GetComponent<TextMeshProUGUI> ();
		}
		invokeCnt++;
		balanceCoins += 10;
		totalCoinText.text = "" + balanceCoins;
		if(invokeCnt<10){
			CoinAdd ();
		}else{
			hasVideoDone = false;
		}
	}
}
