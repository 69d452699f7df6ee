/*
 * Tilts the level toward the player's input on each physics step, and on start tells the game
 * controller that a level is starting. On mobile the tilt comes from the accelerometer, measured
 * relative to its reading at Start. Otherwise it comes from the mouse while space is held, or from
 * the Horizontal and Vertical axes.
 */
using UnityEngine;

public class LevelController : MonoBehaviour {

	private float tiltAroundX;
	private float tiltAroundZ;
	private float calibrateX;
	private float calibrateZ;
	
	private float tiltDegrees = 35.0f;
	private float speedOfRotation = 2.0f;
	
	private Transform gameOverlord; // de gameController transform
	
	private void Start ()
	{
		GameObject gameOverlord = GameObject.Find("Game Controller");
		this.gameOverlord = gameOverlord.transform;
		
		// The device's position when the level loads becomes zero tilt, so the player can hold it
		// at any angle.
		calibrateX = Input.acceleration.x;
		calibrateZ = Input.acceleration.z;

		// Index 3 is levelStarting, which makes GameController find the level UI and record the
		// current level name.
		gameOverlord.GetComponent<GameController>().setGameState(3);
	}

	// Update is called once per frame
	void FixedUpdate () {

		if( Application.isMobilePlatform )
		{
			// The acceleration offset times 35 gives degrees; for example, an offset of 0.5 gives
			// 17.5 degrees. It is not clamped.
			tiltAroundX = (Input.acceleration.z - calibrateZ) * tiltDegrees;
			tiltAroundZ = (Input.acceleration.x - calibrateX) * tiltDegrees;
				
			Quaternion target = Quaternion.Euler( tiltAroundX, 0, tiltAroundZ);
			// A Slerp by Time.deltaTime covers only a fraction of the remaining angle each step,
			// so the rotation eases toward the target instead of snapping.
			transform.rotation = Quaternion.Slerp(transform.rotation, target, Time.deltaTime);
		} 
		else if( Input.GetKey("space") )
		{
			tiltAroundZ = Input.GetAxis("Mouse X") * tiltDegrees;
			tiltAroundX = -Input.GetAxis("Mouse Y") * tiltDegrees;

			Quaternion target = Quaternion.Euler( tiltAroundX, 0, tiltAroundZ);
			transform.rotation = Quaternion.Slerp(transform.rotation, target, Time.deltaTime);
		} 
		else 
		{
			tiltAroundZ = Input.GetAxis("Horizontal") * tiltDegrees;
			tiltAroundX = -Input.GetAxis("Vertical") * tiltDegrees;

			Quaternion target = Quaternion.Euler( tiltAroundX, 0, tiltAroundZ);
			// Only the keyboard path scales the Slerp by speedOfRotation, so it turns twice as
			// fast.
			transform.rotation = Quaternion.Slerp(transform.rotation, target, Time.deltaTime * speedOfRotation);
		}
	}
}
