using UnityEngine;

/// <summary>
/// On the dog: records the current animation in StaticVariables.mDogAnimationType (the watcher
/// reads it) and drives the dog's Animator ("AnimType" int, "Speed" float).
/// </summary>
public class AnimatorHandler : MonoBehaviour {

	public static AnimatorHandler staticscript_animHandler;

	Animator	_animator;

	void Awake()
	{
		_animator = GetComponent<Animator>();
	}

	void OnEnable()
	{
		if(staticscript_animHandler == null) {
			staticscript_animHandler = this;
		}
	}

	void OnDisable()
	{
		if(staticscript_animHandler != null) {
			staticscript_animHandler = null;
		}
	}

	public void AnimationState(e_DOG_ANIMATION_TYPE mType, float _fSpeed)
	{
		StaticVariables.mDogAnimationType = mType;
		if(_animator) {
			_animator.SetInteger("AnimType", (int)mType);
			_animator.SetFloat("Speed", _fSpeed);
		}
	}
}
