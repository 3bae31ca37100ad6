// Stand-in for the Unity engine's GameObject: its components, activation (which sends Awake,
// OnEnable and OnDisable), lookups by name and type, and SendMessage by reflection.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum SendMessageOptions { RequireReceiver = 0, DontRequireReceiver = 1 }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool activeSelfValue = true;
        internal bool keptOnLoad;
        internal bool isAsset;
        internal bool building;
        Transform _transform;

        public GameObject() : this("New Game Object") { }

        public GameObject(string name) : this(name, true) { }

        internal GameObject(string name, bool live)
        {
            this.name = name;
            building = !live;
            isAsset = EngineLoop.assetScopes > 0;
            _transform = new Transform();
            Attach(_transform);
            if (!isAsset) EngineLoop.Register(this);
        }

        public Transform transform { get { return _transform; } }
        /// <summary>
        /// Any string is accepted as a tag in this stub, whereas Unity throws when the tag is not
        /// defined in the project's tag list.
        /// </summary>
        public string tag { get; set; } = "Untagged";
        public bool activeSelf { get { return activeSelfValue; } }

        public bool activeInHierarchy
        {
            get
            {
                for (Transform t = _transform; t != null; t = t.parent)
                    if (!t.gameObject.activeSelfValue) return false;
                return true;
            }
        }

        /// <summary>True while the object takes part in the scene: not an asset, built, alive and active.</summary>
        internal bool Live { get { return !destroyed && !building && !isAsset && !_transform.root.gameObject.isAsset && activeInHierarchy; } }

        public void SetActive(bool value)
        {
            if (activeSelfValue == value) return;
            bool wasLive = Live;
            if (wasLive) EngineLoop.Deactivating(this);
            activeSelfValue = value;
            if (!wasLive && Live) Wake();
        }

        /// <summary>Sends Awake (once) and OnEnable to the live components of this object and its children.</summary>
        internal void Wake()
        {
            Unbuild();
            WakeLive();
        }

        void Unbuild()
        {
            building = false;
            foreach (Transform c in _transform.children) c.gameObject.Unbuild();
        }

        void WakeLive()
        {
            if (!Live) return;
            foreach (Component c in components.ToArray()) EngineLoop.WakeComponent(c);
            foreach (Transform c in _transform.children.ToArray()) c.gameObject.WakeLive();
        }

        /// <summary>
        /// Only the object's own name is compared here, whereas Unity treats a name containing a
        /// slash as a path and walks the hierarchy to find it.
        /// </summary>
        public static GameObject Find(string name)
        {
            foreach (GameObject go in EngineLoop.SceneObjects())
                if (go.name == name && go.activeInHierarchy) return go;
            return null;
        }

        void Attach(Component c)
        {
            c.gameObject = this;
            components.Add(c);
        }

        internal Component CreateComponent(Type type)
        {
            if (type == typeof(Transform)) return _transform;
            if (type == typeof(RectTransform) && _transform is RectTransform) return _transform;
            var c = (Component)Activator.CreateInstance(type, true);
            if (c is RectTransform rt)
            {
                rt.TakeOver(_transform);
                components[components.IndexOf(_transform)] = rt;
                rt.gameObject = this;
                _transform = rt;
                return rt;
            }
            Attach(c);
            if (c is UI.Graphic && !(_transform is RectTransform)) CreateComponent(typeof(RectTransform));
            return c;
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        public Component AddComponent(Type componentType)
        {
            Component c = CreateComponent(componentType);
            if (Live) EngineLoop.WakeComponent(c);
            return c;
        }

        public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }

        public Component GetComponent(Type type)
        {
            foreach (Component c in components)
                if (type.IsInstanceOfType(c)) return c;
            return null;
        }

        public T GetComponentInChildren<T>() { return GetComponentsInChildren<T>(false).FirstOrDefault(); }

        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            var found = new List<T>();
            Collect(this, includeInactive, found);
            return found.ToArray();
        }

        static void Collect<T>(GameObject go, bool includeInactive, List<T> found)
        {
            if (!includeInactive && !go.activeInHierarchy) return;
            found.AddRange(go.components.OfType<T>());
            foreach (Transform child in go._transform.children) Collect(child.gameObject, includeInactive, found);
        }

        public T GetComponentInParent<T>()
        {
            for (Transform t = _transform; t != null; t = t.parent)
            {
                if (!t.gameObject.activeInHierarchy) continue;
                T found = t.gameObject.GetComponent<T>();
                if (found != null) return found;
            }
            return default(T);
        }

        public void SendMessage(string methodName) { SendMessage(methodName, null, SendMessageOptions.RequireReceiver); }

        public void SendMessage(string methodName, object value) { SendMessage(methodName, value, SendMessageOptions.RequireReceiver); }

        public void SendMessage(string methodName, object value, SendMessageOptions options)
        {
            if (!activeInHierarchy || destroyed) return;
            bool received = false;
            foreach (Component c in components.ToArray())
                if (c is MonoBehaviour && EngineLoop.Call(c, methodName, value, value != null)) received = true;
            if (!received && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }

        internal void RemoveComponent(Component c) { components.Remove(c); }
    }
}
