/*
 * Sets up every manager once at scene start and publishes five of them as static properties, which
 * stay null until this Awake has run; the other managers are reached as components of the same
 * object, as the tests do through Scene.Find.
 */
using UnityEngine;

/// <summary>
/// The scene's root and the program's start. Makes every manager on one inactive object, gives each
/// the values its prefab would hold, then wakes them together.
/// </summary>
public class Game : MonoBehaviour
{
	public static Currency Currency { get; private set; }
	public static Dealer Dealer { get; private set; }
	public static StageLibrary StageLibrary { get; private set; }
	public static ReplayManager ReplayManager { get; private set; }
	public static ScreenManager ScreenManager { get; private set; }

	void Awake()
	{
		GameObject managers = new GameObject("Managers");
		// Unity defers Awake and OnEnable for components added to an inactive object, so every
		// field set below is already in place when each manager first wakes; on an active object
		// each Awake would run before its lists were filled.
		managers.SetActive(false);

		Currency = managers.AddComponent<Currency>();
		StageLibrary = managers.AddComponent<StageLibrary>();
		StageLibrary.m_stages.Add(new StageInfo("Countryside", 1000));
		StageLibrary.m_stages.Add(new StageInfo("Desert", 2500));
		ReplayManager = managers.AddComponent<ReplayManager>();
		ScreenManager = managers.AddComponent<ScreenManager>();
		ScreenManager.m_confirmationPopup = managers.AddComponent<UIConfirmationPopup>();
		ScreenManager.m_notEnoughPopupPremium = managers.AddComponent<UINotEnoughPopup>();
		Dealer = managers.AddComponent<Dealer>();
		Dealer.m_items.Add(new Dealer.Item(0, "Jeep"));
		Dealer.m_items.Add(new Dealer.Item(1, "APC"));
		Dealer.m_items.Add(new Dealer.Item(2, "Tank"));
		managers.AddComponent<AchievementManager>();
		managers.AddComponent<ZalnoviaAnalytics>();
		ZalnoviaAds ads = managers.AddComponent<ZalnoviaAds>();
		ads.m_bUseFuse = true;
		// Zone names are used by position: the tests pass 0, 1 and 2 for Rewarded, Interstitial
		// and Offers, and index 3, past the end, has an empty name.
		ads.m_fuseZoneNames = new string[] { "Rewarded", "Interstitial", "Offers" };
		ads.VideoAdNetworkList = new ZalnoviaAds.EVideoAdNetwork[] { ZalnoviaAds.EVideoAdNetwork.k_eFuse };
		ads.InterstitialAdNetworkList = new ZalnoviaAds.EInterstitialAdNetwork[] { ZalnoviaAds.EInterstitialAdNetwork.k_eFuse };
		ads.BannerAdNetworkList = new ZalnoviaAds.EBannerAdNetwork[0];
		managers.AddComponent<VIPManager>();
		managers.AddComponent<DebugPanel>();
		managers.AddComponent<DebugMemoryInfo>();

		managers.SetActive(true);
	}
}
