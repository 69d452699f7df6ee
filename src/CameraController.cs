/*
 * Each frame places the camera 10 units above the object named "Player" and 5 units further along
 * z, then aims the camera at that object.
 */
using UnityEngine;

public class CameraController : MonoBehaviour
{
    private GameObject thePlayer;
    
    // Use this for initialization
    void Start()
    {
        thePlayer = GameObject.Find("Player");
    }
    
    // Update is called once per frame
    void Update()
    {
        Vector3 temp = new Vector3();
        
        temp.x = thePlayer.transform.position.x;
        temp.y = thePlayer.transform.position.y + 10.0f;
        temp.z = thePlayer.transform.position.z + 5.0f;
        transform.position = temp;

        transform.LookAt(thePlayer.transform);
    }
}
