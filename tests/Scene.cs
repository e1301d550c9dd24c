using System.IO;
using UnityEngine;
using Xunit;

// The tests share the engine's objects, PlayerPrefs and the stand-ins' tables: one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the game as the host does, on an emptied scene, with PlayerPrefs in a file of its own.
/// </summary>
static class Scene
{
	public static void Start(string prefsFile = null)
	{
		MonoBehaviour behaviour;
		while ((behaviour = UnityEngine.Object.FindObjectOfType<MonoBehaviour>()) != null)
			UnityEngine.Object.Destroy(behaviour.gameObject);
		Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
		PlayerPrefs.FilePath = prefsFile ?? Path.GetTempFileName();
		new GameObject("Game").AddComponent<Game>();
	}

	public static T Find<T>() where T : UnityEngine.Object
	{
		return UnityEngine.Object.FindObjectOfType<T>();
	}
}
