// Stand-in for the Unity engine (UnityEngine): coroutines — Coroutine, WaitForSeconds, and their runner in the frame loop.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal double resumeAt;
        internal Coroutine waitFor;
        internal int frame;
        internal bool done;
    }

    internal static class Coroutines
    {
        static readonly List<Coroutine> running = new List<Coroutine>();

        internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine)
        {
            if (owner.dying || !owner.gameObject.activeInHierarchy || owner.gameObject.IsAsset)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
                return null;
            }
            var co = new Coroutine { owner = owner };
            co.stack.Push(routine);
            running.Add(co);
            Advance(co);
            return co;
        }

        internal static void StopAll(MonoBehaviour owner)
        {
            foreach (var co in running)
                if (ReferenceEquals(co.owner, owner)) co.done = true;
        }

        internal static void Clear()
        {
            foreach (var co in running) co.done = true;
            running.Clear();
        }

        // Once a frame, after Update: resumes the coroutines whose wait is over; those whose object
        // is gone or inactive stop.
        internal static void Run()
        {
            foreach (var co in running.ToArray())
            {
                if (co.done) continue;
                // This stub checks the owner's active state only here, once a frame. An object
                // that is deactivated and reactivated within one frame therefore keeps its
                // coroutines. Unity stops an object's coroutines as soon as the object is
                // deactivated.
                if (co.owner.dying || !co.owner.gameObject.activeInHierarchy) { co.done = true; continue; }
                if (co.frame == Engine.frame || Engine.now < co.resumeAt - 1e-9 || (co.waitFor != null && !co.waitFor.done)) continue;
                co.waitFor = null;
                Advance(co);
            }
            running.RemoveAll(c => c.done);
        }

        static void Advance(Coroutine co)
        {
            co.frame = Engine.frame;
            co.resumeAt = 0;
            while (!co.done)
            {
                var top = co.stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception e) { Debug.LogException(e); co.done = true; return; }
                if (!more)
                {
                    co.stack.Pop();
                    co.done = co.stack.Count == 0;
                    continue;
                }
                switch (top.Current)
                {
                    case WaitForSeconds w: co.resumeAt = Engine.now + w.seconds; return;
                    case IEnumerator inner: co.stack.Push(inner); continue;
                    case Coroutine other: co.waitFor = other; return;
                    default: return; // null or anything else: next frame
                }
            }
        }
    }
}
