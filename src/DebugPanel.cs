/*
 * Keeps named debug sections, each with a priority and a render callback, and draws every one on
 * each GUI pass.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// Draws each registered section under its name, lowest priority first.
/// </summary>
public class DebugPanel : ZalnoviaSingleton<DebugPanel>
{
	Dictionary<string, KeyValuePair<int, Action>> m_sections = new Dictionary<string, KeyValuePair<int, Action>>();

	public static void RegisterSection(string name, int priority, Action render)
	{
		// Reusing a name replaces that section's priority and callback instead of adding a second
		// entry.
		Get.m_sections[name] = new KeyValuePair<int, Action>(priority, render);
	}

	public static void UnregisterSection(string name)
	{
		Get.m_sections.Remove(name);
	}

	void OnGUI()
	{
		// OrderBy is stable, so sections with equal priority keep the dictionary's enumeration
		// order.
		foreach (var section in m_sections.OrderBy(pair => pair.Value.Key))
		{
			GUILayout.Label(section.Key);
			section.Value.Value();
		}
	}
}
