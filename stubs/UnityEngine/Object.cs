// Stand-in for Unity's object model (Object, GameObject, Component, Behaviour, MonoBehaviour, Transform).
// Not the engine: just enough for the game's scripts to run under the host in example/.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        string objectName = "";

        public virtual string name { get { return objectName; } set { objectName = value; } }

        public override string ToString() { return name + " (" + GetType().FullName + ")"; }

        static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.destroyed; }

        // A destroyed object compares equal to null, as in Unity.
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = IsNull(a), bNull = IsNull(b);
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) { return !(a == b); }

        public static implicit operator bool(Object o) { return !IsNull(o); }

        public override bool Equals(object other) { return other is Object o ? this == o : other == null && IsNull(this); }

        public override int GetHashCode() { return base.GetHashCode(); }

        public static T FindObjectOfType<T>() where T : Object { return FindObjectsOfType<T>().FirstOrDefault(); }

        public static T[] FindObjectsOfType<T>() where T : Object
        {
            return Host.objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components).OfType<T>().ToArray();
        }

        public static GameObject Instantiate(GameObject original)
        {
            // Fields are copied as they stand, so a reference to a part of the original still
            // points at the original. Unity points such references at the copy instead.
            GameObject copy = Host.Copy(original, null);
            copy.name = original.name + "(Clone)";
            copy.SetActive(original.activeSelf);
            return copy;
        }

        public static void Destroy(Object obj) { Host.Destroy(obj); }

        public static void DontDestroyOnLoad(Object target)
        {
            // A child is accepted and its root is kept. Unity only warns for a non-root object and
            // keeps nothing.
            Transform t = target is GameObject g ? g.transform : ((Component)target).transform;
            while (t.parentTransform != null) t = t.parentTransform;
            t.gameObject.kept = true;
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool active = true, wasActive = true, kept;
        public string tag = "Untagged";

        public GameObject() : this("New Game Object") { }

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform();
            transform.owner = this;
            components.Add(transform);
            Host.objects.Add(this);
        }

        public Transform transform { get; }
        public GameObject gameObject { get { return this; } }
        public bool activeSelf { get { return active; } }

        public bool activeInHierarchy
        {
            get { return !destroyed && active && (transform.parentTransform == null || transform.parentTransform.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            active = value;
            Host.Refresh(this);
        }

        public T AddComponent<T>() where T : Component
        {
            T component = (T)Activator.CreateInstance(typeof(T), true);
            Attach(component);
            return component;
        }

        internal void Attach(Component component)
        {
            component.owner = this;
            components.Add(component);
            if (activeInHierarchy) Host.Awaken(component);
        }

        public T GetComponent<T>()
        {
            // Destroyed components are still returned here.
            foreach (Component c in components)
                if (c is T found) return found;
            return default(T);
        }

        public T GetComponentInChildren<T>()
        {
            T found = GetComponent<T>();
            if (found != null) return found;
            foreach (Transform child in transform.children)
            {
                if (!child.gameObject.activeInHierarchy) continue;
                found = child.gameObject.GetComponentInChildren<T>();
                if (found != null) return found;
            }
            return default(T);
        }

        public bool CompareTag(string value) { return tag == value; }

        public static GameObject FindGameObjectWithTag(string value)
        {
            return Host.objects.FirstOrDefault(g => g.activeInHierarchy && g.tag == value);
        }
    }

    public class Component : Object
    {
        internal GameObject owner;
        internal bool awoken, enableSent, started;

        public GameObject gameObject { get { return owner; } }
        public Transform transform { get { return owner.transform; } }
        public string tag { get { return owner.tag; } set { owner.tag = value; } }
        public override string name { get { return owner.name; } set { owner.name = value; } }

        public T GetComponent<T>() { return owner.GetComponent<T>(); }
        public T GetComponentInChildren<T>() { return owner.GetComponentInChildren<T>(); }
    }

    public class Behaviour : Component
    {
        bool isEnabled = true;

        public bool enabled
        {
            get { return isEnabled; }
            set
            {
                if (isEnabled == value) return;
                isEnabled = value;
                if (!value) Host.Forget(this);
                if (awoken && gameObject.activeInHierarchy) Host.SendEnable(this, value);
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        public void StartCoroutine(IEnumerator routine) { Host.StartRoutine(this, routine); }

        public void StartCoroutine(string methodName)
        {
            MethodInfo method = Host.FindMessage(GetType(), methodName, 0);
            StartCoroutine((IEnumerator)method.Invoke(this, null));
        }

        public void StopAllCoroutines() { Host.routines.RemoveAll(r => r.owner == (object)this); }
    }

    public class Transform : Component
    {
        internal Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();

        public Vector3 localPosition { get; set; }
        public Quaternion rotation { get; set; } = Quaternion.identity;
        public int childCount { get { return children.Count; } }

        public Vector3 position
        {
            // Parent rotation and scale are not applied: the world position is the plain sum of
            // local positions. rotation is stored per object and never inherited.
            get { return parentTransform == null ? localPosition : parentTransform.position + localPosition; }
            set { localPosition = parentTransform == null ? value : value - parentTransform.position; }
        }

        public Transform GetChild(int index) { return children[index]; }

        // Keeps the world position, as Unity's SetParent(parent) does.
        public void SetParent(Transform parent)
        {
            Vector3 world = position;
            if (parentTransform != null) parentTransform.children.Remove(this);
            parentTransform = parent;
            if (parent != null) parent.children.Add(this);
            position = world;
            Host.Refresh(gameObject);
        }
    }
}
