/*
 * Drives the level-selection scene's menus (the level list, the dog picker and the shop) and the
 * fade overlay between them. OnButtonClick dispatches on StaticVariables.mMenuState and the button
 * name. Most buttons first set the state to None, so no second tap is handled. They then use
 * Invoke to run a handler after the button animation time, and that handler restores a state or
 * leaves the scene. Buttons that return to the same screen save it in mPrevState first. Leaving
 * always goes through LoadingScene, which loads the scene named in StaticVariables._sSceneToLoad.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class LevelSelectionManager : MonoBehaviour {
	
	public static LevelSelectionManager Instance;
	
	public UIAnimation  	mscript_levelSelection;
	public UIAnimation  	mscript_dgSelection;
	
	//--------------LEVEL SELECTION--------------//
	public GameObject		_gLevelSelectionUI;
	
	//--------------DOG SELECTION--------------//
	public GameObject		_gDogSelectionUI;
	public GameObject		_gDogSelection3D;
	public GameObject		_gLevelSelection3DEnvi;
	public GameObject		_gDogSelection3DEnvi;
	
	[Header("Shop:")]
	//--------------SHOP--------------//
	public GameObject 		_gShop;
	/// <summary>
	/// Holds the menu state to restore after a MoreGames or unlock request; only those buttons set
	/// it.
	/// </summary>
	e_MENUSTATE 			mPrevState;
	
	[Header("Shop buttons:")]
	public GameObject 		_unlockAllLevels;
	
	[Header("Shop buttons:")]
	public GameObject 		_UnlockAllDogs;
	
	
	public GameObject		_FadeImg;
	private Color			_FadeColor;
	#region UNITY FUNCTIONS

	void Awake()
	{
		// The overlay colour must be cached before ShowLevelSelection runs, because its fade-out
		// writes this colour back through OnFadeChange.
		_FadeColor = _FadeImg.GetComponent<Image>().color;
		Instance = this;
		ShowLevelSelection();
		StaticVariables.mCurrentScene = e_SCENE_STATE.LevelSelection;
	}

	void OnEnable()
	{
		if (Instance == null)
		{
			Instance = this;
		}
	}
	
	void OnDisable()
	{
		if (Instance != null) {
			Instance = null;
		}
	}
	#endregion
	
	/*   Level Selection:
		1	Dog Selection
		2	Unlock Levels
		3	MoreGames
		4	GoToLevel
		5	Back
	*/
	/*   Dog Selection:
		1	Back
		2	Play 
		3	Store 
		4	MoreGames
		5	Unlock Dogs
	*/
	/*   Store:
		1	Back
		1	GetMoreCoins 1
		2	GetMoreCoins 2
		3	GetMoreCoins 3
		4	GetMoreCoins 4
		5	GetMoreCoins 5
		6	GetMoreCoins 6
	*/
	public void OnButtonClick(string _btnName)
	{
		// A state with no case here, including None, ignores every button.
		switch(StaticVariables.mMenuState)
		{
			case e_MENUSTATE.LevelSelection:
				if(_btnName == "Back" || _btnName == StaticVariables._backButtonString)
				{
					//-----BACK BUTTON-----/////
					StaticVariables.mMenuState = e_MENUSTATE.None;
					// Every Invoke in this method finds its target by name, so renaming a handler
					// drops the call silently.
					Invoke ("OnBackClick", StaticVariables._fButtonClickAnimationTime);
				}
				else if(_btnName == "MoreGames")
				{
					mPrevState = StaticVariables.mMenuState;
					StaticVariables.mMenuState = e_MENUSTATE.None;
					Invoke("MoregamesClick", StaticVariables._fButtonClickAnimationTime);
					if(AdsManager.Instance)
					{
						AdsManager.Instance.RequestToMoreGames();
					}
				}
				else if(_btnName == "DogSelection")
				{
					StaticVariables.mMenuState = e_MENUSTATE.None;
					// The overlay fades to opaque over 0.7 seconds. The level menu animates out
					// after one animation time, and the dog menu is shown after five, when
					// ShowDogSelection fades the overlay back out.
					UIFadeIn();
					Invoke ("CloseLevelSelection", StaticVariables._fButtonClickAnimationTime);
					Invoke ("ShowDogSelection", StaticVariables._fButtonClickAnimationTime * 5);
				}
				else if(_btnName == "UnlockLevels")
				{
					mPrevState = StaticVariables.mMenuState;
					StaticVariables.mMenuState = e_MENUSTATE.None;
					Invoke("UnlockAllLevels", StaticVariables._fButtonClickAnimationTime);
					if(AdsManager.Instance)
					{
						AdsManager.Instance.RequestToInApp(2);
					}
				}
					
				else if(_btnName == "GoToLevel")
				{
					mPrevState = StaticVariables.mMenuState;
					StaticVariables.mMenuState = e_MENUSTATE.None;
					Invoke ("GoToSelectedLevel", StaticVariables._fButtonClickAnimationTime);
				}
				break;
			case e_MENUSTATE.DogSelection:
				if(_btnName == "Back" || _btnName == StaticVariables._backButtonString)
				{
					StaticVariables.mMenuState = e_MENUSTATE.None;
					UIFadeIn();
					// The fade-in starts at once, the dog picker closes after three animation
					// times, and the level list reopens after six.
					Invoke("CloseDogSelection", StaticVariables._fButtonClickAnimationTime * 3);
					Invoke("ShowLevelSelection", StaticVariables._fButtonClickAnimationTime * 6);
				}
				else if(_btnName == "MoreGames")
				{
					mPrevState = StaticVariables.mMenuState;
					StaticVariables.mMenuState = e_MENUSTATE.None;
					Invoke("MoregamesClick", StaticVariables._fButtonClickAnimationTime);
					if(AdsManager.Instance)
					{
						AdsManager.Instance.RequestToMoreGames();
					}
				}
				else if(_btnName == "Store")
				{
					StaticVariables.mMenuState = e_MENUSTATE.None;
					Invoke ("OnShowShop", StaticVariables._fButtonClickAnimationTime);
				}
				else if(_btnName == "Play")
				{
					// No scene name is set here, so LoadingScene loads the one SetSceneName last
					// chose for the selected level.
					StaticVariables._iDogSelectionCount++;
					StaticVariables._iLevelSelectionCount++;
					StaticVariables.mMenuState = e_MENUSTATE.None;
					Invoke ("GoToGamePlay", StaticVariables._fButtonClickAnimationTime);
				}
				else if(_btnName == "UnlockDogs")
				{
					mPrevState = StaticVariables.mMenuState;
					StaticVariables.mMenuState = e_MENUSTATE.None;
					Invoke("UnlockAllDogs", StaticVariables._fButtonClickAnimationTime);
					if(AdsManager.Instance)
					{
						AdsManager.Instance.RequestToInApp(1);
					}
				}
				break;
			case e_MENUSTATE.Store:
				if(_btnName == "Back" || _btnName == StaticVariables._backButtonString)
				{
					StaticVariables.mMenuState = e_MENUSTATE.None;
					Invoke ("OnCloseShop", StaticVariables._fButtonClickAnimationTime);
				}
				else if(_btnName == "MoreGames")
				{
					mPrevState = StaticVariables.mMenuState;
					StaticVariables.mMenuState = e_MENUSTATE.None;
					Invoke("MoregamesClick", StaticVariables._fButtonClickAnimationTime);
					if(AdsManager.Instance)
					{
						AdsManager.Instance.RequestToMoreGames();
					}
				}
				else if(_btnName == "1")
				{
					if(AdsManager.Instance)
					{
						AdsManager.Instance.RequestToInApp(4);
					}
				}
				else if(_btnName == "2")
				{
					if(AdsManager.Instance)
					{
						AdsManager.Instance.RequestToInApp(5);
					}
				}
				else if(_btnName == "3")
				{
					if(AdsManager.Instance)
					{
						AdsManager.Instance.RequestToInApp(6);
					}
				}
				else if(_btnName == "4")
				{
					if(AdsManager.Instance)
					{
						AdsManager.Instance.RequestToInApp(7);
					}
				}
				else if(_btnName == "5")
				{
					if(AdsManager.Instance)
					{
						AdsManager.Instance.RequestToInApp(8);
					}
				}
				else if(_btnName == "6")
				{
					if(AdsManager.Instance)
					{
						AdsManager.Instance.RequestToInApp(9);
					}
				}
				break;
		}
	}
		
	public void ShowLevelSelection()
	{
		StaticVariables.mMenuState = e_MENUSTATE.None;
		UIFadeOut();
		_gLevelSelection3DEnvi.SetActive(true);
		_gLevelSelectionUI.SetActive(true);
		mscript_levelSelection.UIIn(0.5f);
	}
	
	public void CloseLevelSelection()
	{
		 mscript_levelSelection.UIOut(0f);
	}
	
	void Disable3DLevelEnv()
	{
		_gLevelSelection3DEnvi.SetActive(false);
	}
	
	public void ShowDogSelection()
	{
		Disable3DLevelEnv();
		UIFadeOut();
		_gDogSelectionUI.SetActive(true);
		mscript_dgSelection.UIIn(0.25f);
		Invoke("Enable3DEnvi", 2f);
		_gDogSelection3D.SetActive(true);
		_gDogSelection3DEnvi.SetActive(true);
	}
	
	void Enable3DEnvi()
	{
	}
	
	public void CloseDogSelection()
	{
		_gDogSelection3D.SetActive(false);
		_gDogSelection3DEnvi.SetActive(false);
		mscript_dgSelection.UIOut(0f);
	}
	
	void OnShowShop()
	{
		_gShop.SetActive(true);
		StartCoroutine(_gShop.GetComponent<MenuPopUpEffects>().OnEntryAnimation(e_MENUSTATE.Store));
	}
	
	public void OnCloseShop()
	{
		// Coins are refreshed at once, and again by SetDogSelectionState one second later, when
		// input returns after the exit animation starts.
		DogSelectionHandler.Instance.UpdateCoinValues();
		StartCoroutine(_gShop.GetComponent<MenuPopUpEffects>().OnExitAnimation());
		Invoke("SetDogSelectionState", 1f);
	}
	
	void SetDogSelectionState()
	{
		StaticVariables.mMenuState = e_MENUSTATE.DogSelection;
		_gDogSelection3D.GetComponent<DogSelectionHandler>().UpdateCoinValues();
	}
	
	void OnBackClick()
	{
		// LoadingScene reads this name, so the back button returns to the menu scene through the
		// loading screen.
		StaticVariables._sSceneToLoad = "MenuScene";
		SceneManager.LoadScene("LoadingScene");
	}
	
	void MoregamesClick()
	{
		// MoregamesClick, UnlockAllLevels and UnlockAllDogs only restore the saved state; their
		// requests were already sent in OnButtonClick.
		StaticVariables.mMenuState = mPrevState;
	}
	
	void GoToGamePlay()
	{
		SceneManager.LoadScene("LoadingScene");
	}
	
	void GoToSelectedLevel()
	{
		StaticVariables.mMenuState = e_MENUSTATE.LevelSelection;
		// Hands over to LevelSelectionHandler, which asks its camera script for the selected
		// position.
		LevelSelectionHandler.Instance.ChangeCameraToSelectedLevel();
	}
	
	void UnlockAllLevels()
	{
		StaticVariables.mMenuState = mPrevState;
	}
	
	void UnlockAllDogs()
	{
		StaticVariables.mMenuState = mPrevState;
	}
	
	void Start()
	{
		SoundManager.Instance.SetBGSounds(1,false);
		CheckForShopButtons();		
	}
	
	public void CheckForShopButtons()
	{
		// The unlock-all-levels button hides once the saved unlocked count reaches the total. The
		// dog button hides when the saved dog string equals the fixed value below.
		if(PlayerPrefs.GetInt(StaticVariables._sUnlockedLevelsDetails) >= StaticVariables._iTotalLevel)
		{
			_unlockAllLevels.SetActive(false);
		}
		
		if(PlayerPrefs.GetString(StaticVariables._sUnlockedDogDetails) == "11111111")
		{
			_UnlockAllDogs.SetActive(false);
		}
	}
	
	void UIFadeIn()
	{    
		// ValueTo tweens a float and sends each value by name to OnFadeChange on this object, so
		// that method must keep its name and its float parameter.
		iTween.ValueTo(_FadeImg, iTween.Hash("from", 0.0f, "to", 1, "time", 0.7f, "onupdatetarget", this.gameObject, "onupdate", "OnFadeChange"));
	}
	
	void UIFadeOut()
	{    
		// Fades alpha from 1 to 0 over the same 0.7 seconds.
		iTween.ValueTo(_FadeImg, iTween.Hash("from", 1.0f, "to", 0, "time", 0.7f, "onupdatetarget", this.gameObject, "onupdate", "OnFadeChange"));
	}
	
	public void OnFadeChange(float _fadeVal)
	{
		// Only alpha changes; the RGB stays as cached in Awake.
		_FadeColor.a = _fadeVal;
		_FadeImg.GetComponent<Image>().color = _FadeColor;
	}
}
