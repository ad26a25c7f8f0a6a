// Stand-in for the Unity engine, not the engine itself: objects, components, behaviours, the
// frame loop and scene loading, as far as the scripts of src/ call them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed, dying;

        // As in Unity, a destroyed object compares equal to null.
        public static bool operator ==(Object a, Object b) => ReferenceEquals(a, b) || (a is null || a.destroyed) && (b is null || b.destroyed);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object other) => ReferenceEquals(this, other);
        public override int GetHashCode() => base.GetHashCode();

        /// <summary>Takes effect at the end of the frame.</summary>
        public static void Destroy(Object obj)
        {
            obj.dying = true;
            Engine.pendingDestroys.Add(obj);
        }

        /// <summary>
        /// Takes only a GameObject in this stub, and a component throws on the cast; Unity keeps
        /// the component's GameObject.
        /// </summary>
        public static void DontDestroyOnLoad(Object target) => ((GameObject)target).kept = true;

        public static T FindObjectOfType<T>() where T : Object =>
            Engine.objects.Where(o => o.activeSelf && !o.dying).SelectMany(o => o.components).OfType<T>().FirstOrDefault();

        internal void Kill()
        {
            destroyed = true;
            if (this is GameObject gameObject)
            {
                Engine.objects.Remove(gameObject);
                foreach (var component in gameObject.components) component.destroyed = true;
            }
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool kept;

        public bool activeSelf { get; private set; } = true;
        public Transform transform { get; }

        public GameObject(string name)
        {
            this.name = name;
            Engine.objects.Add(this);
            transform = AddComponent<Transform>();
        }

        /// <summary>
        /// In this stub Awake runs only for components present when a scene loads; Unity runs it
        /// within AddComponent on an active object.
        /// </summary>
        public Component AddComponent(Type componentType)
        {
            var component = (Component)Activator.CreateInstance(componentType);
            component.gameObject = this;
            component.name = name;
            components.Add(component);
            return component;
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public void SetActive(bool value) => activeSelf = value;
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;

        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class Transform : Component
    {
        public Vector3 position;
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    public class MonoBehaviour : Behaviour
    {
        internal class Routine
        {
            public IEnumerator body;
            public float resumeAt;
        }

        internal bool awoken, started;
        internal readonly List<Routine> routines = new List<Routine>();

        /// <summary>Runs the routine to its first yield at once.</summary>
        public void StartCoroutine(IEnumerator routine)
        {
            var started = new Routine { body = routine };
            routines.Add(started);
            Resume(started);
        }

        public void StartCoroutine(string methodName) => StartCoroutine((IEnumerator)Engine.Call(this, methodName));

        public void StopAllCoroutines() => routines.Clear();

        public static void print(object message) => Console.WriteLine(message);

        internal void Resume(Routine routine)
        {
            if (routine.body.MoveNext()) routine.resumeAt = Engine.time + ((routine.body.Current as WaitForSeconds)?.seconds ?? 0f);
            else routines.Remove(routine);
        }
    }

    /// <summary>
    /// The host's side of the stand-in: it runs frames of a fixed step, in the order Unity does.
    /// </summary>
    public static class Engine
    {
        public const float deltaTime = 0.025f;
        static int frames;
        static GameObject pressed, hovered;
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Object> pendingDestroys = new List<Object>();

        /// <summary>Game time in seconds at the start of the current frame.</summary>
        public static float time => frames * deltaTime;

        public static void Frame()
        {
            frames++;
            Input.NextFrame();
            foreach (var behaviour in Live().Where(b => !b.started))
            {
                behaviour.started = true;
                Call(behaviour, "Start");
            }

            var camera = Camera.main;
            var over = camera != null && Physics.Raycast(camera.ScreenPointToRay(Input.mousePosition), out RaycastHit hit, float.PositiveInfinity) ? hit.transform.gameObject : null;
            if (hovered != null && hovered != over) Send(hovered, "OnMouseExit");
            hovered = over;
            // Only OnMouseOver, OnMouseExit and OnMouseUp are sent here; Unity also sends
            // OnMouseEnter, OnMouseDown and OnMouseDrag.
            if (over != null) Send(over, "OnMouseOver");
            if (Input.GetMouseButtonDown(0)) pressed = over;
            if (Input.GetMouseButtonUp(0) && pressed != null)
            {
                Send(pressed, "OnMouseUp");
                pressed = null;
            }

            foreach (var behaviour in Live()) if (!behaviour.destroyed) Call(behaviour, "Update");
            foreach (var behaviour in Live())
                foreach (var routine in behaviour.routines.ToList())
                    if (!behaviour.destroyed && behaviour.routines.Contains(routine) && routine.resumeAt <= time + 0.0001f) behaviour.Resume(routine);

            if (SceneManagement.SceneManager.pending is int index) Load(index);
            foreach (var obj in pendingDestroys.ToList()) obj.Kill();
            pendingDestroys.Clear();
        }

        /// <summary>Runs frames for that much game time.</summary>
        public static void Wait(float seconds)
        {
            for (int n = (int)Math.Round(seconds / deltaTime); n > 0; n--) Frame();
        }

        /// <summary>Drops every object, kept ones too, and the input, time and quit state.</summary>
        public static void Reset()
        {
            foreach (var obj in objects.ToList()) obj.Kill();
            pendingDestroys.Clear();
            frames = 0;
            Input.mouseHeld = Input.wasHeld = false;
            Application.quitRequested = false;
            SceneManagement.SceneManager.pending = null;
        }

        static void Load(int index)
        {
            SceneManagement.SceneManager.pending = null;
            foreach (var obj in objects.Where(o => !o.kept).ToList()) obj.Kill();
            SceneManagement.SceneManager.builders[index]();
            SceneManagement.SceneManager.active = index;
            foreach (var behaviour in objects.SelectMany(o => o.components).OfType<MonoBehaviour>().Where(b => !b.awoken).ToList())
            {
                behaviour.awoken = true;
                Call(behaviour, "Awake");
            }
        }

        static List<MonoBehaviour> Live() =>
            objects.Where(o => o.activeSelf).SelectMany(o => o.components).OfType<MonoBehaviour>().Where(b => b.enabled).ToList();

        static void Send(GameObject target, string message)
        {
            foreach (var behaviour in target.components.OfType<MonoBehaviour>().Where(b => b.enabled).ToList()) Call(behaviour, message);
        }

        internal static object Call(MonoBehaviour behaviour, string method) =>
            behaviour.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(behaviour, null);
    }

    public static class Application
    {
        public static bool quitRequested;

        /// <summary>
        /// Only sets the flag the host's loop reads; Unity closes the player.
        /// </summary>
        public static void Quit() => quitRequested = true;
    }

    public static class Debug
    {
        public static void LogWarning(object message) => Console.WriteLine("Warning: " + message);
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public int buildIndex { get; internal set; }
    }

    public static class SceneManager
    {
        /// <summary>Builds each scene by build index, in place of a scene file; set by the host.</summary>
        public static readonly Dictionary<int, Action> builders = new Dictionary<int, Action>();
        internal static int? pending;
        internal static int active;

        /// <summary>Loads at the end of the frame.</summary>
        public static void LoadScene(int sceneBuildIndex) => pending = sceneBuildIndex;

        public static Scene GetActiveScene() => new Scene { buildIndex = active };
    }
}
