// Stand-in for the Android native plug-in's event classes and its singleton helper, with only the
// members that the game's scripts call. Not the plug-in's code.
using System.Collections.Generic;
using UnityEngine;

public class CEvent
{
    public string name;
    public object data;

    public CEvent(string name, object data)
    {
        this.name = name;
        this.data = data;
    }
}

public delegate void EventHandlerFunction(CEvent e);

public class EventDispatcher : MonoBehaviour
{
    readonly Dictionary<string, List<EventHandlerFunction>> listeners = new Dictionary<string, List<EventHandlerFunction>>();

    public void addEventListener(string eventName, EventHandlerFunction handler)
    {
        if (!listeners.ContainsKey(eventName))
            listeners[eventName] = new List<EventHandlerFunction>();
        listeners[eventName].Add(handler);
    }

    public void removeEventListener(string eventName, EventHandlerFunction handler)
    {
        if (listeners.ContainsKey(eventName))
            listeners[eventName].Remove(handler);
    }

    // A listener may remove itself while it is being called.
    public void dispatch(string eventName, object data)
    {
        if (!listeners.ContainsKey(eventName))
            return;
        foreach (EventHandlerFunction handler in listeners[eventName].ToArray())
            handler(new CEvent(eventName, data));
    }
}

// One T, on an object that survives scene loads.
public static class SA_Singleton<T> where T : MonoBehaviour, new()
{
    static T _instance;

    public static T instance
    {
        get
        {
            if (!_instance)
            {
                GameObject go = new GameObject(typeof(T).Name);
                Object.DontDestroyOnLoad(go);
                _instance = go.AddComponent<T>();
            }
            return _instance;
        }
    }
}
