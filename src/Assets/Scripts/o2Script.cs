using UnityEngine;
using UnityEngine.UI;

public class o2Script : MonoBehaviour
{
    public float speed;
    private float killHeight;
    private float moveXSpeed;
    AudioSource audioS;
    public AudioClip plop;

    


    void Start()
    {
        // The integer Random.Range gives a height from -10 to 4. The bubble is destroyed once it
        // rises above that height.
        killHeight = Random.Range(-10, 5); // set when bubble instantiate gets destroyed
        // Random sideways drift of up to 0.1 units per second in either direction.
        moveXSpeed = Random.Range(-0.1f, 0.1f); // set how much the move horizontal

    }

    // Update is called once per frame
    void Update()
    {

        transform.position += new Vector3(moveXSpeed * Time.deltaTime, speed * Time.deltaTime, 0);


        if (killHeight < gameObject.transform.position.y)
        {
            KillO2();
        }

    }

    void KillO2()
    {
        Destroy(gameObject);
    }

}
