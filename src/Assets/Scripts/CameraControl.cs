/*
 * Makes the camera follow the balloon's x position at z -20 while keeping its height within 0 to
 * 15.
 */
using UnityEngine;


public class CameraControl : MonoBehaviour
{
    public GameObject Ballon;
    public Transform BallonTrans;

    void Start()
    {
        Ballon = GameObject.FindGameObjectWithTag("Ballon");
    }

    // Update is called once per frame
    void Update()
    {

        // Between 0 and 15 the height follows the balloon, and below 0 it stays at 0. Anything
        // else, such as y 22, pins it at 15, giving (x, 15, -20).
        if (Ballon.transform.position.y > 0 && Ballon.transform.position.y < 15)
        {
            transform.position = new Vector3(Ballon.transform.position.x, Ballon.transform.position.y, -20);
        }
        else if (Ballon.transform.position.y < 0)
        {
            transform.position = new Vector3(Ballon.transform.position.x, 0, -20);
        }
        else
        {
            transform.position = new Vector3(Ballon.transform.position.x, 15, -20);

        }
    }
}
