using UnityEngine;

public class StartPoint : MonoBehaviour {

	// Use this for initialization
	private void Start () 
	{
		// Ensures that any chilly-willy (child) objects are disabled.
		foreach( Transform child in transform )
    	{
        	child.gameObject.SetActive( false );
    	}
	}
	
	// Update is called once per frame
	private void Update () 
	{
	
	}
}
