// Stands in for Unity's engine: the members the scripts call, frames, boxes, bodies, printed output.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        internal const BindingFlags members = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

        public virtual string name { get; set; }

        public static GameObject Instantiate(GameObject original)
        {
            return Instantiate(original, original.transform.position, original.transform.rotation);
        }

        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            // Unlike Unity, which copies the whole hierarchy, this stub copies only this object's
            // components, as member-wise copies whose arrays alone are cloned; children are not
            // copied.
            GameObject copy = new GameObject(original.name + "(Clone)");
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            foreach (Component c in original.components)
            {
                Component part = (Component)c.MemberwiseClone();
                part.gameObject = copy;
                foreach (FieldInfo f in c.GetType().GetFields(members))
                    if (f.GetValue(part) is Array)
                        f.SetValue(part, ((Array)f.GetValue(part)).Clone());
                copy.components.Add(part);
            }
            Debug.Log(copy.name + " created at " + position);
            return copy;
        }

        public static void Destroy(Object obj)
        {
            // Removal here is immediate, while Unity destroys at the end of the frame. Children of
            // a destroyed GameObject also stay in this stub's scene, unlike in Unity.
            if (obj is GameObject)
                GameObject.scene.Remove((GameObject)obj);
            else
                ((Component)obj).gameObject.components.Remove((Component)obj);
        }

        public static void DontDestroyOnLoad(Object target)
        {
            ((GameObject)target).kept = true;
        }

        public static T[] FindObjectsOfType<T>()
        {
            return GameObject.scene.Where(g => g.activeSelf).SelectMany(g => g.components.OfType<T>()).ToArray();
        }
    }

    public class GameObject : Object
    {
        internal static List<GameObject> scene = new List<GameObject>();
        internal List<Component> components = new List<Component>();
        internal bool kept;
        public bool activeSelf = true;
        public string tag;
        public Transform transform = new Transform();

        public GameObject(string name)
        {
            this.name = name;
            transform.gameObject = this;
            scene.Add(this);
        }

        public static GameObject Find(string name)
        {
            return scene.FirstOrDefault(g => g.activeSelf && g.name == name);
        }

        public void SetActive(bool value)
        {
            activeSelf = value;
            Debug.Log(name + " active: " + value);
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T c = new T();
            c.gameObject = this;
            components.Add(c);
            return c;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;

        public Transform transform
        {
            get { return gameObject.transform; }
        }

        public string tag
        {
            get { return gameObject.tag; }
        }

        public override string name
        {
            get { return gameObject.name; }
        }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }
    }

    public class Transform : Component
    {
        public Transform parent;
        public Quaternion rotation;
        Vector3 local;

        public Vector3 position
        {
            // Parent rotation is ignored, unlike Unity: a child's world position is just its
            // parent's position plus the offset.
            get { return parent == null ? local : parent.position + local; }
            set { local = parent == null ? value : value + -parent.position; }
        }

        public void Rotate(Vector3 eulers)
        {
            rotation.angle += eulers.y * MathF.PI / 180;
        }
    }

    public class MonoBehaviour : Component
    {
        internal bool started;

        public void Invoke(string methodName, float time)
        {
            Time.Later(time, delegate { Time.Send(this, methodName); });
        }

        public void StartCoroutine(IEnumerator routine)
        {
            Time.Resume(this, routine);
        }
    }

    public class WaitForSeconds
    {
        internal float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public struct Vector3
    {
        public static readonly Vector3 zero = new Vector3(), forward = new Vector3(0, 0, 1), up = new Vector3(0, 1, 0),
            right = new Vector3(1, 0, 0), left = new Vector3(-1, 0, 0);
        public float x, y, z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 operator +(Vector3 a, Vector3 b)
        {
            return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        }

        public static Vector3 operator -(Vector3 a)
        {
            return a * -1;
        }

        public static Vector3 operator *(Vector3 a, float d)
        {
            return new Vector3(a.x * d, a.y * d, a.z * d);
        }

        public override string ToString()
        {
            return string.Format("({0:0.00}, {1:0.00}, {2:0.00})", x, y, z);
        }
    }

    // The turn about the up axis alone.
    public struct Quaternion
    {
        public static readonly Quaternion identity;
        internal float angle;

        public static Vector3 operator *(Quaternion q, Vector3 v)
        {
            float cos = MathF.Cos(q.angle), sin = MathF.Sin(q.angle);
            return new Vector3(v.x * cos + v.z * sin, v.y, v.z * cos - v.x * sin);
        }
    }

    public enum ForceMode
    {
        Force,
        Impulse
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public float drag;
        public bool useGravity = true;
        public bool isKinematic;

        public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force)
        {
            // Mass is not modelled, so a force changes velocity as Unity would for a mass of 1.
            velocity = velocity + (mode == ForceMode.Impulse ? force : force * Time.step);
        }

        public void AddRelativeForce(Vector3 force, ForceMode mode = ForceMode.Force)
        {
            AddForce(transform.rotation * force, mode);
        }
    }

    public class Collider : Component
    {
        public bool isTrigger;
        public Vector3 size;
    }

    public class Collision
    {
        public Collider collider;
    }

    public static class Time
    {
        internal const float step = 0.02f;
        public static float time;
        static int frames;
        static List<Tuple<float, Action>> timers = new List<Tuple<float, Action>>();
        static HashSet<object> touching = new HashSet<object>();

        public static void Reset()
        {
            GameObject.scene.Clear();
            timers.Clear();
            touching.Clear();
            Input.keysHeld.Clear();
            Input.axes.Clear();
            frames = 0;
            time = 0;
            Application.isPlaying = true;
        }

        public static void Run(float seconds)
        {
            for (int n = (int)Math.Round(seconds / step); n > 0 && Application.isPlaying; n--)
            {
                time = ++frames * step;
                Frame("Start");
                Frame("FixedUpdate");
                Physics();
                Frame("Update");
                foreach (Tuple<float, Action> t in timers.OrderBy(t => t.Item1).ToList())
                    if (t.Item1 <= time + 0.001f && timers.Remove(t))
                        t.Item2();
            }
        }

        // Start once for each new script, the other messages for started ones.
        static void Frame(string message)
        {
            foreach (MonoBehaviour m in Object.FindObjectsOfType<MonoBehaviour>())
                if (m.started != (message == "Start"))
                {
                    m.started = true;
                    Send(m, message);
                }
        }

        internal static void Later(float seconds, Action action)
        {
            timers.Add(Tuple.Create(time + seconds, action));
        }

        // Private and inherited methods too.
        internal static void Send(MonoBehaviour m, string message, params object[] args)
        {
            if (!Alive(m))
                return;
            for (Type t = m.GetType(); t != typeof(MonoBehaviour); t = t.BaseType)
            {
                MethodInfo method = t.GetMethod(message, Object.members);
                if (method != null)
                {
                    method.Invoke(m, args);
                    return;
                }
            }
        }

        internal static void Resume(MonoBehaviour m, IEnumerator routine)
        {
            if (Alive(m) && routine.MoveNext())
            {
                WaitForSeconds wait = routine.Current as WaitForSeconds;
                Later(wait == null ? step : wait.seconds, delegate { Resume(m, routine); });
            }
        }

        static bool Alive(MonoBehaviour m)
        {
            return GameObject.scene.Contains(m.gameObject) && m.gameObject.components.Contains(m);
        }

        static void Physics()
        {
            foreach (Rigidbody r in Object.FindObjectsOfType<Rigidbody>())
                if (!r.isKinematic)
                {
                    if (r.useGravity)
                        r.velocity.y -= 9.81f * step;
                    r.velocity = r.velocity * (1 / (1 + r.drag * step));
                    Vector3 p = r.transform.position + r.velocity * step;
                    // This stub has a floor at y 0 that stops anything from falling below it;
                    // Unity has no such floor.
                    if (p.y < 0)
                        p.y = r.velocity.y = 0;
                    r.transform.position = p;
                }

            // Overlapping boxes of two objects, one moving: a child moves with its parent.
            Collider[] all = Object.FindObjectsOfType<Collider>();
            HashSet<object> now = new HashSet<object>();
            for (int i = 0; i < all.Length; i++)
                for (int j = i + 1; j < all.Length; j++)
                {
                    Collider a = all[i], b = all[j];
                    Transform ra = a.transform.parent ?? a.transform, rb = b.transform.parent ?? b.transform;
                    Vector3 d = a.transform.position + -b.transform.position, s = a.size + b.size;
                    // Boxes are treated as axis-aligned, with rotation ignored. Only enter and
                    // stay messages are sent: unlike Unity, there is no OnTriggerExit,
                    // OnCollisionStay or OnCollisionExit.
                    if (ra == rb || (ra.GetComponent<Rigidbody>() ?? rb.GetComponent<Rigidbody>()) == null
                        || Math.Abs(d.x) * 2 > s.x || Math.Abs(d.y) * 2 > s.y || Math.Abs(d.z) * 2 > s.z)
                        continue;
                    object pair = Tuple.Create(a, b);
                    now.Add(pair);
                    string trigger = touching.Contains(pair) ? "OnTriggerStay" : "OnTriggerEnter";
                    if (a.isTrigger || b.isTrigger)
                    {
                        Tell(a, trigger, b);
                        Tell(b, trigger, a);
                    }
                    else if (!touching.Contains(pair))
                    {
                        Tell(a, "OnCollisionEnter", new Collision { collider = b });
                        Tell(b, "OnCollisionEnter", new Collision { collider = a });
                    }
                }
            touching = now;
        }

        static void Tell(Collider c, string message, object arg)
        {
            foreach (MonoBehaviour m in c.gameObject.components.OfType<MonoBehaviour>().ToList())
                Send(m, message, arg);
        }
    }

    public static class Input
    {
        public static HashSet<string> keysHeld = new HashSet<string>();
        public static Dictionary<string, float> axes = new Dictionary<string, float>();

        public static bool GetKey(string name)
        {
            return keysHeld.Contains(name);
        }

        public static float GetAxis(string axisName)
        {
            return axes.ContainsKey(axisName) ? axes[axisName] : 0;
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine("[{0:0.00}] {1}", Time.time, message);
        }
    }

    public static class Application
    {
        public static bool isPlaying = true;

        public static void Quit()
        {
            Debug.Log("quit");
            isPlaying = false;
        }
    }

    public class AudioClip : Object
    {
    }

    public class AudioSource : Component
    {
        public AudioClip clip;

        public void Play()
        {
            Debug.Log(name + " plays " + clip.name);
        }

        public void PlayOneShot(AudioClip clip)
        {
            Debug.Log(name + " plays once " + clip.name);
        }
    }

    public class Animator : Component
    {
        public void SetTrigger(string name)
        {
            Debug.Log(this.name + " animator: " + name);
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static Dictionary<string, Action> builders = new Dictionary<string, Action>();

        public static void LoadScene(string sceneName)
        {
            // The builder runs at once, while Unity finishes a scene load in the next frame.
            GameObject.scene.RemoveAll(g => !g.kept);
            Debug.Log("scene " + sceneName + " loaded");
            builders[sceneName]();
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text
        {
            // The setter only logs. Unlike Unity, the text is not kept and cannot be read back.
            set { Debug.Log(name + " text: " + value); }
        }
    }
}
