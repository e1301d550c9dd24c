/*
 * Checks the memory section the debug panel draws after a scene start, its Measure button, and
 * what remains once the section or the panel is destroyed.
 */
using System.Threading;
using UnityEngine;
using Xunit;

public class DebugPanelTests
{
	[Fact]
	public void StartShowsTheMemoryInfoSection()
	{
		Scene.Start();
		string screen = PlayerLoop.Frame();
		Assert.Contains("Memory Info", screen);
		// Memory shows as a whole number or two decimals with B, KB or MB, such as 512B or 3.25MB.
		Assert.Matches(@"Used Memory: \d+(\.\d\d)?(B|KB|MB)", screen);
		Assert.Contains("[Measure]", screen);
	}

	[Fact]
	public void MeasureTimesCollectionsAndTheIntervalFollows()
	{
		Scene.Start();
		PlayerLoop.Frame();
		// Sleeping 200 ms before Measure makes the reported collection interval at least 0.2
		// seconds.
		Thread.Sleep(200);
		PlayerLoop.Click("Measure");
		Assert.DoesNotContain("Base level garbage collect: 0.00ms", PlayerLoop.Frame());
		string screen = PlayerLoop.Frame();
		float seconds = float.Parse(Regex(screen, @"Garbage Collection: ([\d.]+)"), System.Globalization.CultureInfo.InvariantCulture);
		Assert.InRange(seconds, 0.2f, 10f);
	}

	[Fact]
	public void ADestroyedSectionLeavesThePanelAndADestroyedPanelStaysGone()
	{
		Scene.Start();
		Assert.Contains("Memory Info", PlayerLoop.Frame());
		Object.Destroy(Scene.Find<DebugMemoryInfo>());
		Assert.DoesNotContain("Memory Info", PlayerLoop.Frame());

		Scene.Start();
		PlayerLoop.Frame();
		// Destroying the panel before its section must still leave no panel behind.
		Object.Destroy(Scene.Find<DebugPanel>());
		Object.Destroy(Scene.Find<DebugMemoryInfo>());
		Assert.False(DebugPanel.Exists);
		Assert.Null(Scene.Find<DebugPanel>());
	}

	static string Regex(string text, string pattern)
	{
		return System.Text.RegularExpressions.Regex.Match(text, pattern).Groups[1].Value;
	}
}
