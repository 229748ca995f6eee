// Part of the plain stand-in for the Unity engine: the host-facing Engine (scenes, frames, messages, activation, destruction).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    // Where a GameObject lives: a loaded scene, DontDestroyOnLoad, the prefab limbo, or a clone under construction.
    internal sealed class SceneSlot
    {
        public const int SceneKind = 0, KeepKind = 1, PrefabKind = 2, LimboKind = 3;
        public string name;
        public int buildIndex;
        public int kind;
        public bool loaded = true;
        public SceneSlot(string name, int buildIndex, int kind) { this.name = name; this.buildIndex = buildIndex; this.kind = kind; }
        public bool Live { get { return (kind == SceneKind && loaded && Engine.building != this) || kind == KeepKind; } }
        public bool Findable { get { return (kind == SceneKind && loaded) || kind == KeepKind; } }
    }

    public static class Engine
    {
        internal const float FrameTime = 1f / 60f;
        internal static int generation;
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static readonly List<SceneSlot> scenes = new List<SceneSlot>();
        internal static SceneSlot active, building;
        internal static readonly SceneSlot keep = new SceneSlot("DontDestroyOnLoad", -1, SceneSlot.KeepKind);
        internal static readonly SceneSlot prefabs = new SceneSlot(null, -1, SceneSlot.PrefabKind);
        internal static readonly SceneSlot limbo = new SceneSlot(null, -1, SceneSlot.LimboKind);
        internal static bool inFrame, inEndOfFrame;

        static readonly List<KeyValuePair<string, Action>> registry = new List<KeyValuePair<string, Action>>();
        static readonly List<Object> destroyQueue = new List<Object>();
        static readonly List<KeyValuePair<Object, double>> delayedDestroys = new List<KeyValuePair<Object, double>>();
        static readonly List<PendingSceneOp> sceneOps = new List<PendingSceneOp>();
        static readonly Dictionary<(Type, string, int), MethodInfo> methodCache = new Dictionary<(Type, string, int), MethodInfo>();
        static int frameCount;
        static double fixedAccumulator;

        sealed class PendingSceneOp { public bool unload; public int index; public string name; public LoadSceneMode mode; public AsyncOperation op; }

        public static int FrameCount { get { return frameCount; } }

        // The PlayerPrefs held in memory, by key.
        public static IEnumerable<KeyValuePair<string, object>> Prefs { get { return PlayerPrefs.All(); } }

        public static void RegisterScene(string name, Action build)
        {
            registry.Add(new KeyValuePair<string, Action>(name, build));
        }

        public static GameObject MakePrefab(GameObject root)
        {
            root.transform.Detach();
            foreach (var g in Subtree(root))
            {
                g.slot = prefabs;
                foreach (var c in g.components)
                    if (c is MonoBehaviour b) { b.onState = false; Coroutines.StopAll(b); }
            }
            return root;
        }

        public static void Boot()
        {
            Settings.EnsureRead();
            var first = ActiveSlot;
            if (registry.Count > 0) { first.name = registry[0].Key; first.buildIndex = 0; }
            var initializers = FindInitializers();
            foreach (var m in initializers.Where(m => LoadType(m) != RuntimeInitializeLoadType.AfterSceneLoad)) InvokeStatic(m);
            if (registry.Count > 0) LoadNow(0, LoadSceneMode.Single, first);
            else Debug.LogError("No scene registered");
            EndOfFrame();
            foreach (var m in initializers.Where(m => LoadType(m) == RuntimeInitializeLoadType.AfterSceneLoad)) InvokeStatic(m);
        }

        public static void Frame()
        {
            frameCount++;
            Time.BeginFrame();
            Input.BeginFrame();
            inFrame = true;
            try
            {
                RunStarts();
                fixedAccumulator += Time.deltaTime;
                while (Time.fixedDeltaTime > 0f && fixedAccumulator >= Time.fixedDeltaTime - 1e-6)
                {
                    fixedAccumulator -= Time.fixedDeltaTime;
                    Time.inFixedStep = true;
                    try { Broadcast("FixedUpdate"); } finally { Time.inFixedStep = false; }
                }
                Broadcast("Update");
                Coroutines.Run(false);
                Broadcast("LateUpdate");
                // OnGUI is called once per frame here, with no events. Unity calls it at least
                // twice a frame, for layout and repaint, and once more for each input event.
                Broadcast("OnGUI");
                inEndOfFrame = true;
                Coroutines.Run(true);
            }
            finally { inFrame = false; inEndOfFrame = false; }
            // Queued destroys run here, after the end-of-frame coroutines, so destroyed objects
            // still exist when WaitForEndOfFrame resumes. Unity destroys before rendering, and so
            // before those coroutines resume.
            EndOfFrame();
        }

        public static void Advance(float seconds)
        {
            int frames = (int)Math.Ceiling(seconds / FrameTime - 1e-4);
            for (int i = 0; i < frames; i++) Frame();
        }

        public static void PressKey(KeyCode key) { Input.pending.Add(key); }

        /// <summary>
        /// Pause is the only source of this message here. Unity also sends
        /// OnApplicationPause(false) to each object as it starts, after Awake, and this stub does
        /// not.
        /// </summary>
        public static void Pause(bool paused)
        {
            foreach (var b in behaviours.ToArray())
                if (b.onState) Call(b, "OnApplicationPause", paused, 1);
        }

        public static void Quit()
        {
            foreach (var b in behaviours.ToArray())
                if (b.onState) Call(b, "OnApplicationQuit", null, 0);
            // Only OnApplicationQuit reaches behaviours here, and the prefs are saved. Unity also
            // disables and destroys every object on quit, calling OnDisable and OnDestroy, which
            // this stub does not do.
            PlayerPrefs.Save();
        }

        public static void Reset()
        {
            generation++;
            objects.Clear(); behaviours.Clear(); scenes.Clear(); registry.Clear();
            destroyQueue.Clear(); delayedDestroys.Clear(); sceneOps.Clear();
            Coroutines.Clear();
            active = null; building = null;
            inFrame = inEndOfFrame = false;
            frameCount = 0; fixedAccumulator = 0;
            SceneManager.ClearEvents();
            Time.Reset(); Input.Reset(); Resources.Clear(); Application.Reset();
            GUI.color = Color.white;
            Settings.Read();
            PlayerPrefs.Reload();
        }

        // ---- scenes ----

        internal static SceneSlot ActiveSlot
        {
            get
            {
                if (active == null)
                {
                    active = new SceneSlot("Untitled", -1, SceneSlot.SceneKind);
                    scenes.Add(active);
                }
                return active;
            }
        }

        internal static SceneSlot NewObjectSlot { get { return building ?? ActiveSlot; } }

        internal static int SceneIndex(string name) { return registry.FindIndex(p => p.Key == name); }

        internal static void QueueLoad(int index, LoadSceneMode mode)
        {
            sceneOps.Add(new PendingSceneOp { index = index, mode = mode });
        }

        internal static AsyncOperation QueueUnload(string name)
        {
            if (!scenes.Any(s => s.name == name && s.loaded)) return null;
            var op = new AsyncOperation();
            sceneOps.Add(new PendingSceneOp { unload = true, name = name, op = op });
            return op;
        }

        static void LoadNow(int index, LoadSceneMode mode, SceneSlot slot)
        {
            if (mode == LoadSceneMode.Single)
            {
                foreach (var g in objects.ToArray())
                    if (g.slot.kind == SceneSlot.SceneKind && g.slot != slot && g.transform.m_parent == null) DestroyNow(g);
                foreach (var s in scenes) if (s != slot) s.loaded = false;
                scenes.RemoveAll(s => s != slot);
            }
            if (slot == null) { slot = new SceneSlot(registry[index].Key, index, SceneSlot.SceneKind); scenes.Add(slot); }
            if (mode == LoadSceneMode.Single) active = slot;
            var previous = building;
            building = slot;
            try { registry[index].Value(); }
            catch (Exception e) { Debug.LogException(e); }
            finally { building = previous; }
            foreach (var g in objects.ToArray())
                if (g.slot == slot) RefreshObject(g);
            SceneManager.RaiseLoaded(new Scene(slot), mode);
        }

        static void UnloadNow(PendingSceneOp op)
        {
            var slot = scenes.FirstOrDefault(s => s.name == op.name && s.loaded);
            if (slot != null)
            {
                if (scenes.Count == 1) Debug.LogError("Unloading the last loaded scene " + op.name + " is not supported");
                else
                {
                    foreach (var g in objects.ToArray())
                        if (g.slot == slot && g.transform.m_parent == null) DestroyNow(g);
                    slot.loaded = false;
                    scenes.Remove(slot);
                    if (active == slot) active = scenes[0];
                }
            }
            op.op.Finish();
        }

        static void EndOfFrame()
        {
            ProcessDestroys();
            while (sceneOps.Count > 0)
            {
                var op = sceneOps[0];
                sceneOps.RemoveAt(0);
                if (op.unload) UnloadNow(op);
                else LoadNow(op.index, op.mode, null);
                ProcessDestroys();
            }
        }

        // ---- start of play ----

        static List<MethodInfo> FindInitializers()
        {
            var stubs = typeof(Engine).Assembly;
            var seen = new HashSet<Assembly>();
            var pending = new Queue<Assembly>(AppDomain.CurrentDomain.GetAssemblies());
            var result = new List<MethodInfo>();
            while (pending.Count > 0)
            {
                var asm = pending.Dequeue();
                if (asm.IsDynamic || !seen.Add(asm)) continue;
                var refs = asm.GetReferencedAssemblies();
                if (asm != stubs && !refs.Any(r => r.Name == stubs.GetName().Name)) continue;
                foreach (var r in refs)
                {
                    try { pending.Enqueue(Assembly.Load(r)); } catch (Exception) { }
                }
                Type[] types;
                try { types = asm.GetTypes(); }
                catch (ReflectionTypeLoadException e) { types = e.Types.Where(t => t != null).ToArray(); }
                foreach (var t in types)
                    foreach (var m in t.GetMethods(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        if (m.IsDefined(typeof(RuntimeInitializeOnLoadMethodAttribute), false) && m.GetParameters().Length == 0 && !m.ContainsGenericParameters)
                            result.Add(m);
            }
            return result;
        }

        static RuntimeInitializeLoadType LoadType(MethodInfo m)
        {
            return m.GetCustomAttribute<RuntimeInitializeOnLoadMethodAttribute>().loadType;
        }

        static void InvokeStatic(MethodInfo m)
        {
            try { m.Invoke(null, null); }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException ?? e); }
        }

        // ---- messages ----

        internal static MethodInfo FindMethod(Type type, string name, int args)
        {
            var key = (type, name, args);
            if (methodCache.TryGetValue(key, out var found)) return found;
            for (var t = type; t != null && found == null; t = t.BaseType)
            {
                MethodInfo other = null;
                foreach (var m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (m.Name != name || m.IsGenericMethodDefinition) continue;
                    int n = m.GetParameters().Length;
                    if (n == args) { found = m; break; }
                    if (n == 0 && args == 1 && other == null) other = m;
                }
                if (found == null) found = other;
            }
            methodCache[key] = found;
            return found;
        }

        // Calls the named message, if the target has it.
        internal static void Call(object target, string name, object arg, int args, bool runCoroutine = false)
        {
            var m = FindMethod(target.GetType(), name, args);
            if (m == null) return;
            try
            {
                var result = m.Invoke(target, args == 1 && m.GetParameters().Length == 1 ? new[] { arg } : null);
                if (runCoroutine && result is IEnumerator e && target is MonoBehaviour b) b.StartCoroutine(e);
            }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException ?? e); }
            catch (ArgumentException e) { Debug.LogException(e); }
        }

        static void Broadcast(string message)
        {
            // Messages go to behaviours in the order they were created. Unity follows its script
            // execution order settings instead.
            foreach (var b in behaviours.ToArray())
                if (b.onState && b.started) Call(b, message, null, 0);
        }

        static void RunStarts()
        {
            for (int pass = 0; pass < 100; pass++)
            {
                bool any = false;
                foreach (var b in behaviours.ToArray())
                {
                    if (!b.onState || b.started) continue;
                    b.started = true;
                    any = true;
                    Call(b, "Start", null, 0, true);
                }
                if (!any) break;
            }
        }

        // ---- activation ----

        // Depth first in child order; inactive children and what lies below them only when asked.
        internal static List<GameObject> Subtree(GameObject root, bool includeInactive = true)
        {
            var list = new List<GameObject>();
            var stack = new Stack<Transform>();
            stack.Push(root.transform);
            while (stack.Count > 0)
            {
                var t = stack.Pop();
                list.Add(t.gameObject);
                for (int i = t.m_children.Count - 1; i >= 0; i--)
                    if (includeInactive || t.m_children[i].gameObject.m_active) stack.Push(t.m_children[i]);
            }
            return list;
        }

        // Moves a hierarchy into a slot when one is given, then brings its behaviours in line.
        internal static void RefreshTree(GameObject root, SceneSlot moveTo = null)
        {
            var list = Subtree(root);
            if (moveTo != null)
                foreach (var g in list) g.slot = moveTo;
            foreach (var g in list) RefreshObject(g);
        }

        internal static void RefreshObject(GameObject g)
        {
            if (g.destroyed) return;
            foreach (var c in g.components.ToArray())
                if (c is MonoBehaviour b) Activate(b);
        }

        static bool IsLive(MonoBehaviour b)
        {
            var g = b.m_go;
            return !b.destroying && !b.destroyed && !g.destroying && g.slot.Live && g.activeInHierarchy;
        }

        // Brings one behaviour's Awake / OnEnable / OnDisable state in line with its object.
        internal static void Activate(MonoBehaviour b)
        {
            if (b.destroyed || b.m_go == null) return;
            bool live = IsLive(b);
            if (!live) Coroutines.StopAll(b);
            if (live && !b.awoken)
            {
                b.awoken = true;
                Call(b, "Awake", null, 0);
                live = IsLive(b);
            }
            bool want = live && b.m_enabled;
            if (want != b.onState)
            {
                b.onState = want;
                Call(b, want ? "OnEnable" : "OnDisable", null, 0);
            }
        }

        // ---- destruction ----

        internal static void QueueDestroy(Object obj, float delay)
        {
            if (delay > 0f) { delayedDestroys.Add(new KeyValuePair<Object, double>(obj, Time.timeAsDouble + delay)); return; }
            if (!destroyQueue.Contains(obj)) destroyQueue.Add(obj);
        }

        static void ProcessDestroys()
        {
            for (int i = delayedDestroys.Count - 1; i >= 0; i--)
                if (Time.timeAsDouble >= delayedDestroys[i].Value - 1e-6)
                {
                    QueueDestroy(delayedDestroys[i].Key, 0f);
                    delayedDestroys.RemoveAt(i);
                }
            for (int pass = 0; pass < 10 && destroyQueue.Count > 0; pass++)
            {
                var batch = destroyQueue.ToArray();
                destroyQueue.Clear();
                foreach (var o in batch) DestroyNow(o);
            }
        }

        internal static void DestroyNow(Object obj)
        {
            if (!obj.Alive) return;
            if (obj is GameObject g) DestroyObject(g);
            else if (obj is Transform) Debug.LogError("Destroying the transform component is not allowed.");
            else if (obj is Component c) DestroyComponent(c);
            else obj.destroyed = true;
        }

        static void DestroyObject(GameObject root)
        {
            var list = Subtree(root);
            foreach (var g in list) g.destroying = true;
            foreach (var g in list) RefreshObject(g);
            foreach (var g in list)
                foreach (var c in g.components.ToArray())
                    if (c is MonoBehaviour b && b.awoken && !b.destroyed) Call(b, "OnDestroy", null, 0);
            root.transform.Detach();
            foreach (var g in list)
            {
                g.destroyed = true;
                foreach (var c in g.components) c.destroyed = true;
            }
            objects.RemoveAll(o => o.destroyed);
            behaviours.RemoveAll(o => o.destroyed);
        }

        static void DestroyComponent(Component c)
        {
            c.destroying = true;
            if (c is MonoBehaviour b)
            {
                Activate(b);
                if (b.awoken) Call(b, "OnDestroy", null, 0);
                behaviours.Remove(b);
            }
            c.destroyed = true;
            c.m_go.components.Remove(c);
        }
    }
}
