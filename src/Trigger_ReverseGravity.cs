/*
 * Flips the sign of the global gravity's y each time the player enters this trigger.
 */
using UnityEngine;

public class Trigger_ReverseGravity : MonoBehaviour {
	
	void OnTriggerEnter ( Collider other )
	{
		if( other.CompareTag("Player") )
		{
			Vector3 gravityTemp = Physics.gravity;
			gravityTemp.y = -(Physics.gravity.y);
			Physics.gravity = gravityTemp;
		}
	}
}
