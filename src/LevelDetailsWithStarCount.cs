using UnityEngine;

/// <summary>
/// Per-stage description and three-star score, indexed from 0 for stage 1.
/// </summary>
public class LevelDetailsWithStarCount : MonoBehaviour {

	public static LevelDetailsWithStarCount Instance;

	public string[]	_LevelDetails;
	public int[]	_3StarVal;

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
}
