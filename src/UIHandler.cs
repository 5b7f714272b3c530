using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

/// <summary>
/// The gameplay HUD: score, goal progress, balls, the level timer, the pause, store, level
/// complete and level failed panels, and the stars and unlock saved on a win.
/// </summary>
public class UIHandler : MonoBehaviour {

	public static UIHandler Instance;

	[Header("Mission Sprites:")]
	// MissionHandler picks its row icons from this array by position (0 to 18).
	public Sprite[]		_MissionCompletedSpr;

	[Header("HUD:")]
	public Text			_txtScore;
	public Text			_txtMissionProgress;
	public Text			_txtBalls;
	public Text			_txtTimer;

	[Header("Panels:")]
	public GameObject	_LevelCompletePanel;
	public GameObject	_LevelFailedPanel;
	public GameObject	_MissionPanel;
	public GameObject	_StorePage;

	int					_iLevelScore;
	bool				_bIsPausedByStore;

	void Awake()
	{
		Instance = this;
	}

	void OnEnable()
	{
		if(Instance == null) {
			Instance = this;
		}
	}

	void OnDisable()
	{
		if(Instance != null) {
			Instance = null;
		}
	}

	void Start()
	{
		StaticVariables.mGameState = e_GAME_STATE.GamePlay;
		StaticVariables.mCurrentScene = e_SCENE_STATE.Gameplay;
		SoundManager.Instance.SetBGSounds(3, SceneManager.GetActiveScene().name == "RiverSide_FreeRoam");
	}

	void Update()
	{
		if(StaticVariables.mGameState != e_GAME_STATE.GamePlay || !StaticVariables._bIsTimerBasedGamePlay) {
			return;
		}
		StaticVariables._fTimerForLevels -= Time.deltaTime;
		if(StaticVariables._fTimerForLevels <= 0) {
			StaticVariables._fTimerForLevels = 0;
		}
		if(_txtTimer) {
			_txtTimer.text = TimeText(StaticVariables._fTimerForLevels);
		}
		// Time-out fails the level, except a bonus-bone level, which is won by lasting out.
		if(StaticVariables._fTimerForLevels <= 0) {
			if(StaticVariables._bIsBonusBoneCollectionLevel) {
				ShowLevelComplete();
			} else {
				ShowLevelFailed();
			}
		}
	}

	// Minutes : seconds, two digits each, as MissionHandler shows it; 135 gives "02 : 15".
	static string TimeText(float _fSeconds)
	{
		return string.Empty + ((int)(_fSeconds / 60)).ToString("00") + " : " + Mathf.FloorToInt(_fSeconds % 60).ToString("00");
	}

	//-----HUD-----//
	public void OnScoreIncrement(int _value, string _text)
	{
		_iLevelScore += _value;
		if(_txtScore) {
			_txtScore.text = _text + _iLevelScore;
		}
	}

	public void ShowCompletedMissionVal(int _iDone, int _iTotal, e_LEVELSTATE mState, e_OBJECT_TYPE mObjectType)
	{
		if(_txtMissionProgress) {
			_txtMissionProgress.text = _iDone + " / " + _iTotal;
		}
	}

	public void UpdateBallsCount(int _iBalls)
	{
		if(_txtBalls) {
			_txtBalls.text = "X " + _iBalls;
		}
	}

	//-----LEVEL END-----//
	public void ShowLevelComplete()
	{
		if(StaticVariables.mGameState != e_GAME_STATE.GamePlay) {
			return;
		}
		StaticVariables.mGameState = e_GAME_STATE.LevelComplete;
		SaveLevelProgress();
		_LevelCompletePanel.SetActive(true);
		SoundManager.Instance.OnLevelCompleteSound();
	}

	public void ShowLevelFailed()
	{
		if(StaticVariables.mGameState != e_GAME_STATE.GamePlay) {
			return;
		}
		StaticVariables.mGameState = e_GAME_STATE.LevelFailed;
		_LevelFailedPanel.SetActive(true);
		SoundManager.Instance.OnLevelFailedSound();
	}

	// Keeps the best stars for this stage and unlocks the next one, never past the total.
	void SaveLevelProgress()
	{
		int _iLevel = StaticVariables._iCurrentLevel;
		string _starKey = StaticVariables._sStarsInLevel + _iLevel;
		int _iStars = GetStarCount(_iLevel);
		if(_iStars > PlayerPrefs.GetInt(_starKey)) {
			PlayerPrefs.SetInt(_starKey, _iStars);
		}
		int _iNext = _iLevel + 1;
		if(_iNext > StaticVariables._iTotalLevel) {
			_iNext = StaticVariables._iTotalLevel;
		}
		if(_iNext > PlayerPrefs.GetInt(StaticVariables._sUnlockedLevelsDetails)) {
			PlayerPrefs.SetInt(StaticVariables._sUnlockedLevelsDetails, _iNext);
		}
	}

	// 3 stars at the stage's three-star value, 2 at the 65% mark LevelSelectionHandler shows
	// (truncated the same way), else 1. Without star data every win is 1 star.
	int GetStarCount(int _iLevel)
	{
		if(!LevelDetailsWithStarCount.Instance || _iLevel < 1 || _iLevel > LevelDetailsWithStarCount.Instance._3StarVal.Length) {
			return 1;
		}
		int _i3StarVal = LevelDetailsWithStarCount.Instance._3StarVal[_iLevel - 1];
		if(_iLevelScore >= _i3StarVal) {
			return 3;
		}
		if(_iLevelScore >= (int)(_i3StarVal * 0.65f)) {
			return 2;
		}
		return 1;
	}

	//-----BUTTONS-----//
	public void OnButtonClick(string _btnName)
	{
		switch(_btnName)
		{
			case "Pause":
				if(StaticVariables.mGameState != e_GAME_STATE.GamePlay) {
					return;
				}
				StaticVariables.mGameState = e_GAME_STATE.Pause;
				// MissionHandler rebuilds its rows when the panel is enabled.
				_MissionPanel.SetActive(true);
				break;
			case "Resume":
				_MissionPanel.SetActive(false);
				ResumeGamePlay();
				break;
			case "Store":
				_StorePage.SetActive(true);
				if(StaticVariables.mGameState == e_GAME_STATE.GamePlay) {
					StaticVariables.mGameState = e_GAME_STATE.Pause;
					_bIsPausedByStore = true;
				}
				break;
			case "Back":
				// Back returns to the state from before Store: only a pause that Store made ends.
				_StorePage.SetActive(false);
				if(_bIsPausedByStore) {
					ResumeGamePlay();
				}
				_bIsPausedByStore = false;
				break;
			case "Home":
				StaticVariables._sSceneToLoad = "DogSelection";
				SceneManager.LoadScene("LoadingScene");
				break;
		}
	}

	// Only a paused level resumes, so a finished level stays finished.
	void ResumeGamePlay()
	{
		if(StaticVariables.mGameState == e_GAME_STATE.Pause) {
			StaticVariables.mGameState = e_GAME_STATE.GamePlay;
		}
	}
}
