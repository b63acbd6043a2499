// Stand-in for UnityEngine.MonoBehaviour (lifecycle messages found by reflection, coroutines, Invoke),
// Coroutine, WaitForSeconds and WaitForEndOfFrame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    internal enum Lifecycle { Awake, OnEnable, Start, Update, LateUpdate, OnDisable, OnDestroy }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started, running;
        internal readonly List<Coroutine> routines = new List<Coroutine>();
        static readonly Dictionary<Type, MethodInfo[]> messages = new Dictionary<Type, MethodInfo[]>();
        const BindingFlags All = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        internal static MethodInfo FindMethod(Type t, string name, int maxParams)
        {
            for (; t != null && t != typeof(Behaviour); t = t.BaseType)
                foreach (var m in t.GetMethods(All))
                    if (m.Name == name && m.GetParameters().Length <= maxParams && !m.IsGenericMethodDefinition) return m;
            return null;
        }
        MethodInfo[] Messages()
        {
            var t = GetType();
            if (!messages.TryGetValue(t, out var ms))
                messages[t] = ms = Enum.GetNames(typeof(Lifecycle)).Select(n => FindMethod(t, n, 0)).ToArray();
            return ms;
        }
        internal void Invoke(Lifecycle l)
        {
            var m = Messages()[(int)l];
            if (m == null) return;
            var r = EngineHost.Call(m, this, null);
            if (l == Lifecycle.Start && r is IEnumerator e && !destroyed) StartCoroutine(e);
        }
        /// <summary>Calls a method by name (SendMessage, Invoke); false when there is none.</summary>
        internal bool Call(string name, object arg, bool passArg)
        {
            var m = FindMethod(GetType(), name, 1);
            if (m == null) return false;
            EngineHost.Call(m, this, m.GetParameters().Length == 1 ? new[] { passArg ? arg : null } : null);
            return true;
        }

        internal override void Created()
        {
            if (go.isAsset) return;
            if (EngineHost.building) EngineHost.pending.Add(this);
            else if (go.activeInHierarchy) Activate();
        }
        /// <summary>The object became active or the script enabled: Awake once, then OnEnable.</summary>
        internal void Activate()
        {
            if (destroyed || go.isAsset || (EngineHost.building && !awoken)) return;
            if (!awoken) { awoken = true; Invoke(Lifecycle.Awake); }
            if (enabled && !running && !destroyed && go.activeInHierarchy) { running = true; Invoke(Lifecycle.OnEnable); }
        }
        internal void Deactivate(bool stopRoutines)
        {
            if (running) { running = false; Invoke(Lifecycle.OnDisable); }
            if (stopRoutines) StopAllCoroutines();
        }

        // ---- coroutines ----
        public Coroutine StartCoroutine(IEnumerator routine) => Begin(routine, null);
        public Coroutine StartCoroutine(string methodName) => StartCoroutine(methodName, null);
        public Coroutine StartCoroutine(string methodName, object value)
        {
            var m = FindMethod(GetType(), methodName, 1);
            if (m == null) { Debug.LogError("Coroutine '" + methodName + "' couldn't be started!"); return null; }
            var e = m.Invoke(this, m.GetParameters().Length == 1 ? new[] { value } : null) as IEnumerator;
            return Begin(e, methodName);
        }
        Coroutine Begin(IEnumerator routine, string method)
        {
            if (routine == null) throw new NullReferenceException("routine is null");
            if (destroyed || !go.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
                return null;
            }
            var c = new Coroutine { owner = this, root = routine, method = method };
            c.stack.Push(routine);
            routines.Add(c); EngineHost.routines.Add(c);
            c.Advance();
            return c;
        }
        public void StopCoroutine(string methodName) { foreach (var c in routines.Where(r => r.method == methodName).ToArray()) c.Stop(); }
        public void StopCoroutine(IEnumerator routine) { foreach (var c in routines.Where(r => r.root == routine).ToArray()) c.Stop(); }
        public void StopCoroutine(Coroutine routine) { if (routine != null && routine.owner == this) routine.Stop(); }
        public void StopAllCoroutines() { foreach (var c in routines.ToArray()) c.Stop(); }

        // ---- Invoke ----
        public void Invoke(string methodName, float time) => EngineHost.invokes.Add(new EngineHost.Invocation { owner = this, method = methodName, at = Time.timeD + time });
    }

    public class YieldInstruction { }

    public sealed class Coroutine : YieldInstruction
    {
        internal enum Wait { Frame, Seconds, EndOfFrame, Routine }
        internal MonoBehaviour owner;
        internal IEnumerator root;
        internal string method;
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal bool done;
        internal Wait wait;
        internal int readyFrame;
        internal double readyTime;
        internal Coroutine waitFor;

        internal void Stop() { done = true; owner.routines.Remove(this); EngineHost.routines.Remove(this); }

        internal bool Ready(bool endOfFrame)
        {
            if (done) return false;
            if (endOfFrame) return wait == Wait.EndOfFrame && Time.frameCount >= readyFrame;
            switch (wait)
            {
                case Wait.Frame: return Time.frameCount >= readyFrame;
                case Wait.Seconds: return Time.frameCount >= readyFrame && Time.timeD >= readyTime - 1e-6;
                case Wait.Routine: return waitFor.done;
                default: return false;
            }
        }

        /// <summary>Runs the coroutine up to its next yield.</summary>
        internal void Advance()
        {
            while (!done)
            {
                var top = stack.Peek();
                bool moved;
                try { moved = top.MoveNext(); }
                catch (Exception e) { EngineHost.Report(e); Stop(); return; }
                if (done) return;
                if (!moved) { stack.Pop(); if (stack.Count == 0) { Stop(); return; } continue; }
                readyFrame = Time.frameCount + 1;
                switch (top.Current)
                {
                    case WaitForSeconds w: wait = Wait.Seconds; readyTime = Time.timeD + w.seconds; return;
                    case WaitForEndOfFrame _: wait = Wait.EndOfFrame; readyFrame = EngineHost.inEndOfFrame ? Time.frameCount + 1 : Time.frameCount; return;
                    case Coroutine c: if (c.done) continue; wait = Wait.Routine; waitFor = c; return;
                    case IEnumerator e: stack.Push(e); continue;
                    default: wait = Wait.Frame; return;
                }
            }
        }
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }
    public sealed class WaitForEndOfFrame : YieldInstruction { }
}
