/*
 * Spawns clouds, birds, blocking clouds and oxygen bubbles ahead of the balloon. Each kind has its
 * own countdown, which Update lowers by the frame time. When a countdown drops below 0.01, its
 * spawn method places a random prefab from its array and rearms that countdown with a random delay
 * taken from its two bounds. Positions are measured from the balloon found by tag in Start, so
 * spawns keep pace with it as it moves.
 */
using UnityEngine;


public class ObjectSpawner : MonoBehaviour
{


    public GameObject[] wolke;
    public float wolkeSpawnTimerMax;
    public float wolkeSpawnTimerMin;
    public float wolkeSpawnHeightStart = 2f;
    public float wolkeSpawnHeightEnd = 5f;
    /// <summary>
    /// Each countdown starts at 0.02, so the first object of every kind spawns almost at once.
    /// </summary>
    private float wolkeSpawnTimer = 0.02f;


    public GameObject[] bird;
    public float birdSpawnTimerMax;
    public float birdSpawnTimerMin;
    public float birdSpawnHeightStart = 2f;
    public float birdSpawnHeightEnd = 5f;
    private float birdSpawnTimer = 0.02f;

    public GameObject[] wolkeBlocker;
    public float wolkeBlockerSpawnTimerMax;
    public float wolkeBlockerSpawnTimerMin;
    public float wolkeBlockerSpawnHeightStart = 2f;
    public float wolkeBlockerSpawnHeightEnd = 5f;
    private float wolkeBlockerSpawnTimer = 0.02f;

    public GameObject[] o2Bubble;
    public float o2BubbleSpawnTimerMax;
    public float o2BubbleSpawnTimerMin;
    public float o2BubbleSpawnXStart = 10f;
    public float o2BubbleSpawnXEnd = 55f;
    private float o2BubbleSpawnTimer = 0.02f;

    public GameObject player;  // to access as center point

    // Start is called before the first frame update
    void Start()
    {
        player = GameObject.FindGameObjectWithTag("Ballon");
    }

    // Update is called once per frame
    void Update()
    {
        // The four countdowns run independently, so several kinds can spawn in the same frame.
        wolkeSpawnTimer -= Time.deltaTime;
        birdSpawnTimer -= Time.deltaTime;
        wolkeBlockerSpawnTimer -= Time.deltaTime;
        o2BubbleSpawnTimer -= Time.deltaTime;

        if (wolkeSpawnTimer < 0.01)
        {
            SpawnWolke();
        }


        if (birdSpawnTimer < 0.01)
        {
            SpawnBirds();
        }

        if (wolkeBlockerSpawnTimer < 0.01)
        {
            SpawnWolkeBlocker();
        }


        if (o2BubbleSpawnTimer < 0.01)
        {
            SpawnO2Bubble();
        }
    }

    void SpawnWolke()
    {
        // Clouds appear 55 units right of the balloon, at x 155 when it is at x 100. Their height
        // is random within the set range, and their tilt runs from -3 to 2 degrees because integer
        // Random.Range excludes its upper end.
        Instantiate(wolke[Random.Range(0, wolke.Length)], new Vector3(player.transform.position.x + 55, Random.Range(wolkeSpawnHeightStart, wolkeSpawnHeightEnd), 0), Quaternion.Euler(0f, 0f, Random.Range(-3, 3)));
        wolkeSpawnTimer = Random.Range(wolkeSpawnTimerMin, wolkeSpawnTimerMax);
    }

    void SpawnBirds()
    {
        Instantiate(bird[Random.Range(0, bird.Length)], new Vector3(player.transform.position.x + 55, Random.Range(birdSpawnHeightStart, birdSpawnHeightEnd), 0), Quaternion.identity);
        birdSpawnTimer = Random.Range(birdSpawnTimerMax, birdSpawnTimerMin);
    }

    void SpawnWolkeBlocker()
    {
        // Blockers use the same 55-unit lead as clouds and birds, tilted -5 to 4 degrees.
        Instantiate(wolkeBlocker[Random.Range(0, wolkeBlocker.Length)], new Vector3(player.transform.position.x + 55, Random.Range(wolkeBlockerSpawnHeightStart, wolkeBlockerSpawnHeightEnd), 0), Quaternion.Euler(0f, 0f, Random.Range(-5, 5)));
        wolkeBlockerSpawnTimer = Random.Range(wolkeBlockerSpawnTimerMax, wolkeBlockerSpawnTimerMin);
    }

    void SpawnO2Bubble()
    {
        // Bubbles start at a fixed height of -20 and 10 to 55 units ahead by default, unlike the
        // other kinds, which get a random height.
        Instantiate(o2Bubble[Random.Range(0, o2Bubble.Length)], new Vector3(player.transform.position.x + Random.Range(o2BubbleSpawnXStart, o2BubbleSpawnXEnd), -20f, 0), Quaternion.Euler(0f, 0f, Random.Range(-5, 5)));
        o2BubbleSpawnTimer = Random.Range(o2BubbleSpawnTimerMin, o2BubbleSpawnTimerMax);
    }

}
