/*
 * Builds the level's mission panel from the target list in LevelData: for each target it either
 * clones a template icon under a parent, with a sprite from UIHandler's sprite array and an "X
 * count" label, or writes a one-line goal into the score text. Each rebuild first destroys the
 * icons kept in _MissionList, so running it from both OnEnable and the delayed Start call leaves
 * one set of icons. The level number, the optional countdown and the ball count come from
 * StaticVariables and BallManager.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System.Collections.Generic;

public class MissionHandler : MonoBehaviour {


	/// <summary>
	/// Holds every icon this component has cloned, so the next rebuild can destroy them; it starts
	/// empty, so the first rebuild destroys nothing.
	/// </summary>
	private List<GameObject> _MissionList = new List<GameObject>();
	public GameObject _MissionObj;
	public Transform _parentObj; 
	public Text _SetScoreText;
	public Text _txtLVLNo;
	public Text _txtTime;
	public Text _txtCollect;
	public Text _txtBallCount;
	public GameObject _TimerBase;
	public GameObject _BallBase;
	public static MissionHandler Instance = null;

	void Awake(){	
	}

	void OnDisable(){	
	}
	void OnEnable(){		
		GetObjectFromLevelDataAndCreateObj ();
	}
	
	void Start () {
		// Runs the rebuild again a quarter second after Start, after OnEnable has already run it
		// once; the destroy step at the top of the rebuild keeps the two runs from doubling the
		// icons.
		Invoke("GetObjectFromLevelDataAndCreateObj",0.25f);
	}

	void GetObjectFromLevelDataAndCreateObj()
	{
		if ((_MissionList != null)) {
			DestroyMissionObj ();
		}
		SetLevelNoAndTime ();
		// Clears the goal and header texts so that a level without matching targets leaves them
		// blank; InstanciateObj and the Set methods below fill them again.
		_SetScoreText.text = string.Empty;
		_txtCollect.text = string.Empty;
		// Each target's mState picks one branch. If a list holds several text-only targets (Score,
		// WaterTile, BoneCollection_Bonus), the last one's text wins, since they all write
		// _SetScoreText.
		List<LevelTargets> _targetsList = LevelData.Instance._targetsList;
		for (int i = 0; i < _targetsList.Count; i++) {
			// For Breaking Bones.
			if (_targetsList [i].mState == e_LEVELSTATE.BoneCollections) {
				InstanciateObj (UIHandler.Instance._MissionCompletedSpr [4],_targetsList [i]._iCount);
			} 
			// Collect Objects With Count.
			else if (_targetsList [i].mState == e_LEVELSTATE.HitTarget) {
				List<LevelTargetType> _TempTargetTypeList = _targetsList [i]._targetType;
				Debug.Log ("Missin Count :" + _TempTargetTypeList.Count);
				for (int j = 0; j < _TempTargetTypeList.Count; j++) {
					// Only the listed object types get an icon, and any other type in a HitTarget
					// list is skipped. Each case passes a fixed index into UIHandler's sprite
					// array; for example, Barrel uses index 6.
					switch (_TempTargetTypeList [j].mState) {
					case e_OBJECT_TYPE.PlantPot:
						InstanciateObj (UIHandler.Instance._MissionCompletedSpr [2],_TempTargetTypeList [j]._iCount);
						break;
					case e_OBJECT_TYPE.Ball:
						InstanciateObj (UIHandler.Instance._MissionCompletedSpr [3],_TempTargetTypeList [j]._iCount);
						break;
					case e_OBJECT_TYPE.Crates:
						InstanciateObj (UIHandler.Instance._MissionCompletedSpr [5],_TempTargetTypeList [j]._iCount);
						break;
					case e_OBJECT_TYPE.Barrel:
						InstanciateObj (UIHandler.Instance._MissionCompletedSpr [6],_TempTargetTypeList [j]._iCount);
						break;
					case e_OBJECT_TYPE.Pumpkin:
						InstanciateObj (UIHandler.Instance._MissionCompletedSpr [7],_TempTargetTypeList [j]._iCount);
						break;
					case e_OBJECT_TYPE.Flower:
						InstanciateObj (UIHandler.Instance._MissionCompletedSpr [8],_TempTargetTypeList [j]._iCount);
						break;
					case e_OBJECT_TYPE.HayStack:
						InstanciateObj (UIHandler.Instance._MissionCompletedSpr [9],_TempTargetTypeList [j]._iCount);
						break;
					case e_OBJECT_TYPE.MailBox:
						InstanciateObj (UIHandler.Instance._MissionCompletedSpr [10],_TempTargetTypeList [j]._iCount);
						break;
					case e_OBJECT_TYPE.Dustbin:
						InstanciateObj (UIHandler.Instance._MissionCompletedSpr [11],_TempTargetTypeList [j]._iCount);
						break;
					case e_OBJECT_TYPE.SoccerBall:
						InstanciateObj (UIHandler.Instance._MissionCompletedSpr [12],_TempTargetTypeList [j]._iCount);
						break;
					case e_OBJECT_TYPE.Teapot:
						InstanciateObj (UIHandler.Instance._MissionCompletedSpr [13],_TempTargetTypeList [j]._iCount);
						break;
					case e_OBJECT_TYPE.FoodBowl:
						InstanciateObj (UIHandler.Instance._MissionCompletedSpr [15],_TempTargetTypeList [j]._iCount);
						break;
					case e_OBJECT_TYPE.Cup:
						InstanciateObj (UIHandler.Instance._MissionCompletedSpr [18],_TempTargetTypeList [j]._iCount);
						break;
				
					}
				}
			}
			// For Ball Dog Game.
			else if (_targetsList [i].mState == e_LEVELSTATE.Ball_Throw_DontMissBall || _targetsList [i].mState == e_LEVELSTATE.Ball_Throw_HitCountBall) {
				// Both ball-throw states here, and Ball_Throw_HitBalls below, use sprite 16 and
				// show the live ball count only when StaticVariables allows it.
				InstanciateObj (UIHandler.Instance._MissionCompletedSpr [16],_targetsList [i]._iCount);
				if(StaticVariables._bIsShowBallCount){
					SetBallCount(BallManager.staticscript_ballManager.mi_numberOfBalls);
				}
			} 
			else if (_targetsList [i].mState == e_LEVELSTATE.Ball_Throw_HitBalls) {
				InstanciateObj (UIHandler.Instance._MissionCompletedSpr [16],_targetsList [i]._iCount);
				if(StaticVariables._bIsShowBallCount){
					SetBallCount(BallManager.staticscript_ballManager.mi_numberOfBalls);
				}
			} 
			// Hurdle Game.
			else if(_targetsList [i].mState == e_LEVELSTATE.HurdleRun){
				InstanciateObj (UIHandler.Instance._MissionCompletedSpr [1],_targetsList [i]._iCount);
			} 
			// Rings Game.
			else if(_targetsList [i].mState == e_LEVELSTATE.RingsRun){ 
				InstanciateObj (UIHandler.Instance._MissionCompletedSpr [0],_targetsList [i]._iCount);
			} 
			// Trampoline Game.
			else if(_targetsList [i].mState == e_LEVELSTATE.Trampoline_PrefectJumpCount){ 
				InstanciateObj (UIHandler.Instance._MissionCompletedSpr [14],_targetsList [i]._iCount);
			} 
			// Water Level.
			else if(_targetsList [i].mState == e_LEVELSTATE.WaterTile){ 
				SetWaterTileTarget ();
			} 
			// Score.
			else if (_targetsList [i].mState == e_LEVELSTATE.Score) {
				SetScore (_targetsList [i]._iCount);
				if(StaticVariables._bIsShowBallCount){
					SetBallCount(BallManager.staticscript_ballManager.mi_numberOfBalls);
				}
			}
			else if (_targetsList [i].mState == e_LEVELSTATE.BoneCollection_Bonus) {
				SetBonusBonesTarget ();
			}
		}
	
	}
	void DestroyMissionObj(){
		// Destroy only removes the objects at the end of the frame, so Clear then drops the
		// references and lets the list be refilled within the same rebuild.
		for (int i = _MissionList.Count-1; i >= 0; i--) {
			Destroy(_MissionList[i]);
		}
		_MissionList.Clear();
	}
	void InstanciateObj(Sprite _img,int Count){
		// The header is set on every clone, so it appears only when at least one icon is built.
		_txtCollect.text = "* Complete tasks mentioned below.";
		GameObject Obj = Instantiate (_MissionObj) as GameObject;
		Obj.GetComponent<Image>().sprite = _img;
		// Assigning transform.parent keeps the world position, so the next line zeroes the
		// anchored z to keep the icon flat on the panel while x and y stay as they are.
		Obj.transform.parent = _parentObj;
		Obj.GetComponent<RectTransform> ().anchoredPosition3D = new Vector3 (Obj.GetComponent<RectTransform> ().anchoredPosition3D.x, Obj.GetComponent<RectTransform> ().anchoredPosition3D.y, 0f);
		Obj.SetActive (true);
		// The template's first child must carry a Text, which shows for example "X 5" for a count
		// of 5.
		Obj.transform.GetChild (0).GetComponent<Text> ().text = "X " + Count;
		_MissionList.Add (Obj);
	}
	void SetScore(int score){
		// The generic wording is the fallback, and the switch replaces it only for the three named
		// scenes.
		_SetScoreText.text = "* Score " + score + " points by hitting all objects.";
		string _currentSceneName = SceneManager.GetActiveScene().name;
		switch(_currentSceneName){ 
				case "TrampolineGameScene":
					_SetScoreText.text = "* Score " + score + " points by jumping in Trampoline.";
					break;
				case "BallCatchGameScene" :
					_SetScoreText.text = "* Score " + score + " points by Swiping Balls towards Dog.";
					break;
				case "HurdleScene" :
					_SetScoreText.text = "* Score " + score + " points by Jumping into Obstacles.";
					break;
				}
	}
	void SetWaterTileTarget(){
		_SetScoreText.text = "* Pass water path in given time.";	
	}
	void SetBonusBonesTarget(){
		_SetScoreText.text = "* Collect As many bones as possible within time.";	
	}
	void SetLevelNoAndTime(){
		_txtLVLNo.text = string.Empty + StaticVariables._iCurrentLevel;
		if (StaticVariables._bIsTimerBasedGamePlay) {
			_TimerBase.SetActive (true);
			// Splits the level timer into minutes and seconds with two digits each; 125 seconds
			// gives "02 : 05".
			_txtTime.text = string.Empty + ((int)(StaticVariables._fTimerForLevels / 60)).ToString ("00") + " : " + Mathf.FloorToInt (StaticVariables._fTimerForLevels % 60).ToString ("00");
		} else {
			_txtTime.text = string.Empty;
			_TimerBase.SetActive (false);
		}

		// The ball panel is only hidden here, and SetBallCount turns it back on when a
		// ball-related or score target asks for it.
		if (!StaticVariables._bIsShowBallCount) {
			_BallBase.SetActive (false);
		} 
	}
	void SetBallCount(int ballCount){	
		_BallBase.SetActive (true);
		Debug.Log ("Ball Count : " + ballCount);
		_txtBallCount.text = "X " + ballCount;
	}
}
