using UnityEngine;

/// <summary>
/// Holds the ball count of a ball level; LevelManager sets it from the level's first goal.
/// </summary>
public class BallManager : MonoBehaviour {

	public static BallManager staticscript_ballManager;

	public int mi_numberOfBalls;

	void OnEnable()
	{
		if(staticscript_ballManager == null) {
			staticscript_ballManager = this;
		}
	}

	void OnDisable()
	{
		if(staticscript_ballManager != null) {
			staticscript_ballManager = null;
		}
	}
}
