/*
 * Tracks a level's goals. Start copies each goal's configured count into its initial count, hands
 * the map objects to MapHandler and flags bonus bone levels. Each gameplay event method decrements
 * the matching goals, reports progress to UIHandler as initial minus remaining, and removes a goal
 * once it reaches zero. Each event method then schedules CheckForLevelComplete 0.25 s later, which
 * shows level complete when no goals remain.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// One counted object kind within a HitTarget goal.
/// </summary>
[System.Serializable]
public class LevelTargetType{
	public e_OBJECT_TYPE mState;
	public int _iCount;

	/// <summary>
	/// Filled in Start from _iCount; the progress shown is _iInitialCount minus _iCount.
	/// </summary>
	[HideInInspector]
	public int _iInitialCount;
}

[System.Serializable]
public class LevelTargets{
	public e_LEVELSTATE mState;
	public int _iCount;
	/// <summary>
	/// LevelManager reads this from the first goal only, to set the ball count.
	/// </summary>
	public int _iTotalBalls;
	
	[HideInInspector]
	public int _iInitialCount;

	public List<LevelTargetType> _targetType = new List<LevelTargetType>();
}

public enum e_LEVELSTATE{
	BoneCollections,
	BoneCollection_Bonus,
	HitTarget,
	Score,
	Ball_Throw_DontMissBall,
	Ball_Throw_HitBalls,
	Ball_Throw_HitCountBall,
	Trampoline_PrefectJumpCount,
	HurdleRun,
	RingsRun,
	Cat_Chase,
	WaterTile
}

public class LevelData : MonoBehaviour {
	
	public static LevelData	Instance;
	
	public List<LevelTargets> _targetsList;

	public GameObject[] _ObjectsForMap;
	public Transform			_stPt;

	/// <summary>
	/// Copied to StaticVariables in Start.
	/// </summary>
	public float _fTimerForLevels;
	public bool _isTimerBased=true;
	
	void Awake(){
		Instance 	= this;
	}
	
	void Start(){
		// SetDataInStart must run before CheckIsBoneCollectionLevel, which zeroes bonus counts;
		// this way the bonus goal keeps its configured initial count.
		SetDataInStart ();
		SetMapData();
		CheckIsBoneCollectionLevel ();

		StaticVariables._fTimerForLevels = _fTimerForLevels;
	}

	public void SetMapData()
	{
		if(MapHandler.Instance)
		{
			// An empty map object array hides the map instead of initializing it.
			if(_ObjectsForMap.Length>0)
				MapHandler.Instance.InitializeMapDatas(_ObjectsForMap);
			else
				MapHandler.Instance.gameObject.SetActive(false);
		}
	}

	void OnEnable(){
		if(Instance == null) {
			Instance = this;
		}
	}
	
	void OnDisable(){
		// Clears the shared slot even if another LevelData set it.
		if(Instance != null) {
			Instance = null;
		}
	}

	void SetDataInStart(){
		// Counts of zero or less are not copied, so _iInitialCount keeps whatever value it already
		// had.
		for(int i=_targetsList.Count-1; i>=0; i--){
			LevelTargets levelTarget = _targetsList[i];

			if(levelTarget._iCount>0)
				levelTarget._iInitialCount = levelTarget._iCount;


			List<LevelTargetType> itemsTypeList = levelTarget._targetType;
			for(int j=itemsTypeList.Count-1; j>=0; j--){
				LevelTargetType targetType = itemsTypeList[j];
	
				if(targetType._iCount>0)
					targetType._iInitialCount = targetType._iCount;

			}
		}
	}

	void CheckIsBoneCollectionLevel(){
		if (_targetsList == null || _targetsList.Count <= 0) {
			return;
		}
		
		for (int i=_targetsList.Count-1; i>=0; i--) {
			LevelTargets levelTarget = _targetsList[i];
			// Zeroing the count means the first bone collected drives it to -1, so OnCollectBones
			// removes this goal then. The static flag stays set and keeps CheckForLevelComplete
			// from showing level complete.
			if ( levelTarget.mState == e_LEVELSTATE.BoneCollection_Bonus) {
				StaticVariables._bIsBonusBoneCollectionLevel = true;
				levelTarget._iCount = 0;
			}
		}
	}

	public void OnCollectBones(){
		if (_targetsList == null || _targetsList.Count <= 0) {
			return;
		}

		// Loops run from the end, so removing the current goal does not shift any goal still to be
		// visited.
		for (int i=_targetsList.Count-1; i>=0; i--) {
			LevelTargets levelTarget = _targetsList[i];
			if ( levelTarget.mState == e_LEVELSTATE.BoneCollections) {
				AchievementsHandler.myScript.CheckBonesCollect();
				// Example: a count of 5 with an initial count of 5 becomes 4, and the UI gets 1 of
				// 5.
				levelTarget._iCount--;
				UIHandler.Instance.ShowCompletedMissionVal( (levelTarget._iInitialCount-levelTarget._iCount), levelTarget._iInitialCount, e_LEVELSTATE.BoneCollections, e_OBJECT_TYPE.none);
			
				if(levelTarget._iCount<=0){
					_targetsList.Remove(levelTarget);
				}
			}

			if ( levelTarget.mState == e_LEVELSTATE.BoneCollection_Bonus) {
				levelTarget._iCount--;			
				if(levelTarget._iCount<=0){
					_targetsList.Remove(levelTarget);
				}
			}
		}

		// Each call schedules its own check, so several events within 0.25 s queue several checks.
		Invoke("CheckForLevelComplete", 0.25f);
	}

	public void OnHitObjects(e_OBJECT_TYPE MHitObjectType){
		if (_targetsList == null || _targetsList.Count <= 0) {
			return;
		}

		// The hit sound plays for any hit, whether or not it matches a goal.
		SoundManager.Instance.OnHitSound ();
		
		for (int i=_targetsList.Count-1; i>=0; i--) {
			LevelTargets levelTarget = _targetsList[i];
			if ( levelTarget.mState == e_LEVELSTATE.HitTarget) {
				List<LevelTargetType>	itemsTypeList = levelTarget._targetType;
				
				// Only types matching the hit object are decremented, and finished types are
				// removed, also back to front.
				for (int j=itemsTypeList.Count-1; j>=0; j--) {
					LevelTargetType targetType = itemsTypeList[j];
					if(targetType.mState != MHitObjectType)
						continue;

					AchievementsHandler.myScript.CheckBarrelCollect();

					targetType._iCount--;
					UIHandler.Instance.ShowCompletedMissionVal( (targetType._iInitialCount-targetType._iCount), targetType._iInitialCount, e_LEVELSTATE.HitTarget, targetType.mState);

					if(targetType._iCount<=0){
						itemsTypeList.Remove(targetType);
					}
				}

				// A HitTarget goal ends once all its object types are used up; a goal whose type
				// list starts empty is removed on the first hit of any kind.
				if(itemsTypeList.Count <= 0){
					_targetsList.Remove(levelTarget);
				}
			}
		}
		
		Invoke("CheckForLevelComplete", 0.25f);
	}
	
	public void OnScoreIncrement(int scoreVal){
		if (_targetsList == null || _targetsList.Count <= 0) {
			return;
		}
		
		for (int i=_targetsList.Count-1; i>=0; i--) {
			LevelTargets levelTarget = _targetsList[i];
			if ( levelTarget.mState == e_LEVELSTATE.Score) {
				// Subtracts the points, so one large score can clear the goal. For example, a
				// target of 500 with 120 scored leaves 380 and shows 120 of 500.
				levelTarget._iCount-=scoreVal;
				UIHandler.Instance.ShowCompletedMissionVal( (levelTarget._iInitialCount-levelTarget._iCount), levelTarget._iInitialCount, e_LEVELSTATE.Score, e_OBJECT_TYPE.none);
				
				if(levelTarget._iCount<=0){
					_targetsList.Remove(levelTarget);
				}
			}
		}

		Invoke("CheckForLevelComplete", 0.25f);
	}


	public void OnCollectingBall(){
		if (_targetsList == null || _targetsList.Count <= 0) {
			return;
		}

		for (int i=_targetsList.Count-1; i>=0; i--) {
			LevelTargets levelTarget = _targetsList[i];
			if ( levelTarget.mState == e_LEVELSTATE.Ball_Throw_HitCountBall) {
				levelTarget._iCount--;
				UIHandler.Instance.ShowCompletedMissionVal( (levelTarget._iInitialCount-levelTarget._iCount), levelTarget._iInitialCount, e_LEVELSTATE.Ball_Throw_HitCountBall, e_OBJECT_TYPE.none);
				
				if(levelTarget._iCount<=0){
					_targetsList.Remove(levelTarget);
				}
			}
		}
		
		Invoke("CheckForLevelComplete", 0.25f);
	}


	public void OnTrampolineJump(){
		if (_targetsList == null || _targetsList.Count <= 0) {
			return;
		}
		
		for (int i=_targetsList.Count-1; i>=0; i--) {
			LevelTargets levelTarget = _targetsList[i];
			if ( levelTarget.mState == e_LEVELSTATE.Trampoline_PrefectJumpCount) {
				levelTarget._iCount--;
				UIHandler.Instance.ShowCompletedMissionVal( (levelTarget._iInitialCount-levelTarget._iCount), levelTarget._iInitialCount, e_LEVELSTATE.Trampoline_PrefectJumpCount, e_OBJECT_TYPE.none);
				
				if(levelTarget._iCount<=0){
					_targetsList.Remove(levelTarget);
				}
			}
		}
		
		Invoke("CheckForLevelComplete", 0.25f);
	}

	public void OnHurdleRunCompleted(){
		if (_targetsList == null || _targetsList.Count <= 0) {
			return;
		}

		for (int i=_targetsList.Count-1; i>=0; i--) {
			LevelTargets levelTarget = _targetsList[i];
			if ( levelTarget.mState == e_LEVELSTATE.HurdleRun) {
				AchievementsHandler.myScript.CheckHurdleJump();
				levelTarget._iCount--;
				UIHandler.Instance.ShowCompletedMissionVal( (levelTarget._iInitialCount-levelTarget._iCount), levelTarget._iInitialCount, e_LEVELSTATE.HurdleRun, e_OBJECT_TYPE.none);
				
				if(levelTarget._iCount<=0){
					_targetsList.Remove(levelTarget);
				}
			}
		}

		Invoke("CheckForLevelComplete", 0.25f);
	}

	public void OnRingsCollected()
	{
		if (_targetsList == null || _targetsList.Count <= 0) {
			return;
		}
		
		for (int i=_targetsList.Count-1; i>=0; i--) {
			LevelTargets levelTarget = _targetsList[i];
			if ( levelTarget.mState == e_LEVELSTATE.RingsRun) {
				AchievementsHandler.myScript.CheckRingsJump();
				levelTarget._iCount--;
				UIHandler.Instance.ShowCompletedMissionVal( (levelTarget._iInitialCount-levelTarget._iCount), levelTarget._iInitialCount, e_LEVELSTATE.RingsRun, e_OBJECT_TYPE.none);
				
				if(levelTarget._iCount<=0){
					_targetsList.Remove(levelTarget);
				}
			}
		}
		
		Invoke("CheckForLevelComplete", 0.25f);
	}

	public void OnWaterTileComplete()
	{
		if (_targetsList == null || _targetsList.Count <= 0) {
			return;
		}
		
		for (int i=_targetsList.Count-1; i>=0; i--) {
			LevelTargets levelTarget = _targetsList[i];
			if ( levelTarget.mState == e_LEVELSTATE.WaterTile) {
				// This goal and Cat_Chase report no progress to the UI.
				levelTarget._iCount--;		
				if(levelTarget._iCount<=0){
					_targetsList.Remove(levelTarget);
				}
			}
		}
		
		Invoke("CheckForLevelComplete", 0.25f);
	}

	public void OnCatChase(){
		if (_targetsList == null || _targetsList.Count <= 0) {
			return;
		}
		
		for (int i=_targetsList.Count-1; i>=0; i--) {
			LevelTargets levelTarget = _targetsList[i];
			if ( levelTarget.mState == e_LEVELSTATE.Cat_Chase) {
				levelTarget._iCount--;		
				if(levelTarget._iCount<=0){
					_targetsList.Remove(levelTarget);
				}
			}
		}
		
		Invoke("CheckForLevelComplete", 0.25f);
	}

	void CheckForLevelComplete(){
		// Events that return early on an empty list never reach here. The panel is shown only
		// during GamePlay and never on a bonus bone level.
		if (_targetsList == null || _targetsList.Count <= 0) {
			if(StaticVariables.mGameState == e_GAME_STATE.GamePlay && !StaticVariables._bIsBonusBoneCollectionLevel)
				UIHandler.Instance.ShowLevelComplete();
		}
	}
}
