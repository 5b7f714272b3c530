// The host's part: the game's scenes as Unity's loader would lay them out, built in code with
// blank placeholder art (named sprites and clips). Each builder wires only what the scripts look up.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using TouchControlsKit;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.Cameras;

public static class Scenes
{
	/// <summary>
	/// Every scene here is built by BuildLevel. The names must stay equal to the keys of Stages and
	/// to the strings given to LevelSelectionHandler in BuildDogSelection, since those decide which
	/// scene a stage loads and what its goals are.
	/// </summary>
	public static readonly string[] LevelScenes =
	{
		"CityLawn", "RiverSide_FreeRoam", "RuralScene_Zenraro", "BallCatchGameScene",
		"TrampolineGameScene", "HurdleScene", "TileLevelScene",
	};

	/// <summary>Registers every scene in build order.</summary>
	public static void Register()
	{
		// The menu is registered first, and Program loads it by this name at start-up.
		Host.AddScene("MenuScene", BuildMenu);
		Host.AddScene("LoadingScene", BuildLoading);
		Host.AddScene("DogSelection", BuildDogSelection);
		// All seven level scenes share one builder, which reads the active scene's name to decide
		// what to lay out.
		foreach (string scene in LevelScenes) Host.AddScene(scene, BuildLevel);
	}

	//-----HELPERS-----//

	static GameObject Obj(string name, GameObject parent = null, bool active = true, params Type[] types)
	{
		// The types become components at construction. A RectTransform among them makes the
		// object's transform a RectTransform, instead of being added as a second component.
		GameObject go = new GameObject(name, types);
		// Parenting happens after construction. The parent setter keeps the world position, which
		// is still the origin here.
		if (parent) go.transform.parent = parent.transform;
		// The active flag is set last, so an object made inactive still sits under its parent and
		// its components already exist.
		go.SetActive(active);
		return go;
	}

	/// <summary>
	/// Prepending RectTransform is what lets BuildMenu later read GetComponent&lt;RectTransform&gt;
	/// on the slides.
	/// </summary>
	static GameObject UI(string name, GameObject parent = null, bool active = true, params Type[] types) =>
		Obj(name, parent, active, types.Prepend(typeof(RectTransform)).ToArray());

	static Text Label(string name, GameObject parent, string text = "")
	{
		Text label = UI(name, parent, true, typeof(Text)).GetComponent<Text>();
		label.text = text;
		return label;
	}

	static Image Picture(string name, GameObject parent, bool active = true) =>
		UI(name, parent, active, typeof(Image)).GetComponent<Image>();

	/// <summary>
	/// Placeholder art: a sprite that carries only its name.
	/// </summary>
	static Sprite Art(string name) => new Sprite { name = name };

	static AudioClip Clip(string name) => new AudioClip { name = name };

	/// <summary>
	/// Builds count items from indices 0 to count-1, so Many(3, i =&gt; Clip("Dog" + i)) gives
	/// Dog0, Dog1 and Dog2.
	/// </summary>
	static T[] Many<T>(int count, Func<int, T> make) => Enumerable.Range(0, count).Select(make).ToArray();

	/// <summary>Sets a field, private [SerializeField] ones included, as Unity's loader would.</summary>
	static void Set(object target, string field, object value) =>
		target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(target, value);

	/// <summary>
	/// Popups start inactive and carry MenuPopUpEffects.
	/// </summary>
	static GameObject Popup(string name, GameObject parent = null) => UI(name, parent, false, typeof(MenuPopUpEffects));

	/// <summary>
	/// Each scene makes its own SoundManager. Only the menu passes a sound button, so elsewhere
	/// _BtnSound stays null.
	/// </summary>
	static void Sounds(Image soundButton = null)
	{
		// The manager's object also gets an AudioSource of its own, apart from the four named
		// child sources below.
		GameObject go = Obj("SoundManager", null, true, typeof(AudioSource), typeof(SoundManager));
		SoundManager sound = go.GetComponent<SoundManager>();
		Set(sound, "_BtnSound", soundButton);
		Set(sound, "_SoundOn", Art("SoundOn"));
		Set(sound, "_SoundOff", Art("SoundOff"));
		// Each source field gets a child object named without the underscore, with its own
		// AudioSource: "_EffectSource" gives a child "EffectSource".
		foreach (string source in new[] { "_EffectSource", "_LoopSource", "_BGSource1", "_BGSource2" })
			Set(sound, source, Obj(source.TrimStart('_'), go, true, typeof(AudioSource)).GetComponent<AudioSource>());
		// Field names double as clip names with the leading underscore trimmed: "_btnClick" gets
		// clip "btnClick", and "TrampolineHit" keeps its name. A misspelled field makes Set throw,
		// since GetField then returns null.
		foreach (string clip in new[] { "_btnClick", "_BoneCollection", "TrampolineHit", "HitSound", "_LcEffect", "_LfEffect", "_LoadingPageCat", "_MenuBGSound" })
			Set(sound, clip, Clip(clip.TrimStart('_')));
		// The array fields get three clips each, numbered from 0.
		Set(sound, "_DogSound", Many(3, i => Clip("Dog" + i)));
		Set(sound, "_HitObjects", Many(3, i => Clip("Hit" + i)));
		Set(sound, "_StarSound", Many(3, i => Clip("Star" + i)));
		Set(sound, "_PlayAreaBGSound", Many(3, i => Clip("PlayArea" + i)));
	}

	/// <summary>The services object, kept across scenes; a later copy destroys itself.</summary>
	static void Services()
	{
		// All five service components share one object, and it is built again on every menu load.
		GameObject go = Obj("Services", null, true, typeof(AdsManager), typeof(PlayGSHandler), typeof(OBMENOInApps), typeof(OBMENOInAppManager), typeof(AchievementsHandler));
		PlayGSHandler playGames = go.GetComponent<PlayGSHandler>();
		Set(playGames, "ClientID", "dog-game-client");
		Set(playGames, "LeaderBoardID", "leaderboard_score");
		// There are five achievement IDs, in the same order as the five count keys at the end of
		// StaticVariables (swipe balls, bones, barrels, hurdles, rings).
		playGames.AchievementIDs = new[] { "achievement_swipe_ball", "achievement_bones", "achievement_barrels", "achievement_hurdles", "achievement_rings" };
		OBMENOInApps inApps = go.GetComponent<OBMENOInApps>();
		// The SKUs are four unlocks and six coin packs. The six coin SKUs match in number the six
		// shop coin amounts in StaticVariables and the six pack labels of Store.
		inApps.allSkus = new[] { "no_ads", "all_dogs", "all_levels", "all_levels_and_dogs", "coins_1", "coins_2", "coins_3", "coins_4", "coins_5", "coins_6" };
		inApps.key = string.Empty;
	}

	static StorePageHandler Store(GameObject page)
	{
		// Adds the store script to the given page and fills it with three unlock buttons and six
		// pack count labels, all children of the page. The menu, the dog picker and each level's
		// HUD all reuse it.
		StorePageHandler store = page.AddComponent<StorePageHandler>();
		store.btn_LvlUnlock = UI("AllLevels", page);
		store.btn_CatUnlock = UI("AllDogs", page);
		store.btn_LvlCatUnlock = UI("AllLevelsAndDogs", page);
		store._Shop1Count = Label("Pack1", page);
		store._Shop2Count = Label("Pack2", page);
		store._Shop3Count = Label("Pack3", page);
		store._Shop4Count = Label("Pack4", page);
		store._Shop5Count = Label("Pack5", page);
		store._Shop6Count = Label("Pack6", page);
		return store;
	}

	//-----MENU-----//

	static void BuildMenu()
	{
		// The services object is built before any other object of the menu.
		Services();
		GameObject canvas = UI("Canvas");

		GameObject menuPage = UI("MenuPage", canvas, true, typeof(MenuUIAnimation));
		MenuUIAnimation menuAnimation = menuPage.GetComponent<MenuUIAnimation>();
		menuAnimation.mg_playbtn = UI("PlayBtn", menuPage);
		menuAnimation.mg_playBtnGlow = UI("PlayBtnGlow", menuPage);
		menuAnimation.mscript_SlideArray = Many(3, i => UI("Slide" + i, menuPage, true, typeof(SlideUI)).GetComponent<SlideUI>());
		// Slide i starts off to the left at (-800, 200 - 100i), and its target on the next line
		// has the same height at x 0. Slide 1, for example, goes from (-800, 100) to (0, 100).
		for (int i = 0; i < 3; i++) menuAnimation.mscript_SlideArray[i].GetComponent<RectTransform>().anchoredPosition = new Vector2(-800, 200 - 100 * i);
		menuAnimation.mv_uiMovePosition = Many(3, i => new Vector3(0, 200 - 100 * i, 0));
		GameObject signIn = UI("SignInButton", menuPage);
		Label("SignInBtn", signIn, "Sign In");

		GameObject settings = Popup("SettingsPage", canvas);
		SettingsPage settingsPage = settings.AddComponent<SettingsPage>();
		settingsPage._Settings = UI("Settings", settings);
		// Inside the settings popup, the settings panel starts shown and the credits panel hidden.
		settingsPage._Credits = UI("Credits", settings, false);
		Label("CreditsText", settingsPage._Credits, "A dog game");
		// The sound button sits in the settings panel and is handed to Sounds at the end of this
		// method.
		Image soundButton = Picture("SoundBtn", settingsPage._Settings);

		GameObject store = Popup("StorePage", canvas);
		Store(store);

		// DailyBonusScript and MenuPageHandler share one object, added in that order.
		GameObject handlerObject = Obj("MenuPageHandler", null, true, typeof(DailyBonusScript), typeof(MenuPageHandler));
		MenuPageHandler menu = handlerObject.GetComponent<MenuPageHandler>();
		menu._gMenuPage = menuPage;
		menu._gMenuPageHover = UI("MenuPageHover", canvas);
		menu._gMenuPageDogCamera = Obj("MenuDogCamera");
		menu._SignInBtn = signIn;
		menu._gSettings = settings;
		menu._gStore = store;
		menu._gExitGame = Popup("ExitPage", canvas);
		menu._DailyBonus = Popup("DailyBonus", canvas);
		Label("DailyBonusText", menu._DailyBonus, "Daily bonus!");

		// Created inactive and switched on at the end of this block, once its fields are filled.
		// Switching an object on outside loading runs Awake and OnEnable right then, so the fields
		// must be in place first.
		GameObject dogs = Obj("MenuDogHandler", null, false, typeof(MenuDogHandler));
		MenuDogHandler dogHandler = dogs.GetComponent<MenuDogHandler>();
		// The three dog models and the particle start inactive under it.
		dogHandler.mg_GS = Obj("GS", dogs, false, typeof(MenuDogAnim));
		dogHandler.mg_SD = Obj("SD", dogs, false, typeof(MenuDogAnim));
		dogHandler.mg_DAL = Obj("DAL", dogs, false, typeof(MenuDogAnim));
		dogHandler._PArticle = Obj("MenuParticle", dogs, false, typeof(ParticleSystem));
		dogs.SetActive(true);

		GameObject camera = Obj("MenuCamera", null, true, typeof(MenuCameraHandler));
		MenuCameraHandler cameraHandler = camera.GetComponent<MenuCameraHandler>();
		cameraHandler._pos = Obj("MenuCameraPoint").transform;
		cameraHandler._pos.position = new Vector3(0, 2, -10);
		cameraHandler._BlurImg = Picture("Blur", canvas);
		// Alpha 0 means the blur image starts fully transparent.
		cameraHandler._BlurImg.color = new Color(1, 1, 1, 0);

		GameObject cat = Obj("MenuAnimationController", null, true, typeof(Animator), typeof(MenuAnimationController));
		MenuAnimationController catAnimation = cat.GetComponent<MenuAnimationController>();
		// The cat model gets two of each accessory, while the upgrades panel below offers three of
		// each.
		catAnimation._Hats = Many(2, i => Obj("Hat" + i, cat));
		catAnimation._Ties = Many(2, i => Obj("Tie" + i, cat));
		catAnimation._Glass = Many(2, i => Obj("Glass" + i, cat));

		GameObject upgrades = Obj("UpgradesHandler", canvas, true, typeof(UpgradesHandler));
		UpgradesHandler upgradesHandler = upgrades.GetComponent<UpgradesHandler>();
		upgradesHandler._titleBase = UI("UpgradesTitle", upgrades);
		upgradesHandler._UpgradeBase = UI("UpgradesBase", upgrades);
		// The upgrades base is hidden by a scale of zero rather than by its active flag, and its
		// three category parents start inactive.
		upgradesHandler._UpgradeBase.transform.localScale = Vector3.zero;
		upgradesHandler._HatParent = UI("Hats", upgradesHandler._UpgradeBase, false);
		upgradesHandler._TieParent = UI("Ties", upgradesHandler._UpgradeBase, false);
		upgradesHandler._GlassParent = UI("Glasses", upgradesHandler._UpgradeBase, false);
		upgradesHandler._Hats = Many(3, i => UI("Hat" + i, upgradesHandler._HatParent));
		upgradesHandler._Ties = Many(3, i => UI("Tie" + i, upgradesHandler._TieParent));
		upgradesHandler._Glasses = Many(3, i => UI("Glass" + i, upgradesHandler._GlassParent));

		GameObject hint = UI("PlayHint", canvas, true, typeof(InsAnimations));
		hint.GetComponent<InsAnimations>()._bIsScaling = true;

		// Sounds comes last and receives the settings panel's sound button.
		Sounds(soundButton);
	}

	//-----LOADING-----//

	static void BuildLoading()
	{
		GameObject canvas = UI("Canvas");
		LoadingPage loading = Obj("LoadingPage", canvas, true, typeof(LoadingPage)).GetComponent<LoadingPage>();
		loading._progressBar = Picture("ProgressBar", canvas);
		loading._LoadingText = Label("LoadingText", canvas);
		// Ten paw images go on the loading canvas, plus one sprite for a lit paw.
		loading._FootArray = Many(10, i => Picture("Paw" + i, canvas));
		loading._enabledSpr = Art("PawEnabled");
		// The loading scene has no sound button.
		Sounds();
	}

	//-----LEVEL MAP AND DOG PICKER-----//

	/// <summary>The map's star data, which the map shows and a won level scores by.</summary>
	static void StarData()
	{
		// There is one entry per stage: _iTotalLevel is 60, so index i holds stage i + 1. Stage 1
		// reads "Stage 1: collect bones and knock over targets." because stage 1 is a
		// RiverSide_FreeRoam stage.
		LevelDetailsWithStarCount details = Obj("LevelDetailsWithStarCount", null, true, typeof(LevelDetailsWithStarCount)).GetComponent<LevelDetailsWithStarCount>();
		details._LevelDetails = Many(StaticVariables._iTotalLevel, i => "Stage " + (i + 1) + ": " + Describe(i + 1));
		// Three-star values rise by 50 a stage: stage 1 needs 500, and stage 60 needs 500 + 50 *
		// 59 = 3450.
		details._3StarVal = Many(StaticVariables._iTotalLevel, i => 500 + 50 * i);
	}

	static void BuildDogSelection()
	{
		StarData();
		GameObject canvas = UI("Canvas");
		// The map UI starts shown and the dog UI hidden, with the dog UI's UIAnimation marked with
		// the DogSelection state.
		GameObject mapUI = UI("LevelSelectionUI", canvas, true, typeof(UIAnimation));
		GameObject dogUI = UI("DogSelectionUI", canvas, false, typeof(UIAnimation));
		dogUI.GetComponent<UIAnimation>().state = e_MENUSTATE.DogSelection;
		GameObject mapEnvironment = Obj("LevelSelection3DEnvi");

		GameObject glow = Obj("LevelSelectionGlowHandler", mapEnvironment, true, typeof(LevelSelectionGlowHandler));
		// One marker per stage, named from 0, so 60 stages give Level(0) to Level(59).
		for (int i = 0; i < StaticVariables._iTotalLevel; i++)
		{
			GameObject marker = Obj("Level(" + i + ")", glow);
			Obj("Glow", marker);
			LevelsDetails level = marker.AddComponent<LevelsDetails>();
			// Each marker has three star sprites, a base and a number label, with shared on and
			// off art.
			level._Stars = Many(3, s => Obj("Star" + s, marker, true, typeof(SpriteRenderer)));
			level._BaseImg = Obj("Base", marker, true, typeof(SpriteRenderer));
			level._LevelNo = Obj("LevelNo", marker, true, typeof(TextMesh)).GetComponent<TextMesh>();
			level._EnabledStar = Art("StarOn");
			level._DisableStar = Art("StarOff");
			level._EnabledLevelSpr = Art("LevelOn");
			level._DisabledLevelSpr = Art("LevelOff");
		}

		LevelSelectionHandler stages = Obj("LevelSelectionHandler", mapEnvironment, true, typeof(LevelSelectionHandler)).GetComponent<LevelSelectionHandler>();
		stages._CameraScr = Obj("MapCamera", null, true, typeof(LevelSelectionCamera)).GetComponent<LevelSelectionCamera>();
		// The map camera keeps an offset of (0, 8, -10).
		stages._CameraScr._Offset = new Vector3(0, 8, -10);
		// Scene names for each stage kind, the same strings as in LevelScenes and Stages.
		stages.str_FreeRoamLawn = "CityLawn";
		stages.str_FreeRoamRiver = "RiverSide_FreeRoam";
		stages.str_FreeRoamRural = "RuralScene_Zenraro";
		stages.str_BallThrow = "BallCatchGameScene";
		stages.str_Trampoline = "TrampolineGameScene";
		stages.str_Hurdle = "HurdleScene";
		stages.str_WaterTile = "TileLevelScene";
		stages._levelNo = Label("LevelNoText", mapUI);
		stages._levelDetails = Label("LevelDetailsText", mapUI);
		stages.txt_Star1 = Label("Star1Text", mapUI);
		stages.txt_star2 = Label("Star2Text", mapUI);
		stages.txt_star3 = Label("Star3Text", mapUI);

		// The 3D dog picker starts inactive, and its coin label lives in the dog UI.
		GameObject dog3D = Obj("DogSelection3D", null, false, typeof(DogSelectionHandler));
		dog3D.GetComponent<DogSelectionHandler>()._CoinsText = Label("CoinsText", dogUI);

		GameObject shop = Popup("ShopPage", canvas);
		Store(shop);

		// The manager gets both UIs and both 3D environments: the map's start active and the dog
		// picker's inactive.
		LevelSelectionManager manager = Obj("LevelSelectionManager", null, true, typeof(LevelSelectionManager)).GetComponent<LevelSelectionManager>();
		manager.mscript_levelSelection = mapUI.GetComponent<UIAnimation>();
		manager.mscript_dgSelection = dogUI.GetComponent<UIAnimation>();
		manager._gLevelSelectionUI = mapUI;
		manager._gDogSelectionUI = dogUI;
		manager._gDogSelection3D = dog3D;
		manager._gLevelSelection3DEnvi = mapEnvironment;
		manager._gDogSelection3DEnvi = Obj("DogSelection3DEnvi", null, false);
		manager._gShop = shop;
		manager._unlockAllLevels = UI("UnlockLevels", mapUI);
		manager._UnlockAllDogs = UI("UnlockDogs", dogUI);
		// The fade image is passed as its GameObject.
		manager._FadeImg = Picture("Fade", canvas).gameObject;

		Sounds();
	}

	static string Describe(int stage)
	{
		// Names the stage's task by the scene whose stage list holds it. Stage 2 is in
		// BallCatchGameScene and gives "catch the balls.", while the three free-roam scenes fall
		// through to the last text.
		string scene = SceneFor(stage);
		return scene == "BallCatchGameScene" ? "catch the balls." : scene == "TrampolineGameScene" ? "make perfect trampoline jumps."
			: scene == "HurdleScene" ? "jump the hurdles." : scene == "TileLevelScene" ? "cross the water path." : "collect bones and knock over targets.";
	}

	// The same stage lists that LevelSelectionHandler and LevelManager hold.
	static readonly Dictionary<string, int[]> Stages = new Dictionary<string, int[]>
	{
		{ "CityLawn", new[] { 14, 5, 31, 24, 52, 44 } },
		{ "RiverSide_FreeRoam", new[] { 25, 1, 49, 30, 60, 54 } },
		{ "RuralScene_Zenraro", new[] { 10, 8, 36, 15, 57, 45 } },
		{ "BallCatchGameScene", new[] { 12, 2, 23, 20, 33, 27, 47, 39, 55 } },
		{ "TrampolineGameScene", new[] { 9, 3, 26, 17, 34, 32, 41, 58, 50 } },
		{ "HurdleScene", new[] { 7, 4, 16, 19, 13, 29, 21, 22, 37, 35, 42, 40, 48, 46, 56, 53 } },
		{ "TileLevelScene", new[] { 11, 6, 28, 18, 43, 38, 59, 51 } },
	};

	/// <summary>
	/// Finds the scene whose list holds the stage. First throws InvalidOperationException for a
	/// number in no list. Every stage from 1 to 60 appears in exactly one list above, so StarData
	/// never hits that.
	/// </summary>
	static string SceneFor(int stage) => Stages.First(s => s.Value.Contains(stage)).Key;

	//-----LEVELS-----//

	static LevelTargets Goal(e_LEVELSTATE state, int count, int balls = 0, params (e_OBJECT_TYPE type, int count)[] types) =>
		new LevelTargets
		{
			mState = state, _iCount = count, _iTotalBalls = balls,
			_targetType = types.Select(t => new LevelTargetType { mState = t.type, _iCount = t.count }).ToList(),
		};

	/// <summary>The goals each level kind implies; the level object at list position 0 (free roam also 3)
	/// has the scene's other goal kind.</summary>
	static List<LevelTargets> Goals(string scene, int position)
	{
		// Position is the level object's index in LevelManager's list. Ball catch: position 0
		// scores 500 with 10 balls, and the others hit 5 of 10 balls. Hurdle: position 0 runs
		// rings, the others hurdles. Free roam: 0 is a bone bonus, 3 a cat chase, and the rest
		// collect 3 bones and knock over 2 barrels and 1 crate.
		switch (scene)
		{
			case "BallCatchGameScene":
				return new List<LevelTargets> { position == 0 ? Goal(e_LEVELSTATE.Score, 500, 10) : Goal(e_LEVELSTATE.Ball_Throw_HitCountBall, 5, 10) };
			case "TrampolineGameScene": return new List<LevelTargets> { Goal(e_LEVELSTATE.Trampoline_PrefectJumpCount, 3) };
			case "HurdleScene": return new List<LevelTargets> { Goal(position == 0 ? e_LEVELSTATE.RingsRun : e_LEVELSTATE.HurdleRun, 3) };
			case "TileLevelScene": return new List<LevelTargets> { Goal(e_LEVELSTATE.WaterTile, 1) };
			default:
				if (position == 0) return new List<LevelTargets> { Goal(e_LEVELSTATE.BoneCollection_Bonus, 0) };
				if (position == 3) return new List<LevelTargets> { Goal(e_LEVELSTATE.Cat_Chase, 1) };
				return new List<LevelTargets>
				{
					Goal(e_LEVELSTATE.BoneCollections, 3),
					Goal(e_LEVELSTATE.HitTarget, 0, 0, (e_OBJECT_TYPE.Barrel, 2), (e_OBJECT_TYPE.Crates, 1)),
				};
		}
	}

	static void BuildLevel()
	{
		// The shared builder tells the scenes apart only by the active scene's name, which must
		// already be set when this runs.
		string scene = UnityEngine.SceneManagement.SceneManager.GetActiveScene().name;
		bool freeRoam = scene == "CityLawn" || scene == "RiverSide_FreeRoam" || scene == "RuralScene_Zenraro";

		// Levels that are not free roam keep this empty array, so their level data has no map
		// objects.
		GameObject[] mapObjects = new GameObject[0];
		if (freeRoam)
		{
			// Two barrels and a crate, the same mix the free-roam hit-target goal counts.
			mapObjects = new[] { e_OBJECT_TYPE.Barrel, e_OBJECT_TYPE.Barrel, e_OBJECT_TYPE.Crates }.Select((type, i) =>
			{
				GameObject target = Obj(type.ToString(), null, true, typeof(ObjectID));
				target.GetComponent<ObjectID>().mObjectType = type;
				// Placed by index at (-4, 0, 10), (0, 0, 15) and (4, 0, 20).
				target.transform.position = new Vector3(4 * i - 4, 0, 10 + 5 * i);
				return target;
			}).ToArray();
			// The scratch pole is tagged by its ObjectID but is not one of the map objects.
			Obj("ScratchPole", null, true, typeof(ObjectID)).GetComponent<ObjectID>().mObjectType = e_OBJECT_TYPE.ScratchPole;
			// One walking person with dynamic behaviour, then one sitting figure on a bench.
			GameObject person = Obj("Person", null, true, typeof(Animator), typeof(hoMove), typeof(HumanCharacterController));
			person.GetComponent<HumanCharacterController>().enum_charAnimType = e_CharaterBehaviourType.DynamicBehaviour;
			person.GetComponent<HumanCharacterController>().dynAnimObj.mb_walk = true;
			Obj("Bench", null, true, typeof(Animator), typeof(HumanCharacterController)).GetComponent<HumanCharacterController>().enum_charAnimType = e_CharaterBehaviourType.SittingBehaviour;
		}
		if (scene == "RuralScene_Zenraro") Obj("Watcher", null, true, typeof(LevelCharacterRotationHandler));
		if (scene == "RiverSide_FreeRoam" || scene == "TileLevelScene")
		{
			// Water with a Y-axis texture scroll, and a floating log, appear only in the river and
			// tile scenes.
			Obj("Water", null, true, typeof(Renderer), typeof(MaterialOffsetChange)).GetComponent<MaterialOffsetChange>().Yaxis = true;
			Obj("FloatingLog", null, true, typeof(ObjectFloatingAnimation));
		}

		// The dog comes from Host.Prefab and is tagged Player, so a search by that tag finds it.
		GameObject dog = Host.Prefab("Dog", typeof(Rigidbody), typeof(Animator), typeof(WaterTileCollisionDetectionManager), typeof(AnimatorHandler), typeof(DogPhysicsControl));
		dog.tag = "Player";
		DogPhysicsControl control = dog.GetComponent<DogPhysicsControl>();
		control.moveSts.mf_setForwardVel = 300;
		control.fOffsetPosi = 0.5f;
		// An empty child point on the dog.
		Obj("DogLookAtPoistion_CAM", dog);

		// Level scenes build their own star data, the same as the map's.
		StarData();
		GameObject levelsParent = Obj("Levels");
		GameObject startPoint = Obj("StartPoint");
		// The manager is built inactive and switched on only after its level objects, dog,
		// particles and the ball-catch objects are in place. Awake and OnEnable run on activation
		// outside loading, so they see all of these.
		LevelManager levels = Obj("LevelManager", null, false, typeof(LevelManager)).GetComponent<LevelManager>();
		// Sixteen level objects, as many as the longest stage list (HurdleScene). Each one gets
		// the goals for its own position.
		levels._LevelObjects = Many(16, i =>
		{
			// Each level object stays inactive under Levels.
			GameObject level = Obj("LevelData", levelsParent, false, typeof(LevelData));
			LevelData data = level.GetComponent<LevelData>();
			data._targetsList = Goals(scene, i);
			data._ObjectsForMap = mapObjects;
			data._stPt = startPoint.transform;
			// Every level gets a 120-second timer.
			data._fTimerForLevels = 120;
			return level;
		});
		levels._Dogs = new[] { dog };
		levels._CoinParticle = Host.Prefab("CoinParticle", typeof(ParticleSystem));
		levels._ScratchPoleParticle = Host.Prefab("ScratchPoleParticle", typeof(ParticleSystem));
		if (scene == "BallCatchGameScene")
		{
			Obj("BallManager", null, true, typeof(BallManager));
			// The score particle system is found by name right after creation. Find returns the
			// first active, live object with that name, which here is the one just built.
			Obj("GameManagerDogCatch", null, true, typeof(ParticleSystem), typeof(GameManagerDogCatch)).GetComponent<GameManagerDogCatch>().mParticleSys_scoreEffect =
				GameObject.Find("GameManagerDogCatch").GetComponent<ParticleSystem>();
		}
		levels.gameObject.SetActive(true);

		GameObject canvas = UI("Canvas");
		UIHandler hud = Obj("UIHandler", canvas, true, typeof(UIHandler)).GetComponent<UIHandler>();
		hud._MissionCompletedSpr = Many(19, i => Art("Mission" + i));
		hud._txtScore = Label("ScoreText", canvas, "0");
		hud._txtMissionProgress = Label("ProgressText", canvas);
		hud._txtBalls = Label("BallsText", canvas);
		hud._txtTimer = Label("TimerText", canvas);
		// The complete, failed and store panels start hidden.
		hud._LevelCompletePanel = UI("LevelCompletePanel", canvas, false);
		Label("LevelCompleteText", hud._LevelCompletePanel, "Level Complete");
		hud._LevelFailedPanel = UI("LevelFailedPanel", canvas, false);
		Label("LevelFailedText", hud._LevelFailedPanel, "Level Failed");
		hud._StorePage = UI("StorePage", canvas, false);
		Store(hud._StorePage);

		// The mission panel is filled while inactive and switched on once it is done.
		hud._MissionPanel = UI("MissionHandler", canvas, false);
		MissionHandler mission = hud._MissionPanel.AddComponent<MissionHandler>();
		mission._MissionObj = Host.Prefab("MissionRow", typeof(RectTransform), typeof(Image));
		// The Count label is a child of the row prefab, so each row cloned from it carries its own
		// label.
		UI("Count", mission._MissionObj, true, typeof(Text));
		mission._parentObj = UI("MissionRows", hud._MissionPanel).transform;
		mission._SetScoreText = Label("MissionScoreText", hud._MissionPanel);
		mission._txtLVLNo = Label("MissionLevelText", hud._MissionPanel);
		mission._txtTime = Label("MissionTimeText", hud._MissionPanel);
		mission._txtCollect = Label("MissionCollectText", hud._MissionPanel);
		mission._TimerBase = UI("TimerBase", hud._MissionPanel);
		mission._BallBase = UI("BallBase", hud._MissionPanel);
		mission._txtBallCount = Label("MissionBallText", mission._BallBase);
		hud._MissionPanel.SetActive(true);

		MapHandler map = Obj("MapHandler", canvas, true, typeof(MapHandler)).GetComponent<MapHandler>();
		map._MarkerPrefab = Host.Prefab("MapMarker", typeof(RectTransform), typeof(Image));
		map._fScale = 2;

		InstructionHandler hints = Obj("InstructionHandler", canvas, true, typeof(InstructionHandler)).GetComponent<InstructionHandler>();
		hints._JoyStickBtn = UI("JoyStickBtn", canvas);
		hints._JumpBtn = UI("JumpBtn", canvas);
		// The tutorial hands, panels and fade start hidden; only the joystick and jump buttons are
		// shown.
		hints._JoyStickHand = UI("JoyStickHand", canvas, false);
		hints._JumpHand = UI("JumpHand", canvas, false);
		hints._EatBtnHand = UI("EatBtnHand", canvas, false);
		hints._PauseBtnHand = UI("PauseBtnHand", canvas, false);
		hints._ScoreBtnHand = UI("ScoreBtnHand", canvas, false);
		hints._TimerBtnHnd = UI("TimerBtnHand", canvas, false);
		hints._MissionBtnHand = UI("MissionBtnHand", canvas, false);
		hints._Panel1 = UI("HintPanel1", canvas, false);
		hints._Panel2 = UI("HintPanel2", canvas, false);
		hints._FadeImg = UI("HintFade", canvas, false);
		hints._Panel1Ins = Label("HintText1", hints._Panel1);
		hints._Panel2Ins = Label("HintText2", hints._Panel2);
		hints._InsSpr = Many(11, i => Art("Hint" + i));
		hints._InsImg = Picture("HintPicture", canvas, false);

		Obj("GameInputManager", null, true, typeof(GameInputManager));
		// The joystick sits on the canvas; Program's joystick command writes to
		// TCKJoystick.Instance.
		Obj("Joystick", canvas, true, typeof(TCKJoystick));
		Obj("AutoCam", null, true, typeof(AutoCam));
		Sounds();
	}
}
