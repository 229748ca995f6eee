// Part of the plain stand-in for the Unity engine: GameObject, Component, Behaviour and MonoBehaviour.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool m_active = true;
        internal SceneSlot slot;
        internal bool destroying;
        string m_tag = "Untagged";

        /// <summary>
        /// This is a plain field, so any int is kept. Unity's layer is a property that rejects
        /// values outside 0 to 31 with an error.
        /// </summary>
        public int layer;

        public GameObject(string name) : this(name, new Type[0]) { }
        public GameObject(string name, params Type[] components)
            : this(name, Engine.NewObjectSlot, components != null && Array.IndexOf(components, typeof(RectTransform)) >= 0)
        {
            if (components == null) return;
            foreach (var t in components)
                if (t != typeof(Transform) && t != typeof(RectTransform)) AddComponent(t);
        }

        internal GameObject(string name, SceneSlot slot, bool rect)
        {
            this.name = name;
            this.slot = slot;
            Engine.objects.Add(this);
            AttachComponent(rect ? new RectTransform() : new Transform());
        }

        internal void AttachComponent(Component c)
        {
            c.m_go = this;
            components.Add(c);
            if (c is MonoBehaviour b) Engine.behaviours.Add(b);
        }

        public Transform transform { get { return (Transform)components[0]; } }
        public GameObject gameObject { get { return this; } }

        /// <summary>
        /// Any string is accepted as a tag here, and CompareTag simply returns false for an unknown
        /// one. Unity throws when the tag is set to one not defined in the tag manager, and logs an
        /// error when CompareTag is given one.
        /// </summary>
        public string tag { get { return m_tag; } set { m_tag = value ?? "Untagged"; } }
        public bool CompareTag(string tag) { return m_tag == tag; }

        public bool activeSelf { get { return m_active; } }
        public bool activeInHierarchy
        {
            get
            {
                for (var t = transform; t != null; t = t.m_parent)
                    if (!t.gameObject.m_active) return false;
                return true;
            }
        }

        public void SetActive(bool value)
        {
            if (m_active == value) return;
            m_active = value;
            Engine.RefreshTree(this);
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
        public Component AddComponent(Type type)
        {
            if (type == typeof(Transform)) return transform;
            if (type == typeof(RectTransform)) return transform is RectTransform r ? r : transform.ReplaceWithRect();
            foreach (RequireComponent req in type.GetCustomAttributes(typeof(RequireComponent), true))
                if (req.m_Type0 != null && GetComponent(req.m_Type0) == null) AddComponent(req.m_Type0);
            var c = (Component)Activator.CreateInstance(type, true);
            AttachComponent(c);
            if (c is MonoBehaviour b) Engine.Activate(b);
            return c;
        }

        public Component GetComponent(Type type)
        {
            foreach (var c in components)
                if (type.IsInstanceOfType(c)) return c;
            return null;
        }
        public T GetComponent<T>() { return Cast<T>(GetComponent(typeof(T))); }
        public T[] GetComponents<T>() { return components.OfType<T>().ToArray(); }

        static T Cast<T>(Component c) { return ReferenceEquals(c, null) ? default(T) : (T)(object)c; }

        // The object itself is always searched, inactive children only when asked.
        IEnumerable<Component> InChildren(bool includeInactive) { return Engine.Subtree(this, includeInactive).SelectMany(g => g.components); }

        /// <summary>
        /// Unity returns a component only from an active object, so an inactive root with
        /// includeInactive false gives null there but is still searched here.
        /// </summary>
        public Component GetComponentInChildren(Type type, bool includeInactive = false) { return InChildren(includeInactive).FirstOrDefault(type.IsInstanceOfType); }
        public T GetComponentInChildren<T>(bool includeInactive) { return Cast<T>(GetComponentInChildren(typeof(T), includeInactive)); }
        public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }
        public T[] GetComponentsInChildren<T>(bool includeInactive) { return InChildren(includeInactive).OfType<T>().ToArray(); }

        public Component GetComponentInParent(Type type, bool includeInactive = false)
        {
            for (var t = transform; t != null; t = t.m_parent)
            {
                if (t != transform && !includeInactive && !t.gameObject.activeInHierarchy) continue;
                var c = t.gameObject.GetComponent(type);
                if (c != null) return c;
            }
            return null;
        }
        public T GetComponentInParent<T>() { return Cast<T>(GetComponentInParent(typeof(T))); }

        // Calls the method on every MonoBehaviour of an active object; no receiver is no error.
        public void SendMessage(string methodName) { Send(methodName, null, 0); }
        /// <summary>
        /// Unity's default SendMessageOptions.RequireReceiver logs an error when no method takes
        /// the message.
        /// </summary>
        public void SendMessage(string methodName, object value) { Send(methodName, value, 1); }

        void Send(string methodName, object value, int args)
        {
            if (!Alive || !activeInHierarchy || slot.kind == SceneSlot.PrefabKind) return;
            foreach (var c in components.ToArray())
                if (c is MonoBehaviour b && !b.destroyed) Engine.Call(b, methodName, value, args);
        }

        /// <summary>
        /// Names are matched whole here. Unity's Find also accepts a path through the hierarchy
        /// separated by slashes.
        /// </summary>
        public static GameObject Find(string name) { return Engine.objects.FirstOrDefault(g => Findable(g) && g.name == name); }
    }

    public class Component : Object
    {
        internal GameObject m_go;
        internal bool destroying;

        public GameObject gameObject { get { return m_go; } }
        public Transform transform { get { return m_go?.transform; } }
        internal override string GetName() { return m_go != null ? m_go.name : base.GetName(); }
        internal override void SetName(string value) { if (m_go != null) m_go.name = value; else base.SetName(value); }

        public T GetComponent<T>() { return m_go.GetComponent<T>(); }
        public T GetComponentInChildren<T>() { return m_go.GetComponentInChildren<T>(false); }
        public T[] GetComponentsInChildren<T>() { return m_go.GetComponentsInChildren<T>(false); }
        public T[] GetComponentsInChildren<T>(bool includeInactive) { return m_go.GetComponentsInChildren<T>(includeInactive); }
        public T GetComponentInParent<T>() { return m_go.GetComponentInParent<T>(); }
    }

    public class Behaviour : Component
    {
        [SerializeField] internal bool m_enabled = true;

        public bool enabled
        {
            get { return m_enabled; }
            set
            {
                if (m_enabled == value) return;
                m_enabled = value;
                if (this is MonoBehaviour b) Engine.Activate(b);
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started, onState;
        internal readonly List<Coroutine> routines = new List<Coroutine>();

        public Coroutine StartCoroutine(IEnumerator routine) { return Coroutines.Start(this, routine); }
        public Coroutine StartCoroutine(string methodName)
        {
            var m = Engine.FindMethod(GetType(), methodName, 0);
            if (m == null || !typeof(IEnumerator).IsAssignableFrom(m.ReturnType))
            {
                Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
                return null;
            }
            return Coroutines.Start(this, (IEnumerator)m.Invoke(this, null));
        }

        public void StopAllCoroutines() { Coroutines.StopAll(this); }
    }
}
