// Stand-in for the Unity engine (no Unity here): objects, destruction and instantiation.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        string mName;

        public virtual string name { get { return mName; } set { mName = value; } }

        public static implicit operator bool(Object o)
        {
            return !ReferenceEquals(o, null) && !o.destroyed;
        }

        public static bool operator ==(Object a, Object b)
        {
            bool an = !a, bn = !b;
            return an || bn ? an && bn : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        /// <summary>
        /// Unity's Equals treats a destroyed object as equal to null. This stub compares references
        /// only, so a destroyed object never equals null here.
        /// </summary>
        public override bool Equals(object other)
        {
            return ReferenceEquals(this, other);
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        /// <summary>
        /// Gives the bare name in this stub, while Unity adds the type in parentheses after the
        /// name.
        /// </summary>
        public override string ToString()
        {
            return name;
        }

        /// <summary>
        /// This stub destroys at once, while Unity waits until after the current Update loop. A
        /// Transform is only flagged destroyed here, while Unity refuses to destroy a Transform.
        /// </summary>
        public static void Destroy(Object obj)
        {
            if (!obj)
            {
                return;
            }
            if (obj is GameObject g)
            {
                g.Deactivate();
                if (g.transform.parent != null)
                {
                    g.transform.parent.children.Remove(g.transform);
                }
                else if (g.live)
                {
                    g.live = false;
                    Engine.Roots.Remove(g);
                }
                g.Kill();
            }
            else if (obj is Component c && !(obj is Transform))
            {
                if (c.enabledNow)
                {
                    c.enabledNow = false;
                    Engine.Send(c, "OnDisable");
                }
                Engine.Kill(c);
                c.go.components.Remove(c);
            }
            else
            {
                obj.destroyed = true;
            }
        }

        public static void DontDestroyOnLoad(Object target)
        {
            var g = target as GameObject ?? (target as Component)?.gameObject;
            if (g != null)
            {
                g.transform.root.gameObject.ddol = true;
            }
        }

        public static T Instantiate<T>(T original) where T : Object
        {
            return Instantiate(original, null);
        }

        public static T Instantiate<T>(T original, Transform parent) where T : Object
        {
            var src = original as GameObject ?? (original as Component)?.gameObject;
            if (!src)
            {
                throw new ArgumentException("The Object you want to instantiate is null.");
            }
            var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            var clone = CloneTree(src, map);
            foreach (var pair in map)
            {
                if (pair.Key is Component)
                {
                    CopyFields(pair.Key, pair.Value, map);
                }
            }
            clone.name = src.name + "(Clone)";
            if (parent != null)
            {
                clone.transform.SetParent(parent, false);
            }
            else
            {
                Engine.AddRoot(clone);
                if (clone.activeInHierarchy)
                {
                    clone.Activate();
                }
            }
            return (T)map[original];
        }

        static GameObject CloneTree(GameObject s, Dictionary<Object, Object> map)
        {
            var g = new GameObject(s.name, false) { active = s.active };
            map[s] = g;
            map[s.transform] = g.transform;
            foreach (var c in s.components)
            {
                if (!(c is Transform))
                {
                    map[c] = g.AddRaw(c.GetType());
                }
            }
            foreach (var child in s.transform.children)
            {
                CloneTree(child.gameObject, map).transform.SetParent(g.transform, false);
            }
            return g;
        }

        static readonly object Skip = new object();

        static void CopyFields(object s, object d, Dictionary<Object, Object> map)
        {
            for (var t = s.GetType(); t != typeof(Component) && t != typeof(object); t = t.BaseType)
            {
                foreach (var f in t.GetFields(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                {
                    // This stub copies auto-property backing fields even without a serializing
                    // attribute, which Unity's serialization does not do.
                    if (f.IsInitOnly || f.IsDefined(typeof(NonSerializedAttribute)) || !(f.IsPublic || f.IsDefined(typeof(SerializeField)) || f.Name.EndsWith("k__BackingField")))
                    {
                        continue;
                    }
                    var v = Copy(f.GetValue(s), map);
                    if (v != Skip)
                    {
                        f.SetValue(d, v);
                    }
                }
            }
        }

        static object Copy(object v, Dictionary<Object, Object> map)
        {
            if (v is Object o)
            {
                return map.TryGetValue(o, out var m) ? m : o;
            }
            if (v == null || v is string || v.GetType().IsValueType)
            {
                return v;
            }
            var t = v.GetType();
            if (v is Array a)
            {
                var r = (Array)a.Clone();
                for (int i = 0; i < r.Length; i++)
                {
                    var e = Copy(a.GetValue(i), map);
                    r.SetValue(e == Skip ? null : e, i);
                }
                return r;
            }
            if (v is IList l && t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                var r = (IList)Activator.CreateInstance(t);
                foreach (var e in l)
                {
                    var c = Copy(e, map);
                    r.Add(c == Skip ? null : c);
                }
                return r;
            }
            if (t.IsDefined(typeof(SerializableAttribute), false) && !(v is Delegate) && t.Assembly != typeof(object).Assembly)
            {
                var r = Activator.CreateInstance(t, true);
                CopyFields(v, r, map);
                return r;
            }
            return Skip;
        }
    }
}
