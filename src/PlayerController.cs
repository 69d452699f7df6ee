using UnityEngine;

public class PlayerController : MonoBehaviour {
	
	private Transform startPoint;
	private Transform gameOverlord;
	
	private Vector3 defaultGravity;
	
	public AudioClip ballOut;
	
	// Use this for initialization
	private void Start () 
	{
		GameObject gameOverlord = GameObject.Find("Game Controller");
		this.gameOverlord = gameOverlord.transform;
		
		GameObject startPoint = GameObject.Find("Start Point");
		this.startPoint = startPoint.transform;
		
		// Saves gravity at level start so a flip can be undone when the ball falls out.
		defaultGravity = Physics.gravity;
	}

	// Update is called once per frame
	private void Update () {
		
		// When the player falls off the level return to start point
		if( transform.position.y < -50.0f || transform.position.y > 50.0f )
		{
			AudioSource.PlayClipAtPoint( ballOut , Camera.main.transform.position );
			gameOverlord.GetComponent<GameController>().BallOut();
			Physics.gravity      = defaultGravity;
			// Clears velocity before the move so the ball doesn't keep its fall speed after
			// respawn.
			transform.GetComponent<Rigidbody>().velocity = Vector3.zero;
			transform.position   = startPoint.position;
		}
	}

}
