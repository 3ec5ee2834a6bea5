// Stand-in for the Unity engine: GameObject, a named and tagged holder of components. A new
// GameObject joins the current scene; a template (prefab) made by Engine.Prefab does not.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class GameObject : Object
    {
        public string tag = "Untagged";
        public readonly Transform transform;
        internal readonly List<Component> components = new List<Component>();
        internal bool active = true;

        public GameObject(string name) : this(name, true) { }

        internal GameObject(string name, bool inScene)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            if (inScene) Engine.Add(this);
        }

        public bool activeSelf => active;

        public void SetActive(bool value) { active = value; }

        public T AddComponent<T>() where T : Component, new()
        {
            return (T)Attach(new T());
        }

        internal Component Attach(Component component)
        {
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        public T GetComponent<T>()
        {
            if (destroyed) throw new MissingReferenceException(name);
            foreach (Component c in components) if (c is T t) return t;
            return default;
        }

        public T[] GetComponents<T>()
        {
            var found = new List<T>();
            foreach (Component c in components) if (c is T t) found.Add(t);
            return found.ToArray();
        }

        public Component GetComponent(Type type)
        {
            if (destroyed) throw new MissingReferenceException(name);
            foreach (Component c in components) if (type.IsInstanceOfType(c)) return c;
            return null;
        }

        public static GameObject Find(string name) => Engine.Find(name);
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public Component GetComponent(Type type) => gameObject.GetComponent(type);
    }

    public class Transform : Component
    {
        public Vector3 position;
    }

    public class MonoBehaviour : Component
    {
        internal bool started;

        public Coroutine StartCoroutine(System.Collections.IEnumerator routine)
        {
            return Engine.StartCoroutine(this, routine);
        }
    }

    public sealed class Coroutine
    {
        internal MonoBehaviour owner;
        internal System.Collections.IEnumerator routine;
        internal int yieldFrame;
        internal double resumeTime;
    }

    /// <summary>Thrown when a script uses an object that has been destroyed.</summary>
    public class MissingReferenceException : Exception
    {
        public MissingReferenceException(string name) : base("The object " + name + " has been destroyed but is still used.") { }
    }

    public sealed class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }
}
