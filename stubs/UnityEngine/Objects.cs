// Stand-in for the Unity engine, which is not rebuilt: only the members the game's scripts call.
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Base of everything the engine owns; Instantiate copies a whole object tree.
    /// </summary>
    public class Object
    {
        string _name;

        public virtual string name { get { return _name; } set { _name = value; } }

        /// <summary>
        /// Copies the tree with its components and their fields; fields that point inside the tree
        /// point at the copies. There is no geometry, so the position is not kept.
        /// </summary>
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            var copies = new Dictionary<Object, Object>();
            GameObject copy = Copy(original, copies);
            foreach (Object o in copies.Values)
            {
                for (System.Type t = o.GetType(); t != typeof(Object); t = t.BaseType)
                {
                    foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        if (f.GetValue(o) is Object value && copies.TryGetValue(value, out Object inside))
                        {
                            f.SetValue(o, inside);
                        }
                    }
                }
            }
            foreach (Object o in copies.Values)
            {
                (o as MonoBehaviour)?.Send("Awake");
            }
            copy.name = original.name + "(Clone)";
            copy.transform.localRotation = rotation;
            return copy;
        }

        /// <summary>
        /// Nothing is drawn, so a destroyed material holds nothing to free.
        /// </summary>
        public static void Destroy(Object obj)
        {
        }

        static GameObject Copy(GameObject source, Dictionary<Object, Object> copies)
        {
            var copy = new GameObject(source.name);
            copy.SetActive(source.activeSelf);
            copy.transform.localRotation = source.transform.localRotation;
            copies[source] = copy;
            copies[source.transform] = copy.transform;
            foreach (Component c in source.components)
            {
                if (!(c is Transform))
                {
                    var clone = (Component)c.MemberwiseClone();
                    copy.components.Add(clone);
                    copies[c] = clone;
                }
            }
            for (int i = 0; i < source.transform.childCount; i++)
            {
                Copy(source.transform.GetChild(i).gameObject, copies).transform.parent = copy.transform;
            }
            return copy;
        }
    }

    /// <summary>
    /// An object of the scene: a transform, components and an active flag.
    /// </summary>
    public class GameObject : Object
    {
        /// <summary>
        /// The objects of the open scene, in order of creation; the player loop runs these.
        /// </summary>
        internal static readonly List<GameObject> all = new List<GameObject>();
        internal readonly List<Component> components = new List<Component>();
        bool _active = true;

        public GameObject() : this("New Game Object")
        {
        }

        public GameObject(string name)
        {
            this.name = name;
            AddComponent<Transform>();
            all.Add(this);
        }

        public Transform transform { get { return (Transform)components[0]; } }
        public bool activeSelf { get { return _active; } }
        public bool activeInHierarchy { get { return _active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

        public void SetActive(bool value)
        {
            _active = value;
        }

        public T GetComponent<T>()
        {
            foreach (Component c in components)
            {
                if (c is T found)
                {
                    return found;
                }
            }
            return default(T);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T();
            component._gameObject = this;
            components.Add(component);
            (component as MonoBehaviour)?.Send("Awake");
            return component;
        }
    }

    /// <summary>
    /// A part of a GameObject; its name is its object's name.
    /// </summary>
    public class Component : Object
    {
        internal GameObject _gameObject;

        public GameObject gameObject { get { return _gameObject; } }
        public Transform transform { get { return _gameObject.transform; } }
        public override string name { get { return _gameObject.name; } set { _gameObject.name = value; } }

        public T GetComponent<T>()
        {
            return _gameObject.GetComponent<T>();
        }
    }

    /// <summary>
    /// A script; the player loop calls its Awake, Start and Update by name, as the engine does.
    /// </summary>
    public class MonoBehaviour : Component
    {
        internal bool started;

        internal void Send(string method)
        {
            MethodInfo m = GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, System.Type.EmptyTypes, null);
            m?.Invoke(this, BindingFlags.DoNotWrapExceptions, null, null, null);
        }
    }

    /// <summary>
    /// The object tree: children in order, reparenting and a rotation.
    /// </summary>
    public class Transform : Component
    {
        Transform _parent;
        readonly List<Transform> _children = new List<Transform>();
        public Quaternion localRotation;

        public int childCount { get { return _children.Count; } }

        public Transform parent
        {
            get { return _parent; }
            set
            {
                _parent?._children.Remove(this);
                _parent = value;
                value?._children.Add(this);
            }
        }

        public Transform GetChild(int index)
        {
            return _children[index];
        }
    }
}
