/*
 * Maps a chosen level number to the scene that plays it and shows that level's number, description
 * and star targets. OnEnable picks a level to show: the last highlighted one, or else the saved
 * unlocked count, capped at the total. OnButtonClick picks a tapped, unlocked level instead. Both
 * paths run SetSceneName, which writes the scene and level into StaticVariables, and then
 * SetSelectedLevelData, which fills the texts. A tap also blocks menu input until CallAfterDelay
 * reopens it and moves the camera.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class LevelSelectionHandler : MonoBehaviour {
	
	public static LevelSelectionHandler	Instance;
	
	public LevelSelectionCamera			_CameraScr;
	
	//Initializing Stages
	List<int> _FreeRoamLawn = new List<int>() { 14, 5, 31, 24, 52, 44 };
	List<int> _FreeRoamRiver = new List<int>() { 25, 1, 49, 30, 60, 54 };
	List<int> _FreeRoamRural = new List<int>() { 10, 8, 36, 15, 57, 45 };
	List<int> _BallThrow = new List<int>() { 12, 2, 23, 20, 33, 27, 47, 39, 55 };
	List<int> _Trampoline = new List<int>() { 9, 3, 26, 17, 34, 32, 41, 58, 50 };
	List<int> _Hurdle = new List<int>() { 7, 4, 16, 19, 13, 29, 21, 22, 37, 35, 42, 40, 48, 46, 56, 53 };
	List<int> _WaterTile = new List<int>() { 11, 6, 28, 18, 43, 38, 59, 51 };
	
	public string str_FreeRoamLawn;
	public string str_FreeRoamRiver;
	public string str_FreeRoamRural;
	public string str_BallThrow;
	public string str_Trampoline;
	public string str_Hurdle;
	public string str_WaterTile;
	

	[Header("Level Data:")]
	public Text		_levelNo;
	public Text		_levelDetails;
	public Text		txt_Star1;
	public Text		txt_star2;
	public Text		txt_star3;
	
	
	void Awake()
	{
		Instance = this;
		StaticVariables.mCurrentScene = e_SCENE_STATE.LevelSelection;
	}
	
	void OnEnable()
	{
		if(Instance == null)
		{
			Instance = this;
		}
		// Zero means nothing is highlighted yet, so the saved unlocked count becomes the starting
		// level.
		if(StaticVariables._iHighLightLevel == 0)
		{
			StaticVariables._iHighLightLevel = PlayerPrefs.GetInt(StaticVariables._sUnlockedLevelsDetails);
			Debug.Log ("1234:::" + StaticVariables._iHighLightLevel);
		}
		if(StaticVariables._iHighLightLevel > StaticVariables._iTotalLevel)
		{
			StaticVariables._iHighLightLevel = StaticVariables._iTotalLevel;
		}
		SetSceneName (StaticVariables._iHighLightLevel);
		SetSelectedLevelData ();
	}
	
	void OnDisable()
	{
		if(Instance != null) {
			Instance = null;
		}
	}
	
	void CheckForLevelsUnlock()
	{
		if(PlayerPrefs.GetInt(StaticVariables._sUnlockedLevelsDetails) < StaticVariables._iTotalLevel && StaticVariables._iLevelSelectionCount == 7) {
			StaticVariables._iLevelSelectionCount = 0;
		}
	}
	
	//------ON LEVEL BUTTON CLICK----//
	public void OnButtonClick(int btnNo)
	{
		if(StaticVariables.mMenuState != e_MENUSTATE.LevelSelection) {
			return;
		}
		int _iUnlock = PlayerPrefs.GetInt(StaticVariables._sUnlockedLevelsDetails);
		
		// Levels above the saved unlocked count are ignored.
		if(btnNo > _iUnlock)
		{
			return;
		}
		
		// Setting the state to None blocks further taps, both here and in LevelsDetails, until
		// CallAfterDelay restores LevelSelection half a second later.
		StaticVariables.mMenuState = e_MENUSTATE.None;
	
		SetSceneName (btnNo);
	
		SetSelectedLevelData ();

		// Invoke finds CallAfterDelay by name, so renaming that method stops the state reset
		// without any compile error.
		Invoke("CallAfterDelay", 0.5f);
	}
	
	//----SET SCENE TO LOAD----/
	void SetSceneName(int btnNo)
	{
		// Each list holds the level numbers played in one scene, and the lists are checked in
		// order, so level 14 loads str_FreeRoamLawn. A level in none of the lists keeps whatever
		// scene was set before.
		if(_FreeRoamLawn.Contains(btnNo))
		{
			StaticVariables._sSceneToLoad = str_FreeRoamLawn;
		}
		else if(_FreeRoamRiver.Contains(btnNo))
		{
			StaticVariables._sSceneToLoad = str_FreeRoamRiver;
		}
		else if(_FreeRoamRural.Contains(btnNo))
		{
			StaticVariables._sSceneToLoad = str_FreeRoamRural;
		}
		else if(_BallThrow.Contains(btnNo))
		{
			StaticVariables._sSceneToLoad = str_BallThrow;
		}
		else if(_Trampoline.Contains(btnNo))
		{
			StaticVariables._sSceneToLoad = str_Trampoline;
		}
		else if(_Hurdle.Contains(btnNo))
		{
			StaticVariables._sSceneToLoad = str_Hurdle;
		}
		else if(_WaterTile.Contains(btnNo))
		{
			StaticVariables._sSceneToLoad = str_WaterTile;
		}
		StaticVariables._iCurrentLevel = btnNo;
		StaticVariables._iHighLightLevel = btnNo;
	}
	
	//-----CALLS AFTER DELAY-----//
	void CallAfterDelay()
	{
		//Reset the select state
		StaticVariables.mMenuState = e_MENUSTATE.LevelSelection;
		ChangeCameraToSelectedLevel();
	}
	
	//----CHANGE CAMERA TO SELECTED LEVEL----//
	public void ChangeCameraToSelectedLevel()
	{		
		_CameraScr.SetSelectedPos();
	}
	
	void SetSelectedLevelData()
	{
		// The detail arrays are read at level minus one, so level 1 uses entry 0.
		StaticVariables._iCurrentLevel = StaticVariables._iHighLightLevel;
		LevelSelectionGlowHandler.staticscript_glowHandler.SetGlowToLevel(StaticVariables._iCurrentLevel);
		_levelNo.text = "Level : " + StaticVariables._iCurrentLevel;
		// When no LevelDetailsWithStarCount instance exists, every text except the level number is
		// left unchanged.
		if(LevelDetailsWithStarCount.Instance)
		{
			_levelDetails.text = LevelDetailsWithStarCount.Instance._LevelDetails[StaticVariables._iCurrentLevel-1];
			// The first two star targets are 50% and 65% of the three-star value, truncated: a
			// value of 125 shows 62, 81 and 125.
			txt_Star1.text = " :  " + (int)(LevelDetailsWithStarCount.Instance._3StarVal[StaticVariables._iCurrentLevel-1] * 0.5f);
			txt_star2.text = " :  " + (int)(LevelDetailsWithStarCount.Instance._3StarVal[StaticVariables._iCurrentLevel-1] * 0.65f);
			txt_star3.text = " :  " + LevelDetailsWithStarCount.Instance._3StarVal[StaticVariables._iCurrentLevel-1];
		}
	}
}
