/*
 * Moves a cloud along x at its own speed and removes it outside the play band. While the balloon
 * overlaps its trigger, it pushes the balloon left and plays the cloud-stuck sound.
 */
using UnityEngine;

public class WolkeScript : MonoBehaviour
{
    public float speed;
    public GameObject ballon;
    public Rigidbody2D rbBallon;
    Vector2 pushVector;
    Vector2 pushDownVector;
    AudioManager audioP;
    // Start is called before the first frame update

    void Start()
    {
        ballon = GameObject.FindGameObjectWithTag("Ballon");
        audioP = ballon.GetComponent<AudioManager>();
        rbBallon = ballon.GetComponent<Rigidbody2D>();
        // A steady leftward force of 2.5, which OnTriggerStay2D applies on every physics step of
        // overlap.
        pushVector = new Vector2(-2.5f, 0);

    }

    // Update is called once per frame
    void Update()
    {
        transform.position += new Vector3(speed * Time.deltaTime, 0, 0);

        //method to destroy the instantiated gameobject

        if (gameObject.transform.position.x < -10)
        {
            KillCloud();
        }

        // Clouds are also destroyed anywhere between x 570 and 735, not only past the left edge at
        // -10.
        if (gameObject.transform.position.x > 570)
        {
            if (gameObject.transform.position.x < 735)
            {
                KillCloud();
            }
        }
    }

    void OnTriggerStay2D(Collider2D col)
    {
        if (col.tag == "Ballon")
        {
            // The AudioManager's 8-second gate keeps these per-step calls from restarting the
            // sound.
            audioP.playCloudStuck();
            rbBallon.AddForce(pushVector, ForceMode2D.Force);

        }
    }

    void KillCloud()
    {
        Destroy(gameObject);
    }
}
