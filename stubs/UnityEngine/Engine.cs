// Stand-in for the rest of the Unity engine that the game's scripts use: inspector attributes,
// Vector2, RectOffset, the console, PlayerPrefs kept in a text file, network reachability and
// text resources.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public abstract class PropertyAttribute : Attribute
	{
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class RangeAttribute : PropertyAttribute
	{
		public RangeAttribute(float min, float max)
		{
		}
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class HeaderAttribute : PropertyAttribute
	{
		public HeaderAttribute(string header)
		{
		}
	}

	public struct Vector2
	{
		public float x;
		public float y;

		public static Vector2 zero { get { return new Vector2(); } }
	}

	public class RectOffset
	{
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Console.WriteLine(message);
		}

		public static void LogError(object message)
		{
			Console.WriteLine("ERROR: " + message);
		}

		public static void LogException(Exception exception)
		{
			Console.WriteLine("EXCEPTION: " + exception);
		}
	}

	/// <summary>
	/// Kept in a plain text file, one key=value a line, read at first use and written by Save.
	/// </summary>
	public static class PlayerPrefs
	{
		static string s_filePath = Environment.GetEnvironmentVariable("PLAYERPREFS_PATH") ?? "PlayerPrefs.txt";
		static Dictionary<string, int> s_values;

		/// <summary>
		/// The file, a setting (PLAYERPREFS_PATH by default); a new path is read afresh, as at a start.
		/// </summary>
		public static string FilePath
		{
			get { return s_filePath; }
			set { s_filePath = value; s_values = null; }
		}

		static Dictionary<string, int> Values
		{
			get
			{
				if (s_values == null)
				{
					s_values = new Dictionary<string, int>();
					if (File.Exists(s_filePath))
					{
						foreach (string line in File.ReadAllLines(s_filePath))
						{
							int separator = line.LastIndexOf('=');
							s_values[line.Substring(0, separator)] = int.Parse(line.Substring(separator + 1));
						}
					}
				}
				return s_values;
			}
		}

		public static int GetInt(string key, int defaultValue)
		{
			int value;
			return Values.TryGetValue(key, out value) ? value : defaultValue;
		}

		public static void SetInt(string key, int value)
		{
			Values[key] = value;
		}

		public static void Save()
		{
			File.WriteAllLines(s_filePath, Values.Select(pair => pair.Key + "=" + pair.Value));
		}
	}

	public enum NetworkReachability
	{
		NotReachable,
		ReachableViaCarrierDataNetwork,
		ReachableViaLocalAreaNetwork
	}

	public static class Application
	{
		/// <summary>
		/// Reachable unless a run sets otherwise.
		/// </summary>
		public static NetworkReachability internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
	}

	public class TextAsset : Object
	{
		public string text { get; internal set; }
	}

	public static class Resources
	{
		/// <summary>
		/// Reads Resources/[path].txt beside the game, or gives null when there is none.
		/// </summary>
		public static T Load<T>(string path) where T : Object
		{
			string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".txt");
			return File.Exists(file) ? new TextAsset { text = File.ReadAllText(file) } as T : null;
		}
	}
}
