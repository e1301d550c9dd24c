using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A game object's event dispatcher: each listener added under an event name gets the object that
/// every dispatch of that name carries.
/// </summary>
public class EventHub : MonoBehaviour
{
	Dictionary<string, Action<object>> m_listeners = new Dictionary<string, Action<object>>();

	/// <summary>
	/// The game object's hub, added the first time.
	/// </summary>
	public static EventHub CreateInstance(GameObject gameObject)
	{
		EventHub hub = gameObject.GetComponent<EventHub>();
		if (hub == null)
			hub = gameObject.AddComponent<EventHub>();
		return hub;
	}

	public void AddEventListener(string eventName, Action<object> callback)
	{
		Action<object> listeners;
		m_listeners.TryGetValue(eventName, out listeners);
		m_listeners[eventName] = listeners + callback;
	}

	public void DispatchEvent(string eventName, object eventObject)
	{
		Action<object> listeners;
		if (m_listeners.TryGetValue(eventName, out listeners))
			listeners(eventObject);
	}
}
