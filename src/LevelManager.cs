/*
 * Sets up a level scene. Awake resets static level flags and spawns the chosen dog. It then maps
 * StaticVariables._iCurrentLevel to an index into _LevelObjects through the per-mode lists,
 * activates that level object and copies its timer setting. Start reads the active level's first
 * goal to set up ball-throw counts.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections.Generic;

public class LevelManager : MonoBehaviour {
	
	public static LevelManager Instance;

	public GameObject[]	_LevelObjects;

	public int _iDummyLevelNo=1;
	public bool _bIsDummyLevelEnabled;

	int getLevelNo;

	/// <summary>
	/// A level number's position in the list that holds it is the index into _LevelObjects. For
	/// example, level 31 is at position 2 here, so _LevelObjects[2] is activated.
	/// </summary>
	List<int>	_FreeRoamLawn = new List<int>( new int[]	{14,5,31,24,52,44});
	List<int> 	_FreeRoamRiver = new List<int>(new int[]	{25,1,49,30,60,54});
	List<int>	_FreeRoamRural = new List<int>( new int[]	{10,8,36,15,57,45});

	List<int>	_BallThrow = new List<int>( new int[]	{12,2,23,20,33,27,47,39,55});
	List<int>	_Trampoline = new List<int>( new int[]	{9,3,26,17,34,32,41,58,50});
	List<int>	_Hurdle = new List<int>( new int[]	{7,4,16,19,13,29,21,22,37,35,42,40,48,46,56,53});
	List<int>	_WaterTile = new List<int>( new int[]	{11,6,28,18,43,38,59,51});

	[Header("Particles:")]
	public GameObject _CoinParticle;
	public GameObject _ScratchPoleParticle;

	[Header("Dogs :")]
	public GameObject[]	_Dogs;

	void Awake()
	{
		Instance 	= this;

		// Static flags outlive a scene, so they are reset before getLevelNoFromList may set
		// _bIsTCKInputControllerHide again.
		StaticVariables._bIsHitAllBallGamePlay = false;
		StaticVariables._bIsShowScore = true;
		StaticVariables._bIsShowBallCount = false;
		StaticVariables._bIsBonusBoneCollectionLevel = false;

		StaticVariables._bIsTCKInputControllerHide = false;

		OnStartSelectDog();

		getLevelNo = getLevelNoFromList ();
		
		print ("Level No:"+getLevelNo);
		
		// Clamps an index past the end of the array to the last level object.
		if (getLevelNo >= _LevelObjects.Length) {
			getLevelNo = _LevelObjects.Length-1;
		}
		
		_LevelObjects[getLevelNo].SetActive(true);
		
		StaticVariables._bIsTimerBasedGamePlay = _LevelObjects[getLevelNo].GetComponent<LevelData>()._isTimerBased;
	}
	
	void Start(){
		SetLevelDatas ();
	}

	void SetLevelDatas(){
		// Requires the active level to have at least one goal; a positive _iTotalBalls on that
		// first goal enables the ball counter.
		if (BallManager.staticscript_ballManager && (_LevelObjects[getLevelNo].GetComponent<LevelData>()._targetsList[0]._iTotalBalls>0)) {
			BallManager.staticscript_ballManager.mi_numberOfBalls = _LevelObjects[getLevelNo].GetComponent<LevelData>()._targetsList[0]._iTotalBalls;
			UIHandler.Instance.UpdateBallsCount(BallManager.staticscript_ballManager.mi_numberOfBalls);
			StaticVariables._bIsShowBallCount = true;

			Debug.Log ("Show Ball Count--");

			// A DontMissBall goal becomes HitBalls and sets _bIsHitAllBallGamePlay, so from then
			// on the flag carries the all-balls rule.
			if (_LevelObjects [getLevelNo].GetComponent<LevelData> ()._targetsList[0].mState == e_LEVELSTATE.Ball_Throw_DontMissBall) {
				StaticVariables._bIsHitAllBallGamePlay = true;
				_LevelObjects [getLevelNo].GetComponent<LevelData> ()._targetsList[0].mState = e_LEVELSTATE.Ball_Throw_HitBalls;
			}
		}
	}
	
	int getLevelNoFromList(){
		
		// A level found in no list maps to index 0.
		int levelNo = 0;

		if(_FreeRoamLawn.Contains(StaticVariables._iCurrentLevel))
		{
			levelNo = _FreeRoamLawn.IndexOf(StaticVariables._iCurrentLevel);
		}
		else if(_FreeRoamRiver.Contains(StaticVariables._iCurrentLevel))
		{
			levelNo = _FreeRoamRiver.IndexOf(StaticVariables._iCurrentLevel);
		}
		else if(_FreeRoamRural.Contains(StaticVariables._iCurrentLevel))
		{
			levelNo = _FreeRoamRural.IndexOf(StaticVariables._iCurrentLevel);
		}
		else if(_BallThrow.Contains(StaticVariables._iCurrentLevel))
		{
			levelNo = _BallThrow.IndexOf(StaticVariables._iCurrentLevel);

			// Ball throw, trampoline and hurdle levels set this flag; the free-roam and water tile
			// lists leave it false.
			StaticVariables._bIsTCKInputControllerHide = true;
		}
		else if(_Trampoline.Contains(StaticVariables._iCurrentLevel))
		{
			levelNo = _Trampoline.IndexOf(StaticVariables._iCurrentLevel);

			StaticVariables._bIsTCKInputControllerHide = true;
		}
		else if(_Hurdle.Contains(StaticVariables._iCurrentLevel))
		{
			levelNo = _Hurdle.IndexOf(StaticVariables._iCurrentLevel);

			StaticVariables._bIsTCKInputControllerHide = true;
		}
		else if(_WaterTile.Contains(StaticVariables._iCurrentLevel))
		{
			levelNo = _WaterTile.IndexOf(StaticVariables._iCurrentLevel);
		}

		return levelNo;
	}

	//---------Particle-----------------

	public void ShowCoinParticle(Vector3 pos){
		Instantiate(_CoinParticle,pos,Quaternion.identity);
	}

	public void ShowScratchPoleParticle(Vector3 pos){
		// Raises the effect by 0.25 units and tilts it -90 degrees on x; the copy is destroyed
		// after 2 seconds.
		pos += new Vector3 (0, 0.25f, 0);
		GameObject poleEffect	= Instantiate(_ScratchPoleParticle,pos,Quaternion.identity) as GameObject;
		poleEffect.transform.eulerAngles = new Vector3(-90,0,0);
		Destroy(poleEffect,2.0f);
	}

	//---------Dogs---------------------

	void OnStartSelectDog(){
		// _iCurrentDog is 1-based, so dog 1 spawns _Dogs[0].
		Instantiate(_Dogs[StaticVariables._iCurrentDog-1]);

		Invoke("setAutoCamTarget",0.1f);
	}

	void setAutoCamTarget(){
		if(UnityStandardAssets.Cameras.AutoCam.Instance)
		{
			// TileLevelScene and HurdleScene follow the object tagged Player; other scenes need an
			// object named DogLookAtPoistion_CAM.
			if(SceneManager.GetActiveScene().name == "TileLevelScene")
			{
				UnityStandardAssets.Cameras.AutoCam.Instance.SetTarget (GameObject.FindGameObjectWithTag ("Player").transform);
			}
			else if(SceneManager.GetActiveScene().name == "HurdleScene")
			{
				UnityStandardAssets.Cameras.AutoCam.Instance.SetTarget (GameObject.FindGameObjectWithTag ("Player").transform);
			}
			else
			{
				UnityStandardAssets.Cameras.AutoCam.Instance.SetTarget (GameObject.Find ("DogLookAtPoistion_CAM").transform);
			}
		}

		PlayerPrefs.SetInt("X",1);

	}
}
