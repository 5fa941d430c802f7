// Stand-in for UnityEngine.MonoBehaviour and coroutines (Coroutine, YieldInstruction, WaitForSeconds).
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        internal Engine.Messages messages;
        internal bool awoken, started, enableSent;

        /// <summary>Runs the routine up to its first yield at once, then once a frame after Update.</summary>
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (!gameObject.inHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
                return null;
            }
            var c = new Coroutine(this, routine);
            Engine.coroutines.Add(c);
            c.Advance();
            return c;
        }
    }

    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        /// <summary>Waits in scaled game time.</summary>
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal readonly MonoBehaviour owner;
        internal bool done;
        readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        object waitingFor;
        int yieldFrame;
        double resumeTime;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            this.owner = owner;
            stack.Push(routine);
        }

        /// <summary>Not in the frame it yielded in; then after null, when the time is up, or when the awaited coroutine is over.</summary>
        internal bool Ready =>
            Time.frameCount > yieldFrame && (waitingFor is WaitForSeconds ? Time.timeExact >= resumeTime - 1e-6
                : waitingFor is Coroutine other ? other.done : true);

        /// <summary>Steps the routine to its next yield; a nested IEnumerator runs in its place until it ends.</summary>
        internal void Advance()
        {
            while (!done)
            {
                IEnumerator e = stack.Peek();
                bool more;
                try { more = e.MoveNext(); }
                catch (Exception ex)
                {
                    Debug.LogException(ex);
                    done = true;
                    return;
                }
                if (!more)
                {
                    stack.Pop();
                    done = stack.Count == 0;
                    continue;
                }
                if (e.Current is IEnumerator nested)
                {
                    stack.Push(nested);
                    continue;
                }
                waitingFor = e.Current;
                yieldFrame = Time.frameCount;
                if (waitingFor is WaitForSeconds w) resumeTime = Time.timeExact + w.seconds;
                return;
            }
        }
    }
}
