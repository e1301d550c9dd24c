/*
 * Wraps Unity's log and reachability calls and serves localised text from a table built on the
 * first lookup and reused after.
 */
using System.Collections.Generic;
using UnityEngine;

public static class ZalnoviaCore
{
	static Dictionary<string, string> s_localisedText;

	public static void Log(string message)
	{
		Debug.Log(message);
	}

	public static void Log(string message, string tag)
	{
		Debug.Log("[" + tag + "] " + message);
	}

	/// <summary>
	/// The text for the key from Resources/Localisation.txt (KEY=Text lines). An unknown key gives the
	/// key back.
	/// </summary>
	public static string Localise(string key)
	{
		if (s_localisedText == null)
		{
			s_localisedText = new Dictionary<string, string>();
			foreach (string line in Resources.Load<TextAsset>("Localisation").text.Split('\n'))
			{
				int separator = line.IndexOf('=');
				// A line needs a non-empty key before its first '=': "OK=Fine = ok" maps OK to
				// "Fine = ok"; lines without '=' or starting with it are skipped, and a later
				// duplicate key overwrites an earlier one.
				if (separator > 0)
					s_localisedText[line.Substring(0, separator)] = line.Substring(separator + 1).Trim();
			}
		}

		string text;
		return s_localisedText.TryGetValue(key, out text) ? text : key;
	}

	public static bool IsInternetAvailable()
	{
		return Application.internetReachability != NetworkReachability.NotReachable;
	}
}
