// Stand-in for the Unity engine (no Unity here): MonoBehaviour, coroutines and yield instructions.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (routine == null)
            {
                throw new NullReferenceException("routine is null");
            }
            if (!go.activeInHierarchy || destroyed)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
                return null;
            }
            var c = new Coroutine(this, routine);
            Engine.Routines.Add(c);
            c.Step();
            return c;
        }

        public void StopCoroutine(IEnumerator routine)
        {
            foreach (var c in Engine.Routines.ToArray())
            {
                if (ReferenceEquals(c.owner, this) && c.root == routine)
                {
                    c.Stop();
                }
            }
        }

        public void StopAllCoroutines()
        {
            Engine.StopRoutines(this);
        }
    }

    public class YieldInstruction
    {
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public class AsyncOperation : YieldInstruction
    {
        internal Action activate;

        public bool isDone { get; internal set; }
        public float progress { get; internal set; }
        public bool allowSceneActivation { get; set; } = true;
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal readonly MonoBehaviour owner;
        internal readonly IEnumerator root;
        internal int frame;
        internal bool done;
        readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        object wait;
        double until;

        internal Coroutine(MonoBehaviour owner, IEnumerator root)
        {
            this.owner = owner;
            this.root = root;
            stack.Push(root);
        }

        internal bool Ready
        {
            get
            {
                switch (wait)
                {
                    case WaitForSeconds _: return Time.now >= until - 1e-6;
                    case Coroutine c: return c.done;
                    case AsyncOperation op: return op.isDone;
                    // Null and any other yielded value, WaitForEndOfFrame included, resume on the
                    // next Frame; Unity resumes WaitForEndOfFrame at the end of the same frame.
                    default: return true;
                }
            }
        }

        internal void Step()
        {
            frame = Time.frameCount;
            wait = null;
            while (!done)
            {
                var e = stack.Peek();
                bool more;
                try
                {
                    more = e.MoveNext();
                }
                catch (Exception ex)
                {
                    Debug.LogException(ex);
                    Stop();
                    return;
                }
                if (done)
                {
                    return;
                }
                if (!more)
                {
                    stack.Pop();
                    if (stack.Count == 0)
                    {
                        Stop();
                    }
                    continue;
                }
                if (e.Current is IEnumerator nested)
                {
                    stack.Push(nested);
                    continue;
                }
                wait = e.Current;
                if (wait is WaitForSeconds w)
                {
                    until = Time.now + w.seconds;
                }
                return;
            }
        }

        internal void Stop()
        {
            done = true;
            Engine.Routines.Remove(this);
        }
    }
}
