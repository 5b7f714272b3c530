/*
 * Drives the main menu as a small state machine keyed on StaticVariables.mMenuState, which
 * OnButtonClick reads to decide which button names it reacts to. Each accepted click first sets
 * the state to None, so further clicks are ignored. It then schedules the page change with Invoke
 * after the shared button-animation delay, and the invoked method, or the popup it opens, restores
 * a usable state later. Awake seeds missing PlayerPrefs defaults. Start resets the state, opens
 * the menu page and, one second later, checks the daily bonus and the sign-in label. Popups
 * (settings, store, exit, daily bonus) are shown and hidden through their MenuPopUpEffects
 * coroutines.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Security.Cryptography;
using Prime31;
using UnityEngine.SceneManagement;
using Debug = UnityEngine.Debug;


public class MenuPageHandler : MonoBehaviour
{
    public static MenuPageHandler Instance;
    public GameObject _DailyBonus;
    /// <summary>
    /// Remembers the state to return to after actions that don't leave the current page (more
    /// games, leaderboard, achievements, sign-in, promo), restored by the matching *Click method.
    /// </summary>
    e_MENUSTATE mPrevState;
    [Header("Menu Page :")]
    public GameObject _gMenuPage;
    public GameObject _gMenuPageHover;
    public GameObject _gMenuPageDogCamera;
    public GameObject _SignInBtn;

    [Header("Settings : ")]
    public GameObject _gSettings;

    [Header("Store : ")]
    public GameObject _gStore;

    [Header("Exit : ")]
    public GameObject _gExitGame;


    void Awake()
    {
        // Defaults are written here, before any Start runs, so the store and other components that
        // read these keys on enable find values present.
        Instance = this;
        SetDataOnStart();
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
        if (Instance)
        {
            Instance = null;
        }
    }
    // Use this for initialization
    void Start()
    {
        // None blocks OnButtonClick until a page puts an interactive state back in place.
        StaticVariables.mMenuState = e_MENUSTATE.None;
        StaticVariables.mCurrentScene = e_SCENE_STATE.Menu;
        // ShowMenuPage is deferred by 0.1 s, and the daily-bonus and sign-in checks by one second,
        // so they run after the menu page is already up.
        Invoke("ShowMenuPage", 0.1f);
        SoundManager.Instance.SetBGSounds(1, false);
        Invoke("CheckForDailyBonus", 1.0f);
        Invoke("CheckSignin", 1.0f);

        if (AdsManager.Instance)
        {
            AdsManager.Instance.RequestToShowAds(ADS_STATE.MENU_PAGE, 0f);
        }
        if (AdsManager.Instance)
        {
            AdsManager.Instance.RequestToAuthenticatePlayer();
        }

        // Rateme and Shareme are seeded with the string "false" only when absent, so stored
        // answers survive later launches.
        if (!PlayerPrefs.HasKey(GameEnums.Rateme))
        {
            PlayerPrefs.SetString(GameEnums.Rateme, "false");
        }
        if (!PlayerPrefs.HasKey(GameEnums.Shareme))
        {
            PlayerPrefs.SetString(GameEnums.Shareme, "false");
        }
    }
    void CheckForDailyBonus()
    {
        // Shows the popup only when the bonus is flagged as available and the claimed flag reads
        // 0; a missing key also reads 0, so the first launch counts as unclaimed.
        if (DailyBonusScript.isDailyBonusAvailable && PlayerPrefs.GetInt(DailyBonusScript._dailyBonusClaimed) == 0)
        {
            // The state is set to Menu before the popup opens, and the DailyBonus state is passed
            // to the entry animation.
            StaticVariables.mMenuState = e_MENUSTATE.Menu;
            _DailyBonus.SetActive(true);
            StartCoroutine(_DailyBonus.GetComponent<MenuPopUpEffects>().OnEntryAnimation(e_MENUSTATE.DailyBonus));
        }
    }
    public void onDailyBonusClaim()
    {
        // Marking the bonus claimed in PlayerPrefs keeps CheckForDailyBonus from showing it again
        // while the flag stays 1.
        PlayerPrefs.SetInt(DailyBonusScript._dailyBonusClaimed, 1);
        StartCoroutine(_DailyBonus.GetComponent<MenuPopUpEffects>().OnExitAnimation());
        StaticVariables.mMenuState = e_MENUSTATE.Menu;
    }
    /// <summary>
    /// Button names are matched as plain strings per state; a name that the current state doesn't
    /// list, or any click while the state is None or DailyBonus, does nothing.
    /// </summary>
    public void OnButtonClick(string _btnName)
    {
        switch (StaticVariables.mMenuState)
        {
            case e_MENUSTATE.Menu:
                if (_btnName == "Play")
                {
                    StaticVariables.mMenuState = e_MENUSTATE.None;
                    Invoke("OnPlayClick", StaticVariables._fButtonClickAnimationTime);
                }
                else if (_btnName == "Settings")
                {
                    StaticVariables.mMenuState = e_MENUSTATE.None;
                    Invoke("CloseMenuPage", StaticVariables._fButtonClickAnimationTime);
                    // Opening a page is timed after closing the menu: if the delay were 0.2 s,
                    // CloseMenuPage would run at 0.2 s and ShowSettingsPage at 0.7 s, leaving the
                    // menu-out animation time to play.
                    Invoke("ShowSettingsPage", StaticVariables._fButtonClickAnimationTime * 3.5f);
                }
                else if (_btnName == "Store")
                {

                    StaticVariables.mMenuState = e_MENUSTATE.None;
                    Invoke("CloseMenuPage", StaticVariables._fButtonClickAnimationTime);
                    Invoke("ShowStorePage", StaticVariables._fButtonClickAnimationTime * 3.5f);

                }
                else if (_btnName == "MoreGames")
                {
                    // The current state is saved before blocking input, because MoregamesClick
                    // puts it back after the delay and these actions stay on the menu page.
                    mPrevState = StaticVariables.mMenuState;
                    StaticVariables.mMenuState = e_MENUSTATE.None;
                    Invoke("MoregamesClick", StaticVariables._fButtonClickAnimationTime);
                    if (AdsManager.Instance)
                    {
                        AdsManager.Instance.RequestToMoreGames();
                    }
                }
                else if (_btnName == "LeaderBoard")
                {
                    mPrevState = StaticVariables.mMenuState;
                    StaticVariables.mMenuState = e_MENUSTATE.None;
                    Invoke("LeaderBoardClick", StaticVariables._fButtonClickAnimationTime);
                    if (AdsManager.Instance)
                    {
                        AdsManager.Instance.RequestToShowLeaderBoard();
                    }
                }
                else if (_btnName == "Achievements")
                {
                    mPrevState = StaticVariables.mMenuState;
                    StaticVariables.mMenuState = e_MENUSTATE.None;
                    Invoke("AchievementsClick", StaticVariables._fButtonClickAnimationTime);
                    if (AdsManager.Instance)
                    {
                        AdsManager.Instance.RequestToShowAchievements();
                    }
                }
                else if (_btnName == "SignIn")
                {
                    mPrevState = StaticVariables.mMenuState;
                    StaticVariables.mMenuState = e_MENUSTATE.None;
                    Invoke("SigninClick", StaticVariables._fButtonClickAnimationTime);
                    if (AdsManager.Instance)
                    {
                        AdsManager.Instance.RequestToSignInOut();
                    }
                }
                else if (_btnName == StaticVariables._backButtonString)
                {
                    StaticVariables.mMenuState = e_MENUSTATE.None;
                    ShowExitPage();
                }
                break;
            case e_MENUSTATE.Settings:
                if (_btnName == "PROMO")
                {
                    mPrevState = StaticVariables.mMenuState;
                    StaticVariables.mMenuState = e_MENUSTATE.None;
                    Invoke("PromoClick", StaticVariables._fButtonClickAnimationTime);
                }
                else if (_btnName == "Home" || _btnName == StaticVariables._backButtonString)
                {
                    StaticVariables.mMenuState = e_MENUSTATE.None;
                    Invoke("CloseSettingsPage", StaticVariables._fButtonClickAnimationTime);
                    // Returning home runs at twice the delay, after the settings popup's exit
                    // animation has started.
                    Invoke("ShowMenuPage", StaticVariables._fButtonClickAnimationTime * 2);
                }
                else if (_btnName == "MoreGames")
                {
                    mPrevState = StaticVariables.mMenuState;
                    StaticVariables.mMenuState = e_MENUSTATE.None;
                    Invoke("MoregamesClick", StaticVariables._fButtonClickAnimationTime);
                    if (AdsManager.Instance)
                    {
                        AdsManager.Instance.RequestToMoreGames();
                    }
                }
                else if (_btnName == "Sounds")
                {
                    StaticVariables.mMenuState = e_MENUSTATE.None;
                    // Input stays blocked until OnSoundbuttonClick sets the state back to
                    // Settings.
                    Invoke("OnSoundbuttonClick", StaticVariables._fButtonClickAnimationTime);
                }
                break;
            case e_MENUSTATE.Store:
                if (_btnName == "Home" || _btnName == StaticVariables._backButtonString)
                {
                    StaticVariables.mMenuState = e_MENUSTATE.None;
                    Invoke("CloseStorePage", StaticVariables._fButtonClickAnimationTime);
                    Invoke("ShowMenuPage", StaticVariables._fButtonClickAnimationTime * 2);

                }
                else if (_btnName == "MoreGames")
                {
                    mPrevState = StaticVariables.mMenuState;
                    StaticVariables.mMenuState = e_MENUSTATE.None;
                    Invoke("MoregamesClick", StaticVariables._fButtonClickAnimationTime);
                    if (AdsManager.Instance)
                    {
                        AdsManager.Instance.RequestToMoreGames();
                    }
                }
                else if (_btnName == "AllLevels")
                {
                    // The store purchase buttons don't change the menu state, so the store stays
                    // interactive; each button passes its own number to RequestToInApp.
                    if (AdsManager.Instance)
                    {
                        AdsManager.Instance.RequestToInApp(2);
                    }
                }
                else if (_btnName == "AllDogs")
                {
                    if (AdsManager.Instance)
                    {
                        AdsManager.Instance.RequestToInApp(1);
                    }
                }
                else if (_btnName == "AllLevelsAndDogs")
                {

                    if (AdsManager.Instance)
                    {
                        AdsManager.Instance.RequestToInApp(3);
                    }
                }

                break;
            // Input is ignored while the state is DailyBonus; onDailyBonusClaim is the way back to
            // Menu.
            case e_MENUSTATE.DailyBonus:

                break;
            case e_MENUSTATE.Exit:
                if (_btnName == "Exit")
                {
                    StaticVariables.mMenuState = e_MENUSTATE.None;
                    Invoke("OnExitClick", StaticVariables._fButtonClickAnimationTime);
                }
                else if (_btnName == "Play" || _btnName == StaticVariables._backButtonString)
                {
                    StaticVariables.mMenuState = e_MENUSTATE.None;
                    // CloseExitPage sets the state back to Menu itself, so only the delay
                    // separates the click from restored input.
                    Invoke("CloseExitPage", StaticVariables._fButtonClickAnimationTime);
                }
                break;

        }
    }

    /// <summary>
    /// These handlers share one job: putting back the state saved in mPrevState once the click
    /// delay has passed.
    /// </summary>
    void MoregamesClick()
    {
        StaticVariables.mMenuState = mPrevState;
    }
    void LeaderBoardClick()
    {
        StaticVariables.mMenuState = mPrevState;
    }
    void AchievementsClick()
    {
        StaticVariables.mMenuState = mPrevState;
    }
    void SigninClick()
    {
        StaticVariables.mMenuState = mPrevState;
    }
    void PromoClick()
    {
        StaticVariables.mMenuState = mPrevState;
    }
    void SetDataOnStart()
    {
        if (!PlayerPrefs.HasKey(StaticVariables._sUnlockedDogDetails))
        {
            // The eight-character dog string starts with only the first position set;
            // StorePageHandler treats "11111111" as every dog unlocked.
            PlayerPrefs.SetString(StaticVariables._sUnlockedDogDetails, "10000000");
        }
        if (!PlayerPrefs.HasKey(StaticVariables._sUnlockedLevelsDetails))
            PlayerPrefs.SetInt(StaticVariables._sUnlockedLevelsDetails, StaticVariables._iCurrentLevel);
        if (!PlayerPrefs.HasKey(StaticVariables._sDogCapUnlock))
        {
            // Cap, glass and tie unlock strings each start as five zero characters.
            PlayerPrefs.SetString(StaticVariables._sDogCapUnlock, "00000");
        }
        if (!PlayerPrefs.HasKey(StaticVariables._sDogGlassUnlock))
        {
            PlayerPrefs.SetString(StaticVariables._sDogGlassUnlock, "00000");
        }
        if (!PlayerPrefs.HasKey(StaticVariables._sDogTieUnlock))
        {
            PlayerPrefs.SetString(StaticVariables._sDogTieUnlock, "00000");
        }
        if (!PlayerPrefs.HasKey(StaticVariables._sTotalCoins))
        {
            PlayerPrefs.SetInt(StaticVariables._sTotalCoins, 0);
        }
    }

    public void ShowMenuPage()
    {
        // The state stays None here, so clicks remain blocked while the menu animates in; this
        // method sets no interactive state.
        StaticVariables.mMenuState = e_MENUSTATE.None;
        _gMenuPage.SetActive(true);
        _gMenuPageHover.SetActive(true);
        _gMenuPageDogCamera.SetActive(true);
        MenuDogHandler.staticscript_MenuDogHandler.StartMenu();
        MenuUIAnimation.staticscript_menuUIAnim.MenuIn(0.5f);
    }

    void CloseMenuPage()
    {
        MenuUIAnimation.staticscript_menuUIAnim.MenuOut(0.0f);
        MenuDogHandler.staticscript_MenuDogHandler.IniPosi();
        // The hover layer and dog camera are switched off one second later, leaving the menu-out
        // animation time to play while they are still visible.
        Invoke("DisableHoverMenu", 1.0f);
    }
    void DisableHoverMenu()
    {
        _gMenuPageHover.SetActive(false);
        _gMenuPageDogCamera.SetActive(false);
    }
    void OnPlayClick()
    {
        // The target scene name is stored before LoadingScene is loaded, which lets the loading
        // scene know where to go next.
        StaticVariables._sSceneToLoad = "DogSelection";
        SceneManager.LoadScene("LoadingScene");
    }
    public void ChangeToSignOut()
    {
        // The label is the Text on the button's first child, the same object CheckSignin writes
        // to.
        _SignInBtn.transform.GetChild(0).GetComponent<Text>().text = "Sign In";
    }
    public void CheckSignin()
    {
        // The label follows the current Play Games sign-in status, read through Prime31.
        if (Prime31.PlayGameServices.isSignedIn())
        {
            _SignInBtn.transform.GetChild(0).GetComponent<Text>().text = "Sign Out";
        }
        else
        {
            _SignInBtn.transform.GetChild(0).GetComponent<Text>().text = "Sign In";
        }
    }

    void ShowSettingsPage()
    {
        _gSettings.SetActive(true);
        StartCoroutine(_gSettings.GetComponent<MenuPopUpEffects>().OnEntryAnimation(e_MENUSTATE.Settings));
    }
    void CloseSettingsPage()
    {
        StartCoroutine(_gSettings.GetComponent<MenuPopUpEffects>().OnExitAnimation());
    }
    void OnSoundbuttonClick()
    {
        StaticVariables.mMenuState = e_MENUSTATE.Settings;
        SoundManager.Instance.OnSoundButtonClick();

    }

    void ShowStorePage()
    {
        _gStore.SetActive(true);
        StartCoroutine(_gStore.GetComponent<MenuPopUpEffects>().OnEntryAnimation(e_MENUSTATE.Store));
    }
    public void CloseStorePage()
    {
        StartCoroutine(_gStore.GetComponent<MenuPopUpEffects>().OnExitAnimation());
    }
    void ShowExitPage()
    {
        _gExitGame.SetActive(true);
        StartCoroutine(_gExitGame.GetComponent<MenuPopUpEffects>().OnEntryAnimation(e_MENUSTATE.Exit));
    }

    void CloseExitPage()
    {
        StartCoroutine(_gExitGame.GetComponent<MenuPopUpEffects>().OnExitAnimation());
        // Setting Menu straight away re-enables menu input while the exit popup is still animating
        // out.
        StaticVariables.mMenuState = e_MENUSTATE.Menu;
    }
    void OnExitClick()
    {
        StaticVariables.mMenuState = e_MENUSTATE.Menu;
        // The state is reset before quitting.
        Application.Quit();
    }
}
