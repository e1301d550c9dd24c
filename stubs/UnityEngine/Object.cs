// Stand-in for the Unity engine's objects: game objects, components and behaviours, woken, updated
// and destroyed as Unity does, with only the members the game's scripts use.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		internal bool m_destroyed;

		/// <summary>
		/// Destroys at once: a game object with all its components. A destroyed object equals null.
		/// </summary>
		public static void Destroy(Object obj)
		{
			if (obj == null)
				return;
			obj.m_destroyed = true;
			GameObject gameObject = obj as GameObject;
			if ((object)gameObject != null)
			{
				GameObject.s_all.Remove(gameObject);
				foreach (Component component in gameObject.m_components.ToArray())
					Destroy(component);
				return;
			}
			Component destroyed = (Component)obj;
			destroyed.gameObject.m_components.Remove(destroyed);
			MonoBehaviour behaviour = obj as MonoBehaviour;
			if ((object)behaviour != null && behaviour.m_awake)
				behaviour.Call("OnDestroy");
		}

		/// <summary>
		/// The first component of type T on an active game object, or null.
		/// </summary>
		public static T FindObjectOfType<T>() where T : Object
		{
			foreach (GameObject gameObject in GameObject.s_all)
			{
				T found = gameObject.m_active ? gameObject.GetComponent<T>() : null;
				if (found != null)
					return found;
			}
			return null;
		}

		public static bool operator ==(Object a, Object b)
		{
			return IsNull(a) ? IsNull(b) : (object)a == (object)b;
		}

		public static bool operator !=(Object a, Object b)
		{
			return !(a == b);
		}

		static bool IsNull(Object obj)
		{
			return (object)obj == null || obj.m_destroyed;
		}
	}

	public sealed class GameObject : Object
	{
		internal static List<GameObject> s_all = new List<GameObject>();
		internal List<Component> m_components = new List<Component>();
		internal bool m_active = true;
		public string name;

		public GameObject(string name)
		{
			this.name = name;
			s_all.Add(this);
		}

		/// <summary>
		/// Adds a component. It wakes at once when this object is active, else at its activation.
		/// </summary>
		public T AddComponent<T>() where T : Component
		{
			T component = (T)Activator.CreateInstance(typeof(T));
			component.gameObject = this;
			m_components.Add(component);
			if (m_active)
				Wake(component);
			return component;
		}

		public T GetComponent<T>() where T : class
		{
			foreach (Component component in m_components)
			{
				T found = component as T;
				if (found != null)
					return found;
			}
			return null;
		}

		public void SetActive(bool value)
		{
			m_active = value;
			if (value)
			{
				foreach (Component component in m_components.ToArray())
					Wake(component);
			}
		}

		static void Wake(Component component)
		{
			MonoBehaviour behaviour = component as MonoBehaviour;
			if (behaviour != null && !behaviour.m_awake && !behaviour.m_destroyed)
			{
				behaviour.m_awake = true;
				behaviour.Call("Awake");
			}
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
	}

	public class MonoBehaviour : Component
	{
		internal bool m_awake;
		internal bool m_started;
		internal List<IEnumerator> m_coroutines = new List<IEnumerator>();

		/// <summary>
		/// Runs the routine's first step now, then one step a frame; yield return null waits a frame.
		/// </summary>
		public void StartCoroutine(IEnumerator routine)
		{
			if (routine.MoveNext())
				m_coroutines.Add(routine);
		}

		/// <summary>
		/// Calls the behaviour's own method of that name, private or not, as Unity calls its messages.
		/// </summary>
		internal void Call(string message)
		{
			for (Type type = GetType(); type != typeof(MonoBehaviour); type = type.BaseType)
			{
				MethodInfo method = type.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
				if (method != null)
				{
					method.Invoke(this, BindingFlags.DoNotWrapExceptions, null, null, null);
					return;
				}
			}
		}
	}
}
