// Stand-in for the Unity engine (no Unity here): game objects, components and the transform tree.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool active = true, live, ddol;
        readonly Transform mTransform;

        public GameObject(string name) : this(name, true)
        {
        }

        internal GameObject(string name, bool live)
        {
            this.name = name;
            mTransform = (Transform)AddRaw(typeof(Transform));
            if (live)
            {
                Engine.AddRoot(this);
            }
        }

        public Transform transform => mTransform;
        public bool activeSelf => active;
        public bool activeInHierarchy => active && (mTransform.parent != null ? mTransform.parent.gameObject.activeInHierarchy : live);

        public void SetActive(bool value)
        {
            if (active == value)
            {
                return;
            }
            bool was = activeInHierarchy;
            active = value;
            if (!was && activeInHierarchy)
            {
                Activate();
            }
            else if (was && !activeInHierarchy)
            {
                Deactivate();
            }
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type componentType)
        {
            var c = AddRaw(componentType);
            if (activeInHierarchy)
            {
                Engine.Wake(c);
            }
            return c;
        }

        internal Component AddRaw(Type t)
        {
            var c = (Component)Activator.CreateInstance(t, true);
            c.go = this;
            components.Add(c);
            return c;
        }

        public T GetComponent<T>()
        {
            foreach (var c in components)
            {
                if (c is T t)
                {
                    return t;
                }
            }
            return default(T);
        }

        public Component GetComponent(Type type)
        {
            return components.Find(type.IsInstanceOfType);
        }

        public T[] GetComponents<T>()
        {
            var r = new List<T>();
            foreach (var c in components)
            {
                if (c is T t)
                {
                    r.Add(t);
                }
            }
            return r.ToArray();
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            var r = new List<T>();
            Collect(this, includeInactive, r);
            return r.ToArray();
        }

        static void Collect<T>(GameObject g, bool includeInactive, List<T> r)
        {
            if (!includeInactive && !g.activeInHierarchy)
            {
                return;
            }
            r.AddRange(g.GetComponents<T>());
            foreach (var child in g.mTransform.children)
            {
                Collect(child.gameObject, includeInactive, r);
            }
        }

        internal void Activate()
        {
            foreach (var c in components.ToArray())
            {
                if (!activeInHierarchy)
                {
                    return;
                }
                Engine.Wake(c);
            }
            foreach (var child in mTransform.children.ToArray())
            {
                if (child.gameObject.active && activeInHierarchy)
                {
                    child.gameObject.Activate();
                }
            }
        }

        internal void Deactivate()
        {
            foreach (var c in components.ToArray())
            {
                if (c.enabledNow)
                {
                    c.enabledNow = false;
                    Engine.Send(c, "OnDisable");
                }
                Engine.StopRoutines(c);
            }
            foreach (var child in mTransform.children.ToArray())
            {
                child.gameObject.Deactivate();
            }
        }

        internal void Kill()
        {
            foreach (var child in mTransform.children.ToArray())
            {
                child.gameObject.Kill();
            }
            foreach (var c in components.ToArray())
            {
                Engine.Kill(c);
            }
            destroyed = true;
        }
    }

    public class Component : Object
    {
        internal GameObject go;
        internal bool awoken, started, enabledNow;

        public GameObject gameObject => go;
        public Transform transform => go.transform;
        public override string name { get { return go.name; } set { go.name = value; } }

        public T GetComponent<T>()
        {
            return go.GetComponent<T>();
        }
    }

    public class Behaviour : Component
    {
        [SerializeField] bool m_Enabled = true;

        public bool enabled
        {
            get { return m_Enabled; }
            set
            {
                if (m_Enabled == value)
                {
                    return;
                }
                m_Enabled = value;
                if (value && awoken && go.activeInHierarchy)
                {
                    Engine.Wake(this);
                }
                else if (!value && enabledNow)
                {
                    enabledNow = false;
                    Engine.Send(this, "OnDisable");
                }
            }
        }
    }

    public class Collider : Component
    {
        [SerializeField] bool m_Enabled = true;

        /// <summary>
        /// Here enabled is only a stored flag; in Unity a disabled collider drops out of
        /// collisions, triggers and raycasts.
        /// </summary>
        public bool enabled { get { return m_Enabled; } set { m_Enabled = value; } }
    }

    public class BoxCollider : Collider
    {
    }

    public class Transform : Component, IEnumerable
    {
        internal Transform mParent;
        internal readonly List<Transform> children = new List<Transform>();
        [SerializeField] Vector3 mPosition;

        /// <summary>
        /// This stub keeps only a local position, with no world position, rotation or scale.
        /// </summary>
        public Vector3 localPosition { get { return mPosition; } set { mPosition = value; } }
        public Transform parent { get { return mParent; } set { SetParent(value); } }
        public Transform root => mParent == null ? this : mParent.root;
        public int childCount => children.Count;

        public Transform GetChild(int index)
        {
            return children[index];
        }

        public Transform Find(string n)
        {
            var t = this;
            foreach (var part in n.Split('/'))
            {
                t = t.children.Find(c => c.name == part);
                if (t == null)
                {
                    return null;
                }
            }
            return t;
        }

        public void SetParent(Transform p)
        {
            SetParent(p, true);
        }

        /// <summary>
        /// worldPositionStays is ignored and localPosition never changes on reparenting, whereas
        /// Unity with true adjusts the local position so the world position is kept.
        /// </summary>
        public void SetParent(Transform p, bool worldPositionStays)
        {
            if (ReferenceEquals(p, mParent))
            {
                return;
            }
            var g = go;
            bool was = g.activeInHierarchy, inScene = root.go.live;
            if (mParent != null)
            {
                mParent.children.Remove(this);
            }
            else if (g.live)
            {
                g.live = false;
                Engine.Roots.Remove(g);
            }
            mParent = p;
            if (p != null)
            {
                p.children.Add(this);
            }
            else if (inScene)
            {
                Engine.AddRoot(g);
            }
            if (!was && g.activeInHierarchy)
            {
                g.Activate();
            }
            else if (was && !g.activeInHierarchy)
            {
                g.Deactivate();
            }
        }

        public IEnumerator GetEnumerator()
        {
            return children.ToArray().GetEnumerator();
        }
    }
}
