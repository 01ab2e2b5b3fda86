// Stand-in for UnityEngine.Coroutine and the yield instructions (Unity engine): stepped by EngineLoop.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class YieldInstruction
    {
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction
    {
    }

    public sealed class WaitForFixedUpdate : YieldInstruction
    {
    }

    public partial class AsyncOperation : YieldInstruction
    {
        public virtual bool isDone { get; protected internal set; }
        public virtual float progress { get; protected internal set; }
        public int priority { get; set; }
        public bool allowSceneActivation { get; set; } = true;
    }

    // A running coroutine: a stack of iterators (a yielded IEnumerator runs nested) and what it waits for.
    public sealed class Coroutine : YieldInstruction
    {
        internal readonly IEnumerator routine;
        readonly Stack<IEnumerator> m_Stack = new Stack<IEnumerator>();
        object m_Wait;
        float m_WaitUntil;
        internal bool done;
        internal int frame;

        internal Coroutine(IEnumerator routine)
        {
            this.routine = routine;
            m_Stack.Push(routine);
        }

        internal bool waitsForEndOfFrame { get { return m_Wait is WaitForEndOfFrame; } }

        bool Waiting()
        {
            switch (m_Wait)
            {
                case null: return false;
                case WaitForSeconds _: return Time.time < m_WaitUntil;
                case Coroutine c: return !c.done;
                case WaitForEndOfFrame _: return false;
                // Resumes on the next ordinary coroutine pass after Update; Unity resumes it just
                // after the next FixedUpdate.
                case WaitForFixedUpdate _: return false;
            }
            PropertyInfo p = m_Wait.GetType().GetProperty("isDone");
            return p != null && p.PropertyType == typeof(bool) && !(bool)p.GetValue(m_Wait);
        }

        // Runs the coroutine up to its next yield; returns false when it has ended.
        internal bool Step()
        {
            if (done || Waiting())
                return !done;
            frame = Time.frameCount;
            m_Wait = null;
            while (m_Stack.Count > 0)
            {
                IEnumerator top = m_Stack.Peek();
                if (!top.MoveNext())
                {
                    m_Stack.Pop();
                    continue;
                }
                object y = top.Current;
                if (y is IEnumerator nested)
                {
                    m_Stack.Push(nested);
                    continue;
                }
                m_Wait = y;
                if (y is WaitForSeconds w)
                    m_WaitUntil = Time.time + w.seconds;
                return true;
            }
            done = true;
            return false;
        }
    }
}
