/*
 * Persists across scene loads and holds the game state, the difficulty and the current level,
 * which scene scripts reach through the object named "Game Controller". Update sets the time scale
 * for the current state. In levelStarting it finds the level's UI once and then moves to
 * levelPlaying. It also fades the ball-out image after BallOut. hitGoal picks the next scene from
 * the difficulty's level list, or "Main Menu" after the last level, and loads it.
 */
using UnityEngine;
using System.Collections.Generic;

public class GameController : MonoBehaviour {		
	
	/// <summary>
	/// setGameState maps the indexes 0 to 5 onto these values in declaration order, so reordering
	/// them changes what callers' integers mean.
	/// </summary>
	private enum GameState {  menu,
							  paused,
							  intro,
							  levelStarting,
							  levelPlaying,
							  levelEnding };
		
	/// <summary>
	/// setGameDifficulty maps the indexes 0 to 4 in this order; undefined sends every finished
	/// level straight to "Main Menu".
	/// </summary>
	private enum Difficulty { easy , medium , hard , undefined , universe  };
	
	private List<float> levelTimes = new List<float>();
	private float totalTime;
	
	private string[] levelsEasy     = {"E1","E2","E3"};
	private string[] levelsMedium   = {"M1","M2","M3"};
	private string[] levelsHard     = {"H1","H2","H3"};
	/// <summary>
	/// Universe runs the easy, medium and hard lists back to back, so finishing "E3" leads to "M1".
	/// </summary>
	private string[] levelsUniverse = {"E1","E2","E3","M1","M2","M3","H1","H2","H3"};
	/// <summary>
	/// Set from the loaded scene name in levelStarting; getNextLevel looks it up in a level list to
	/// find its successor.
	/// </summary>
	private string   currLevel;
	
	private	GameState      currentState;
	private Difficulty     gameDifficulty;
	
	private GameObject uiCanvas;
	private GameObject ballOutSprite;
	/// <summary>
	/// Time.time when the ball last went out; 0 means no fade is running.
	/// </summary>
	private	float ballOutTimer;
	/// <summary>
	/// Alpha of the ball-out image, counted down from 1 by 0.005 per frame during the fade.
	/// </summary>
	private float ballOutTrans = 1.0f;
	
	// Use this for initialization
	private void Start () 
	{	
		// Keeps this object and its fields when Application.LoadLevel replaces the scene.
		DontDestroyOnLoad(this);
		if( Application.isMobilePlatform ) { Screen.orientation = ScreenOrientation.LandscapeLeft; }
		currentState = GameState.intro;
		gameDifficulty = Difficulty.undefined;
	}
	
	// Update is called once per frame
	private void Update () 
	{
		if( Application.isMobilePlatform && Input.GetKeyDown( KeyCode.Escape ) ) { Application.Quit(); }
		
		switch(currentState)
		{
			case GameState.intro:
				Time.timeScale = 1.0f;
				break;
			case GameState.menu:
				Time.timeScale = 1.0f;
				break;
			case GameState.paused:
				Time.timeScale = 0.0f;
				break;
			case GameState.levelStarting:
				Time.timeScale = 1.0f;
				// These lookups run only once per level, because the state switches to
				// levelPlaying in the same frame. BallOut and the fade below rely on ballOutSprite
				// being found here. The image starts fully transparent.
				uiCanvas       = GameObject.Find("Game UI");
				ballOutSprite  = GameObject.Find("Game UI/Ball Out");
				ballOutSprite.transform.GetComponent<UnityEngine.UI.Image>().color = new Color(1.0f, 1.0f, 1.0f, 0.0f);
				currLevel      = Application.loadedLevelName;
				setGameState((int)GameState.levelPlaying);
				break;
			case GameState.levelPlaying:
				Time.timeScale = 1.0f;
				break;
			case GameState.levelEnding:
				Time.timeScale = 0.0f;
				break;
			default:
				Debug.Log("In GameController.Update() with no valid game state.");
				break;
		}
		
		
		// The fade runs only in level scenes and starts one second after BallOut. At 0.005 per
		// frame it takes 200 frames to reach 0, and then the timer and alpha reset.
		if( !Application.loadedLevelName.Equals( "Intro" ) && 
		    !Application.loadedLevelName.Equals( "Main Menu" ) && 
		    ballOutTimer != 0.0f && 
			(Time.time > ballOutTimer + 1.0f) )
		{
			ballOutTrans -= 0.005f;
			ballOutSprite.transform.GetComponent<UnityEngine.UI.Image>().color = new Color(1.0f, 1.0f, 1.0f, ballOutTrans);
			
			if( ballOutTrans <= 0.0f )
			{
				ballOutTimer = 0.0f;
				ballOutTrans = 1.0f;
			}
		}
	}
	
	
	public void BallOut()
	{
		// Shows the image at full alpha and restarts the one-second hold before the fade.
		ballOutSprite.transform.GetComponent<UnityEngine.UI.Image>().color = new Color(1.0f, 1.0f, 1.0f, 1.0f);	
		ballOutTimer = Time.time;
		ballOutTrans = 1.0f;
	}
	
	
	/// <summary>
	/// Sets levelEnding and loads the next scene; a LevelController in that scene sets
	/// levelStarting again from its Start.
	/// </summary>
	public void hitGoal()
	{	
		setGameState((int)GameState.levelEnding);
		nextLevel();
	}
	
	
	
	/// <summary>
	/// Appends to the per-level list and adds the same value to the running total.
	/// </summary>
	public void addTime( float levelTime )
	{
		levelTimes.Add(levelTime);
		totalTime += levelTime;
	}
	
	
	/// <summary>
	/// An out-of-range index logs a message and leaves the current state unchanged.
	/// </summary>
	public void setGameState( int gameStateIndex )
	{
		switch(gameStateIndex)
		{
		case 0:
			currentState = GameState.menu;
			break;
		case 1:
			currentState = GameState.paused;
			break;
		case 2:
			currentState = GameState.intro;
			break;
		case 3:
			currentState = GameState.levelStarting;
			break;
		case 4:
			currentState = GameState.levelPlaying;
			break;
		case 5:
			currentState = GameState.levelEnding;
			break;
		default:
			Debug.Log("GameController.setGameState Error: Invalid State Index");
			break;
		}
	}
	
	
	/// <summary>
	/// An out-of-range index logs a message and leaves the difficulty unchanged.
	/// </summary>
	public void setGameDifficulty( int gameDifficultyIndex )
	{
		switch(gameDifficultyIndex)
		{
		case 0:
			gameDifficulty = Difficulty.easy;
			break;
		case 1:
			gameDifficulty = Difficulty.medium;
			break;
		case 2:
			gameDifficulty = Difficulty.hard;
			break;
		case 3:
			gameDifficulty = Difficulty.undefined;
			break;
		case 4:
			gameDifficulty = Difficulty.universe;
			break;
		default:
			Debug.Log("GameController.setGameDifficulty Error: Invalid Difficulty Index");
			break;
		}
	}
	
	
	private void nextLevel()
	{
		setGameState((int)GameState.levelEnding);
		Application.LoadLevel(getNextLevel());
	}
	
	
	/// <summary>
	/// Starts from "Main Menu" and replaces it only when currLevel matches an entry before the last
	/// one in the difficulty's list. For example, on easy "E2" gives "E3", while "E3" or a level
	/// not in the list gives "Main Menu".
	/// </summary>
	private string getNextLevel()
	{
		string nextLevel = "Main Menu";
		
		switch(gameDifficulty)
		{
		case Difficulty.easy:
			for( int i = 0; i < levelsEasy.Length; i++ )
			{
				if( levelsEasy[i].Equals(currLevel) && i < (levelsEasy.Length - 1) )
				{
					nextLevel = levelsEasy[i+1];
				}
			}
			break;
		
		case Difficulty.medium:
			for( int i = 0; i < levelsMedium.Length; i++ )
			{
				if( levelsMedium[i].Equals(currLevel) && i < (levelsMedium.Length - 1) )
				{
					nextLevel = levelsMedium[i+1];
				}
			}
			break;
		
		case Difficulty.hard:
			for( int i = 0; i < levelsHard.Length; i++ )
			{
				if( levelsHard[i].Equals(currLevel) && i < (levelsHard.Length - 1) )
				{
					nextLevel = levelsHard[i+1];
				}
			}
			break;

		case Difficulty.undefined:
			nextLevel = "Main Menu";
			break;

		case Difficulty.universe:
			for( int i = 0; i < levelsUniverse.Length; i++ )
			{
				if( levelsUniverse[i].Equals(currLevel) && i < (levelsUniverse.Length - 1) )
				{
					nextLevel = levelsUniverse[i+1];
				}
			}
			break;
		
		default:
			Debug.Log("In getNextLevel() with no valid game state. Using Main Menu as next level.");
			break;
		}
		
		return nextLevel;
	}
	
}
