/*
 * Turns a held touch into a push on the balloon away from the finger, together with a blow sound
 * and a wind particle effect. Update reads the first touch only while DataManager reports the game
 * as running. A stationary or moving touch is projected into the world and handed to PushBallon.
 * PushBallon applies the force, plays the rate-limited blow sound and places the particle effect
 * at the touch point. The particle is hidden whenever there is no touch or the game has ended.
 */
using UnityEngine;

public class TouchControl : MonoBehaviour
{
    public GameObject dataManager;
    public DataManager dataManagerScript;
    public GameObject ballon;
    public Rigidbody2D rbBallon;
    public GameObject windGeistParticleTrans;
    public GameObject windGeistParticle;

    public float pushForceMax;


    AudioManager audioP;






    private Camera m_MainCamera;
    private Plane objPlane;
    private Vector3 m0;


    Ray GenerateMouseRay(Vector3 touchPos)
    {
        // Builds a world-space ray from the camera's near clip plane to its far clip plane at the
        // given screen point.
        Vector3 mousePosFar = new Vector3(touchPos.x, touchPos.y, Camera.main.farClipPlane);
        Vector3 mousePosNear = new Vector3(touchPos.x, touchPos.y, Camera.main.nearClipPlane);

        Vector3 mousePosF = Camera.main.ScreenToWorldPoint(mousePosFar);
        Vector3 mousePosN = Camera.main.ScreenToWorldPoint(mousePosNear);

        return new Ray(mousePosN, mousePosF - mousePosN);
    }



    void Start()
    {
        audioP = GameObject.FindGameObjectWithTag("Ballon").GetComponent<AudioManager>();

        dataManager = GameObject.FindGameObjectWithTag("DataManager");
        windGeistParticleTrans = GameObject.FindGameObjectWithTag("WindGeistParticleTrans");
        windGeistParticle = GameObject.FindGameObjectWithTag("WindGeistParticle");
        ballon = GameObject.FindGameObjectWithTag("Ballon");
        // Searches children too, so the DataManager component may sit below the tagged object.
        dataManagerScript = dataManager.GetComponentInChildren<DataManager>();
        rbBallon = ballon.GetComponent<Rigidbody2D>();




    }

    // Update is called once per frame
    void Update()
    {

        if (dataManagerScript.gameIsRunning)
        {
            if (Input.touchCount > 0)
            {

                // Touches in the Began or Ended phase neither push nor hide the particle, which
                // keeps its last state for that frame.
                if (Input.GetTouch(0).phase == TouchPhase.Stationary || Input.GetTouch(0).phase == TouchPhase.Moved)
                {
                    Ray mr = GenerateMouseRay(Input.GetTouch(0).position);
                    Ray ray = Camera.main.ScreenPointToRay(Input.GetTouch(0).position);
                    // The touch becomes the world point 20 units along the camera ray through it.
                    Vector3 pos = ray.GetPoint(20);
                    PushBallon(pos);
                }

            }
            else
            {
                windGeistParticle.SetActive(false);
            }
        }
        else
        {
            windGeistParticle.SetActive(false);
        }

    }



    private void PushBallon(Vector3 Target)
    {
        Vector3 ballonPos = ballon.transform.position;

        Vector3 touchDir = ballonPos - Target;

        // Scales the direction from finger to balloon to length 1.6 in full 3D before dropping z,
        // so the push strength does not depend on how far away the touch is. A touch at (3, -4, 0)
        // with the balloon at the origin gives (-0.96, 1.28).
        Vector3 pushVector = new Vector3(touchDir.x * (1.6f / touchDir.magnitude), touchDir.y * (1.6f / touchDir.magnitude), 0);


        // This force is added once per frame for as long as the touch lasts.
        rbBallon.AddForce(pushVector, ForceMode2D.Force);
        Debug.Log("pushVector " + pushVector);


        audioP.playBlowSound();
        windGeistParticle.SetActive(true);
        // Turns the particle holder toward the balloon, then moves it to the touch point.
        windGeistParticleTrans.transform.LookAt(ballon.transform);
        windGeistParticleTrans.transform.position = Target;
    }
}
