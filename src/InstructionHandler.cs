/*
 * Shows in-game tutorial hints. SetInstruction first hides both text panels, every pointer hand
 * and the hint image. Its switch then turns on the pieces for one hint ID and writes that ID and
 * an availability flag into StaticVariables for other code to read. ID 100 instead calls
 * DisableInstructions, which re-enables both control buttons, hides the fade overlay and panels,
 * clears the shared ID and flag, and sets the game state to GamePlay. Some hints also store a
 * PlayerPrefs flag. Other scripts reach the handler through the static Instance, so a single
 * active handler is expected.
 */
using UnityEngine;

/// <summary>
/// Values match the SetInstruction cases for the joystick and jump hints, which use Panel1.
/// </summary>
public enum e_INS_LAWN_ID{
	move = 1,
	jump 	= 2
}

/// <summary>
/// Values match SetInstruction cases 101 to 104, the Panel2 hints that point at HUD buttons.
/// </summary>
public enum e_INS_LAWN_L2_ID{
	scoreInfo = 101,
	timeInfo = 102,
	scoreCount = 103,
	missionInfo=104
}


public class InstructionHandler : MonoBehaviour {
	/// <summary>
	/// Set in Awake and OnEnable and cleared in OnDisable, so it is null while this component is
	/// disabled.
	/// </summary>
	public static InstructionHandler Instance;
	public GameObject _JoyStickBtn,_JumpBtn;
	/// <summary>
	/// Pointer hands, one per hint target; SetInstruction hides all of them before showing at most
	/// one.
	/// </summary>
	public GameObject _JoyStickHand,_JumpHand,_EatBtnHand,_PauseBtnHand,_ScoreBtnHand,_TimerBtnHnd,_MissionBtnHand;
	public GameObject _Panel1,_Panel2;
	public GameObject _FadeImg;

	[Header("Panel :")]
	public UnityEngine.UI.Text _Panel1Ins ;
	public UnityEngine.UI.Text _Panel2Ins ;
	/// <summary>
	/// Indexed by the image hints. The cases read indices 0 to 7, 9 and 10, so the array needs at
	/// least 11 entries.
	/// </summary>
	public	Sprite[] _InsSpr;
	public UnityEngine.UI.Image _InsImg;

	// Use this for initialization
	void Awake () {
		Instance=this;
	}

	#region DataRelatedFrom Iteract instance.

	void OnEnable(){
		// Only fills an empty slot, so re-enabling does not replace a handler that registered in
		// the meantime.
		if(Instance == null)
		{
			Instance = this;
		}
	}

	void OnDisable(){
		
		// Clears the slot when this handler is disabled, whatever object the slot points to.
		if(Instance) {
			Instance = null;
		}
	}
	#endregion

	#region IN GAME INSTRUCTION TUTORIALS : With States.
	
	/// <summary>
	/// Every call starts from a blank state, so hints never stack and the switch then shows one.
	/// _FadeImg, _JoyStickBtn and _JumpBtn are not reset here, so they keep whatever the previous
	/// hint or DisableInstructions left. An ID with no case leaves everything hidden and the shared
	/// ID unchanged.
	/// </summary>
	public void SetInstruction(int insID){
		Debug.Log (insID);
		_Panel1Ins.text = string.Empty;
		_Panel2Ins.text = string.Empty;

		_Panel1.SetActive(false);
		_Panel2.SetActive(false);
		
		_JoyStickHand.SetActive(false);
		_JumpHand.SetActive(false);
		_EatBtnHand.SetActive(false);
		_PauseBtnHand.SetActive(false);
		_ScoreBtnHand.SetActive(false);
		_TimerBtnHnd.SetActive(false);
		_MissionBtnHand.SetActive(false);
		_InsImg.gameObject.SetActive(false);

		// Case 100 ends tutorial mode; every other case sets _iInstructionID and
		// _IsInstructionAvailable so other code can tell a hint is showing.
		switch(insID){
		case 100://-------DISABLE IN GAME INSTRUCTION CONTROL----------
			
			DisableInstructions();
			
			break;//-------DEFAULT -> Nothing to Show-----------------

		// Only the joystick is enabled and jump is hidden, so the player can only move while this
		// hint shows.
		case 1://--------JOYSTICK-------------

			_JoyStickHand.SetActive(true);

			StaticVariables._iInstructionID=1;
			StaticVariables._IsInstructionAvailable=true;

			_JoyStickBtn.SetActive(true);
			_JumpBtn.SetActive(false);

			_Panel1Ins.text="* Move JoyStick To move player.";
			_Panel1.SetActive(true);
			
			break;
		// Both control buttons are enabled here, so from hint 2 on the player has both movement
		// and jump.
		case 2://-------JUMP------------------------

			_JumpHand.SetActive(true);

			StaticVariables._iInstructionID=2;
			StaticVariables._IsInstructionAvailable=true;

			_JoyStickBtn.SetActive(true);
			_JumpBtn.SetActive(true);

			_Panel1.SetActive(true);
			_Panel1Ins.text="* Tap to make Dog Jump.";

			break;
		case 101://-------GAME PLAY Instructions Start:---------
			_Panel2.SetActive(true);
			_Panel2Ins.text="* Press to pause the game and check for remaining targets.";
			
			_PauseBtnHand.SetActive(true);
			
			StaticVariables._iInstructionID=101;
			StaticVariables._IsInstructionAvailable=true;
			
			break;//--------PAUSE :------------------------
		case 102://--------TIMER :------------------------
			_Panel2.SetActive(true);
			_Panel2Ins.text="* Displays time to complete level.";
			
			_TimerBtnHnd.SetActive(true);
			
			StaticVariables._iInstructionID=102;StaticVariables._IsInstructionAvailable=true;
			
			break;
		case 103://--------SCORE :------------------------
			_Panel2.SetActive(true);
			_Panel2Ins.text="*Indicates score valued gained in level.";
			
			_ScoreBtnHand.SetActive(true);
			
			StaticVariables._iInstructionID=103;StaticVariables._IsInstructionAvailable=true;
			
			break;	
		case 104://--------MISSION :----------------------
			_Panel2.SetActive(true);
			_Panel2Ins.text="* Maps will helps to find out TARGETS for Levels.";
			
			_MissionBtnHand.SetActive(true);
			
			StaticVariables._iInstructionID=104;
			StaticVariables._IsInstructionAvailable=true;
			
			// The key is _sInstruction plus a suffix number, and a stored 1 marks that tutorial
			// group as seen; the suffixes here are 1, 2, 3, 4, 411, 7, 8 and 9.
			PlayerPrefs.SetInt(StaticVariables._sInstruction+1,1);
			
			break;//-------GAME PLAY Instructions End :---------
		
		// The image hints from here on switch on the fade overlay and show a sprite from _InsSpr
		// next to the Panel2 text.
		case 201://-------World 2 : LEVEL 1I(BALL THROW) :---------LEVEL :1
			_FadeImg.SetActive(true);
			_Panel2.SetActive(true);
			_InsImg.gameObject.SetActive(true);
			_InsImg.sprite=_InsSpr[0];
			_Panel2Ins.text="* Swipe GREEN colored Ball and make Dog to Catch.";
			
			StaticVariables._iInstructionID=201;StaticVariables._IsInstructionAvailable=true;
			
			break;//-------World 2 : LEVEL 1II(BALL THROW) :---------
		case 202:
			_FadeImg.SetActive(true);
			_Panel2.SetActive(true);
			_InsImg.gameObject.SetActive(true);
			_InsImg.sprite=_InsSpr[1];
			_Panel2Ins.text="* Avoid Stones and Tin Cans which will hurt Dogs";
			
			StaticVariables._iInstructionID=202;StaticVariables._IsInstructionAvailable=true;
			
			PlayerPrefs.SetInt(StaticVariables._sInstruction+2,1);
			//-------World 2 : LEVEL 2 (TRAMPOLINE) :---------LEVEL :3
			break;
		case 301:
			_FadeImg.SetActive(true);
			_Panel2.SetActive(true);
			_InsImg.gameObject.SetActive(true);
			_InsImg.sprite=_InsSpr[2];
			_Panel2Ins.text="* Touch and Move Trampoline, And Escape Dog from falling on Ground and get Hurt.";
			
			StaticVariables._iInstructionID=301;StaticVariables._IsInstructionAvailable=true;
			
			break;
		case 302:
			_FadeImg.SetActive(true);
			_Panel2.SetActive(true);
			_InsImg.gameObject.SetActive(true);
			_InsImg.sprite=_InsSpr[3];
			_Panel2Ins.text="* Make PERFECT jump by jumping in the middle of Trampoline.";
			
			StaticVariables._iInstructionID=301;StaticVariables._IsInstructionAvailable=true;
			
			PlayerPrefs.SetInt(StaticVariables._sInstruction+3,1);
			
			break;
		case 401:
			_FadeImg.SetActive(true);
			_Panel2.SetActive(true);
			_InsImg.gameObject.SetActive(true);
			_InsImg.sprite=_InsSpr[4];
			_Panel2Ins.text="* Tap on the Screen to make Dog to Jump.";
			
			StaticVariables._iInstructionID=401;StaticVariables._IsInstructionAvailable=true;
			
			break;
		case 402:
			_FadeImg.SetActive(true);
			_Panel2.SetActive(true);
			_InsImg.gameObject.SetActive(true);
			_InsImg.sprite=_InsSpr[5];
			_Panel2Ins.text="* Touch and Hold to make Dogs to Jump High.";
			
			StaticVariables._iInstructionID=402;
			StaticVariables._IsInstructionAvailable=true;
			
			break;
		// This hint shows the fade and text only; _InsImg stays hidden from the reset at the top.
		case 403:
			_FadeImg.SetActive(true);
			_Panel2.SetActive(true);
			_Panel2Ins.text="* Make Continuous Jumps will help to increase your Score.";
			
			StaticVariables._iInstructionID=403;
			StaticVariables._IsInstructionAvailable=true;
			
			PlayerPrefs.SetInt(StaticVariables._sInstruction+4,1);
			break;
		// Reuses sprite 5 and the text of case 402, but records its own ID and stores its own seen
		// flag.
		case 411:
			_FadeImg.SetActive(true);
			_Panel2.SetActive(true);
			_InsImg.gameObject.SetActive(true);
			_InsImg.sprite=_InsSpr[5];
			_Panel2Ins.text="* Touch and Hold to make Dogs to Jump High.";
			
			StaticVariables._iInstructionID=411;
			StaticVariables._IsInstructionAvailable=true;
			
			PlayerPrefs.SetInt(StaticVariables._sInstruction+411,1);
			
			break;
		case 701:
			_FadeImg.SetActive(true);
			_Panel2.SetActive(true);
			_InsImg.gameObject.SetActive(true);
			_InsImg.sprite=_InsSpr[6];
			_Panel2Ins.text="* Swipe Up to make Dog to Jump.";
			
			StaticVariables._iInstructionID=701;
			StaticVariables._IsInstructionAvailable=true;
			
			break;
		case 702:
			_FadeImg.SetActive(true);
			_Panel2.SetActive(true);
			_InsImg.gameObject.SetActive(true);
			_InsImg.sprite=_InsSpr[7];
			_Panel2Ins.text="* Rotate Device to avoid colliding Dog with Obstacles.";
			
			StaticVariables._iInstructionID=702;
			StaticVariables._IsInstructionAvailable=true;
			
			PlayerPrefs.SetInt(StaticVariables._sInstruction+7,1);
			break;
		case 801:
			_FadeImg.SetActive(true);
			_Panel2.SetActive(true);
			_InsImg.gameObject.SetActive(true);
			_InsImg.sprite=_InsSpr[9];
			_Panel2Ins.text="* Arrow indicates Crates will be moving.";
			
			StaticVariables._iInstructionID=801;
			StaticVariables._IsInstructionAvailable=true;
			
			PlayerPrefs.SetInt(StaticVariables._sInstruction+8,1);
			break;
		case 901:
			_FadeImg.SetActive(true);
			_Panel2.SetActive(true);
			_InsImg.gameObject.SetActive(true);
			_InsImg.sprite=_InsSpr[10];
			_Panel2Ins.text="* Jump on Switch Crate to make Other Crates to move.";
			
			StaticVariables._iInstructionID=901;
			StaticVariables._IsInstructionAvailable=true;
			
			PlayerPrefs.SetInt(StaticVariables._sInstruction+9,1);
			break;
		}
	}

	//----------OTHER FUNCTION----------
	
	void DisableInstructions()
	{
		// Turns back on the buttons that hints 1 and 2 may have hidden; the check skips the call
		// when a button is already active in the hierarchy.
		if(!_JoyStickBtn.activeInHierarchy)
			_JoyStickBtn.SetActive(true);
		if(!_JumpBtn.activeInHierarchy)
			_JumpBtn.SetActive(true);

		// Returning to GamePlay lets checks that require that state, such as
		// LevelData.CheckForLevelComplete, pass again.
		StaticVariables.mGameState=e_GAME_STATE.GamePlay;

		_FadeImg.SetActive(false);

		_Panel1.SetActive(false);
		_Panel2.SetActive(false);
		_InsImg.gameObject.SetActive(false);

		// Zero together with a false flag marks that no hint is showing.
		StaticVariables._iInstructionID=0;
		StaticVariables._IsInstructionAvailable=false;
		
	}
	#endregion
}
