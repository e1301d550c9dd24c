/*
 * Drives the achievement manager in a started scene and checks the achievement ids recorded in
 * ZalnoviaSocial's report list.
 */
using System.IO;
using Xunit;

public class AchievementTests
{
	[Fact]
	public void LevelsReportAtOneFiveAndTenOnceAndTheCountSurvivesARestart()
	{
		string prefsFile = Path.GetTempFileName();
		Scene.Start(prefsFile);
		for (int level = 1; level <= 4; level++)
			Scene.Find<AchievementManager>().LevelComplete();
		Assert.Equal(new[] { "Hillclimber" }, ZalnoviaSocial.Get.m_reports);

		// After the restart the list holds only new reports, and levels 5 to 11 report at the
		// fifth and tenth, so the count of four survived in the prefs file.
		Scene.Start(prefsFile);
		for (int level = 5; level <= 11; level++)
			Scene.Find<AchievementManager>().LevelComplete();
		Assert.Equal(new[] { "Fivehill", "Winning" }, ZalnoviaSocial.Get.m_reports);
	}

	[Fact]
	public void GhostsBeatenReportAtTenAndTwenty()
	{
		Scene.Start();
		AchievementManager achievements = Scene.Find<AchievementManager>();
		// From 8 the three calls reach 9, 10 and 11, so only the tenth reports; setting 19 makes
		// the next call reach 20.
		ZalnoviaPlayerPrefs.SetInt("ZalnoviaGhostsBeaten", 8, true);
		achievements.ZalnoviaGhostBeaten();
		achievements.ZalnoviaGhostBeaten();
		achievements.ZalnoviaGhostBeaten();
		ZalnoviaPlayerPrefs.SetInt("ZalnoviaGhostsBeaten", 19, true);
		achievements.ZalnoviaGhostBeaten();
		Assert.Equal(new[] { "Ghosthunter", "Ghostbuster" }, ZalnoviaSocial.Get.m_reports);
	}

	[Fact]
	public void RefuelReportsGotgasAndArmyNeedsBothAPCAndTank()
	{
		Scene.Start();
		AchievementManager achievements = Scene.Find<AchievementManager>();
		achievements.RefuelWhenEmpty();
		// With only the APC unlocked, Army stays unreported until the tank is unlocked too.
		Game.Dealer.GetItemById(1).IsUnlocked = true;
		achievements.TruckPurchased();
		Assert.Equal(new[] { "Gotgas" }, ZalnoviaSocial.Get.m_reports);

		Game.Dealer.GetItemById(2).IsUnlocked = true;
		achievements.TruckPurchased();
		Assert.Equal(new[] { "Gotgas", "Army" }, ZalnoviaSocial.Get.m_reports);
	}
}
