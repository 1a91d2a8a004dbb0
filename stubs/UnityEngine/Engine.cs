// Stand-in for the Unity engine (UnityEngine): MonoBehaviour, coroutines, Invoke and the frame
// loop that the start (play/) and the tests drive. Written from the game's calls; not the engine's code.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class YieldInstruction { }
    public class WaitForSeconds : YieldInstruction { internal float seconds; public WaitForSeconds(float s) { seconds = s; } }
    public class WaitForSecondsRealtime : YieldInstruction { internal float seconds; public WaitForSecondsRealtime(float s) { seconds = s; } }
    public class WaitForEndOfFrame : YieldInstruction { }
    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }
        public object Current => null;
        public bool MoveNext() => keepWaiting;
        public void Reset() { }
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal IEnumerator routine;
        internal string methodName;
        internal bool done;
        internal object wait;
        internal float resumeAt;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;
        public bool useGUILayout = true;

        public static void print(object message) => Debug.Log(message);

        public Coroutine StartCoroutine(IEnumerator routine) => Engine.StartCoroutine(this, routine, null);
        public Coroutine StartCoroutine(string methodName) => StartCoroutine(methodName, null);
        public Coroutine StartCoroutine(string methodName, object value)
        {
            MethodInfo m = Engine.FindMethod(GetType(), methodName);
            if (m == null) { Debug.LogError("Coroutine '" + methodName + "' couldn't be started!"); return null; }
            object[] args = m.GetParameters().Length == 1 ? new[] { value } : null;
            return Engine.StartCoroutine(this, (IEnumerator)m.Invoke(this, args), methodName);
        }
        public void StopCoroutine(IEnumerator routine) => Engine.StopCoroutines(c => c.owner == this && c.routine == routine);
        public void StopCoroutine(Coroutine routine) => Engine.StopCoroutines(c => c == routine);
        public void StopCoroutine(string methodName) => Engine.StopCoroutines(c => c.owner == this && c.methodName == methodName);
        public void StopAllCoroutines() => Engine.StopCoroutines(c => c.owner == this);

        public void Invoke(string methodName, float time) => Engine.invokes.Add(new Engine.Invocation { owner = this, method = methodName, at = Time.time + time });
        public void CancelInvoke(string methodName) => Engine.invokes.RemoveAll(i => i.owner == this && i.method == methodName);
    }

    /// <summary>
    /// The engine's world and frame loop. The start and the tests call Reset, build objects, call
    /// Load (which wakes them as a scene load does), then run frames.
    /// </summary>
    public static class Engine
    {
        public const float FrameTime = 0.02f;
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<Invocation> invokes = new List<Invocation>();
        static readonly List<(Object obj, float at)> destroyQueue = new List<(Object, float)>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        /// <summary>Work that waits for the next frame (a scene load in progress).</summary>
        public static event Action BeforeUpdate;
        /// <summary>Scene builders by level name, registered by the start; a level without one loads empty.</summary>
        public static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        /// <summary>Exceptions thrown by scripts, which the engine logs and survives.</summary>
        public static readonly List<Exception> errors = new List<Exception>();
        public static bool loading;
        public static int loadedLevel;
        static float fixedAccumulator;

        internal class Invocation { public MonoBehaviour owner; public string method; public float at; }

        /// <summary>Empties the world and restarts time, input and the random seed.</summary>
        public static void Reset()
        {
            foreach (GameObject g in objects) { g.destroyed = true; foreach (Component c in g.components) c.destroyed = true; }
            objects.Clear(); coroutines.Clear(); invokes.Clear(); destroyQueue.Clear(); errors.Clear();
            BeforeUpdate = null;
            scenes.Clear();
            Time.Reset(); Input.Reset(); Random.InitState(1);
            fixedAccumulator = 0; loading = false; loadedLevel = 0;
            Application.isQuitting = false;
            Physics.Reset();
            Purchasing.UnityPurchasing.Reset();
        }

        /// <summary>Wakes every object built while loading was set, as a scene load does.</summary>
        public static void Load()
        {
            loading = false;
            foreach (GameObject g in objects.ToList())
                if (g.activeInHierarchy) Activate(g);
        }

        /// <summary>Loads a level: non-persistent roots go, the level's builder runs, OnLevelWasLoaded follows.</summary>
        public static void LoadLevel(string name, bool additive)
        {
            if (!additive)
                foreach (GameObject g in objects.Where(o => o.transform.parent == null && !o.keepOnLoad).ToList()) DestroyNow(g);
            loading = true;
            try { if (scenes.TryGetValue(name, out Action build)) build(); }
            finally { Load(); }
            loadedLevel++;
            foreach (MonoBehaviour mb in Behaviours()) Call(mb, "OnLevelWasLoaded", new object[] { loadedLevel });
        }

        static IEnumerable<MonoBehaviour> Behaviours() =>
            objects.ToList().Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<MonoBehaviour>().ToList())
                .Where(m => !m.destroyed && m.awoken);

        public static void Frame()
        {
            Time.BeginFrame(FrameTime);
            fixedAccumulator += Time.deltaTime;
            while (fixedAccumulator >= Time.fixedDeltaTime && Time.fixedDeltaTime > 0)
            {
                fixedAccumulator -= Time.fixedDeltaTime;
                // FixedUpdate here reaches every awoken, enabled script, including ones whose
                // Start has not run yet, because Start is only called in the loop below. Unity
                // calls a script's Start before its first FixedUpdate.
                foreach (MonoBehaviour mb in Behaviours()) if (mb.enabled) Call(mb, "FixedUpdate", null);
                Physics.Step();
            }
            foreach (MonoBehaviour mb in Behaviours())
                if (mb.enabled && !mb.started && !mb.destroyed && mb.gameObject.activeInHierarchy)
                {
                    mb.started = true;
                    Call(mb, "Start", null);
                }
            Physics.MouseEvents();
            Safe(BeforeUpdate);
            foreach (MonoBehaviour mb in Behaviours()) if (mb.enabled && mb.started) Call(mb, "Update", null);
            AI.NavMeshAgent.StepAll();
            RunInvokes();
            RunCoroutines(false);
            Animator.IKPassAll();
            foreach (MonoBehaviour mb in Behaviours()) if (mb.enabled && mb.started) Call(mb, "LateUpdate", null);
            Camera.RenderAll();
            RunCoroutines(true);
            RunDestroys();
            Input.EndFrame();
        }

        /// <summary>Runs frames for the given seconds of real (unscaled) time.</summary>
        public static void Run(float seconds)
        {
            int n = Math.Max(1, (int)Math.Round(seconds / FrameTime));
            for (int i = 0; i < n; i++) Frame();
        }

        /// <summary>Quits as the engine does: OnApplicationQuit on every live script, every object is
        /// destroyed (OnDisable, OnDestroy), then PlayerPrefs are written.</summary>
        public static void Quit()
        {
            Application.isQuitting = true;
            foreach (MonoBehaviour mb in Behaviours()) Call(mb, "OnApplicationQuit", null);
            foreach (GameObject g in objects.Where(o => o.transform.parent == null).ToList()) DestroyNow(g);
            PlayerPrefs.Save();
        }
        public static void Pause(bool paused)
        {
            foreach (MonoBehaviour mb in Behaviours()) Call(mb, "OnApplicationPause", new object[] { paused });
        }

        static void Safe(Action a)
        {
            if (a == null) return;
            foreach (Action d in a.GetInvocationList())
            {
                try { d(); }
                catch (Exception e) { Report(e); }
            }
        }

        internal static void Report(Exception e)
        {
            if (e is TargetInvocationException t && t.InnerException != null) e = t.InnerException;
            errors.Add(e);
            Debug.LogException(e);
        }

        internal static MethodInfo FindMethod(Type t, string name)
        {
            if (methods.TryGetValue((t, name), out MethodInfo m)) return m;
            for (Type x = t; x != null && m == null; x = x.BaseType)
                m = x.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .Where(mi => mi.Name == name).OrderBy(mi => mi.GetParameters().Length).FirstOrDefault();
            methods[(t, name)] = m;
            return m;
        }

        /// <summary>Calls a message by name, as the engine does; a method returning IEnumerator starts as a coroutine.</summary>
        public static bool Call(MonoBehaviour mb, string name, object[] args)
        {
            MethodInfo m = FindMethod(mb.GetType(), name);
            if (m == null) return false;
            ParameterInfo[] ps = m.GetParameters();
            object[] a = ps.Length == 0 ? null : new object[ps.Length];
            for (int i = 0; i < ps.Length; i++)
            {
                a[i] = args != null && i < args.Length ? args[i] : null;
                if (a[i] == null && ps[i].ParameterType.IsValueType) a[i] = Activator.CreateInstance(ps[i].ParameterType);
            }
            try
            {
                object r = m.Invoke(mb, a);
                if (r is IEnumerator e) StartCoroutine(mb, e, null);
            }
            catch (Exception e) { Report(e); }
            return true;
        }

        internal static void ComponentAdded(Component c)
        {
            if (c is MonoBehaviour mb && c.gameObject.activeInHierarchy && !loading) Wake(mb);
        }

        static void Wake(MonoBehaviour mb)
        {
            if (!mb.awoken)
            {
                mb.awoken = true;
                Call(mb, "Awake", null);
            }
            if (mb.enabled && !mb.destroyed && mb.gameObject.activeInHierarchy) Call(mb, "OnEnable", null);
        }

        internal static void Activate(GameObject g)
        {
            if (loading) return;
            foreach (MonoBehaviour mb in g.components.OfType<MonoBehaviour>().ToList())
                if (!mb.destroyed && g.activeInHierarchy) Wake(mb);
            foreach (AudioSource a in g.components.OfType<AudioSource>())
                if (a.enabled && a.playOnAwake && a.clip != null && g.activeInHierarchy) a.Play();
        }

        internal static void Deactivate(GameObject g)
        {
            foreach (MonoBehaviour mb in g.components.OfType<MonoBehaviour>().ToList())
            {
                if (mb.awoken && mb.enabled) Call(mb, "OnDisable", null);
                StopCoroutines(c => c.owner == mb);
            }
        }

        internal static void ScheduleDestroy(Object obj, float t)
        {
            if (t <= 0 && !(obj is GameObject) && !(obj is Component)) { obj.destroyed = true; return; }
            destroyQueue.Add((obj, Time.time + t));
        }

        static void RunDestroys()
        {
            foreach (var d in destroyQueue.Where(d => d.at <= Time.time).ToList())
            {
                destroyQueue.Remove(d);
                DestroyNow(d.obj);
            }
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj.destroyed) return;
            if (obj is GameObject g)
            {
                List<Transform> tree = g.transform.SelfAndDescendants().ToList();
                bool active = g.activeInHierarchy;
                foreach (Transform t in tree)
                    foreach (Component c in t.gameObject.components.ToList()) DestroyComponent(c, active);
                g.transform.parentT?.children.Remove(g.transform);
                g.transform.parentT = null;
                foreach (Transform t in tree) { t.gameObject.destroyed = true; objects.Remove(t.gameObject); }
            }
            else if (obj is Component c)
            {
                if (c is Transform) { DestroyNow(c.gameObject); return; }
                DestroyComponent(c, c.gameObject.activeInHierarchy);
                c.gameObject.components.Remove(c);
            }
            else obj.destroyed = true;
        }

        static void DestroyComponent(Component c, bool active)
        {
            if (c is MonoBehaviour mb && mb.awoken)
            {
                if (active && mb.enabled) Call(mb, "OnDisable", null);
                Call(mb, "OnDestroy", null);
                StopCoroutines(x => x.owner == mb);
                invokes.RemoveAll(i => i.owner == mb);
            }
            c.destroyed = true;
        }

        static void RunInvokes()
        {
            foreach (Invocation i in invokes.Where(i => i.at <= Time.time).OrderBy(i => i.at).ToList())
            {
                if (!invokes.Contains(i)) continue;
                invokes.Remove(i);
                if (i.owner && i.owner.gameObject.activeInHierarchy) Call(i.owner, i.method, null);
            }
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string name)
        {
            if (routine == null) return null;
            Coroutine c = new Coroutine { owner = owner, routine = routine, methodName = name };
            c.stack.Push(routine);
            if (!owner.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
                c.done = true;
                return c;
            }
            coroutines.Add(c);
            Advance(c);
            return c;
        }

        internal static void StopCoroutines(Predicate<Coroutine> which)
        {
            foreach (Coroutine c in coroutines.Where(c => which(c)).ToList()) { c.done = true; coroutines.Remove(c); }
        }

        static bool Ready(Coroutine c, bool endOfFrame)
        {
            switch (c.wait)
            {
                case WaitForEndOfFrame _: return endOfFrame;
                case WaitForSeconds _: return !endOfFrame && Time.time >= c.resumeAt;
                case WaitForSecondsRealtime _: return !endOfFrame && Time.realtimeSinceStartup >= c.resumeAt;
                case Coroutine other: return !endOfFrame && other.done;
                case AsyncOperation op: return !endOfFrame && op.isDone;
                default: return !endOfFrame;
            }
        }

        static void RunCoroutines(bool endOfFrame)
        {
            foreach (Coroutine c in coroutines.ToList())
            {
                if (c.done || !coroutines.Contains(c)) continue;
                if (!c.owner || !c.owner.gameObject.activeInHierarchy) { c.done = true; coroutines.Remove(c); continue; }
                if (Ready(c, endOfFrame)) Advance(c);
            }
        }

        static void Advance(Coroutine c)
        {
            while (!c.done)
            {
                IEnumerator top = c.stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception e) { Report(e); more = false; c.stack.Clear(); }
                if (c.done) return;
                if (!more)
                {
                    if (c.stack.Count > 0) c.stack.Pop();
                    if (c.stack.Count == 0) { c.done = true; coroutines.Remove(c); return; }
                    continue;
                }
                object y = top.Current;
                if (y is IEnumerator nested) { c.stack.Push(nested); continue; }
                c.wait = y;
                if (y is WaitForSeconds w) c.resumeAt = Time.time + w.seconds;
                else if (y is WaitForSecondsRealtime r) c.resumeAt = Time.realtimeSinceStartup + r.seconds;
                return;
            }
        }
    }
}
