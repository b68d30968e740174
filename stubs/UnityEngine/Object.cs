// Stand-in for the Unity engine, which no registry serves: the scene's objects and components,
// with Unity's messages (Awake, OnEnable, Start, Update, OnDisable) called as the engine calls them.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public virtual string name { get; set; }

        public static implicit operator bool(Object o)
        {
            return (object)o != null;
        }

        internal virtual Object Clone()
        {
            return (Object)MemberwiseClone();
        }

        /// <summary>
        /// Clones the object with its children and components. Fields that point inside the
        /// original point at the clone's parts.
        /// </summary>
        public static GameObject Instantiate(GameObject original)
        {
            var map = new Dictionary<Object, Object>();
            var clone = original.Copy(map);
            foreach (var part in map.Values.OfType<Component>())
                for (var type = part.GetType(); type != typeof(Component); type = type.BaseType)
                    foreach (var field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        if (field.GetValue(part) is Object value && map.TryGetValue(value, out var inside))
                            field.SetValue(part, inside);
            clone.Refresh();
            return clone;
        }
    }

    public class GameObject : Object
    {
        private readonly List<Component> components = new List<Component>();

        public Transform transform { get; }
        public bool activeSelf { get; private set; } = true;

        /// <summary>
        /// The stand-in's own: set by the host on a prefab's root before its components are
        /// added. A prefab's objects get no messages; their clones do.
        /// </summary>
        public bool isPrefab;

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform();
            Attach(transform);
        }

        /// <summary>
        /// Active in the hierarchy and in the scene, not in a prefab.
        /// </summary>
        internal bool live => activeSelf && (transform.parent == null ? !isPrefab : transform.parent.gameObject.live);

        public void SetActive(bool value)
        {
            activeSelf = value;
            Refresh();
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type type)
        {
            foreach (RequireComponent required in type.GetCustomAttributes(typeof(RequireComponent), true))
                if (!components.Any(required.type.IsInstanceOfType))
                    AddComponent(required.type);
            var part = (Component)Activator.CreateInstance(type);
            Attach(part);
            (part as Behaviour)?.Sync();
            return part;
        }

        /// <summary>
        /// Calls the method on every script of an active object, with the value where the method
        /// takes one.
        /// </summary>
        public void SendMessage(string methodName, object value = null)
        {
            if (live)
                foreach (var part in components.OfType<MonoBehaviour>().ToList())
                    part.Call(methodName, value);
        }

        private void Attach(Component part)
        {
            part.gameObject = this;
            components.Add(part);
            if (part is Behaviour behaviour)
                Behaviour.all.Add(behaviour);
        }

        /// <summary>
        /// Sends Awake, OnEnable and OnDisable where the object's or its children's state changed.
        /// </summary>
        internal void Refresh()
        {
            foreach (var part in components.OfType<Behaviour>().ToList())
                part.Sync();
            foreach (var child in transform.children.ToList())
                child.gameObject.Refresh();
        }

        internal GameObject Copy(Dictionary<Object, Object> map)
        {
            var copy = new GameObject(name) { activeSelf = activeSelf };
            map[this] = copy;
            map[transform] = copy.transform;
            copy.transform.localPosition = transform.localPosition;
            copy.transform.localEulerAngles = transform.localEulerAngles;
            foreach (var part in components.Skip(1))
            {
                var twin = (Component)part.Clone();
                if (twin is Behaviour behaviour)
                    behaviour.awoken = behaviour.started = behaviour.on = false;
                copy.Attach(twin);
                map[part] = twin;
            }
            foreach (var child in transform.children)
                child.gameObject.Copy(map).transform.SetParent(copy.transform);
            return copy;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;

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

    public class Behaviour : Component
    {
        internal static readonly List<Behaviour> all = new List<Behaviour>();
        internal bool awoken, started, on;
        private bool _enabled = true;

        public bool enabled
        {
            get { return _enabled; }
            set { _enabled = value; Sync(); }
        }

        internal void Sync()
        {
            bool live = gameObject.live;
            if (live && !awoken)
            {
                awoken = true;
                Call("Awake");
            }
            live &= _enabled;
            if (live != on)
            {
                on = live;
                Call(live ? "OnEnable" : "OnDisable");
            }
        }

        /// <summary>
        /// Finds the method by name, public or private, as Unity does.
        /// </summary>
        internal void Call(string methodName, object value = null)
        {
            var method = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            method?.Invoke(this, BindingFlags.DoNotWrapExceptions, null, method.GetParameters().Length == 0 ? null : new[] { value }, null);
        }
    }

    public class MonoBehaviour : Behaviour
    {
        public AudioSource audio => GetComponent<AudioSource>();
    }

    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();
        private Transform _parent;

        public Vector3 localPosition;
        public Vector3 localEulerAngles;

        public Transform parent
        {
            get { return _parent; }
            set
            {
                SetParent(value);
                gameObject.Refresh();
            }
        }

        public int childCount => children.Count;

        public Transform GetChild(int index)
        {
            return children[index];
        }

        internal void SetParent(Transform value)
        {
            _parent?.children.Remove(this);
            _parent = value;
            value?.children.Add(this);
        }
    }
}
