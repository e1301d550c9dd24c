/*
 * Debug-panel section that shows managed heap size, time between gen-0 garbage collections and the
 * measured cost of a forced collection. Start registers RenderDebugPanel as the "Memory Info"
 * section and starts the stopwatch that RenderDebugPanel reads and restarts.
 */
using System;
using System.Diagnostics;
using UnityEngine;

public class DebugMemoryInfo : MonoBehaviour
{
	private Stopwatch m_gcCountStopwatch = new Stopwatch();
	private float m_gcMilliseconds;
	private int m_millisecondsSinceLastGC;
	private long m_gcCount;

	private void Start()
	{
		DebugPanel.RegisterSection("Memory Info", 90, RenderDebugPanel);
		this.m_gcCountStopwatch.Start();
	}

	private void OnDestroy()
	{
		// Unregisters only while a panel instance still exists.
		if (ZalnoviaSingleton<DebugPanel>.Exists)
			DebugPanel.UnregisterSection("Memory Info");
	}

	public void RenderDebugPanel()
	{
		GUILayout.BeginVertical();
		string text;
		// Picks a unit by size, e.g. 5,000,000 bytes becomes 4882 KB, which is still 1024 or more,
		// so it shows 4.77MB; 512 bytes shows as 0512B.
		int totalMemory = (int)GC.GetTotalMemory(false);
		if (totalMemory < 1024)
		{
			text = string.Format("Used Memory: {0:D4}B", totalMemory);
		}
		else
		{
			totalMemory /= 1024;
			if (totalMemory < 1024)
			{
				text = string.Format("Used Memory: {0:D4}KB", totalMemory);
			}
			else
			{
				text = string.Format("Used Memory: {0:F2}MB", totalMemory / 1024f);
			}
		}
		GUILayout.Label(text);
		// Checked only when the panel renders, so the shown interval is between the last two
		// collections seen at render time.
		if (GC.CollectionCount(0) != this.m_gcCount)
		{
			this.m_gcCount = GC.CollectionCount(0);
			this.m_millisecondsSinceLastGC = (int)this.m_gcCountStopwatch.ElapsedMilliseconds;
			this.m_gcCountStopwatch.Stop();
			this.m_gcCountStopwatch.Reset();
			this.m_gcCountStopwatch.Start();
		}
		GUILayout.Label(string.Format("Seconds since last Garbage Collection: {0:F2}", this.m_millisecondsSinceLastGC / 1000f));
		GUILayout.BeginHorizontal();
		if (GUILayout.Button("Measure"))
		{
			this.MeasureBaseLevelGC();
		}
		GUILayout.Label(string.Format("Base level garbage collect: {0:0.00}ms", this.m_gcMilliseconds));
		GUILayout.EndHorizontal();
		GUILayout.EndVertical();
	}

	public void MeasureBaseLevelGC()
	{
		Stopwatch stopwatch = new Stopwatch();
		// Collects once before timing so that leftover garbage does not inflate the average, e.g.
		// 250 ms over 100 collections shows 2.50ms.
		GC.Collect();
		stopwatch.Start();
		for (int i = 0; i < 100; i++)
			GC.Collect();
		stopwatch.Stop();
		this.m_gcMilliseconds = stopwatch.ElapsedMilliseconds / 100f;
	}
}
