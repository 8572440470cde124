// Stand-in for the Unity engine, not the engine itself: only the members that the game's scripts
// and the console start call, so that the scripts run without Unity. Nothing is drawn.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        public static T FindObjectOfType<T>() where T : class
        {
            return Engine.objects.Where(g => g.activeInHierarchy).Select(g => g.GetComponent<T>()).FirstOrDefault(c => c != null);
        }
    }

    public class GameObject : Object
    {
        public List<Component> components = new List<Component>();
        public Transform transform;
        public bool activeSelf = true;

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        public bool activeInHierarchy
        {
            get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public T GetComponent<T>() where T : class
        {
            return components.OfType<T>().FirstOrDefault();
        }

        /// <summary>
        /// In this stub, adding a component sends no Awake or OnEnable; those wait for Load or
        /// SetActive, whereas Unity calls them at once when the object is active.
        /// </summary>
        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T();
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        public void SetActive(bool value)
        {
            if (activeSelf == value)
                return;
            // Switching an object off calls no OnDisable in this stub, whereas Unity calls it on
            // each behaviour that leaves the active hierarchy.
            activeSelf = value;
            // Each object that so becomes active in the hierarchy is enabled, parents before children.
            if (value)
                foreach (GameObject g in Engine.objects.ToArray())
                    if (g.IsUnder(this))
                        Engine.Enable(g);
        }

        bool IsUnder(GameObject root)
        {
            return this == root || (transform.parent != null && transform.parent.gameObject.IsUnder(root));
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;

        public Transform transform
        {
            get { return gameObject.transform; }
        }

        public T GetComponent<T>() where T : class
        {
            return gameObject.GetComponent<T>();
        }
    }

    public class Transform : Component
    {
        public Transform parent;
        public Vector3 position;

        public Transform FindChild(string name)
        {
            GameObject child = Engine.objects.FirstOrDefault(g => g.transform.parent == this && g.name == name);
            return child == null ? null : child.transform;
        }

        /// <summary>
        /// The body is empty in this stub, so nothing moves, whereas Unity turns the transform
        /// around the point and axis.
        /// </summary>
        public void RotateAround(Vector3 point, Vector3 axis, float angle)
        {
        }
    }

    public class MonoBehaviour : Component
    {
        internal bool awake;
        internal bool started;
        List<(string method, float due, float rate)> invokes = new List<(string method, float due, float rate)>();

        internal void Send(string method)
        {
            MethodInfo m = GetType().GetMethod(method, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
            if (m != null)
                m.Invoke(this, null);
        }

        public void Invoke(string methodName, float time)
        {
            InvokeRepeating(methodName, time, 0f);
        }

        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            invokes.Add((methodName, Engine.time + time, repeatRate));
        }

        public bool IsInvoking(string methodName)
        {
            return invokes.Any(i => i.method == methodName);
        }

        public void CancelInvoke(string methodName)
        {
            invokes.RemoveAll(i => i.method == methodName);
        }

        internal void RunInvokes()
        {
            foreach (var i in invokes.ToArray())
            {
                // An earlier call of this pass may have cancelled it.
                if (i.due > Engine.time || !invokes.Remove(i))
                    continue;
                if (i.rate > 0f)
                    invokes.Add((i.method, i.due + i.rate, i.rate));
                Send(i.method);
            }
        }
    }

    /// <summary>
    /// The engine's own part: loads a scene built in code and steps frames.
    /// </summary>
    public static class Engine
    {
        public static List<GameObject> objects = new List<GameObject>();
        public static float time;
        static Action build;
        static bool loading;

        /// <summary>
        /// Creates every object first, then gives Awake and OnEnable to the components of each
        /// object active in the hierarchy, in creation order, as when a scene file loads.
        /// </summary>
        public static void Load(Action scene)
        {
            build = scene;
            objects.Clear();
            loading = true;
            scene();
            loading = false;
            foreach (GameObject g in objects.ToArray())
                Enable(g);
        }

        internal static void Reload()
        {
            Load(build);
        }

        internal static void Enable(GameObject g)
        {
            if (loading || !g.activeInHierarchy)
                return;
            foreach (MonoBehaviour b in g.components.OfType<MonoBehaviour>().ToArray())
            {
                if (!b.awake)
                {
                    b.awake = true;
                    b.Send("Awake");
                }
                b.Send("OnEnable");
            }
        }

        /// <summary>
        /// One frame: Start before a component's first Update, then the Invoke calls that have
        /// come due, then LateUpdate.
        /// </summary>
        public static void Step(float seconds)
        {
            Time.deltaTime = seconds;
            time += seconds;
            foreach (MonoBehaviour b in Running())
            {
                if (!b.started)
                {
                    b.started = true;
                    b.Send("Start");
                }
                b.Send("Update");
            }
            foreach (MonoBehaviour b in Running())
                b.RunInvokes();
            foreach (MonoBehaviour b in Running())
                b.Send("LateUpdate");
        }

        static MonoBehaviour[] Running()
        {
            return objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<MonoBehaviour>()).ToArray();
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
    }

    public record struct Color(float r, float g, float b, float a)
    {
        public static Color white = new Color(1f, 1f, 1f, 1f);
        public static Color grey = new Color(0.5f, 0.5f, 0.5f, 1f);

        public override string ToString()
        {
            // In this stub the numbers print in their shortest form, such as 0.5 and 1, whereas
            // Unity's Color prints three decimals.
            return "RGBA(" + r + ", " + g + ", " + b + ", " + a + ")";
        }
    }

    public static class Time
    {
        public static float deltaTime;
    }

    public class AudioClip : Object
    {
    }

    public class AudioSource : Component
    {
        public void PlayOneShot(AudioClip clip)
        {
            Console.WriteLine("sound: " + clip.name);
        }
    }

    public static class Application
    {
        public static int loadedLevel;

        public static void OpenURL(string url)
        {
            Console.WriteLine("open: " + url);
        }

        /// <summary>
        /// Every object goes, and the scene is built again by the code that loaded it.
        /// </summary>
        public static void LoadLevel(int index)
        {
            // The index is ignored in this stub, which always rebuilds the scene that was last
            // loaded, whereas Unity loads the scene with that build index.
            Engine.Reload();
        }
    }

    public static class SystemInfo
    {
        public static string operatingSystem = RuntimeInformation.OSDescription;
        public static string deviceModel = Environment.MachineName + " (" + RuntimeInformation.OSArchitecture + ")";
    }

    /// <summary>
    /// Kept in PlayerPrefs.txt in the working directory, one key=value a line, written on each
    /// change. A missing key reads 0.
    /// </summary>
    public static class PlayerPrefs
    {
        const string file = "PlayerPrefs.txt";

        // Read once, at first use; every change is written back at once.
        static Dictionary<string, int> prefs = File.Exists(file) ? File.ReadAllLines(file).Select(l => l.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1])) : new Dictionary<string, int>();

        static void Write()
        {
            File.WriteAllLines(file, prefs.Select(p => p.Key + "=" + p.Value));
        }

        public static int GetInt(string key)
        {
            prefs.TryGetValue(key, out int value);
            return value;
        }

        public static bool HasKey(string key)
        {
            return prefs.ContainsKey(key);
        }

        public static void SetInt(string key, int value)
        {
            prefs[key] = value;
            Write();
        }

        public static void DeleteAll()
        {
            prefs.Clear();
            Write();
        }
    }

    public class TextAsset : Object
    {
        public string text;
    }

    public static class Resources
    {
        /// <summary>
        /// Reads Resources/name.txt beside the program, or gives null when there is none.
        /// </summary>
        public static T Load<T>(string path) where T : Object
        {
            string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".txt");
            // In this stub only a TextAsset can come back: for any other T, the cast gives null
            // even when the file exists, whereas Unity loads assets of the requested type.
            return File.Exists(file) ? new TextAsset { name = path, text = File.ReadAllText(file) } as T : null;
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text = "";
    }

    public class Image : Component
    {
        public Color color = Color.white;
    }

    public class Button : Component
    {
        public bool interactable = true;
        public Events.UnityEvent onClick = new Events.UnityEvent();
    }
}

namespace UnityEngine.Events
{
    public class UnityEvent
    {
        Action listeners;

        public void AddListener(Action call)
        {
            listeners += call;
        }

        public void Invoke()
        {
            if (listeners != null)
                listeners();
        }
    }
}
