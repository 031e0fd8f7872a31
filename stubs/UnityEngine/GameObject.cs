// Stand-in for the Unity engine (UnityEngine): GameObject — components, active flag, layer, scene or asset membership.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool active = true;
        internal bool assetRoot;
        public int layer;
        public Transform transform { get; }

        public GameObject() : this("New Game Object") { }

        public GameObject(string name)
        {
            this.name = name;
            // Every object made here gets a RectTransform, and Cloner relies on this when it
            // copies sizeDelta. Unity gives a plain Transform to a GameObject created with this
            // constructor.
            transform = new RectTransform();
            Attach(transform);
            Engine.objects.Add(this);
        }

        public bool activeSelf => active;
        public bool activeInHierarchy => active && (transform.parentT == null || transform.parentT.go.activeInHierarchy);

        public void SetActive(bool value)
        {
            if (active == value) return;
            active = value;
            Engine.Refresh(this);
        }

        // An asset is anything under a root made by Engine.CreateAsset: never updated, sent no message.
        internal bool IsAsset
        {
            get
            {
                var t = transform;
                while (t.parentT != null) t = t.parentT;
                return t.go.assetRoot;
            }
        }

        internal bool Live => !dying && !IsAsset;

        // An asset's scene is not valid.
        public SceneManagement.Scene scene => new SceneManagement.Scene(!IsAsset);

        internal void Attach(Component c)
        {
            c.go = this;
            components.Add(c);
            Engine.components.Add(c);
        }

        // This object and its descendants, depth first; without includeInactive only the active ones.
        internal List<GameObject> Tree(bool includeInactive = true)
        {
            var list = new List<GameObject>();
            if (includeInactive || activeInHierarchy) AddTree(list, includeInactive);
            return list;
        }

        void AddTree(List<GameObject> list, bool all)
        {
            list.Add(this);
            foreach (var child in transform.children)
                if (all || child.go.active) child.go.AddTree(list, all);
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(Type type)
        {
            if (type.IsAbstract || !typeof(Component).IsAssignableFrom(type) || typeof(Transform).IsAssignableFrom(type))
            {
                Debug.LogError("AddComponent: cannot add a component of type " + type + " to '" + name + "'.");
                return null;
            }
            var c = (Component)Activator.CreateInstance(type, true);
            Attach(c);
            if (c is MonoBehaviour b) Engine.UpdateState(b);
            return c;
        }

        public T GetComponent<T>()
        {
            foreach (var c in components)
                if (c is T t) return t;
            return default;
        }

        public Component GetComponent(Type type) => components.Find(type.IsInstanceOfType);

        public T[] GetComponents<T>()
        {
            var list = new List<T>();
            foreach (var c in components)
                if (c is T t) list.Add(t);
            return list.ToArray();
        }

        public T GetComponentInChildren<T>(bool includeInactive = false)
        {
            foreach (var g in Tree(includeInactive))
                foreach (var c in g.components)
                    if (c is T t) return t;
            return default;
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            var list = new List<T>();
            foreach (var g in Tree(includeInactive))
                foreach (var c in g.components)
                    if (c is T t) list.Add(t);
            return list.ToArray();
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        readonly bool valid;
        internal Scene(bool valid) => this.valid = valid;
        public bool IsValid() => valid;
    }
}
