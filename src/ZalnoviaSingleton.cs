using UnityEngine;

/// <summary>
/// One live instance of T: Get finds it, or makes it on a new GameObject.
/// </summary>
public class ZalnoviaSingleton<T> : MonoBehaviour where T : MonoBehaviour
{
	static T s_instance;

	public static T Get
	{
		get
		{
			if (s_instance == null)
				s_instance = FindObjectOfType<T>();
			if (s_instance == null)
				s_instance = new GameObject(typeof(T).Name).AddComponent<T>();
			return s_instance;
		}
	}

	/// <summary>
	/// True while a live instance exists. Unlike Get, it never makes one.
	/// </summary>
	public static bool Exists
	{
		get { return FindObjectOfType<T>() != null; }
	}
}
