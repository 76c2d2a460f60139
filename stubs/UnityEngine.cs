// Stand-in for the Unity engine's scene and frame loop (Unity is not rebuilt here): objects, components,
// the hierarchy, the MonoBehaviour lifecycle and coroutines. A host drives it with Engine.Frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<(MonoBehaviour owner, IEnumerator routine)> routines = new List<(MonoBehaviour, IEnumerator)>();

        /// <summary>
        /// One frame: Start where it is due, then Update, then one step of each coroutine and tween.
        /// </summary>
        public static void Frame(float deltaTime, params KeyCode[] keysDown)
        {
            Time.deltaTime = deltaTime;
            Input.keysDown = keysDown;
            foreach (var behaviour in Behaviours())
            {
                if (behaviour.live && !behaviour.started)
                {
                    behaviour.started = true;
                    behaviour.Call("Start");
                }
            }
            foreach (var behaviour in Behaviours())
            {
                if (behaviour.live && behaviour.started)
                    behaviour.Call("Update");
            }
            // Each yield, whatever value it returns, waits for the next Frame; Unity handles yield
            // instructions such as WaitForEndOfFrame by their kind.
            foreach (var entry in routines.ToArray())
            {
                if (routines.Contains(entry) && !entry.routine.MoveNext())
                    routines.Remove(entry);
            }
        }

        /// <summary>
        /// Runs a routine to its first yield now and one step a frame after that.
        /// </summary>
        internal static void Run(IEnumerator routine, MonoBehaviour owner = null)
        {
            if (routine.MoveNext())
                routines.Add((owner, routine));
        }

        static MonoBehaviour[] Behaviours()
        {
            return objects.ToArray().SelectMany(o => o.components.OfType<MonoBehaviour>()).ToArray();
        }

        /// <summary>
        /// Brings every behaviour in line with its object's place in the hierarchy, then drops what was destroyed.
        /// </summary>
        internal static void Sync()
        {
            foreach (var behaviour in Behaviours())
                behaviour.Sync();
            objects.RemoveAll(o => o.destroyed);
            foreach (var o in objects)
                o.components.RemoveAll(c => c.destroyed);
        }
    }

    public class Object
    {
        internal bool destroyed;

        public virtual string name { get; set; }

        public static implicit operator bool(Object o)
        {
            return (object)o != null && !o.destroyed;
        }

        public static void Destroy(Object obj)
        {
            // Destruction takes effect at once, with OnDisable and removal from the engine's lists
            // during this call, where Unity defers it to the end of the frame.
            obj.destroyed = true;
            var gameObject = obj as GameObject;
            if (gameObject != null)
            {
                foreach (var child in gameObject.Subtree())
                    child.gameObject.destroyed = true;
                gameObject.transform.SetParent(null);
            }
            Engine.Sync();
        }

        /// <summary>
        /// Copies a GameObject with the same kinds of components, without their field values.
        /// </summary>
        public static Object Instantiate(Object original)
        {
            var source = (GameObject)original;
            var copy = new GameObject(source.name + "(Clone)");
            // Skip(1) leaves out the transform, which the new object already has; unlike Unity,
            // children are not cloned.
            foreach (var component in source.components.Skip(1))
                copy.AddComponent(component.GetType());
            return copy;
        }

        public static T[] FindObjectsOfType<T>() where T : Object
        {
            return Engine.objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<T>()).ToArray();
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();

        public GameObject() : this("New Game Object")
        {
        }

        public GameObject(string name)
        {
            this.name = name;
            activeSelf = true;
            // Every object gets a RectTransform where Unity gives a plain Transform, so any
            // transform can be cast to RectTransform here.
            components.Add(new RectTransform { gameObject = this });
            Engine.objects.Add(this);
        }

        public bool activeSelf { get; private set; }

        internal bool activeInHierarchy
        {
            // A parent that is inactive or destroyed makes every descendant inactive, as in Unity.
            get { return !destroyed && activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public Transform transform
        {
            get { return (Transform)components[0]; }
        }

        public void SetActive(bool value)
        {
            activeSelf = value;
            Engine.Sync();
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        internal Component AddComponent(Type type)
        {
            var component = (Component)Activator.CreateInstance(type);
            component.gameObject = this;
            components.Add(component);
            Engine.Sync();
            return component;
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public T[] GetComponents<T>()
        {
            return components.OfType<T>().ToArray();
        }

        internal IEnumerable<Transform> Subtree()
        {
            return new[] { transform }.Concat(transform.children.SelectMany(c => c.gameObject.Subtree()));
        }

        public static GameObject Find(string name)
        {
            return Engine.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform
        {
            get { return gameObject.transform; }
        }

        public override string name
        {
            get { return gameObject.name; }
            set { gameObject.name = value; }
        }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }
    }

    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();

        public Vector3 position { get; set; }

        public Transform parent { get; private set; }

        public int childCount
        {
            get { return children.Count; }
        }

        public Transform GetChild(int index)
        {
            return children[index];
        }

        public void SetParent(Transform newParent)
        {
            parent?.children.Remove(this);
            parent = newParent;
            newParent?.children.Add(this);
            Engine.Sync();
        }

        public void SetAsLastSibling()
        {
            if (parent != null)
            {
                parent.children.Remove(this);
                parent.children.Add(this);
            }
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 anchoredPosition { get; set; }
        public Vector2 sizeDelta { get; set; }
        public Vector2 anchorMax { get; set; }
    }

    /// <summary>
    /// Awake and OnEnable when it becomes active in the hierarchy, OnDisable when it stops or is destroyed,
    /// Start before its first Update; the methods are found by name, private ones too.
    /// </summary>
    public class MonoBehaviour : Component
    {
        internal bool live;
        internal bool started;
        bool awoken;

        internal void Sync()
        {
            // Unlike Unity, a behaviour here has no enabled flag of its own; only its object's
            // state decides.
            bool active = !destroyed && gameObject.activeInHierarchy;
            if (active == live)
                return;
            live = active;
            if (active)
            {
                if (!awoken)
                {
                    awoken = true;
                    Call("Awake");
                }
                Call("OnEnable");
            }
            else
            {
                Engine.routines.RemoveAll(r => r.owner == this);
                Call("OnDisable");
            }
        }

        internal void Call(string method)
        {
            var found = GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes);
            if (found != null)
                ((Action)found.CreateDelegate(typeof(Action), this))();
        }

        public void StartCoroutine(IEnumerator routine)
        {
            Engine.Run(routine, this);
        }

        public static void print(object message)
        {
            Debug.Log(message);
        }
    }
}
