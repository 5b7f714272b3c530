using UnityEngine;
using System.Collections;

/// <summary>
/// Slides this UI element's anchored position to a target. A new slide takes over from one
/// still running.
/// </summary>
public class SlideUI : MonoBehaviour {

	int		_iSlideID;

	public void SetSlideValue(float _fTime, float _fDelay, Vector3 _position)
	{
		_iSlideID++;
		StartCoroutine(Slide(_iSlideID, _fTime, _fDelay, _position));
	}

	IEnumerator Slide(int _id, float _fTime, float _fDelay, Vector3 _position)
	{
		if(_fDelay > 0f) {
			yield return new WaitForSeconds(_fDelay);
		}
		RectTransform _rect = GetComponent<RectTransform>();
		Vector3 _start = _rect.anchoredPosition;
		for(float _fElapsed = 0f; _fElapsed < _fTime; _fElapsed += Time.deltaTime) {
			if(_id != _iSlideID) {
				yield break;
			}
			Vector3 _pos = Vector3.Lerp(_start, _position, _fElapsed / _fTime);
			_rect.anchoredPosition = new Vector2(_pos.x, _pos.y);
			yield return null;
		}
		if(_id == _iSlideID) {
			_rect.anchoredPosition = new Vector2(_position.x, _position.y);
		}
	}
}
