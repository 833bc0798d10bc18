// Stand-in for the Unity engine, which can't run here: only the members that the scripts in src/
// call, plus Engine, which does the engine's part (frames, messages, Invoke and delayed Destroy).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed;

        public static implicit operator bool(Object o) =>
            o != null && !o.destroyed && !(o is Component c && c.gameObject.destroyed);

        public static void Destroy(Object obj, float t = 0f)
        {
            float due = Engine.time + t;
            if (!Engine.destroys.TryGetValue(obj, out float earlier) || due < earlier)
                Engine.destroys[obj] = due;
        }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public int layer;
        public bool activeSelf { get; private set; } = true;
        public Transform transform { get; }
        public GameObject gameObject => this;
        internal List<Component> components = new();

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            var c = new T { gameObject = this };
            components.Add(c);
            // Unity holds back Awake until the object first becomes active, but this stub sends it
            // at once, even to a component added to an inactive object.
            Engine.Send(c, "Awake");
            if (activeSelf)
                Engine.Send(c, "OnEnable");
            return c;
        }

        public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();

        public void SetActive(bool value)
        {
            if (value == activeSelf)
                return;
            activeSelf = value;
            // Only this object's own components get OnEnable or OnDisable here, whereas Unity also
            // sends them to the scripts of children whose active state in the hierarchy changes.
            foreach (var c in components)
                Engine.Send(c, value ? "OnEnable" : "OnDisable");
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;
        public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
    }

    public class Transform : Component
    {
        public Transform parent;
        public Vector3 position;
        public Quaternion rotation;
        /// <summary>
        /// Unity gives Euler angles wrapped into 0 to 360 degrees, but this stub returns them as
        /// they were set, so a pitch of -20 reads as -20, not 340.
        /// </summary>
        public Vector3 eulerAngles => rotation.eulerAngles;
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public bool freezeRotation;
    }

    public class Collider : Component { }

    public class MonoBehaviour : Component
    {
        internal bool started;

        public void Invoke(string methodName, float time) => Engine.invokes.Add((this, methodName, Engine.time + time));

        public void CancelInvoke() => Engine.invokes.RemoveAll(i => i.script == this);
    }

    public struct Vector2
    {
        public float x, y;
    }

    public struct Vector3
    {
        public float x, y, z;
        public static readonly Vector3 zero = new Vector3(0, 0, 0);

        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static implicit operator Vector2(Vector3 v) => new Vector2 { x = v.x, y = v.y };
        public override string ToString() => $"({x:F2}, {y:F2}, {z:F2})";
    }

    // Kept as Euler angles in degrees, applied about z, then x, then y, as in Unity.
    public struct Quaternion
    {
        public Vector3 eulerAngles;

        public static Quaternion Euler(float x, float y, float z) => new Quaternion { eulerAngles = new Vector3(x, y, z) };

        public static Vector3 operator *(Quaternion q, Vector3 v)
        {
            double r = Math.PI / 180, a = q.eulerAngles.z * r, b = q.eulerAngles.x * r, c = q.eulerAngles.y * r;
            double x = v.x * Math.Cos(a) - v.y * Math.Sin(a), y = v.x * Math.Sin(a) + v.y * Math.Cos(a), z = v.z;
            (y, z) = (y * Math.Cos(b) - z * Math.Sin(b), y * Math.Sin(b) + z * Math.Cos(b));
            (x, z) = (x * Math.Cos(c) + z * Math.Sin(c), z * Math.Cos(c) - x * Math.Sin(c));
            return new Vector3((float)x, (float)y, (float)z);
        }
    }

    public static class Mathf
    {
        public static float Clamp(float value, float min, float max) => Math.Min(Math.Max(value, min), max);
    }

    // The host sets this state in place of a mouse.
    public static class Input
    {
        public static bool[] mouseButtons = new bool[3];
        public static Dictionary<string, float> axes = new();

        public static bool GetMouseButton(int button) => mouseButtons[button];
        public static float GetAxis(string axisName) => axes.TryGetValue(axisName, out float v) ? v : 0f;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public class WaitForSeconds { public WaitForSeconds(float seconds) { } }

    // The engine's part, not Unity's API: runs frames of 0.02 s and sends the scripts their messages.
    public static class Engine
    {
        public static float time;
        internal static List<GameObject> objects = new();
        internal static List<(MonoBehaviour script, string method, float due)> invokes = new();
        internal static Dictionary<Object, float> destroys = new();

        public static void Run(float seconds)
        {
            for (float end = time + seconds - 0.01f; time < end;)
            {
                var scripts = objects.Where(o => o.activeSelf).SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();
                foreach (var s in scripts.Where(s => !s.started))
                {
                    s.started = true;
                    Send(s, "Start");
                }
                foreach (var message in new[] { "FixedUpdate", "Update", "LateUpdate" })
                    foreach (var s in scripts.Where(s => s && s.gameObject.activeSelf))
                        Send(s, message);
                time += 0.02f;
                foreach (var i in invokes.Where(i => i.due <= time).ToList())
                    if (invokes.Remove(i) && i.script)
                        Send(i.script, i.method);
                foreach (var obj in destroys.Where(d => d.Value <= time).Select(d => d.Key).ToList())
                {
                    destroys.Remove(obj);
                    // Unlike Unity, destroying here sends no OnDisable or OnDestroy, and a
                    // destroyed GameObject's children are not destroyed with it.
                    obj.destroyed = true;
                    objects.Remove(obj as GameObject);
                }
            }
        }

        // Stands in for physics: mover's collider has entered other.
        public static void Trigger(GameObject mover, Collider other)
        {
            foreach (var c in mover.components)
                Send(c, "OnTriggerEnter", other);
        }

        internal static void Send(Component c, string message, params object[] args) =>
            c.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(c, args);
    }
}

namespace UnityEngine.UI
{
    // MouseRotating's using needs this namespace.
    public class Button { }
}
