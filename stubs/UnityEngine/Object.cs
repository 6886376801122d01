// Stands in for the Unity engine: objects, components and their life cycle (Awake, OnEnable,
// Start, OnDisable, OnDestroy), coroutines and SendMessage. Only what the scripts call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public virtual string name { get; set; }
        internal bool destroyed;

        // As in Unity, a destroyed object compares equal to null.
        public static implicit operator bool(Object o) { return o is not null && !o.destroyed; }
        public static bool operator ==(Object a, Object b) { return !a || !b ? !a && !b : ReferenceEquals(a, b); }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public override bool Equals(object other) { return other is Object o && this == o; }
        public override int GetHashCode() { return base.GetHashCode(); }

        /// <summary>
        /// Destruction happens at once in this stub, so the object already compares equal to null
        /// on the next line, while Unity waits until the end of the frame.
        /// </summary>
        public static void Destroy(Object obj)
        {
            if (obj is GameObject go) go.DestroyTree();
            else if (obj is Component c && c.gameObject != null)
            {
                if (c is MonoBehaviour mb) { mb.Deactivate(); mb.Call("OnDestroy"); }
                c.gameObject.components.Remove(c);
                c.destroyed = true;
            }
        }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? (target as Component)?.gameObject;
            // The whole hierarchy is kept from its root, while Unity's DontDestroyOnLoad works
            // only on root objects and warns otherwise.
            Engine.kept.Add(go.transform.root.gameObject);
        }

        public static void print(object message) { Debug.Log(message); }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public Transform transform;
        internal List<Component> components = new List<Component>();
        bool _activeSelf = true;

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            components.Add(transform);
            Engine.roots.Add(this);
        }

        public GameObject gameObject { get { return this; } }
        public bool activeSelf { get { return _activeSelf; } }
        public bool activeInHierarchy
        {
            get { return _activeSelf && !destroyed && (transform.parent == null ? Engine.roots.Contains(this) && !Engine.building : transform.parent.gameObject.activeInHierarchy); }
        }

        public bool CompareTag(string t) { return tag == t; }

        public void SetActive(bool value)
        {
            if (_activeSelf == value) return;
            bool was = activeInHierarchy;
            _activeSelf = value;
            if (!was && activeInHierarchy) Wake();
            else if (was && !activeInHierarchy) Sleep();
        }

        // Awake (once) then OnEnable for every script that has just become active in the hierarchy.
        internal void Wake()
        {
            if (!activeInHierarchy) return;
            foreach (MonoBehaviour mb in components.OfType<MonoBehaviour>().ToList())
            {
                if (!activeInHierarchy) return;
                mb.Activate();
            }
            foreach (Transform child in transform.children.ToList()) child.gameObject.Wake();
        }

        internal void Sleep()
        {
            foreach (MonoBehaviour mb in components.OfType<MonoBehaviour>().ToList()) mb.Deactivate();
            foreach (Transform child in transform.children.ToList())
                if (child.gameObject._activeSelf) child.gameObject.Sleep();
        }

        internal void DestroyTree()
        {
            if (destroyed) return;
            if (activeInHierarchy) Sleep();
            foreach (Transform child in transform.children.ToList()) child.gameObject.DestroyTree();
            foreach (MonoBehaviour mb in components.OfType<MonoBehaviour>().ToList())
                if (mb.awoken) mb.Call("OnDestroy");
            foreach (Component c in components) c.destroyed = true;
            destroyed = true;
            transform.parent = null;
            Engine.roots.Remove(this);
            Engine.kept.Remove(this);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T c = new T();
            c.gameObject = this;
            components.Add(c);
            if (c is MonoBehaviour mb && activeInHierarchy) mb.Activate();
            return c;
        }

        public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }
        // Inactive children are searched too.
        public T GetComponentInChildren<T>() { return GetComponentsInChildren<T>().FirstOrDefault(); }

        /// <summary>
        /// Inactive objects are collected as well, while Unity's version without includeInactive
        /// leaves them out.
        /// </summary>
        public T[] GetComponentsInChildren<T>()
        {
            List<T> found = components.OfType<T>().ToList();
            foreach (Transform child in transform.children) found.AddRange(child.gameObject.GetComponentsInChildren<T>());
            return found.ToArray();
        }

        // Calls the method on every script of this object, private ones too, with one optional argument.
        // As in Unity, an inactive object gets no message.
        public void SendMessage(string methodName, object value = null)
        {
            if (!activeInHierarchy) return;
            List<MonoBehaviour> receivers = components.OfType<MonoBehaviour>().Where(mb => mb.Has(methodName)).ToList();
            if (receivers.Count == 0) Debug.LogError("SendMessage " + methodName + " has no receiver on " + name + "!");
            foreach (MonoBehaviour mb in receivers) mb.Call(methodName, value);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
        public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
        public bool CompareTag(string t) { return gameObject.CompareTag(t); }
        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
        public T GetComponentInChildren<T>() { return gameObject.GetComponentInChildren<T>(); }
        public T[] GetComponentsInChildren<T>() { return gameObject.GetComponentsInChildren<T>(); }
        public void SendMessage(string methodName, object value = null) { gameObject.SendMessage(methodName, value); }
    }

    public class Transform : Component
    {
        internal List<Transform> children = new List<Transform>();
        Transform _parent;
        public Vector3 localPosition;
        public Quaternion rotation;
        public Vector3 localScale = new Vector3(1, 1, 1);

        public Transform parent
        {
            get { return _parent; }
            // Setting a parent keeps the local position, so the world position moves, while
            // setting Unity's parent property keeps the world position.
            set
            {
                _parent?.children.Remove(this);
                _parent = value;
                if (value != null) { value.children.Add(this); Engine.roots.Remove(gameObject); }
                else if (!gameObject.destroyed) Engine.roots.Add(gameObject);
            }
        }

        public Transform root { get { return _parent == null ? this : _parent.root; } }
        public int childCount { get { return children.Count; } }
        public Transform GetChild(int index) { return children[index]; }

        public Transform Find(string path)
        {
            Transform t = this;
            foreach (string part in path.Split('/'))
            {
                t = t.children.FirstOrDefault(c => c.name == part);
                if (t == null) return null;
            }
            return t;
        }

        public Vector3 position
        {
            // Only the offsets add up here: the parent's rotation and scale do not change the
            // world position, unlike in Unity.
            get { return _parent == null ? localPosition : _parent.position + localPosition; }
            set { localPosition = _parent == null ? value : value - _parent.position; }
        }

        public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation.eulerAngles = value; } }
    }

    public class Behaviour : Component
    {
        bool _enabled = true;
        public bool enabled
        {
            get { return _enabled; }
            set { if (_enabled != value) { _enabled = value; EnabledChanged(); } }
        }
        internal virtual void EnabledChanged() { }
    }

    public class Coroutine
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal float resumeAt;
        internal int resumeFrame;
    }

    public class WaitForSeconds
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, live, started;
        static Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        internal void Activate()
        {
            if (!awoken) { awoken = true; Call("Awake"); }
            if (enabled && !live && gameObject.activeInHierarchy && !destroyed) { live = true; Call("OnEnable"); }
        }

        internal void Deactivate()
        {
            Engine.routines.RemoveAll(r => r.owner == this);
            if (live) { live = false; Call("OnDisable"); }
        }

        internal override void EnabledChanged()
        {
            if (!gameObject.activeInHierarchy) return;
            if (enabled) Activate(); else if (live) { live = false; Call("OnDisable"); }
        }

        internal bool Has(string method) { return Find(method) != null; }

        MethodInfo Find(string method)
        {
            Type type = GetType();
            if (!methods.TryGetValue((type, method), out MethodInfo m))
            {
                for (Type t = type; m == null && t != null; t = t.BaseType)
                    m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(x => x.Name == method && x.GetParameters().Length <= 1);
                methods[(type, method)] = m;
            }
            return m;
        }

        // An exception from a script is logged, as Unity does, and the caller goes on.
        internal object Call(string method, object arg = null)
        {
            MethodInfo m = Find(method);
            if (m == null) return null;
            try
            {
                ParameterInfo[] ps = m.GetParameters();
                object[] args = ps.Length == 0 ? null : new[] { arg == null || ps[0].ParameterType.IsInstanceOfType(arg) ? arg : Convert.ChangeType(arg, ps[0].ParameterType, CultureInfo.InvariantCulture) };
                // A Start written as an IEnumerator is only created here and never stepped, while
                // Unity would run it as a coroutine.
                return m.Invoke(this, args);
            }
            catch (Exception ex)
            {
                Debug.LogError((ex is TargetInvocationException && ex.InnerException != null ? ex.InnerException : ex).ToString());
                return null;
            }
        }

        // Runs at once up to the first yield; the rest runs from the frame loop.
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (!gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + name + "' is inactive!");
                return null;
            }
            Coroutine c = new Coroutine { owner = this, routine = routine };
            Engine.routines.Add(c);
            Engine.Step(c);
            return c;
        }
    }
}
