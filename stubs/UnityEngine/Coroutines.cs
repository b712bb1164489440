// Stands in for the Unity engine: the coroutine scheduler. A coroutine runs its first step inside
// StartCoroutine and resumes according to what it yields: null/other values next frame (after Update),
// WaitForEndOfFrame at the end of the frame, CustomYieldInstruction (WaitForSecondsRealtime) when
// keepWaiting turns false, a Coroutine or nested IEnumerator when that one finishes, an AsyncOperation
// (ResourceRequest) when it is done. Coroutines end when their object is deactivated or destroyed.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    internal static class Coroutines
    {
        const int NextFrame = 0;
        const int EndOfFrame = 1;
        const int Custom = 2;
        const int OtherCoroutine = 3;
        const int Async = 4;

        static readonly List<Coroutine> s_running = new List<Coroutine>();

        internal static void Reset()
        {
            s_running.Clear();
        }

        internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine)
        {
            Coroutine c = new Coroutine();
            c._owner = owner;
            c._routine = routine;
            s_running.Add(c);
            Step(c);
            return c;
        }

        internal static void Step(Coroutine c)
        {
            if (c._done) return;
            if (!c._owner.OnLiveObject)
            {
                Stop(c);
                return;
            }
            c._waitFor = null;
            bool more;
            try
            {
                more = c._routine.MoveNext();
            }
            catch (Exception e)
            {
                Debug.LogException(e);
                Finish(c);
                return;
            }
            if (c._done) return;
            if (!more)
            {
                Finish(c);
                return;
            }
            object yielded = c._routine.Current;
            if (yielded is IEnumerator)
            {
                // A nested routine runs as a coroutine of its own; this one waits for it.
                yielded = Start(c._owner, (IEnumerator)yielded);
                if (c._done) return;
            }
            c._waitStamp = World.stamp;
            if (yielded is WaitForEndOfFrame)
            {
                c._waitKind = EndOfFrame;
            }
            else if (yielded is Coroutine)
            {
                Coroutine other = (Coroutine)yielded;
                c._waitKind = other._done ? NextFrame : OtherCoroutine;
                c._waitFor = other;
            }
            else if (yielded is CustomYieldInstruction)
            {
                c._waitKind = Custom;
                c._waitFor = yielded;
            }
            else if (yielded is AsyncOperation)
            {
                c._waitKind = Async;
                c._waitFor = yielded;
            }
            else
            {
                c._waitKind = NextFrame;
            }
        }

        static void Finish(Coroutine c)
        {
            c._done = true;
            s_running.Remove(c);
            // Whoever yielded this coroutine goes on at once.
            foreach (Coroutine waiter in s_running.ToArray())
            {
                if (!waiter._done && waiter._waitKind == OtherCoroutine && waiter._waitFor == c)
                    Step(waiter);
            }
        }

        internal static void Stop(Coroutine c)
        {
            if (c._done) return;
            c._done = true;
            s_running.Remove(c);
        }

        internal static void StopAll(MonoBehaviour owner)
        {
            for (int i = s_running.Count - 1; i >= 0; i--)
            {
                Coroutine c = s_running[i];
                if (c._owner == (object)owner) Stop(c);
            }
        }

        // After Update: resume what waits for the next frame, a custom instruction or an async operation.
        internal static void RunFramePhase()
        {
            foreach (Coroutine c in s_running.ToArray())
            {
                if (c._done) continue;
                switch (c._waitKind)
                {
                    case NextFrame:
                        if (c._waitStamp < World.updateStamp) Step(c);
                        break;
                    case Custom:
                        if (!((CustomYieldInstruction)c._waitFor).keepWaiting) Step(c);
                        break;
                    case Async:
                        if (((AsyncOperation)c._waitFor).isDone) Step(c);
                        break;
                }
            }
        }

        internal static void RunEndOfFramePhase()
        {
            foreach (Coroutine c in s_running.ToArray())
            {
                if (!c._done && c._waitKind == EndOfFrame && c._waitStamp < World.endStamp) Step(c);
            }
        }
    }
}
