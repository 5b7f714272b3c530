// Stand-in for the hoMove waypoint mover: a plain stand-in that, once started, walks its object
// straight along its forward direction at speed (no waypoints).
using UnityEngine;

public class hoMove : MonoBehaviour
{
	public float speed;

	bool moving;

	public void StartMove()
	{
		moving = true;
	}

	void Update()
	{
		if (moving)
			transform.position = transform.position + transform.forward * (speed * Time.deltaTime);
	}
}
