/*
 * Shows two canvases one after the other, each for secondsToDisplay (1.5 seconds), then loads
 * "Main Menu". Update advances a small state machine, and Start must first have found and hidden
 * both canvases.
 */
using UnityEngine;

public class IntroController : MonoBehaviour {

	/// <summary>
	/// currentState is not set in Start, so it takes the field default, the first member, startup.
	/// </summary>
	private enum IntroState { startup,
						     logoSixFPS,
							 credits,
							 end 	 };
	
	private IntroState currentState;

	private Transform logoSixFPSCanvas;
	private Transform creditsCanvas;
	
	private float timer;
	private float secondsToDisplay = 1.5f;
	
	// Use this for initialization
	private void Start () 
	{
		logoSixFPSCanvas = GameObject.Find("Canvas_tellalia").transform;
		logoSixFPSCanvas.gameObject.SetActive(false);

		creditsCanvas = GameObject.Find("Canvas_credits").transform;
		creditsCanvas.gameObject.SetActive(false);
	}
	
	// Update is called once per frame
	private void Update () {
		
		switch(currentState)
		{
			// Runs on the first Update: it records the start time and shows the first canvas.
			case IntroState.startup:
				timer = Time.time;
				logoSixFPSCanvas.gameObject.SetActive(true);
				currentState = IntroState.logoSixFPS;
				break;
			case IntroState.logoSixFPS:
				if( Time.time > timer + secondsToDisplay )
				{
					logoSixFPSCanvas.gameObject.SetActive(false);
					timer = Time.time;
					creditsCanvas.gameObject.SetActive(true);
					currentState = IntroState.credits;
				}
				break;
			case IntroState.credits:
				// The timer was reset when the credits were shown, so the credits get their own
				// full 1.5 seconds.
				if( Time.time > timer + secondsToDisplay )
				{
					creditsCanvas.gameObject.SetActive(false);
					currentState = IntroState.end;
				}
				break;
			// The state stays at end, so this load call repeats each frame until the scene
			// changes.
			case IntroState.end:
				Application.LoadLevel("Main Menu");
				break;
		}
	}
}
