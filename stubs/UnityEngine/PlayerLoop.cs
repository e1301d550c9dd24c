// Stand-in for Unity's player loop and immediate-mode GUI, the host's part: the host runs each frame
// and gets its screen back as text, one line a label or button, and clicks buttons by caption.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace UnityEngine
{
	public static class PlayerLoop
	{
		internal static StringBuilder s_screen = new StringBuilder();
		static string s_clicked;
		static string s_pending;

		/// <summary>
		/// Runs one frame over every behaviour of the active game objects: Start for new ones, Update,
		/// a step of each coroutine, then OnGUI. Returns the frame's screen.
		/// </summary>
		public static string Frame()
		{
			s_clicked = s_pending;
			s_pending = null;
			s_screen.Clear();
			List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
			foreach (GameObject gameObject in GameObject.s_all.ToArray())
			{
				if (gameObject.m_active)
					behaviours.AddRange(gameObject.m_components.OfType<MonoBehaviour>());
			}
			for (int phase = 0; phase < 4; phase++)
			{
				foreach (MonoBehaviour behaviour in behaviours)
				{
					if (behaviour.m_destroyed || !behaviour.gameObject.m_active)
						continue;
					if (phase == 0 && !behaviour.m_started)
					{
						behaviour.m_started = true;
						behaviour.Call("Start");
					}
					else if (phase == 1)
						behaviour.Call("Update");
					else if (phase == 2)
					{
						foreach (IEnumerator routine in behaviour.m_coroutines.ToArray())
						{
							if (!routine.MoveNext())
								behaviour.m_coroutines.Remove(routine);
						}
					}
					else if (phase == 3)
						behaviour.Call("OnGUI");
				}
			}
			s_clicked = null;
			return s_screen.ToString();
		}

		/// <summary>
		/// Clicks the button with that caption: its GUILayout.Button returns true in the next frame.
		/// </summary>
		public static void Click(string caption)
		{
			s_pending = caption;
		}

		internal static bool Clicked(string caption)
		{
			if (caption != s_clicked)
				return false;
			s_clicked = null;
			return true;
		}
	}

	public class GUILayoutOption
	{
	}

	public static class GUILayout
	{
		public static void BeginVertical(params GUILayoutOption[] options)
		{
		}

		public static void EndVertical()
		{
		}

		public static void BeginHorizontal(params GUILayoutOption[] options)
		{
		}

		public static void EndHorizontal()
		{
		}

		public static void Label(string text, params GUILayoutOption[] options)
		{
			PlayerLoop.s_screen.AppendLine(text);
		}

		public static bool Button(string text, params GUILayoutOption[] options)
		{
			PlayerLoop.s_screen.AppendLine("[" + text + "]");
			return PlayerLoop.Clicked(text);
		}
	}
}
