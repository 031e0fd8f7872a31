// Stand-in for the Unity engine (UnityEngine): Engine, the host's side — scene and assets, the frame loop, messages, destroys and the SynchronizationContext.
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Threading;

namespace UnityEngine
{
    public static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Component> components = new List<Component>();
        internal static readonly Dictionary<string, Object> resources = new Dictionary<string, Object>();
        static readonly List<(Object obj, double due)> destroys = new List<(Object, double)>();
        static FrameContext context = new FrameContext();
        internal static double now, unscaledNow;
        internal static int frame;
        static double fixedTime;
        static bool pressed;
        internal static bool mouseDown;

        public static float time => (float)now;
        public static List<string> PlayedClips { get; } = new List<string>();
        public static IEnumerable<GameObject> SceneObjects => objects.Where(o => o.Live).ToList();

        public static void Reset()
        {
            // Everything goes silently (no OnDisable/OnDestroy); old references compare equal to null.
            foreach (var o in objects)
            {
                o.dying = o.destroyed = true;
                foreach (var c in o.components) c.dying = c.destroyed = true;
            }
            objects.Clear();
            components.Clear();
            resources.Clear();
            destroys.Clear();
            Coroutines.Clear();
            Physics2D.Clear();
            DG.Tweening.DOTween.KillAll();
            now = unscaledNow = fixedTime = 0;
            frame = 0;
            Time.deltaTime = Time.unscaledDeltaTime = 0;
            Time.timeScale = 1;
            Time.fixedDeltaTime = 0.02f;
            pressed = mouseDown = false;
            Application.platform = RuntimePlatform.LinuxPlayer;
            PlayedClips.Clear();
            // A new context: continuations of the old scene's awaits post to the old one and never run.
            context = new FrameContext();
        }

        public static GameObject CreateAsset(string name) => new GameObject(name) { assetRoot = true };

        public static void Register(string path, Object asset) => resources[path] = asset;

        public static void Press() => pressed = true;

        public static void Drag(GameObject go, Vector2 delta)
        {
            foreach (var c in go.components.ToArray())
                if (c is EventSystems.IDragHandler handler && (!(c is Behaviour b) || b.isActiveAndEnabled))
                    Call(() => handler.OnDrag(new EventSystems.PointerEventData { delta = delta }));
        }

        public static void Run(float seconds, float dt = 1 / 60f)
        {
            for (int i = 0, n = StepCount(seconds, dt); i < n; i++) Step(dt);
        }

        // Sleeps so that step i ends no earlier than (i+1)·dt of real time: Task.Delay lines up with game time.
        public static void RunRealTime(float seconds, float dt = 1 / 60f)
        {
            var clock = Stopwatch.StartNew();
            for (int i = 0, n = StepCount(seconds, dt); i < n; i++)
            {
                Step(dt);
                var wait = (i + 1) * (double)dt * 1000 - clock.Elapsed.TotalMilliseconds;
                if (wait > 0) Thread.Sleep(TimeSpan.FromMilliseconds(wait));
            }
        }

        static int StepCount(float seconds, float dt) => Math.Max(0, (int)Math.Ceiling(seconds / dt - 1e-3));

        public static void Step(float dt)
        {
            var previous = SynchronizationContext.Current;
            SynchronizationContext.SetSynchronizationContext(context);
            try
            {
                frame++;
                mouseDown = pressed;
                pressed = false;
                Time.unscaledDeltaTime = dt;
                unscaledNow += dt;
                float delta = dt * Time.timeScale;
                now += delta;
                RunStarts();
                // The number of fixed steps per frame has no cap in this stub, so one large dt
                // runs every FixedUpdate that fits. Unity limits the fixed steps a single frame
                // may run through Time.maximumDeltaTime.
                while (fixedTime + Time.fixedDeltaTime <= now + 1e-6)
                {
                    fixedTime += Time.fixedDeltaTime;
                    Time.deltaTime = Time.fixedDeltaTime;
                    Broadcast("FixedUpdate");
                    Physics2D.Simulate(Time.fixedDeltaTime);
                }
                Time.deltaTime = delta;
                RunStarts();
                Broadcast("Update");
                Coroutines.Run();
                Call(() => DG.Tweening.DOTween.ManualUpdate(dt, dt));
                Broadcast("LateUpdate");
                foreach (var c in components.ToArray())
                    if (c is UI.HorizontalLayoutGroup group && group.isOn) group.Arrange();
                RunDestroys();
                Drain();
                objects.RemoveAll(o => o.dying);
                components.RemoveAll(c => c.dying);
            }
            finally
            {
                mouseDown = false;
                SynchronizationContext.SetSynchronizationContext(previous);
            }
        }

        static void RunStarts()
        {
            foreach (var c in components.ToArray())
                if (c is MonoBehaviour b && b.isOn && !b.started && !b.dying)
                {
                    b.started = true;
                    Send(b, "Start");
                }
        }

        static void Broadcast(string message)
        {
            foreach (var c in components.ToArray())
                if (c is MonoBehaviour b && b.isOn && b.started && !b.dying) Send(b, message);
        }

        // ---- messages ----

        static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();

        static MethodInfo FindMethod(Type type, string name, int parameters)
        {
            if (methods.TryGetValue((type, name, parameters), out var found)) return found;
            const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
            for (var t = type; found == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                found = t.GetMethods(flags).FirstOrDefault(m => m.Name == name && !m.IsAbstract && !m.ContainsGenericParameters && m.GetParameters().Length == parameters);
            return methods[(type, name, parameters)] = found;
        }

        // Sends a message by name, at any access level; an IEnumerator result runs as a coroutine.
        internal static void Send(MonoBehaviour b, string message, object arg = null)
        {
            var method = FindMethod(b.GetType(), message, arg == null ? 0 : 1);
            if (method == null) return;
            Call(() =>
            {
                var result = method.Invoke(b, BindingFlags.DoNotWrapExceptions, null, arg == null ? null : new[] { arg }, null);
                // This stub starts a coroutine from an IEnumerator result whichever message
                // returned it. Unity accepts a coroutine only from some messages, such as Start.
                // It reports a script error for Update or Awake written as one.
                if (result is IEnumerator routine) b.StartCoroutine(routine);
            });
        }

        // Runs game code with the engine's SynchronizationContext current; exceptions are logged.
        internal static void Call(Action action)
        {
            var previous = SynchronizationContext.Current;
            bool swap = previous != context;
            if (swap) SynchronizationContext.SetSynchronizationContext(context);
            try { action(); }
            catch (Exception e) { Debug.LogException(e); }
            finally { if (swap) SynchronizationContext.SetSynchronizationContext(previous); }
        }

        // Brings the behaviours of go and its descendants in line with their state:
        // Awake once the object is live and active, OnEnable/OnDisable as they turn on and off.
        internal static void Refresh(GameObject go)
        {
            foreach (var g in go.Tree())
                foreach (var c in g.components.ToArray())
                    if (c is MonoBehaviour b) UpdateState(b);
        }

        internal static void UpdateState(MonoBehaviour b)
        {
            bool live = !b.dying && b.gameObject.Live && b.gameObject.activeInHierarchy;
            if (live && !b.awoken)
            {
                b.awoken = true;
                Send(b, "Awake");
                live = !b.dying && b.gameObject.Live && b.gameObject.activeInHierarchy;
            }
            bool on = live && b.enabled;
            if (on == b.isOn) return;
            b.isOn = on;
            Send(b, on ? "OnEnable" : "OnDisable");
        }

        // ---- destroys ----

        internal static void DestroyLater(Object obj, float t)
        {
            if (obj == null || obj.dying) return;
            destroys.Add((obj, now + t));
        }

        static void RunDestroys()
        {
            while (true)
            {
                var due = destroys.Where(d => d.due <= now + 1e-6).Select(d => d.obj).ToList();
                if (due.Count == 0) return;
                destroys.RemoveAll(d => d.due <= now + 1e-6);
                foreach (var obj in due) DestroyNow(obj);
            }
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj == null || obj.dying) return;
            if (obj is Transform)
            {
                Debug.LogError("Destroying the transform component is not permitted. Destroy the GameObject instead.");
                return;
            }
            if (obj is GameObject go)
            {
                var tree = go.Tree();
                var parts = tree.SelectMany(g => g.components).ToList();
                foreach (var g in tree) g.dying = true;
                foreach (var c in parts) c.dying = true;
                foreach (var c in parts)
                    if (c is MonoBehaviour b && b.isOn) { b.isOn = false; Send(b, "OnDisable"); }
                foreach (var c in parts)
                    if (c is MonoBehaviour b && b.awoken) Send(b, "OnDestroy");
                go.transform.parentT?.children.Remove(go.transform);
                go.transform.parentT = null;
                foreach (var g in tree) g.destroyed = true;
                foreach (var c in parts) c.destroyed = true;
            }
            else if (obj is Component c)
            {
                c.dying = true;
                if (c is MonoBehaviour b)
                {
                    if (b.isOn) { b.isOn = false; Send(b, "OnDisable"); }
                    if (b.awoken) Send(b, "OnDestroy");
                }
                c.gameObject.components.Remove(c);
                c.destroyed = true;
            }
            else obj.dying = obj.destroyed = true;
        }

        // ---- await support ----

        // Posted continuations wait in a queue that each step drains, so `await` resumes inside the frame loop.
        sealed class FrameContext : SynchronizationContext
        {
            readonly ConcurrentQueue<(SendOrPostCallback callback, object state)> queue = new ConcurrentQueue<(SendOrPostCallback, object)>();
            public override void Post(SendOrPostCallback d, object state) => queue.Enqueue((d, state));
            public override void Send(SendOrPostCallback d, object state) => d(state);
            public override SynchronizationContext CreateCopy() => this;
            internal bool TryTake(out (SendOrPostCallback callback, object state) item) => queue.TryDequeue(out item);
        }

        // Runs what has been posted, also what those post in turn (capped, so a Task.Yield loop cannot hang a step).
        static void Drain()
        {
            // Items posted while draining run in the same step, up to 10000 in all, so an await
            // Task.Yield() loop advances many times per step here. Unity's synchronization context
            // runs only what was queued when its pass began and leaves new posts for the next
            // frame.
            for (int i = 0; i < 10000 && context.TryTake(out var item); i++)
                Call(() => item.callback(item.state));
        }
    }
}
