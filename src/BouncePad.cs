using UnityEngine;

public class BouncePad : MonoBehaviour {

	public AudioClip bounce;

	// Is called when the player ball enters the bounce pad trigger collider
	private void OnTriggerEnter(Collider other)
	{
		if( other.CompareTag("Player") ) 
		{
			AudioSource.PlayClipAtPoint( bounce , Camera.main.transform.position );
			// A fixed upward force, whatever gravity's current direction.
			other.GetComponent<Rigidbody>().AddForce(Vector3.up * 3000.0f);
		}
	}
}
