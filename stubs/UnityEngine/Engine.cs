// Stand-in for the Unity engine's player loop: objects, components, frames and coroutines, run one
// fixed frame at a time by the host (the example program or a test). What a player would see or hear
// is written as one line each, stamped with the game time.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        public const float FrameTime = 0.02f;
        public static Action<string> Output = Console.WriteLine;
        /// <summary>Builds the named scene; called at the end of the frame that asked for it.</summary>
        public static Action<string> SceneLoader;
        public static bool quit;

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<GameObject> toDestroy = new List<GameObject>();
        internal static string pendingScene;
        internal static int frame;
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        public static IEnumerable<GameObject> Objects => objects;

        public static void Report(string line)
        {
            Output(Time.time.ToString("0.00", CultureInfo.InvariantCulture) + " " + line);
        }

        /// <summary>Empties the world and sets the clock back to zero.</summary>
        public static void Reset()
        {
            objects.Clear();
            coroutines.Clear();
            toDestroy.Clear();
            pendingScene = null;
            quit = false;
            frame = 0;
            Time.time = 0f;
            Input.Reset();
            Cursor.Reset();
        }

        public static void Run(float seconds)
        {
            int frames = (int)Math.Round(seconds / FrameTime);
            for (int i = 0; i < frames && !quit; i++)
                Frame();
        }

        public static void Frame()
        {
            List<MonoBehaviour> behaviours = objects.Where(o => o.activeInHierarchy)
                .SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();
            // This loop calls only Start and Update, looked up by name. Awake, OnEnable,
            // FixedUpdate, LateUpdate and the other messages Unity sends are never called.
            foreach (MonoBehaviour b in behaviours)
                if (!b.started && Live(b))
                {
                    b.started = true;
                    Call(b, "Start");
                }
            foreach (MonoBehaviour b in behaviours)
                if (b.started && Live(b))
                    Call(b, "Update");
            foreach (Coroutine c in coroutines.ToList())
                c.Step();

            foreach (GameObject o in toDestroy)
                Remove(o);
            toDestroy.Clear();
            if (pendingScene != null)
            {
                string scene = pendingScene;
                foreach (GameObject o in objects.ToList())
                    Remove(o);
                coroutines.Clear();
                pendingScene = null;
                SceneLoader?.Invoke(scene);
            }
            Input.EndFrame();
            frame++;
            Time.time = frame * FrameTime;
        }

        static bool Live(MonoBehaviour b)
        {
            return b.enabled && b.gameObject.activeInHierarchy;
        }

        static void Remove(GameObject o)
        {
            o.destroyed = true;
            objects.Remove(o);
            foreach (Transform child in o.transform.children)
                Remove(child.gameObject);
        }

        static void Call(object target, string name)
        {
            Type type = target.GetType();
            if (!methods.TryGetValue((type, name), out MethodInfo method))
            {
                for (Type t = type; method == null && t != null; t = t.BaseType)
                    method = t.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                methods[(type, name)] = method;
            }
            method?.Invoke(target, null);
        }
    }

    public class Object
    {
        string ownName;
        public virtual string name { get => ownName; set => ownName = value; }

        public static T Instantiate<T>(T original) where T : Object
        {
            if (original is Component c)
            {
                GameObject copy = Clone(c.gameObject, null);
                return (T)(object)copy.components[c.gameObject.components.IndexOf(c)];
            }
            return (T)(object)Clone((GameObject)(object)original, null);
        }

        static GameObject Clone(GameObject original, Transform parent)
        {
            GameObject copy = new GameObject(parent == null ? original.name + "(Clone)" : original.name);
            copy.tag = original.tag;
            copy.active = original.active;
            copy.components.Clear();
            foreach (Component c in original.components)
            {
                Component clone = (Component)c.MemberwiseClone();
                clone.gameObject = copy;
                if (clone is MonoBehaviour m)
                    m.started = false;
                if (clone is Transform t)
                {
                    t.children = new List<Transform>();
                    t.parentTransform = null;
                    copy.transform = t;
                }
                copy.components.Add(clone);
            }
            if (parent == null)
            {
                copy.transform.localPosition = original.transform.position;
                copy.transform.localRotation = original.transform.rotation;
            }
            else
                copy.transform.SetParent(parent, false);
            foreach (Transform child in original.transform.children)
                Clone(child.gameObject, copy.transform);
            return copy;
        }

        public static void Destroy(Object obj)
        {
            // Only a GameObject can be destroyed in this stub, because passing a component fails
            // the cast. Unity's Destroy removes just that component.
            Engine.toDestroy.Add((GameObject)obj);
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool active = true;
        internal bool destroyed;
        public string tag = "Untagged";

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            components.Add(transform);
            Engine.objects.Add(this);
        }

        public Transform transform { get; internal set; }
        public bool activeSelf => active;
        public bool activeInHierarchy => active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
        public IEnumerable<Component> Components => components;

        public void SetActive(bool value)
        {
            if (active == value)
                return;
            active = value;
            Engine.Report((value ? "show " : "hide ") + name);
            if (!value)
                Engine.coroutines.RemoveAll(c => !c.owner.gameObject.activeInHierarchy);
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public T AddComponent<T>() where T : Component, new()
        {
            // Unity calls Awake and OnEnable as soon as a component is added to an active object.
            // Here nothing is called, and Start waits for the next Engine.Frame.
            T c = new T { gameObject = this };
            components.Add(c);
            return c;
        }

        public static GameObject Find(string name)
        {
            return Engine.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        /// <summary>
        /// Read-only in this stub, while Unity's Component.tag can also be set.
        /// </summary>
        public string tag => gameObject.tag;
        public override string name { get => gameObject.name; set => gameObject.name = value; }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }
    }

    public class Behaviour : Component
    {
        public bool enabled { get; set; } = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            Coroutine c = new Coroutine { owner = this, routine = routine, resumeFrame = Engine.frame };
            // Unity refuses to start a coroutine on an inactive object and logs an error. Here the
            // routine is dropped without running and without any message.
            if (c.Step())
                Engine.coroutines.Add(c);
            return c;
        }
    }

    public class Coroutine
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal int resumeFrame;
        internal float resumeAt;

        /// <summary>Resumes the routine when its wait is over; false once it has ended or stopped.</summary>
        internal bool Step()
        {
            bool alive = owner.gameObject.activeInHierarchy;
            if (alive && Engine.frame >= resumeFrame && Time.time + 0.0001f >= resumeAt)
            {
                alive = routine.MoveNext();
                resumeFrame = Engine.frame + 1;
                resumeAt = alive && routine.Current is WaitForSeconds w ? Time.time + w.seconds : 0f;
            }
            if (!alive)
                Engine.coroutines.Remove(this);
            return alive;
        }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public static class Time
    {
        public static float time { get; internal set; }
        /// <summary>
        /// Fixed at 0.02 s in this stub, while Unity's deltaTime is the measured length of the last
        /// frame.
        /// </summary>
        public static float deltaTime => Engine.FrameTime;
    }

    public static class Application
    {
        public static void Quit()
        {
            Engine.Report("quit");
            Engine.quit = true;
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static void LoadScene(string sceneName)
        {
            Engine.Report("scene " + sceneName);
            Engine.pendingScene = sceneName;
        }
    }
}
