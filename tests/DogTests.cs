/*
 * Tests that steer the dog and the hints through the shared TCKJoystick values and TCKInput
 * presses, with time advanced by Host.Run. They check the dog's transform, the animation state in
 * StaticVariables and in the Animator, the hint panels and texts, the stored instruction id and
 * PlayerPrefs.
 */
using TouchControlsKit;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class DogTests
{
	// The level in play, the mission panel closed.
	static void Play(int stage, string scene)
	{
		Game.StartLevel(stage, scene);
		Game.Send("UIHandler", "OnButtonClick", "Resume");
	}

	static Transform StartRiver()
	{
		Play(1, "RiverSide_FreeRoam");
		return Game.Find("Dog(Clone)").transform;
	}

	static void Hint(int id) => Game.Send("InstructionHandler", "SetInstruction", id);

	[Fact]
	public void DogControl_JoystickRunsWalksBackTurnsJumpsAndHintsGateRunning()
	{
		Transform dog = StartRiver();
		TCKJoystick stick = TCKJoystick.Instance;
		stick.mf_VerticalVal = 1;
		// Timing starts 0.1 s after the stick is set. 3 units in the next 0.5 s is 6 units a
		// second forward; the backward check, 1 unit in 0.5 s, is 2 units a second.
		Host.Run(0.1f);
		float z = dog.position.z;
		Host.Run(0.5f);
		Assert.Equal(z + 3f, dog.position.z, 2);
		Assert.Equal(e_DOG_ANIMATION_TYPE.Run, StaticVariables.mDogAnimationType);
		Assert.Equal((int)e_DOG_ANIMATION_TYPE.Run, dog.GetComponent<Animator>().GetInteger("AnimType"));

		stick.mf_VerticalVal = -1;
		Host.Run(0.1f);
		z = dog.position.z;
		Host.Run(0.5f);
		Assert.Equal(z - 1f, dog.position.z, 2);
		Assert.Equal(e_DOG_ANIMATION_TYPE.Walk_Back, StaticVariables.mDogAnimationType);

		stick.mf_VerticalVal = 0;
		stick.mf_HorizontalVal = 1;
		Host.Run(0.2f);
		// With the stick fully right the dog turns 20 degrees in 0.2 s, which is 100 degrees a
		// second.
		Assert.Equal(20f, dog.eulerAngles.y, 1);

		stick.mf_HorizontalVal = 0;
		TCKInput.Press("jumpBtn");
		// The jump lifts the dog above 1 within 0.2 s and brings it back to exactly y = 0 by 1.7
		// s.
		Host.Run(0.2f);
		Assert.True(dog.position.y > 1f);
		Host.Run(1.5f);
		Assert.Equal(0f, dog.position.y);

		// Hint 2 blocks running: the stick is forward yet z does not change. A jump press then
		// moves the instruction on to 101 with its pause text, and Hint 1 lets the dog run again.
		Hint(2);
		z = dog.position.z;
		stick.mf_VerticalVal = 1;
		Host.Run(0.2f);
		Assert.Equal(z, dog.position.z);
		TCKInput.Press("jumpBtn");
		Host.Run(0.1f);
		Assert.Equal(101, StaticVariables._iInstructionID);
		Assert.Equal("* Press to pause the game and check for remaining targets.", Game.Text("HintText2"));
		Hint(1);
		Host.Run(0.2f);
		Assert.True(dog.position.z > z + 1f);
	}

	[Fact]
	public void DogPhysicsControl_DeadZoneMirroredBackTurnAndJumpOnlyWhenGrounded()
	{
		Transform dog = StartRiver();
		TCKJoystick stick = TCKJoystick.Instance;
		stick.mf_VerticalVal = 1;
		Host.Run(0.1f);
		// Pulls of -0.5 and -0.3 leave the dog still and Idle, so backing up needs a pull beyond
		// -0.5. Each pull gets 0.04 s to settle before the position is taken.
		foreach (float pull in new[] { -0.5f, -0.3f })
		{
			stick.mf_VerticalVal = pull;
			Host.Run(0.04f);
			Vector3 at = dog.position;
			Host.Run(0.2f);
			Assert.Equal(at, dog.position);
			Assert.Equal(e_DOG_ANIMATION_TYPE.Idle, StaticVariables.mDogAnimationType);
		}

		stick.mf_VerticalVal = -1;
		stick.mf_HorizontalVal = 1;
		Host.Run(0.2f);
		// Back and right together give 340 degrees, the mirror of the forward turn's 20.
		Assert.Equal(340f, dog.eulerAngles.y, 1);

		stick.mf_VerticalVal = 0;
		stick.mf_HorizontalVal = 0;
		// The second press comes 0.3 s into the first jump. Landing by 1.5 s shows that it did not
		// start a new jump in the air.
		TCKInput.Press("jumpBtn");
		Host.Run(0.3f);
		TCKInput.Press("jumpBtn");
		Host.Run(1.2f);
		Assert.Equal(0f, dog.position.y);
	}

	[Fact]
	public void Hints_SetInstructionShowsPanelTextHandPictureAnd100EndsThem()
	{
		StartRiver();
		Hint(1);
		Assert.True(Game.Active("HintPanel1") && Game.Active("JoyStickHand"));
		Assert.Equal("* Move JoyStick To move player.", Game.Text("HintText1"));
		Assert.False(Game.Active("HintPicture"));

		Hint(201);
		Assert.False(Game.Active("HintPanel1") || Game.Active("JoyStickHand"));
		Assert.True(Game.Active("HintPanel2") && Game.Active("HintFade"));
		Assert.Equal("* Swipe GREEN colored Ball and make Dog to Catch.", Game.Text("HintText2"));
		Assert.Equal("Hint0", Game.Find("HintPicture").GetComponent<Image>().sprite.name);
		Assert.Equal(201, StaticVariables._iInstructionID);

		Game.Send("UIHandler", "OnButtonClick", "Pause");
		// Id 100 ends hints even while paused: every hint object goes, hints are marked
		// unavailable and the state returns to GamePlay.
		Hint(100);
		Assert.False(Game.Active("HintPanel2") || Game.Active("HintFade") || Game.Active("HintPicture"));
		Assert.False(StaticVariables._IsInstructionAvailable);
		Assert.Equal(e_GAME_STATE.GamePlay, StaticVariables.mGameState);
	}

	[Fact]
	public void InstructionHandler_SpecialCasesPrefsAndUnknownId()
	{
		StartRiver();
		Hint(302);
		Assert.Equal(301, StaticVariables._iInstructionID);
		Assert.Equal("Hint3", Game.Find("HintPicture").GetComponent<Image>().sprite.name);

		Hint(403);
		Assert.True(Game.Active("HintPanel2") && Game.Active("HintFade"));
		Assert.False(Game.Active("HintPicture"));
		Assert.Equal(403, StaticVariables._iInstructionID);

		// Each id sets a PlayerPrefs key named after its first digit, except 411, which keeps the
		// whole number.
		foreach ((int id, int suffix) in new[] { (104, 1), (202, 2), (302, 3), (403, 4), (411, 411), (702, 7), (801, 8), (901, 9) })
		{
			Hint(id);
			Assert.Equal(1, PlayerPrefs.GetInt("Instruction" + suffix));
		}

		Hint(5);
		Assert.False(Game.Active("HintPanel2") || Game.Active("HintPicture") || Game.Active("MissionBtnHand"));
		Assert.Equal(901, StaticVariables._iInstructionID);
		Assert.True(StaticVariables._IsInstructionAvailable);
	}

	[Fact]
	public void Watcher_TurnsAwayAndBackAndMovingWhileWatchedFailsTheLevel()
	{
		Play(8, "RuralScene_Zenraro");
		Transform watcher = Game.Find("Watcher").transform;
		TCKJoystick.Instance.mf_VerticalVal = 1;
		// While the watcher is at 0 degrees the dog may run for 2.5 s. After 5 s standing it is at
		// 180, and 0.1 s of running then fails the level; the watcher returns to 0 some 4.6 s
		// later.
		Host.Run(2.5f);
		Assert.Equal(0f, watcher.localEulerAngles.y, 1);
		Assert.Equal(e_GAME_STATE.GamePlay, StaticVariables.mGameState);

		TCKJoystick.Instance.mf_VerticalVal = 0;
		Host.Run(5f);
		Assert.Equal(180f, watcher.localEulerAngles.y, 1);
		Assert.Equal(e_GAME_STATE.GamePlay, StaticVariables.mGameState);

		TCKJoystick.Instance.mf_VerticalVal = 1;
		Host.Run(0.1f);
		Assert.Equal(e_GAME_STATE.LevelFailed, StaticVariables.mGameState);
		Assert.True(Game.Active("LevelFailedPanel"));
		Host.Run(4.6f);
		Assert.Equal(0f, watcher.localEulerAngles.y, 1);
	}
}
