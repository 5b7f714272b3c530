/*
 * Holds one e_INSTrigger value set in the Inspector and has no behavior of its own.
 */
using UnityEngine;

public enum e_INSTrigger{Ins_Lawn_101,Ins_Lawn_201,Ins_Lawn_301, Ins_Lawn_401,Ins_Lawn_701,Ins_Lawn_801}

public class InstructionTrigger : MonoBehaviour {

	public e_INSTrigger mTrigger;
}
