using UnityEngine;

/// <summary>
/// The level map camera: moves to the highlighted stage's marker plus _Offset.
/// </summary>
public class LevelSelectionCamera : MonoBehaviour {

	public Vector3	_Offset;
	public float	_fTime = 1f;

	public void SetSelectedPos()
	{
		// Stage markers sit 7 units apart along z (LevelsDetails' layout).
		iTween.MoveTo(gameObject, iTween.Hash("x", _Offset.x, "y", _Offset.y, "z", StaticVariables._iHighLightLevel * 7f + _Offset.z,
		                                      "time", _fTime, "easetype", iTween.EaseType.easeInOutSine));
	}
}
