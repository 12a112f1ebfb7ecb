// Stand-in for the Unity player loop (engine not available here): the host-facing switches, scenes and the simulated frame.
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
        public static bool Online = true;
        public static string DataPath = Path.Combine(Directory.GetCurrentDirectory(), "Data");
        public static string LogFile;
        public static string ResourcesPath = FindResources();
        public static List<string> OpenedUrls = new List<string>();
        public static List<string> AndroidCalls = new List<string>();
        public static bool QuitCalled;

        internal const int DontDestroyHandle = -1;
        internal static readonly List<(string name, Action build)> scenes = new List<(string, Action)>();
        internal static int activeScene = -2;
        internal static int CurrentSceneHandle => building >= 0 ? building : activeScene;
        internal static int frameCount;
        internal static float time, timeScale = 1f;
        internal static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();

        static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<Coroutine> routines = new List<Coroutine>();
        static readonly List<(MonoBehaviour target, string method, float at)> invokes = new List<(MonoBehaviour, string, float)>();
        static readonly List<(Object target, float at)> destroys = new List<(Object, float)>();
        static readonly List<(float at, GameObject target, string method, object argument)> messages = new List<(float, GameObject, string, object)>();
        static readonly List<(Animator animator, string parameter, float delay, GameObject target, string method, object argument)> clipEvents
            = new List<(Animator, string, float, GameObject, string, object)>();
        static readonly HashSet<KeyCode> keysPressed = new HashSet<KeyCode>();
        static readonly Dictionary<(Type, string), MethodInfo[]> methodCache = new Dictionary<(Type, string), MethodInfo[]>();
        static int building = -1;
        static int pendingLoad = -1;
        internal static AsyncOperation pendingAsync;
        internal static int pendingAsyncScene;

        /// <summary>
        /// The simulated frame is always this long, with no real frame timing behind it, unlike
        /// Unity's variable frame rate.
        /// </summary>
        internal const float FrameTime = 1f / 30f;

        public static void RegisterScene(string name, Action build) => scenes.Add((name, build));

        public static void PressKey(KeyCode key) => keysPressed.Add(key);

        public static IEnumerable<GameObject> AllObjects() => objects.ToList();

        /// Setting that parameter on the animator ("IsOpen", or "IsOpen=False" for that value only) sends `method` to `target` after `delay` simulated seconds.
        public static void OnAnimatorParameter(Animator animator, string parameter, float delay, GameObject target, string method, object argument = null)
            => clipEvents.Add((animator, parameter, delay, target, method, argument));

        /// The animator's "IsOpen" was set false: the closed state, which in Unity's clips hides the panel.
        public static bool Closed(Animator animator) => animator.parameters.TryGetValue("IsOpen", out object open) && open is false;

        /// Runs one frame: pending scene load, Starts, invokes, Update, coroutines, LateUpdate, end of frame, destroys.
        public static void Frame()
        {
            keysDown.Clear();
            keysDown.UnionWith(keysPressed);
            keysPressed.Clear();
            if (activeScene == -2 && pendingLoad < 0 && pendingAsync == null && scenes.Count > 0)
            {
                pendingLoad = 0;
            }
            AdvanceAsyncLoad();
            if (pendingLoad >= 0)
            {
                int index = pendingLoad;
                pendingLoad = -1;
                LoadNow(index);
            }
            RunStarts();
            foreach (var inv in invokes.Where(i => i.at <= time).ToList())
            {
                invokes.Remove(inv);
                if (inv.target)
                {
                    Call(inv.target, inv.method, null, true);
                }
            }
            // Only Update and LateUpdate are sent each frame, with no FixedUpdate or physics step,
            // unlike Unity.
            RunMessage("Update");
            StepRoutines(false);
            foreach (var m in messages.Where(m => m.at <= time).ToList())
            {
                messages.Remove(m);
                if (m.target)
                {
                    m.target.SendMessage(m.method, m.argument);
                }
            }
            RunMessage("LateUpdate");
            StepRoutines(true);
            foreach (var d in destroys.Where(d => d.at <= time).ToList())
            {
                destroys.Remove(d);
                DestroyNow(d.target);
            }
            frameCount++;
            time += FrameTime * timeScale;
        }

        /// Frames until that much simulated time has passed (at least one frame).
        public static void Run(float seconds)
        {
            int frames = Math.Max(1, (int)Math.Ceiling(seconds / FrameTime - 1e-3));
            for (int i = 0; i < frames; i++)
            {
                Frame();
            }
        }

        /// Destroys every object without callbacks and forgets scenes, timers, keys and recorded calls.
        public static void Reset()
        {
            foreach (GameObject go in objects)
            {
                go.destroyed = true;
                foreach (Component c in go.components)
                {
                    c.destroyed = true;
                }
            }
            objects.Clear();
            routines.Clear();
            invokes.Clear();
            destroys.Clear();
            messages.Clear();
            clipEvents.Clear();
            scenes.Clear();
            keysDown.Clear();
            keysPressed.Clear();
            OpenedUrls.Clear();
            AndroidCalls.Clear();
            QuitCalled = false;
            Online = true;
            activeScene = -2;
            building = pendingLoad = -1;
            pendingAsync = null;
            frameCount = 0;
            time = 0f;
            timeScale = 1f;
            PlayerPrefs.Drop();
            SceneManager.ClearHandlers();
        }

        static string FindResources()
        {
            for (var dir = new DirectoryInfo(AppContext.BaseDirectory); dir != null; dir = dir.Parent)
            {
                if (Directory.Exists(Path.Combine(dir.FullName, "Resources")) && Directory.Exists(Path.Combine(dir.FullName, "src")))
                {
                    return Path.Combine(dir.FullName, "Resources");
                }
            }
            return Path.Combine(Directory.GetCurrentDirectory(), "Resources");
        }

        // ---- scenes ----

        internal static void RequestLoad(int index)
        {
            if (index < 0 || index >= scenes.Count)
            {
                Debug.LogError("Scene with build index " + index + " couldn't be loaded because it has not been added to the build settings");
                return;
            }
            pendingLoad = index;
        }

        static void AdvanceAsyncLoad()
        {
            AsyncOperation op = pendingAsync;
            if (op == null)
            {
                return;
            }
            if (op.progress >= 0.9f && op.allowSceneActivation)
            {
                pendingAsync = null;
                pendingLoad = -1;
                LoadNow(pendingAsyncScene);
                op.progress = 1f;
                op.isDone = true;
                return;
            }
            // Progress climbs by a fixed 0.3 a frame rather than following real loading as in
            // Unity: 0.3, 0.6, 0.9 over three frames, and the scene loads on the fourth frame if
            // allowSceneActivation is set.
            op.progress = Math.Min(0.9f, op.progress + 0.3f);
        }

        static void LoadNow(int index)
        {
            foreach (GameObject go in objects.Where(o => o.transform.parent == null && o.sceneHandle != DontDestroyHandle).ToList())
            {
                DestroyNow(go);
            }
            activeScene = index;
            building = index;
            try
            {
                scenes[index].build();
            }
            catch (Exception e)
            {
                Debug.LogException(e);
            }
            building = -1;
            foreach (GameObject go in objects.ToList())
            {
                foreach (Component c in go.components.ToList())
                {
                    RefreshComponent(c);
                }
            }
            SceneManager.RaiseLoaded(new Scene(index));
        }

        // ---- objects and lifecycle ----

        internal static void Register(GameObject go) => objects.Add(go);

        internal static void RefreshTree(GameObject go)
        {
            foreach (Component c in go.components.ToList())
            {
                RefreshComponent(c);
            }
            foreach (Transform child in go.transform.children.ToList())
            {
                RefreshTree(child.gameObject);
            }
        }

        /// Brings a script's Awake/OnEnable/OnDisable state in line with its object (deferred while a scene is built).
        internal static void RefreshComponent(Component c)
        {
            if (building >= 0 || c.destroyed || !(c is Behaviour m))
            {
                return;
            }
            bool active = m.gameObject.activeInHierarchy;
            if (active && !m.awoken)
            {
                m.awoken = true;
                Call(m, "Awake", null, false);
                if (m.destroyed)
                {
                    return;
                }
                active = m.gameObject.activeInHierarchy;
            }
            bool enable = active && m.enabled;
            if (enable && !m.enabledState)
            {
                m.enabledState = true;
                Call(m, "OnEnable", null, false);
            }
            else if (!enable && m.enabledState)
            {
                m.enabledState = false;
                Call(m, "OnDisable", null, false);
            }
            if (!m.gameObject.activeInHierarchy)
            {
                StopRoutines(r => r.owner == m);
            }
        }

        static List<MonoBehaviour> Scripts() => objects.SelectMany(o => o.components).OfType<MonoBehaviour>().ToList();

        static void RunStarts()
        {
            List<MonoBehaviour> waiting;
            while ((waiting = Scripts().Where(m => m.enabledState && !m.started).ToList()).Count > 0)
            {
                foreach (MonoBehaviour m in waiting)
                {
                    if (m.enabledState && !m.started && !m.destroyed)
                    {
                        m.started = true;
                        object r = Call(m, "Start", null, false);
                        if (r is System.Collections.IEnumerator e)
                        {
                            StartRoutine(m, e, null);
                        }
                    }
                }
            }
        }

        static void RunMessage(string method)
        {
            foreach (MonoBehaviour m in Scripts())
            {
                if (m.enabledState && m.started && !m.destroyed)
                {
                    Call(m, method, null, false);
                }
            }
        }

        internal static void ScheduleDestroy(Object obj, float t) => destroys.Add((obj, time + t));

        /// Destroys now: OnDisable then OnDestroy on each script of the object tree, which is then == null.
        internal static void DestroyNow(Object obj)
        {
            if (obj == null)
            {
                return;
            }
            if (obj is GameObject go)
            {
                go.transform.Detach();
                DestroyTree(go);
            }
            else if (obj is Transform t)
            {
                Debug.LogError("Can't remove Transform component; destroy the GameObject instead.");
            }
            else if (obj is Component c)
            {
                DestroyComponent(c);
                c.gameObject.components.Remove(c);
            }
            else
            {
                obj.destroyed = true;
            }
        }

        static void DestroyTree(GameObject go)
        {
            foreach (Transform child in go.transform.children.ToList())
            {
                DestroyTree(child.gameObject);
            }
            foreach (Component c in go.components.ToList())
            {
                DestroyComponent(c);
            }
            go.destroyed = true;
            objects.Remove(go);
        }

        static void DestroyComponent(Component c)
        {
            if (c is Behaviour m)
            {
                StopRoutines(r => r.owner == m);
                invokes.RemoveAll(i => i.target == m);
                if (m.enabledState)
                {
                    m.enabledState = false;
                    Call(m, "OnDisable", null, false);
                }
                if (m.awoken)
                {
                    Call(m, "OnDestroy", null, false);
                }
            }
            c.destroyed = true;
        }

        // ---- reflection calls ----

        static MethodInfo FindMethod(Type type, string name, object arg)
        {
            if (!methodCache.TryGetValue((type, name), out MethodInfo[] found))
            {
                var list = new List<MethodInfo>();
                for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                {
                    list.AddRange(t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .Where(mi => mi.Name == name && mi.GetParameters().Length <= 1 && !mi.IsGenericMethodDefinition));
                }
                methodCache[(type, name)] = found = list.ToArray();
            }
            MethodInfo one = found.FirstOrDefault(mi => mi.GetParameters().Length == 1
                && (arg == null ? !mi.GetParameters()[0].ParameterType.IsValueType : mi.GetParameters()[0].ParameterType.IsInstanceOfType(arg)));
            MethodInfo none = found.FirstOrDefault(mi => mi.GetParameters().Length == 0);
            return arg == null ? none ?? one : one ?? none;
        }

        /// Calls a method by name (private too) with an optional argument; exceptions are logged.
        internal static object Call(object target, string name, object arg, bool required)
        {
            MethodInfo mi = FindMethod(target.GetType(), name, arg);
            if (mi == null)
            {
                if (required)
                {
                    Debug.LogError("Trying to call method " + target.GetType().Name + "." + name + " that does not exist.");
                }
                return null;
            }
            try
            {
                return mi.Invoke(target, mi.GetParameters().Length == 0 ? null : new[] { arg });
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
                return null;
            }
        }

        internal static bool CallMessage(Component c, string name, object arg)
        {
            if (FindMethod(c.GetType(), name, arg) == null)
            {
                return false;
            }
            Call(c, name, arg, true);
            return true;
        }

        // ---- invokes, coroutines, animator clip events ----

        internal static void ScheduleInvoke(MonoBehaviour m, string method, float delay) => invokes.Add((m, method, time + delay));

        internal static void AnimatorParameterSet(Animator animator, string parameter, object value)
        {
            foreach (var e in clipEvents.Where(e => e.animator == animator && (e.parameter == parameter || e.parameter == parameter + "=" + value)))
            {
                messages.Add((time + e.delay, e.target, e.method, e.argument));
            }
        }

        internal static Coroutine StartRoutine(MonoBehaviour owner, System.Collections.IEnumerator routine, string methodName)
        {
            if (!owner.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
                return null;
            }
            var c = new Coroutine { owner = owner, methodName = methodName };
            c.stack.Push(routine);
            routines.Add(c);
            Step(c);
            return c;
        }

        internal static void StopRoutines(Predicate<Coroutine> match)
        {
            foreach (Coroutine c in routines.Where(r => match(r)).ToList())
            {
                c.done = true;
                routines.Remove(c);
            }
        }

        static void Step(Coroutine c)
        {
            while (!c.done)
            {
                System.Collections.IEnumerator e = c.stack.Peek();
                bool more;
                try
                {
                    more = e.MoveNext();
                }
                catch (Exception ex)
                {
                    Debug.LogException(ex);
                    more = false;
                    c.stack.Clear();
                }
                if (c.done)
                {
                    return;
                }
                if (!more)
                {
                    if (c.stack.Count > 0)
                    {
                        c.stack.Pop();
                    }
                    if (c.stack.Count == 0)
                    {
                        c.done = true;
                        routines.Remove(c);
                        return;
                    }
                    continue;
                }
                object y = e.Current;
                if (y is System.Collections.IEnumerator inner)
                {
                    c.stack.Push(inner);
                    continue;
                }
                c.waitingFor = y;
                c.yieldFrame = frameCount;
                c.resumeAt = y is WaitForSeconds w ? time + w.seconds : 0f;
                return;
            }
        }

        static void StepRoutines(bool endOfFrame)
        {
            foreach (Coroutine c in routines.ToList())
            {
                if (c.done || !c.owner || !c.owner.gameObject.activeInHierarchy)
                {
                    continue;
                }
                object w = c.waitingFor;
                bool ready = w is WaitForEndOfFrame ? endOfFrame && c.yieldFrame <= frameCount
                    : !endOfFrame && c.yieldFrame < frameCount && (w switch
                    {
                        WaitForSeconds _ => time >= c.resumeAt - 1e-5f,
                        AsyncOperation op => op.isDone,
                        Coroutine inner => inner.done,
                        _ => true,
                    });
                if (ready)
                {
                    c.waitingFor = null;
                    Step(c);
                }
            }
        }
    }
}
