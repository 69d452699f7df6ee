using UnityEngine;

public class PlatformRotate : MonoBehaviour {

	// Update is called once per frame
	void Update () {
	
		// Spins about local z at 20 degrees per second, independent of frame rate.
		transform.Rotate(Vector3.forward, Time.deltaTime * 20.0f);
	
	}
}
