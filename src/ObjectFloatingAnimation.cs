/*
 * Rocks the object forever with iTween, ping-ponging its local rotation between its start and a
 * random 5 to 9 degree tilt, two seconds per swing.
 */
using UnityEngine;

public class ObjectFloatingAnimation : MonoBehaviour {

	// Use this for initialization
	void Start () {
		FloatingAnimation ();

	}
	void FloatingAnimation(){
		float rotatVal = Random.Range(5,10);
		iTween.RotateTo(gameObject, iTween.Hash("x",rotatVal,"z",-rotatVal,"time", 2f, "looptype", iTween.LoopType.pingPong,"islocal",true,
			"easetype", iTween.EaseType.linear));
	}
}
