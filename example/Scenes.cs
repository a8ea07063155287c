// The host's part of the scenes and prefabs: each built in code as its scene file would hold it,
// with the fields that the scripts read set, and registered in build order with the engine
// stand-in. Art and sound are blank placeholders.
using System;
using System.Collections.Generic;
using Assets.Plugins.SmartLevelsMap.Scripts;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Holds one builder per scene and per prefab, and Register hands them to the engine by name. The
/// engine runs a scene's builder each time that scene loads, and a prefab's maker on the first
/// Resources.Load of its path.
/// </summary>
public static class Scenes
{
	/// <summary>
	/// Indexed by hero id 0 to 9, like the Player_ and Hero_ resources. Ids 0 and 1 cost nothing.
	/// </summary>
	static readonly string[] HeroNames = { "BUMPY", "DIPPY", "MAUY", "NINGY", "ZOMBY", "MOUSY", "PANDY", "QUEENY", "PRINCY", "KINGY" };
	static readonly int[] HeroPrices = { 0, 0, 300, 500, 800, 1000, 1500, 2000, 2500, 3000 };
	// Spin, force and weight levels (1 to 3) of each hero, as the map and the shop show them.
	static readonly int[,] heroLevels = { { 1, 1, 1 }, { 2, 1, 2 }, { 1, 2, 1 }, { 3, 1, 1 }, { 1, 2, 2 }, { 2, 1, 1 }, { 2, 2, 3 }, { 2, 3, 1 }, { 3, 2, 3 }, { 3, 3, 3 } };
	/// <summary>
	/// Half the side of the square play area, which spans -3.5 to 3.5 on both axes around the
	/// origin.
	/// </summary>
	const float ArenaHalf = 3.5f;

	/// <summary>
	/// Registration order is the build order, so MainMenu is index 0, the scene EngineHost.Start
	/// builds first.
	/// </summary>
	public static void Register()
	{
		EngineHost.RegisterScene("MainMenu", MainMenu);
		EngineHost.RegisterScene("Help", Help);
		EngineHost.RegisterScene("LevelMap", LevelMap);
		EngineHost.RegisterScene("Shop", Shop);
		EngineHost.RegisterScene("Loading", Loading);
		// L_1 to L_5 all share one builder, so every theme builds the same level.
		for (int theme = 1; theme <= 5; theme++)
			EngineHost.RegisterScene("L_" + theme, Level);

		for (int i = 0; i < 10; i++)
		{
			// Each lambda captures its own copy. With the loop variable itself, every maker would
			// read 10 after the loop, and Hero(10) would index past the end of heroLevels.
			int id = i;
			// Makers run lazily, so Hero's own loads of its sprite and impact prefabs happen
			// inside this first load and are cached as well.
			EngineHost.RegisterResource("Prefabs/Players/Player_" + id, () => Hero(id, null));
			EngineHost.RegisterResource("Prefabs/Effects/Unlock_" + id, () => Effect("Unlock_" + id));
			EngineHost.RegisterResource("Textures/Heros/Hero_" + id, () => new Sprite { name = "Hero_" + id });
		}
		// The three enemy sizes differ in mass (1, 2 and 3) and collider radius (0.35, 0.45 and
		// 0.55). The null parent leaves each prefab at the root.
		EngineHost.RegisterResource("Prefabs/Enemies/Enemy_Small", () => Enemy("Enemy_Small", 1f, 0.35f, null));
		EngineHost.RegisterResource("Prefabs/Enemies/Enemy_Mid", () => Enemy("Enemy_Mid", 2f, 0.45f, null));
		EngineHost.RegisterResource("Prefabs/Enemies/Enemy_Large", () => Enemy("Enemy_Large", 3f, 0.55f, null));
		EngineHost.RegisterResource("Prefabs/StarParticle", () => Effect("StarParticle"));
		// The foreach variable is fresh on each pass, so each maker names its own size.
		foreach (string size in new[] { "Small", "Mid", "Large" })
			EngineHost.RegisterResource("Prefabs/Effects/Impact_" + size, () => new GameObject("Impact_" + size));
	}

	// ---- Building blocks

	static GameObject Node(string name, Transform parent, bool active = true, params Type[] components)
	{
		// Parenting happens before SetActive(false), so an inactive node sits inactive under its
		// parent from the start.
		GameObject go = new GameObject(name, components);
		if (parent != null)
			go.transform.parent = parent;
		if (!active)
			go.SetActive(false);
		return go;
	}

	static GameObject Panel(string name, Transform parent, bool active = true)
	{
		return Node(name, parent, active, typeof(RectTransform));
	}

	/// <summary>
	/// Text nodes get a RectTransform and a TextMeshProUGUI. Show prints them as texts and leaves
	/// them out of the shown list.
	/// </summary>
	static TextMeshProUGUI Text(string name, Transform parent, string text = "")
	{
		TextMeshProUGUI t = Node(name, parent, true, typeof(RectTransform)).AddComponent<TextMeshProUGUI>();
		t.text = text;
		return t;
	}

	/// <summary>
	/// Button nodes carry an Image beside the Button, so Show lists them with their sprite name
	/// once one is set.
	/// </summary>
	static Button Button(string name, Transform parent, bool active = true)
	{
		GameObject go = Node(name, parent, active, typeof(RectTransform));
		go.AddComponent<Image>();
		return go.AddComponent<Button>();
	}

	/// <summary>
	/// Creates count inactive panels numbered from first. Marks("Stars", p, 4, 0) gives Stars0 to
	/// Stars3, and Marks("Spin", p, 3, 1) gives Spin1 to Spin3.
	/// </summary>
	static GameObject[] Marks(string name, Transform parent, int count, int first)
	{
		GameObject[] marks = new GameObject[count];
		for (int i = 0; i < count; i++)
			marks[i] = Panel(name + (first + i), parent, false);
		return marks;
	}

	/// <summary>
	/// Effect prefabs carry EffectRemove and nothing else.
	/// </summary>
	static GameObject Effect(string name)
	{
		GameObject go = new GameObject(name);
		go.AddComponent<EffectRemove>();
		return go;
	}

	/// <summary>
	/// Resources.Load here reaches the makers that Register sets up.
	/// </summary>
	static T Load<T>(string path) where T : UnityEngine.Object { return Resources.Load<T>(path); }

	static GameObject Camera(float size)
	{
		GameObject cam = Node("Main Camera", null, true, typeof(UnityEngine.Camera));
		// Tagged MainCamera, the tag that Camera.main looks up.
		cam.tag = "MainCamera";
		cam.GetComponent<UnityEngine.Camera>().orthographicSize = size;
		return cam;
	}

	/// <summary>
	/// Returns the SettingsPref on the inner Settings node. Callers take its parent, the
	/// SettingsPanel that starts inactive, as the panel to open.
	/// </summary>
	static SettingsPref Settings(Transform parent)
	{
		GameObject panel = Panel("SettingsPanel", parent, false);
		GameObject content = Panel("Settings", panel.transform);
		SettingsPref pref = content.AddComponent<SettingsPref>();
		pref.soundBtn = Button("SoundButton", content.transform);
		pref.onSound = new Sprite { name = "SoundOn" };
		pref.offSound = new Sprite { name = "SoundOff" };
		return pref;
	}

	// ---- Prefabs

	static GameObject Hero(int id, Transform parent)
	{
		// The hero prefab is a physics body with drag 2 and collider radius 0.5. It is tagged
		// Player, which Show uses to list it as a hero.
		GameObject go = Node("Player_" + id, parent, true, typeof(SpriteRenderer), typeof(Rigidbody2D), typeof(CircleCollider2D), typeof(TrailRenderer), typeof(AudioSource));
		go.tag = Constants.TAG_PLAYER;
		go.GetComponent<Rigidbody2D>().drag = 2f;
		go.GetComponent<CircleCollider2D>().radius = 0.5f;
		Player p = go.AddComponent<Player>();
		p.arrow = Node("Arrow", go.transform);
		p.directionPoint = Node("DirectionPoint", go.transform).transform;
		// The direction point starts one unit above the hero, so Show reports a fresh hero aiming
		// at 90 degrees.
		p.directionPoint.localPosition = new Vector3(0, 1, 0);
		p.spwanEffect = Node("SpawnEffect", go.transform, false);
		p.superPowerEffect = Node("SuperPowerEffect", go.transform, false);
		p.tail = go.GetComponent<TrailRenderer>();
		p.playerRenderer = go.GetComponent<SpriteRenderer>();
		p.playerRenderer.sprite = Load<Sprite>("Textures/Heros/Hero_" + id);
		p.playerAS = go.GetComponent<AudioSource>();
		// heroLevels holds 1 to 3 and the cast takes 0 to 2. Hero 3, with { 3, 1, 1 }, gets spin
		// 2, force 0 and weight 0 as PowerLevel values.
		p.spinLevel = (PowerLevel)(heroLevels[id, 0] - 1);
		p.forceLevel = (PowerLevel)(heroLevels[id, 1] - 1);
		p.weightLevel = (PowerLevel)(heroLevels[id, 2] - 1);
		// Impact prefabs are cached by path, so every hero and enemy refers to the same three
		// objects.
		p.smallImpact = Load<GameObject>("Prefabs/Effects/Impact_Small");
		p.midImpact = Load<GameObject>("Prefabs/Effects/Impact_Mid");
		p.largeImpact = Load<GameObject>("Prefabs/Effects/Impact_Large");
		// Each hero gets its own bump clips, named so Show can report them while they play.
		p.lowBump = new AudioClip { name = "LowBump" };
		p.largeBump = new AudioClip { name = "LargeBump" };
		return go;
	}

	static GameObject Enemy(string name, float mass, float radius, Transform parent)
	{
		GameObject go = Node(name, parent, true, typeof(SpriteRenderer), typeof(Rigidbody2D), typeof(CircleCollider2D), typeof(TrailRenderer), typeof(AudioSource));
		// Tagged Enemy so Show lists it as an enemy. The mass passed in is set on its Rigidbody2D.
		go.tag = Constants.TAG_ENEMY;
		Rigidbody2D body = go.GetComponent<Rigidbody2D>();
		body.mass = mass;
		body.drag = 2f;
		go.GetComponent<CircleCollider2D>().radius = radius;
		Enemy e = go.AddComponent<Enemy>();
		e.tail = go.GetComponent<TrailRenderer>();
		e.spwanEffect = Node("SpawnEffect", go.transform, false);
		e.freezeEffect = Node("FreezeEffect", go.transform, false);
		e.smallImpact = Load<GameObject>("Prefabs/Effects/Impact_Small");
		e.midImpact = Load<GameObject>("Prefabs/Effects/Impact_Mid");
		e.largeImpact = Load<GameObject>("Prefabs/Effects/Impact_Large");
		e.enemyAS = go.GetComponent<AudioSource>();
		e.lowBump = new AudioClip { name = "LowBump" };
		e.largeBump = new AudioClip { name = "LargeBump" };
		return go;
	}

	// The arena: a PlayArea trigger, Edge triggers along its rim and four sides of wall blocks
	// just outside it, listed top, bottom, left and right by the WallManager when there is one.
	static void Arena(WallManager walls)
	{
		GameObject arena = Node("Arena", null);
		GameObject area = Node("PlayArea", arena.transform, true, typeof(BoxCollider2D));
		area.tag = Constants.TAG_PLAY_AREA;
		BoxCollider2D areaBox = area.GetComponent<BoxCollider2D>();
		areaBox.isTrigger = true;
		// The trigger covers the whole 7 by 7 square.
		areaBox.size = new Vector2(2 * ArenaHalf, 2 * ArenaHalf);

		// Edge strips are 0.5 deep and wall blocks 0.3 thick. There are four blocks per side, each
		// 7 / 4 = 1.75 long.
		const float edge = 0.5f, thick = 0.3f;
		const int perSide = 4;
		float length = 2 * ArenaHalf / perSide;
		var sides = new List<GameObject>[4];
		for (int side = 0; side < 4; side++)
		{
			// Sides 0 and 1 run along x, at the top (+) and bottom (-). Sides 2 and 3 run along y,
			// at +x and -x.
			bool horizontal = side < 2;
			float sign = side % 2 == 0 ? 1 : -1;
			GameObject rim = Node("Edge" + side, arena.transform, true, typeof(BoxCollider2D));
			rim.tag = Constants.TAG_EDGES;
			BoxCollider2D rimBox = rim.GetComponent<BoxCollider2D>();
			rimBox.isTrigger = true;
			rimBox.size = horizontal ? new Vector2(2 * ArenaHalf, edge) : new Vector2(edge, 2 * ArenaHalf);
			// The strip's centre sits 3.5 - 0.25 = 3.25 from the middle, so the strip covers 3.0
			// to 3.5, just inside the rim.
			float inner = sign * (ArenaHalf - edge / 2);
			rim.transform.position = horizontal ? new Vector3(0, inner, 0) : new Vector3(inner, 0, 0);

			sides[side] = new List<GameObject>();
			for (int i = 0; i < perSide; i++)
			{
				GameObject block = Node("Wall" + side + "_" + i, arena.transform, true, typeof(BoxCollider2D));
				block.tag = Constants.TAG_WALL;
				block.AddComponent<WallCollision>();
				// Blocks stand upright; top and bottom ones are turned 90 degrees, as InitWalls does.
				block.GetComponent<BoxCollider2D>().size = new Vector2(thick, length);
				// Along a side, block centres fall at -2.625, -0.875, 0.875 and 2.625. Across,
				// they sit at 3.5 + 0.15 = 3.65, flush outside the area.
				float along = -ArenaHalf + length * (i + 0.5f), across = sign * (ArenaHalf + thick / 2);
				block.transform.position = horizontal ? new Vector3(along, across, 0) : new Vector3(across, along, 0);
				block.transform.localRotation = Quaternion.Euler(0, 0, horizontal ? 90 : 0);
				sides[side].Add(block);
			}
		}
		// The tutorial passes no manager, yet its blocks still stand and Show still counts them.
		if (walls != null)
		{
			walls.topBlocks = sides[0];
			walls.bottomBlocks = sides[1];
			walls.rightBlocks = sides[2];
			walls.leftBlocks = sides[3];
		}
	}

	// ---- Scenes

	static void MainMenu()
	{
		GameObject root = Node("Main", null);
		// Main, its QuestCheck, PurchaseManager and menu AudioSource share one root, so the object
		// Main keeps across scenes carries all of them.
		Main main = root.AddComponent<Main>();
		main.questChecker = root.AddComponent<QuestCheck>();
		main._purchaseManager = root.AddComponent<PurchaseManager>();
		main.menuAudioSource = root.AddComponent<AudioSource>();
		// Overrides Main's default of 5.
		main.camSize = 7f;
		main.buttonSound = new AudioClip { name = "Click" };
		main.menuMusic = new AudioClip { name = "MenuMusic" };
		main.pageURL = "https://example.com/arena-game";
		main.shareURL = "https://example.com/share?text=";
		// Each MainMenu load builds a new panel. On a repeat load, the duplicate Main's Awake
		// hands this panel to the kept Main.
		main.settingsPanel = Settings(null).transform.parent.gameObject;

		GameObject menu = Panel("MenuPanel", null);
		Text("Title", menu.transform, "ARENA");
		Panel("Logo", menu.transform).AddComponent<Rotate>();

		// Reporter and ReporterGUI sit on their own root node, apart from the menu.
		GameObject log = Node("Reporter", null);
		log.AddComponent<Reporter>();
		log.AddComponent<ReporterGUI>();
	}

	static void Help()
	{
		Camera(10f);
		Arena(null);
		GameObject root = Node("Tutorial", null);
		TutorialController tc = root.AddComponent<TutorialController>();
		// The six messages become Step1Panel to Step6Panel, all inactive. They are wired in order
		// to the four steps, then clear, then fail.
		string[] steps = { "Tap to spin your hero.", "Hold to push in the arrow's way.", "Tap the arena to start.", "Aim at the enemy and hold!", "CLEAR! Well done.", "You fell out. Try again." };
		GameObject[] panels = new GameObject[steps.Length];
		for (int i = 0; i < steps.Length; i++)
		{
			panels[i] = Panel("Step" + (i + 1) + "Panel", root.transform, false);
			Text("Message", panels[i].transform, steps[i]);
		}
		tc.step1 = panels[0];
		tc.step2 = panels[1];
		tc.step3 = panels[2];
		tc.step4 = panels[3];
		tc.stepClear = panels[4];
		tc.stepFail = panels[5];
		// Hero 0 sits at the tutorial root's origin with the enemy 2 units above it. Both are
		// built as children of the root, not loaded as resource prefabs.
		tc.playerForTutorial = Hero(0, root.transform);
		tc.enemyForTutorial = Enemy("Enemy_Small", 1f, 0.35f, root.transform);
		tc.enemyForTutorial.transform.localPosition = new Vector3(0f, 2f, 0f);
	}

	static void LevelMap()
	{
		Node("Map Camera", null, true, typeof(UnityEngine.Camera), typeof(MapCamera));
		GameObject map = Node("Map", null, true, typeof(LevelsMap));
		// Fifty buttons numbered 1 to 50, which the host's level command finds by Number.
		for (int n = 1; n <= 50; n++)
			Node("Level" + n, map.transform).AddComponent<MapLevel>().Number = n;
		GameObject character = Node("MapCharacter", map.transform, true, typeof(SpriteRenderer));

		GameObject root = Panel("LevelMapManager", null);
		LevelMapManager m = root.AddComponent<LevelMapManager>();
		m.mapCharacter = character.GetComponent<SpriteRenderer>();
		GameObject info = Panel("HeroInfoPanel", root.transform);
		m.playerName = Text("HeroName", info.transform);
		m.selectedCharIcon = Panel("HeroIcon", info.transform).AddComponent<Image>();
		GameObject[] spin = Marks("Spin", info.transform, 3, 1), power = Marks("Force", info.transform, 3, 1), weight = Marks("Weight", info.transform, 3, 1);
		m.spin1 = spin[0]; m.spin2 = spin[1]; m.spin3 = spin[2];
		m.power1 = power[0]; m.power2 = power[1]; m.power3 = power[2];
		m.weight1 = weight[0]; m.weight2 = weight[1]; m.weight3 = weight[2];
		m.homeBtn = Button("HomeButton", root.transform).gameObject;
		m.coinInfo = Panel("CoinInfoPanel", root.transform);
		m.coinCount = Text("Coins", m.coinInfo.transform);
		m.grayBg = Panel("GrayBackground", root.transform);

		m.ConfirmationView = Panel("ConfirmationPanel", root.transform);
		m.levelInfo = Text("LevelInfo", m.ConfirmationView.transform);
		// Four star marks, Stars0 to Stars3.
		GameObject[] stars = Marks("Stars", m.ConfirmationView.transform, 4, 0);
		m.star0 = stars[0]; m.star1 = stars[1]; m.star2 = stars[2]; m.star3 = stars[3];
		GameObject[] lineUps = new GameObject[3];
		string[] sizes = { "Small", "Mid", "Big" };
		// LineUp1 gets only SmallCount, LineUp2 adds MidCount, and LineUp3 adds BigCount.
		// panelType is the EnemyTypes value 0, 1 or 2.
		for (int i = 0; i < 3; i++)
		{
			lineUps[i] = Panel("LineUp" + (i + 1), m.ConfirmationView.transform, false);
			EnemyPanelInfo panel = lineUps[i].AddComponent<EnemyPanelInfo>();
			panel.panelType = (EnemyTypes)i;
			panel.smallCount = Text(sizes[0] + "Count", lineUps[i].transform);
			if (i > 0)
				panel.midCount = Text(sizes[1] + "Count", lineUps[i].transform);
			if (i > 1)
				panel.bigCount = Text(sizes[2] + "Count", lineUps[i].transform);
		}
		m.enemy1 = lineUps[0];
		m.enemy2 = lineUps[1];
		m.emeny3 = lineUps[2];
		m.bottomMenu = Panel("BottomMenuPanel", root.transform);
		m.settingPanel = Settings(root.transform).transform.parent.gameObject;
	}

	static void Shop()
	{
		GameObject root = Panel("Shop", null);
		ShopController s = root.AddComponent<ShopController>();
		root.AddComponent<AudioSource>();
		s.center = (RectTransform)Panel("Center", root.transform).transform;
		s.playerTabGameObj = Panel("HeroTabPanel", root.transform);
		s.scrollContent = (RectTransform)Panel("Content", s.playerTabGameObj.transform).transform;
		s.characters = new Image[10];
		for (int i = 0; i < 10; i++)
		{
			// Hero cards sit 300 apart along x, from 0 to 2700, inside Content, which the drag
			// command moves. Each card has an inactive Select child.
			GameObject hero = Panel("Hero" + i, s.scrollContent);
			((RectTransform)hero.transform).anchoredPosition = new Vector2(300 * i, 0);
			Panel("Select", hero.transform, false);
			s.characters[i] = hero.AddComponent<Image>();
			s.characters[i].sprite = Load<Sprite>("Textures/Heros/Hero_" + i);
		}
		// Copies, so any change the shop makes to its arrays leaves these tables as they are.
		s.names = (string[])HeroNames.Clone();
		s.prices = (int[])HeroPrices.Clone();
		s.nameOfChar = Text("HeroName", s.playerTabGameObj.transform);
		s.priceText = Text("Price", s.playerTabGameObj.transform);
		s.playBtn = Button("PlayButton", s.playerTabGameObj.transform);
		s.platBtnText = Text("PlayButtonText", s.playBtn.transform);
		s.lockBtn = Button("BuyButton", s.playerTabGameObj.transform);
		s.fbLikeBtn = Button("LikeButton", s.playerTabGameObj.transform);
		GameObject[] spin = Marks("Spin", s.playerTabGameObj.transform, 3, 1), power = Marks("Force", s.playerTabGameObj.transform, 3, 1), weight = Marks("Weight", s.playerTabGameObj.transform, 3, 1);
		s.spin1 = spin[0]; s.spin2 = spin[1]; s.spin3 = spin[2];
		s.power1 = power[0]; s.power2 = power[1]; s.power3 = power[2];
		s.weight1 = weight[0]; s.weight2 = weight[1]; s.weight3 = weight[2];

		s.boosterTabGameObj = Panel("BoosterTabPanel", root.transform);
		s.freezeCount = Text("FreezeCount", s.boosterTabGameObj.transform);
		s.forceCount = Text("SuperPowerCount", s.boosterTabGameObj.transform);
		s.playerTabBtn = Button("HeroTab", root.transform);
		s.playerTitle = Text("HeroTabTitle", s.playerTabBtn.transform, "HEROES");
		s.boosterTabBtn = Button("BoosterTab", root.transform);
		s.boosterTitle = Text("BoosterTabTitle", s.boosterTabBtn.transform, "BOOSTERS");
		s.slectedTab = new Sprite { name = "TabSelected" };
		s.unslectedTab = new Sprite { name = "TabUnselected" };
		s.totalCoinText = Text("TotalCoins", root.transform);
		// TotalCoin and CoinShop are set as tags on these two objects.
		s.totalCoinText.gameObject.tag = "TotalCoin";
		s.coinShop = Panel("CoinShopPanel", root.transform);
		s.coinShop.tag = "CoinShop";
		Text("Offer", s.coinShop.transform, "500 / 1000 / 5000 coins, or 100 for a video");
		s.coinEffect = Panel("CoinEffect", root.transform);
		s.blockPanel = Panel("BlockPanel", root.transform, false);
	}

	static void Loading()
	{
		GameObject root = Panel("Loading", null);
		// LoadScene gets the FillBar image, which Show prints as a percent while its fill is below
		// 1.
		root.AddComponent<LoadScene>().fillBar = Panel("FillBar", root.transform).AddComponent<Image>();
		LoadingSpinner spinner = Node("Spinner", null).AddComponent<LoadingSpinner>();
		// loading is set while the scene is still building, so it is already true when the
		// spinner's Awake runs.
		spinner.loading = true;
		spinner.loadingTexture = new Texture { name = "Spinner" };
	}

	static void Level()
	{
		// Level scenes get a CameraZoom on a size 10 camera, and a WallManager wired to the
		// arena's blocks.
		Camera(10f).AddComponent<CameraZoom>();
		Arena(Node("WallManager", null).AddComponent<WallManager>());
		Node("FightManager", null).AddComponent<FightManager>();
		EnemyManager enemies = Node("EnemyManager", null).AddComponent<EnemyManager>();
		// The first level load builds the enemy prefabs, and later levels reuse the cached ones.
		enemies.smallEnemy = Load<GameObject>("Prefabs/Enemies/Enemy_Small");
		enemies.midEnemy = Load<GameObject>("Prefabs/Enemies/Enemy_Mid");
		enemies.largeEnemy = Load<GameObject>("Prefabs/Enemies/Enemy_Large");

		GameObject root = Node("GameController", null);
		GameController g = root.AddComponent<GameController>();
		g.audioSource = root.AddComponent<AudioSource>();
		g.endlessMusic = new AudioClip { name = "EndlessMusic" };
		g.levelsMusic = new AudioClip { name = "LevelsMusic" };
		g.winSound = new AudioClip { name = "Win" };
		g.knockOutSound = new AudioClip { name = "KnockOut" };

		// Every panel of the level UI starts inactive under GameController.
		GameObject start = Panel("StartInfoPanel", root.transform, false);
		g.startInfoPanel = (RectTransform)start.transform;
		StartInfoPanel info = start.AddComponent<StartInfoPanel>();
		GameObject[] stars = Marks("Stars", start.transform, 4, 0);
		info.star0 = stars[0]; info.star1 = stars[1]; info.star2 = stars[2]; info.star3 = stars[3];
		info.levelText = Text("Level", start.transform);
		info.enemyInfo = Text("Enemies", start.transform);
		info.targetText = Text("Target", start.transform, "KNOCK THEM ALL OUT");
		info.timeText = Text("Time", start.transform, "3 STARS UNDER 02:00");
		GameObject lineUp = Panel("LineUp", start.transform);
		EnemyPanelInfo counts = lineUp.AddComponent<EnemyPanelInfo>();
		// The start panel's line-up is always the three-count kind.
		counts.panelType = EnemyTypes.Three;
		counts.smallCount = Text("SmallCount", lineUp.transform);
		counts.midCount = Text("MidCount", lineUp.transform);
		counts.bigCount = Text("BigCount", lineUp.transform);

		GameObject fight = Panel("FightStartPanel", root.transform, false);
		g.fightStartPanel = (RectTransform)fight.transform;
		FightStartAnim anim = fight.AddComponent<FightStartAnim>();
		anim.titleText = Text("FightTitle", fight.transform);
		anim.allTexts = new[] { "FIGHT!", "BUMP THEM ALL!", "READY? GO!" };

		GameObject hud = Panel("HudPanel", root.transform, false);
		g.hudPanel = (RectTransform)hud.transform;
		g.gameTimeText = Text("Clock", hud.transform);
		g.enemyDetails = Text("KnockOuts", hud.transform);
		g.freezePowerCount = Text("FreezeButton", hud.transform);
		g.superPowerCount = Text("SuperPowerButton", hud.transform);

		g.pausePanel = (RectTransform)Panel("PausePanel", root.transform, false).transform;
		g.revivePanel = (RectTransform)Panel("RevivePanel", root.transform, false).transform;
		// The revive offer text hangs directly under the revive panel.
		Text("Offer", g.revivePanel, "REVIVE? 10 COINS OR WATCH A VIDEO");
		g.bottomPanel = (RectTransform)Panel("BottomPanel", root.transform, false).transform;

		g.boosterPanel = Panel("BoosterPanel", root.transform, false);
		g.freezeCountShop = Text("FreezeCount", g.boosterPanel.transform);
		g.forceCountShop = Text("SuperPowerCount", g.boosterPanel.transform);
		g.totalCoinText = Text("Coins", g.boosterPanel.transform);

		g.ratingPanel = Panel("RatingPanel", root.transform, false);
		g.msgOne = Text("Question1", g.ratingPanel.transform, "ENJOYING THE GAME?").gameObject;
		g.msgTwo = Text("Question2", g.ratingPanel.transform, "RATE US?").gameObject;
		g.msgThree = Text("Question3", g.ratingPanel.transform, "TELL US WHAT TO IMPROVE?").gameObject;

		GameObject won = Panel("WinPanel", root.transform, false);
		g.winPanel = (RectTransform)won.transform;
		WinPanel w = won.AddComponent<WinPanel>();
		// stars is reused here for the win panel's own four marks.
		stars = Marks("Stars", won.transform, 4, 0);
		w.star0 = stars[0]; w.star1 = stars[1]; w.star2 = stars[2]; w.star3 = stars[3];
		w.levelText = Text("Level", won.transform);
		w.gameTime = Text("Time", won.transform);
		w.enemyText = Text("Enemies", won.transform);
		w.bestTime = Text("Best", won.transform);
		w.timeCoinText = Text("TimeCoins", won.transform);
		w.enemyCoinText = Text("EnemyCoins", won.transform);
		w.totalCoinText = Text("TotalCoins", won.transform);

		GameObject lost = Panel("LosePanel", root.transform, false);
		g.losePanel = (RectTransform)lost.transform;
		LosePanel l = lost.AddComponent<LosePanel>();
		// The lose panel has a single star mark, Stars0, where the start and win panels have four.
		l.star0 = Panel("Stars0", lost.transform);
		l.levelText = Text("Level", lost.transform);
		l.bestTime = Text("Best", lost.transform);
		l.failedText = Text("Failed", lost.transform, "LEVEL FAILED");
		l.endlessInfo = Panel("EndlessInfo", lost.transform, false);
		l.gameTimeText = Text("Time", l.endlessInfo.transform);
		l.enemyInfoText = Text("Enemies", l.endlessInfo.transform);
		l.timeCoinText = Text("TimeCoins", l.endlessInfo.transform);
		l.enemyCoinText = Text("EnemyCoins", l.endlessInfo.transform);
		l.totalCoinText = Text("TotalCoins", l.endlessInfo.transform);
		// The endless results and the endless best both start hidden inside the lose panel.
		l.endlessBestInfo = Panel("EndlessBest", lost.transform, false);
		l.endBestTimeText = Text("BestTime", l.endlessBestInfo.transform);
		l.endBestEnemyText = Text("BestEnemies", l.endlessBestInfo.transform);
	}
}
