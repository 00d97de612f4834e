// Stand-in of the Unity engine (UnityEngine.Coroutine, WaitForSeconds): what coroutines yield.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Unlike Unity, neither WaitForSeconds nor Coroutine here derives from YieldInstruction.
    /// </summary>
    public sealed class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public sealed class Coroutine
    {
        internal readonly MonoBehaviour owner;
        internal readonly string methodName;
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        readonly List<Coroutine> waiters = new List<Coroutine>();
        internal bool finished;
        internal int yieldFrame;
        internal double resumeTime;
        internal Coroutine waitFor;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
        {
            this.owner = owner;
            this.methodName = methodName;
            stack.Push(routine);
        }

        internal void Finish()
        {
            finished = true;
            owner.running.Remove(this);
        }

        internal bool Ready()
        {
            return yieldFrame < Time.frameCount
                && Time.exactTime + PlayerLoop.TimeEpsilon >= resumeTime
                && (waitFor == null || waitFor.finished);
        }

        internal void Step()
        {
            while (!finished)
            {
                if (stack.Count == 0)
                {
                    Finish();
                    foreach (Coroutine waiting in waiters.ToArray())
                    {
                        if (waiting.waitFor == this && !waiting.finished && !waiting.owner.destroyed && waiting.owner.go.activeInHierarchy)
                        {
                            waiting.Step();
                        }
                    }
                    return;
                }
                IEnumerator top = stack.Peek();
                bool moved;
                try
                {
                    moved = top.MoveNext();
                }
                catch (System.Exception e)
                {
                    Finish();
                    PlayerLoop.Report(e);
                    return;
                }
                if (finished)
                {
                    return;
                }
                if (!moved)
                {
                    stack.Pop();
                    continue;
                }
                object yielded = top.Current;
                yieldFrame = Time.frameCount;
                resumeTime = 0;
                waitFor = null;
                if (yielded is IEnumerator nested)
                {
                    stack.Push(nested);
                    continue;
                }
                // Any other yielded object, such as an AsyncOperation, resumes on the next frame
                // here, while Unity waits until that operation is done.
                if (yielded is WaitForSeconds wait)
                {
                    resumeTime = Time.exactTime + wait.seconds;
                }
                else if (yielded is Coroutine other)
                {
                    waitFor = other;
                    other.waiters.Add(this);
                }
                return;
            }
        }
    }
}
