/*
 * Tests of level flow: which level object a stage switches on, the goals in LevelData and the
 * events that count them down, and the timer. They also cover star and unlock records in
 * PlayerPrefs, HUD buttons, object scores and waiting timers, and the minimap. Most tests load a
 * scene and may replace LevelData's goal list. They send messages by object name with Game.Send,
 * then run Host.Run so that delayed results have time to appear.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityStandardAssets.Cameras;
using Xunit;

public class LevelTests
{
	// The "X n" texts of the mission panel's rows, top to bottom.
	static string[] Rows() => Game.Find("MissionRows").transform.Cast<Transform>().Select(r => r.GetChild(0).GetComponent<Text>().text).ToArray();

	// Which child of "Levels" LevelManager switched on.
	static int ActiveLevel() => Game.Find("Levels").transform.Cast<Transform>().ToList().FindIndex(l => l.gameObject.activeSelf);

	/// <summary>
	/// Goes through the menu first, then sets the stage and loads the scene directly. The returned
	/// index is whatever LevelManager switched on for that stage.
	/// </summary>
	static int LevelIndex(int stage, string scene)
	{
		Game.Start();
		StaticVariables._iCurrentLevel = stage;
		SceneManager.LoadScene(scene);
		return ActiveLevel();
	}

	/// <summary>
	/// Each listed object type becomes its own sub-target of count 1, and count and initial count
	/// start equal, as in a fresh goal.
	/// </summary>
	static LevelTargets Goal(e_LEVELSTATE state, int count, params e_OBJECT_TYPE[] types) => new LevelTargets
	{
		mState = state, _iCount = count, _iInitialCount = count,
		_targetType = types.Select(t => new LevelTargetType { mState = t, _iCount = 1, _iInitialCount = 1 }).ToList(),
	};

	static void Click(string button) => Game.Send("UIHandler", "OnButtonClick", button);

	static void Is(e_GAME_STATE state) => Assert.Equal(state, StaticVariables.mGameState);

	[Fact]
	public void Goals_ReachLevelComplete_SaveStarsAndUnlockNextStage()
	{
		Game.StartLevel(1, "RiverSide_FreeRoam");
		Game.Send("UIHandler", "OnButtonClick", "Resume");
		// Three bones fill the bone goal, shown as collected over total. Two barrel hits leave the
		// level in play; the crate hit completes it, giving 1 star and unlocking stage 2.
		for (int i = 0; i < 3; i++) Game.Send("LevelData", "OnCollectBones");
		Assert.Equal("3 / 3", Game.Text("ProgressText"));
		Game.Send("LevelData", "OnHitObjects", e_OBJECT_TYPE.Barrel);
		Game.Send("LevelData", "OnHitObjects", e_OBJECT_TYPE.Barrel);
		Host.Run(0.5f);
		Assert.Equal(e_GAME_STATE.GamePlay, StaticVariables.mGameState);
		Game.Send("LevelData", "OnHitObjects", e_OBJECT_TYPE.Crates);
		Host.Run(0.5f);
		Assert.Equal(e_GAME_STATE.LevelComplete, StaticVariables.mGameState);
		Assert.True(Game.Active("LevelCompletePanel"));
		Assert.Equal(1, PlayerPrefs.GetInt("StarsInLevel1"));
		Assert.Equal(2, PlayerPrefs.GetInt(StaticVariables._sUnlockedLevelsDetails));
	}

	[Fact]
	public void LevelStart_PicksLevelObjectSpawnsDogAndSetsBallsMissionsCameraAndMusic()
	{
		Game.Start();
		Host.Run(2);
		StaticVariables._iCurrentLevel = 1;
		SceneManager.LoadScene("RiverSide_FreeRoam");
		// The start point moves before the first frame, and the dog spawns at its new position.
		Game.Find("StartPoint").transform.position = new Vector3(3, 0, 4);
		Host.Run(0.3f);
		Assert.Equal(1, ActiveLevel());
		Assert.Equal(new Vector3(3, 0, 4), Game.Find("Dog(Clone)").transform.position);
		Assert.Equal(new[] { "X 3", "X 2", "X 1" }, Rows());
		// After 0.3 s of a two-minute level the timer reads 01 : 59: 119.7 s left gives 1 minute
		// and 59 whole seconds.
		Assert.Equal("01 : 59", Game.Text("MissionTimeText"));
		Assert.Equal("DogLookAtPoistion_CAM", AutoCam.Instance.Target.name);
		AudioSource music = Game.Find("BGSource1").GetComponent<AudioSource>();
		Assert.Equal("PlayArea2", music.clip.name);
		Assert.True(music.isPlaying);

		Game.StartLevel(2, "BallCatchGameScene");
		Assert.Equal("X 10", Game.Text("BallsText"));
		Assert.Equal(10, BallManager.staticscript_ballManager.mi_numberOfBalls);
		Assert.Equal(new[] { "X 5" }, Rows());

		Game.StartLevel(4, "HurdleScene");
		Assert.Equal("Dog(Clone)", AutoCam.Instance.Target.name);
	}

	[Fact]
	public void Goals_TimeOutFailsLevelButCompletesBonusBoneLevel()
	{
		Game.StartLevel(1, "RiverSide_FreeRoam");
		Click("Resume");
		Host.Run(120);
		Is(e_GAME_STATE.LevelFailed);
		Assert.True(Game.Active("LevelFailedPanel"));
		Assert.Equal("00 : 00", Game.Text("TimerText"));

		Game.Start();
		Host.Run(2);
		SceneManager.LoadScene("RiverSide_FreeRoam");
		// The list is set after LoadScene but before any frame, so the level starts with a single
		// bonus bone goal of 5.
		LevelData.Instance._targetsList = new List<LevelTargets> { Goal(e_LEVELSTATE.BoneCollection_Bonus, 5) };
		Host.Run(0.3f);
		Game.Send("LevelData", "OnCollectBones");
		Host.Run(0.5f);
		Is(e_GAME_STATE.GamePlay);
		// Cutting the timer to 0.1 s runs time out with 4 bones still owed, and a bonus level
		// completes rather than fails.
		StaticVariables._fTimerForLevels = 0.1f;
		Host.Run(0.2f);
		Is(e_GAME_STATE.LevelComplete);
		Assert.True(Game.Active("LevelCompletePanel"));
		Assert.Equal(2, PlayerPrefs.GetInt(StaticVariables._sUnlockedLevelsDetails));
	}

	[Fact]
	public void CatchScore_PlaysEffectCountsAchievementAndAddsHudAndGoalScore()
	{
		Game.StartLevel(2, "BallCatchGameScene");
		LevelTargets score = Goal(e_LEVELSTATE.Score, 100);
		LevelData.Instance._targetsList.Add(score);
		ParticleSystem effect = Game.Find("GameManagerDogCatch").GetComponent<ParticleSystem>();
		Assert.False(effect.isPlaying);
		// Two scores of 30: the HUD shows 60, and the goal of 100 drops to 40. Its progress reads
		// 60 / 100, which is initial minus remaining over initial.
		Game.Send("GameManagerDogCatch", "ScoreGot", 30);
		Game.Send("GameManagerDogCatch", "ScoreGot", 30);
		Assert.True(effect.isPlaying);
		Assert.Equal(2, PlayerPrefs.GetInt(StaticVariables._sSwipeBallCount));
		Assert.Equal("60", Game.Text("ScoreText"));
		Assert.Equal(40, score._iCount);
		Assert.Equal("60 / 100", Game.Text("ProgressText"));
	}

	[Fact]
	public void Objects_ScoreAndMassPerTypeAndScratchPoleWaitingTimer()
	{
		Game.StartLevel(1, "RiverSide_FreeRoam");
		Assert.Equal(80, Game.Find("Crates").GetComponent<ObjectID>().getScoreForObjectType());
		Assert.Equal(1f, Game.Find("Crates").GetComponent<ObjectID>().getMassBasedOnObjectType());
		ObjectID pole = Game.Find("ScratchPole").GetComponent<ObjectID>();
		Game.Send("ScratchPole", "EnableWaitingTimer");
		// After 1.02 s the pole is near 45. A second EnableWaitingTimer while it runs does not
		// restart it, since 2 s later it is near 43. It stops at exactly 0 and does not go below.
		Host.Run(1.02f);
		Assert.True(pole._bWaitingTimerEnabled);
		Assert.InRange(pole._fWaitingTime, 44.95f, 45f);
		Game.Send("ScratchPole", "EnableWaitingTimer");
		Host.Run(2);
		Assert.InRange(pole._fWaitingTime, 42.9f, 43f);
		Host.Run(43);
		Assert.Equal(0f, pole._fWaitingTime);
		Assert.False(pole._bWaitingTimerEnabled);
	}

	[Fact]
	public void HudButtons_PauseResumeStoreBackRetryAndHome()
	{
		Game.StartLevel(1, "RiverSide_FreeRoam");
		Click("Resume");
		Game.Send("LevelData", "OnCollectBones");
		Click("Pause");
		Is(e_GAME_STATE.Pause);
		Assert.Equal(new[] { "X 2", "X 2", "X 1" }, Rows());
		Click("Resume");
		Is(e_GAME_STATE.GamePlay);
		Assert.False(Game.Active("MissionHandler"));
		Click("Store");
		Assert.True(Game.Active("StorePage"));
		Is(e_GAME_STATE.Pause);
		Click("Back");
		Assert.False(Game.Active("StorePage"));
		Is(e_GAME_STATE.GamePlay);
		// Pause, Store, Back returns to the pause state, not to play: the mission panel stays up
		// and the timer does not move over 1 s.
		Click("Pause");
		Click("Store");
		Click("Back");
		float timer = StaticVariables._fTimerForLevels;
		Host.Run(1);
		Is(e_GAME_STATE.Pause);
		Assert.Equal((true, timer), (Game.Active("MissionHandler"), StaticVariables._fTimerForLevels));

		LevelData played = LevelData.Instance;
		// Retry reloads the same scene with a new LevelData whose bone goal is back at 3.
		Game.Send("GameInputManager", "Input", "Retry");
		Host.Run(0.3f);
		Assert.Equal("RiverSide_FreeRoam", Game.Scene);
		Assert.NotSame(played, LevelData.Instance);
		Assert.Equal(3, LevelData.Instance._targetsList[0]._iCount);

		Click("Home");
		Assert.Equal("LoadingScene", Game.Scene);
		Host.Run(3);
		Assert.Equal("DogSelection", Game.Scene);
	}

	[Fact]
	public void Minimap_MarkersFollowObjectsHideWhenDestroyedAndNoObjectsHidesMap()
	{
		Game.StartLevel(1, "RiverSide_FreeRoam");
		Transform map = Game.Find("MapHandler").transform;
		Assert.Equal(3, map.childCount);
		Game.Find("Crates").transform.position = new Vector3(5, 0, 7);
		Host.Run(0.02f);
		// Crates at (5, 0, 7) gives the marker (10, 14): the map uses x and z, each multiplied by
		// 2.
		Assert.Equal(new Vector2(10, 14), map.GetChild(2).GetComponent<RectTransform>().anchoredPosition);
		UnityEngine.Object.Destroy(Game.Find("Barrel"));
		Host.Run(0.02f);
		Assert.Equal(new[] { false, true, true }, map.Cast<Transform>().Select(m => m.gameObject.activeSelf));

		Game.StartLevel(4, "HurdleScene");
		Assert.False(Game.Active("MapHandler"));
	}

	[Fact]
	public void LevelData_EachEventCountsOnlyItsGoalKind_RemovesAtZero_AndGuardsCompletion()
	{
		Game.StartLevel(1, "RiverSide_FreeRoam");
		Click("Resume");
		LevelData level = LevelData.Instance;
		e_LEVELSTATE[] kinds = { e_LEVELSTATE.BoneCollections, e_LEVELSTATE.Score, e_LEVELSTATE.Ball_Throw_HitCountBall, e_LEVELSTATE.Trampoline_PrefectJumpCount,
			e_LEVELSTATE.HurdleRun, e_LEVELSTATE.RingsRun, e_LEVELSTATE.WaterTile, e_LEVELSTATE.Cat_Chase };
		// Every kind starts at 2, except Score at 60, so one round of events must bring each to 1
		// or 30. The hit goal lists Barrel and Crates.
		List<LevelTargets> goals = kinds.Select(k => Goal(k, k == e_LEVELSTATE.Score ? 60 : 2)).ToList();
		LevelTargets hit = Goal(e_LEVELSTATE.HitTarget, 0, e_OBJECT_TYPE.Barrel, e_OBJECT_TYPE.Crates);
		level._targetsList = goals.Append(hit).ToList();
		Action each = () =>
		{
			level.OnCollectBones(); level.OnScoreIncrement(30); level.OnCollectingBall(); level.OnTrampolineJump();
			level.OnHurdleRunCompleted(); level.OnRingsCollected(); level.OnWaterTileComplete(); level.OnCatChase();
		};
		each();
		// A pumpkin is not in the hit goal and changes nothing. The barrel hit removes Barrel,
		// leaving Crates as the only sub-target.
		level.OnHitObjects(e_OBJECT_TYPE.Pumpkin);
		level.OnHitObjects(e_OBJECT_TYPE.Barrel);
		Assert.Equal(new[] { 1, 30, 1, 1, 1, 1, 1, 1 }, goals.Select(g => g._iCount));
		Assert.Equal(e_OBJECT_TYPE.Crates, hit._targetType.Single().mState);
		Assert.Equal(9, level._targetsList.Count);

		Click("Pause");
		// While paused, the second round empties every goal and the crate hit empties the hit
		// goal. All nine goals are removed, yet the level does not complete.
		each();
		level.OnHitObjects(e_OBJECT_TYPE.Crates);
		Host.Run(0.5f);
		Assert.Empty(level._targetsList);
		Is(e_GAME_STATE.Pause);

		Click("Resume");
		// With the bonus flag set, an emptied goal does not complete the level; with the flag
		// cleared, the same step does.
		StaticVariables._bIsBonusBoneCollectionLevel = true;
		level._targetsList = new List<LevelTargets> { Goal(e_LEVELSTATE.Cat_Chase, 1) };
		level.OnCatChase();
		Host.Run(0.5f);
		Is(e_GAME_STATE.GamePlay);
		StaticVariables._bIsBonusBoneCollectionLevel = false;
		level._targetsList = new List<LevelTargets> { Goal(e_LEVELSTATE.WaterTile, 1) };
		level.OnWaterTileComplete();
		Host.Run(0.5f);
		Is(e_GAME_STATE.LevelComplete);
	}

	[Fact]
	public void ObjectID_SharedAndZeroScoresAndWaitingTimePerType()
	{
		Game.StartLevel(1, "RiverSide_FreeRoam");
		e_OBJECT_TYPE[] types = { e_OBJECT_TYPE.FlowerPot, e_OBJECT_TYPE.OutSide_FlowerPot, e_OBJECT_TYPE.BathTub, e_OBJECT_TYPE.none,
			e_OBJECT_TYPE.RotatingWheel, e_OBJECT_TYPE.WAshingMachine, e_OBJECT_TYPE.Barrel };
		ObjectID[] objects = types.Select(t => new GameObject(t.ToString(), typeof(ObjectID)).GetComponent<ObjectID>()).ToArray();
		for (int i = 0; i < types.Length; i++) objects[i].mObjectType = types[i];
		Assert.Equal(new[] { 50, 50, 0, 0, 0, 0, 100 }, objects.Select(o => o.getScoreForObjectType()));
		foreach (ObjectID o in objects.Skip(4)) o.EnableWaitingTimer();
		Host.Run(1.02f);
		Assert.Equal(new[] { 60.0, 90.0, 75.0 }, objects.Skip(4).Select(o => Math.Round(o._fWaitingTime)));
	}

	[Fact]
	public void LevelManager_StagePicksLevelObjectByListPosition_UnlistedIsZero_AndClampsToLast()
	{
		// The stage picks the child differently in each scene: in CityLawn stage 31 gives child 2,
		// and stage 61 gives child 0.
		Assert.Equal(2, LevelIndex(31, "CityLawn"));
		Assert.Equal(4, LevelIndex(60, "RiverSide_FreeRoam"));
		Assert.Equal(4, LevelIndex(57, "RuralScene_Zenraro"));
		Assert.Equal(8, LevelIndex(55, "BallCatchGameScene"));
		Assert.Equal(8, LevelIndex(50, "TrampolineGameScene"));
		Assert.Equal(15, LevelIndex(53, "HurdleScene"));
		Assert.Equal(7, LevelIndex(51, "TileLevelScene"));
		Assert.Equal(0, LevelIndex(61, "CityLawn"));

		// The holder is switched on only after its fields are set, so the manager's start-up sees
		// three level objects. Stage 44 then turns on only the last one.
		GameObject holder = new GameObject("FewLevels");
		holder.SetActive(false);
		LevelManager few = holder.AddComponent<LevelManager>();
		few._Dogs = LevelManager.Instance._Dogs;
		few._LevelObjects = Enumerable.Range(0, 3).Select(i => new GameObject("Few" + i, typeof(LevelData))).ToArray();
		foreach (GameObject level in few._LevelObjects) level.SetActive(false);
		StaticVariables._iCurrentLevel = 44;
		holder.SetActive(true);
		Assert.Equal(new[] { false, false, true }, few._LevelObjects.Select(l => l.activeSelf));
	}

	[Fact]
	public void UIHandler_TimerStopsWhenPaused_StarsByScoreBestKept_UnlockCappedNeverLowered()
	{
		Game.StartLevel(60, "RiverSide_FreeRoam");
		Click("Resume");
		Host.Run(1);
		Assert.Equal("01 : 58", Game.Text("TimerText"));
		Click("Pause");
		Host.Run(2);
		Assert.Equal("01 : 58", Game.Text("TimerText"));
		Click("Resume");

		// Index 59 holds stage 60's three-star score. Two stars need 65% of it, cut to a whole
		// number by the cast.
		int[] threeStars = LevelDetailsWithStarCount.Instance._3StarVal;
		int twoStars = (int)(threeStars[59] * 0.65f);
		UIHandler hud = UIHandler.Instance;
		// Scores add up across calls. The first win stays one below two stars, the second reaches
		// two stars exactly, and the third reaches the three-star score.
		Func<int, int> win = score =>
		{
			StaticVariables.mGameState = e_GAME_STATE.GamePlay;
			hud.OnScoreIncrement(score, string.Empty);
			hud.ShowLevelComplete();
			return PlayerPrefs.GetInt("StarsInLevel60");
		};
		Assert.Equal(1, win(twoStars - 1));
		Assert.Equal(60, PlayerPrefs.GetInt(StaticVariables._sUnlockedLevelsDetails));
		Assert.Equal(2, win(1));
		Assert.Equal(3, win(threeStars[59] - twoStars));
		// Raising the threshold tenfold and winning again still reports 3, so the best star count
		// is kept.
		threeStars[59] *= 10;
		Assert.Equal(3, win(0));
		// Stage 60 unlocks 60, not 61, and a later win at stage 5 does not lower it.
		StaticVariables._iCurrentLevel = 5;
		win(0);
		Assert.Equal(60, PlayerPrefs.GetInt(StaticVariables._sUnlockedLevelsDetails));
		hud.ShowLevelFailed();
		Is(e_GAME_STATE.LevelComplete);
		Assert.False(Game.Active("LevelFailedPanel"));
	}
}
