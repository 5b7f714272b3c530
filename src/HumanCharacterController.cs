/*
 * Sets up a character's Animator once, in Start, by picking one of three branches from
 * enum_charAnimType. Each branch sets the integer BehaviourType (0 static, 1 dynamic, 2 sitting)
 * and a matching sub-type integer. The dynamic branch also sets the waypoint mover's speed and
 * starts it.
 */
using UnityEngine;
using UnityEngine.AI;

public class HumanCharacterController : MonoBehaviour{
    public Animator anim_character;
    public e_CharaterBehaviourType enum_charAnimType;
    
    [System.Serializable]
    public class DynamicBehaviourClass {
        //DynamicBehaviour
        public bool mb_walk;
    }

    [System.Serializable]
    public class SittingBehaviourClass {
        //SittingBehaviour
        public bool mb_drive;
        public bool mb_justSit;
    }

    public DynamicBehaviourClass dynAnimObj = new DynamicBehaviourClass();
    public SittingBehaviourClass sitAnimObj = new SittingBehaviourClass();


    public hoMove mscript_wayPointMove;


	// Use this for initialization
	void Start (){
        anim_character = GetComponent<Animator>();
        // If no hoMove is on this object, the Inspector value is kept, and DynamicBehaviour
        // requires one either way.
        if(GetComponent<hoMove>()!=null){
            mscript_wayPointMove = GetComponent<hoMove>();
        }

        if (enum_charAnimType == e_CharaterBehaviourType.DynamicBehaviour){
            DynamicBehaviour();
        }
        else if (enum_charAnimType == e_CharaterBehaviourType.SittingBehaviour){
            SittingBehaviour();
        }
        else if (enum_charAnimType == e_CharaterBehaviourType.StaticBehaviour) {
            StaticBehaviour();
        }
    }

    public void StaticBehaviour() {
        anim_character.SetInteger("BehaviourType", 0);

        // Random.Range with int arguments excludes the upper bound, so the sub-type is 0 or 1.
        anim_character.SetInteger("StaticBehaviourType", Random.Range(0, 2));
    }

    public void DynamicBehaviour() {
        anim_character.SetInteger("BehaviourType" , 1);

        // Walking moves at speed 2.5 with sub-type 0, and otherwise the mover runs at speed 5 with
        // sub-type 1.
        if (dynAnimObj.mb_walk){
            mscript_wayPointMove.speed = 2.5f;
            mscript_wayPointMove.StartMove();

            anim_character.SetInteger("DynamicBehaviourType", 0);
        }
        else{
            mscript_wayPointMove.speed = 5f;
            mscript_wayPointMove.StartMove();

            anim_character.SetInteger("DynamicBehaviourType", 1);
        }

    }

    public void SittingBehaviour() {
        anim_character.SetInteger("BehaviourType" , 2);
        


        // mb_drive takes precedence over mb_justSit: drive gives 2, otherwise justSit gives 0 and
        // its absence gives 1.
        if (sitAnimObj.mb_drive){
            anim_character.SetInteger("SittingBehaviourType", 2);
        }
        else{
            if (!sitAnimObj.mb_justSit){
                anim_character.SetInteger("SittingBehaviourType", 1);
            }
            else if (sitAnimObj.mb_justSit){
                anim_character.SetInteger("SittingBehaviourType", 0);
            }
        }

    }
}
