/*
 * Checks that a game object's dispatcher is one shared instance that hands the dispatched object
 * to every listener of that name, and that the global router forwards an update as an event named
 * after it.
 */
using UnityEngine;
using Xunit;

public class EventTests
{
	[Fact]
	public void ListenersOnAGameObjectGetTheDispatchedObjectAndTheRouterRoutes()
	{
		GameObject car = new GameObject("Car");
		object received = null;
		int calls = 0;
		car.GetEventDispatcher().AddEventListener("Crashed", delegate (object eventObject) { received = eventObject; calls++; });
		car.GetEventDispatcher().AddEventListener("Crashed", delegate (object eventObject) { calls++; });
		Assert.Same(car.GetEventDispatcher(), car.GetEventDispatcher());

		object crash = new object();
		car.GetEventDispatcher().DispatchEvent("Crashed", crash);
		// No listener has this name, so nothing is called.
		car.GetEventDispatcher().DispatchEvent("Refuelled", new object());
		Assert.Same(crash, received);
		Assert.Equal(2, calls);

		object routed = null;
		EventRouter.Global.gameObject.GetEventDispatcher().AddEventListener("LoadingComplete", delegate (object data) { routed = data; });
		EventRouter.Global.RouteEvent(VIPManager.VIPUpdates.LoadingComplete, crash);
		Assert.Same(crash, routed);
	}
}
