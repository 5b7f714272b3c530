/*
 * Turns this object to local y 180 and back on a repeating random timer. While it faces away, it
 * ends the level as failed if the dog is doing anything but idling or eating.
 */
using UnityEngine;

public class LevelCharacterRotationHandler : MonoBehaviour {

	private Vector3 _startingRotationAngles;

	bool isCheckForLF;

	void Awake(){
		_startingRotationAngles = transform.localEulerAngles;

		// The first turn starts 3 to 4 seconds after Awake.
		float time = Random.Range (0f, 1f) + 3f;
		Invoke ("RotateToDirection", time);
	}


	void RotateToDirection(){
		iTween.RotateTo (gameObject, 
                		iTween.Hash ("y", 180, 
                             "time", 3f, 
                             "easetype", iTween.EaseType.linear,
                             "islocal", true));
		float time = Random.Range (0f, 1f) + 5f;
		Invoke ("RotateBack", time);

		// The failure check opens 1.25 s into the 3 s turn and stays open until 0.5 s after
		// RotateBack begins, which is 5 to 6 s after this call.
		Invoke ("CheckForLevelFailed", 1.25f);
	}

	
	void RotateBack(){
		iTween.RotateTo (gameObject, 
                		iTween.Hash ("rotation", _startingRotationAngles, 
                             "time", 2f, 
                             "easetype", iTween.EaseType.linear,
                             "islocal", true));
		float time = Random.Range (0f, 1f) + 5f;
		Invoke ("RotateToDirection", time);

		Invoke ("StopCheckingLevelFailed", 0.5f);
	}

	void CheckForLevelFailed(){
		isCheckForLF = true;
	}

	void StopCheckingLevelFailed(){
		isCheckForLF = false;
	}

	void Update(){
		if (isCheckForLF) {
			if(StaticVariables.mGameState == e_GAME_STATE.GamePlay){
				if(StaticVariables.mDogAnimationType != e_DOG_ANIMATION_TYPE.Idle){
					if(StaticVariables.mDogAnimationType != e_DOG_ANIMATION_TYPE.Eat){
						
						// Called on every frame that the conditions hold while the check is open.
						UIHandler.Instance.ShowLevelFailed();
					}
				}
			}
		}
	}
}
