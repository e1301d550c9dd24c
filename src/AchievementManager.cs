/*
 * Counts completed levels and beaten ghosts in persistent preferences, and reports social
 * achievements when a count hits set milestones, when refuelling on empty, or when the dealer's
 * APC and Tank items are both unlocked. Game code calls each public method at the matching event,
 * and the counters live only in preferences, not in fields.
 */
using UnityEngine;

public class AchievementManager : MonoBehaviour
{
    private const string k_levelsCompleteKey = "LevelsComplete";
    private const string k_zalnoviaGhostsBeatenKey = "ZalnoviaGhostsBeaten";

    void Awake()
    {
    }

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void LevelComplete()
    {
        // Reads the stored count, defaulting to 0, and adds one before saving, so the first
        // completion gives 1.
        int levels = ZalnoviaPlayerPrefs.GetInt(k_levelsCompleteKey, 0, true) + 1;
        ZalnoviaPlayerPrefs.SetInt(k_levelsCompleteKey, levels, true);

        // Equality checks report each achievement only on the call that reaches that exact count,
        // e.g. the 5th reports "Fivehill" and the 6th reports nothing.
        if (levels == 1)
        {
            ZalnoviaSocial.Get.ReportAchievement("Hillclimber", 100f);
        }
        else if (levels == 5)
        {
            ZalnoviaSocial.Get.ReportAchievement("Fivehill", 100f);
        }
        else if (levels == 10)
        {
            ZalnoviaSocial.Get.ReportAchievement("Winning", 100f);
        }
    }

    public void ZalnoviaGhostBeaten()
    {
        int ghosts = ZalnoviaPlayerPrefs.GetInt(k_zalnoviaGhostsBeatenKey, 0, true) + 1;
        ZalnoviaPlayerPrefs.SetInt(k_zalnoviaGhostsBeatenKey, ghosts, true);

        // The same exact-match rule applies, so only the 10th and 20th ghosts report.
        if (ghosts == 10)
        {
            ZalnoviaSocial.Get.ReportAchievement("Ghosthunter", 100f);
        }
        else if (ghosts == 20)
        {
            ZalnoviaSocial.Get.ReportAchievement("Ghostbuster", 100f);
        }
    }

    public void RefuelWhenEmpty()
    {
        ZalnoviaSocial.Get.ReportAchievement("Gotgas", 100f);
    }

    public void TruckPurchased()
    {
        bool apcUnlocked = false;
        bool tankUnlocked = false;

        var items = Game.Dealer.Items;
        // Scans every dealer item, so the achievement fires whichever of the two trucks is bought
        // last.
        for (int i = 0; i < items.Count; ++i)
        {
            if (items[i].m_name == "APC" && items[i].IsUnlocked)
            {
                apcUnlocked = true;
            }
            else if (items[i].m_name == "Tank" && items[i].IsUnlocked)
            {
                tankUnlocked = true;
            }
        }

        if (apcUnlocked && tankUnlocked)
        {
            ZalnoviaSocial.Get.ReportAchievement("Army", 100f);
        }
    }
}
