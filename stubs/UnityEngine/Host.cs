// Stand-in for Unity's engine: the host's side, what Unity's editor and player do (scenes, frames, physics, input).
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class Host
    {
        public static readonly List<GameObject> scene = new List<GameObject>();
        public static readonly Dictionary<string, System.Action> scenes = new Dictionary<string, System.Action>();
        public static readonly List<Touch> touches = new List<Touch>();
        public static readonly HashSet<string> keys = new HashSet<string>();
        public static bool quitAsked;
        public static int vibrations;
        public static float time;
        internal static string sceneAsked;
        internal static readonly List<GameObject> destroyed = new List<GameObject>();
        internal static readonly List<(MonoBehaviour owner, IEnumerator routine, float due)> routines = new List<(MonoBehaviour, IEnumerator, float)>();
        static HashSet<(Collider2D, Collider2D)> contacts = new HashSet<(Collider2D, Collider2D)>();

        public static void Load(string name)
        {
            scene.Clear();
            routines.Clear();
            contacts.Clear();
            destroyed.Clear();
            scenes[name]();
        }

        public static void Frame(float deltaTime)
        {
            Time.deltaTime = deltaTime;
            time += deltaTime;
            foreach (var behaviour in Active<MonoBehaviour>().Where(b => !b.started))
            {
                behaviour.started = true;
                behaviour.Send("Start");
            }
            // FixedUpdate runs exactly once per frame with the frame's delta, unlike Unity's fixed
            // timestep, which can run it several times or not at all.
            Active<MonoBehaviour>().ForEach(b => b.Send("FixedUpdate"));
            Physics();
            Active<MonoBehaviour>().ForEach(b => b.Send("Update"));
            foreach (var due in routines.Where(r => r.due <= time).ToList())
            {
                routines.Remove(due);
                due.owner.Resume(due.routine);
            }
            scene.RemoveAll(destroyed.Contains);
            routines.RemoveAll(r => destroyed.Contains(r.owner.gameObject));
            destroyed.Clear();
            keys.Clear();
            if (sceneAsked != null)
            {
                Load(sceneAsked);
                sceneAsked = null;
            }
        }

        static List<T> Active<T>() => scene.Where(o => o.activeSelf).SelectMany(o => o.components.OfType<T>()).ToList();

        static void Physics()
        {
            foreach (var body in Active<Rigidbody2D>())
            {
                body.velocity = (Vector3)body.velocity + new Vector3(0, -9.81f * body.gravityScale * Time.deltaTime, 0);
                body.transform.position += (Vector3)body.velocity * Time.deltaTime;
            }
            var colliders = Active<Collider2D>();
            var touching = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < colliders.Count; i++)
            {
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider2D a = colliders[i], b = colliders[j];
                    Vector3 between = a.transform.position - b.transform.position;
                    between.z = 0;
                    // Colliders are circles of the given radius, non-trigger contacts only send
                    // messages and never push bodies apart, and no Exit messages are sent, unlike
                    // Unity's 2D physics.
                    if ((a.GetComponent<Rigidbody2D>() == null && b.GetComponent<Rigidbody2D>() == null) || between.magnitude >= a.radius + b.radius)
                    {
                        continue;
                    }
                    touching.Add((a, b));
                    string phase = contacts.Contains((a, b)) ? "Stay2D" : "Enter2D";
                    if (a.isTrigger || b.isTrigger)
                    {
                        a.gameObject.Send("OnTrigger" + phase, b);
                        b.gameObject.Send("OnTrigger" + phase, a);
                    }
                    else
                    {
                        a.gameObject.Send("OnCollision" + phase, new Collision2D { collider = b });
                        b.gameObject.Send("OnCollision" + phase, new Collision2D { collider = a });
                    }
                }
            }
            contacts = touching;
        }
    }
}
