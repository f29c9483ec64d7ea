/*
 * Holds the shared air value and game-running flag that the other scripts read and change, shows
 * the air on a UI Text, and loads scenes.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class DataManager : MonoBehaviour
{
    public float airLeft;
    public Text airUI;
    /// <summary>
    /// Set here rather than in Start, so scripts that read it in their own Start see true whatever
    /// order the Start calls run in.
    /// </summary>
    public bool gameIsRunning = true;
    private GameObject player;




    // Start is called before the first frame update
    void Start()
    {
        airLeft = 100;
        airUI = GameObject.FindGameObjectWithTag("AirUI").GetComponent<Text>();
        player = GameObject.FindGameObjectWithTag("Ballon");
    }

    // Update is called once per frame
    void Update()
    {

        if (airLeft > 10f)
        {
            // Drains 0.01 per second, one point every 100 seconds, and stops at 10, so this slow
            // drain alone never reaches the loss threshold.
            airLeft = airLeft - (Time.deltaTime * 0.01f);
        }

        // F2 shows two decimals: 99.5 becomes "99.50 % air".
        airUI.text = airLeft.ToString("F2") + " % air";


        if (Input.GetKeyDown("escape"))
        {
            SceneManager.LoadScene("Menu");

        }


    }
    public void GoToMEnu()
    {
        SceneManager.LoadScene("Menu");
    }

    public void PlayAgain()
    {
        SceneManager.LoadScene("Level_1");
    }
}
