/// <summary>
/// The game's shared enums and the pref-key holders GameEnums and gameConfigs.
/// </summary>
public enum e_OBJECT_TYPE{
	none,
	Bag,
	Ball,
	Barrel,
	Barricade,
	BathTub,
	BiCycles,
	Books,
	Box,
	Bricks,
	Chair,
	ChipsPack,
	Computer,
	Cone,
	Crates,
	CreamBox,
	Cup,
	Dustbin,
	Flower,
	FlowerPot,
	FoodBowl,
	HayStack,
	Light,
	MailBox,
	MilkBowl,
	OutSide_FlowerPot,
	OutSide_MudPot,
	Outside_Pot,
	Pillows,
	PlantPot,
	Pot,
	Pumpkin,
	Remote,
	RotatingWheel,
	ScratchPole,
	SoccerBall,
	Speakers,
	SwimmingTube,
	TV,
	Teapot,
	Vessels,
	WAshingMachine,
	WineGlass
}

// None drops every menu click; the other values name the page that takes clicks.
public enum e_MENUSTATE{
	None,
	Menu,
	Settings,
	Store,
	DailyBonus,
	Exit,
	LevelSelection,
	DogSelection
}

public enum e_SCENE_STATE{
	Menu,
	Loading,
	LevelSelection,
	Gameplay
}

public enum e_GAME_STATE{
	GamePlay,
	Pause,
	LevelComplete,
	LevelFailed
}

// The dog Animator's "AnimType" int is the value of this enum.
public enum e_DOG_ANIMATION_TYPE{
	Idle,
	Run,
	Walk_Back,
	Jump,
	Eat
}

public enum e_CharaterBehaviourType{
	StaticBehaviour,
	DynamicBehaviour,
	SittingBehaviour
}

// The ad placement asked for; its name is passed to the ad network.
public enum ADS_STATE{
	MENU_PAGE
}

public class GameEnums{
	// Pref keys holding "true" or "false".
	public const string Rateme = "Rateme";
	public const string Shareme = "Shareme";
}

public class gameConfigs{
	// Pref key set to "true" once the no-ads purchase is granted.
	public const string NoAdsDone = "NoAdsDone";
}
