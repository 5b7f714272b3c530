/// <summary>
/// Game-wide state and settings shared across scenes, and the PlayerPrefs keys.
/// </summary>
public static class StaticVariables{

	//-----STATES-----//
	public static e_MENUSTATE mMenuState = e_MENUSTATE.None;
	/// <summary>
	/// The scene state starts at Menu, matching Program loading MenuScene first.
	/// </summary>
	public static e_SCENE_STATE mCurrentScene = e_SCENE_STATE.Menu;
	public static e_GAME_STATE mGameState = e_GAME_STATE.GamePlay;
	public static e_DOG_ANIMATION_TYPE mDogAnimationType = e_DOG_ANIMATION_TYPE.Idle;

	//-----SETTINGS-----//
	public static float _fButtonClickAnimationTime = 0.2f;
	public static string _backButtonString = "Escape";
	/// <summary>
	/// Number of stages. StarData builds 60 entries from it, and the lists in Scenes.Stages
	/// together hold stages 1 to 60, so changing this needs matching lists.
	/// </summary>
	public static int _iTotalLevel = 60;

	//-----SELECTION-----//
	public static int _iCurrentLevel = 1;
	/// <summary>
	/// Selection starts at stage 1 and dog 1, since stages are counted from 1, as in the map's
	/// "Stage 1" text.
	/// </summary>
	public static int _iCurrentDog = 1;
	public static int _iHighLightLevel = 0;
	public static int _iLevelSelectionCount = 0;
	public static int _iDogSelectionCount = 0;
	/// <summary>
	/// Defaults to MenuScene, a name that Scenes.Register registers.
	/// </summary>
	public static string _sSceneToLoad = "MenuScene";
	public static bool isContentShare = false;

	//-----GAMEPLAY-----//
	public static float _fTimerForLevels = 0f;
	public static bool _bIsTimerBasedGamePlay = false;
	public static bool _bIsBonusBoneCollectionLevel = false;
	public static bool _bIsHitAllBallGamePlay = false;
	public static bool _bIsShowBallCount = false;
	public static bool _bIsShowScore = true;
	public static bool _bIsTCKInputControllerHide = false;
	public static bool _IsInstructionAvailable = false;
	public static int _iInstructionID = 0;

	//-----OBJECT WAITING TIMES (seconds)-----//
	public static float _fRotatingObjWaitingTime = 60f;
	public static float _fSwipeWaitingTime = 45f;
	public static float _fWashingMachineWaitingTime = 90f;

	//-----SHOP COIN PACKS-----//
	public static int _iShop1Coin = 100;
	public static int _iShop2Coin = 250;
	public static int _iShop3Coin = 500;
	public static int _iShop4Coin = 1000;
	public static int _iShop5Coin = 2500;
	public static int _iShop6Coin = 5000;

	//-----PREF KEYS-----//
	public const string _sUnlockedLevelsDetails = "UnlockedLevels";
	public const string _sUnlockedDogDetails = "UnlockedDogs";
	public const string _sStarsInLevel = "StarsInLevel";
	public const string _sTotalCoins = "TotalCoins";
	public const string _sDogCapUnlock = "DogCapUnlock";
	public const string _sDogGlassUnlock = "DogGlassUnlock";
	public const string _sDogTieUnlock = "DogTieUnlock";
	public const string _sInstruction = "Instruction";
	public const string _sDailyBonusDate = "DailyBonusDate";
	public const string _sSwipeBallCount = "SwipeBallCount";
	public const string _sBonesCollectCount = "BonesCollectCount";
	public const string _sBarrelCollectCount = "BarrelCollectCount";
	public const string _sHurdleJumpCount = "HurdleJumpCount";
	public const string _sRingsJumpCount = "RingsJumpCount";
}
