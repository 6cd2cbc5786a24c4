// Stand-in for the Unity engine's Coroutine: a running IEnumerator of a script; nested IEnumerators run to their end first.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class Coroutine
    {
        internal readonly MonoBehaviour owner;
        internal bool done;
        private readonly Stack<IEnumerator> _routines = new Stack<IEnumerator>();
        private object _waitingFor;
        private double _resumeAt;
        private int _stepFrame;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            this.owner = owner;
            _routines.Push(routine);
        }

        // Not before the next frame: null next frame, WaitForSeconds when its time has passed, WWW once done (waited for).
        internal bool Ready()
        {
            if (Host.frameCount <= _stepFrame)
            {
                return false;
            }
            if (_waitingFor is WaitForSeconds)
            {
                return Host.timeAccumulated >= _resumeAt - 1e-6;
            }
            if (_waitingFor is WWW)
            {
                ((WWW)_waitingFor).WaitDone();
            }
            return true;
        }

        // Runs until the next yield; an exception ends the coroutine and is logged.
        internal void Step()
        {
            _stepFrame = Host.frameCount;
            while (!done)
            {
                IEnumerator top = _routines.Peek();
                bool moved;
                try
                {
                    moved = top.MoveNext();
                }
                catch (Exception e)
                {
                    Lifecycle.LogException(e);
                    done = true;
                    return;
                }
                if (!moved)
                {
                    _routines.Pop();
                    done = _routines.Count == 0;
                    continue;
                }
                object current = top.Current;
                if (current is IEnumerator)
                {
                    _routines.Push((IEnumerator)current);
                    continue;
                }
                _waitingFor = current;
                if (current is WaitForSeconds)
                {
                    _resumeAt = Host.timeAccumulated + ((WaitForSeconds)current).seconds;
                }
                return;
            }
        }
    }
}
