/*
 * Picks a random whole number from 0 to 2 and writes it into the Animator's integer parameter
 * IdlePos or BChange, so the Animator's transitions choose the next idle or change animation.
 */
using UnityEngine;

public class MenuAnimationController : MonoBehaviour {


	private Animator _animator;

	#region CatUpgradesParam
	[Header("Cat Upgades:")]
	public GameObject[] _Hats;
	public GameObject[] _Ties;
	public GameObject[] _Glass;
	#endregion //CatUpgradesParam

	void Start(){
		_animator = GetComponent<Animator> ();
	}	

	public void SelectNextIdleEvent(){
		// Integer Random.Range excludes its maximum, so the value is 0, 1 or 2.
		int AnimationVal = Random.Range (0, 3);
		Debug.Log ("AnimationVal : " + AnimationVal);
		if (_animator != null) {
			_animator.SetInteger ("IdlePos", AnimationVal);
		}
	}
	public void SelectNextAnimationEvent(){
		int AnimationVal = Random.Range (0, 3);
		if (_animator != null) {
			_animator.SetInteger ("BChange", AnimationVal);
		}
	}

}
