/*
 * Turns the bumper to face the object named "Player" every frame and knocks that player away when
 * it enters the trigger.
 */
using UnityEngine;

public class Bumper : MonoBehaviour {

	private GameObject thePlayer;
	
	public AudioClip BumperSound;
	
	// Use this for initialization
	void Start () 
	{
		thePlayer = GameObject.Find("Player");
	}
	
	// Update is called once per frame
	void Update () 
	{
		this.transform.LookAt(thePlayer.transform);
	}
	
	void OnTriggerEnter (Collider other) 
	{
		if( other.CompareTag("Player") )
		{
			Vector3 direction = thePlayer.transform.position - this.transform.position;
			AudioSource.PlayClipAtPoint(BumperSound , Camera.main.transform.position);
			// The force grows with the distance between the two objects, because the offset vector
			// is not normalized.
			thePlayer.GetComponent<Rigidbody>().AddForce(direction * 1500.0f);
		}
	}
}
