/*
 * Runs the loading screen. After a two-second wait it starts loading, in the background, the scene
 * named in StaticVariables._sSceneToLoad. Update then turns the load's progress into a fill bar, a
 * percent label and lit foot icons.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using System.Collections.Generic;

public class LoadingPage : MonoBehaviour {
	
	public Image 	_progressBar;
	public Text	 	_LoadingText;
	AsyncOperation 	_AsyncProcess;
	
	public Image[]		_FootArray;
	public Sprite		_enabledSpr;
	
	#region UNITY FUNCTIONS
	
	void Awake()
	{
		
		StaticVariables.isContentShare = false;
	}
	
	// Use this for initialization
	void Start ()
	{
		SoundManager.Instance.SetBGSounds(2, false);
		StaticVariables.mCurrentScene = e_SCENE_STATE.Loading;
		GameObject _temp = new GameObject();
		iTween.MoveTo(_temp, iTween.Hash("x", 10, "time", 1f));
		
		_progressBar.fillAmount = 0;
		StartCoroutine(ChangeSceneWithDelay(2));
	}
	
	/// <summary>
	/// Changes the scene with delay.
	/// </summary>
	IEnumerator ChangeSceneWithDelay(float delay)
	{
		yield return new WaitForSeconds(delay);
		
		SoundManager.Instance.PlayCatInLoadingPage();
		_AsyncProcess = SceneManager.LoadSceneAsync(StaticVariables._sSceneToLoad);
		_AsyncProcess.allowSceneActivation = true;
	}
	
	// Update is called once per frame
	void Update()
	{
		if(_AsyncProcess != null) {
			// Unity reports progress only up to 0.9 before activation, so the value is divided by
			// 0.9: a progress of 0.45 shows 50% and lights five feet.
			_progressBar.fillAmount = (_AsyncProcess.progress / 0.9f);
			_LoadingText.text = " " + Mathf.FloorToInt(_AsyncProcess.progress / 0.9f *100f) + "%";
			EnableFoot(Mathf.FloorToInt(_AsyncProcess.progress / 0.9f * 10));
		}
		print(StaticVariables._sSceneToLoad);
	}

	#endregion
	
	/// <summary>
	/// Enables the foot.
	/// </summary>
	private void EnableFoot(int enableCount)
	{
		// At full progress enableCount reaches 10, so _FootArray needs ten entries; lit feet are
		// never reset.
		for(int j=0; j< enableCount; j++)
		{
			_FootArray[j].sprite = _enabledSpr;
		}
	}
}
