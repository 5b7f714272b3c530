using UnityEngine;

/// <summary>
/// On the dog: DogPhysicsControl counts the dog as grounded while mb_bodyCollide is set.
/// </summary>
public class WaterTileCollisionDetectionManager : MonoBehaviour {

	public bool mb_bodyCollide;
}
