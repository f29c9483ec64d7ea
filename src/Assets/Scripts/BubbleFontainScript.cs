/*
 * Spawns random oxygen bubble prefabs from this object's position at random intervals. A countdown
 * in Update calls SpawnO2Bubble once it drops below 0.01. That method places a bubble at a random
 * x offset with a random tilt and rearms the timer.
 */
using UnityEngine;

public class BubbleFontainScript : MonoBehaviour
{

    public GameObject[] o2Bubble;
    public float o2BubbleSpawnXStart;
    public float o2BubbleSpawnXEnd;
    public float o2BubbleSpawnTimerMax;
    public float o2BubbleSpawnTimerMin;

    /// <summary>
    /// Starts near zero, so the first bubble appears within the first frames.
    /// </summary>
    private float o2BubbleSpawnTimer = 0.02f;


    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

        o2BubbleSpawnTimer -= Time.deltaTime;

        if (o2BubbleSpawnTimer < 0.01)
        {
            SpawnO2Bubble();
        }


    }

    void SpawnO2Bubble()
    {
        // Integer Random.Range excludes its upper end, so the prefab index covers every array
        // entry and the tilt runs from -90 to 89 degrees.
        Instantiate(o2Bubble[Random.Range(0, o2Bubble.Length)], new Vector3(transform.position.x + Random.Range(o2BubbleSpawnXStart, o2BubbleSpawnXEnd), transform.position.y, 0), Quaternion.Euler(0f, 0f, Random.Range(-90, 90)));
        o2BubbleSpawnTimer = Random.Range(o2BubbleSpawnTimerMin, o2BubbleSpawnTimerMax);
    }
}
