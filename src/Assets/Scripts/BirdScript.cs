using UnityEngine;

public class BirdScript : MonoBehaviour
{
    public float speed;
    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        transform.position += new Vector3(speed * Time.deltaTime, 0, 0);

        // Birds are removed inside the x band from 570 to 735 and once past x -10.
        if (gameObject.transform.position.x > 570)
        {
            if (gameObject.transform.position.x < 735)
            {
                KillBird();
            }
        }


        if (gameObject.transform.position.x < -10)
        {
            KillBird();
        }
    }

    void KillBird()
    {
        Destroy(gameObject);
    }
}
