// Stand-in for the Unity engine (UnityEngine, UnityEngine.UI, UnityEngine.SceneManagement): only the members
// that the game's scripts and the console start call. Frames run in simulated time; nothing is drawn.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// The frame loop: the scene's objects, their lifecycle methods, coroutines and repeats.
    /// </summary>
    public static class PlayerLoop
    {
        public static List<GameObject> Objects = new List<GameObject>();
        internal static int pending = -1;
        static List<Routine> routines = new List<Routine>();
        static Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator steps;
            public string method;
            public float until, repeat;
        }

        public static void Run(float seconds)
        {
            // Time.deltaTime is fixed at 1/60 here, unlike Unity's measured frame time, so Run(1)
            // is exactly 60 frames.
            for (int i = (int)Math.Round(seconds / Time.deltaTime); i > 0; i--)
            {
                Frame();
            }
        }

        public static void Frame()
        {
            if (pending >= 0)
            {
                int index = pending;
                pending = -1;
                Objects.ForEach(o => o.destroyed = true);
                Objects.Clear();
                routines.Clear();
                SceneManagement.SceneManager.sceneBuilder(index);
            }
            Awaken(Components());
            // Start and Update here also reach behaviours whose enabled is false; Unity skips
            // those until they are enabled.
            foreach (Component component in Components().Where(c => !c.started))
            {
                component.started = true;
                Send(component, "Start", new object[0]);
            }
            foreach (Component component in Components().Where(c => c.started && Alive(c.gameObject)))
            {
                Send(component, "Update", new object[0]);
            }
            foreach (Routine routine in routines.ToList())
            {
                if (!Alive(routine.owner.gameObject))
                {
                    routines.Remove(routine);
                }
                else if (Time.time >= routine.until && routine.method != null)
                {
                    routine.until += routine.repeat;
                    Send(routine.owner, routine.method, new object[0]);
                }
                else if (Time.time >= routine.until)
                {
                    Step(routine);
                }
            }
            Time.time += Time.deltaTime;
        }

        internal static void Begin(MonoBehaviour owner, IEnumerator steps, string method, float delay, float repeat)
        {
            Routine routine = new Routine { owner = owner, steps = steps, method = method, until = Time.time + delay, repeat = repeat };
            routines.Add(routine);
            if (steps != null)
            {
                Step(routine);
            }
        }

        static void Step(Routine routine)
        {
            if (!routine.steps.MoveNext())
            {
                routines.Remove(routine);
            }
            else
            {
                WaitForSeconds wait = routine.steps.Current as WaitForSeconds;
                // Anything yielded other than WaitForSeconds waits one frame here, whereas Unity
                // runs a yielded IEnumerator as a nested coroutine and waits for it.
                routine.until = Time.time + (wait == null ? Time.deltaTime / 2 : wait.seconds);
            }
        }

        static bool Alive(GameObject gameObject)
        {
            return !gameObject.destroyed && gameObject.activeInHierarchy;
        }

        static List<Component> Components()
        {
            return Objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components).ToList();
        }

        /// <summary>
        /// Awake, then OnEnable, for each component that is active and not yet awake.
        /// </summary>
        internal static void Awaken(IEnumerable<Component> components)
        {
            List<Component> fresh = components.Where(c => !c.awoken && Alive(c.gameObject)).ToList();
            foreach (Component component in fresh)
            {
                component.awoken = true;
                Send(component, "Awake", new object[0]);
            }
            foreach (Component component in fresh)
            {
                Send(component, "OnEnable", new object[0]);
            }
        }

        internal static void Enable(GameObject gameObject)
        {
            List<Component> components = Objects.Where(o => o.activeInHierarchy && o.transform.IsChildOf(gameObject.transform)).SelectMany(o => o.components).ToList();
            foreach (Component component in components.Where(c => c.awoken))
            {
                Send(component, "OnEnable", new object[0]);
            }
            Awaken(components);
        }

        /// <summary>
        /// Calls the method of that name on each component of the object that has it; false when none has.
        /// </summary>
        public static bool Send(GameObject target, string method, object[] arguments, Type attribute = null)
        {
            bool found = false;
            foreach (Component component in target.components.ToList())
            {
                MethodInfo info = Method(component, method);
                if (info != null && info.GetParameters().Length == arguments.Length && (attribute == null || info.IsDefined(attribute)))
                {
                    found = true;
                    info.Invoke(component, BindingFlags.DoNotWrapExceptions, null, arguments, null);
                }
            }
            return found;
        }

        static void Send(Component component, string method, object[] arguments)
        {
            MethodInfo info = Method(component, method);
            if (info != null && info.GetParameters().Length == arguments.Length)
            {
                info.Invoke(component, BindingFlags.DoNotWrapExceptions, null, arguments, null);
            }
        }

        internal static void Broadcast(string method)
        {
            foreach (GameObject gameObject in Objects.Where(o => o.activeInHierarchy).ToList())
            {
                Send(gameObject, method, new object[0]);
            }
        }

        static MethodInfo Method(Component component, string name)
        {
            (Type, string) key = (component.GetType(), name);
            if (!methods.TryGetValue(key, out MethodInfo info))
            {
                for (Type type = key.Item1; info == null && type != null; type = type.BaseType)
                {
                    info = type.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly).FirstOrDefault(m => m.Name == name);
                }
                methods[key] = info;
            }
            return info;
        }
    }

    public class Object
    {
        public string name;

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            GameObject source = (GameObject)original;
            // The copy keeps the prefab's name here, where Unity adds "(Clone)", and it takes only
            // the object's own components, not its children.
            GameObject copy = new GameObject(source.name);
            foreach (Component component in source.components.Skip(1))
            {
                // A shallow copy: reference fields such as lists stay shared with the prefab,
                // while Unity copies serialized fields.
                Component clone = (Component)component.MemberwiseClone();
                clone.gameObject = copy;
                clone.awoken = clone.started = false;
                copy.components.Add(clone);
            }
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            copy.transform.localScale = source.transform.localScale;
            PlayerLoop.Awaken(copy.components);
            return copy;
        }

        /// <summary>
        /// Removes the object and its children at once here, where Unity destroys at the end of the
        /// frame. Unity also accepts components, which this cast rejects.
        /// </summary>
        public static void Destroy(Object obj)
        {
            GameObject gameObject = (GameObject)obj;
            foreach (GameObject child in PlayerLoop.Objects.Where(o => o.transform.IsChildOf(gameObject.transform)).ToList())
            {
                child.destroyed = true;
                PlayerLoop.Objects.Remove(child);
            }
        }
    }

    public class GameObject : Object
    {
        internal List<Component> components = new List<Component>();
        /// <summary>
        /// Unity makes a destroyed object compare equal to null; here a held reference stays
        /// non-null, and only this flag is set.
        /// </summary>
        internal bool destroyed;
        bool active = true;
        public string tag = "Untagged";

        public GameObject() : this("New Game Object")
        {
        }

        public GameObject(string name)
        {
            this.name = name;
            components.Add(new Transform { gameObject = this });
            PlayerLoop.Objects.Add(this);
        }

        public Transform transform { get { return (Transform)components[0]; } }

        public bool activeSelf { get { return active; } }

        public bool activeInHierarchy { get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public T AddComponent<T>() where T : Component, new()
        {
            // Adding a component runs no Awake or OnEnable here, unlike Unity, which runs them at
            // once on an active object; here they wait for the next frame, after the caller has
            // set the fields.
            T component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        public void SetActive(bool value)
        {
            bool was = activeInHierarchy;
            // Deactivating calls no OnDisable here, though Unity would.
            active = value;
            if (!was && activeInHierarchy)
            {
                PlayerLoop.Enable(this);
            }
        }

        /// <summary>
        /// The newest active scene object of that name.
        /// </summary>
        public static GameObject Find(string name)
        {
            return PlayerLoop.Objects.LastOrDefault(o => o.name == name && o.activeInHierarchy);
        }

        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            return PlayerLoop.Objects.Where(o => o.tag == tag && o.activeInHierarchy).ToArray();
        }
    }

    public class Component : Object
    {
        internal bool awoken, started;

        public GameObject gameObject { get; internal set; }

        public Transform transform { get { return gameObject.transform; } }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }
    }

    public class Transform : Component
    {
        Transform parentTransform;
        List<Transform> children = new List<Transform>();
        /// <summary>
        /// Positions here are not relative to the parent, so moving a parent leaves its children in
        /// place, unlike Unity.
        /// </summary>
        public Vector3 position;
        public Quaternion rotation = Quaternion.identity;
        public Vector3 localScale = new Vector3(1, 1, 1);

        public Transform parent
        {
            get { return parentTransform; }
            // Here a null parent throws and the old parent keeps this child listed, whereas Unity
            // allows null to detach and moves the child between parents.
            set { parentTransform = value; value.children.Add(this); }
        }

        public Transform GetChild(int index)
        {
            return children[index];
        }

        public Transform FindChild(string name)
        {
            return children.FirstOrDefault(c => c.gameObject.name == name);
        }

        public bool IsChildOf(Transform parent)
        {
            return this == parent || parentTransform != null && parentTransform.IsChildOf(parent);
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        public void StartCoroutine(IEnumerator routine)
        {
            PlayerLoop.Begin(this, routine, null, 0, 0);
        }

        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            PlayerLoop.Begin(this, null, methodName, time, repeatRate);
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
        public float x, y, z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 zero { get { return new Vector3(0, 0, 0); } }

        /// <summary>
        /// A critically damped spring toward the target, settling in about smoothTime.
        /// </summary>
        public static Vector3 SmoothDamp(Vector3 current, Vector3 target, ref Vector3 currentVelocity, float smoothTime)
        {
            float omega = 2f / smoothTime;
            float step = omega * Time.deltaTime;
            // Unity's SmoothDamp has a maxSpeed limit and an overshoot check; this one has
            // neither.
            float decay = 1f / (1f + step + 0.48f * step * step + 0.235f * step * step * step);
            float Damp(float now, float goal, ref float velocity)
            {
                float change = now - goal;
                float pull = (velocity + omega * change) * Time.deltaTime;
                velocity = (velocity - omega * pull) * decay;
                return goal + (change + pull) * decay;
            }
            return new Vector3(Damp(current.x, target.x, ref currentVelocity.x), Damp(current.y, target.y, ref currentVelocity.y), Damp(current.z, target.z, ref currentVelocity.z));
        }
    }

    public struct Quaternion
    {
        public float x, y, z, w;

        public Quaternion(float x, float y, float z, float w)
        {
            this.x = x;
            this.y = y;
            this.z = z;
            this.w = w;
        }

        public static Quaternion identity { get { return new Quaternion(0, 0, 0, 1); } }

        /// <summary>
        /// Degrees about z, then x, then y.
        /// </summary>
        public static Quaternion Euler(float x, float y, float z)
        {
            double hx = x * Math.PI / 360, hy = y * Math.PI / 360, hz = z * Math.PI / 360;
            double cx = Math.Cos(hx), sx = Math.Sin(hx), cy = Math.Cos(hy), sy = Math.Sin(hy), cz = Math.Cos(hz), sz = Math.Sin(hz);
            return new Quaternion((float)(cy * sx * cz + sy * cx * sz), (float)(sy * cx * cz - cy * sx * sz), (float)(cy * cx * sz - sy * sx * cz), (float)(cy * cx * cz + sy * sx * sz));
        }

        public static Quaternion Slerp(Quaternion a, Quaternion b, float t)
        {
            t = Math.Clamp(t, 0, 1);
            float dot = a.x * b.x + a.y * b.y + a.z * b.z + a.w * b.w;
            float sign = dot < 0 ? -1 : 1;
            double angle = Math.Acos(Math.Min(1, dot * sign));
            double from = 1 - t, to = t * sign;
            if (angle > 1e-4)
            {
                from = Math.Sin((1 - t) * angle) / Math.Sin(angle);
                to = Math.Sin(t * angle) / Math.Sin(angle) * sign;
            }
            return new Quaternion((float)(from * a.x + to * b.x), (float)(from * a.y + to * b.y), (float)(from * a.z + to * b.z), (float)(from * a.w + to * b.w));
        }
    }

    public struct Color
    {
        public float r, g, b, a;

        public Color(float r, float g, float b, float a)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }
    }

    public struct Bounds
    {
        public Vector3 size;
    }

    public static class Screen
    {
        /// <summary>
        /// A fixed 1920 by 1080 screen here, where Unity reports the real one.
        /// </summary>
        public static int width = 1920, height = 1080;
    }

    public static class Time
    {
        public static float deltaTime { get { return 1f / 60; } }
        public static float time { get; internal set; }
    }

    public class Camera : Behaviour
    {
        public float orthographicSize = 5;

        /// <summary>
        /// The first active camera here; Unity's main is the camera tagged MainCamera.
        /// </summary>
        public static Camera main { get { return PlayerLoop.Objects.Where(o => o.activeInHierarchy).Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c != null); } }

        public Vector3 ViewportToWorldPoint(Vector3 position)
        {
            Vector3 centre = transform.position;
            return new Vector3(centre.x + (position.x - 0.5f) * 2 * orthographicSize * Screen.width / Screen.height, centre.y + (position.y - 0.5f) * 2 * orthographicSize, centre.z + position.z);
        }

        public Vector3 WorldToViewportPoint(Vector3 position)
        {
            Vector3 centre = transform.position;
            return new Vector3((position.x - centre.x) / (2 * orthographicSize * Screen.width / Screen.height) + 0.5f, (position.y - centre.y) / (2 * orthographicSize) + 0.5f, position.z - centre.z);
        }
    }

    public class Sprite : Object
    {
        public Bounds bounds;
    }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
        public Color color = new Color(1, 1, 1, 1);
    }

    public class BoxCollider2D : Behaviour
    {
    }

    public class TextAsset : Object
    {
        public string text;
    }

    public static class Resources
    {
        static Dictionary<string, Object> prefabs = new Dictionary<string, Object>();

        /// <summary>
        /// Takes the object out of the scene as a prefab that Load finds by its name.
        /// </summary>
        public static void Add(GameObject prefab)
        {
            PlayerLoop.Objects.Remove(prefab);
            prefabs[prefab.name] = prefab;
        }

        public static Object Load(string path)
        {
            // An unknown path throws KeyNotFoundException here; Unity returns null.
            return prefabs[path];
        }

        /// <summary>
        /// A text file from the Resources folder beside the program.
        /// </summary>
        public static T Load<T>(string path) where T : Object
        {
            string file = Directory.GetFiles(Path.Combine(AppContext.BaseDirectory, "Resources"), path + ".*")[0];
            // Only TextAsset loads here, and any other T comes back null from the as cast, unlike
            // Unity.
            return new TextAsset { name = path, text = File.ReadAllText(file) } as T;
        }
    }

    public class AudioClip : Object
    {
    }

    public static class AudioListener
    {
        public static float volume = 1;
    }

    /// <summary>
    /// The sound device's stand-in prints each clip it would play.
    /// </summary>
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        bool playing;

        public void PlayOneShot(AudioClip clip)
        {
            Sound(clip.name);
        }

        public void Play()
        {
            playing = true;
            Sound(clip.name + (loop ? " (looping)" : ""));
        }

        public void Stop()
        {
            if (playing)
            {
                playing = false;
                Sound(clip.name + " stops");
            }
        }

        static void Sound(string text)
        {
            if (AudioListener.volume > 0)
            {
                Console.WriteLine("sound: " + text);
            }
        }
    }

    public static class PlayerPrefs
    {
        /// <summary>
        /// Kept in memory for one run here; Unity keeps them between runs.
        /// </summary>
        static Dictionary<string, object> values = new Dictionary<string, object>();

        public static bool HasKey(string key) { return values.ContainsKey(key); }

        public static string GetString(string key) { return values.TryGetValue(key, out object value) ? (string)value : ""; }

        public static void SetString(string key, string value) { values[key] = value; }

        public static void SetInt(string key, int value) { values[key] = value; }

        public static void DeleteKey(string key) { values.Remove(key); }

        public static void DeleteAll() { values.Clear(); }
    }

    public static class Application
    {
        public static void OpenURL(string url)
        {
            Console.WriteLine("open: " + url);
        }
    }

    public static class Debug
    {
        public static void LogError(object message)
        {
            Console.WriteLine("error: " + message);
        }
    }

    public class SerializeField : Attribute
    {
    }

    public static class Random
    {
        static System.Random random = new System.Random();

        public static int Range(int min, int max)
        {
            return random.Next(min, max);
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
    }

    public class Image : Behaviour
    {
        public Sprite sprite;
    }

    public class Button : Behaviour
    {
        public bool interactable = true;
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>
        /// Builds a scene by its index; the start sets it.
        /// </summary>
        public static Action<int> sceneBuilder;

        /// <summary>
        /// The current scene ends and the new one is built at the next frame.
        /// </summary>
        public static void LoadScene(int sceneBuildIndex)
        {
            PlayerLoop.pending = sceneBuildIndex;
        }
    }
}
