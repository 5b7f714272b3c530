/*
 * Keeps the store popup's unlock buttons and coin-pack labels in step with saved progress,
 * refreshing both each time the popup is enabled. Unlock buttons are hidden once PlayerPrefs shows
 * their content fully unlocked. CheckForButtonEnable re-runs that check and then sends the player
 * back from the store. The way back depends on the scene the store was opened from: the menu page,
 * level selection or gameplay.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Security.Cryptography;
using Prime31;
using System.Text;
using UnityEngine.SceneManagement;
using Debug = UnityEngine.Debug;

public class StorePageHandler : MonoBehaviour
{
    public static StorePageHandler Instance;

    public Text txt_AllLevelsCost;
    public Text txt_AllCatsCost;
    public Text txt_AllLevelsAndCatsCost;

    public Text txt_AllPack1Cost;
    public Text txt_AllPack2Cost;
    public Text txt_AllPack3Cost;
    public Text txt_AllPack4Cost;
    public Text txt_AllPack5Cost;
    public Text txt_AllPack6Cost;

    public GameObject btn_LvlUnlock;
    public GameObject btn_CatUnlock;
    public GameObject btn_LvlCatUnlock;

    public Text _Shop1Count;
    public Text _Shop2Count;
    public Text _Shop3Count;
    public Text _Shop4Count;
    public Text _Shop5Count;
    public Text _Shop6Count;

    void Awake()
    {
        Instance = this;
    }
    void OnEnable()
    {
        if (Instance == null)
        {
            Instance = this;
        }
        // Refreshing in OnEnable picks up unlocks made since the store was last shown.
        SetCostForButtons();
        SetCoinCount();
    }
    void OnDisable()
    {
        if (Instance)
        {
            Instance = null;
        }
    }
    void SetCostForButtons()
    {
        CheckForButtonsNew();
    }

    /// <summary>
    /// The checks only hide buttons and never show them again, so a button stays hidden for the
    /// rest of this popup's lifetime once hidden.
    /// </summary>
    void CheckForButtonsNew()
    {
        bool isAllLevelsUnlocked = false;
        bool isCatsUnlocked = false;

        // Levels count as all unlocked when the stored count reaches or passes _iTotalLevel.
        if (PlayerPrefs.GetInt(StaticVariables._sUnlockedLevelsDetails) >= StaticVariables._iTotalLevel)
        {
            isAllLevelsUnlocked = true;
            if (btn_LvlUnlock)
            {
                btn_LvlUnlock.SetActive(false);
            }
        }
        // Dogs count as all unlocked only when the string is exactly eight '1' characters.
        if (PlayerPrefs.GetString(StaticVariables._sUnlockedDogDetails) == "11111111")
        {
            isCatsUnlocked = true;
            if (btn_CatUnlock)
            {
                btn_CatUnlock.SetActive(false);
            }
        }
        // The combined button is hidden only when both single unlocks are complete.
        if (isAllLevelsUnlocked && isCatsUnlocked)
        {
            if (btn_LvlCatUnlock)
            {
                btn_LvlCatUnlock.SetActive(false);
            }
        }
    }
    public void CheckForButtonEnable()
    {
        CheckForButtonsNew();
        // The return path is picked by the current scene state, and any other state only refreshes
        // the buttons.
        if (StaticVariables.mCurrentScene == e_SCENE_STATE.Menu)
        {
            // In the menu scene the store popup is closed and the menu page reopened straight
            // away, with no click-animation delay.
            MenuPageHandler.Instance.CloseStorePage();
            MenuPageHandler.Instance.ShowMenuPage();
        }
        else if (StaticVariables.mCurrentScene == e_SCENE_STATE.LevelSelection)
        {
            // The other scenes reuse their own "Back" button handling to leave the store.
            LevelSelectionManager.Instance.OnButtonClick("Back");
        }
        else if (StaticVariables.mCurrentScene == e_SCENE_STATE.Gameplay)
        {
            UIHandler.Instance.OnButtonClick("Back");
        }
    }
    void SetCoinCount()
    {
        // Each label is optional and is only written when assigned; concatenating with "" turns
        // the coin value into text.
        if (_Shop1Count)
        {
            _Shop1Count.text = "" + StaticVariables._iShop1Coin;
        }
        if (_Shop2Count)
        {
            _Shop2Count.text = "" + StaticVariables._iShop2Coin;
        }
        if (_Shop3Count)
        {
            _Shop3Count.text = "" + StaticVariables._iShop3Coin;
        }
        if (_Shop4Count)
        {
            _Shop4Count.text = "" + StaticVariables._iShop4Coin;
        }
        if (_Shop5Count)
        {
            _Shop5Count.text = "" + StaticVariables._iShop5Coin;
        }
        if (_Shop6Count)
        {
            _Shop6Count.text = "" + StaticVariables._iShop6Coin;
        }
    }
}
