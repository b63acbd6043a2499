// The console host's handle on the engine stand-in (no Unity counterpart): scene loading, frames,
// input injection, prefabs, and the log. Also stands in for UnityEngine.Time, Input, Touch and KeyCode.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class EngineHost
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Component> components = new List<Component>();
        internal static readonly List<MonoBehaviour> pending = new List<MonoBehaviour>();
        internal static readonly List<Coroutine> routines = new List<Coroutine>();
        internal static readonly List<(Object obj, double at)> destroyQueue = new List<(Object, double)>();
        internal class Invocation { public MonoBehaviour owner; public string method; public double at; public int frame = Time.frameCount + 1; }
        internal static readonly List<Invocation> invokes = new List<Invocation>();
        internal static bool building, inEndOfFrame;
        internal static Scene activeScene;
        internal static string pendingScene;
        /// <summary>The frame in which the last scene was loaded; its Start runs in the next frame.</summary>
        public static int SceneFrame { get; private set; }

        public static readonly List<string> Log = new List<string>();
        public static readonly List<Exception> Exceptions = new List<Exception>();
        public static Action<string> SceneBuilder;
        /// <summary>Set by the physics stand-in: moves bodies and sends trigger/collision messages.</summary>
        internal static Action<float> PhysicsStep;
        /// <summary>Set by the physics stand-in: sends OnMouseDown to the collider under a screen point.</summary>
        internal static Action<Vector2> MouseDown;

        static string dataPath = Path.Combine(Path.GetTempPath(), "engine-data");
        public static string DataPath
        {
            get => dataPath;
            set { dataPath = value; Directory.CreateDirectory(value); PlayerPrefs.Load(); }
        }

        public static void Reset()
        {
            foreach (var c in components) c.destroyed = true;
            foreach (var g in objects) g.destroyed = true;
            objects.Clear(); components.Clear(); pending.Clear(); routines.Clear(); destroyQueue.Clear(); invokes.Clear();
            building = inEndOfFrame = false; pendingScene = null; activeScene = default;
            Log.Clear(); Exceptions.Clear();
            Resources.Clear(); Input.Clear(); Time.Reset(); LayerMask.ResetLayers(); Application.Reset();
            PlayerPrefs.Load();
            RenderSettings.skybox = null; Physics.gravity = new Vector3(0f, -9.81f, 0f);
        }

        public static void LoadScene(string name)
        {
            foreach (var g in objects.ToArray())
                if (!g.destroyed && g.tr.parent == null && !g.dontDestroy) g.DestroyNow();
            destroyQueue.RemoveAll(d => d.obj.destroyed);
            activeScene = new Scene(name);
            SceneFrame = Time.frameCount;
            pending.Clear();
            building = true;
            try
            {
                if (SceneBuilder == null) throw new InvalidOperationException("EngineHost.SceneBuilder is not set");
                SceneBuilder(name);
            }
            finally { building = false; }
            var created = pending.ToArray(); pending.Clear();
            foreach (var mb in created) if (!mb.destroyed && !mb.go.isAsset && mb.go.activeInHierarchy) mb.Activate();
        }

        /// <summary>One frame, in Unity's order.</summary>
        public static void Step(float dt = 1f / 60f)
        {
            Time.Advance(dt);
            foreach (var mb in Scripts()) if (!mb.started && mb.running && !mb.destroyed) { mb.started = true; mb.Invoke(Lifecycle.Start); }
            // Physics runs exactly once per Step with the frame's deltaTime, unlike Unity, which
            // steps physics on a fixed timestep and may run it zero or several times in one frame.
            if (PhysicsStep != null) Guard(() => PhysicsStep(Time.deltaTime));
            foreach (var mb in Scripts()) if (mb.started && mb.running && !mb.destroyed) mb.Invoke(Lifecycle.Update);
            RunRoutines(false);
            foreach (var i in invokes.ToArray())
            {
                if (i.owner.destroyed) { invokes.Remove(i); continue; }
                if (Time.frameCount < i.frame || Time.timeD < i.at - 1e-6) continue;
                invokes.Remove(i);
                if (!i.owner.Call(i.method, null, false)) Debug.LogError("Trying to Invoke method: " + i.owner.GetType().Name + "." + i.method + " couldn't be called.");
            }
            foreach (var mb in Scripts()) if (mb.started && mb.running && !mb.destroyed) mb.Invoke(Lifecycle.LateUpdate);
            foreach (var c in components.ToArray())
                if (!c.destroyed && c.go.activeInHierarchy && (!(c is Behaviour b) || b.enabled)) Guard(() => c.EngineUpdate(Time.deltaTime));
            DestroyDue();
            inEndOfFrame = true;
            RunRoutines(true);
            inEndOfFrame = false;
            if (pendingScene != null) { var s = pendingScene; pendingScene = null; LoadScene(s); }
            DestroyDue();
            Input.Clear(false);
        }
        // Unity destroys after LateUpdate and before rendering, so WaitForEndOfFrame already sees destroyed objects.
        static void DestroyDue()
        {
            for (int n = 0; n < 100; n++)
            {
                var due = destroyQueue.Where(d => d.at <= Time.timeD + 1e-6).ToArray();
                if (due.Length == 0) break;
                foreach (var d in due) { destroyQueue.Remove(d); if (!d.obj.destroyed) d.obj.DestroyNow(); }
            }
        }
        internal static MonoBehaviour[] Scripts() => components.OfType<MonoBehaviour>().ToArray();
        static void RunRoutines(bool endOfFrame)
        {
            foreach (var c in routines.ToArray()) if (c.Ready(endOfFrame)) c.Advance();
        }

        public static void Run(float seconds, float dt = 1f / 60f)
        {
            int frames = (int)Math.Ceiling(seconds / (double)dt - 1e-4);
            for (int i = 0; i < frames; i++) Step(dt);
        }

        public static void Tap(Vector2 screenPos)
        {
            Input.touchList = new[] { new Touch { position = screenPos, phase = TouchPhase.Began } };
            Input.mousePos = screenPos;
            if (MouseDown != null) Guard(() => MouseDown(screenPos));
            Step();
        }

        /// <summary>Input.mousePosition as the host sets it (drags); stays until changed.</summary>
        public static Vector3 MousePosition { get => Input.mousePos; set => Input.mousePos = value; }

        public static void HoldKey(KeyCode key)
        {
            Input.keysHeld.Add(key); Input.keysDown.Add(key);
            Step();
        }

        /// <summary>Takes go (and children) out of the scene: an asset that gets no callbacks.</summary>
        public static GameObject MakePrefab(GameObject go)
        {
            if (go.tr.parentTr != null) { go.tr.parentTr.children.Remove(go.tr); go.tr.parentTr = null; }
            foreach (var g in go.Tree(true).ToArray())
            {
                g.isAsset = true; objects.Remove(g);
                foreach (var c in g.components) { components.Remove(c); if (c is MonoBehaviour mb) { pending.Remove(mb); mb.StopAllCoroutines(); } }
            }
            return go;
        }

        internal static object Call(MethodInfo m, object target, object[] args)
        {
            try { return m.Invoke(target, BindingFlags.DoNotWrapExceptions, null, args, null); }
            catch (Exception e) { Report(e); return null; }
        }
        internal static void Guard(Action a) { try { a(); } catch (Exception e) { Report(e); } }
        internal static void Report(Exception e)
        {
            Exceptions.Add(e);
            var at = e.StackTrace?.Split('\n').FirstOrDefault()?.Trim();
            Write("Exception: " + e.GetType().Name + ": " + e.Message + (at != null ? " (" + at + ")" : ""));
        }
        internal static void Write(string line) { Log.Add(line); Console.WriteLine(line); }
    }

    public static class Time
    {
        internal static double timeD;
        public static float deltaTime { get; private set; }
        public static float time => (float)timeD;
        public static float timeScale { get; set; } = 1f;
        public static int frameCount { get; private set; }
        internal static void Advance(float dt)
        {
            frameCount++;
            deltaTime = dt * timeScale;
            timeD += deltaTime;
        }
        internal static void Reset() { timeD = 0; deltaTime = 0; timeScale = 1; frameCount = 0; }
    }

    /// <summary>
    /// Only Began exists, and touches are cleared after one frame, so a script never sees the
    /// Moved, Stationary or Ended phases that Unity reports for a touch that lasts.
    /// </summary>
    public enum TouchPhase { Began }
    public struct Touch
    {
        public int fingerId { get; set; }
        public Vector2 position { get; set; }
        public TouchPhase phase { get; set; }
    }

    /// <summary>Input as the host feeds it: one-frame touches, mouse position and keys.</summary>
    public static class Input
    {
        internal static Touch[] touchList = new Touch[0];
        internal static Vector3 mousePos;
        internal static readonly HashSet<KeyCode> keysHeld = new HashSet<KeyCode>(), keysDown = new HashSet<KeyCode>();
        public static int touchCount => touchList.Length;
        public static Touch GetTouch(int index) => touchList[index];
        public static Vector3 mousePosition => mousePos;
        public static bool GetKey(KeyCode key) => keysHeld.Contains(key);
        public static bool GetKeyDown(KeyCode key) => keysDown.Contains(key);
        internal static void Clear(bool all = true)
        {
            touchList = new Touch[0];
            // Held keys are dropped together with the one-frame keys, so GetKey is true only in
            // the frame that HoldKey steps, unlike Unity, where it stays true for as long as the
            // key is down.
            keysHeld.Clear(); keysDown.Clear();
            if (all) mousePos = Vector3.zero;
        }
    }

    public enum KeyCode
    {
        None = 0, Backspace = 8, Return = 13, Escape = 27, Space = 32,
        UpArrow = 273, DownArrow = 274, RightArrow = 275, LeftArrow = 276, Menu = 319, Mouse0 = 323
    }
}
