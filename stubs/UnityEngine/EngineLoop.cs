// Stand-in for the Unity engine's player loop: the host's part of the engine. It keeps the scene's
// objects, sends the scripts' messages by reflection, runs invokes, coroutines, the fixed step with
// the 2D physics, destroys and scene loads, and takes the host's input, pauses and quits.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>State of a stand-in that belongs to one world: EngineLoop.Reset starts it afresh.</summary>
    internal static class PerWorld<T> where T : class, new()
    {
        static T _value;
        static int _world = -1;

        public static T Value
        {
            get
            {
                if (_world != EngineLoop.world) { _value = new T(); _world = EngineLoop.world; }
                return _value;
            }
        }
    }

    public static class EngineLoop
    {
        class InvokeEntry
        {
            public MonoBehaviour owner;
            public string method;
            public float time;
            public float repeat;
        }

        internal static int assetScopes;
        internal static int world;
        static readonly List<GameObject> _objects = new List<GameObject>();
        static readonly List<Object> _pendingDestroy = new List<Object>();
        static readonly List<InvokeEntry> _invokes = new List<InvokeEntry>();
        static readonly List<Coroutine> _coroutines = new List<Coroutine>();
        static readonly Dictionary<string, Action> _scenes = new Dictionary<string, Action>();
        static readonly Dictionary<(Type, string, Type), MethodInfo> _methods = new Dictionary<(Type, string, Type), MethodInfo>();
        static string _pendingScene;
        static float _fixedAccumulator;
        static GameObject _mouseTarget;

        /// <summary>The name of the last scene loaded.</summary>
        public static string LoadedScene { get; private set; } = "";

        /// <summary>Set when the game called Application.Quit: the host stops stepping.</summary>
        public static bool QuitRequested { get; private set; }

        /// <summary>Exceptions that scripts threw from the engine's messages, logged as Unity logs them.</summary>
        public static readonly List<Exception> Exceptions = new List<Exception>();

        /// <summary>Registers what loading the named scene creates, as the scene file would.</summary>
        public static void RegisterScene(string name, Action build) { _scenes[name] = build; }

        /// <summary>Objects created while the scope is open are assets (prefabs): they get no messages.</summary>
        public static IDisposable AssetScope()
        {
            assetScopes++;
            return new ScopeEnd();
        }

        class ScopeEnd : IDisposable
        {
            bool _done;
            public void Dispose() { if (!_done) assetScopes--; _done = true; }
        }

        /// <summary>An empty world: no objects, timers, scenes or input, time at 0, PlayerPrefs reloaded.</summary>
        public static void Reset()
        {
            foreach (GameObject go in _objects.ToArray())
                if (!go.destroyed && go.transform.parent == null) DestroyNow(go);
            _objects.Clear();
            world++;
            _pendingDestroy.Clear();
            _invokes.Clear();
            _coroutines.Clear();
            _scenes.Clear();
            Exceptions.Clear();
            _pendingScene = null;
            _fixedAccumulator = 0;
            _mouseTarget = null;
            assetScopes = 0;
            LoadedScene = "";
            QuitRequested = false;
            Time.Reset();
            Input.Reset();
            Application.platform = RuntimePlatform.WindowsEditor;
            PlayerPrefs.Reload();
            Resources.Clear();
            Physics2D.Clear();
        }

        /// <summary>The length of a frame that Run and Step take: a 60th of a second.</summary>
        const float FrameLength = 1f / 60f;

        /// <summary>Runs frames of FrameLength for the given number of seconds.</summary>
        public static void Run(float seconds)
        {
            int frames = Math.Max(1, (int)Math.Round(seconds / FrameLength));
            for (int i = 0; i < frames && !QuitRequested; i++) Step();
        }

        /// <summary>One frame: starts, fixed steps with physics, input, Update, invokes, coroutines,
        /// LateUpdate, then destroys and a pending scene load.</summary>
        public static void Step(float deltaTime = FrameLength)
        {
            Time.BeginFrame(deltaTime);
            RunStarts();
            _fixedAccumulator += Time.deltaTime;
            while (_fixedAccumulator >= Time.fixedDeltaTime && Time.fixedDeltaTime > 0)
            {
                _fixedAccumulator -= Time.fixedDeltaTime;
                Time.inFixedStep = true;
                RunStarts();
                Broadcast("FixedUpdate", true);
                Physics2D.Simulate(Time.fixedDeltaTime);
                Time.inFixedStep = false;
            }
            MouseEvents();
            RunStarts();
            Broadcast("Update", true);
            RunInvokes();
            RunCoroutines(false);
            Broadcast("LateUpdate", true);
            RunCoroutines(true);
            Input.EndFrame();
            ProcessDestroys();
            if (_pendingScene != null) LoadPendingScene();
        }

        /// <summary>The host pauses or resumes the application: OnApplicationPause(paused) to every script.</summary>
        public static void Pause(bool paused) { Broadcast("OnApplicationPause", false, paused); }

        internal static void Quit()
        {
            // Only OnApplicationQuit is sent here; Unity then also disables and destroys every
            // object, which sends OnDisable and OnDestroy.
            Broadcast("OnApplicationQuit", false);
            PlayerPrefs.Save();
            QuitRequested = true;
        }

        internal static void LoadScene(string name) { _pendingScene = name; }

        static void LoadPendingScene()
        {
            string name = _pendingScene;
            _pendingScene = null;
            foreach (GameObject go in _objects.ToArray())
                if (go.transform.parent == null && !go.keptOnLoad && !go.destroyed) DestroyNow(go);
            LoadedScene = name;
            Console.WriteLine("Loaded scene " + name);
            // An unregistered name still clears the scene and becomes LoadedScene here, while
            // Unity logs an error for a scene that is not in the build and keeps the current one.
            if (_scenes.TryGetValue(name, out Action build)) build();
        }

        internal static void Register(GameObject go) { _objects.Add(go); }

        internal static IEnumerable<GameObject> SceneObjects()
        {
            return _objects.Where(go => !go.destroyed && !go.building).ToArray();
        }

        static IEnumerable<MonoBehaviour> LiveScripts()
        {
            return _objects.Where(go => go.Live).SelectMany(go => go.components.OfType<MonoBehaviour>()).ToArray();
        }

        static void RunStarts()
        {
            foreach (MonoBehaviour mb in LiveScripts())
                if (mb.awoken && !mb.started && mb.enabled && !mb.destroyed && mb.gameObject.Live)
                {
                    mb.started = true;
                    Call(mb, "Start", null, false);
                }
        }

        static void Broadcast(string message, bool startedOnly, object arg = null)
        {
            foreach (MonoBehaviour mb in LiveScripts())
                if (!mb.destroyed && mb.gameObject.Live && (!startedOnly || mb.started && mb.enabled))
                    Call(mb, message, arg, arg != null);
        }

        static void MouseEvents()
        {
            if (Input.mouseDownThisFrame)
            {
                _mouseTarget = Physics2D.ColliderAt(Camera.ScreenToWorld(Input.mousePosition))?.gameObject;
                _mouseTarget?.SendMessage("OnMouseDown", null, SendMessageOptions.DontRequireReceiver);
            }
            else if (Input.GetMouseButton(0) && _mouseTarget != null && _mouseTarget.Live)
                _mouseTarget.SendMessage("OnMouseDrag", null, SendMessageOptions.DontRequireReceiver);
            // Only down, drag and up reach scripts here; Unity also sends OnMouseEnter,
            // OnMouseOver, OnMouseExit and OnMouseUpAsButton.
            if (Input.mouseUpThisFrame && _mouseTarget != null)
            {
                if (_mouseTarget.Live) _mouseTarget.SendMessage("OnMouseUp", null, SendMessageOptions.DontRequireReceiver);
                _mouseTarget = null;
            }
        }

        internal static void WakeComponent(Component c)
        {
            if (!(c is MonoBehaviour mb)) return;
            if (!mb.awoken)
            {
                mb.awoken = true;
                Call(mb, "Awake", null, false);
            }
            if (mb.enabledValue && mb.gameObject.Live && !mb.destroyed) Call(mb, "OnEnable", null, false);
        }

        internal static void EnabledChanged(Behaviour b)
        {
            if (!(b is MonoBehaviour mb)) return;
            if (mb.enabledValue) WakeComponent(mb);
            else Call(mb, "OnDisable", null, false);
        }

        /// <summary>Sends OnDisable to the live scripts of an object and its children, and stops their coroutines.</summary>
        internal static void Deactivating(GameObject go)
        {
            if (!go.Live) return;
            foreach (Component c in go.components.ToArray())
                if (c is MonoBehaviour mb)
                {
                    _coroutines.RemoveAll(co => co.owner == mb);
                    if (mb.awoken && mb.enabledValue) Call(mb, "OnDisable", null, false);
                }
                else if (c is Rigidbody2D body) body.LeaveSimulation();
            foreach (Transform child in go.transform.children.ToArray()) Deactivating(child.gameObject);
        }

        internal static void Destroy(Object obj)
        {
            if (obj == null || _pendingDestroy.Contains(obj)) return;
            _pendingDestroy.Add(obj);
        }

        static void ProcessDestroys()
        {
            while (_pendingDestroy.Count > 0)
            {
                Object obj = _pendingDestroy[0];
                _pendingDestroy.RemoveAt(0);
                if (obj.destroyed) continue;
                // A Transform is skipped here without any message; Unity refuses to destroy one
                // and logs an error.
                if (obj is GameObject go) DestroyNow(go);
                else if (obj is Component c && !(c is Transform)) DestroyComponent(c);
                else if (!(obj is Component)) obj.destroyed = true;
            }
        }

        static void DestroyNow(GameObject go)
        {
            Deactivating(go);
            MarkDestroyed(go);
            go.transform.parent?.children.Remove(go.transform);
            _objects.RemoveAll(o => o.destroyed);
        }

        static void MarkDestroyed(GameObject go)
        {
            foreach (Transform child in go.transform.children.ToArray()) MarkDestroyed(child.gameObject);
            foreach (Component c in go.components.ToArray())
            {
                if (c is MonoBehaviour mb && mb.awoken) Call(mb, "OnDestroy", null, false);
                c.destroyed = true;
            }
            go.destroyed = true;
            _invokes.RemoveAll(i => i.owner.gameObject == go);
            _coroutines.RemoveAll(co => co.owner.gameObject == go);
        }

        static void DestroyComponent(Component c)
        {
            if (c is MonoBehaviour mb)
            {
                if (mb.gameObject.Live && mb.awoken && mb.enabledValue) Call(mb, "OnDisable", null, false);
                if (mb.awoken) Call(mb, "OnDestroy", null, false);
                _invokes.RemoveAll(i => i.owner == mb);
                _coroutines.RemoveAll(co => co.owner == mb);
            }
            c.destroyed = true;
            c.gameObject.RemoveComponent(c);
        }

        internal static void AddInvoke(MonoBehaviour owner, string method, float time, float repeat)
        {
            _invokes.Add(new InvokeEntry { owner = owner, method = method, time = Time.time + time, repeat = repeat });
        }

        internal static void CancelInvoke(MonoBehaviour owner, string method)
        {
            _invokes.RemoveAll(i => i.owner == owner && (method == null || i.method == method));
        }

        static void RunInvokes()
        {
            foreach (InvokeEntry entry in _invokes.Where(i => i.time <= Time.time).OrderBy(i => i.time).ToArray())
            {
                if (!_invokes.Contains(entry)) continue;
                if (entry.owner.destroyed) { _invokes.Remove(entry); continue; }
                if (entry.repeat > 0) entry.time += entry.repeat;
                else _invokes.Remove(entry);
                if (!Call(entry.owner, entry.method, null, false))
                    Debug.LogError("Trying to Invoke method: " + entry.owner.GetType().Name + "." + entry.method + " couldn't be called.");
            }
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, System.Collections.IEnumerator routine)
        {
            // There is no check for an inactive object here; Unity logs an error and starts no
            // coroutine on an inactive GameObject.
            var co = new Coroutine(owner, routine);
            _coroutines.Add(co);
            Advance(co);
            return co;
        }

        internal static void StopCoroutines(MonoBehaviour owner, System.Collections.IEnumerator routine)
        {
            foreach (Coroutine co in _coroutines.Where(c => c.owner == owner && (routine == null || c.routine == routine)).ToArray())
            {
                co.done = true;
                _coroutines.Remove(co);
            }
        }

        static void RunCoroutines(bool endOfFrame)
        {
            foreach (Coroutine co in _coroutines.ToArray())
            {
                if (co.done || !_coroutines.Contains(co)) continue;
                if (co.owner.destroyed) { _coroutines.Remove(co); continue; }
                if (co.atEndOfFrame != endOfFrame) continue;
                if (co.waitingFor != null ? co.waitingFor.done : Time.frameCount >= co.resumeFrame && Time.time >= co.resumeTime)
                    Advance(co);
            }
        }

        static void Advance(Coroutine co)
        {
            co.atEndOfFrame = false;
            co.waitingFor = null;
            while (co.stack.Count > 0)
            {
                System.Collections.IEnumerator top = co.stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception e) { LogException(e); more = false; co.stack.Clear(); break; }
                if (!more) { co.stack.Pop(); continue; }
                object current = top.Current;
                co.resumeFrame = Time.frameCount + 1;
                co.resumeTime = 0;
                if (current is WaitForSeconds wait) co.resumeTime = Time.time + wait.seconds;
                else if (current is WaitForEndOfFrame) { co.atEndOfFrame = true; co.resumeFrame = Time.frameCount; }
                else if (current is Coroutine other) co.waitingFor = other;
                else if (current is System.Collections.IEnumerator nested) { co.stack.Push(nested); continue; }
                return;
            }
            co.done = true;
            _coroutines.Remove(co);
        }

        /// <summary>Calls a script's message by name, at any access level, the most derived declaration
        /// winning. Returns false when the script has no such method.</summary>
        internal static bool Call(Component target, string name, object arg, bool hasArg)
        {
            MethodInfo method = FindMethod(target.GetType(), name, hasArg && arg != null ? arg.GetType() : null);
            if (method == null) return false;
            ParameterInfo[] ps = method.GetParameters();
            object[] args = null;
            if (ps.Length == 1)
            {
                Type p = ps[0].ParameterType;
                if (!hasArg) { Debug.LogError("Failed to call function " + name + " of class " + target.GetType().Name + ". Calling function " + name + " with no parameters but the function requires 1."); return true; }
                args = new[] { arg == null || p.IsInstanceOfType(arg) ? arg : p.IsEnum ? Enum.ToObject(p, arg) : Convert.ChangeType(arg, p) };
            }
            // The return value is dropped, so a message written as a coroutine, such as
            // IEnumerator Start, never runs its body here; Unity starts it as a coroutine.
            try { method.Invoke(target, args); }
            catch (TargetInvocationException e) { LogException(e.InnerException); }
            return true;
        }

        static MethodInfo FindMethod(Type type, string name, Type argType)
        {
            var key = (type, name, argType);
            if (_methods.TryGetValue(key, out MethodInfo found)) return found;
            for (Type t = type; t != null && found == null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                var candidates = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .Where(m => m.Name == name && m.GetParameters().Length <= 1).ToArray();
                if (candidates.Length == 0) continue;
                found = argType == null
                    ? candidates.OrderBy(m => m.GetParameters().Length).First()
                    : candidates.FirstOrDefault(m => m.GetParameters().Length == 1 && m.GetParameters()[0].ParameterType.IsAssignableFrom(argType))
                      ?? candidates.OrderByDescending(m => m.GetParameters().Length).First();
            }
            _methods[key] = found;
            return found;
        }

        internal static void LogException(Exception e)
        {
            Exceptions.Add(e);
            Console.WriteLine(e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace);
        }
    }
}
