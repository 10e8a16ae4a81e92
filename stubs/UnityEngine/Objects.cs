// Stand-in for the Unity engine (UnityEngine): objects, components, game objects and transforms,
// with only the members that the game's scripts and the example host call. Not Unity's code.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Keeps a static scene list that lookups filter by activeInHierarchy, and reaches component
    /// methods by name through reflection.
    /// </summary>
    public class Object
    {
        internal bool destroyed;

        public virtual string name { get; set; }

        // A destroyed object tests false, as in Unity.
        public static implicit operator bool(Object o) { return o != null && !o.destroyed; }

        // Places a loaded prefab in the scene at the position and hands it back; nothing is copied.
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            GameObject go = original as GameObject;
            if (go != null)
            {
                go.Enter();
                go.transform.position = position;
            }
            return original;
        }

        /// <summary>
        /// Destroys at once and acts only on game objects. Unity waits until the end of the frame,
        /// and it also removes a component passed to it.
        /// </summary>
        public static void Destroy(Object o) { (o as GameObject)?.Kill(); }

        public static void DontDestroyOnLoad(Object o) { ((GameObject)o).keep = true; }

        public static T[] FindObjectsOfType<T>() where T : Component
        {
            return GameObject.scene.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<T>()).ToArray();
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

        public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }
    }

    public class MonoBehaviour : Component
    {
        internal bool started;
    }

    public sealed class GameObject : Object
    {
        internal static readonly List<GameObject> scene = new List<GameObject>();
        internal readonly List<Component> components = new List<Component>();
        internal bool keep;
        bool active = true;

        public string tag = "Untagged";
        public Transform transform { get; }

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            scene.Add(this);
        }

        public bool activeSelf { get { return active; } }
        public bool activeInHierarchy
        {
            get { return active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value) { active = value; }

        public T GetComponent<T>() where T : Component { return components.OfType<T>().FirstOrDefault(); }

        public T GetComponentInChildren<T>() where T : Component
        {
            T found = GetComponent<T>();
            foreach (Transform child in transform)
            {
                if (found == null && child.gameObject.activeSelf)
                    found = child.gameObject.GetComponentInChildren<T>();
            }
            return found;
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { gameObject = this };
            components.Add(component);
            Call(component, "Awake");
            return component;
        }

        // Calls the method of that name, private ones too, on every component of this object.
        public void SendMessage(string methodName, object value = null)
        {
            // A message that no component handles passes silently here. Unity's default logs an
            // error when there is no receiver.
            foreach (Component component in components.ToArray())
                Call(component, methodName, value);
        }

        public static GameObject Find(string name) { return scene.FirstOrDefault(g => g.activeInHierarchy && g.name == name); }

        public static GameObject FindWithTag(string tag) { return scene.FirstOrDefault(g => g.activeInHierarchy && g.tag == tag); }

        internal static void Call(Component component, string methodName, object value = null)
        {
            MethodInfo method = component.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (method != null)
                method.Invoke(component, BindingFlags.DoNotWrapExceptions, null, method.GetParameters().Length == 0 ? null : new[] { value }, null);
        }

        internal void Enter()
        {
            if (!scene.Contains(this))
                scene.Add(this);
            foreach (Transform child in transform)
                child.gameObject.Enter();
        }

        internal void Kill()
        {
            if (destroyed)
                return;
            destroyed = true;
            foreach (Transform child in transform.children.ToArray())
                child.gameObject.Kill();
            foreach (Component component in components)
            {
                Call(component, "OnDestroy");
                component.destroyed = true;
            }
            components.Clear();
            transform.parent = null;
            scene.Remove(this);
        }
    }

    public sealed class Transform : Component, IEnumerable
    {
        internal readonly List<Transform> children = new List<Transform>();
        Transform parentTransform;

        public Vector3 localPosition;
        public Vector3 localScale = Vector3.one;

        public Vector3 position
        {
            // Adds the parent and local positions only. Unity also applies the parent's rotation
            // and scale.
            get { return parent == null ? localPosition : parent.position + localPosition; }
            set { localPosition = parent == null ? value : value - parent.position; }
        }

        public Transform parent
        {
            get { return parentTransform; }
            set
            {
                // Leaves localPosition as it was, so the world position moves. Unity's parent
                // setter keeps the world position instead.
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
            }
        }

        // Direct children only, inactive ones too.
        public Transform FindChild(string name) { return children.FirstOrDefault(c => c.name == name); }

        public IEnumerator GetEnumerator() { return children.ToArray().GetEnumerator(); }
    }
}
