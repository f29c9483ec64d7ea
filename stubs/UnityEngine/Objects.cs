// Stand-in for Unity's engine: objects, components and behaviours.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            var copy = new GameObject(original.name) { tag = original.tag };
            copy.components.AddRange(original.components.Where(c => c != original.transform).Select(c => c.CopyTo(copy)));
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            return copy;
        }

        public static void Destroy(Object obj)
        {
            // Unlike Unity, which can also destroy a single component, anything but a GameObject
            // throws here; removal from the scene still waits for the frame's end.
            Host.destroyed.Add((GameObject)obj);
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        public string tag = "Untagged";
        public bool activeSelf { get; private set; } = true;

        public GameObject(string name, bool inScene = true)
        {
            this.name = name;
            AddComponent<Transform>();
            if (inScene)
            {
                Host.scene.Add(this);
            }
        }

        public Transform transform => (Transform)components[0];

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        /// <summary>
        /// Unlike Unity, which also searches children, this looks only at this object.
        /// </summary>
        public T GetComponentInChildren<T>() => GetComponent<T>();

        /// <summary>
        /// Only sets the flag; Unity would also call OnEnable or OnDisable.
        /// </summary>
        public void SetActive(bool value) => activeSelf = value;

        public static GameObject FindGameObjectWithTag(string tag) => Host.scene.FirstOrDefault(o => o.activeSelf && o.tag == tag);

        internal void Send(string message, object argument) => components.OfType<MonoBehaviour>().ToList().ForEach(b => b.Send(message, argument));
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;

        public T GetComponent<T>() => gameObject.GetComponent<T>();

        internal Component CopyTo(GameObject copy)
        {
            var component = (Component)MemberwiseClone();
            component.gameObject = copy;
            return component;
        }
    }

    public class Transform : Component
    {
        public Vector3 position;
        public Quaternion rotation = Quaternion.identity;

        public void LookAt(Transform target)
        {
            Vector3 d = target.position - position;
            float degrees = 180 / System.MathF.PI;
            rotation = Quaternion.Euler(-System.MathF.Atan2(d.y, System.MathF.Sqrt(d.x * d.x + d.z * d.z)) * degrees, System.MathF.Atan2(d.x, d.z) * degrees, 0);
        }
    }

    public class MonoBehaviour : Component
    {
        internal bool started;

        public void StartCoroutine(IEnumerator routine) => Resume(routine);

        internal void Resume(IEnumerator routine)
        {
            if (routine.MoveNext())
            {
                Host.routines.Add((this, routine, Host.time + ((routine.Current as WaitForSeconds)?.seconds ?? 0)));
            }
        }

        internal void Send(string message, params object[] arguments)
        {
            GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(this, BindingFlags.DoNotWrapExceptions, null, arguments, null);
        }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }
}
