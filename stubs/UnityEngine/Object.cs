// Stand-in for the Unity engine, not Unity itself: the scene objects that the game's scripts use,
// with only the members they call, plus AddComponent for the host that builds a scene.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Object
    {
        public string name { get; set; }

        /// <summary>Copies a GameObject with its children and their components.</summary>
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            GameObject copy = ((GameObject)(Object)original).Copy();
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            Engine.Spawned(copy);
            return (T)(Object)copy;
        }

        /// <summary>Takes effect at the end of the frame.</summary>
        public static void Destroy(Object obj)
        {
            Engine.Destroy((GameObject)obj);
        }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public bool activeSelf { get; private set; } = true;
        public Transform transform { get; }
        internal readonly List<Component> components = new List<Component>();
        internal bool destroyed;

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform(this);
            Engine.roots.Add(this);
        }

        public bool activeInHierarchy
        {
            get { return activeSelf && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public T AddComponent<T>() where T : Component
        {
            T component = (T)Engine.Create(typeof(T));
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        public T GetComponent<T>()
        {
            foreach (Component component in components)
                if (component is T found)
                    return found;
            return default(T);
        }

        /// <summary>Activating sends Awake (the first time) and OnEnable; deactivating sends OnDisable.</summary>
        public void SetActive(bool value)
        {
            bool was = activeInHierarchy;
            activeSelf = value;
            if (was != activeInHierarchy)
                Engine.Activated(this, value);
        }

        public void SendMessage(string methodName)
        {
            foreach (Component component in components.ToArray())
                Engine.Send(component, methodName);
        }

        public void SendMessage(string methodName, object value)
        {
            foreach (Component component in components.ToArray())
                Engine.Send(component, methodName, value);
        }

        /// <summary>A name or a "/Root/Child" path; active objects only.</summary>
        public static GameObject Find(string name)
        {
            return Engine.Find(name);
        }

        internal GameObject Copy()
        {
            GameObject copy = new GameObject(name) { tag = tag, activeSelf = activeSelf };
            foreach (Component component in components)
            {
                Component clone = component.Clone();
                clone.gameObject = copy;
                copy.components.Add(clone);
            }
            foreach (Transform child in transform.children)
                child.gameObject.Copy().transform.SetParent(copy.transform, false);
            return copy;
        }
    }

    public class Component : Object
    {
        internal bool awoken;
        internal bool started;

        public GameObject gameObject { get; internal set; }

        public Transform transform
        {
            get { return gameObject.transform; }
        }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }

        internal virtual Component Clone()
        {
            Component clone = (Component)MemberwiseClone();
            clone.awoken = clone.started = false;
            return clone;
        }
    }

    public class MonoBehaviour : Component
    {
        /// <summary>Runs to the first yield now, then on after each frame's Updates.</summary>
        public void StartCoroutine(IEnumerator routine)
        {
            Engine.StartCoroutine(this, routine);
        }

        public static void print(object message)
        {
            Debug.Log(message);
        }
    }

    public class Transform : Component
    {
        public Vector3 position;
        public Quaternion rotation = Quaternion.identity;
        internal readonly List<Transform> children = new List<Transform>();

        internal Transform(GameObject owner)
        {
            gameObject = owner;
        }

        public Transform parent { get; private set; }

        public Transform Find(string name)
        {
            return children.Find(child => child.gameObject.name == name);
        }

        public int childCount
        {
            get { return children.Count; }
        }

        public Transform GetChild(int index)
        {
            return children[index];
        }

        public void SetParent(Transform newParent, bool worldPositionStays)
        {
            if (parent != null)
                parent.children.Remove(this);
            else
                Engine.roots.Remove(gameObject);
            parent = newParent;
            if (parent != null)
                parent.children.Add(this);
            else
                Engine.roots.Add(gameObject);
        }
    }
}
