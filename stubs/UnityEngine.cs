// Stand-in for the Unity engine (UnityEngine, UnityEngine.AI, UnityEngine.UI and
// UnityEngine.SceneManagement): only the members that the scripts, the example and the tests call.
// Engine.Frame plays one frame, and what a player would see or hear change is written to standard
// output. There is no physics, rendering or navigation mesh.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.AI;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public enum KeyCode { F, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Return, LeftArrow, RightArrow }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 zero => new Vector3(0, 0, 0);

        public static float Distance(Vector3 a, Vector3 b)
        {
            return MathF.Sqrt((a.x - b.x) * (a.x - b.x) + (a.y - b.y) * (a.y - b.y) + (a.z - b.z) * (a.z - b.z));
        }

        public override string ToString() => $"({x:F2}, {y:F2}, {z:F2})";
    }

    public struct Quaternion
    {
        // The Euler angles are kept as given.
        public float x, y, z;

        public static Quaternion Euler(float x, float y, float z) => new Quaternion { x = x, y = y, z = z };
    }

    public class Object
    {
        public virtual string name { get; set; }

        public static void Destroy(Object obj, float t)
        {
            Engine.destroyAt[(GameObject)obj] = Time.time + t;
        }

        public static T[] FindObjectsOfType<T>() where T : Object
        {
            return Engine.objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<T>()).ToArray();
        }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public bool activeSelf { get; private set; } = true;
        public Transform transform { get; }
        internal readonly List<Component> components = new List<Component>();

        // A new object joins the loaded scene.
        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            if (value != activeSelf)
            {
                Engine.Log(name + (value ? " shown" : " hidden"));
            }
            activeSelf = value;
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();

        public T GetComponentInParent<T>() where T : Component
        {
            return GetComponent<T>() ?? transform.parent?.gameObject.GetComponentInParent<T>();
        }

        public T[] GetComponentsInChildren<T>() where T : Component
        {
            return components.OfType<T>().Concat(transform.children.SelectMany(c => c.gameObject.GetComponentsInChildren<T>())).ToArray();
        }

        // Calls the method of that name on every script of this object that has one.
        public void SendMessage(string methodName, object value)
        {
            foreach (MonoBehaviour script in components.OfType<MonoBehaviour>().ToList())
            {
                script.Call(methodName, value);
            }
        }

        public static GameObject Find(string name) => Engine.objects.FirstOrDefault(o => o.activeInHierarchy && o.name == name);

        public static GameObject FindGameObjectWithTag(string tag) => FindGameObjectsWithTag(tag).FirstOrDefault();

        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            return Engine.objects.Where(o => o.activeInHierarchy && o.tag == tag).ToArray();
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }

        public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
        public T GetComponentInParent<T>() where T : Component => gameObject.GetComponentInParent<T>();
        public T[] GetComponentsInChildren<T>() where T : Component => gameObject.GetComponentsInChildren<T>();
        public bool CompareTag(string tag) => gameObject.tag == tag;
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        // The coroutine runs at once to its first yield.
        public void StartCoroutine(IEnumerator routine)
        {
            Engine.Resume(routine);
        }

        // Calls the script's own method of that name, private or not, if it has one.
        internal void Call(string methodName, params object[] args)
        {
            GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(this, args);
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

    // Positions are world positions: moving a parent does not move its children.
    public class Transform : Component, IEnumerable
    {
        public Vector3 position;
        public Quaternion rotation;
        public Transform parent { get; private set; }
        internal readonly List<Transform> children = new List<Transform>();

        public int childCount => children.Count;

        public void SetParent(Transform newParent)
        {
            parent?.children.Remove(this);
            parent = newParent;
            newParent?.children.Add(this);
        }

        public Transform GetChild(int index) => children[index];

        public IEnumerator GetEnumerator() => children.ToList().GetEnumerator();
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
    }

    public class Collider : Component
    {
        public bool enabled = true;
    }

    public class BoxCollider : Collider
    {
    }

    public class Renderer : Component
    {
        public bool enabled = true;
    }

    public class SkinnedMeshRenderer : Renderer
    {
    }

    public class LineRenderer : Renderer
    {
        Vector3[] points = new Vector3[0];

        public int positionCount
        {
            get { return points.Length; }
            set { Array.Resize(ref points, value); }
        }

        public void SetPositions(Vector3[] positions)
        {
            Array.Copy(positions, points, points.Length);
            Engine.Log(name + " draws a line: " + string.Join(" ", points));
        }

        public Vector3 GetPosition(int index) => points[index];
    }

    public class Animator : Behaviour
    {
        readonly Dictionary<string, float> floats = new Dictionary<string, float>();

        // There are no animations here to play.
        public void Play(int stateNameHash)
        {
        }

        public void SetFloat(string name, float value) => floats[name] = value;

        public float GetFloat(string name) => floats.GetValueOrDefault(name);
    }

    public class AudioClip : Object
    {
        public float length;
    }

    public class AudioSource : Behaviour
    {
        public void PlayOneShot(AudioClip clip) => Engine.Log(name + " plays " + clip.name);
    }

    public static class Input
    {
        public static bool GetKey(KeyCode key) => Engine.held.Contains(key);
        public static bool GetKeyDown(KeyCode key) => Engine.held.Contains(key) && !Engine.heldBefore.Contains(key);
        public static bool GetKeyUp(KeyCode key) => !Engine.held.Contains(key) && Engine.heldBefore.Contains(key);
    }

    public static class Time
    {
        public static float timeScale = 1f;
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();

        public static int Range(int min, int max) => random.Next(min, max);
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        public static void LogWarning(object message) => Console.WriteLine("Warning: " + message);
    }

    public static class Application
    {
        // Set by Quit: the host stops playing frames.
        public static bool hasQuit { get; private set; }
        public static string loadedLevelName { get; internal set; }

        public static void Quit() => hasQuit = true;
        public static void LoadLevel(string name) => SceneManager.LoadScene(name);
    }

    public static class QualitySettings
    {
        static int level;

        public static void SetQualityLevel(int index)
        {
            level = index;
            Engine.Log("Quality level " + index);
        }

        public static int GetQualityLevel() => level;
    }

    public static class Screen
    {
        static bool full = true;

        public static bool fullScreen
        {
            get { return full; }
            set
            {
                full = value;
                Engine.Log("Full screen " + (value ? "on" : "off"));
            }
        }
    }

    // The player loop: the host calls Frame once a frame.
    public static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly Dictionary<GameObject, float> destroyAt = new Dictionary<GameObject, float>();
        internal static HashSet<KeyCode> held = new HashSet<KeyCode>(), heldBefore = new HashSet<KeyCode>();
        static readonly List<(IEnumerator routine, float at)> routines = new List<(IEnumerator, float)>();
        static bool loading;

        // Plays one frame with these keys held; input runs after the Starts, as physics and UI
        // events do, and before the Updates.
        public static void Frame(Action input, params KeyCode[] keys)
        {
            heldBefore = held;
            held = new HashSet<KeyCode>(keys);
            Time.deltaTime = 0.1f * Time.timeScale;
            Time.time += Time.deltaTime;

            List<MonoBehaviour> scripts = objects.Where(o => o.activeInHierarchy)
                .SelectMany(o => o.components.OfType<MonoBehaviour>()).Where(s => s.enabled).ToList();
            foreach (MonoBehaviour script in scripts.Where(s => !s.started))
            {
                script.started = true;
                script.Call("Start");
            }
            input?.Invoke();
            foreach (MonoBehaviour script in scripts.Where(s => s.enabled && s.gameObject.activeInHierarchy))
            {
                script.Call("Update");
            }

            foreach (NavMeshAgent agent in Object.FindObjectsOfType<NavMeshAgent>())
            {
                agent.Walk();
            }
            foreach (var waiting in routines.Where(r => Due(r.at)).ToList())
            {
                routines.Remove(waiting);
                Resume(waiting.routine);
            }
            foreach (GameObject gone in destroyAt.Keys.Where(o => Due(destroyAt[o])).ToList())
            {
                destroyAt.Remove(gone);
                Remove(gone);
                gone.transform.SetParent(null);
                Log(gone.name + " destroyed");
            }
            if (SceneManager.next != null)
            {
                Load();
            }
        }

        internal static void Log(string line)
        {
            if (!loading)
            {
                Console.WriteLine(line);
            }
        }

        internal static void Resume(IEnumerator routine)
        {
            if (routine.MoveNext())
            {
                routines.Add((routine, Time.time + ((routine.Current as WaitForSeconds)?.seconds ?? 0f)));
            }
        }

        // Time is a sum of float steps, so a wait of 1.5 s ends in its 15th frame.
        static bool Due(float at) => Time.time >= at - 0.001f;

        static void Remove(GameObject gone)
        {
            objects.Remove(gone);
            foreach (Transform child in gone.transform)
            {
                Remove(child.gameObject);
            }
        }

        // Every object goes and the scene's code makes the new ones; Time.timeScale stays.
        static void Load()
        {
            string scene = SceneManager.next;
            SceneManager.next = null;
            objects.Clear();
            destroyAt.Clear();
            routines.Clear();
            loading = true;
            SceneManager.scenesInBuild[scene]();
            loading = false;
            Application.loadedLevelName = scene;
            Log(scene + " loaded");
        }
    }
}

namespace UnityEngine.AI
{
    public class NavMeshPath
    {
        public Vector3[] corners = new Vector3[0];
    }

    public class NavMeshAgent : Behaviour
    {
        public float speed = 3.5f;
        public bool isStopped;
        public Vector3 destination { get; private set; }
        public NavMeshPath path = new NavMeshPath();
        bool hasDestination;

        // With no navigation mesh, the path is the straight line from where the agent stands.
        public bool SetDestination(Vector3 target)
        {
            if (!hasDestination || !target.Equals(destination))
            {
                Engine.Log(name + " walks to " + target);
            }
            hasDestination = true;
            destination = target;
            path = new NavMeshPath { corners = new[] { transform.position, target } };
            return true;
        }

        // Moves speed x deltaTime towards the destination, without going past it.
        internal void Walk()
        {
            float left = Vector3.Distance(transform.position, destination);
            if (!enabled || isStopped || !hasDestination || left == 0)
            {
                return;
            }
            float step = Math.Min(1f, speed * Time.deltaTime / left);
            Vector3 from = transform.position;
            transform.position = new Vector3(from.x + (destination.x - from.x) * step,
                from.y + (destination.y - from.y) * step, from.z + (destination.z - from.z) * step);
        }
    }
}

namespace UnityEngine.UI
{
    public class Button : Behaviour
    {
        public ButtonClickedEvent onClick = new ButtonClickedEvent();

        public class ButtonClickedEvent
        {
            Action calls;

            public void AddListener(Action call) => calls += call;
            public void Invoke() => calls?.Invoke();
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        // The build's list of scenes: each name with the code that makes its objects.
        public static readonly Dictionary<string, Action> scenesInBuild = new Dictionary<string, Action>();
        internal static string next;

        // The scene loads at the end of the frame.
        public static void LoadScene(string sceneName) => next = sceneName;
    }
}
