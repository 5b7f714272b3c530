/*
 * Drives the game from a fresh start through the menu onto the stage map, then checks what the
 * map, the dog picker and the shop do. Every test starts with Game.Start, advances simulated time
 * with Host.Run and fires handlers by name with Game.Send, so each wait must be long enough for
 * the slide or load before it. ClickPlay and OpenMap fix that opening order, and later sends rely
 * on the state those steps leave in StaticVariables and PlayerPrefs. Stage and Stars read markers
 * by their zero-based object names, and Marker builds one marker on its own to check its layout
 * and star logic.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MapTests
{
	/// <summary>Fresh start with the saved unlocked count, bonus claimed, Play clicked on the menu.</summary>
	static void ClickPlay(int unlocked = 1)
	{
		Game.Start();
		// Written after Game.Start, so this is the value in place when the map is later built.
		PlayerPrefs.SetInt(StaticVariables._sUnlockedLevelsDetails, unlocked);
		// The two seconds let the menu reach its daily-bonus popup. Claiming it moves the state to
		// Menu, and only then is Play acted on.
		Host.Run(2);
		Game.Send("MenuPageHandler", "onDailyBonusClaim");
		Game.Send("MenuPageHandler", "OnButtonClick", "Play");
	}

	static void OpenMap(int unlocked = 1)
	{
		ClickPlay(unlocked);
		// Four more seconds cover the loading scene and the map opening, so callers begin with the
		// map shown.
		Host.Run(4);
	}

	static void Map(string button) => Game.Send("LevelSelectionManager", "OnButtonClick", button);

	/// <summary>
	/// Marker objects are numbered from zero, so stage 1 is Level(0). LevelsDetails parses this
	/// name into its stage number, as the Marker checks below show.
	/// </summary>
	static LevelsDetails Stage(int stage) => Game.Find("Level(" + (stage - 1) + ")").GetComponent<LevelsDetails>();

	/// <summary>The marker's stars, "*" lit (white) and "." dark.</summary>
	static string Stars(LevelsDetails level) =>
		string.Concat(level._Stars.Select(s => s.GetComponent<SpriteRenderer>().color.Equals(Color.white) ? "*" : "."));

	[Fact]
	public void Map_PlayLoadsThroughLoadingSceneAndShowsMarkersStarsGlowAndStageDetails()
	{
		ClickPlay(unlocked: 3);
		// Set after Play but before the map builds, so stage 1 shows two lit stars.
		PlayerPrefs.SetInt(StaticVariables._sStarsInLevel + 1, 2);
		Host.Run(0.3f);
		Assert.Equal("LoadingScene", Game.Scene);
		Image bar = Game.Find("ProgressBar").GetComponent<Image>();
		Assert.Equal(0f, bar.fillAmount);
		// After two seconds the bar is only part filled. The text is the floored percentage with a
		// leading space, and one paw lights per full tenth: for example, fill 0.47 gives " 47%"
		// and four paws.
		Host.Run(2);
		float fill = bar.fillAmount;
		Assert.InRange(fill, 0.1f, 0.9f);
		Assert.Equal(" " + Mathf.FloorToInt(fill * 100f) + "%", Game.Text("LoadingText"));
		int paws = Enumerable.Range(0, 10).Count(i => Game.Find("Paw" + i).GetComponent<Image>().sprite?.name == "PawEnabled");
		Assert.Equal(Mathf.FloorToInt(fill * 10f), paws);
		// The bar keeps rising from frame to frame instead of jumping straight to full.
		Host.Run(0.04f);
		Assert.True(bar.fillAmount > fill);

		Host.Run(1.5f);
		Assert.Equal("DogSelection", Game.Scene);
		Assert.Equal(e_MENUSTATE.LevelSelection, StaticVariables.mMenuState);
		// Markers alternate sides and step 7 along z. Stage 1 sits at x -2.5, z 7, and stage 4 at
		// x 1.5, z 28.
		Assert.Equal(new Vector3(-2.5f, 0, 7), Stage(1).transform.localPosition);
		Assert.Equal(new Vector3(1.5f, 0, 28), Stage(4).transform.localPosition);
		// With three stages unlocked, stage 3 is the last lit marker and stage 4 the first dark
		// one, with its number hidden.
		Assert.True(Stage(3)._LevelNo.gameObject.activeSelf);
		Assert.Equal("LevelOn", Stage(3)._BaseImg.GetComponent<SpriteRenderer>().sprite.name);
		Assert.False(Stage(4)._LevelNo.gameObject.activeSelf);
		Assert.Equal("LevelOff", Stage(4)._BaseImg.GetComponent<SpriteRenderer>().sprite.name);
		Assert.Equal("**.", Stars(Stage(1)));
		Assert.Equal("...", Stars(Stage(2)));
		// Only the highlighted stage, here the last unlocked one, has its first child active.
		Assert.Equal(new[] { 3 }, Enumerable.Range(1, 60).Where(s => Stage(s).transform.GetChild(0).gameObject.activeSelf));
		Assert.Equal("Level : 3", Game.Text("LevelNoText"));
		Assert.Equal("Stage 3: make perfect trampoline jumps.", Game.Text("LevelDetailsText"));
		Assert.Equal(" :  300", Game.Text("Star1Text"));
		Assert.Equal(" :  390", Game.Text("Star2Text"));
		Assert.Equal(" :  600", Game.Text("Star3Text"));
	}

	[Fact]
	public void StagePick_TapSelectsUnlockedStageAndMovesCamera_IgnoresLockedAndOutOfBandTaps_GoToLevel()
	{
		OpenMap(unlocked: 5);
		Transform camera = Game.Find("MapCamera").transform;
		// Level(3) is stage 4. A tap on an unlocked stage sets the details, the scene and the
		// current level at once, while the camera follows over the next seconds.
		Game.Send("Level(3)", "OnMouseUpAsButton");
		Assert.Equal("Level : 4", Game.Text("LevelNoText"));
		Assert.Equal("HurdleScene", StaticVariables._sSceneToLoad);
		Assert.Equal(4, StaticVariables._iCurrentLevel);
		Host.Run(0.4f);
		// After 0.4 s the camera is still at z 0. By 1.7 s it has settled at height 8, ten units
		// short of the stage: 4 * 7 - 10 = 18.
		Assert.Equal(0f, camera.position.z);
		Host.Run(1.3f);
		Assert.Equal(8f, camera.position.y, 3);
		Assert.Equal(4 * 7f - 10f, camera.position.z, 3);

		// These three taps must all be ignored. Stage 8 is locked with five stages unlocked, and
		// the two Level(1) taps come with the pointer at y 170 and y 490, outside the accepted
		// band. The selection stays on stage 4.
		Game.Send("Level(7)", "OnMouseUpAsButton");
		Host.Run(0.6f);
		Input.mousePosition = new Vector3(640, 170, 0);
		Game.Send("Level(1)", "OnMouseUpAsButton");
		Input.mousePosition = new Vector3(640, 490, 0);
		Game.Send("Level(1)", "OnMouseUpAsButton");
		Host.Run(0.6f);
		Assert.Equal("Level : 4", Game.Text("LevelNoText"));
		Assert.Equal(4, StaticVariables._iCurrentLevel);
		Assert.Equal("HurdleScene", StaticVariables._sSceneToLoad);

		// GoToLevel brings the camera back to the selected stage from wherever it was moved.
		camera.position = new Vector3(0, 8, 100);
		Map("GoToLevel");
		Host.Run(1.3f);
		Assert.Equal(4 * 7f - 10f, camera.position.z, 3);
		Assert.Equal(e_MENUSTATE.LevelSelection, StaticVariables.mMenuState);
	}

	[Fact]
	public void DogPicker_ShowsCoins_ShopAsksBillingForCoinPacks_BackToMap_PlayLoadsStageScene()
	{
		OpenMap(unlocked: 2);
		// Coins are set after the map opens; the dog picker shows them when it opens.
		PlayerPrefs.SetInt(StaticVariables._sTotalCoins, 1234);
		Map("DogSelection");
		Host.Run(2);
		Assert.Equal(e_MENUSTATE.DogSelection, StaticVariables.mMenuState);
		Assert.True(Game.Active("DogSelectionUI"));
		Assert.False(Game.Active("LevelSelectionUI"));
		Assert.Equal("1234", Game.Text("CoinsText"));

		Map("Store");
		Host.Run(0.6f);
		Assert.Equal(e_MENUSTATE.Store, StaticVariables.mMenuState);
		Assert.Equal(new[] { "100", "250", "500", "1000", "2500", "5000" }, Enumerable.Range(1, 6).Select(i => Game.Text("Pack" + i)));
		// With no payment made, every pack request fails. The handler keeps the last word of the
		// error, which is the requested item id. It is removed in finally so no later test sees
		// it.
		List<string> asked = new List<string>();
		Action<string, int> failed = (error, response) => asked.Add(error.Split(' ').Last());
		GoogleIABManager.purchaseFailedEvent += failed;
		try
		{
			for (int i = 1; i <= 6; i++) Map(i.ToString());
		}
		finally
		{
			GoogleIABManager.purchaseFailedEvent -= failed;
		}
		Assert.Equal(Enumerable.Range(1, 6).Select(i => "coins_" + i), asked);
		// Failed purchases leave the coin total unchanged.
		Assert.Equal(1234, PlayerPrefs.GetInt(StaticVariables._sTotalCoins));
		// Back from the store returns to the dog picker. The next Back returns to the map.
		Map("Back");
		Host.Run(1.3f);
		Assert.False(Game.Active("ShopPage"));
		Assert.Equal(e_MENUSTATE.DogSelection, StaticVariables.mMenuState);
		Assert.Equal("1234", Game.Text("CoinsText"));

		Map("Back");
		Host.Run(2.5f);
		Assert.Equal(e_MENUSTATE.LevelSelection, StaticVariables.mMenuState);
		Assert.True(Game.Active("LevelSelectionUI"));
		Assert.False(Game.Active("DogSelectionUI"));

		Map("DogSelection");
		Host.Run(2);
		// Play from the dog picker loads the current stage through the loading scene. Stage 2, the
		// last unlocked, maps to the ball-catch scene.
		Map("Play");
		Host.Run(0.3f);
		Assert.Equal("LoadingScene", Game.Scene);
		Host.Run(2.5f);
		Assert.Equal("BallCatchGameScene", Game.Scene);
		Assert.Equal(2, StaticVariables._iCurrentLevel);
	}

	[Fact]
	public void MapBack_ReturnsToMenuThroughLoadingScene_KeepingOneServicesObject()
	{
		// Back from the map reloads the menu through the loading scene. The services object from
		// the first load must survive, and no second copy may appear.
		OpenMap();
		AdsManager ads = AdsManager.Instance;
		Assert.NotNull(ads);
		Map("Back");
		Host.Run(0.3f);
		Assert.Equal("LoadingScene", Game.Scene);
		Host.Run(2.5f);
		Assert.Equal("MenuScene", Game.Scene);
		Host.Run(1);
		Assert.True(Game.Active("MenuPageHandler"));
		Assert.Equal(e_MENUSTATE.Menu, StaticVariables.mMenuState);
		Assert.Single(Host.Components<AdsManager>());
		Assert.Same(ads, AdsManager.Instance);
	}

	[Fact]
	public void LevelSelectionHandler_HighlightClamp_SceneForEachStageKind_LockedStagesRefused()
	{
		ClickPlay(unlocked: 60);
		// A highlight past the last stage is clamped to 60 when the map builds.
		StaticVariables._iHighLightLevel = 75;
		Host.Run(4);
		Assert.Equal(60, StaticVariables._iHighLightLevel);
		Assert.Equal("Level : 60", Game.Text("LevelNoText"));
		Assert.True(Stage(60).transform.GetChild(0).gameObject.activeSelf);

		// Each pair is a stage number and the scene the handler picks for it. The 0.6 s wait lets
		// each selection finish before the next one.
		var kinds = new[] { (44, "CityLawn"), (25, "RiverSide_FreeRoam"), (45, "RuralScene_Zenraro"), (55, "BallCatchGameScene"),
			(50, "TrampolineGameScene"), (53, "HurdleScene"), (51, "TileLevelScene") };
		foreach ((int stage, string scene) in kinds)
		{
			Game.Send("LevelSelectionHandler", "OnButtonClick", stage);
			Assert.Equal(scene, StaticVariables._sSceneToLoad);
			Host.Run(0.6f);
		}

		// Lowering the saved unlock count to 3 locks stage 4. Its click leaves the previous
		// selection, stage 51, in place, while stage 3 is still accepted.
		PlayerPrefs.SetInt(StaticVariables._sUnlockedLevelsDetails, 3);
		Game.Send("LevelSelectionHandler", "OnButtonClick", 4);
		Assert.Equal("TileLevelScene", StaticVariables._sSceneToLoad);
		Assert.Equal("Level : 51", Game.Text("LevelNoText"));
		Game.Send("LevelSelectionHandler", "OnButtonClick", 3);
		Assert.Equal("TrampolineGameScene", StaticVariables._sSceneToLoad);
		Assert.Equal("Level : 3", Game.Text("LevelNoText"));
	}

	/// <summary>A stage marker built on its own as the map builds one, then activated (Awake).</summary>
	static LevelsDetails Marker(string name, int levelNo = 0)
	{
		// Built inactive so every field is set before the component's Awake runs. Activating the
		// object runs Awake, which reads the name and the fields.
		GameObject go = new GameObject(name);
		go.SetActive(false);
		LevelsDetails level = go.AddComponent<LevelsDetails>();
		level.mi_LevelNo = levelNo;
		level._Stars = Enumerable.Range(0, 3).Select(i => new GameObject("Star" + i, typeof(SpriteRenderer))).ToArray();
		level._BaseImg = new GameObject("Base", typeof(SpriteRenderer));
		level._LevelNo = new GameObject("LevelNo", typeof(TextMesh)).GetComponent<TextMesh>();
		go.SetActive(true);
		return level;
	}

	[Fact]
	public void LevelsDetails_LayoutNameParsingAndStarCounts()
	{
		Game.Start();
		// With no preset number, the marker parses one from the name and adds one: Level(4)
		// becomes stage 5, on the left at z 5 * 7 = 35. A preset 12 is kept and puts the marker on
		// the right at z 84.
		LevelsDetails parsed = Marker("Level(4)");
		Assert.Equal(5, parsed.mi_LevelNo);
		Assert.Equal("5", parsed._LevelNo.text);
		Assert.Equal(new Vector3(-2.5f, 0, 35), parsed.transform.localPosition);
		LevelsDetails preset = Marker("Level(4)", 12);
		Assert.Equal(12, preset.mi_LevelNo);
		Assert.Equal(new Vector3(1.5f, 0, 84), preset.transform.localPosition);

		// Saved counts 0 to 3 light that many stars, while 4 and -1 both light none. Dark stars
		// are black at 0.65 alpha.
		int[] saved = { 0, 1, 2, 3, 4, -1 };
		for (int i = 0; i < saved.Length; i++) PlayerPrefs.SetInt(StaticVariables._sStarsInLevel + (i + 1), saved[i]);
		Assert.Equal(new[] { "...", "*..", "**.", "***", "...", "..." },
			Enumerable.Range(0, saved.Length).Select(i => Stars(Marker("Level(" + i + ")"))));
		Assert.Equal(new Color(0, 0, 0, 0.65f), Marker("Level(0)")._Stars[0].GetComponent<SpriteRenderer>().color);

		// A name with no number in the parentheses makes the parse throw FormatException.
		Assert.Throws<FormatException>(() => Marker("Level(x)"));
	}
}
