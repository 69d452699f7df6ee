/*
 * Backs the main menu buttons. Each start method sets the difficulty on the persistent game
 * controller, plays a click and loads that difficulty's first scene. The difficulty must be set
 * before loading, because getNextLevel reads it when the goal is hit.
 */
using UnityEngine;

public class MainMenuController : MonoBehaviour {
	
	public AudioClip menuClickSound;
	
	private Transform gameOverlord;

	// Use this for initialization
	void Start () 
	{
		GameObject gameOverlord = GameObject.Find("Game Controller");
		this.gameOverlord = gameOverlord.transform;
		
		// Index 0 is the menu state, which keeps the time scale at 1.
		gameOverlord.GetComponent<GameController>().setGameState(0);
	}

	public void startEasy()
	{	
		gameOverlord.GetComponent<GameController>().setGameDifficulty(0);
		AudioSource.PlayClipAtPoint( menuClickSound , Camera.main.transform.position );
		Application.LoadLevel("E1");
	}
	
	public void startMedium()
	{	
		gameOverlord.GetComponent<GameController>().setGameDifficulty(1);
		AudioSource.PlayClipAtPoint( menuClickSound , Camera.main.transform.position );
		Application.LoadLevel("M1");
	}
	
	public void startHard()
	{	
		gameOverlord.GetComponent<GameController>().setGameDifficulty(2);
		AudioSource.PlayClipAtPoint( menuClickSound , Camera.main.transform.position );
		Application.LoadLevel("H1");
	}
	
	public void startTestBed()
	{	
		// Difficulty 3 is undefined, so finishing "Testbed" returns to the main menu.
		gameOverlord.GetComponent<GameController>().setGameDifficulty(3);
		AudioSource.PlayClipAtPoint( menuClickSound , Camera.main.transform.position );
		Application.LoadLevel("Testbed");
	}

	public void startUniverse()
	{	
		// Universe also starts at "E1", and its list then continues through the medium and hard
		// levels.
		gameOverlord.GetComponent<GameController>().setGameDifficulty(4);
		AudioSource.PlayClipAtPoint( menuClickSound , Camera.main.transform.position );
		Application.LoadLevel("E1");
	}
	
	public void quit()
	{	
		AudioSource.PlayClipAtPoint( menuClickSound , Camera.main.transform.position );
		Application.Quit();
	}
	
}
