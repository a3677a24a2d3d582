/*
 * Marks a MonoSingleton subclass to survive scene loads. Subclasses inherit the mark, and it
 * defaults to true.
 */
using System;

namespace UnityHelper
{
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class PersistentAttribute : Attribute
    {
        public PersistentAttribute(bool persistent = true)
        {
            Persistent = persistent;
        }

        public bool Persistent { get; }
    }
}
