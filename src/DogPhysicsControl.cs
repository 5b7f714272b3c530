using UnityEngine;

/// <summary>
/// Drives the dog from the on-screen joystick: input and turning in Update, velocity and jump in
/// FixedUpdate, with the rigidbody kinematic outside gameplay.
/// </summary>
public class DogPhysicsControl : MonoBehaviour {
    //Configuration
    [System.Serializable]
    public class MoveSettings{
        public float mf_setForwardVel;					              // How fast Thomas can run.
		[HideInInspector]
		public float mf_forwardVel;
        public float mf_rotateVel = 100;				              // How fast Thomas can turn corners.
        public float mf_jumpVel = 25;					              // How fast Thomas can jump.
        public float mf_distGrounded = 0.1f;                          // Distance to be considered on ground. 
        public LayerMask ground;					                  // Layers considered to be ground.
    }

    [System.Serializable]
    public class PhysicsSettings{	
        public float mf_downwardSpeed = 0.75f;				          // Speed Thomas accelerates when moving downward.
	}

    [System.Serializable]
    public class InputSettings {
        public float mf_inputDelay = 0.1f;				              // Minimum controller or keyboard input for Thomas to move.
        public string FORWARD_AXIS = "Vertical";                      // Input axis for moving forward and back.
        public string TURN_AXIS = "Horizontal";		                  // Input axis for turning.
        public string JUMP_AXIS = "Jump";					          // Input axis for jumping.
    }

    public MoveSettings moveSts = new MoveSettings();                 // The instance of MoveSettings.
    public PhysicsSettings physicsSts = new PhysicsSettings();        // The instance of PhysicsSettings.
    public InputSettings inputSts =  new InputSettings();             // The instance of InputSettings.
	
    private Quaternion targetRotation;                                // Rotation Thomas is aiming for.
    public Quaternion TargetRotation
    {
        get { 
            return targetRotation;
        }
    }
    private Rigidbody mrgdbody_body;                                  // The rigidbody attached to the gameobject.
    private Vector3 mv_velocity = Vector3.zero;                       // The current velocity.

    private float forwardInput, turnInput, jumpInput;

    private WaterTileCollisionDetectionManager mscript_collision;
    private bool _bIsJump = false;

    public float fOffsetPosi;

    /// <summary>
    /// Spawns at the level start point and seeds targetRotation from it, so later turns accumulate
    /// from the spawn heading.
    /// </summary>
    void Start () {
        this.transform.position = LevelData.Instance._stPt.position;
        this.transform.rotation = LevelData.Instance._stPt.rotation;

        mscript_collision = this.gameObject.GetComponent<WaterTileCollisionDetectionManager>();
        targetRotation = transform.rotation;
        if(GetComponent<Rigidbody>()){
            mrgdbody_body = GetComponent<Rigidbody>();
        }else{
            Debug.LogError("Character Needs RigidBody");
        }

        forwardInput = turnInput = jumpInput = 0;
	}

	void Update () {
        // Outside gameplay the body is made kinematic so physics cannot push the dog while menus
        // or pauses are shown; it is switched back on the first gameplay frame.
        if (StaticVariables.mGameState != e_GAME_STATE.GamePlay) {
            if (!mrgdbody_body.isKinematic) {
                mrgdbody_body.isKinematic = true;
            }
            return;
        }

        if (mrgdbody_body.isKinematic)
        {
            mrgdbody_body.isKinematic = false;
        }

        GetInput ();
		Turn ();
	}
	
	void FixedUpdate()
	{

        // Only the state check and the velocity write run here, so the dog keeps no velocity from
        // frames outside gameplay.
        if (StaticVariables.mGameState != e_GAME_STATE.GamePlay)
        {
            return;
        }
        Run ();
        Jump();
        jumpInput = 0;

        //Move Player
        mrgdbody_body.velocity = transform.TransformDirection(mv_velocity);

	}

	// Interpret local player input.
	public void GetInput(){
        // Pulls between 0 and -0.5 are zeroed as a dead zone so a slight backward pull neither
        // moves nor walks the dog back.
        forwardInput = TouchControlsKit.TCKJoystick.Instance.mf_VerticalVal;
        if(forwardInput < 0 && forwardInput >= -0.5f){
            forwardInput = forwardInput * 0;
        }
        if (forwardInput > 0){
            
            moveSts.mf_forwardVel = moveSts.mf_setForwardVel;
            turnInput = TouchControlsKit.TCKJoystick.Instance.mf_HorizontalVal;
        }
        else if(forwardInput < -0.5f){
            moveSts.mf_forwardVel = moveSts.mf_setForwardVel/3;
            AnimationHandler("WalkBack");
            // Turning is mirrored when backing up so the joystick steers the way the dog's rear
            // travels.
            turnInput = TouchControlsKit.TCKJoystick.Instance.mf_HorizontalVal * -1;
        }else{     
            turnInput = TouchControlsKit.TCKJoystick.Instance.mf_HorizontalVal;
        }

        // GetButtonDown is true for one frame only, so the press is kept until the next physics
        // step reads it in FixedUpdate.
        if(TouchControlsKit.TCKInput.GetButtonDown("jumpBtn")){
            jumpInput = 1;
        }

        // Exact comparison: any residual turn input suppresses the Idle animation.
        if(forwardInput == 0 && turnInput == 0)
        {
            AnimationHandler("Idle");
        }
    }

	// Move player based on local player input and forwardSpeed paramiters.
	public void Run(){
        // While an instruction other than ID 1 is showing, forward movement is blocked but turning
        // and jumping still work.
        if (Mathf.Abs(forwardInput) > inputSts.mf_inputDelay && !CheckForInstructionsEnabler())
		{
			// move thomas
			mv_velocity.z = forwardInput * moveSts.mf_forwardVel * Time.deltaTime;
            AnimationHandler("Run");
		}
		else{
            mv_velocity.z = 0;
		}
	}

    private bool CheckForInstructionsEnabler()
    {
        if (StaticVariables._IsInstructionAvailable && StaticVariables._iInstructionID != 1)
        {
            return true;
        }
        else
        {
            return false;
        }
    }
    //
    // ROTATION
    //

    // Rotate player based on local player input and rotateSpeed parameiters.
    public void Turn(){
        // Check if player is on the ground and the input to turn is above the mf_inputDelay. 
        if (Grounded () && Mathf.Abs (turnInput) > inputSts.mf_inputDelay)
		{
			// Turn thomas by mf_rotateVel eveytime the controller or keyboard input is pressed and is recognised by Unity.
			targetRotation *= Quaternion.AngleAxis (moveSts.mf_rotateVel * turnInput * Time.deltaTime, transform.up);
			// Once targetRotation has been calculated move thomas.
			transform.rotation = targetRotation;
		}
	}

    //
    // JUMPING
    //

    // Makes player jump.
    public void Jump(){
        // If Contoller or Keyboard jump button is pressed and player is grounded then add a force of jumpVel in the 'Up' direction of the player.
        if (jumpInput>0 && Grounded()){
            // Jump speed is set directly, not added, so repeated presses on the ground cannot
            // stack height.
            mv_velocity.y = moveSts.mf_jumpVel;
            // Completing instruction 2 by jumping advances the tutorial to instruction 101.
            if (StaticVariables._IsInstructionAvailable && StaticVariables._iInstructionID == 2) { 
                InstructionHandler.Instance.SetInstruction(101);
            }
            AnimationHandler("Jump");
		}
        // If player is grounded and jump is was not pressed and no downward velcoity apply no gravity. 
        else if (jumpInput==0 && Grounded()){
            mv_velocity.y = 0;
		// If player is is mid-air then slowly force player back down.
		}
        else{
			// Subtracted every physics step, so with 0.75 and a 0.02 s step the dog loses 37.5
			// units/s of upward speed per second.
			mv_velocity.y -= physicsSts.mf_downwardSpeed;
		}
	}

	//
	// CHECK IF PLAYER IS GROUNDED
	//
	private bool Grounded() {
        Debug.DrawRay(transform.position, Vector3.down, Color.red);
        Debug.DrawRay(transform.position + fOffsetPosi*transform.forward, Vector3.down, Color.red);
        Debug.DrawRay(transform.position - fOffsetPosi*transform.forward, Vector3.down, Color.red);
        // Drop a raycast that is just slightly larger than the collider and is set to only collide with collders on the ground layer.
        return Physics.Raycast(transform.position + fOffsetPosi * transform.forward, Vector3.down, moveSts.mf_distGrounded, moveSts.ground) 
            || Physics.Raycast(transform.position, Vector3.down, moveSts.mf_distGrounded, moveSts.ground) 
            || Physics.Raycast(transform.position - fOffsetPosi * transform.forward, Vector3.down, moveSts.mf_distGrounded, moveSts.ground)
            ||mscript_collision.mb_bodyCollide;
    }

    

    /// <summary>
    /// Unknown action names are ignored; forwardInput is passed along as the animator's speed
    /// value.
    /// </summary>
    public void AnimationHandler(string _action)
    {
        switch (_action)
        {
            case "Run":
                AnimatorHandler.staticscript_animHandler.AnimationState(e_DOG_ANIMATION_TYPE.Run, forwardInput);
                break;
            case "Idle":
                AnimatorHandler.staticscript_animHandler.AnimationState(e_DOG_ANIMATION_TYPE.Idle, forwardInput);
                break;
            case "Jump":
                AnimatorHandler.staticscript_animHandler.AnimationState(e_DOG_ANIMATION_TYPE.Jump, forwardInput);
                break;
            case "WalkBack":
                AnimatorHandler.staticscript_animHandler.AnimationState(e_DOG_ANIMATION_TYPE.Walk_Back, forwardInput);
                break;
        }
    }
} 
