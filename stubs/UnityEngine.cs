// Stand-in for the Unity engine, its navigation, UI and scene manager. Engine.Frame plays a frame
// and logs what a player would see or hear.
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

        public Vector3(float x, float y, float z) => (this.x, this.y, this.z) = (x, y, z);
        public static Vector3 zero => new();
        public static float Distance(Vector3 a, Vector3 b) => MathF.Sqrt((a.x - b.x) * (a.x - b.x) + (a.y - b.y) * (a.y - b.y) + (a.z - b.z) * (a.z - b.z));
        public override string ToString() => $"({x:F2}, {y:F2}, {z:F2})";
    }

    public struct Quaternion
    {
        public float x, y, z;

        /// <summary>
        /// Euler here keeps the three angles unchanged in x, y and z. Unity instead converts them
        /// into a unit quaternion that also has a w part.
        /// </summary>
        public static Quaternion Euler(float x, float y, float z) => new() { x = x, y = y, z = z };
    }

    public class Object
    {
        public virtual string name { get; set; }

        /// <summary>
        /// This stub only accepts a GameObject and removes it after t seconds of frame time. Unity
        /// can also destroy a component on its own.
        /// </summary>
        public static void Destroy(Object obj, float t) => Engine.After(t, () => Engine.Remove((GameObject)obj));
        public static T[] FindObjectsOfType<T>() where T : Object => Engine.Active().SelectMany(o => o.components.OfType<T>()).ToArray();
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        bool activeSelf = true;
        public Transform transform { get; }
        internal readonly List<Component> components = new();

        // A new object joins the loaded scene.
        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        public bool activeInHierarchy => activeSelf && (transform.parent?.gameObject.activeInHierarchy ?? true);

        public void SetActive(bool value)
        {
            if (value != activeSelf) Engine.Log(name + (value ? " shown" : " hidden"));
            activeSelf = value;
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();
        public T GetComponentInParent<T>() where T : Component => GetComponent<T>() ?? transform.parent?.gameObject.GetComponentInParent<T>();
        public T[] GetComponentsInChildren<T>() where T : Component => components.OfType<T>().Concat(transform.children.SelectMany(c => c.GetComponentsInChildren<T>())).ToArray();

        /// <summary>
        /// A message that no script receives is dropped silently here. By default, Unity's
        /// SendMessage logs an error in that case.
        /// </summary>
        public void SendMessage(string methodName, object value) => components.OfType<MonoBehaviour>().ToList().ForEach(s => s.Call(methodName, value));

        /// <summary>
        /// Find here matches only an exact object name. Unity also accepts a path of names
        /// separated by '/'.
        /// </summary>
        public static GameObject Find(string name) => Engine.Active().FirstOrDefault(o => o.name == name);
        public static GameObject FindGameObjectWithTag(string tag) => FindGameObjectsWithTag(tag).FirstOrDefault();
        public static GameObject[] FindGameObjectsWithTag(string tag) => Engine.Active().Where(o => o.tag == tag).ToArray();
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name => gameObject.name;

        public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
        public T[] GetComponentsInChildren<T>() where T : Component => gameObject.GetComponentsInChildren<T>();
        public bool CompareTag(string tag) => gameObject.tag == tag;
    }

    public class Behaviour : Component { public bool enabled = true; }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        public void StartCoroutine(IEnumerator routine) => Engine.Resume(routine);

        // The script's own method of that name, private or not.
        internal void Call(string methodName, params object[] args) => GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public)?.Invoke(this, args);
    }

    public record WaitForSeconds(float seconds);

    // Positions are world positions: a child does not move with its parent.
    public class Transform : Component, IEnumerable
    {
        public Vector3 position;
        public Quaternion rotation;
        public Transform parent { get; private set; }
        internal readonly List<Transform> children = new();

        public int childCount => children.Count;

        public void SetParent(Transform newParent)
        {
            // The object is not removed from its old parent's children, unlike Unity, where
            // reparenting detaches it.
            parent = newParent;
            newParent?.children.Add(this);
        }

        public Transform GetChild(int index) => children[index];
        public IEnumerator GetEnumerator() => children.GetEnumerator();
    }

    public class Rigidbody : Component { public Vector3 velocity; }
    public class Collider : Component { public bool enabled = true; }
    public class BoxCollider : Collider { }
    public class Renderer : Component { public bool enabled = true; }
    public class SkinnedMeshRenderer : Renderer { }

    public class LineRenderer : Renderer
    {
        public int positionCount;
        Vector3[] points;

        /// <summary>
        /// The whole array is kept whatever positionCount says, whereas Unity uses only the first
        /// positionCount points.
        /// </summary>
        public void SetPositions(Vector3[] positions)
        {
            points = positions;
            Engine.Log(name + " draws a line: " + string.Join(" ", positions));
        }

        public Vector3 GetPosition(int index) => points[index];
    }

    public class Animator : Behaviour
    {
        readonly Dictionary<string, float> floats = new();

        /// <summary>
        /// Play does nothing here, while Unity switches the animator to the named state.
        /// </summary>
        public void Play(int stateNameHash) { }
        public void SetFloat(string name, float value) => floats[name] = value;
        public float GetFloat(string name) => floats.GetValueOrDefault(name);
    }

    /// <summary>
    /// Length can be set here, whereas in Unity an AudioClip's length is read-only.
    /// </summary>
    public class AudioClip : Object { public float length; }

    public class AudioSource : Behaviour
    {
        public void PlayOneShot(AudioClip clip) => Engine.Log(name + " plays " + clip.name);
    }

    public static class Input
    {
        internal static HashSet<KeyCode> held = new(), before = new();

        public static bool GetKey(KeyCode key) => held.Contains(key);
        public static bool GetKeyDown(KeyCode key) => held.Contains(key) && !before.Contains(key);
        public static bool GetKeyUp(KeyCode key) => !held.Contains(key) && before.Contains(key);
    }

    public static class Time
    {
        public static float timeScale = 1f;
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
    }

    public static class Random
    {
        static readonly System.Random random = new();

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

        public static void SetQualityLevel(int index) => Engine.Log("Quality level " + (level = index));
        public static int GetQualityLevel() => level;
    }

    public static class Screen
    {
        static bool full = true;

        public static bool fullScreen { get => full; set => Engine.Log("Full screen " + ((full = value) ? "on" : "off")); }
    }

    // The player loop: the host plays each frame with Frame.
    public static class Engine
    {
        internal static readonly List<GameObject> objects = new();
        static readonly List<(float at, Action then)> waits = new();

        // Input, as UI and physics events, comes after the Starts and before the Updates.
        public static void Frame(Action input, params KeyCode[] keys)
        {
            Input.before = Input.held;
            Input.held = new(keys);
            // Every frame lasts a fixed 0.1 s times timeScale, unlike Unity, where deltaTime
            // follows real frame time. A timeScale of 0 therefore freezes Time.time and all waits.
            Time.time += Time.deltaTime = 0.1f * Time.timeScale;
            List<MonoBehaviour> scripts = Object.FindObjectsOfType<MonoBehaviour>().Where(s => s.enabled).ToList();
            foreach (MonoBehaviour script in scripts.Where(s => !s.started))
            {
                script.started = true;
                script.Call("Start");
            }
            input?.Invoke();
            scripts.Where(s => s.enabled && s.gameObject.activeInHierarchy).ToList().ForEach(s => s.Call("Update"));

            Object.FindObjectsOfType<NavMeshAgent>().ToList().ForEach(a => a.Walk());
            // Time is a sum of float steps, so a wait of 1.5 s ends in its 15th frame.
            foreach (var wait in waits.Where(w => Time.time >= w.at - 0.001f).ToList())
            {
                waits.Remove(wait);
                wait.then();
            }
            if (SceneManager.next != null) Load(SceneManager.next);
        }

        internal static IEnumerable<GameObject> Active() => objects.Where(o => o.activeInHierarchy);

        internal static void Log(string line) => Console.WriteLine(line);

        internal static void After(float seconds, Action then) => waits.Add((Time.time + seconds, then));

        internal static void Resume(IEnumerator routine)
        {
            if (routine.MoveNext()) After((routine.Current as WaitForSeconds)?.seconds ?? 0f, () => Resume(routine));
        }

        internal static void Remove(GameObject gone)
        {
            gone.GetComponentsInChildren<Transform>().ToList().ForEach(t => objects.Remove(t.gameObject));
            Log(gone.name + " destroyed");
        }

        // Time.timeScale stays.
        static void Load(string scene)
        {
            SceneManager.next = null;
            objects.Clear();
            waits.Clear();
            Log(scene + " loaded");
            SceneManager.scenesInBuild[scene]();
            Application.loadedLevelName = scene;
        }
    }
}

namespace UnityEngine.AI
{
    public class NavMeshPath
    {
        public Vector3[] corners;
    }

    public class NavMeshAgent : Behaviour
    {
        public float speed = 3.5f;
        public bool isStopped, pathPending;
        public Vector3 destination;
        public NavMeshPath path;

        // The path is the straight line from where the agent stands, worked out after the Updates.
        public bool SetDestination(Vector3 target)
        {
            if (path == null || !target.Equals(destination)) Engine.Log(name + " walks to " + target);
            destination = target;
            pathPending = true;
            return true;
        }

        // Once sent, walks speed x deltaTime a frame, and stops at the destination.
        internal void Walk()
        {
            Vector3 from = transform.position, to = destination;
            if (pathPending) path = new NavMeshPath { corners = [from, to] };
            pathPending = false;
            float step = path == null || isStopped ? 0 : Math.Min(1f, speed * Time.deltaTime / Math.Max(Vector3.Distance(from, to), 1e-6f));
            transform.position = new Vector3(from.x + (to.x - from.x) * step, from.y + (to.y - from.y) * step, from.z + (to.z - from.z) * step);
        }
    }
}

namespace UnityEngine.UI
{
    public class Button : Behaviour
    {
        public ButtonClickedEvent onClick = new();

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
        public static readonly Dictionary<string, Action> scenesInBuild = new();
        internal static string next;

        // The scene loads at the end of the frame.
        public static void LoadScene(string sceneName) => next = sceneName;
    }
}
