// The game's start: the host's part that Unity's scenes and player would do. It builds the Menu and Level_1
// scenes in code, presses Play, then runs Level_1 frame by frame on the stand-in engine (stubs/UnityEngine).
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

// Scene builders must be registered first: Load looks one up by name and throws for an unknown
// one.
Scenes.Register();
Host.Load("Menu");
// Find takes the first MenuManager in the scene and throws if there is none; a scene requested
// here is only loaded at the end of the next Frame.
Scenes.Find<MenuManager>().PlayGame();
// A zero-length frame runs pending Start calls and the requested scene load without moving
// anything or advancing time.
Host.Frame(0);
// The first argument is the run length in seconds, 10 by default, so 600 frames at 60 per second.
float seconds = args.Length > 0 ? float.Parse(args[0]) : 10;
// A touch needs both screen coordinates, so it is added only with three or more arguments, and it
// stays held as Moved for the whole run.
if (args.Length > 2)
{
    Host.touches.Add(new Touch { position = new Vector2(float.Parse(args[1]), float.Parse(args[2])), phase = TouchPhase.Moved });
}
// Stops early once Application.Quit sets quitAsked.
for (int frame = 1; frame <= seconds * 60 && !Host.quitAsked; frame++)
{
    Host.Frame(1 / 60f);
    // Every 60th frame is one simulated second, so the report prints whole seconds.
    if (frame % 60 == 0)
    {
        // Looked up again each second because a scene load replaces every object.
        var ballon = GameObject.FindGameObjectWithTag("Ballon");
        var played = ballon.GetComponent<AudioSource>().played;
        System.Console.WriteLine($"{frame / 60}s  {GameObject.FindGameObjectWithTag("AirUI").GetComponent<Text>().text}  ballon {ballon.transform.position}  camera {Camera.main.transform.position}  clouds {Scenes.Count<WolkeScript>()}  birds {Scenes.Count<BirdScript>()}  bubbles {Scenes.Count<o2Script>()}  clips: {string.Join(" ", played.Select(c => c.name))}");
        // Clearing after each report makes each line list only the clips played in that second.
        played.Clear();
    }
}

public static class Scenes
{
    public static void Register()
    {
        Host.scenes["Menu"] = Menu;
        Host.scenes["Level_1"] = Level1;
    }

    /// <summary>
    /// Returns the first matching component in scene order, inactive objects included; First throws
    /// when none exists.
    /// </summary>
    public static T Find<T>() => Host.scene.Select(o => o.GetComponent<T>()).First(c => c != null);

    /// <summary>
    /// Counts objects with at least one such component, active or not; templates kept out of the
    /// scene are never counted.
    /// </summary>
    public static int Count<T>() => Host.scene.Count(o => o.GetComponent<T>() != null);

    static void Menu()
    {
        new GameObject("Menu").AddComponent<MenuManager>();
    }

    /// <summary>
    /// The tag doubles as the name. A positive radius adds a circle collider; inScene false makes a
    /// template kept out of Host.scene, so it gets no frames or physics and serves only as an
    /// Instantiate original.
    /// </summary>
    static GameObject Make(string tag, float x, float y, float radius = 0, bool trigger = false, bool inScene = true)
    {
        var made = new GameObject(tag, inScene) { tag = tag };
        made.transform.position = new Vector3(x, y, 0);
        if (radius > 0)
        {
            var collider = made.AddComponent<Collider2D>();
            collider.radius = radius;
            collider.isTrigger = trigger;
        }
        return made;
    }

    static void Level1()
    {
        Make("DataManager", 0, 0).AddComponent<DataManager>();
        Make("AirUI", 0, 0).AddComponent<Text>();
        var ballon = Make("Ballon", 10, 8, 1);
        ballon.AddComponent<Rigidbody2D>().gravityScale = 0.02f;
        ballon.AddComponent<AudioSource>();
        var audio = ballon.AddComponent<AudioManager>();
        // Fills every public AudioClip field with a clip named after the field, so the names in
        // AudioSource.played match the field names.
        foreach (var clip in typeof(AudioManager).GetFields().Where(f => f.FieldType == typeof(AudioClip)))
        {
            clip.SetValue(audio, new AudioClip { name = clip.Name });
        }
        ballon.AddComponent<Ballon>();
        // These carry only a transform and a tag, so they are reached by tag lookup.
        Make("LilBoy", 1650, 8);
        Make("endScreen", 0, 0);
        Make("walpol", 1655, 8);
        Make("WindGeistParticle", 0, 0);
        Make("WindGeistParticleTrans", 0, 0);
        var camera = Make("MainCamera", 10, 8);
        camera.AddComponent<Camera>();
        camera.AddComponent<CameraControl>();
        camera.AddComponent<TouchControl>();

        // Templates outside the scene; the spawner and fountain below are handed them as originals
        // to clone.
        var wolke = Make("Wolke", 0, 0, 2, true, false);
        wolke.AddComponent<WolkeScript>().speed = -2;
        var bird = Make("Bird", 0, 0, 0.5f, false, false);
        bird.AddComponent<BirdScript>().speed = -5;
        var wolkeBlocker = Make("WolkeBlocker", 0, 0, 2, false, false);
        wolkeBlocker.AddComponent<WolkeScript>().speed = -1;
        var o2Bubble = Make("o2", 0, 0, 0.5f, true, false);
        o2Bubble.AddComponent<o2Script>().speed = 2;

        var spawner = Make("ObjectSpawner", 0, 0).AddComponent<ObjectSpawner>();
        spawner.wolke = new[] { wolke };
        spawner.wolkeSpawnTimerMin = 3;
        spawner.wolkeSpawnTimerMax = 6;
        spawner.wolkeSpawnHeightStart = 4;
        spawner.wolkeSpawnHeightEnd = 14;
        spawner.bird = new[] { bird };
        spawner.birdSpawnTimerMin = 4;
        spawner.birdSpawnTimerMax = 8;
        spawner.birdSpawnHeightStart = 2;
        spawner.birdSpawnHeightEnd = 14;
        spawner.wolkeBlocker = new[] { wolkeBlocker };
        spawner.wolkeBlockerSpawnTimerMin = 8;
        spawner.wolkeBlockerSpawnTimerMax = 12;
        spawner.wolkeBlockerSpawnHeightStart = 10;
        spawner.wolkeBlockerSpawnHeightEnd = 15;
        spawner.o2Bubble = new[] { o2Bubble };
        spawner.o2BubbleSpawnTimerMin = 2;
        spawner.o2BubbleSpawnTimerMax = 4;

        var fontain = Make("BubbleFontain", 650, -5).AddComponent<BubbleFontainScript>();
        fontain.o2Bubble = new[] { o2Bubble };
        fontain.o2BubbleSpawnXStart = -1;
        fontain.o2BubbleSpawnXEnd = 1;
        fontain.o2BubbleSpawnTimerMin = 1;
        fontain.o2BubbleSpawnTimerMax = 2;

        // The mill and tree get solid colliders of radius 3; the hint zones and finish are
        // radius-30 triggers.
        Make("MuehleFluegel", 300, 4, 3).AddComponent<MuehleScript>();
        Make("Tree", 200, 0, 3);
        Make("BubbleHinweis", 100, 8, 30, true);
        Make("CaveHinweis", 550, 8, 30, true);
        Make("BlueSkyHinweis", 800, 8, 30, true);
        Make("GoalHinweis", 1550, 8, 30, true);
        Make("Finish", 1640, 8, 30, true);
    }
}
