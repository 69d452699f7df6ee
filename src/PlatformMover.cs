/*
 * Swings the object along x between -5 and 5 on a sine wave; the counter steps 0.001 per frame, so
 * one cycle takes 2000 frames.
 */
using UnityEngine;

public class PlatformMover : MonoBehaviour {

	private float positionCounter;
	private float currentPosition;
	
	private void Start () 
	{
	}
	
	// Update is called once per frame
	private void Update () {
		
		currentPosition = 5.0f * Mathf.Sin( positionCounter * Mathf.PI );
		positionCounter += 0.001f;
		
		if( positionCounter >= 2.0f )
		{
			positionCounter = 0.0f;
		}
		transform.position = new Vector3(currentPosition, transform.position.y, transform.position.z);
	}
}
