// Not a Unity class: the small engine loop behind the Unity stand-in. The host registers scenes and
// prefabs here, presses GUI labels and steps frames; each frame runs Start, Update, due Invokes and
// coroutines, LateUpdate, OnGUI, end-of-frame coroutines, due destroys and a requested scene load.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        public const float FrameTime = 1f / 60f;

        internal class Invocation
        {
            public MonoBehaviour target;
            public string method;
            public double due;
            public float repeat;
        }

        private class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator body;
            public bool endOfFrame;
            public int frame;
        }

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Invocation> invokes = new List<Invocation>();
        internal static readonly Dictionary<string, object> prefs = new Dictionary<string, object>();
        private static readonly List<Routine> routines = new List<Routine>();
        private static readonly List<KeyValuePair<Object, double>> destroys = new List<KeyValuePair<Object, double>>();
        private static readonly List<List<MonoBehaviour>> buildScopes = new List<List<MonoBehaviour>>();
        private static readonly Dictionary<int, Action> scenes = new Dictionary<int, Action>();
        private static readonly Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();
        private static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();

        internal static double time;
        internal static double sinceLevelLoad;
        internal static float deltaTime;
        internal static int frameCount;
        internal static int sceneRequest = -1;
        internal static bool inGui;
        internal static string pressedLabel;

        /// <summary>Every live object in the scene, in creation order, active or not.</summary>
        public static IReadOnlyList<GameObject> Objects { get { return objects; } }

        /// <summary>Every saved PlayerPrefs value.</summary>
        public static IReadOnlyDictionary<string, object> Prefs { get { return prefs; } }

        public static void RegisterScene(int buildIndex, Action builder)
        {
            scenes[buildIndex] = builder;
        }

        public static void RegisterPrefab(string path, Func<GameObject> builder)
        {
            prefabs[path] = new GameObject(path.Substring(path.LastIndexOf('/') + 1), builder);
        }

        /// <summary>The next OnGUI pass sees GUI.Button with this label as clicked.</summary>
        public static void PressButton(string label)
        {
            pressedLabel = label;
        }

        public static void Run(float seconds)
        {
            int frames = (int)Math.Round(seconds / FrameTime);
            for (int i = 0; i < frames; i++) { Step(); }
        }

        public static void Step()
        {
            frameCount++;
            // Every frame advances a fixed sixtieth of a second scaled by timeScale, unlike Unity,
            // where deltaTime follows the real time each frame took, so Run(1f) is always exactly
            // Round(1 / (1/60)) = 60 Steps.
            deltaTime = FrameTime * Time.timeScale;
            time += deltaTime;
            sinceLevelLoad += deltaTime;

            RunStarts();
            Broadcast("Update");
            RunInvokes();
            RunRoutines(false);
            Broadcast("LateUpdate");
            inGui = true;
            Broadcast("OnGUI");
            inGui = false;
            pressedLabel = null;
            RunRoutines(true);
            RunDestroys();
            if (sceneRequest >= 0)
            {
                int scene = sceneRequest;
                sceneRequest = -1;
                LoadScene(scene);
            }
        }

        /// <summary>Destroys every object not kept by DontDestroyOnLoad and builds the scene at once.</summary>
        public static void LoadScene(int buildIndex)
        {
            // Root objects are destroyed before the build index is checked, so an index with no
            // registered scene still empties the scene, while Unity logs its error for an index
            // not in the build and keeps the loaded scene.
            foreach (GameObject go in objects.ToArray())
            {
                if (go.transform.parent == null && !go.kept) { DestroyNow(go); }
            }
            sinceLevelLoad = 0;
            if (!scenes.TryGetValue(buildIndex, out Action builder))
            {
                Debug.LogError("Scene with build index " + buildIndex + " is not in the build");
                return;
            }
            Build(() => { builder(); return null; });
        }

        internal static GameObject LoadPrefab(string path)
        {
            prefabs.TryGetValue(path, out GameObject prefab);
            return prefab;
        }

        internal static Object Instantiate(Object original, Action<Transform> place)
        {
            GameObject asset = original as GameObject;
            if (asset == null) { throw new ArgumentException("The Object you want to instantiate is null."); }
            return Build(() =>
            {
                GameObject clone = asset.prefab();
                clone.name = asset.name;
                place?.Invoke(clone.transform);
                return clone;
            });
        }

        // What a builder makes wakes after the whole builder has run.
        private static GameObject Build(Func<GameObject> builder)
        {
            List<MonoBehaviour> scope = new List<MonoBehaviour>();
            buildScopes.Add(scope);
            GameObject root;
            try
            {
                root = builder();
            }
            finally
            {
                buildScopes.Remove(scope);
            }
            foreach (MonoBehaviour mb in scope) { Wake(mb); }
            return root;
        }

        internal static void Added(Component component)
        {
            if (!(component is MonoBehaviour mb)) { return; }
            if (buildScopes.Count > 0) { buildScopes[buildScopes.Count - 1].Add(mb); }
            else { Wake(mb); }
        }

        internal static void WakeTree(GameObject go)
        {
            if (buildScopes.Count > 0 || !go.activeInHierarchy) { return; }
            foreach (Component c in go.components.ToArray())
            {
                if (c is MonoBehaviour mb) { Wake(mb); }
            }
            foreach (Transform child in go.transform.children.ToArray()) { WakeTree(child.gameObject); }
        }

        private static void Wake(MonoBehaviour mb)
        {
            if (mb.awoken || mb.destroyed || !mb.gameObject.activeInHierarchy) { return; }
            mb.awoken = true;
            Call(mb, "Awake");
        }

        private static IEnumerable<MonoBehaviour> Live()
        {
            foreach (GameObject go in objects.ToArray())
            {
                foreach (Component c in go.components.ToArray())
                {
                    if (c is MonoBehaviour mb && !mb.destroyed && mb.enabled && go.activeInHierarchy) { yield return mb; }
                }
            }
        }

        private static void RunStarts()
        {
            bool any = true;
            while (any)
            {
                any = false;
                foreach (MonoBehaviour mb in Live().ToArray())
                {
                    if (!mb.awoken || mb.started || mb.destroyed) { continue; }
                    mb.started = true;
                    any = true;
                    if (Call(mb, "Start") is IEnumerator routine) { mb.StartCoroutine(routine); }
                }
            }
        }

        private static void Broadcast(string method)
        {
            foreach (MonoBehaviour mb in Live().ToArray())
            {
                if (mb.started && !mb.destroyed && mb.enabled && mb.gameObject.activeInHierarchy) { Call(mb, method); }
            }
        }

        internal static void AddInvoke(MonoBehaviour target, string method, float delay, float repeat)
        {
            invokes.Add(new Invocation { target = target, method = method, due = time + delay, repeat = repeat });
        }

        private static void RunInvokes()
        {
            foreach (Invocation invocation in invokes.OrderBy(i => i.due).ToArray())
            {
                if (!invokes.Contains(invocation)) { continue; }
                if (invocation.target.destroyed)
                {
                    invokes.Remove(invocation);
                    continue;
                }
                if (invocation.due > time + 1e-6) { continue; }
                if (invocation.repeat > 0f) { invocation.due += invocation.repeat; }
                else { invokes.Remove(invocation); }
                if (Method(invocation.target.GetType(), invocation.method, 0) == null)
                {
                    Debug.LogError("Trying to Invoke method: " + invocation.target.GetType().Name + "." + invocation.method + " couldn't be called.");
                    continue;
                }
                Call(invocation.target, invocation.method);
            }
        }

        internal static void StartRoutine(MonoBehaviour owner, IEnumerator body)
        {
            Advance(new Routine { owner = owner, body = body });
        }

        private static void Advance(Routine routine)
        {
            try
            {
                if (!routine.body.MoveNext()) { return; }
            }
            catch (Exception e)
            {
                LogException(e);
                return;
            }
            // Only WaitForEndOfFrame is told apart: any other yielded value, WaitForSeconds
            // included, resumes in the next frame's coroutine pass, unlike Unity, which holds a
            // WaitForSeconds until its time has passed and a yielded nested coroutine until it
            // ends.
            routine.endOfFrame = routine.body.Current is WaitForEndOfFrame;
            routine.frame = frameCount;
            routines.Add(routine);
        }

        private static void RunRoutines(bool endOfFrame)
        {
            foreach (Routine routine in routines.ToArray())
            {
                if (routine.endOfFrame != endOfFrame || (!endOfFrame && routine.frame >= frameCount)) { continue; }
                routines.Remove(routine);
                if (!routine.owner.destroyed && routine.owner.gameObject.activeInHierarchy) { Advance(routine); }
            }
        }

        internal static void RequestDestroy(Object obj, float delay)
        {
            destroys.Add(new KeyValuePair<Object, double>(obj, time + delay));
        }

        private static void RunDestroys()
        {
            foreach (KeyValuePair<Object, double> entry in destroys.ToArray())
            {
                if (entry.Value > time + 1e-6) { continue; }
                destroys.Remove(entry);
                if (entry.Key is GameObject go) { DestroyNow(go); }
                else { DestroyNow((Component)entry.Key); }
            }
        }

        private static void DestroyNow(GameObject go)
        {
            if (go.destroyed) { return; }
            foreach (Transform child in go.transform.children.ToArray()) { DestroyNow(child.gameObject); }
            foreach (Component c in go.components.ToArray()) { DestroyNow(c); }
            go.destroyed = true;
            objects.Remove(go);
            go.transform.parent = null;
        }

        private static void DestroyNow(Component c)
        {
            if (c.destroyed) { return; }
            if (c is MonoBehaviour mb && mb.awoken) { Call(mb, "OnDestroy"); }
            c.destroyed = true;
            if (!(c is Transform)) { c.gameObject.components.Remove(c); }
        }

        // Unity finds a message's method by name, public or not, on the class or a base class.
        private static MethodInfo Method(Type type, string name, int maxParameters)
        {
            string key = type.FullName + "." + name + "/" + maxParameters;
            if (methods.TryGetValue(key, out MethodInfo found)) { return found; }
            for (Type t = type; found == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(m => m.Name == name && m.GetParameters().Length <= maxParameters);
            }
            methods[key] = found;
            return found;
        }

        private static object Call(MonoBehaviour target, string name)
        {
            MethodInfo method = Method(target.GetType(), name, 0);
            return method == null ? null : Invoke(target, method, null);
        }

        internal static bool CallMessage(Component target, string name, object value)
        {
            MethodInfo method = Method(target.GetType(), name, 1);
            if (method == null) { return false; }
            ParameterInfo[] parameters = method.GetParameters();
            object[] args = null;
            if (parameters.Length == 1)
            {
                Type type = parameters[0].ParameterType;
                args = new[] { value ?? (type.IsValueType ? Activator.CreateInstance(type) : null) };
            }
            Invoke(target, method, args);
            return true;
        }

        // As in Unity, an exception in a script is logged and the frame goes on.
        private static object Invoke(object target, MethodInfo method, object[] args)
        {
            try
            {
                return method.Invoke(target, args);
            }
            catch (TargetInvocationException e)
            {
                LogException(e.InnerException);
                return null;
            }
        }

        private static void LogException(Exception e)
        {
            MethodBase site = e.TargetSite;
            Debug.LogError(e.GetType().Name + ": " + e.Message + (site == null ? "" : " (at " + site.DeclaringType?.Name + "." + site.Name + ")"));
        }
    }
}
