using UnityEngine;

/// <summary>
/// Counts play actions in PlayerPrefs and unlocks each achievement once, the moment its count
/// reaches its goal. Achievement i is PlayGSHandler.AchievementIDs[i], in the order below.
/// </summary>
public class AchievementsHandler : MonoBehaviour {

	public static AchievementsHandler myScript;

	[Header("Goals:")]
	public int _iSwipeBallGoal = 50;		// 0
	public int _iBonesCollectGoal = 100;	// 1
	public int _iBarrelCollectGoal = 50;	// 2
	public int _iHurdleJumpGoal = 50;		// 3
	public int _iRingsJumpGoal = 50;		// 4

	void Awake()
	{
		myScript = this;
	}

	void OnEnable()
	{
		if(myScript == null) {
			myScript = this;
		}
	}

	void OnDisable()
	{
		if(myScript != null) {
			myScript = null;
		}
	}

	public void CheckSwipeBall()
	{
		CountTowards(StaticVariables._sSwipeBallCount, _iSwipeBallGoal, 0);
	}

	public void CheckBonesCollect()
	{
		CountTowards(StaticVariables._sBonesCollectCount, _iBonesCollectGoal, 1);
	}

	public void CheckBarrelCollect()
	{
		CountTowards(StaticVariables._sBarrelCollectCount, _iBarrelCollectGoal, 2);
	}

	public void CheckHurdleJump()
	{
		CountTowards(StaticVariables._sHurdleJumpCount, _iHurdleJumpGoal, 3);
	}

	public void CheckRingsJump()
	{
		CountTowards(StaticVariables._sRingsJumpCount, _iRingsJumpGoal, 4);
	}

	void CountTowards(string _countKey, int _iGoal, int _iAchievement)
	{
		int _iCount = PlayerPrefs.GetInt(_countKey) + 1;
		PlayerPrefs.SetInt(_countKey, _iCount);
		// Counting goes on past the goal, so the unlock happens only once.
		if(_iCount == _iGoal && PlayGSHandler.Instance) {
			PlayGSHandler.Instance.UnlockAchievement(PlayGSHandler.Instance.AchievementIDs[_iAchievement]);
		}
	}
}
