/*
 * Drives the game's behaviours through the static Host with xUnit, one scenario per fact: each
 * builds or loads a scene, steps frames of mostly 1/60 s, then checks positions, air, clips, flags
 * and the scene list. Host's scene, touch list, quitAsked and vibrations are static and outlive a
 * test, so tests run one at a time and each resets what it depends on; Level, for example, clears
 * touches before loading. Level loads Level_1 through the builders in Program's Scenes class and
 * runs one frame so every Start has run before a test looks. Clips are checked by name through the
 * AudioSource's played list, whose names are the AudioManager field names set by the scene
 * builder.
 */
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests
{
    /// <summary>
    /// Steps seconds × 60 frames of 1/60 s each; half a second, for example, gives 30 frames.
    /// </summary>
    static void Run(float seconds)
    {
        for (int frame = 0; frame < seconds * 60; frame++)
        {
            Host.Frame(1 / 60f);
        }
    }

    static void Scene(System.Action build)
    {
        // Overwrites any earlier Test builder, so each call loads only the objects its lambda
        // makes.
        Host.scenes["Test"] = build;
        Host.Load("Test");
    }

    static GameObject Level()
    {
        Scenes.Register();
        // Touches stay in Host across tests and would keep blowing the ballon, so they are cleared
        // before loading.
        Host.touches.Clear();
        Host.Load("Level_1");
        // One frame runs every Start, so spawners, sounds and hidden objects are set up before the
        // test looks.
        Host.Frame(1 / 60f);
        return GameObject.FindGameObjectWithTag("Ballon");
    }

    static void Park(GameObject ballon, float x, float y)
    {
        ballon.transform.position = new Vector3(x, y, 0);
        // Zeroing the velocity keeps earlier motion from carrying the ballon away from the spot
        // being tested.
        ballon.GetComponent<Rigidbody2D>().velocity = new Vector2(0, 0);
    }

    /// <summary>
    /// Throws if nothing has played, as Last needs at least one clip.
    /// </summary>
    static string LastClip(GameObject ballon) => ballon.GetComponent<AudioSource>().played.Last().name;

    static int Plays(GameObject ballon, string clip) => ballon.GetComponent<AudioSource>().played.Count(c => c.name == clip);

    [Fact]
    public void BirdFliesAndGoesOffRange()
    {
        Scene(() => new GameObject("Bird").AddComponent<BirdScript>().speed = -5);
        var bird = Host.scene[0];
        bird.transform.position = new Vector3(-9, 5, 0);
        Host.Frame(0.1f);
        // At speed -5 a 0.1 s frame moves the bird 0.5 left: -9 + (-5 × 0.1) = -9.5.
        Assert.Equal(-9.5f, bird.transform.position.x, 0.001f);
        // The next 0.2 s step takes it to -10.5, and the test expects the bird removed by then.
        Host.Frame(0.2f);
        Assert.DoesNotContain(bird, Host.scene);
    }

    [Fact]
    public void O2BubbleRisesDriftsAndPopsAtItsHeight()
    {
        Scene(() => new GameObject("o2").AddComponent<o2Script>().speed = 2);
        var bubble = Host.scene[0];
        bubble.transform.position = new Vector3(0, -20, 0);
        Vector3 last = bubble.transform.position;
        // Stops once the bubble leaves the scene, capped at 200 frames of 0.1 s; last holds its
        // position in the frame before it vanished.
        for (int frame = 0; frame < 200 && Host.scene.Contains(bubble); frame++)
        {
            last = bubble.transform.position;
            Host.Frame(0.1f);
        }
        Assert.DoesNotContain(bubble, Host.scene);
        Assert.InRange(last.y, -10.2f, 5);
        // The sideways drift must stay within 0.05 per unit risen from -20: at y -10 that allows
        // ±0.5.
        Assert.InRange(last.x, -0.1f * (last.y + 20) / 2, 0.1f * (last.y + 20) / 2);
    }

    [Fact]
    public void WindmillWingsTurn()
    {
        Scene(() => new GameObject("MuehleFluegel").AddComponent<MuehleScript>());
        // After three frames of 1/60 s the wings must hold exactly the rotation AngleAxis(-2,
        // -Vector3.forward) gives.
        Run(3 / 60f);
        Assert.Equal(Quaternion.AngleAxis(-2, -Vector3.forward), Host.scene[0].transform.rotation);
    }

    [Fact]
    public void MenuPlayLoadsLevel1()
    {
        Scenes.Register();
        Host.Load("Menu");
        Scenes.Find<MenuManager>().PlayGame();
        Host.Frame(1 / 60f);
        Assert.NotNull(GameObject.FindGameObjectWithTag("Ballon"));
    }

    [Fact]
    public void MenuExitQuits()
    {
        Scenes.Register();
        Host.Load("Menu");
        // quitAsked is static and never reset by Load, so an earlier test could leave it true.
        Host.quitAsked = false;
        Scenes.Find<MenuManager>().ExitGame();
        Assert.True(Host.quitAsked);
    }

    [Fact]
    public void AirDrainsSlowlyWhileAboveTen()
    {
        Level();
        var data = Scenes.Find<DataManager>();
        Run(1);
        // After one second of 60 frames the air text must read 99.99 % air.
        Assert.Equal("99.99 % air", Scenes.Find<UnityEngine.UI.Text>().text);
        data.airLeft = 10;
        Run(1);
        // At 10 the air must not drain at all during the next second.
        Assert.Equal(10, data.airLeft);
    }

    [Fact]
    public void EscapeKeyLoadsMenu()
    {
        Level();
        // Keys are cleared at the end of each frame, so the key is added right before the frame
        // that reads it.
        Host.keys.Add("escape");
        Host.Frame(1 / 60f);
        Assert.NotNull(Scenes.Find<MenuManager>());
        // Loading the menu clears the scene, so the level's ballon must be gone.
        Assert.Null(GameObject.FindGameObjectWithTag("Ballon"));
    }

    [Fact]
    public void EndScreenButtonsLoadMenuOrLevelAfresh()
    {
        Level();
        Scenes.Find<DataManager>().GoToMEnu();
        Host.Frame(1 / 60f);
        Assert.NotNull(Scenes.Find<MenuManager>());

        Level();
        var data = Scenes.Find<DataManager>();
        data.airLeft = 50;
        data.PlayAgain();
        Host.Frame(1 / 60f);
        Host.Frame(1 / 60f);
        Assert.NotSame(data, Scenes.Find<DataManager>());
        // PlayAgain must bring a fresh DataManager whose air is back at 100, not the 50 set on the
        // old one.
        Assert.Equal(100, Scenes.Find<DataManager>().airLeft, 0.01f);
    }

    [Fact]
    public void LevelStartPlaysMonologAndHidesEndScreenAndWalpol()
    {
        var ballon = Level();
        var audio = ballon.GetComponent<AudioManager>();
        Assert.Equal("startMonolog", LastClip(ballon));
        Assert.False(audio.endScreen.activeSelf);
        Assert.False(audio.walpol.activeSelf);
    }

    [Fact]
    public void SpawnerPutsCloudsBirdsBlockersAndBubblesAheadOfTheBallon()
    {
        var ballon = Level();
        float x = ballon.transform.position.x;
        Assert.Equal(x + 55, Scenes.Find<BirdScript>().transform.position.x, 0.001f);
        // The cloud and the blocker both carry WolkeScript, so each spawned one must be 55 ahead
        // in x and there must be exactly two.
        Assert.All(Host.scene.Where(o => o.GetComponent<WolkeScript>() != null), o => Assert.Equal(x + 55, o.transform.position.x, 0.001f));
        Assert.Equal(2, Scenes.Count<WolkeScript>());
        // An air bubble must start at y -20 and at least 10 ahead of the ballon.
        Assert.Contains(Host.scene, o => o.GetComponent<o2Script>() != null && o.transform.position.y == -20 && o.transform.position.x >= x + 10);
        Run(8.5f);
        // With the level's bird timer of 4 to 8 seconds and cloud timers of 3 to 6 and 8 to 12, at
        // least one more bird and one more cloud must appear in 8.5 seconds.
        Assert.True(Scenes.Count<BirdScript>() >= 2);
        Assert.True(Scenes.Count<WolkeScript>() >= 3);
    }

    [Fact]
    public void FontainMakesBubblesAtItsPlace()
    {
        Level();
        Vector3 fontain = Scenes.Find<BubbleFontainScript>().transform.position;
        // The fountain must already have put a bubble at its own height within one unit either
        // side, matching its spawn range of -1 to 1.
        Assert.Contains(Host.scene, o => o.GetComponent<o2Script>() != null && o.transform.position.y == fontain.y && System.Math.Abs(o.transform.position.x - fontain.x) <= 1);
    }

    [Fact]
    public void CameraFollowsTheBallonWithinItsHeights()
    {
        var ballon = Level();
        var camera = Camera.main.transform;
        // Without gravity the parked height holds, so each frame checks only the camera's clamp.
        ballon.GetComponent<Rigidbody2D>().gravityScale = 0;
        // Pairs of ballon height and expected camera height: 7 stays 7, 20 is held at 15 and -5 at
        // 0, with the camera at z -20 over the ballon's x.
        foreach (var (y, cameraY) in new[] { (7f, 7f), (20f, 15f), (-5f, 0f) })
        {
            Park(ballon, 100, y);
            Host.Frame(1 / 60f);
            Assert.Equal(new Vector3(ballon.transform.position.x, cameraY, -20), camera.position);
        }
    }

    [Fact]
    public void HeldTouchBlowsTheBallonAwayFromIt()
    {
        var ballon = Level();
        var touch = Scenes.Find<TouchControl>();
        var body = ballon.GetComponent<Rigidbody2D>();
        Park(ballon, 100, 8);
        Host.Frame(1 / 60f);
        Assert.False(touch.windGeistParticle.activeSelf);
        // A touch left of the 800 by 600 screen's centre; its Began frame must not push the ballon
        // yet.
        Host.touches.Add(new Touch { position = new Vector2(300, 300), phase = TouchPhase.Began });
        Host.Frame(1 / 60f);
        Assert.Equal(0, body.velocity.x);
        // The same touch held as Moved must give the ballon rightward speed, away from the touch,
        // within half a second.
        Host.touches[0] = new Touch { position = new Vector2(300, 300), phase = TouchPhase.Moved };
        Run(0.5f);
        Assert.True(body.velocity.x > 0);
        // One blow sound in the first half second, a second one by the full second.
        Assert.Equal(1, Plays(ballon, "blow"));
        Assert.True(touch.windGeistParticle.activeSelf);
        // The trailing wind effect must sit 3.78 left of the ballon.
        Assert.Equal(ballon.transform.position.x - 3.78f, touch.windGeistParticleTrans.transform.position.x, 0.01f);
        Run(0.5f);
        Assert.Equal(2, Plays(ballon, "blow"));
        // Once the game stops, the held touch must no longer show the wind effect.
        Scenes.Find<DataManager>().gameIsRunning = false;
        Host.Frame(1 / 60f);
        Assert.False(touch.windGeistParticle.activeSelf);
    }

    [Fact]
    public void FlightBoundsPushTheBallonBackAndLessAirMakesItHeavier()
    {
        var ballon = Level();
        var body = ballon.GetComponent<Rigidbody2D>();
        Park(ballon, 20, 8);
        Host.Frame(1 / 60f);
        // Parked near the left end at 20 the ballon must be pushed right, and past the finish at
        // 1700 pushed left.
        Assert.True(body.velocity.x > 0);
        Park(ballon, 1700, 8);
        Host.Frame(1 / 60f);
        Assert.True(body.velocity.x < 0);
        Park(ballon, 100, 35);
        Host.Frame(1 / 60f);
        // Gravity scale 0.02 alone adds only about 0.0033 of fall per frame, so falling faster
        // than 0.05 means the height limit pushed it down.
        Assert.True(body.velocity.y < -0.05f);
        body.velocity = new Vector2(0, -2);
        Host.Frame(1 / 60f);
        // A fall of 2 must be slowed rather than sped up.
        Assert.True(body.velocity.y > -2.01f);
        Scenes.Find<DataManager>().airLeft = 50;
        Host.Frame(1 / 60f);
        // At 50 air the body's mass must become 1.2.
        Assert.Equal(1.2f, body.mass, 0.001f);
    }

    [Fact]
    public void WindmillTreeAndBirdCostAir()
    {
        var ballon = Level();
        var data = Scenes.Find<DataManager>();
        // Parked 100 below everything, the ballon touches nothing while 13.1 seconds pass.
        Park(ballon, 300, -100);
        Run(13.1f);
        int vibrations = Host.vibrations;
        float air = data.airLeft;
        Park(ballon, 300, 4);
        Run(1);
        // One second against the mill at (300, 4) must cost about 0.8 air, one vibration and the
        // millStuck clip.
        Assert.Equal(air - 0.8f, data.airLeft, 0.05f);
        Assert.Equal("millStuck", LastClip(ballon));
        Assert.Equal(vibrations + 1, Host.vibrations);
        Run(8);
        air = data.airLeft;
        Park(ballon, 200, 0);
        Run(1);
        // Eight seconds later, one second at the tree must cost about 0.5 air.
        Assert.Equal(air - 0.5f, data.airLeft, 0.05f);
        Assert.Equal("treeStuck", LastClip(ballon));
        Park(ballon, 250, -100);
        air = data.airLeft;
        // A bird cloned from the spawner's template right onto the ballon must cost 10 air in one
        // frame.
        Object.Instantiate(Scenes.Find<ObjectSpawner>().bird[0], ballon.transform.position, Quaternion.identity);
        Host.Frame(1 / 60f);
        Assert.Equal(air - 10, data.airLeft, 0.01f);
        Assert.Equal("birdHit", LastClip(ballon));
    }

    [Fact]
    public void O2BubbleGivesAirUnder110()
    {
        var ballon = Level();
        var data = Scenes.Find<DataManager>();
        var o2Bubble = Scenes.Find<ObjectSpawner>().o2Bubble[0];
        Park(ballon, 300, -100);
        var bubble = Object.Instantiate(o2Bubble, ballon.transform.position, Quaternion.identity);
        Host.Frame(1 / 60f);
        // From 100, a bubble on the ballon lifts air to 110, plays plop and is removed.
        Assert.Equal(110, data.airLeft, 0.01f);
        Assert.Equal("plop", LastClip(ballon));
        Assert.DoesNotContain(bubble, Host.scene);
        data.airLeft = 110;
        Object.Instantiate(o2Bubble, ballon.transform.position, Quaternion.identity);
        Host.Frame(1 / 60f);
        // At 110 another bubble must give nothing more.
        Assert.Equal(110, data.airLeft, 0.01f);
    }

    [Fact]
    public void HintZonesPlayTheirHints()
    {
        var ballon = Level();
        // Each hint zone is a radius-30 trigger; parking on it must play the clip named like its
        // tag, ignoring case.
        foreach (var tag in new[] { "BubbleHinweis", "CaveHinweis", "BlueSkyHinweis", "GoalHinweis" })
        {
            Vector3 zone = GameObject.FindGameObjectWithTag(tag).transform.position;
            Park(ballon, zone.x, zone.y);
            Host.Frame(1 / 60f);
            Assert.Equal(tag, LastClip(ballon), ignoreCase: true);
        }
    }

    [Fact]
    public void FinishWinsAndShowsWalpolThenEndScreen()
    {
        var ballon = Level();
        var data = Scenes.Find<DataManager>();
        var audio = ballon.GetComponent<AudioManager>();
        float air = data.airLeft;
        Park(ballon, 1640, 8);
        Host.Frame(1 / 60f);
        // Touching the finish adds 10 air, stops the game and switches gravity off.
        Assert.Equal(air + 10, data.airLeft, 0.01f);
        Assert.False(data.gameIsRunning);
        Assert.Equal(0, ballon.GetComponent<Rigidbody2D>().gravityScale);
        Run(1);
        // Within a second the ballon must drift to about x 1643.
        Assert.Equal(1643, ballon.transform.position.x, 0.1f);
        // Timeline after the finish: the win clip by 5.1 s while walpol stays hidden, walpol shown
        // by 9.6 s, the end screen only by 11.1 s.
        Run(4.1f);
        Assert.Equal("win", LastClip(ballon));
        Assert.False(audio.walpol.activeSelf);
        Run(4.5f);
        Assert.True(audio.walpol.activeSelf);
        Assert.False(audio.endScreen.activeSelf);
        Run(1.5f);
        Assert.True(audio.endScreen.activeSelf);
    }

    [Fact]
    public void NoAirLosesAndShowsEndScreen()
    {
        var ballon = Level();
        var data = Scenes.Find<DataManager>();
        data.airLeft = 1;
        // At 1 air the next frame must lose the game, drop the ballon with gravity scale 100 and
        // play lose.
        Host.Frame(1 / 60f);
        Assert.False(data.gameIsRunning);
        Assert.Equal(100, ballon.GetComponent<Rigidbody2D>().gravityScale);
        Assert.Equal("lose", LastClip(ballon));
        // The end screen must stay hidden through 5.9 s more and show by 6.1 s.
        Run(5.9f);
        Assert.False(ballon.GetComponent<AudioManager>().endScreen.activeSelf);
        Run(0.2f);
        Assert.True(ballon.GetComponent<AudioManager>().endScreen.activeSelf);
    }

    [Fact]
    public void CloudPushesTheBallonLeftAndGoesOffRange()
    {
        var ballon = Level();
        var audio = ballon.GetComponent<AudioManager>();
        Park(ballon, 300, -100);
        Run(13.1f);
        var cloud = Object.Instantiate(Scenes.Find<ObjectSpawner>().wolke[0], ballon.transform.position, Quaternion.identity);
        Run(0.5f);
        // A cloud cloned onto the ballon must push it left within half a second and play
        // cloudStuck.
        Assert.True(ballon.GetComponent<Rigidbody2D>().velocity.x < 0);
        Assert.Equal("cloudStuck", LastClip(ballon));
        // Moved to x -9.99 the cloud must be removed within one frame.
        cloud.transform.position = new Vector3(-9.99f, 50, 0);
        Host.Frame(1 / 60f);
        Assert.DoesNotContain(cloud, Host.scene);
        // Called directly, with no collision at all.
        audio.playCloudBlockerStuck();
        Assert.Equal("cloudBlockerStuck", LastClip(ballon));
    }
}
