/*
 * Checks the main menu scene: first-run defaults, the sliding pages, settings, the exit popup,
 * sign-in, leaderboard and achievement calls, ads, the daily bonus and the menu-state guards. Each
 * test starts with Game.Start and advances time with Host.Run. ToMenu claims the first-visit bonus
 * first, because until then the menu ignores button clicks. Many checks read calls back from
 * Game.Printed output, and Count tallies how often a phrase appears there.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class MenuTests
{
	// The menu with the first-visit daily bonus claimed: state Menu.
	static void ToMenu()
	{
		Game.Start();
		Host.Run(2);
		Game.Send("MenuPageHandler", "onDailyBonusClaim");
	}

	static void Click(string button, float seconds)
	{
		Game.Send("MenuPageHandler", "OnButtonClick", button);
		Host.Run(seconds);
	}

	/// <summary>
	/// Split gives one more piece than there are matches. For example, "a x b x" split on "x" gives
	/// three pieces, so two matches.
	/// </summary>
	static int Count(string text, string part) => text.Split(part).Length - 1;

	[Fact]
	public void MenuStart_StoresDefaultsSlidesInPlaysMusicAsksAdAndSignsIn()
	{
		// Start-up output is captured to confirm the menu asks for exactly one ad.
		string printed = Game.Printed(() => { Game.Start(); Host.Run(2.5f); });
		Assert.Equal(("10000000", 1, 0), (PlayerPrefs.GetString("UnlockedDogs"), PlayerPrefs.GetInt("UnlockedLevels"), PlayerPrefs.GetInt("TotalCoins")));
		foreach (string key in new[] { "DogCapUnlock", "DogGlassUnlock", "DogTieUnlock" }) Assert.Equal("00000", PlayerPrefs.GetString(key));
		Assert.Equal(("false", "false"), (PlayerPrefs.GetString(GameEnums.Rateme), PlayerPrefs.GetString(GameEnums.Shareme)));
		MenuUIAnimation menu = Game.Find("MenuPage").GetComponent<MenuUIAnimation>();
		// After 2.5 s each slide has reached its target position.
		for (int i = 0; i < 3; i++)
			Assert.Equal(menu.mv_uiMovePosition[i], (Vector3)menu.mscript_SlideArray[i].GetComponent<RectTransform>().anchoredPosition);
		AudioSource music = Game.Find("BGSource1").GetComponent<AudioSource>();
		Assert.Equal(("MenuBGSound", true), (music.clip.name, music.isPlaying));
		Assert.Equal(1, Count(printed, "show ad MENU_PAGE"));
		Assert.Equal("Sign Out", Game.Text("SignInBtn"));
		// The menu signs in at start, so the button already reads Sign Out. Claiming the bonus is
		// what moves the state to Menu.
		Game.Send("MenuPageHandler", "onDailyBonusClaim");
		Assert.Equal(e_MENUSTATE.Menu, StaticVariables.mMenuState);
	}

	[Fact]
	public void Settings_SoundsTogglesMuteAndCreditsAndHomeReturnsToMenu()
	{
		ToMenu();
		Click("Settings", 1.2f);
		Assert.Equal((e_MENUSTATE.Settings, true), (StaticVariables.mMenuState, Game.Active("SettingsPage")));
		// Each Sounds click flips mute. The first click sets the pref to 1 and the volume to 0,
		// and the second restores both; the state stays Settings throughout.
		foreach ((int muted, float volume, string sprite) in new[] { (1, 0f, "SoundOff"), (0, 1f, "SoundOn") })
		{
			Click("Sounds", 0.3f);
			Assert.Equal((muted, volume, sprite, e_MENUSTATE.Settings),
				(PlayerPrefs.GetInt("Dog_Sounds"), AudioListener.volume, Game.Find("SoundBtn").GetComponent<Image>().sprite.name, StaticVariables.mMenuState));
		}
		// The credits button toggles between the credits and settings panels.
		Game.Send("SettingsPage", "OnCreditsButtonClick");
		Assert.Equal((true, false), (Game.Active("Credits"), Game.Active("Settings")));
		Game.Send("SettingsPage", "OnCreditsButtonClick");
		Assert.Equal((false, true), (Game.Active("Credits"), Game.Active("Settings")));
		Click("Home", 1.6f);
		Assert.Equal((false, e_MENUSTATE.Menu), (Game.Active("SettingsPage"), StaticVariables.mMenuState));
	}

	[Fact]
	public void ExitPopup_BackOpensPlayOrBackClosesExitQuits()
	{
		ToMenu();
		// Both Play and the back key close the exit popup without leaving the menu scene. Only
		// Exit asks the host to quit.
		foreach (string close in new[] { "Play", StaticVariables._backButtonString })
		{
			Click(StaticVariables._backButtonString, 0.5f);
			Assert.Equal((e_MENUSTATE.Exit, true), (StaticVariables.mMenuState, Game.Active("ExitPage")));
			Click(close, 0.5f);
			Assert.Equal((e_MENUSTATE.Menu, false, "MenuScene"), (StaticVariables.mMenuState, Game.Active("ExitPage"), Game.Scene));
		}
		Click(StaticVariables._backButtonString, 0.5f);
		Click("Exit", 0.3f);
		Assert.True(Host.QuitRequested);
	}

	[Fact]
	public void PlayGames_SignInOutLabelsLeaderboardAchievementsScoreAndUnlock()
	{
		ToMenu();
		// Sign-in flips with each click. Reloading the scene shows Sign Out again, because the
		// menu signs in on load.
		foreach (string label in new[] { "Sign In", "Sign Out" })
		{
			Click("SignIn", 0.3f);
			Assert.Equal((label, e_MENUSTATE.Menu), (Game.Text("SignInBtn"), StaticVariables.mMenuState));
		}
		SceneManager.LoadScene("MenuScene");
		Host.Run(1.5f);
		Assert.Equal("Sign Out", Game.Text("SignInBtn"));
		string printed = Game.Printed(() =>
		{
			Click("LeaderBoard", 0.3f);
			Click("Achievements", 0.3f);
			PlayGSHandler.Instance.SubmitScore(1234);
			PlayGSHandler.Instance.UnlockAchievement("achievement_bones");
		});
		foreach (string call in new[] { "show leaderboard leaderboard_score", "show achievements", "submit score 1234 to leaderboard_score", "unlock achievement achievement_bones" })
			Assert.Contains(call, printed);
	}

	[Fact]
	public void PlayGames_SignedOutLeaderboardAndAchievementsSignInFirstThenShow()
	{
		ToMenu();
		// When signed out, each button signs in first and only then shows its page, so "signed in"
		// must come earlier in the output.
		foreach ((string button, string shown) in new[] { ("LeaderBoard", "show leaderboard "), ("Achievements", "show achievements") })
		{
			Prime31.PlayGameServices.signOut();
			string printed = Game.Printed(() => Click(button, 0.3f));
			Assert.True(printed.IndexOf("signed in") >= 0 && printed.IndexOf(shown) > printed.IndexOf("signed in"), printed);
		}
	}

	[Fact]
	public void MoreGamesAndAds_MoreGamesRestoresEachPageAndNoAdsSkipsTheMenuAd()
	{
		// MoreGames sets the state to None briefly and restores the page it was opened from a tick
		// later.
		foreach ((string open, e_MENUSTATE page) in new[] { ("", e_MENUSTATE.Menu), ("Settings", e_MENUSTATE.Settings), ("Store", e_MENUSTATE.Store) })
		{
			ToMenu();
			if (open != "") Click(open, 1.2f);
			string printed = Game.Printed(() => Click("MoreGames", 0.1f));
			Assert.Equal((1, e_MENUSTATE.None), (Count(printed, "more games"), StaticVariables.mMenuState));
			Host.Run(0.1f);
			Assert.Equal(page, StaticVariables.mMenuState);
		}
		// With the no-ads flag set, a menu reload still signs in but asks for no ad.
		PlayerPrefs.SetString(gameConfigs.NoAdsDone, "true");
		Prime31.PlayGameServices.signOut();
		string menuAgain = Game.Printed(() => { SceneManager.LoadScene("MenuScene"); Host.Run(1); });
		Assert.Contains("signed in", menuAgain);
		Assert.DoesNotContain("show ad", menuAgain);
	}

	[Fact]
	public void DailyBonus_FirstVisitPopupClaimMarksItAndLaterVisitShowsNone()
	{
		Game.Start();
		Host.Run(1.5f);
		Assert.Equal((true, e_MENUSTATE.DailyBonus), (Game.Active("DailyBonus"), StaticVariables.mMenuState));
		Game.Send("MenuPageHandler", "onDailyBonusClaim");
		Assert.Equal((e_MENUSTATE.Menu, 1), (StaticVariables.mMenuState, PlayerPrefs.GetInt(DailyBonusScript._dailyBonusClaimed)));
		Host.Run(0.5f);
		Assert.False(Game.Active("DailyBonus"));
		SceneManager.LoadScene("MenuScene");
		Host.Run(2.5f);
		Assert.Equal((false, e_MENUSTATE.Menu), (Game.Active("DailyBonus"), StaticVariables.mMenuState));
	}

	[Fact]
	public void Achievements_EachCheckCountsAndUnlocksOnceAtItsGoal()
	{
		Game.Start();
		AchievementsHandler a = AchievementsHandler.myScript;
		// With every goal at 2, each check counts one per call. The first call reaches 1 with no
		// unlock, the second reaches 2 and unlocks that achievement, and the third only counts to
		// 3 with no unlock at all.
		a._iSwipeBallGoal = a._iBonesCollectGoal = a._iBarrelCollectGoal = a._iHurdleJumpGoal = a._iRingsJumpGoal = 2;
		Action[] checks = { a.CheckSwipeBall, a.CheckBonesCollect, a.CheckBarrelCollect, a.CheckHurdleJump, a.CheckRingsJump };
		string[] keys = { "SwipeBallCount", "BonesCollectCount", "BarrelCollectCount", "HurdleJumpCount", "RingsJumpCount" };
		for (int i = 0; i < 5; i++)
		{
			string unlock = "unlock achievement " + PlayGSHandler.Instance.AchievementIDs[i] + Environment.NewLine;
			Assert.Equal((0, 1, 0), (Count(Game.Printed(checks[i]), unlock), Count(Game.Printed(checks[i]), unlock), Count(Game.Printed(checks[i]), "unlock")));
			Assert.Equal(3, PlayerPrefs.GetInt(keys[i]));
		}
	}

	[Fact]
	public void StateGuards_ClicksWhileNoneOrFromAnotherPageDoNothing()
	{
		// Before the bonus is claimed, Settings and back do nothing. After claiming, Settings
		// opens, and Store, Play and Exit sent from the settings page are ignored.
		Game.Start();
		Host.Run(1.5f);
		Click("Settings", 1.2f);
		Click(StaticVariables._backButtonString, 0.5f);
		Assert.False(Game.Active("SettingsPage") || Game.Active("ExitPage"));
		Game.Send("MenuPageHandler", "onDailyBonusClaim");
		Game.Send("MenuPageHandler", "OnButtonClick", "Settings");
		Click("Store", 1.2f);
		Click("Play", 0.5f);
		Click("Exit", 0.5f);
		Assert.Equal(("MenuScene", false, false, e_MENUSTATE.Settings), (Game.Scene, Game.Active("StorePage"), Host.QuitRequested, StaticVariables.mMenuState));
		Click("Home", 1.6f);
		Click("Play", 2.6f);
		Assert.Equal(e_MENUSTATE.None, StaticVariables.mMenuState);
		// Sent while the map state is still None, map Back and Play are ignored. The scene stays,
		// the state settles at LevelSelection and the dog picker count stays 0.
		Game.Send("LevelSelectionManager", "OnButtonClick", "Back");
		Host.Run(1);
		Game.Send("LevelSelectionManager", "OnButtonClick", "Play");
		Host.Run(0.5f);
		Assert.Equal(("DogSelection", e_MENUSTATE.LevelSelection, 0), (Game.Scene, StaticVariables.mMenuState, StaticVariables._iDogSelectionCount));
	}
}
