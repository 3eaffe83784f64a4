// Stand-in for the Unity player loop: the world, scenes by build index, frames, fixed steps,
// lifecycle messages, coroutines and deferred destroys, driven by the host.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        internal static List<GameObject> world = new List<GameObject>();
        internal static List<Coroutine> coroutines = new List<Coroutine>();
        static List<KeyValuePair<Object, float>> destroyQueue = new List<KeyValuePair<Object, float>>();
        internal static Dictionary<int, Action> scenes = new Dictionary<int, Action>();
        static Dictionary<Type, int> order = new Dictionary<Type, int>();
        static int building;
        static bool assetMode;
        static List<GameObject> built;
        static float fixedAccum;
        internal static AsyncOperation pendingLoad;

        public static string ServerAddress;
        public static string PersistentDataPath = System.IO.Path.GetTempPath();
        public static SystemLanguage SystemLanguage = SystemLanguage.English;
        public static bool QuitRequested;
        public static event Action OnReset;
        public static event Action<string> Output;

        public static void Log(string line)
        {
            if (Output != null) Output(line);
        }

        public static void Reset()
        {
            foreach (GameObject g in world.ToList()) Kill(g);
            world.Clear();
            coroutines.Clear();
            destroyQueue.Clear();
            scenes.Clear();
            order.Clear();
            pendingLoad = null;
            fixedAccum = 0;
            QuitRequested = false;
            Time.Reset();
            Input.Reset();
            Application.targetFrameRate = -1;
            if (OnReset != null) OnReset();
        }

        public static void RegisterScene(int buildIndex, Action build) { scenes[buildIndex] = build; }

        public static void SetExecutionOrder(Type type, int value) { order[type] = value; }

        static int OrderOf(Component c)
        {
            for (Type t = c.GetType(); t != null; t = t.BaseType)
            {
                if (order.TryGetValue(t, out int o)) return o;
            }
            return 0;
        }

        public static GameObject Prefab(string name, Action<GameObject> build)
        {
            bool was = assetMode;
            assetMode = true;
            try
            {
                var root = new GameObject(name);
                build(root);
                return root;
            }
            finally { assetMode = was; }
        }

        internal static void Register(GameObject g)
        {
            if (assetMode) { g.isAsset = true; return; }
            world.Add(g);
            if (built != null) built.Add(g);
        }

        internal static void Adopt(GameObject root) { Awaken(Subtree(root)); }

        static bool Live(GameObject g) { return !g.isAsset && building == 0 && !g.destroyed; }

        // Awake (and OnEnable) for components just added to an active object.
        internal static void Added(Component c)
        {
            if (!Live(c.gameObject) || !c.gameObject.activeInHierarchy) return;
            if (c is MonoBehaviour mb) Awaken(mb);
        }

        static IEnumerable<GameObject> Subtree(GameObject g)
        {
            yield return g;
            foreach (Transform t in g.transform.children.ToList())
            {
                foreach (GameObject d in Subtree(t.gameObject)) yield return d;
            }
        }

        static void Awaken(IEnumerable<GameObject> gos)
        {
            var list = gos.Where(g => Live(g) && g.activeInHierarchy).SelectMany(g => g.components).OfType<MonoBehaviour>()
                .OrderBy(OrderOf).ToList();
            foreach (MonoBehaviour mb in list) Awaken(mb);
        }

        static void Awaken(MonoBehaviour mb)
        {
            if (mb.destroyed || !mb.gameObject.activeInHierarchy) return;
            if (!mb.awoken)
            {
                mb.awoken = true;
                Invoke(mb, "Awake", null);
            }
            if (mb.enabledSelf && mb.gameObject.activeInHierarchy) Invoke(mb, "OnEnable", null);
        }

        internal static void ChangeActivation(GameObject g, Action change)
        {
            var before = Subtree(g).Select(x => new { x, was = x.activeInHierarchy }).ToList();
            change();
            if (!Live(g)) return;
            var woke = new List<GameObject>();
            foreach (var b in before)
            {
                bool now = b.x.activeInHierarchy;
                if (now == b.was) continue;
                if (now) woke.Add(b.x);
                else
                {
                    foreach (MonoBehaviour mb in b.x.GetComponents<MonoBehaviour>())
                    {
                        mb.StopAllCoroutines();
                        if (mb.awoken && mb.enabledSelf) Invoke(mb, "OnDisable", null);
                    }
                }
            }
            Awaken(woke);
        }

        static Dictionary<string, MethodInfo[]> methodCache = new Dictionary<string, MethodInfo[]>();

        static MethodInfo[] Methods(Type type, string name)
        {
            string key = type.FullName + "." + name;
            if (methodCache.TryGetValue(key, out MethodInfo[] found)) return found;
            found = new MethodInfo[0];
            for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                MethodInfo[] ms = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .Where(m => m.Name == name && m.GetParameters().Length <= 1).ToArray();
                if (ms.Length > 0) { found = ms; break; }
            }
            methodCache[key] = found;
            return found;
        }

        // Calls a message method by name (private too) with no argument or one; true when found.
        internal static bool Invoke(MonoBehaviour mb, string name, object arg)
        {
            MethodInfo[] ms = Methods(mb.GetType(), name);
            if (ms.Length == 0) return false;
            MethodInfo m = ms.FirstOrDefault(x => x.GetParameters().Length == (arg == null ? 0 : 1)) ?? ms[0];
            ParameterInfo[] ps = m.GetParameters();
            object[] args = new object[ps.Length];
            if (ps.Length == 1 && arg != null)
            {
                Type pt = ps[0].ParameterType;
                args[0] = pt.IsInstanceOfType(arg) ? arg : (pt.IsEnum ? Enum.ToObject(pt, arg) : Convert.ChangeType(arg, pt));
            }
            try
            {
                object r = m.Invoke(mb, args);
                // Any message method returning IEnumerator runs as a coroutine here, Update and
                // Awake included; Unity treats only some messages, such as Start, that way.
                if (r is System.Collections.IEnumerator e && mb.gameObject.activeInHierarchy) mb.StartCoroutine(e);
            }
            catch (TargetInvocationException ex)
            {
                Debug.LogException(ex.InnerException);
            }
            return true;
        }

        static List<MonoBehaviour> Running()
        {
            return Active<MonoBehaviour>().Where(m => m.awoken && m.enabledSelf)
                .OrderBy(OrderOf).ToList();
        }

        internal static IEnumerable<T> Active<T>() where T : Component
        {
            return world.Where(g => g.activeInHierarchy).SelectMany(g => g.components).OfType<T>().Where(c => !c.destroyed).ToList();
        }

        static void Call(string message)
        {
            foreach (MonoBehaviour mb in Running())
            {
                if (mb.isActiveAndEnabled && !mb.destroyed) Invoke(mb, message, null);
            }
        }

        static void RunStarts()
        {
            foreach (MonoBehaviour mb in Running())
            {
                if (mb.started || !mb.isActiveAndEnabled) continue;
                mb.started = true;
                Invoke(mb, "Start", null);
            }
        }

        static void StepCoroutines(Func<Coroutine, bool> ready)
        {
            coroutines.RemoveAll(c => c.done);
            foreach (Coroutine co in coroutines.ToList())
            {
                if (!co.done && co.waitFrame < Time.frameCount && ready(co)) co.Step();
            }
        }

        public static void Frame()
        {
            // Each frame advances a fixed 1/targetFrameRate seconds, or 1/60 when no rate is set,
            // rather than the real elapsed time Unity measures; at a rate of 30 that is about
            // 0.033 s.
            float dt = 1f / (Application.targetFrameRate > 0 ? Application.targetFrameRate : 60);
            Time.BeginFrame(dt);
            Input.BeginFrame();
            RunStarts();
            fixedAccum += Time.deltaTime;
            while (fixedAccum >= Time.fixedDeltaTime - 1e-5f)
            {
                fixedAccum -= Time.fixedDeltaTime;
                Time.BeginFixed();
                Call("FixedUpdate");
                Physics.Simulate(Time.fixedDeltaTime);
                StepCoroutines(c => c.wait is WaitForFixedUpdate);
                Time.EndFixed();
            }
            RunStarts();
            Call("Update");
            StepCoroutines(c => c.Ready());
            foreach (Component c in Active<Component>())
            {
                if (!c.destroyed && (!(c is Behaviour b) || b.enabledSelf)) c.OnEngineFrame();
            }
            Call("LateUpdate");
            StepCoroutines(c => c.wait is WaitForEndOfFrame);
            FlushDestroys();
            if (pendingLoad != null && pendingLoad.allowSceneActivation && pendingLoad.progress >= 0.9f)
            {
                AsyncOperation op = pendingLoad;
                pendingLoad = null;
                LoadScene(op.sceneIndex);
                op.isDone = true;
                op.progress = 1f;
            }
            else if (pendingLoad != null && pendingLoad.progress < 0.9f)
            {
                // Progress rises 0.3 per frame and stops at 0.9, unlike Unity's real loading
                // progress. A load queued at 0 reaches 0.9 on the third frame and switches scene
                // on the fourth, if activation is allowed.
                pendingLoad.progress = Mathf.Min(0.9f, pendingLoad.progress + 0.3f);
            }
        }

        public static void Run(float seconds)
        {
            float end = Time.unscaledTime + seconds - 1e-4f;
            while (Time.unscaledTime < end && !QuitRequested) Frame();
        }

        public static void LoadScene(int buildIndex)
        {
            foreach (GameObject g in world.Where(g => g.transform.parent == null && !g.dontDestroy).ToList()) Kill(g);
            built = new List<GameObject>();
            building++;
            // The old scene is destroyed and the new one built and awoken inside this call,
            // whereas Unity finishes a non-async LoadScene on the next frame.
            try { scenes[buildIndex](); }
            finally { building--; }
            List<GameObject> made = built;
            built = null;
            Awaken(made);
        }

        internal static void ScheduleDestroy(Object obj, float t)
        {
            if (ReferenceEquals(obj, null)) return;
            destroyQueue.Add(new KeyValuePair<Object, float>(obj, Time.time + t));
        }

        static void FlushDestroys()
        {
            var due = destroyQueue.Where(p => p.Value <= Time.time).ToList();
            destroyQueue.RemoveAll(p => p.Value <= Time.time);
            foreach (var p in due) DestroyNow(p.Key);
        }

        internal static void DestroyNow(Object obj)
        {
            if (ReferenceEquals(obj, null) || obj.destroyed) return;
            if (obj is GameObject g) { Kill(g); return; }
            if (obj is Component c)
            {
                KillComponent(c);
                c.gameObject.components.Remove(c);
                return;
            }
            obj.destroyed = true;
        }

        static void Kill(GameObject g)
        {
            List<GameObject> all = Subtree(g).ToList();
            foreach (GameObject x in all)
            {
                foreach (Component c in x.components.ToList()) KillComponent(c);
                x.destroyed = true;
                world.Remove(x);
            }
            if (g.transform.parentField != null) g.transform.parentField.children.Remove(g.transform);
        }

        static void KillComponent(Component c)
        {
            if (c.destroyed) return;
            if (c is MonoBehaviour mb)
            {
                mb.StopAllCoroutines();
                if (mb.awoken && mb.enabledSelf && mb.gameObject.activeInHierarchy) Invoke(mb, "OnDisable", null);
                if (mb.awoken) Invoke(mb, "OnDestroy", null);
            }
            c.destroyed = true;
        }
    }
}
