/*
 * Moves the player's balloon inside the level bounds, turns its collisions into changes to the
 * shared air value in DataManager, and decides whether the game is won or lost. Its Rigidbody2D
 * gets boundary impulses each frame, and its mass rises as air drops. Mills, trees and birds lower
 * airLeft, bubbles raise it, and hint triggers are passed to the AudioManager on the same
 * GameObject. Reaching the finish or running out of air sets gameIsRunning to false, which stops
 * the touch control and most sounds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Ballon : MonoBehaviour
{

    public float speed = 1f;
    private float winSpeed;
    public float energy;
    private DataManager dataManager;// script abfragen
    private GameObject lilBoy;
    Rigidbody2D rb;
    Vector3 pushDownVectorY;
    Vector3 pushRightVectorX;
    AudioManager audioP;
    bool didWin;


    // Start is called before the first frame update
    void Start()
    {
        didWin = false;
        winSpeed = 3.0f;
        dataManager = GameObject.FindGameObjectWithTag("DataManager").GetComponent<DataManager>();
        lilBoy = GameObject.FindGameObjectWithTag("LilBoy");

        pushDownVectorY = new Vector2(0, -0.11f);
        pushRightVectorX = new Vector2(0.11f, 0);


        rb = gameObject.GetComponent<Rigidbody2D>();
        // The AudioManager is taken from this same GameObject, so both components must sit on the
        // balloon.
        audioP = gameObject.GetComponent<AudioManager>();
    }

    // Update is called once per frame
    void Update()
    {

        if (transform.position.y >= 30)
        {
            // Above height 30 the balloon gets small downward impulses until it falls faster than
            // 1 unit per second, which caps its height without a hard wall.
            if (rb.velocity.y > -1.0f)
            {
                rb.AddForce(pushDownVectorY, ForceMode2D.Impulse);
            }
        }

        // Per-frame impulses keep x roughly between 40 and 1660.
        if (transform.position.x <= 40)
        {
            rb.AddForce(pushRightVectorX, ForceMode2D.Impulse);
        }

        if (transform.position.x > 1660)
        {
            rb.AddForce(-pushRightVectorX, ForceMode2D.Impulse);
        }


        if (didWin)
        {
            var step = winSpeed * Time.deltaTime; // calculate distance to move

            // After a win the balloon glides toward the LilBoy object at 3 units per second, with
            // gravity and velocity already zeroed in WinGame.
            transform.position = Vector3.MoveTowards(transform.position, lilBoy.transform.position, step);

        }

        // Lose sets gameIsRunning to false, so this fires only once.
        if (dataManager.airLeft <= 1f && dataManager.gameIsRunning)
        {
            Lose();
        }


        // Mass grows as air runs out: 100 air gives 1.1, 10 gives 2 and 2 gives 6, so the same
        // touch push moves the balloon less.
        rb.mass = 1f + (10 / dataManager.airLeft);
    }

    private void FixedUpdate()
    {
    }

    void OnCollisionStay2D(Collision2D col)
    {
        if (col.collider.tag == "MuehleFluegel")
        {
            // While touching, air drains per second of contact: 0.8 for a mill blade, 0.5 for a
            // tree.
            dataManager.airLeft = dataManager.airLeft - (0.8f * Time.deltaTime);

            audioP.playMillStuck();

        }

        if (col.collider.tag == "Tree")
        {
            dataManager.airLeft = dataManager.airLeft - (0.5f * Time.deltaTime);

            audioP.playTreeStuck();
        }

    }

    void OnCollisionEnter2D(Collision2D col)
    {

        if (col.collider.tag == "Bird")
        {
            // A bird costs 10 air once per new contact.
            dataManager.airLeft = dataManager.airLeft - 10.0f;
            audioP.playBirdHitSound();
        }


    }
    void OnTriggerEnter2D(Collider2D col)
    {
        if (col.tag == "o2")
        {
            audioP.playPlopSound();
            Destroy(col.gameObject);

            // Air is added only while below 110, so it can end up to 10 above that limit: 109
            // becomes 119.
            if (dataManager.airLeft < 110f)
            {
                dataManager.airLeft += 10;
            }

        }

        if (col.tag == "Finish")
        {
            // The finish adds 10 air without the 110 limit.
            dataManager.airLeft += 10;
            WinGame();
            Debug.Log("You Made It");
        }

        if (col.tag == "BubbleHinweis")
        {
            audioP.playBubbleHinweis();
        }

        if (col.tag == "CaveHinweis")
        {
            audioP.playCaveHinweis();
        }

        if (col.tag == "GoalHinweis")
        {
            audioP.playGoalHinweis();
        }

        if (col.tag == "BlueSkyHinweis")
        {
            audioP.playBlueSkyHinweis();
        }

    }

    void WinGame()
    {
        rb.gravityScale = 0;
        rb.velocity = new Vector2(0, 0);
        didWin = true;

        dataManager.gameIsRunning = false;
        // The win sound comes 5 seconds after the finish, so with AudioManager's timers walpol
        // shows at 9.5 s and the end screen at 11 s.
        StartCoroutine(WaitFinish());
    }

    void Lose()
    {
        // A gravity scale of 100 makes the balloon drop sharply on loss.
        rb.gravityScale = 100;
        rb.velocity = new Vector2(0, 0);

        dataManager.gameIsRunning = false;
        audioP.playLoseSound();
    }
    IEnumerator WaitFinish()
    {
        yield return new WaitForSeconds(5);
        audioP.playWinSound();
    }
}
