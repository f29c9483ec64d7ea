/*
 * Plays the game's sound effects through one AudioSource and, after a win or loss, reveals the end
 * screen and the walpol object on timers. Gameplay scripts call the public play methods, and most
 * of them play only while DataManager reports the game as running. Two flags limit repeats.
 * isPlaying holds back the blow sound for 0.8 seconds. isPlayingCloudAndTree holds back the tree,
 * mill, cloud and start sounds while a hint or stuck sound is playing. Each flag is cleared by a
 * timed coroutine, so the component must stay active for the flags to reset.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class AudioManager : MonoBehaviour
{
    DataManager dataManager;
    public AudioSource audioS;
    public AudioClip caveAmbient;
    public AudioClip birdHit;
    public AudioClip treeStuck;
    public AudioClip millStuck;
    public AudioClip cloudStuck;
    public AudioClip cloudBlockerStuck;
    public AudioClip win;
    public AudioClip plop;
    public AudioClip bubbleHinweis;
    public AudioClip caveHinweis;
    public AudioClip blueSkyHinweis;
    public AudioClip goalHinweis;
    public AudioClip blow;
    public AudioClip lose;
    public AudioClip startMonolog;
    public GameObject endScreen;
    public GameObject walpol;
    private bool isPlaying;
    /// <summary>
    /// True while a hint, stuck or opening sound is running. It blocks the tree, mill, cloud and
    /// start sounds but not the hints, which set it again themselves.
    /// </summary>
    private bool isPlayingCloudAndTree;
    /// <summary>
    /// Set to 1 in Start, which lets sounds play; being private, nothing outside this class can
    /// change it.
    /// </summary>
    int soundOn;

    void Start()
    {
        dataManager=GameObject.FindGameObjectWithTag("DataManager").GetComponent<DataManager>();
        walpol = GameObject.FindGameObjectWithTag("walpol");
        audioS = GetComponent <AudioSource>();
        endScreen = GameObject.FindGameObjectWithTag("endScreen");
        soundOn = 1;
        // Both objects are found by tag before being deactivated, so they must be active in the
        // scene at load, because FindGameObjectWithTag only finds active objects.
        endScreen.SetActive(false);
        walpol.SetActive(false);
        // Called before the flag below is set, so that flag does not block the start monolog.
        playStartMonolog();
        isPlayingCloudAndTree=true;
        // Holds off stuck sounds for 13 seconds while the opening monolog plays.
        StartCoroutine(WaitSoundCloudAndTree(13));
    }

       public void playBubbleHinweis()
    {
        if (soundOn == 1 && dataManager.gameIsRunning)
        {
            audioS.PlayOneShot(bubbleHinweis, 5.0f);
            isPlayingCloudAndTree=true;
            // Every hint starts a new 8-second block, but earlier coroutines keep running: a hint
            // at 0 s and another at 5 s leave the flag cleared at 8 s by the first, not at 13 s.
            StartCoroutine(WaitSoundCloudAndTree(8));
        }
    }

        public void playCaveHinweis()
    {
        if (soundOn == 1 && dataManager.gameIsRunning)
        {
            audioS.PlayOneShot(caveHinweis, 5.0f);
            isPlayingCloudAndTree=true;
            StartCoroutine(WaitSoundCloudAndTree(8));
        }
    }

        public void playBlueSkyHinweis()
    {
        if (soundOn == 1 && dataManager.gameIsRunning)
        {
            audioS.PlayOneShot(blueSkyHinweis, 5.0f);
            isPlayingCloudAndTree=true;
            StartCoroutine(WaitSoundCloudAndTree(8));
        }
    }

    public void playGoalHinweis()
    {
        // Unlike the other hints, this one ignores gameIsRunning, so it still plays after the game
        // has ended.
        if (soundOn == 1)
        {
            audioS.PlayOneShot(goalHinweis, 5.0f);
            isPlayingCloudAndTree=true;
            StartCoroutine(WaitSoundCloudAndTree(8));
        }
    }

    public void playBlowSound()
    {
        if (soundOn == 1 && !isPlaying && dataManager.gameIsRunning)
        {
            audioS.PlayOneShot(blow, 0.6f);
            isPlaying=true;
            // TouchControl calls this every frame a touch pushes the balloon, and this 0.8-second
            // gate keeps the sound from restarting each frame.
            StartCoroutine(Waitsound(.8f));
        }
        
    }
        public void playPlopSound()
    {
        if (soundOn == 1 && dataManager.gameIsRunning)
        {
            audioS.PlayOneShot(plop, 5.0f);
        }
        
    }

    public void playLoseSound()
    {
        if (soundOn == 1)
        {
            audioS.PlayOneShot(lose, 5.0f);
            // The end screen appears 6 seconds after the loss sound starts.
            StartCoroutine(WaitEndScreen());
        }
    }

    public void playBirdHitSound()
    {
        if (soundOn == 1 && dataManager.gameIsRunning)
        {
            audioS.PlayOneShot(birdHit, 5.0f);
        }
    }

    public void playTreeStuck()
    {
        if (soundOn == 1 && !isPlayingCloudAndTree && dataManager.gameIsRunning)
        {
            audioS.PlayOneShot(treeStuck, 5.0f);
            isPlayingCloudAndTree=true;
            StartCoroutine(WaitSoundCloudAndTree(8));
        }
    }

    public void playStartMonolog()
    {
        if (soundOn == 1 && !isPlayingCloudAndTree && dataManager.gameIsRunning)
        {
            audioS.PlayOneShot(startMonolog, 5.0f);
        }
    }

    public void playMillStuck()
    {
        if (soundOn == 1 && !isPlayingCloudAndTree && dataManager.gameIsRunning)
        {
            audioS.PlayOneShot(millStuck, 5.0f);
            // Also vibrates a handheld device, and the 8-second gate limits both the sound and the
            // vibration.
            Handheld.Vibrate();
            isPlayingCloudAndTree=true;
            StartCoroutine(WaitSoundCloudAndTree(8));
        }
    }

    public void playCloudStuck()
    {
        if (soundOn == 1 && !isPlayingCloudAndTree && dataManager.gameIsRunning)
        {
            audioS.PlayOneShot(cloudStuck, 6.0f);
            isPlayingCloudAndTree=true;
            StartCoroutine(WaitSoundCloudAndTree(8));
        }
    }

    public void playCloudBlockerStuck()
    {
        // Has no gate and ignores gameIsRunning.
        if (soundOn == 1)
        {
            audioS.PlayOneShot(cloudBlockerStuck, 1.0f);
        }
    }

    public void playWinSound()
    {
        if (soundOn == 1)
        {
            audioS.PlayOneShot(win, 5.0f);
            // Starts two timers side by side: walpol appears after 4.5 seconds and the end screen
            // after 6.
            StartCoroutine(WaitEndScreen());
            StartCoroutine(WaitWalpol());
        }
    }

    private IEnumerator Waitsound(float time)
    {
        yield return new WaitForSeconds(time);
        isPlaying=false;
    }
  private IEnumerator WaitSoundCloudAndTree(float time)
    {
        yield return new WaitForSeconds(time);
        // Clears the flag when the wait ends, even if a later call has set it again in the
        // meantime.
        isPlayingCloudAndTree = false;
    }
    private IEnumerator WaitEndScreen()
    {
        yield return new WaitForSeconds(6);
        endScreen.SetActive(true);
    }

    private IEnumerator WaitWalpol()
    {
        yield return new WaitForSeconds(4.5f);
        walpol.SetActive(true);
    }
    
}
