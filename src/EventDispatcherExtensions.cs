using UnityEngine;

/// <summary>
/// Extension methods on the eventDispatcher GameObject.
///
/// To dispatch an event:
///    gameObject.GetEventDispatcher().DispatchEvent("eventName", eventObject);
///
/// To add a listener:
///    gameObject.GetEventDispatcher().AddEventListener("eventName", callback-function);
/// </summary>
public static class EventDispatcherExtensions {

	/// <summary>
	/// Returns the event dispatcher for a gameObject.
	/// </summary>
	/// <returns>The event dispatcher.</returns>
	/// <param name="gameObject">Game object.</param>
	public static EventHub GetEventDispatcher (this GameObject gameObject) {
		// Every call goes through EventHub.CreateInstance with this object. Nothing is cached
		// here, so each call invokes it again.
		return EventHub.CreateInstance(gameObject);
	}
}
