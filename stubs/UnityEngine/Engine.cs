// Stand-in for the Unity engine (not Unity): the frame loop, the MonoBehaviour life cycle, and the
// host's API (load a stage with the builder the host gives for it, step frames).
// When a component is added, each null public field of an engine object type is wired as the prefab
// would have wired it (see Wire), except the fields that the game's code fills itself.
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Reflection.Emit;
using System.Threading;

namespace UnityEngine
{
    public static class Engine
    {
        /// <summary>Seconds of game time that one frame advances.</summary>
        public static float frameTime = 0.05f;

        static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        static readonly Dictionary<string, Action> stages = new Dictionary<string, Action>();
        static readonly List<InvokeEntry> invokes = new List<InvokeEntry>();
        static readonly List<Routine> routines = new List<Routine>();
        static readonly List<KeyValuePair<Object, float>> pendingDestroy = new List<KeyValuePair<Object, float>>();
        static readonly ConcurrentQueue<Action> mainThread = new ConcurrentQueue<Action>();
        static readonly List<Component> awakeQueue = new List<Component>();
        static readonly HashSet<Type> wiring = new HashSet<Type>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static readonly Dictionary<Module, HashSet<(Module, int)>> stored = new Dictionary<Module, HashSet<(Module, int)>>();
        static readonly Dictionary<short, OpCode> opCodes = typeof(OpCodes).GetFields(BindingFlags.Public | BindingFlags.Static)
            .Select(f => (OpCode)f.GetValue(null)).ToDictionary(o => o.Value);
        static int batchDepth;
        static string pendingStage;

        public static string currentStage { get; private set; }

        /// <summary>Gives the builder that makes the objects of a stage (scene) when it loads.</summary>
        public static void AddStage(string name, Action builder) { stages[name] = builder; }

        /// <summary>Destroys every object that is not kept across loads, then builds the stage.</summary>
        public static void LoadStage(string name)
        {
            if (!stages.TryGetValue(name, out Action builder))
                throw new InvalidOperationException("No builder for stage " + name);
            foreach (GameObject go in objects.ToArray())
                if (go.transform.parent == null && !go.keep && !go.isAsset) DestroyNow(go);
            currentStage = name;
            builder();
        }

        internal static void RequestStage(string name) { pendingStage = name; }

        /// <summary>Runs an action on the main thread in the next frame (safe from any thread).</summary>
        public static void Post(Action action) { mainThread.Enqueue(action); }

        /// <summary>Destroys everything (kept objects too) and sets the clock back, for a fresh start.</summary>
        public static void Reset()
        {
            // OnDisable/OnDestroy may make new objects (singletons) while the old ones go.
            for (int pass = 0; pass < 10 && objects.Count > 0; pass++)
                foreach (GameObject go in objects.ToArray())
                    if (go.transform.parent == null) DestroyNow(go);
            objects.Clear();
            behaviours.Clear();
            invokes.Clear();
            routines.Clear();
            pendingDestroy.Clear();
            awakeQueue.Clear();
            while (mainThread.TryDequeue(out _)) { }
            pendingStage = null;
            currentStage = null;
            Time.time = 0f;
            Time.frameCount = 0;
            Resources.cache.Clear();
            Debug.logs.Clear();
        }

        /// <summary>Steps the given number of frames.</summary>
        public static void Step(int frames = 1)
        {
            for (int i = 0; i < frames; i++) Frame();
        }

        /// <summary>Steps frames for the given seconds of game time.</summary>
        public static void StepSeconds(float seconds)
        {
            int frames = Mathf.CeilToInt(seconds / frameTime);
            Step(Math.Max(frames, 1));
        }

        /// <summary>Steps frames until done() holds, waiting a little real time between frames, for at
        /// most realSeconds of real time. Returns whether done() held.</summary>
        public static bool StepUntil(Func<bool> done, double realSeconds = 10)
        {
            DateTime end = DateTime.UtcNow.AddSeconds(realSeconds);
            while (DateTime.UtcNow < end)
            {
                Frame();
                if (done()) return true;
                Thread.Sleep(2);
            }
            return done();
        }

        /// <summary>Every live object of the loaded stage (and the kept ones).</summary>
        public static IEnumerable<GameObject> SceneObjects()
        {
            return objects.Where(go => !go.destroyed && !go.transform.root.gameObject.isAsset).ToArray();
        }

        static void Frame()
        {
            Time.deltaTime = frameTime;
            Time.time += frameTime;
            Time.frameCount++;
            while (mainThread.TryDequeue(out Action a)) Safe(a);
            foreach (MonoBehaviour mb in behaviours.ToArray())
            {
                if (mb.started || !mb.isActiveAndEnabled || !mb.awoken) continue;
                mb.started = true;
                // The return value is dropped, so an IEnumerator Start is never stepped here.
                // Unity runs such a Start as a coroutine.
                CallMessage(mb, "Start", null);
            }
            foreach (MonoBehaviour mb in behaviours.ToArray())
                if (mb.started && mb.isActiveAndEnabled) CallMessage(mb, "Update", null);
            RunInvokes();
            RunRoutines(false);
            foreach (MonoBehaviour mb in behaviours.ToArray())
                if (mb.started && mb.isActiveAndEnabled) CallMessage(mb, "LateUpdate", null);
            RunRoutines(true);
            foreach (KeyValuePair<Object, float> d in pendingDestroy.ToArray())
            {
                if (d.Value > Time.time) continue;
                pendingDestroy.Remove(d);
                DestroyNow(d.Key);
            }
            if (pendingStage != null)
            {
                string name = pendingStage;
                pendingStage = null;
                LoadStage(name);
            }
        }

        static void Safe(Action a)
        {
            try { a(); }
            catch (Exception e) { Debug.LogException(e); }
        }

        // ---- objects and components ----

        internal static void Register(GameObject go) { objects.Add(go); }

        static bool IsEngineType(Type t) { return t.Assembly == typeof(Engine).Assembly; }

        /// <summary>Adds a component with the inspector values that its scene sets, before the rest
        /// is wired and it awakes.</summary>
        public static T AddComponent<T>(GameObject go, Action<T> inspector) where T : Component
        {
            return (T)AddComponent(go, typeof(T), c => inspector((T)c));
        }

        internal static Component AddComponent(GameObject go, Type type, Action<Component> inspector = null)
        {
            foreach (RequireComponent rc in type.GetCustomAttributes(typeof(RequireComponent), true))
                if (go.Find(rc.type) == null) AddComponent(go, rc.type);
            var c = (Component)Activator.CreateInstance(type, true);
            c.gameObject = go;
            go.components.Add(c);
            // The batch holds back Awake and OnEnable until the outermost EndBatch, after the
            // inspector values and wiring are in place. Unity's AddComponent instead calls Awake
            // before it returns, so values set afterwards are not seen in Awake.
            BeginBatch();
            try
            {
                inspector?.Invoke(c);
                // Unity leaves reference fields null on AddComponent. Here the null serialized
                // fields of the game's own types are filled by Wire.
                if (!IsEngineType(type)) Wire(c);
                QueueAwake(c);
            }
            finally { EndBatch(); }
            return c;
        }

        // The public fields (and [SerializeField] ones) that a prefab would have set.
        internal static IEnumerable<FieldInfo> SerializedFields(Type type)
        {
            for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(object); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if ((f.IsPublic || f.IsDefined(typeof(SerializeField), true)) && !f.IsNotSerialized && !f.IsInitOnly)
                        yield return f;
        }

        // A GameObject, Transform or engine/NGUI component field gets the child named after the
        // field (made blank if missing); a field of one of the game's own component types gets the
        // nearest such component among the object and its parents, else the child named after the
        // field with that component.
        static void Wire(Component c)
        {
            Type own = c.GetType();
            wiring.Add(own);
            try
            {
                foreach (FieldInfo f in SerializedFields(own))
                {
                    Type t = f.FieldType;
                    if (f.GetValue(c) != null || FilledByCode(f)) continue;
                    if (t == typeof(GameObject)) f.SetValue(c, c.transform.Find(f.Name).gameObject);
                    else if (t == typeof(Transform)) f.SetValue(c, c.transform.Find(f.Name));
                    else if (!typeof(Component).IsAssignableFrom(t) || t.IsAbstract) continue;
                    else if (IsEngineType(t)) f.SetValue(c, c.transform.Find(f.Name).gameObject.GetComponent(t));
                    else
                    {
                        Component found = null;
                        for (Transform p = c.transform; p != null && found == null; p = p.parent)
                            foreach (Component x in p.gameObject.components)
                                if (x != c && t.IsInstanceOfType(x) && !x.destroyed) { found = x; break; }
                        if (found == null && !wiring.Contains(t))
                            found = c.transform.Find(f.Name).gameObject.GetComponent(t);
                        if (found != null) f.SetValue(c, found);
                    }
                }
            }
            finally { wiring.Remove(own); }
        }

        // A field that a method of the game (not a constructor) stores into is one the code fills
        // itself: the prefab leaves it unset, as an inspector field that nobody set.
        static bool FilledByCode(FieldInfo f)
        {
            Module m = f.ReflectedType.Module;
            if (!stored.TryGetValue(m, out HashSet<(Module, int)> set)) stored[m] = set = StoredFields(m);
            return set.Contains((f.Module, f.MetadataToken));
        }

        static HashSet<(Module, int)> StoredFields(Module m)
        {
            var set = new HashSet<(Module, int)>();
            const BindingFlags all = BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
            foreach (Type t in m.GetTypes())
                foreach (MethodInfo method in t.GetMethods(all))
                {
                    byte[] il = method.GetMethodBody()?.GetILAsByteArray();
                    for (int i = 0; il != null && i < il.Length;)
                    {
                        OpCode op = opCodes[il[i] == 0xFE ? (short)(0xFE00 | il[i + 1]) : il[i]];
                        i += op.Size;
                        if (op == OpCodes.Stfld)
                        {
                            FieldInfo f = m.ResolveField(BitConverter.ToInt32(il, i), t.GetGenericArguments(), method.GetGenericArguments());
                            set.Add((f.Module, f.MetadataToken));
                        }
                        i += OperandSize(op.OperandType, il, i);
                    }
                }
            return set;
        }

        static int OperandSize(OperandType type, byte[] il, int at)
        {
            switch (type)
            {
                case OperandType.InlineNone: return 0;
                case OperandType.ShortInlineBrTarget:
                case OperandType.ShortInlineI:
                case OperandType.ShortInlineVar: return 1;
                case OperandType.InlineVar: return 2;
                case OperandType.InlineI8:
                case OperandType.InlineR: return 8;
                case OperandType.InlineSwitch: return 4 + 4 * BitConverter.ToInt32(il, at);
                default: return 4;
            }
        }

        internal static void BeginBatch() { batchDepth++; }

        internal static void EndBatch()
        {
            if (--batchDepth > 0) return;
            while (awakeQueue.Count > 0)
            {
                Component[] queue = awakeQueue.ToArray();
                awakeQueue.Clear();
                foreach (Component c in queue)
                    if (c is MonoBehaviour mb && !mb.destroyed) Refresh(mb);
            }
        }

        internal static void QueueAwake(Component c)
        {
            if (!(c is MonoBehaviour mb)) return;
            behaviours.Add(mb);
            awakeQueue.Add(c);
        }

        // Calls Awake once the object is first active, then OnEnable/OnDisable as the behaviour's
        // active-and-enabled state changes.
        static void Refresh(MonoBehaviour mb)
        {
            if (mb.destroyed) return;
            if (!mb.awoken && mb.gameObject.activeInHierarchy)
            {
                mb.awoken = true;
                CallMessage(mb, "Awake", null);
            }
            if (!mb.awoken || mb.destroyed) return;
            bool on = mb.isActiveAndEnabled;
            if (on && !mb.enableCalled)
            {
                mb.enableCalled = true;
                CallMessage(mb, "OnEnable", null);
            }
            else if (!on && mb.enableCalled)
            {
                mb.enableCalled = false;
                // Disabling the behaviour alone stops its coroutines here. Unity stops them only
                // when the object is deactivated or the behaviour is destroyed.
                routines.RemoveAll(r => r.owner == mb);
                CallMessage(mb, "OnDisable", null);
            }
        }

        internal static void ActivationChanged(GameObject go)
        {
            if (batchDepth > 0) return;
            foreach (MonoBehaviour mb in go.GetComponentsInChildren<MonoBehaviour>(true))
                Refresh(mb);
        }

        internal static void EnabledChanged(Behaviour b, bool was)
        {
            if (b is MonoBehaviour mb && batchDepth == 0) Refresh(mb);
        }

        internal static void Destroy(Object obj, float delay)
        {
            if (obj == null) return;
            pendingDestroy.Add(new KeyValuePair<Object, float>(obj, Time.time + delay));
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj == null) return;
            if (obj is GameObject go)
            {
                if (go.activeSelfField)
                {
                    go.activeSelfField = false;
                    ActivationChanged(go);
                }
                foreach (Transform child in go.transform.children.ToArray()) DestroyNow(child.gameObject);
                foreach (Component c in go.components.ToArray()) DestroyComponent(c);
                go.destroyed = true;
                if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
                objects.Remove(go);
            }
            else if (obj is Transform t) DestroyNow(t.gameObject);
            else if (obj is Component c)
            {
                if (c is Behaviour b && b.enabledField) b.enabled = false;
                DestroyComponent(c);
                c.gameObject.components.Remove(c);
            }
            else obj.destroyed = true;
        }

        static void DestroyComponent(Component c)
        {
            if (c is MonoBehaviour mb)
            {
                if (mb.awoken) CallMessage(mb, "OnDestroy", null);
                behaviours.Remove(mb);
                invokes.RemoveAll(i => i.owner == mb);
                routines.RemoveAll(r => r.owner == mb);
            }
            c.destroyed = true;
        }

        // ---- messages ----

        static MethodInfo FindMethod(Type type, string name)
        {
            if (methods.TryGetValue((type, name), out MethodInfo m)) return m;
            for (Type t = type; t != null && m == null; t = t.BaseType)
                m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(x => x.Name == name && x.GetParameters().Length <= 1);
            methods[(type, name)] = m;
            return m;
        }

        internal static object CallMessage(MonoBehaviour mb, string name, object arg)
        {
            MethodInfo m = FindMethod(mb.GetType(), name);
            if (m == null) return null;
            try { return m.Invoke(mb, m.GetParameters().Length == 0 ? null : new[] { arg }); }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
                return null;
            }
        }

        // ---- Invoke ----

        class InvokeEntry
        {
            public MonoBehaviour owner;
            public string method;
            public float due;
            public float rate;
        }

        internal static void AddInvoke(MonoBehaviour mb, string method, float delay, float rate)
        {
            invokes.Add(new InvokeEntry { owner = mb, method = method, due = Time.time + delay, rate = rate });
        }

        internal static void CancelInvoke(MonoBehaviour mb, string method)
        {
            invokes.RemoveAll(i => i.owner == mb && (method == null || i.method == method));
        }

        internal static bool IsInvoking(MonoBehaviour mb, string method)
        {
            return invokes.Any(i => i.owner == mb && (method == null || i.method == method));
        }

        // The invokes due in a frame run in the order they were made: a frame is the clock's
        // smallest step, so their due times differ only by rounding.
        static void RunInvokes()
        {
            foreach (InvokeEntry e in invokes.ToArray())
            {
                if (e.due > Time.time + 1e-4f || !invokes.Contains(e)) continue;
                if (e.rate > 0) e.due += e.rate;
                else invokes.Remove(e);
                CallMessage(e.owner, e.method, null);
            }
        }

        // ---- coroutines ----

        class Routine
        {
            public MonoBehaviour owner;
            public Coroutine handle;
            public Stack<IEnumerator> stack = new Stack<IEnumerator>();
            public float waitUntil;
            public Func<bool> waitFor;
            public bool endOfFrame;
        }

        internal static Coroutine StartCoroutine(MonoBehaviour mb, IEnumerator routine)
        {
            var handle = new Coroutine { routine = routine };
            // A null routine gives a handle that is already done, where Unity throws.
            if (routine == null) { handle.done = true; return handle; }
            var r = new Routine { owner = mb, handle = handle };
            r.stack.Push(routine);
            routines.Add(r);
            Advance(r);
            return handle;
        }

        internal static void StopCoroutines(MonoBehaviour mb, object which)
        {
            routines.RemoveAll(r => r.owner == mb && (which == null || r.handle == which || r.handle.routine == which));
        }

        static void RunRoutines(bool endOfFrame)
        {
            foreach (Routine r in routines.ToArray())
            {
                if (!routines.Contains(r) || r.endOfFrame != endOfFrame) continue;
                if (r.waitUntil > Time.time + 1e-4f || (r.waitFor != null && !r.waitFor())) continue;
                Advance(r);
            }
        }

        static void Advance(Routine r)
        {
            r.waitUntil = 0;
            r.waitFor = null;
            r.endOfFrame = false;
            while (r.stack.Count > 0)
            {
                IEnumerator top = r.stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception e)
                {
                    Debug.LogException(e);
                    more = false;
                    r.stack.Clear();
                    break;
                }
                if (!more) { r.stack.Pop(); continue; }
                object y = top.Current;
                if (y is WaitForSeconds w) { r.waitUntil = Time.time + w.seconds; return; }
                if (y is WaitForEndOfFrame) { r.endOfFrame = true; return; }
                if (y is Coroutine c) { r.waitFor = () => c.done; return; }
                if (y is IEnumerator nested) { r.stack.Push(nested); continue; }
                if (y is WWW www) { r.waitFor = () => www.isDone; return; }
                // Any other yielded value, null included, resumes on the next frame. That includes
                // instructions Unity would wait on, such as an AsyncOperation until it is done.
                return;
            }
            r.handle.done = true;
            routines.Remove(r);
        }
    }
}
