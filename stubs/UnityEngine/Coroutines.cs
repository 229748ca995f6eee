// Part of the plain stand-in for the Unity engine: coroutines and the yield instructions.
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

    public sealed class WaitForEndOfFrame : YieldInstruction { }

    /// <summary>
    /// Only isDone exists here; Unity's AsyncOperation also has progress, priority,
    /// allowSceneActivation and a completed event.
    /// </summary>
    public class AsyncOperation : YieldInstruction
    {
        public bool isDone { get; private set; }
        internal void Finish() { isDone = true; }
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal enum Wait { NextFrame, Seconds, EndOfFrame, Routine, Operation }
        internal readonly MonoBehaviour owner;
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal readonly List<Coroutine> waiters = new List<Coroutine>();
        internal bool done;
        internal Wait wait;
        internal int frame;
        internal double until;
        internal Coroutine waitRoutine;
        internal AsyncOperation waitOperation;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            this.owner = owner;
            stack.Push(routine);
        }
    }

    internal static class Coroutines
    {
        static readonly List<Coroutine> all = new List<Coroutine>();

        internal static void Clear() { all.Clear(); }

        internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine)
        {
            if (routine == null) { Debug.LogError("Coroutine couldn't be started: routine is null"); return null; }
            if (!owner.Alive || owner.destroying || !owner.gameObject.activeInHierarchy || owner.gameObject.slot.kind == SceneSlot.PrefabKind)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
                return null;
            }
            var c = new Coroutine(owner, routine);
            all.Add(c);
            owner.routines.Add(c);
            Step(c);
            return c;
        }

        internal static void Stop(Coroutine c)
        {
            c.done = true;
            c.owner.routines.Remove(c);
        }

        internal static void StopAll(MonoBehaviour b)
        {
            if (b.routines.Count == 0) return;
            foreach (var c in b.routines.ToArray()) Stop(c);
        }

        // Runs the coroutine until its next yield and records what it waits for.
        static void Step(Coroutine c)
        {
            while (!c.done)
            {
                if (c.stack.Count == 0) { Finish(c); return; }
                var top = c.stack.Peek();
                bool moved;
                try { moved = top.MoveNext(); }
                catch (Exception e)
                {
                    Debug.LogException(e);
                    Finish(c);
                    return;
                }
                if (c.done) return;
                if (!moved) { c.stack.Pop(); continue; }
                var y = top.Current;
                c.frame = Engine.FrameCount;
                if (y is IEnumerator nested) { c.stack.Push(nested); continue; }
                if (y is Coroutine other)
                {
                    if (other.done) continue;
                    c.wait = Coroutine.Wait.Routine;
                    c.waitRoutine = other;
                    other.waiters.Add(c);
                    return;
                }
                if (y is AsyncOperation op)
                {
                    if (op.isDone) continue;
                    c.wait = Coroutine.Wait.Operation;
                    c.waitOperation = op;
                    return;
                }
                if (y is WaitForSeconds w)
                {
                    c.wait = Coroutine.Wait.Seconds;
                    c.until = Time.timeAsDouble + w.seconds;
                    return;
                }
                if (y is WaitForEndOfFrame)
                {
                    c.wait = Coroutine.Wait.EndOfFrame;
                    if (!Engine.inFrame || Engine.inEndOfFrame) c.frame = Engine.FrameCount + 1;
                    return;
                }
                c.wait = Coroutine.Wait.NextFrame;
                return;
            }
        }

        static void Finish(Coroutine c)
        {
            Stop(c);
            foreach (var w in c.waiters.ToArray())
                if (!w.done && w.waitRoutine == c) Step(w);
            c.waiters.Clear();
        }

        // One pass of the frame's coroutine phase: after Update, or at the end of the frame.
        internal static void Run(bool endOfFrame)
        {
            foreach (var c in all.ToArray())
            {
                if (c.done) continue;
                if (!c.owner.Alive || !c.owner.gameObject.activeInHierarchy) { Stop(c); continue; }
                bool ready;
                switch (c.wait)
                {
                    case Coroutine.Wait.EndOfFrame: ready = endOfFrame && c.frame <= Engine.FrameCount; break;
                    case Coroutine.Wait.NextFrame: ready = !endOfFrame && c.frame < Engine.FrameCount; break;
                    case Coroutine.Wait.Seconds: ready = !endOfFrame && c.frame < Engine.FrameCount && Time.timeAsDouble >= c.until - 1e-5; break;
                    case Coroutine.Wait.Operation: ready = !endOfFrame && c.waitOperation.isDone; break;
                    default: ready = false; break;
                }
                if (ready) Step(c);
            }
            all.RemoveAll(c => c.done);
        }
    }
}
