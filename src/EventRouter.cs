using System;

/// <summary>
/// The game's one event hub: a routed id is dispatched through its EventHub under the id's name.
/// </summary>
public class EventRouter : ZalnoviaSingleton<EventRouter>
{
	public static EventRouter Global
	{
		get { return Get; }
	}

	public void RouteEvent(Enum id, object data = null)
	{
		gameObject.GetEventDispatcher().DispatchEvent(id.ToString(), data);
	}
}
