// Stand-in for the Unity engine: objects, components, messages, scenes and the frame loop, with
// only the members that the game's scripts and the host (example/) call.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    // The host's side: the scenes in build order and the frame loop.
    public static class Engine
    {
        public static readonly List<(string name, Action build)> Scenes = new();
        internal static readonly List<GameObject> objects = new();
        internal static readonly List<(int due, Object obj)> timed = new();
        internal static int frame, active;
        internal static int? pending;
        static bool building;

        public static void Start()
        {
            foreach (var g in objects.ToArray())
            {
                g.Kill();
            }
            timed.Clear();
            pending = null;
            Load(0);
        }

        public static void Frame()
        {
            Wake();
            foreach (var b in Behaviours().Where(b => b.Live && !b.started))
            {
                b.started = true;
                b.Send("Start");
            }
            // FixedUpdate runs exactly once per frame, before the physics step; Unity may run it
            // zero or several times in a frame.
            Message("FixedUpdate");
            Physics.Step();
            Message("Update");
            Message("LateUpdate");
            frame++;
            foreach (var d in timed.FindAll(d => d.due <= frame))
            {
                timed.Remove(d);
                d.obj?.Kill();
            }
            if (pending is int scene)
            {
                pending = null;
                Load(scene);
            }
        }

        static void Load(int scene)
        {
            foreach (var g in objects.Where(g => !g.Kept).ToArray())
            {
                g.Kill();
            }
            active = scene;
            building = true;
            Scenes[scene].build();
            building = false;
            Wake();
            SceneManagement.SceneManager.Loaded();
        }

        // Awake, then OnEnable, for each behaviour whose object is active in the hierarchy.
        internal static void Wake()
        {
            if (building)
            {
                return;
            }
            foreach (var b in Behaviours())
            {
                if (!b.gameObject.activeInHierarchy)
                {
                    // An object turned inactive just loses its enabled flag here, with no
                    // OnDisable message, unlike Unity, which sends OnDisable.
                    b.on = false;
                    continue;
                }
                if (!b.awoken)
                {
                    b.awoken = true;
                    b.Send("Awake");
                }
                if (!b.on && b.gameObject.activeInHierarchy)
                {
                    b.on = true;
                    b.Send("OnEnable");
                }
            }
        }

        static MonoBehaviour[] Behaviours()
        {
            return objects.SelectMany(g => g.components.OfType<MonoBehaviour>()).ToArray();
        }

        static void Message(string method)
        {
            foreach (var g in objects.ToArray())
            {
                g.Message(method);
            }
        }
    }

    public class Object
    {
        public string name;
        internal bool destroyed;

        // A destroyed object compares equal to null, as in Unity.
        public static bool operator ==(Object a, Object b)
        {
            return ReferenceEquals(a, b) || (a is null || a.destroyed) && (b is null || b.destroyed);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public override bool Equals(object other)
        {
            return other is Object o && this == o;
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        internal virtual void Kill()
        {
            destroyed = true;
        }

        public static void Destroy(Object obj, float t = 0)
        {
            if (t > 0)
            {
                Engine.timed.Add((Engine.frame + (int)Math.Round(t / Time.deltaTime), obj));
            }
            else
            {
                // Destroys at once, so the object compares equal to null right after this call;
                // Unity delays the destruction until after the current Update loop.
                obj.Kill();
            }
        }

        public static void DontDestroyOnLoad(Object target)
        {
            ((GameObject)target).kept = true;
        }

        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            var clone = original.Clone(null, position - original.transform.position);
            // The clone is made active even when the original is inactive, unlike Unity, whose
            // clone keeps the original's active state.
            clone.name += "(Clone)";
            clone.active = true;
            clone.transform.rotation = rotation;
            Engine.Wake();
            return clone;
        }

        public static T FindObjectOfType<T>() where T : Component
        {
            return FindObjectsOfType<T>().FirstOrDefault();
        }

        public static T[] FindObjectsOfType<T>() where T : Component
        {
            return Engine.objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<T>()).ToArray();
        }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public int layer;
        internal bool active = true, kept;
        internal readonly List<Component> components = new();

        public GameObject(string name)
        {
            this.name = name;
            AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        public Transform transform => (Transform)components[0];
        public bool activeInHierarchy => active && (transform.parent is null || transform.parent.gameObject.activeInHierarchy);
        internal bool Kept => kept || transform.parent is object && transform.parent.gameObject.Kept;

        public T AddComponent<T>() where T : Component, new()
        {
            var c = new T();
            c.gameObject = this;
            components.Add(c);
            return c;
        }

        public T GetComponent<T>() where T : Component
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public void SetActive(bool value)
        {
            active = value;
            Engine.Wake();
        }

        public static GameObject Find(string name)
        {
            return Engine.objects.FirstOrDefault(g => g.name == name && g.activeInHierarchy);
        }

        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            return Engine.objects.Where(g => g.tag == tag && g.activeInHierarchy).ToArray();
        }

        public void SendMessage(string methodName, object value = null)
        {
            if (!Message(methodName, value))
            {
                Debug.Log("SendMessage " + methodName + " has no receiver!");
            }
        }

        internal bool Message(string method, params object[] args)
        {
            bool received = false;
            foreach (var b in components.OfType<MonoBehaviour>().ToArray())
            {
                received |= b.Live && b.Send(method, args);
            }
            return received;
        }

        List<GameObject> Children()
        {
            return Engine.objects.FindAll(g => ReferenceEquals(g.transform.parent, transform));
        }

        internal override void Kill()
        {
            if (destroyed)
            {
                return;
            }
            Children().ForEach(g => g.Kill());
            destroyed = true;
            components.ForEach(c => c.destroyed = true);
            Engine.objects.Remove(this);
        }

        // Copies this object, its components and its children, each moved by shift.
        internal GameObject Clone(Transform parent, Vector3 shift)
        {
            var clone = new GameObject(name) { tag = tag, layer = layer, active = active };
            clone.components.Clear();
            foreach (var c in components)
            {
                var copy = c.Copy();
                copy.gameObject = clone;
                clone.components.Add(copy);
            }
            clone.transform.position += shift;
            clone.transform.parent = parent;
            Children().ForEach(g => g.Clone(clone.transform, shift));
            return clone;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;
        public Transform transform => gameObject.transform;

        public T GetComponent<T>() where T : Component
        {
            return gameObject.GetComponent<T>();
        }

        internal virtual Component Copy()
        {
            return (Component)MemberwiseClone();
        }
    }

    // Positions are world positions; a parent only groups its children.
    public class Transform : Component
    {
        public Vector3 position;
        public Quaternion rotation;
        public Transform parent;
    }

    public class MonoBehaviour : Component
    {
        internal bool awoken, on, started;
        internal bool Live => on && gameObject.activeInHierarchy;

        // Calls a message by name, public or private, unless destroyed; an exception is printed and
        // the frame goes on.
        internal bool Send(string method, params object[] args)
        {
            var m = GetType().GetMethod(method, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
            if (m == null || destroyed)
            {
                return false;
            }
            try
            {
                m.Invoke(this, args.Take(m.GetParameters().Length).ToArray());
            }
            catch (Exception e)
            {
                var error = e.InnerException ?? e;
                Debug.Log(error.GetType().Name + ": " + error.Message + " (" + GetType().Name + "." + method + ")");
            }
            return true;
        }

        internal override Component Copy()
        {
            var copy = (MonoBehaviour)base.Copy();
            copy.awoken = copy.on = copy.started = false;
            return copy;
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single }

    public struct Scene
    {
        public int buildIndex;
        public string name;
    }

    public static class SceneManager
    {
        public static event Action<Scene, LoadSceneMode> sceneLoaded;

        public static Scene GetActiveScene()
        {
            return new Scene { buildIndex = Engine.active, name = Engine.Scenes[Engine.active].name };
        }

        // Carried out at the end of the frame.
        public static void LoadScene(int sceneBuildIndex)
        {
            Request(sceneBuildIndex, "with build index " + sceneBuildIndex);
        }

        public static void LoadScene(string sceneName, LoadSceneMode mode = LoadSceneMode.Single)
        {
            Request(Engine.Scenes.FindIndex(s => s.name == sceneName), "'" + sceneName + "'");
        }

        static void Request(int scene, string what)
        {
            if (scene < 0 || scene >= Engine.Scenes.Count)
            {
                Debug.Log("Scene " + what + " couldn't be loaded: it is not in the build");
                return;
            }
            Engine.pending = scene;
        }

        internal static void Loaded()
        {
            sceneLoaded?.Invoke(GetActiveScene(), LoadSceneMode.Single);
        }
    }
}
