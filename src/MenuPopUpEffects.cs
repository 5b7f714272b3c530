using UnityEngine;
using System.Collections;

/// <summary>
/// On each popup: scales it in from zero and then hands input to its menu state, or scales it
/// out and then deactivates it. The caller activates the popup and runs the coroutine.
/// </summary>
public class MenuPopUpEffects : MonoBehaviour {

	public float	_fEntryTime = 0.3f;
	public float	_fExitTime = 0.2f;

	public IEnumerator OnEntryAnimation(e_MENUSTATE nextState)
	{
		return ScaleIn(0f, nextState);
	}

	public IEnumerator OnExitAnimation()
	{
		return ScaleOut(0f);
	}

	protected IEnumerator ScaleIn(float _fDelay, e_MENUSTATE nextState)
	{
		transform.localScale = Vector3.zero;
		if(_fDelay > 0f) {
			yield return new WaitForSeconds(_fDelay);
		}
		iTween.ScaleTo(gameObject, iTween.Hash("scale", Vector3.one, "time", _fEntryTime, "easetype", iTween.EaseType.easeOutBack));
		yield return new WaitForSeconds(_fEntryTime);
		// Input returns only once the popup is fully in.
		StaticVariables.mMenuState = nextState;
	}

	protected IEnumerator ScaleOut(float _fDelay)
	{
		if(_fDelay > 0f) {
			yield return new WaitForSeconds(_fDelay);
		}
		iTween.ScaleTo(gameObject, iTween.Hash("scale", Vector3.zero, "time", _fExitTime, "easetype", iTween.EaseType.easeInBack));
		yield return new WaitForSeconds(_fExitTime);
		gameObject.SetActive(false);
	}
}
