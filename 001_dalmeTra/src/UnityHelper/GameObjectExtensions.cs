/*
 * Finds a descendant by name, depth-first, returning the first match in child order or null. The
 * starting object's own name is never checked.
 */
using UnityEngine;

namespace UnityHelper
{
    public static class GameObjectExtensions
    {
        public static GameObject FindFromName(this GameObject gameObject, string name)
        {
            Transform transform = gameObject.transform;
            for (int i = 0; i < transform.childCount; i++)
            {
                GameObject child = transform.GetChild(i).gameObject;
                GameObject found = child.name == name ? child : child.FindFromName(name);
                if (found != null)
                {
                    return found;
                }
            }
            return null;
        }
    }
}
