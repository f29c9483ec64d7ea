// Stand-in for Unity's engine: 2D physics components, input, camera, sound, UI text, scenes and the player's own calls.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum ForceMode2D { Force, Impulse }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float mass = 1;
        public float gravityScale = 1;

        public void AddForce(Vector2 force, ForceMode2D mode)
        {
            velocity = (Vector3)velocity + (Vector3)force * ((mode == ForceMode2D.Impulse ? 1 : Time.deltaTime) / mass);
        }
    }

    public class Collider2D : Component
    {
        public float radius;
        public bool isTrigger;
    }

    public class Collision2D
    {
        public Collider2D collider { get; internal set; }
    }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public Vector2 position;
        public TouchPhase phase;
    }

    public static class Input
    {
        public static int touchCount => Host.touches.Count;

        public static Touch GetTouch(int index) => Host.touches[index];

        public static bool GetKeyDown(string name) => Host.keys.Contains(name);
    }

    public class Camera : Component
    {
        public const int screenWidth = 800, screenHeight = 600;
        const float tanHalfFieldOfView = 0.57735f;
        public float nearClipPlane = 0.3f;
        public float farClipPlane = 1000;

        public static Camera main => GameObject.FindGameObjectWithTag("MainCamera").GetComponent<Camera>();

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            float unitsPerPixel = tanHalfFieldOfView * position.z / (screenHeight / 2f);
            // Unlike Unity, this ignores the camera's rotation: the offset from a fixed 800 by 600
            // screen's centre is just added to its position.
            return transform.position + new Vector3((position.x - screenWidth / 2f) * unitsPerPixel, (position.y - screenHeight / 2f) * unitsPerPixel, position.z);
        }

        public Ray ScreenPointToRay(Vector3 position) => new Ray(transform.position, ScreenToWorldPoint(new Vector3(position.x, position.y, 1)) - transform.position);
    }

    public class AudioClip : Object
    {
    }

    public class AudioSource : Component
    {
        public readonly List<AudioClip> played = new List<AudioClip>();

        /// <summary>
        /// Unlike Unity, no sound plays: the clip is only recorded and the volume scale ignored.
        /// </summary>
        public void PlayOneShot(AudioClip clip, float volumeScale) => played.Add(clip);
    }

    public static class Handheld
    {
        public static void Vibrate() => Host.vibrations++;
    }

    public static class Debug
    {
        public static void Log(object message) => System.Console.Error.WriteLine(message);
    }

    public static class Application
    {
        public static void Quit() => Host.quitAsked = true;
    }
}

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text;
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static void LoadScene(string sceneName) => Host.sceneAsked = sceneName;
    }
}
