// Stand-in for the Unity engine's player loop: the host steps frames; each frame calls Start, FixedUpdate, Update,
// the coroutines, LateUpdate and OnGUI by name, as Unity does, then runs the end-of-frame destroys.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Reflection;
using System.Threading;

namespace UnityEngine
{
    public static class EngineLoop
    {
        static readonly List<GameObject> s_Objects = new List<GameObject>();
        static readonly List<KeyValuePair<Object, float>> s_Destroys = new List<KeyValuePair<Object, float>>();
        static readonly Dictionary<string, MethodInfo> s_Methods = new Dictionary<string, MethodInfo>();
        static bool s_Quit;

        internal static void Register(GameObject go) { lock (s_Objects) s_Objects.Add(go); }
        internal static void Unregister(GameObject go) { lock (s_Objects) s_Objects.Remove(go); }

        public static GameObject[] AllGameObjects() { lock (s_Objects) return s_Objects.ToArray(); }

        internal static void ScheduleDestroy(Object obj, float at) { s_Destroys.Add(new KeyValuePair<Object, float>(obj, at)); }

        internal static void RequestQuit() { s_Quit = true; }

        /// <summary>
        /// Each frame advances the clock by this fixed step whatever real time passed: 1/30 s when
        /// no target frame rate is set, 1/60 s at 60. Unity measures deltaTime from real elapsed
        /// time.
        /// </summary>
        static float FrameTime { get { return 1f / (Application.targetFrameRate > 0 ? Application.targetFrameRate : 30); } }

        // Calls a message such as "Update" or "OnApplicationPause" on a component, if its class has it.
        internal static object CallMessage(Component c, string name, object arg)
        {
            Type type = c.GetType();
            string key = type.FullName + ":" + name;
            MethodInfo m;
            lock (s_Methods)
            {
                if (!s_Methods.TryGetValue(key, out m))
                {
                    for (Type t = type; t != null && m == null; t = t.BaseType)
                        foreach (MethodInfo mi in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                            if (mi.Name == name && mi.GetParameters().Length == (arg == null ? 0 : 1))
                            {
                                m = mi;
                                break;
                            }
                    s_Methods[key] = m;
                }
            }
            if (m == null)
                return null;
            try
            {
                return m.Invoke(c, arg == null ? null : new[] { arg });
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
                return null;
            }
        }

        static List<Behaviour> ActiveBehaviours()
        {
            List<Behaviour> list = new List<Behaviour>();
            foreach (GameObject go in AllGameObjects())
                if (go.activeInHierarchy)
                    foreach (Component c in go.m_Components.ToArray())
                        if (c is Behaviour b && b.enabled && b.m_Awoken && !b.m_Destroyed)
                            list.Add(b);
            return list;
        }

        static void Each(List<Behaviour> list, string message)
        {
            foreach (Behaviour b in list)
                if (!b.m_Destroyed && b.isActiveAndEnabled)
                    CallMessage(b, message, null);
        }

        static void StepCoroutines(bool endOfFrame)
        {
            foreach (GameObject go in AllGameObjects())
                foreach (Component c in go.m_Components.ToArray())
                {
                    if (c.m_Coroutines == null || c.m_Coroutines.Count == 0 || !go.activeInHierarchy)
                        continue;
                    foreach (Coroutine co in c.m_Coroutines.ToArray())
                    {
                        if (co.waitsForEndOfFrame != endOfFrame || co.frame == Time.frameCount)
                            continue;
                        bool alive;
                        try
                        {
                            alive = co.Step();
                        }
                        catch (Exception e)
                        {
                            Debug.LogException(e);
                            alive = false;
                        }
                        if (!alive)
                            c.m_Coroutines?.Remove(co);
                    }
                }
        }

        // One frame.
        public static void Step()
        {
            float dt = FrameTime;
            Time.frameCount++;
            Time.NextFrame();
            Time.deltaTime = dt * Time.timeScale;
            Time.time += Time.deltaTime;

            foreach (Behaviour b in ActiveBehaviours())
                if (!b.m_Started && !b.m_Destroyed && b.isActiveAndEnabled)
                {
                    b.m_Started = true;
                    CallMessage(b, "Start", null);
                }
            List<Behaviour> list = ActiveBehaviours();
            // FixedUpdate runs exactly once a frame, at the frame's deltaTime; Unity runs it zero
            // or more times a frame on its own fixed timestep.
            Each(list, "FixedUpdate");
            Each(list, "Update");
            StepCoroutines(false);
            Each(list, "LateUpdate");
            // OnGUI is called once a frame here; Unity calls it once for each GUI event, usually
            // several times a frame.
            Each(list, "OnGUI");
            StepCoroutines(true);

            foreach (KeyValuePair<Object, float> kv in s_Destroys.ToArray())
                if (kv.Value <= Time.time)
                {
                    s_Destroys.Remove(kv);
                    if (kv.Key)
                        kv.Key.DestroyNow();
                }

            if (s_Quit)
                foreach (Behaviour b in ActiveBehaviours())
                    CallMessage(b, "OnApplicationQuit", null);
        }

        public static void RunFrames(int n)
        {
            for (int i = 0; i < n && !s_Quit; i++)
                Step();
        }

        // Frames until done() holds, for at most timeoutSeconds of real time; true when done.
        public static bool RunUntil(Func<bool> done, float timeoutSeconds)
        {
            Stopwatch sw = Stopwatch.StartNew();
            while (!done())
            {
                if (s_Quit || sw.Elapsed.TotalSeconds > timeoutSeconds)
                    return false;
                Step();
                Thread.Sleep(1);
            }
            return true;
        }

        // Frames at the target frame rate for that many seconds of real time, or until Application.Quit.
        public static void Run(float seconds)
        {
            Stopwatch sw = Stopwatch.StartNew();
            while (!s_Quit && sw.Elapsed.TotalSeconds < seconds)
            {
                double start = sw.Elapsed.TotalSeconds;
                Step();
                int wait = (int)((FrameTime - (sw.Elapsed.TotalSeconds - start)) * 1000);
                if (wait > 0)
                    Thread.Sleep(wait);
            }
        }

        // A clean scene for the next run: every object destroyed, the clock, frame rate and quit flag reset.
        public static void Reset()
        {
            foreach (GameObject go in AllGameObjects())
                if (go.transform.parent == null)
                    go.DestroyNow();
            lock (s_Objects)
                s_Objects.Clear();
            s_Destroys.Clear();
            s_Quit = false;
            Application.targetFrameRate = -1;
            Time.Reset();
        }
    }
}
