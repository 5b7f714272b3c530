/*
 * Tags a scene object with its e_OBJECT_TYPE and derives per-type values from it: the score for
 * hitting it, a mass, and a waiting countdown. EnableWaitingTimer schedules EnableAfterDelay one
 * second later, which sets the countdown length by type and raises _bWaitingTimerEnabled. Update
 * then lowers _fWaitingTime each frame until it reaches zero and clears the flag.
 */
using UnityEngine;


public class ObjectID : MonoBehaviour {


	public e_OBJECT_TYPE 			mObjectType;


	public GameObject 				mg_Particle ; //to show on-collide with ball or touch
	public bool 					mb_IsCollided;
	public GameObject[] _childrenObjects;
	[HideInInspector]
	public bool _bWaitingTimerEnabled;
	[HideInInspector]
	public float _fWaitingTime = 75f;

	/// <summary>
	/// Disables the Collider on each entry of _childrenObjects. Every entry must carry a Collider,
	/// because GetComponent returns null otherwise and the access fails.
	/// </summary>
	void DestroyRigidBodiesForAllChild()
	{
		foreach (GameObject o in _childrenObjects) {
			o.GetComponent<Collider> ().enabled = false;
		}
	}

	public float getMassBasedOnObjectType(){
		// Every type yields 1.0, as the FlowerPot case sets the same value as the default.
		float massValue = 1.0f;
		switch (mObjectType) {
		case e_OBJECT_TYPE.FlowerPot:
			massValue = 1;
			break;
		}
		return massValue;
	}

	public int getScoreForObjectType()
	{
		// Unlisted types keep 0, as do BathTub, Light and MilkBowl. For example, a Teapot scores
		// 450 and a FlowerPot or OutSide_FlowerPot scores 50.
		int score = 0;
		switch (mObjectType)
		{
		case e_OBJECT_TYPE.BathTub:
			break;
		case e_OBJECT_TYPE.Books:
			score = 10;
			break;
		case e_OBJECT_TYPE.Teapot:
			score = 450;
			break;
		case e_OBJECT_TYPE.Bag:
			score = 15;
			break;
		case e_OBJECT_TYPE.Chair:
			score = 35;
			break;
		case e_OBJECT_TYPE.Computer:
			score = 50;
			break;
		case e_OBJECT_TYPE.FlowerPot:
		case e_OBJECT_TYPE.OutSide_FlowerPot:
			score = 50;
			break;
		case e_OBJECT_TYPE.FoodBowl:
			score = 300;
			break;
		case e_OBJECT_TYPE.Light:
			break;
		case e_OBJECT_TYPE.MilkBowl:
			break;
		case e_OBJECT_TYPE.Pillows:
			score = 15;
			break;
		case e_OBJECT_TYPE.Pot:
		case e_OBJECT_TYPE.Outside_Pot:
			score = 25;
			break;
		case e_OBJECT_TYPE.Remote:
			score = 15;
			break;
		case e_OBJECT_TYPE.Speakers:
			score = 15;
			break;
		case e_OBJECT_TYPE.TV:
			score = 15;
			break;
		case e_OBJECT_TYPE.Vessels:
			score = 10;
			break;
		case e_OBJECT_TYPE.OutSide_MudPot:
			score = 25;
			break;
		case e_OBJECT_TYPE.Bricks:
			score = 15;
			break;
		case e_OBJECT_TYPE.SwimmingTube:
			score = 20;
			break;
		case e_OBJECT_TYPE.Ball:
			score = 10;
			break;
		case e_OBJECT_TYPE.CreamBox:
		case e_OBJECT_TYPE.ChipsPack:
		case e_OBJECT_TYPE.WineGlass:
			score = 10;
			break;

		case e_OBJECT_TYPE.BiCycles:
			score = 75;
			break;
		case e_OBJECT_TYPE.Barricade:
			score = 60;
			break;
		case e_OBJECT_TYPE.Cone:
			score = 15;
			break;
		case e_OBJECT_TYPE.MailBox:
			score = 250;
			break;
		case e_OBJECT_TYPE.Box:
			score = 30;
			break;
		case e_OBJECT_TYPE.HayStack:
			score = 60;
			break;
		case e_OBJECT_TYPE.Crates:
			score = 80;
			break;
		case e_OBJECT_TYPE.Barrel:
			score = 100;
			break;
		case e_OBJECT_TYPE.SoccerBall:
			score = 250;
			break;
		case e_OBJECT_TYPE.PlantPot:
			score = 80;
			break;
		case e_OBJECT_TYPE.Cup:
			score = 150;
			break;
		case e_OBJECT_TYPE.Flower:
			score = 200;
			break;
		case e_OBJECT_TYPE.Dustbin:
			score = 300;
			break;
		case e_OBJECT_TYPE.Pumpkin:
			score = 300;
			break;
		default:
			break;
		}
		return score;
	}

	public void EnableWaitingTimer()
	{
		if (_bWaitingTimerEnabled) {
			return;
		}
		Invoke ("EnableAfterDelay", 1.0f);
	}

	/// <summary>
	/// Types not listed wait 75 seconds.
	/// </summary>
	void EnableAfterDelay()
	{
		_bWaitingTimerEnabled = true;

		switch(mObjectType)
		{
		case e_OBJECT_TYPE.RotatingWheel:
			_fWaitingTime = StaticVariables._fRotatingObjWaitingTime;
			break;
		case e_OBJECT_TYPE.ScratchPole:
			_fWaitingTime = StaticVariables._fSwipeWaitingTime;
			break;
		case e_OBJECT_TYPE.WAshingMachine:
			_fWaitingTime = StaticVariables._fWashingMachineWaitingTime;
			break;
		default:
			_fWaitingTime = 75f;
			break;
		}
	}
	
	void Update () {
		// Counts down in frame-time seconds, so a 75 second wait ends after 75 s of play. The
		// value is then clamped to 0 so it never stays negative.
		if (_bWaitingTimerEnabled) {
			_fWaitingTime -= Time.deltaTime;
			if (_fWaitingTime <= 0)
				{
					_fWaitingTime = 0;
					_bWaitingTimerEnabled = false;
				}
		}
	}
}
