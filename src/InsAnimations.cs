/*
 * Starts endless ping-pong iTween loops on this object at Start, each chosen by an inspector flag
 * and each taking _fTimer seconds per leg: a scale pulse, a local move along x and a local move
 * along y.
 */
using UnityEngine;

public class InsAnimations : MonoBehaviour {
	
	public bool	_bIsScaling;
	public bool	_bIsMovingX;
	public bool	_bIsMovingY;
	public float _fMoveVal;
	public float _fTimer = 0.25f;
	
	// Use this for initialization
	void Start ()
	{
		if(_bIsScaling)
		{
			// The target is an absolute scale of 0.75 on every axis, not three-quarters of the
			// current scale.
			iTween.ScaleTo(gameObject, iTween.Hash("scale", Vector3.one * 0.75f, "time", _fTimer, "looptype", iTween.LoopType.pingPong, "easetype",
			               iTween.EaseType.linear));
		}
		if(_bIsMovingX)
		{
			Vector3 _objPos = gameObject.transform.localPosition;
			iTween.MoveTo(gameObject, iTween.Hash("position", new Vector3(_objPos.x + _fMoveVal, _objPos.y, _objPos.z), "time", _fTimer,
			                                      "looptype", iTween.LoopType.pingPong, "islocal", true, "easetype", iTween.EaseType.linear));
		}
		if(_bIsMovingY)
		{
			Vector3 _objPos = gameObject.transform.localPosition;
			iTween.MoveTo(gameObject, iTween.Hash("position", new Vector3(_objPos.x, _objPos.y - _fMoveVal, _objPos.z), "time", _fTimer,
			                                      "looptype", iTween.LoopType.pingPong, "islocal", true, "easetype", iTween.EaseType.linear));
		}
	}
}
