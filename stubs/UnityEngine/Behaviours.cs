// Stand-in for the Unity engine (UnityEngine): MonoBehaviour with coroutines and Invoke, and the
// host side of the engine (EngineHost) that runs the life cycle and the frame loop. The example and
// the tests drive frames through EngineHost in place of the engine's player loop.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction { }

    /// <summary>Anything a coroutine can wait on until it is done (WWW, AsyncOperation).</summary>
    public interface IEngineWaitable
    {
        bool isDone { get; }
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal readonly MonoBehaviour owner;
        internal readonly Stack<IEnumerator> routines = new Stack<IEnumerator>();
        internal readonly string methodName;
        internal object waitFor;
        internal float resumeTime;
        internal int lastFrame = -1;
        internal bool done;
        internal bool stopped;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
        {
            this.owner = owner;
            this.methodName = methodName;
            routines.Push(routine);
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken;
        internal bool started;

        public Coroutine StartCoroutine(IEnumerator routine) { return EngineHost.StartCoroutine(this, routine, null); }

        public Coroutine StartCoroutine(string methodName) { return StartCoroutine(methodName, null); }

        public Coroutine StartCoroutine(string methodName, object value)
        {
            MethodInfo m = EngineHost.FindMethod(GetType(), methodName, value == null ? 0 : 1);
            if (m == null) { Debug.LogError("Coroutine '" + methodName + "' couldn't be started!"); return null; }
            object[] args = m.GetParameters().Length == 0 ? null : new object[] { value };
            return EngineHost.StartCoroutine(this, (IEnumerator)m.Invoke(this, args), methodName);
        }

        public void StopCoroutine(string methodName) { EngineHost.StopCoroutines(this, methodName); }
        public void StopAllCoroutines() { EngineHost.StopCoroutines(this, null); }

        public void InvokeRepeating(string methodName, float time, float repeatRate) { EngineHost.AddInvoke(this, methodName, time, repeatRate); }
        public void CancelInvoke(string methodName) { EngineHost.CancelInvoke(this, methodName); }
    }

    /// <summary>
    /// The engine's side: keeps every game object, runs Awake/OnEnable/Start/Update/OnDisable/OnDestroy,
    /// coroutines and invokes, and lets the host run frames with a fixed time step.
    /// </summary>
    public static class EngineHost
    {
        static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<Object> destroyQueue = new List<Object>();
        static readonly List<InvokeEntry> invokes = new List<InvokeEntry>();
        static readonly Dictionary<(Type, string, int), MethodInfo> methodCache = new Dictionary<(Type, string, int), MethodInfo>();
        internal static readonly List<AsyncOperation> pendingLoads = new List<AsyncOperation>();
        internal static readonly Dictionary<string, Func<GameObject>> sceneLoaders = new Dictionary<string, Func<GameObject>>();

        /// <summary>The fixed time step of one frame, in seconds.</summary>
        public static float FrameSeconds = 0.025f;

        /// <summary>Exceptions thrown by game code inside messages, coroutines and invokes; Unity logs
        /// them and goes on, and so does this host.</summary>
        public static readonly List<Exception> Exceptions = new List<Exception>();

        public static int frameCount { get; private set; }

        class InvokeEntry
        {
            public MonoBehaviour owner;
            public string method;
            public float time;
            public float repeat;
        }

        /// <summary>Destroys every object (OnDisable, OnDestroy, as when the player unloads them), forgets
        /// coroutines and invokes, resets time, input and the application's records, and points the data folder (PlayerPrefs, cache, saved images) at dataPath.</summary>
        public static void Reset(string dataPath)
        {
            foreach (GameObject go in objects.ToArray().Reverse())
                if (go.transform.parent == null) DestroyNow(go);
            // Objects that OnDisable or OnDestroy made on the way out go too.
            foreach (GameObject go in objects)
            {
                go.destroyed = true;
                foreach (Component c in go.components) c.destroyed = true;
            }
            objects.Clear();
            coroutines.Clear();
            destroyQueue.Clear();
            invokes.Clear();
            pendingLoads.Clear();
            sceneLoaders.Clear();
            Exceptions.Clear();
            frameCount = 0;
            Time.Reset();
            Input.Reset();
            Application.Reset(dataPath);
            PlayerPrefs.Reload();
        }

        /// <summary>Registers a loader that builds the root object of a scene for LoadLevelAdditiveAsync.</summary>
        public static void RegisterScene(string sceneName, Func<GameObject> loader) { sceneLoaders[sceneName] = loader; }

        internal static void Register(GameObject go) { objects.Add(go); }

        internal static IEnumerable<GameObject> AllObjects() { return objects.Where(o => !o.destroyed).ToList(); }

        // ---------------------------------------------------------------- messages

        internal static MethodInfo FindMethod(Type type, string name, int argCount)
        {
            var key = (type, name, argCount);
            if (methodCache.TryGetValue(key, out MethodInfo cached)) return cached;
            MethodInfo found = null;
            for (Type t = type; t != null && found == null; t = t.BaseType)
            {
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (m.Name != name || m.IsGenericMethodDefinition) continue;
                    int n = m.GetParameters().Length;
                    if (n == argCount || (n == 0 && argCount == 1) || (n == 1 && argCount == 0 && m.GetParameters()[0].IsOptional)) { found = m; if (n == argCount) break; }
                }
            }
            methodCache[key] = found;
            return found;
        }

        /// <summary>Calls a message method by name, as Unity does; a returned IEnumerator runs as a coroutine.</summary>
        internal static bool CallMessage(MonoBehaviour mb, string name, object arg = null, bool hasArg = false)
        {
            MethodInfo m = FindMethod(mb.GetType(), name, hasArg || arg != null ? 1 : 0);
            if (m == null) return false;
            ParameterInfo[] ps = m.GetParameters();
            object[] args = ps.Length == 0 ? null : new object[] { ps.Length == 1 && arg == null && ps[0].IsOptional ? ps[0].DefaultValue : arg };
            try
            {
                object result = m.Invoke(mb, args);
                if (result is IEnumerator e) StartCoroutine(mb, e, name);
            }
            catch (TargetInvocationException ex) { Report(ex.InnerException); }
            return true;
        }

        internal static void Report(Exception ex)
        {
            Exceptions.Add(ex);
            Debug.LogError(ex.ToString());
        }

        // ---------------------------------------------------------------- life cycle

        internal static void Activate(MonoBehaviour mb)
        {
            if (!mb.awoken)
            {
                mb.awoken = true;
                CallMessage(mb, "Awake");
            }
            if (mb.enabled && !mb.destroyed && mb.gameObject.activeInHierarchy) CallMessage(mb, "OnEnable");
        }

        /// <summary>Sends Awake/OnEnable or OnDisable down the hierarchy when an object turns on or off.</summary>
        internal static void ActiveChanged(GameObject go, bool wasActive)
        {
            bool now = go.activeInHierarchy;
            if (now == wasActive) return;
            if (now) ActivateTree(go); else DeactivateTree(go);
        }

        static void ActivateTree(GameObject go)
        {
            if (!go.activeSelf || go.destroyed) return;
            foreach (Component c in go.components.ToArray())
                if (c is MonoBehaviour mb && !mb.destroyed && go.activeInHierarchy) Activate(mb);
            foreach (Transform child in go.transform.children.ToArray()) ActivateTree(child.gameObject);
        }

        static void DeactivateTree(GameObject go, bool top = true)
        {
            if (!top && !go.activeSelf) return;
            foreach (Component c in go.components.ToArray())
            {
                if (c is MonoBehaviour mb && mb.awoken && !mb.destroyed)
                {
                    if (mb.enabled) CallMessage(mb, "OnDisable");
                    StopCoroutines(mb, null);
                }
            }
            foreach (Transform child in go.transform.children.ToArray()) DeactivateTree(child.gameObject, false);
        }

        internal static void QueueDestroy(Object obj) { if (!destroyQueue.Contains(obj)) destroyQueue.Add(obj); }

        static void DestroyNow(Object obj)
        {
            if (obj.destroyed) return;
            if (obj is GameObject go)
            {
                foreach (Transform child in go.transform.children.ToArray().Reverse()) DestroyNow(child.gameObject);
                bool active = go.activeInHierarchy;
                foreach (Component c in go.components.ToArray())
                {
                    if (c is MonoBehaviour mb && mb.awoken)
                    {
                        if (active && mb.enabled) CallMessage(mb, "OnDisable");
                        CallMessage(mb, "OnDestroy");
                        StopCoroutines(mb, null);
                        CancelInvoke(mb, null);
                    }
                    c.destroyed = true;
                }
                if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
                go.destroyed = true;
                objects.Remove(go);
            }
            else if (obj is Component c)
            {
                if (c is MonoBehaviour mb && mb.awoken)
                {
                    if (mb.isActiveAndEnabled) CallMessage(mb, "OnDisable");
                    CallMessage(mb, "OnDestroy");
                    StopCoroutines(mb, null);
                    CancelInvoke(mb, null);
                }
                c.destroyed = true;
                c.gameObject.components.Remove(c);
            }
            else obj.destroyed = true;
        }

        static List<MonoBehaviour> LiveBehaviours()
        {
            List<MonoBehaviour> list = new List<MonoBehaviour>();
            foreach (GameObject go in objects.ToArray())
            {
                if (go.destroyed || !go.activeInHierarchy) continue;
                foreach (Component c in go.components.ToArray())
                    if (c is MonoBehaviour mb && mb.enabled && !mb.destroyed && mb.awoken) list.Add(mb);
            }
            return list;
        }

        // ---------------------------------------------------------------- frames

        /// <summary>Runs one frame: scene loads, Start, Update, invokes, coroutines, OnGUI, end of frame, destroys.</summary>
        public static void Frame()
        {
            frameCount++;
            Time.Advance(FrameSeconds);

            foreach (AsyncOperation op in pendingLoads.ToArray()) { pendingLoads.Remove(op); op.Complete(); }

            for (int pass = 0; pass < 10; pass++)
            {
                List<MonoBehaviour> toStart = LiveBehaviours().Where(b => !b.started).ToList();
                if (toStart.Count == 0) break;
                foreach (MonoBehaviour mb in toStart)
                {
                    if (mb.started || mb.destroyed || !mb.isActiveAndEnabled) continue;
                    mb.started = true;
                    CallMessage(mb, "Start");
                }
            }

            foreach (MonoBehaviour mb in LiveBehaviours())
                if (mb.started && mb.isActiveAndEnabled) CallMessage(mb, "Update");

            RunInvokes();
            RunCoroutines(false);

            foreach (MonoBehaviour mb in LiveBehaviours()) CallMessage(mb, "OnGUI");

            RunCoroutines(true);

            foreach (Object obj in destroyQueue.ToArray()) { destroyQueue.Remove(obj); DestroyNow(obj); }
            Input.EndFrame();
        }

        /// <summary>Runs frames for a span of game time.</summary>
        public static void RunFor(float seconds)
        {
            float end = Time.time + seconds;
            while (Time.time < end - 0.0001f) Frame();
        }

        /// <summary>Runs frames until the condition holds or maxSeconds of game time pass; says whether it held.</summary>
        public static bool RunUntil(Func<bool> condition, float maxSeconds = 60f)
        {
            float end = Time.time + maxSeconds;
            while (!condition())
            {
                if (Time.time >= end) return false;
                Frame();
            }
            return true;
        }

        /// <summary>Sends OnApplicationPause(pause) to every behaviour, as the player does on pause and resume.</summary>
        public static void Pause(bool pause)
        {
            foreach (MonoBehaviour mb in LiveBehaviours()) CallMessage(mb, "OnApplicationPause", pause, true);
        }

        public static void Quit()
        {
            foreach (MonoBehaviour mb in LiveBehaviours()) CallMessage(mb, "OnApplicationQuit");
        }

        // ---------------------------------------------------------------- invokes

        internal static void AddInvoke(MonoBehaviour owner, string method, float delay, float repeat)
        {
            invokes.Add(new InvokeEntry { owner = owner, method = method, time = Time.time + delay, repeat = repeat });
        }

        internal static void CancelInvoke(MonoBehaviour owner, string method)
        {
            invokes.RemoveAll(i => i.owner == owner && (method == null || i.method == method));
        }

        static void RunInvokes()
        {
            foreach (InvokeEntry entry in invokes.ToArray())
            {
                if (!invokes.Contains(entry)) continue;
                if (entry.owner == null) { invokes.Remove(entry); continue; }
                if (Time.time + 0.0001f < entry.time || !entry.owner.isActiveAndEnabled) continue;
                if (entry.repeat > 0) entry.time += entry.repeat; else invokes.Remove(entry);
                CallMessage(entry.owner, entry.method);
            }
        }

        // ---------------------------------------------------------------- coroutines

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string name)
        {
            Coroutine co = new Coroutine(owner, routine, name);
            if (!owner.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
                co.done = true;
                return co;
            }
            coroutines.Add(co);
            Step(co);
            return co;
        }

        internal static void StopCoroutines(MonoBehaviour owner, string name)
        {
            foreach (Coroutine co in coroutines)
                if (ReferenceEquals(co.owner, owner) && (name == null || co.methodName == name)) co.stopped = true;
        }

        static void Step(Coroutine co)
        {
            co.lastFrame = frameCount;
            co.waitFor = null;
            while (true)
            {
                if (co.stopped) { co.done = true; return; }
                IEnumerator top = co.routines.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception ex) { Report(ex); co.done = true; return; }
                if (!more)
                {
                    co.routines.Pop();
                    if (co.routines.Count == 0) { co.done = true; return; }
                    continue;
                }
                object current = top.Current;
                if (current is IEnumerator nested) { co.routines.Push(nested); continue; }
                if (current is WaitForSeconds w) co.resumeTime = Time.time + w.seconds;
                co.waitFor = current;
                return;
            }
        }

        static bool Ready(Coroutine co, bool endOfFrame)
        {
            object w = co.waitFor;
            if (w is WaitForEndOfFrame) return endOfFrame;
            if (endOfFrame) return false;
            if (co.lastFrame == frameCount) return false;
            if (w is WaitForSeconds) return Time.time + 0.0001f >= co.resumeTime;
            if (w is Coroutine other) return other.done || other.stopped;
            if (w is IEngineWaitable waitable) return waitable.isDone;
            return true;
        }

        static void RunCoroutines(bool endOfFrame)
        {
            foreach (Coroutine co in coroutines.ToArray())
            {
                if (co.done) continue;
                if (co.stopped || co.owner == null) { co.done = true; continue; }
                if (!co.owner.gameObject.activeInHierarchy) continue;
                if (Ready(co, endOfFrame)) Step(co);
            }
            coroutines.RemoveAll(c => c.done);
        }
    }
}
