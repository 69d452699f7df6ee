using UnityEngine;

public class GoalPoint : MonoBehaviour {
	
	/// <summary>
	/// Found by the name "Game Controller" in Start.
	/// </summary>
	private Transform gameOverlord; // de gameController transform
	
	public AudioClip goalHitSound;
	
	
	private void Start ()
	{
		GameObject gameOverlord = GameObject.Find("Game Controller");
		this.gameOverlord = gameOverlord.transform;
	}
	
	
	// Is called when the player ball enters the goal trigger collider
	private void OnTriggerEnter(Collider other)
	{
		if( other.CompareTag("Player") )
		{
			// Gives feedback that the player hit the goal
			AudioSource.PlayClipAtPoint(goalHitSound , Camera.main.transform.position);

			// Send information to the gameController that the player has completed the level
			gameOverlord.GetComponent<GameController>().hitGoal();
		}
	}

}
