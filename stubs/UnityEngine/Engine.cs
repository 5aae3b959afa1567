// The engine stand-in's host side (not a Unity API): the scene registry, the frame loop on
// simulated time, the script life cycle (Awake, OnEnable, Start, FixedUpdate, Update), coroutines,
// Invoke timers, deferred Destroy, Instantiate and the settings that a device would give.
// The start (play/) and the tests drive the game through it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        public const double FrameStep = 1.0 / 60.0;
        private const double Epsilon = 1e-6;

        // Settings: what a device and its install would give.
        public static string PrefsPath = Environment.GetEnvironmentVariable("GAME_PREFS") ?? "playerprefs.json";
        public static int ScreenWidth = 1080;
        public static int ScreenHeight = 1920;
        public static float ScreenDpi = 420f;
        public static string AppVersion = "1.0.0";
        public static double SceneLoadSeconds = 1.0;

        // What the game asked of the device, for the host and the tests to read.
        public static readonly List<string> Log = new List<string>();
        public static readonly List<string> Errors = new List<string>();
        public static readonly List<string> OpenedUrls = new List<string>();

        public static int FrameCount { get; private set; }
        public static double Time { get; private set; }
        public static double RealTime { get; private set; }
        public static string ActiveScene { get; private set; }
        public static bool HasQuit { get; private set; }

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static bool quitRequested;
        internal static bool quitCancelled;

        private static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        private static readonly List<Coroutine> running = new List<Coroutine>();
        private static readonly List<InvokeCall> invokes = new List<InvokeCall>();
        private static readonly List<Object> toDestroy = new List<Object>();
        private static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        private static int wakeHold;
        private static string loadingScene;
        private static AsyncOperation loadingOperation;
        private static double loadingStart;
        private static int loadedFrame;

        private sealed class InvokeCall
        {
            public MonoBehaviour target;
            public string method;
            public Action action;
            public double time;
            public int frame;
        }

        // For the stand-ins of outside services: runs an answer on a later frame (at the
        // earliest the next one), after the given simulated seconds.
        internal static void Defer(Action action, double seconds = 0)
        {
            invokes.Add(new InvokeCall { action = action, time = Time + seconds, frame = FrameCount + 1 });
        }

        public static void RegisterScene(string name, Action build)
        {
            scenes[name] = build;
        }

        // Back to a fresh device: no objects, no scenes, time zero, PlayerPrefs read again from
        // PrefsPath.
        public static void Reset()
        {
            foreach (GameObject go in objects.ToArray())
                go.destroyed = true;
            objects.Clear();
            scripts.Clear();
            toStart.Clear();
            Physics2D.colliders.Clear();
            scenes.Clear();
            running.Clear();
            invokes.Clear();
            toDestroy.Clear();
            Log.Clear();
            Errors.Clear();
            OpenedUrls.Clear();
            AndroidJavaObject.StartedActivities.Clear();
            FrameCount = 0;
            Time = 0;
            RealTime = 0;
            ActiveScene = null;
            HasQuit = false;
            quitRequested = false;
            quitCancelled = false;
            loadingScene = null;
            loadingOperation = null;
            wakeHold = 0;
            Input.touches.Clear();
            Input.keys.Clear();
            Physics2D.Reset();
            PlayerPrefs.Load();
            // The outside SDKs' process state goes with the device restart; what they sent to
            // their services (records, the cloud, the game server) stays.
            Mintegral.Restart();
            UnityEngine.Purchasing.IAPButton.IAPButtonStoreManager.Restart();
            UnityEngine.Monetization.Monetization.Restart();
            GooglePlayGames.PlayGamesPlatform.Restart();
            GoogleMobileAds.Api.BannerView.Restart();
            IgaworksUnityAOS.IgaworksUnityPluginAOS.Restart();
            Facebook.Unity.FB.Restart();
            DsHttpsObject.Restart();
        }

        // Builds the named scene at once, as the player does with the first scene at launch.
        public static void LoadFirstScene(string name)
        {
            SwitchScene(name);
        }

        public static void Run(double seconds)
        {
            int frames = (int)Math.Round(seconds / FrameStep);
            for (int i = 0; i < frames && !HasQuit; i++)
                Step();
        }

        // One frame: Start, FixedUpdate, physics contacts, Update, Invoke timers, coroutines, the
        // end of the frame, a finished scene load, then deferred Destroy.
        public static void Step()
        {
            if (HasQuit)
                return;
            FrameCount++;
            Time += FrameStep;
            RealTime += FrameStep;
            AdvanceLoading();
            CallStart();
            // FixedUpdate runs exactly once per frame here, on the 1/60 s frame step, and physics
            // steps with it; Unity calls FixedUpdate on its own fixed timestep (0.02 s by
            // default), which can mean zero or several calls in one frame.
            Broadcast("FixedUpdate");
            Physics2D.Step();
            CallStart();
            Broadcast("Update");
            RunInvokes();
            RunCoroutines(false);
            RunCoroutines(true);
            FinishLoading();
            ProcessDestroy();
            FinishQuit();
        }

        // One finger on the screen at a world position (through the main camera), as the player
        // touches a ball; Touch again moves it, Release lifts it.
        public static void Touch(Vector2 world)
        {
            Vector2 screen = Camera.main ? (Vector2)Camera.main.WorldToScreenPoint(world) : world;
            Input.touches.Clear();
            Input.touches.Add(new UnityEngine.Touch { position = screen });
        }

        public static void Release()
        {
            Input.touches.Clear();
        }

        public static void SetKey(KeyCode key, bool down)
        {
            if (down)
                Input.keys.Add(key);
            else
                Input.keys.Remove(key);
        }

        // The app goes to the background for some seconds and comes back.
        public static void Pause(double seconds)
        {
            // Only OnApplicationPause is sent here; Unity also sends OnApplicationFocus when the
            // app loses and regains focus.
            Broadcast("OnApplicationPause", true);
            RealTime += seconds;
            Broadcast("OnApplicationPause", false);
        }

        public static IEnumerable<GameObject> Objects
        {
            get { return objects.Where(o => !o.destroyed); }
        }

        // The first active component of type T, as FindObjectOfType finds it.
        public static T Find<T>() where T : Component
        {
            return (T)FindObjectOfType(typeof(T));
        }

        public static IEnumerable<T> FindAll<T>() where T : Component
        {
            foreach (GameObject go in objects.ToArray())
            {
                if (!go.activeInHierarchy)
                    continue;
                foreach (Component c in go.components.ToArray())
                {
                    if (c is T t && !c.destroyed)
                        yield return t;
                }
            }
        }

        // Takes an object out of the scene and keeps it as a prefab for Instantiate.
        public static GameObject MakePrefab(GameObject go)
        {
            go.isAsset = true;
            go.transform.parent = null;
            RemoveTree(go);
            return go;
        }

        public static string PathOf(GameObject go)
        {
            Transform parent = go.transform.parent;
            return parent == null ? go.name : PathOf(parent.gameObject) + "/" + go.name;
        }

        internal static void Register(GameObject go)
        {
            objects.Add(go);
        }

        private static void RemoveTree(GameObject go)
        {
            objects.Remove(go);
            foreach (Transform child in go.transform.children)
                RemoveTree(child.gameObject);
        }

        internal static Object FindObjectOfType(Type type)
        {
            foreach (GameObject go in objects)
            {
                if (!go.activeInHierarchy)
                    continue;
                foreach (Component c in go.components)
                {
                    if (type.IsInstanceOfType(c) && !c.destroyed)
                        return c;
                }
            }
            return null;
        }

        internal static MethodInfo FindMethod(Type type, string name)
        {
            if (methods.TryGetValue((type, name), out MethodInfo cached))
                return cached;
            MethodInfo found = null;
            for (Type t = type; t != null && found == null; t = t.BaseType)
                found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(m => m.Name == name);
            methods[(type, name)] = found;
            return found;
        }

        // Calls a message such as Awake or OnApplicationPause(bool) if the script has it; an
        // exception is logged, as Unity does, and the game goes on.
        internal static object Call(MonoBehaviour mb, string message, params object[] args)
        {
            MethodInfo method = FindMethod(mb.GetType(), message);
            if (method == null || method.GetParameters().Length != args.Length)
                return null;
            try
            {
                return method.Invoke(mb, args);
            }
            catch (TargetInvocationException e)
            {
                ReportException(e.InnerException, mb.GetType().Name + "." + message);
                return null;
            }
        }

        public static void ReportException(Exception e, string where)
        {
            Errors.Add(where + ": " + e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace);
        }

        // Every script on an object, in the order they were added; the frame loop walks these.
        internal static readonly List<MonoBehaviour> scripts = new List<MonoBehaviour>();
        internal static int scriptCount;
        private static readonly List<MonoBehaviour> toStart = new List<MonoBehaviour>();

        internal static void Broadcast(string message, params object[] args)
        {
            foreach (MonoBehaviour mb in scripts.ToArray())
            {
                if (!mb.destroyed && FindMethod(mb.GetType(), message) != null && mb.enabled && mb.started && mb.gameObject.activeInHierarchy)
                    Call(mb, message, args);
            }
        }

        // Sends a contact message to the scripts of one object.
        internal static void Send(GameObject go, string message, object arg)
        {
            if (!go || !go.activeInHierarchy)
                return;
            foreach (Component c in go.components.ToArray())
            {
                if (c is MonoBehaviour mb && !mb.destroyed)
                    Call(mb, message, arg);
            }
        }

        private static void CallStart()
        {
            if (toStart.Count == 0)
                return;
            MonoBehaviour[] waiting = toStart.OrderBy(mb => mb.startOrder).ToArray();
            foreach (MonoBehaviour mb in waiting)
            {
                if (mb.destroyed || mb.started)
                    toStart.Remove(mb);
                else if (mb.awoken && mb.enabled && mb.gameObject.activeInHierarchy)
                {
                    toStart.Remove(mb);
                    mb.started = true;
                    if (Call(mb, "Start") is IEnumerator routine)
                        mb.StartCoroutine(routine);
                }
            }
        }

        private static void Wake(MonoBehaviour mb)
        {
            if (!mb.awoken)
            {
                mb.awoken = true;
                toStart.Add(mb);
                Call(mb, "Awake");
            }
            if (mb.enabled && !mb.enableCalled && mb.gameObject.activeInHierarchy)
            {
                mb.enableCalled = true;
                Call(mb, "OnEnable");
            }
        }

        private static void WakeTree(GameObject go)
        {
            if (!go.activeInHierarchy)
                return;
            foreach (Component c in go.components.ToArray())
            {
                if (c is MonoBehaviour mb && !mb.destroyed && go.activeInHierarchy)
                    Wake(mb);
            }
            foreach (Transform child in go.transform.children.ToArray())
                WakeTree(child.gameObject);
        }

        private static void SleepTree(GameObject go)
        {
            foreach (Component c in go.components.ToArray())
            {
                if (c is Collider2D col)
                    Physics2D.Leave(col);
                if (c is MonoBehaviour mb)
                {
                    // Deactivating an object stops its coroutines, as in Unity.
                    mb.StopAllCoroutines();
                    if (mb.enableCalled)
                    {
                        mb.enableCalled = false;
                        Call(mb, "OnDisable");
                    }
                }
            }
            foreach (Transform child in go.transform.children.ToArray())
            {
                if (child.gameObject.activeSelf)
                    SleepTree(child.gameObject);
            }
        }

        internal static void OnActiveChanged(GameObject go, bool isActive)
        {
            if (isActive)
            {
                if (wakeHold == 0)
                    WakeTree(go);
            }
            else
                SleepTree(go);
        }

        internal static void OnEnabledChanged(Behaviour behaviour, bool value)
        {
            if (!value && behaviour is Collider2D col)
                Physics2D.Leave(col);
            if (!(behaviour is MonoBehaviour mb) || wakeHold > 0)
                return;
            if (value)
                Wake(mb);
            else if (mb.enableCalled)
            {
                mb.enableCalled = false;
                Call(mb, "OnDisable");
            }
        }

        internal static void OnComponentAdded(Component c)
        {
            if (c is MonoBehaviour mb && wakeHold == 0 && c.gameObject.activeInHierarchy)
                Wake(mb);
        }

        internal static void StartRoutine(Coroutine co)
        {
            running.Add(co);
            Advance(co);
        }

        // Runs a coroutine to its next yield and works out when it may go on.
        private static void Advance(Coroutine co)
        {
            bool more;
            try
            {
                more = co.routine.MoveNext();
            }
            catch (Exception e)
            {
                ReportException(e, co.owner.GetType().Name + " coroutine");
                more = false;
            }
            if (!more)
            {
                co.Stop();
                return;
            }
            object current = co.routine.Current;
            co.readyFrame = FrameCount + 1;
            co.readyTime = 0;
            co.realtime = false;
            co.endOfFrame = false;
            co.waitingOn = null;
            // A yielded IEnumerator is not run as a nested coroutine here, unlike Unity, which
            // runs it to its end before the outer coroutine goes on; it falls through to the
            // default one-frame wait, and the inner iterator never advances.
            switch (current)
            {
                case WaitForSeconds wait:
                    co.readyTime = Time + wait.seconds;
                    break;
                case WaitForSecondsRealtime wait:
                    co.readyTime = RealTime + wait.seconds;
                    co.realtime = true;
                    break;
                case WaitForEndOfFrame _:
                    co.endOfFrame = true;
                    co.readyFrame = FrameCount;
                    break;
                case Coroutine _:
                case AsyncOperation _:
                case CustomYieldInstruction _:
                    co.waitingOn = current;
                    break;
            }
        }

        private static bool IsReady(Coroutine co, bool endOfFrame)
        {
            if (co.done || co.endOfFrame != endOfFrame || FrameCount < co.readyFrame)
                return false;
            if (co.endOfFrame && co.readyFrame < FrameCount)
                return false;
            switch (co.waitingOn)
            {
                case Coroutine other:
                    return other.done;
                case AsyncOperation op:
                    return op.isDone;
                case CustomYieldInstruction custom:
                    return !custom.keepWaiting;
            }
            return (co.realtime ? RealTime : Time) >= co.readyTime - Epsilon;
        }

        private static void RunCoroutines(bool endOfFrame)
        {
            foreach (Coroutine co in running.ToArray())
            {
                if (co.done)
                    continue;
                if (endOfFrame && co.endOfFrame && co.readyFrame < FrameCount)
                    co.readyFrame = FrameCount;
                if (IsReady(co, endOfFrame))
                    Advance(co);
            }
            running.RemoveAll(co => co.done);
        }

        internal static void AddInvoke(MonoBehaviour target, string method, float delay)
        {
            invokes.Add(new InvokeCall { target = target, method = method, time = Time + delay });
        }

        private static void RunInvokes()
        {
            foreach (InvokeCall call in invokes.ToArray())
            {
                if (Time < call.time - Epsilon || FrameCount < call.frame)
                    continue;
                invokes.Remove(call);
                if (call.action != null)
                {
                    try
                    {
                        call.action();
                    }
                    catch (Exception e)
                    {
                        ReportException(e, "deferred answer");
                    }
                }
                else if (call.target)
                    Call(call.target, call.method);
            }
        }

        internal static AsyncOperation LoadSceneAsync(string name)
        {
            if (!scenes.ContainsKey(name))
            {
                Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings");
                return null;
            }
            loadingScene = name;
            loadingOperation = new AsyncOperation();
            loadingStart = Time;
            loadedFrame = -1;
            return loadingOperation;
        }

        // A scene loads for SceneLoadSeconds up to progress 0.9, then is switched to on the next
        // frame.
        private static void AdvanceLoading()
        {
            if (loadingOperation == null || loadedFrame >= 0)
                return;
            double share = SceneLoadSeconds <= 0 ? 1 : (Time - loadingStart) / SceneLoadSeconds;
            loadingOperation.progress = (float)Math.Min(0.9, 0.9 * share);
            if (share >= 1 - Epsilon)
                loadedFrame = FrameCount;
        }

        private static void FinishLoading()
        {
            if (loadingOperation == null || loadedFrame < 0 || loadedFrame >= FrameCount)
                return;
            AsyncOperation op = loadingOperation;
            string name = loadingScene;
            loadingOperation = null;
            loadingScene = null;
            SwitchScene(name);
            op.progress = 1f;
            op.isDone = true;
        }

        private static void SwitchScene(string name)
        {
            foreach (GameObject go in objects.ToArray())
            {
                if (go.transform.parent == null && !go.persistent && !go.destroyed)
                    DestroyNow(go);
            }
            ActiveScene = name;
            int first = objects.Count;
            wakeHold++;
            try
            {
                scenes[name]();
            }
            finally
            {
                wakeHold--;
            }
            foreach (GameObject go in objects.Skip(first).ToArray())
            {
                if (go.transform.parent == null)
                    WakeTree(go);
            }
        }

        internal static void Destroy(Object obj)
        {
            if (obj && !toDestroy.Contains(obj))
                toDestroy.Add(obj);
        }

        internal static void DestroyImmediate(Object obj)
        {
            if (obj is GameObject go)
                DestroyNow(go);
            else if (obj is Component c && obj)
            {
                DestroyComponent(c);
                c.gameObject.components.Remove(c);
            }
        }

        private static void ProcessDestroy()
        {
            while (toDestroy.Count > 0)
            {
                Object obj = toDestroy[0];
                toDestroy.RemoveAt(0);
                if (obj is GameObject go)
                    DestroyNow(go);
                else if (obj is Component c && obj)
                {
                    DestroyComponent(c);
                    c.gameObject.components.Remove(c);
                }
            }
        }

        private static void DestroyNow(GameObject go)
        {
            if (go.destroyed)
                return;
            if (go.activeInHierarchy)
                SleepTree(go);
            foreach (Transform child in go.transform.children.ToArray())
                DestroyNow(child.gameObject);
            foreach (Component c in go.components.ToArray())
                DestroyComponent(c);
            if (go.transform.parent != null)
                go.transform.parent.children.Remove(go.transform);
            go.destroyed = true;
            objects.Remove(go);
        }

        private static void DestroyComponent(Component c)
        {
            if (c is MonoBehaviour mb)
            {
                scripts.Remove(mb);
                mb.StopAllCoroutines();
                if (mb.awoken)
                    Call(mb, "OnDestroy");
                invokes.RemoveAll(i => i.action == null && i.target == mb);
            }
            c.destroyed = true;
            if (c is Collider2D col)
                Physics2D.colliders.Remove(col);
        }

        private static void FinishQuit()
        {
            if (!quitRequested)
                return;
            quitRequested = false;
            quitCancelled = false;
            Broadcast("OnApplicationQuit");
            if (!quitCancelled)
            {
                PlayerPrefs.Save();
                HasQuit = true;
            }
        }

        // Instantiate clones a hierarchy with its components; references inside the copy point
        // at the copy, as Unity does for prefabs. Scripts keep their serialized fields only.
        internal static Object Instantiate(Object original)
        {
            GameObject source = original as GameObject ?? ((Component)original).gameObject;
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            wakeHold++;
            GameObject clone;
            try
            {
                clone = CloneTree(source, null, map);
                clone.transform.localPosition = source.transform.position;
                clone.transform.localRotation = source.transform.rotation;
                clone.transform.localScale = source.transform.lossyScale;
                clone.name = source.name + "(Clone)";
                foreach (KeyValuePair<Object, Object> pair in map.ToArray())
                {
                    if (pair.Key is Component from && !(from is Transform))
                        CopyFields(from, (Component)pair.Value, map);
                }
            }
            finally
            {
                wakeHold--;
            }
            WakeTree(clone);
            return map[original];
        }

        private static GameObject CloneTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
        {
            GameObject go = new GameObject(source.name);
            go.layer = source.layer;
            if (source.transform is RectTransform rect)
                ((RectTransform)go.AddComponent(typeof(RectTransform))).sizeDelta = rect.sizeDelta;
            go.transform.localPosition = source.transform.localPosition;
            go.transform.localRotation = source.transform.localRotation;
            go.transform.localScale = source.transform.localScale;
            if (parent != null)
            {
                Vector3 local = go.transform.localPosition;
                Quaternion localRotation = go.transform.localRotation;
                Vector3 localScale = go.transform.localScale;
                go.transform.SetParent(parent);
                go.transform.localPosition = local;
                go.transform.localRotation = localRotation;
                go.transform.localScale = localScale;
            }
            map[source] = go;
            map[source.transform] = go.transform;
            foreach (Component c in source.components.Skip(1))
            {
                Component copy = (Component)Activator.CreateInstance(c.GetType(), true);
                go.Attach(copy);
                map[c] = copy;
            }
            foreach (Transform child in source.transform.children)
                CloneTree(child.gameObject, go.transform, map);
            if (!source.activeSelf)
                go.SetActive(false);
            return go;
        }

        private static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
        {
            if (from is Behaviour b)
                ((Behaviour)to).enabled = b.enabled;
            bool engineType = from.GetType().Assembly == typeof(Engine).Assembly;
            for (Type t = from.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (engineType || IsSerialized(f))
                        f.SetValue(to, CopyValue(f.GetValue(from), map));
                }
            }
        }

        public static bool IsSerialized(FieldInfo f)
        {
            if (f.IsStatic || f.IsInitOnly || f.IsLiteral || f.IsDefined(typeof(NonSerializedAttribute)))
                return false;
            return f.IsPublic || f.GetCustomAttribute<SerializeField>() != null;
        }

        private static object CopyValue(object value, Dictionary<Object, Object> map)
        {
            switch (value)
            {
                case Object o:
                    return map.TryGetValue(o, out Object mapped) ? mapped : o;
                case Array array:
                    Array copy = (Array)array.Clone();
                    for (int i = 0; i < copy.Length; i++)
                        copy.SetValue(CopyValue(copy.GetValue(i), map), i);
                    return copy;
                case IList list when value.GetType().IsGenericType:
                    IList newList = (IList)Activator.CreateInstance(value.GetType());
                    foreach (object item in list)
                        newList.Add(CopyValue(item, map));
                    return newList;
            }
            // Any other object is shared by reference between original and clone, such as an
            // instance of a serializable class or a Dictionary in a public field; Unity
            // deep-copies serializable classes and leaves types it doesn't serialize, such as
            // Dictionary, at the clone's own initial value.
            return value;
        }
    }
}
