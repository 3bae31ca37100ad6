// Stand-in for the shared core of Stan's Assets' native plugins: SA_Singleton (a component found or
// made on its own object, kept across scenes) and the FLE event dispatcher with its CEvent.
using System;
using System.Collections.Generic;
using UnityEngine;

public class SA_Singleton<T> : MonoBehaviour where T : MonoBehaviour
{
    static T _instance;

    public static T instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType<T>();
                if (_instance == null)
                {
                    var go = new GameObject(typeof(T).Name);
                    DontDestroyOnLoad(go);
                    _instance = go.AddComponent<T>();
                }
            }
            return _instance;
        }
    }

    public static T Instance { get { return instance; } }
}

namespace UnionAssets.FLE
{
    public class CEvent
    {
        public CEvent(string name, object data, object dispatcher)
        {
            this.name = name;
            this.data = data;
            this.dispatcher = dispatcher;
        }

        public string name { get; }
        public object data { get; }
        public object dispatcher { get; }
    }

    public class EventDispatcher : MonoBehaviour
    {
        readonly Dictionary<string, List<Action<CEvent>>> _listeners = new Dictionary<string, List<Action<CEvent>>>();

        public void addEventListener(string eventName, Action<CEvent> handler)
        {
            if (!_listeners.TryGetValue(eventName, out var list)) _listeners[eventName] = list = new List<Action<CEvent>>();
            list.Add(handler);
        }

        public void removeEventListener(string eventName, Action<CEvent> handler)
        {
            if (_listeners.TryGetValue(eventName, out var list)) list.Remove(handler);
        }

        public void dispatch(string eventName, object data)
        {
            if (!_listeners.TryGetValue(eventName, out var list)) return;
            var e = new CEvent(eventName, data, this);
            foreach (Action<CEvent> handler in list.ToArray()) handler(e);
        }
    }
}

/// <summary>A native pop-up: a frame after it opens, it closes with the answer that the host set
/// (NativePopup.Answer), else NO, dispatched as "complete".</summary>
public class NativePopup : UnionAssets.FLE.EventDispatcher
{
    /// <summary>What the player answers the next pop-ups; the host sets it.</summary>
    public static AndroidDialogResult Answer = AndroidDialogResult.NO;

    int _openedFrame;

    internal static T Open<T>(string title, string message) where T : NativePopup
    {
        T popup = new GameObject(typeof(T).Name).AddComponent<T>();
        popup._openedFrame = Time.frameCount;
        Debug.Log(typeof(T).Name + ": " + title + " - " + message);
        return popup;
    }

    void Update()
    {
        if (Time.frameCount <= _openedFrame) return;
        dispatch("complete", Answer);
        Destroy(gameObject);
    }
}
