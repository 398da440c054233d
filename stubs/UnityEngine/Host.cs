// Host-facing side of the engine stand-in (the engine itself is not on these machines): runs the frame
// loop that calls the scripts, makes prefab templates, registers scene builders, presses keys and keeps
// the log. Reset puts every piece of engine state back between runs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class Host
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Component> behaviours = new List<Component>();
        private static readonly List<Coroutine> routines = new List<Coroutine>();
        private static readonly List<KeyValuePair<Object, double>> destroyQueue = new List<KeyValuePair<Object, double>>();
        private static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        private static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
        internal static string pendingLevel;
        internal static int frameCount;

        /// <summary>
        /// Every line the scripts logged (Debug.Log, print, sounds, opened links), in order.
        /// </summary>
        public static readonly List<string> Log = new List<string>();

        /// <summary>
        /// Raised by Reset, so stand-ins with static state can clear it.
        /// </summary>
        internal static event Action Resetting;

        internal static void Write(string line)
        {
            Log.Add(line);
            Console.WriteLine(line);
        }

        /// <summary>
        /// A template that is not part of the scene: it is not found, updated or hit, and Instantiate
        /// copies it into the scene. Parent its children to it before adding their components.
        /// </summary>
        public static GameObject Prefab(string name)
        {
            GameObject go = new GameObject(name);
            go.isPrefab = true;
            return go;
        }

        /// <summary>
        /// Application.LoadLevel(name) runs the builder after the old scene is gone.
        /// </summary>
        public static void RegisterScene(string name, Action builder)
        {
            scenes[name] = builder;
        }

        public static void Press(KeyCode key)
        {
            Input.Press(key);
        }

        public static void Release(KeyCode key)
        {
            Input.Release(key);
        }

        public static void Run(float seconds, float dt = 0.02f)
        {
            int frames = (int)Math.Round(seconds / dt);
            for (int i = 0; i < frames; i++)
            {
                Frame(dt);
            }
        }

        /// <summary>
        /// Runs frames until the condition holds or the time is up; tells whether it held.
        /// </summary>
        public static bool RunUntil(Func<bool> condition, float maxSeconds, float dt = 0.02f)
        {
            double end = Time.now + maxSeconds;
            while (!condition())
            {
                if (Time.now >= end)
                {
                    return false;
                }
                Frame(dt);
            }
            return true;
        }

        /// <summary>
        /// One frame in the engine's order: Start, FixedUpdate, 2D physics, Update, coroutines, OnGUI,
        /// end-of-frame coroutines, destroys, then a pending level load.
        /// </summary>
        public static void Frame(float dt = 0.02f)
        {
            frameCount++;
            Time.deltaTime = dt;
            Time.now += dt;
            Input.BeginFrame();
            RunStarts();
            // FixedUpdate and the 2D physics step run exactly once per frame with the frame's dt,
            // unlike Unity, which runs them zero or more times per frame on its own fixed
            // timestep.
            Broadcast("FixedUpdate");
            Physics2D.Step();
            RunStarts();
            // No LateUpdate message is sent after Update, unlike Unity, which calls LateUpdate on
            // every enabled behaviour each frame.
            Broadcast("Update");
            RunRoutines(false);
            GUI.BeginPass();
            Broadcast("OnGUI");
            GUI.EndPass();
            RunRoutines(true);
            // Scheduled destroys take effect only after OnGUI and the end-of-frame coroutines.
            // Unity completes them after the Update loop, before rendering, and so before OnGUI.
            RunDestroys();
            if (pendingLevel != null)
            {
                LoadLevelNow();
            }
        }

        public static void Reset()
        {
            foreach (GameObject go in objects.ToArray())
            {
                if (!go.destroyed && go.transform.parentTransform == null)
                {
                    DestroyGameObject(go);
                }
            }
            objects.Clear();
            behaviours.Clear();
            routines.Clear();
            destroyQueue.Clear();
            scenes.Clear();
            pendingLevel = null;
            frameCount = 0;
            Time.now = 0;
            Time.deltaTime = 0;
            Input.Clear();
            PlayerPrefs.DeleteAll();
            Screen.SetResolution(960, 640, false);
            Random.InitState(0);
            Application.platform = RuntimePlatform.LinuxPlayer;
            Application.loadedLevelName = string.Empty;
            Physics2D.Clear();
            if (Resetting != null)
            {
                Resetting();
            }
            Log.Clear();
        }

        internal static IEnumerable<Component> SceneComponents()
        {
            foreach (Component c in behaviours.ToArray())
            {
                if (!c.destroyed && c.gameObjectValue.inScene && c.gameObjectValue.activeInHierarchy)
                {
                    yield return c;
                }
            }
        }

        private static bool Live(Component c)
        {
            Behaviour b = c as Behaviour;
            return b != null && b.enabledValue && !c.destroyed && c.awoken && c.gameObjectValue.activeInHierarchy && c.gameObjectValue.inScene;
        }

        private static void RunStarts()
        {
            // Indexing rather than a copy lets components added by a Start start in the same pass.
            for (int i = 0; i < behaviours.Count; i++)
            {
                Component c = behaviours[i];
                if (!c.started && Live(c))
                {
                    c.started = true;
                    Invoke(c, "Start", null);
                }
            }
        }

        private static void Broadcast(string message)
        {
            foreach (Component c in behaviours.ToArray())
            {
                if (c.started && FindMethod(c.GetType(), message, 0) != null && Live(c))
                {
                    Invoke(c, message, null);
                }
            }
        }

        internal static MethodInfo FindMethod(Type type, string name, int maxParameters)
        {
            string key = type.FullName + ":" + name + ":" + maxParameters;
            MethodInfo found;
            if (methods.TryGetValue(key, out found))
            {
                return found;
            }
            for (Type t = type; t != null && found == null; t = t.BaseType)
            {
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (m.Name == name && m.GetParameters().Length <= maxParameters && (found == null || m.GetParameters().Length > found.GetParameters().Length))
                    {
                        found = m;
                    }
                }
            }
            methods[key] = found;
            return found;
        }

        /// <summary>
        /// Calls a message method if the component has one. As in the engine, an exception inside it is
        /// logged and the frame goes on.
        /// </summary>
        internal static void Invoke(Component c, string name, object arg)
        {
            MethodInfo m = FindMethod(c.GetType(), name, 1);
            if (m == null)
            {
                return;
            }
            try
            {
                m.Invoke(c, m.GetParameters().Length == 0 ? null : new object[] { arg });
            }
            catch (TargetInvocationException e)
            {
                LogException(e.InnerException);
            }
        }

        internal static void LogException(Exception e)
        {
            string frame = e.StackTrace == null ? string.Empty : e.StackTrace.Split('\n')[0].Trim();
            Write("Exception: " + e.GetType().Name + ": " + e.Message + " " + frame);
        }

        internal static void AwakeComponent(Component c)
        {
            if (c.awoken)
            {
                return;
            }
            c.awoken = true;
            Invoke(c, "Awake", null);
            Behaviour b = c as Behaviour;
            if (b != null && b.enabledValue && !c.destroyed)
            {
                Invoke(c, "OnEnable", null);
            }
        }

        /// <summary>
        /// Awake and OnEnable for every component of a new active tree.
        /// </summary>
        internal static void Awaken(GameObject go)
        {
            if (!go.activeSelfValue)
            {
                return;
            }
            foreach (Component c in go.components.ToArray())
            {
                AwakeComponent(c);
            }
            foreach (Transform child in go.transform.children.ToArray())
            {
                Awaken(child.gameObject);
            }
        }

        internal static void ActivationChanged(GameObject go, bool active)
        {
            foreach (Component c in go.components.ToArray())
            {
                Behaviour b = c as Behaviour;
                if (active && !c.awoken)
                {
                    AwakeComponent(c);
                }
                else if (b != null && b.enabledValue && c.awoken)
                {
                    Invoke(c, active ? "OnEnable" : "OnDisable", null);
                }
                if (!active)
                {
                    StopRoutines(c, null);
                }
            }
            foreach (Transform child in go.transform.children.ToArray())
            {
                if (child.gameObject.activeSelfValue)
                {
                    ActivationChanged(child.gameObject, active);
                }
            }
        }

        internal static Coroutine StartRoutine(MonoBehaviour owner, IEnumerator body, string method)
        {
            // The first step runs even when the owner's object is inactive. Unity refuses to start
            // a coroutine on an inactive object and logs an error; here RunRoutines ends it at its
            // next turn.
            Coroutine co = new Coroutine();
            co.owner = owner;
            co.body = body;
            co.method = method;
            routines.Add(co);
            Step(co);
            return co;
        }

        internal static void StopRoutines(Component owner, string method)
        {
            foreach (Coroutine co in routines)
            {
                if (co.owner == (object)owner && (method == null || co.method == method))
                {
                    co.done = true;
                }
            }
        }

        private static void Step(Coroutine co)
        {
            bool more;
            try
            {
                more = co.body.MoveNext();
            }
            catch (Exception e)
            {
                LogException(e);
                more = false;
            }
            if (!more)
            {
                co.done = true;
                return;
            }
            object current = co.body.Current;
            co.resumeFrame = frameCount + 1;
            co.resumeAt = 0;
            co.endOfFrame = current is WaitForEndOfFrame;
            co.waitOn = current;
            if (current is WaitForSeconds)
            {
                co.resumeAt = Time.now + ((WaitForSeconds)current).seconds;
            }
            if (co.endOfFrame)
            {
                co.resumeFrame = frameCount;
            }
        }

        private static void RunRoutines(bool endOfFrame)
        {
            foreach (Coroutine co in routines.ToArray())
            {
                if (co.done)
                {
                    continue;
                }
                if (co.owner.destroyed || !co.owner.gameObjectValue.activeInHierarchy)
                {
                    co.done = true;
                    continue;
                }
                // Only a CustomYieldInstruction holds the routine back beyond frame and time
                // checks. Yielding another Coroutine resumes the next frame, unlike Unity, which
                // waits until that coroutine finishes.
                CustomYieldInstruction custom = co.waitOn as CustomYieldInstruction;
                if (co.endOfFrame != endOfFrame || frameCount < co.resumeFrame || Time.now < co.resumeAt - 1e-6
                    || (custom != null && custom.keepWaiting))
                {
                    continue;
                }
                Step(co);
            }
            routines.RemoveAll(co => co.done);
        }

        internal static void ScheduleDestroy(Object obj, double at)
        {
            destroyQueue.Add(new KeyValuePair<Object, double>(obj, at));
        }

        private static void RunDestroys()
        {
            foreach (KeyValuePair<Object, double> entry in destroyQueue.ToArray())
            {
                if (entry.Value <= Time.now + 1e-6)
                {
                    destroyQueue.Remove(entry);
                    DestroyNow(entry.Key);
                }
            }
            Compact();
        }

        private static void Compact()
        {
            objects.RemoveAll(go => go.destroyed);
            behaviours.RemoveAll(c => c.destroyed);
        }

        internal static void DestroyNow(Object obj)
        {
            if (!obj)
            {
                return;
            }
            GameObject go = obj as GameObject;
            Component c = obj as Component;
            if (go != null)
            {
                DestroyGameObject(go);
            }
            else if (c != null && !(c is Transform))
            {
                Ending(c, c.gameObjectValue.activeInHierarchy);
                c.gameObjectValue.components.Remove(c);
                c.destroyed = true;
            }
            else
            {
                obj.destroyed = true;
            }
        }

        private static void DestroyGameObject(GameObject go)
        {
            List<GameObject> tree = new List<GameObject>();
            Gather(go, tree);
            foreach (GameObject g in tree)
            {
                bool active = g.activeInHierarchy;
                foreach (Component c in g.components.ToArray())
                {
                    Ending(c, active);
                }
            }
            if (go.transform.parentTransform != null)
            {
                go.transform.parentTransform.children.Remove(go.transform);
            }
            foreach (GameObject g in tree)
            {
                foreach (Component c in g.components)
                {
                    c.destroyed = true;
                }
                g.destroyed = true;
            }
        }

        private static void Ending(Component c, bool active)
        {
            Behaviour b = c as Behaviour;
            if (c.awoken && !c.destroyed)
            {
                if (b != null && b.enabledValue && active)
                {
                    Invoke(c, "OnDisable", null);
                }
                Invoke(c, "OnDestroy", null);
            }
        }

        private static void Gather(GameObject go, List<GameObject> tree)
        {
            tree.Add(go);
            foreach (Transform child in go.transform.children)
            {
                Gather(child.gameObject, tree);
            }
        }

        /// <summary>
        /// Removes the scene's objects (not prefabs or DontDestroyOnLoad ones) and builds the named scene.
        /// </summary>
        private static void LoadLevelNow()
        {
            string name = pendingLevel;
            pendingLevel = null;
            foreach (GameObject go in objects.ToArray())
            {
                if (!go.destroyed && go.transform.parentTransform == null && !go.isPrefab && !go.dontDestroyOnLoad)
                {
                    DestroyGameObject(go);
                }
            }
            Compact();
            Application.loadedLevelName = name;
            Write("Loaded level " + name);
            Action builder;
            if (scenes.TryGetValue(name, out builder))
            {
                builder();
            }
        }
    }
}
