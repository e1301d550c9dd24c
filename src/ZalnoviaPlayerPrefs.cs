using UnityEngine;

/// <summary>
/// The game's saved values, kept in PlayerPrefs.
/// </summary>
public static class ZalnoviaPlayerPrefs
{
	public static int GetInt(string key, int defaultValue, bool bSaveNow)
	{
		return PlayerPrefs.GetInt(key, defaultValue);
	}

	/// <summary>
	/// bSaveNow writes PlayerPrefs out at once rather than when Unity next saves them.
	/// </summary>
	public static void SetInt(string key, int value, bool bSaveNow)
	{
		PlayerPrefs.SetInt(key, value);
		if (bSaveNow)
			PlayerPrefs.Save();
	}
}
