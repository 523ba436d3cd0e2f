// Stand-in for the Unity engine (UnityEngine and UnityEngine.UI), which no registry serves: only the members
// that the game's scripts and the host (example/, tests/) call. Engine holds the scene and lets simulated game
// time run in frames of a fixed length; every collider is a sphere of radius 0.5 round its position.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine {
        public const float frame = 0.02f;
        public static float time;
        public static List<GameObject> objects = new List<GameObject>();
        static List<(float at, Action act)> timers = new List<(float, Action)>();

        public static void Reset()
        {
            objects.Clear();
            timers.Clear();
            PlayerPrefs.values.Clear();
            time = 0;
        }

        // A template outside the running scene, as a prefab is.
        public static GameObject Prefab(string name)
        {
            var prefab = new GameObject(name);
            objects.Remove(prefab);
            return prefab;
        }

        public static void After(float seconds, Action act)
        {
            if (seconds <= 0)
                act();
            else
                timers.Add((time + seconds, act));
        }

        public static List<T> Live<T>() => objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components).OfType<T>().ToList();

        public static void Run(float seconds)
        {
            for (int i = 0; i < Math.Round(seconds / frame); i++)
                Frame();
        }

        public static void Frame()
        {
            time += frame;
            foreach (var c in Live<Component>().Where(c => !c.started))
            {
                c.started = true;
                // Awake and Start run back to back on a component's first frame here, unlike
                // Unity, which calls Awake as soon as a component is added to an active object.
                c.Send("Awake");
                c.Send("Start");
            }
            foreach (var c in Live<Component>())
                c.Send("Update");
            foreach (var body in Live<Rigidbody>())
            {
                Vector3 from = body.transform.position, move = body.velocity * frame;
                body.transform.position = from + move;
                foreach (var col in Live<Collider>())
                {
                    Vector3 to = col.transform.position - from;
                    float along = Math.Clamp(Vector3.Dot(to, move) / Vector3.Dot(move, move), 0, 1);
                    // Every collider acts as a trigger here, and OnTriggerEnter goes only to the
                    // moving body's components. Unity, by contrast, needs one collider to be a
                    // trigger and notifies both objects.
                    if (col.gameObject != body.gameObject && objects.Contains(body.gameObject) && to.magnitude > 0.5f
                        && (to - move * along).magnitude <= 0.5f)
                        foreach (var c in body.gameObject.components.ToList())
                            c.Send("OnTriggerEnter", col);
                }
            }
            foreach (var t in timers.Where(t => t.at <= time + 0.001f).ToList())
            {
                timers.Remove(t);
                t.act();
            }
        }
    }

    public class Object {
        public string name;

        public static Object Instantiate(Object original) => ((GameObject)original).Clone();

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            var clone = (GameObject)Instantiate((Object)original);
            clone.transform.position = position;
            clone.transform.rotation = rotation;
            return clone as T;
        }

        /// <summary>
        /// With t of 0 the object leaves the scene list at once, unlike Unity, which always delays
        /// destruction until after the current Update loop.
        /// </summary>
        public static void Destroy(Object obj, float t = 0) => Engine.After(t, () => Engine.objects.Remove((GameObject)obj));

        public static void DontDestroyOnLoad(Object target) { }

        public static Object FindObjectOfType(Type type) => Engine.Live<Component>().FirstOrDefault(type.IsInstanceOfType);
    }

    public class GameObject : Object {
        public string tag = "Untagged";
        public bool activeSelf = true;
        public Transform transform;
        public List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            Engine.objects.Add(this);
        }

        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value) => activeSelf = value;

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public T AddComponent<T>() where T : Component, new()
        {
            var c = new T { gameObject = this };
            components.Add(c);
            return c;
        }

        public static GameObject Find(string name) => Engine.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);
        public static GameObject FindGameObjectWithTag(string tag) => Engine.objects.FirstOrDefault(o => o.tag == tag && o.activeInHierarchy);

        internal GameObject Clone()
        {
            var clone = new GameObject(name + "(Clone)") { tag = tag };
            clone.transform.position = transform.position;
            clone.transform.rotation = transform.rotation;
            foreach (var c in components)
            {
                var copy = (Component)c.Copy();
                copy.gameObject = clone;
                copy.started = false;
                clone.components.Add(copy);
            }
            return clone;
        }
    }

    public class Component : Object {
        public GameObject gameObject;
        internal bool started;

        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;

        public T GetComponent<T>() => gameObject.GetComponent<T>();
        internal object Copy() => MemberwiseClone();

        internal void Send(string message, params object[] args)
        {
            GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(this, args);
        }
    }

    public class MonoBehaviour : Component {
        public void Invoke(string methodName, float time) => Engine.After(time, () => Send(methodName));
        public static void print(object message) => Console.WriteLine(message);
    }

    public class Transform : Component {
        public Vector3 position;
        public Quaternion rotation;
        /// <summary>
        /// Here the parent only decides activeInHierarchy. Position and rotation are world values
        /// that do not follow it, whereas in Unity moving a parent carries its children along.
        /// </summary>
        public Transform parent;

        public Vector3 up => rotation * Vector3.up;
        public Vector3 forward => rotation * Vector3.forward;
        public Vector3 eulerAngles => rotation.eulerAngles;
    }

    public struct Vector3 {
        public float x, y, z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 up => new Vector3(0, 1, 0);
        public static Vector3 forward => new Vector3(0, 0, 1);
        public float magnitude => MathF.Sqrt(Dot(this, this));

        public static float Dot(Vector3 a, Vector3 b) => a.x * b.x + a.y * b.y + a.z * b.z;
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
    }

    // Held as its Euler angles in degrees, turned as Unity does: about z, then x, then y.
    public struct Quaternion {
        public Vector3 eulerAngles;

        public static Quaternion identity => new Quaternion();
        public static Quaternion Euler(float x, float y, float z) => new Quaternion { eulerAngles = new Vector3(x, y, z) };

        public static Vector3 operator *(Quaternion q, Vector3 v)
        {
            Turn(ref v.x, ref v.y, q.eulerAngles.z);
            Turn(ref v.y, ref v.z, q.eulerAngles.x);
            Turn(ref v.z, ref v.x, q.eulerAngles.y);
            return v;
        }

        static void Turn(ref float a, ref float b, float degrees)
        {
            float r = degrees * MathF.PI / 180, cos = MathF.Cos(r), sin = MathF.Sin(r);
            (a, b) = (a * cos - b * sin, a * sin + b * cos);
        }
    }

    public struct Color {
        public float r, g, b, a;

        public static Color red => new Color { r = 1, a = 1 };
    }

    public class Rigidbody : Component {
        public Vector3 velocity;
    }

    public class Collider : Component { }

    public struct Ray {
        public Vector3 origin, direction;

        public Ray(Vector3 origin, Vector3 direction)
        {
            this.origin = origin;
            this.direction = direction;
        }
    }

    public struct RaycastHit {
        public Transform transform;
    }

    public static class Physics {
        public static bool Raycast(Ray ray, out RaycastHit hit)
        {
            hit = new RaycastHit();
            float nearest = float.MaxValue;
            foreach (var col in Engine.Live<Collider>())
            {
                Vector3 to = col.transform.position - ray.origin;
                float along = Vector3.Dot(to, ray.direction);
                if (along > 0 && along < nearest && to.magnitude > 0.5f && (to - ray.direction * along).magnitude <= 0.5f)
                {
                    nearest = along;
                    hit.transform = col.transform;
                }
            }
            return hit.transform != null;
        }
    }

    public class AudioClip : Object { }

    public class AudioSource : Component {
        /// <summary>
        /// Prints the clip's name instead of playing any audio.
        /// </summary>
        public void PlayOneShot(AudioClip clip) => Console.WriteLine("sound: " + clip.name);
    }

    // Missing art: every resource is a blank placeholder object.
    public static class Resources {
        public static Object Load(string path, Type systemTypeInstance) => Engine.Prefab(path);
    }

    // Kept in memory only.
    public static class PlayerPrefs {
        internal static Dictionary<string, object> values = new Dictionary<string, object>();

        public static string GetString(string key) => values.TryGetValue(key, out var v) ? (string)v : "";
        public static int GetInt(string key, int defaultValue) => values.TryGetValue(key, out var v) ? (int)v : defaultValue;

        public static void SetString(string key, string value) => values[key] = value;
        public static void SetInt(string key, int value) => values[key] = value;
    }

    public static class Debug {
        public static void Log(object message) => Console.WriteLine(message);
        public static void LogError(object message) => Console.WriteLine("error: " + message);
    }

    public static class Random {
        static System.Random source = new System.Random();
        public static int Range(int min, int max) => source.Next(min, max);
    }
}

namespace UnityEngine.UI
{
    public class Image : Component {
        public Color color;
    }

    public class Text : Component {
        public string text;
    }

    public class Button : Component { }
}
