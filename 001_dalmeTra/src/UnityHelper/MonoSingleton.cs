/*
 * Base for one-per-type components. Instance creates a GameObject named after the type on first
 * use. Awake keeps the first instance and destroys later duplicates. PersistentAttribute, looked
 * up with inheritance, decides whether the survivor outlives scene loads.
 */
using System;
using UnityEngine;

namespace UnityHelper
{
    public abstract class MonoSingleton<T> : MonoBehaviour where T : MonoSingleton<T>
    {
        private static T instance;

        public static T Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new GameObject(typeof(T).Name).AddComponent<T>();
                }
                return instance;
            }
        }

        protected void Awake()
        {
            if (instance != null && instance != this)
            {
                // The destroyed duplicate's OnDestroy leaves instance alone, because it is not the
                // stored instance.
                Destroy(gameObject);
                return;
            }

            instance = (T)this;
            if (Attribute.GetCustomAttribute(GetType(), typeof(PersistentAttribute), true) is PersistentAttribute persistent && persistent.Persistent)
            {
                DontDestroyOnLoad(gameObject);
            }
            // OnAwake runs only for the surviving instance, so subclasses put their setup there.
            OnAwake();
        }

        protected virtual void OnAwake()
        {
        }

        protected virtual void OnDestroy()
        {
            if (instance == this)
            {
                instance = null;
            }
        }

        protected virtual void OnApplicationQuit()
        {
        }
    }
}
