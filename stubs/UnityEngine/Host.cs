// Stand-in for the engine's player loop: the scene's objects, the lifecycle calls by reflection,
// Invoke, coroutines, deferred destroys and scene loads through builders that the host registers, and
// a host-side step that runs frames of a fixed length.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class Host
    {
        class Pending
        {
            public MonoBehaviour target;
            public Object obj;
            public string method;
            public float due, repeat;
        }

        public static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        public static readonly Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();
        public static float frameTime = 1f / 30f;

        static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<Pending> invokes = new List<Pending>(), destroys = new List<Pending>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
        internal static string pendingScene;
        static int building;

        internal static void Register(GameObject go) { objects.Add(go); }
        public static GameObject[] SceneObjects() { return objects.ToArray(); }

        // Takes a hierarchy that the host built out of the scene and keeps it as the prefab at path.
        public static GameObject Prefab(string path, GameObject root)
        {
            foreach (Transform t in root.GetComponentsInChildren<Transform>(true))
            {
                t.gameObject.inScene = false;
                objects.Remove(t.gameObject);
            }
            if (path != null) prefabs[path] = root;
            return root;
        }

        // Runs a builder; the objects it made get Awake and OnEnable after it returns.
        public static void Build(Action builder)
        {
            building++;
            try { builder(); }
            finally { building--; }
            foreach (GameObject go in SceneObjects()) if (go.transform.parent == null) Awaken(go);
        }

        public static void LoadScene(string sceneName)
        {
            foreach (GameObject go in SceneObjects())
            {
                if (go.transform.parent == null && !go.keepOnLoad) DestroyNow(go);
            }
            Application.loadedLevelName = sceneName;
            Action builder;
            if (scenes.TryGetValue(sceneName, out builder)) Build(builder);
            else Debug.LogError("Scene '" + sceneName + "' is not registered");
        }

        public static void Step(int frames = 1)
        {
            for (int i = 0; i < frames && !Application.quitRequested; i++) Frame();
        }

        // Runs frames for that long, one frame at least.
        public static void Run(float seconds)
        {
            Step(Math.Max(1, (int)Math.Ceiling(seconds / frameTime - 1e-4)));
        }

        // Clears the scene and every pending call, as a fresh start of the program.
        public static void Reset()
        {
            foreach (GameObject go in objects)
            {
                go.destroyed = true;
                foreach (Component c in go.components) c.destroyed = true;
            }
            objects.Clear();
            invokes.Clear();
            destroys.Clear();
            coroutines.Clear();
            pendingScene = null;
            Time.timeScale = 1;
            Application.quitRequested = false;
            Application.isPlaying = true;
            PlayerPrefs.DeleteAll();
        }

        static void Frame()
        {
            Time.frameCount++;
            Time.unscaledDeltaTime = frameTime;
            Time.realtimeSinceStartup += frameTime;
            Time.time += Time.deltaTime;
            List<MonoBehaviour> all = new List<MonoBehaviour>();
            foreach (GameObject go in SceneObjects())
            {
                foreach (Component c in go.components) if (c is MonoBehaviour) all.Add((MonoBehaviour)c);
            }
            foreach (MonoBehaviour b in all)
            {
                if (!b.started && Live(b))
                {
                    b.started = true;
                    Call(b, "Start");
                }
            }
            void Send(string message)
            {
                foreach (MonoBehaviour b in all) if (b.started && Live(b)) Call(b, message);
            }
            // FixedUpdate goes out exactly once per frame here, whereas Unity runs it zero or more
            // times per frame according to its fixed timestep.
            Send("FixedUpdate");
            Send("Update");
            RunInvokes();
            RunCoroutines();
            Send("LateUpdate");
            foreach (Pending p in destroys.ToArray())
            {
                if (p.due > Time.time) continue;
                destroys.Remove(p);
                DestroyNow(p.obj);
            }
            if (pendingScene != null)
            {
                string sceneName = pendingScene;
                pendingScene = null;
                LoadScene(sceneName);
            }
        }

        static bool Live(Behaviour b)
        {
            return !b.destroyed && b.awoken && b.enabled && b.gameObject.inScene && b.gameObject.activeInHierarchy;
        }

        // Calls the named method, public or not, with the argument where it takes one.
        internal static bool Call(object target, string name, object arg = null)
        {
            string key = target.GetType().FullName + "." + name;
            MethodInfo m;
            if (!methods.TryGetValue(key, out m))
            {
                for (Type t = target.GetType(); t != null && m == null; t = t.BaseType)
                {
                    foreach (MethodInfo candidate in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        if (candidate.Name == name && candidate.GetParameters().Length <= 1) m = candidate;
                    }
                }
                methods[key] = m;
            }
            if (m == null) return false;
            try
            {
                m.Invoke(target, m.GetParameters().Length == 1 ? new[] { arg } : null);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
            }
            return true;
        }

        internal static void Awaken(GameObject go, bool onlyNew = true)
        {
            if (building > 0 || !go.inScene) return;
            List<Behaviour> awake = new List<Behaviour>(), enable = new List<Behaviour>();
            foreach (Behaviour b in go.GetComponentsInChildren<Behaviour>())
            {
                if (!b.awoken) awake.Add(b);
                if ((!b.awoken || !onlyNew) && b.enabled) enable.Add(b);
                b.awoken = true;
            }
            // All Awake calls run before any OnEnable here, whereas Unity calls each script's
            // OnEnable right after that script's own Awake.
            foreach (Behaviour b in awake) if (!b.destroyed) Call(b, "Awake");
            foreach (Behaviour b in enable) if (Live(b)) Call(b, "OnEnable");
        }

        internal static void Disable(GameObject go)
        {
            foreach (Behaviour b in go.GetComponentsInChildren<Behaviour>()) if (Live(b)) Call(b, "OnDisable");
        }

        internal static void AddInvoke(MonoBehaviour target, string method, float time, float repeat)
        {
            invokes.Add(new Pending { target = target, method = method, due = Time.time + time, repeat = repeat });
        }

        internal static void CancelInvoke(MonoBehaviour target, string method)
        {
            invokes.RemoveAll(p => ReferenceEquals(p.target, target) && p.method == method);
        }

        static void RunInvokes()
        {
            foreach (Pending p in invokes.ToArray())
            {
                if (p.due > Time.time || !invokes.Contains(p)) continue;
                if (p.repeat >= 0) p.due += p.repeat;
                else invokes.Remove(p);
                if (p.target.destroyed) invokes.Remove(p);
                else Call(p.target, p.method);
            }
        }

        // Runs a coroutine to its next yield; false once it has ended.
        internal static bool Advance(Coroutine c)
        {
            c.frame = Time.frameCount;
            try
            {
                return c.routine.MoveNext();
            }
            catch (Exception e)
            {
                Debug.LogException(e);
                return false;
            }
        }

        static void RunCoroutines()
        {
            foreach (Coroutine c in coroutines.ToArray())
            {
                if (c.owner.destroyed || !c.owner.gameObject.activeInHierarchy) coroutines.Remove(c);
                else if (c.frame < Time.frameCount && !Advance(c)) coroutines.Remove(c);
            }
        }

        internal static void Destroy(Object obj, float delay)
        {
            if ((object)obj != null) destroys.Add(new Pending { obj = obj, due = Time.time + delay });
        }

        internal static void DestroyNow(Object obj)
        {
            if ((object)obj == null || obj.destroyed) return;
            GameObject go = obj as GameObject;
            if (go == null)
            {
                Component c = obj as Component;
                if (c == null)
                {
                    obj.destroyed = true;
                    return;
                }
                Behaviour b = c as Behaviour;
                if (b != null && Live(b)) Call(b, "OnDisable");
                if (b != null && b.awoken) Call(b, "OnDestroy");
                c.destroyed = true;
                // A lone Transform passed here is removed from its object like any other
                // component, whereas Unity refuses to destroy a Transform and logs an error.
                c.gameObject.components.Remove(c);
                return;
            }
            if (go.activeInHierarchy && go.inScene) Disable(go);
            foreach (Transform t in go.GetComponentsInChildren<Transform>(true))
            {
                foreach (Component c in t.gameObject.components.ToArray())
                {
                    Behaviour b = c as Behaviour;
                    if (b != null && b.awoken && go.inScene) Call(b, "OnDestroy");
                    c.destroyed = true;
                }
                t.gameObject.destroyed = true;
                objects.Remove(t.gameObject);
            }
            go.transform.SetParentRaw(null);
        }
    }
}
