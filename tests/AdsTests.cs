/*
 * Exercises the ad manager against the Fuse SDK object started with the scene, advancing frames so
 * configuration, loads and shows arrive, and checks network lists, caching, rewards and offers per
 * zone.
 */
using FuseMisc;
using UnityEngine;
using Xunit;
using Video = ZalnoviaAds.EVideoAdNetwork;
using Interstitial = ZalnoviaAds.EInterstitialAdNetwork;

public class AdsTests
{
	/// <summary>
	/// These indices follow the order of zone names Game gives the ad manager.
	/// </summary>
	const int k_rewarded = 0, k_interstitial = 1, k_offers = 2;

	static FuseSDK StartWithAds(params string[] zonesWithAd)
	{
		Scene.Start();
		FuseSDK fuse = FuseSDK.Get;
		// Only zones named here have an ad to load; the static callbacks are cleared so handlers
		// from an earlier test cannot fire.
		fuse.m_zonesWithAd.UnionWith(zonesWithAd);
		ZalnoviaAds.IncentivePerformed = null;
		ZalnoviaAds.AdClosed = null;
		return fuse;
	}

	[Fact]
	public void PrioritiesFromTheConfigurationReorderPadAndDropNetworksAsEachArrives()
	{
		FuseSDK fuse = StartWithAds();
		fuse.m_gameConfiguration["VideoAdNetwork.AdColony.Priority"] = "3";
		fuse.m_gameConfiguration["InterstitialAdNetwork.Fuse.Priority"] = "-1";
		fuse.m_gameConfiguration["InterstitialAdNetwork.MoPub.Priority"] = "many";
		// The configuration is applied only after a frame, so the list is still the one Game set.
		Assert.Equal(new[] { Video.k_eFuse }, ZalnoviaAds.Get.VideoAdNetworkList);
		PlayerLoop.Frame();
		// Priority 3 puts the video network at index 2, padding index 1 with none behind Fuse; the
		// interstitial Fuse entry at -1 leaves only none, and the priority that is not a number is
		// ignored.
		Assert.Equal(new[] { Video.k_eFuse, Video.k_eNone, Video.k_eAdColony }, ZalnoviaAds.Get.VideoAdNetworkList);
		Assert.Equal(new[] { Interstitial.k_eNone }, ZalnoviaAds.Get.InterstitialAdNetworkList);

		// On a clash the later network in the enum takes the slot.
		fuse.m_gameConfiguration["VideoAdNetwork.SponsorPay.Priority"] = "2";
		fuse.m_gameConfiguration["VideoAdNetwork.Fuse.Priority"] = "2";
		FuseSDK.GameConfigurationReceived();
		// Fuse moving to index 1 leaves index 0 padded with none.
		Assert.Equal(new[] { Video.k_eNone, Video.k_eFuse, Video.k_eAdColony }, ZalnoviaAds.Get.VideoAdNetworkList);
	}

	[Fact]
	public void ARewardedVideoIsCachedShownRewardedAndClosed()
	{
		FuseSDK fuse = StartWithAds("Rewarded");
		fuse.m_rewardedZones["Rewarded"] = new RewardedInfo("Coins", 50);
		ZalnoviaAds ads = ZalnoviaAds.Get;
		string reward = null;
		int amount = 0, closed = 0;
		ZalnoviaAds.IncentivePerformed = delegate (string name, int quantity) { reward = name; amount += quantity; };
		ZalnoviaAds.AdClosed = delegate () { closed++; };
		PlayerLoop.Frame();

		ads.CacheVideoIncentive(k_rewarded);
		// Caching completes on the next frame, so the incentive is not yet available right after
		// the call.
		Assert.False(ads.IsVideoIncentiveAvailable(k_rewarded));
		PlayerLoop.Frame();
		Assert.True(ads.IsVideoIncentiveAvailable(k_rewarded));
		Assert.Equal(50, ads.VideoIncentiveAmount());
		Assert.Equal("Coins", ads.VideoIncentiveName());

		// The ad counts as showing until a frame passes; then the reward callback gets the zone's
		// reward once, the close callback runs once and the cached ad is used up.
		Assert.True(ads.ShowVideoIncentive());
		Assert.True(ZalnoviaAds.IsShowingAd);
		PlayerLoop.Frame();
		Assert.Equal("Coins", reward);
		Assert.Equal(50, amount);
		Assert.Equal(1, closed);
		Assert.False(ZalnoviaAds.IsShowingAd);
		Assert.False(ads.IsVideoIncentiveAvailable(k_rewarded));
		Assert.Equal(new[] { "VideoWatched [Reward, Coins], [Quantity, 50]" }, fuse.m_events);
	}

	[Fact]
	public void AZoneWithoutAnAdOrAReward()
	{
		FuseSDK fuse = StartWithAds("Interstitial");
		fuse.m_rewardedZones["Offers"] = new RewardedInfo("Coins", 50);
		ZalnoviaAds ads = ZalnoviaAds.Get;
		PlayerLoop.Frame();
		ads.CacheVideoIncentive(k_interstitial);
		PlayerLoop.Frame();
		ads.CacheVideoIncentive(k_offers);
		PlayerLoop.Frame();

		// The interstitial zone has an ad but no reward, so it caches yet offers no incentive and
		// an amount of -1; Offers has a reward but no ad, so it never becomes available.
		Assert.True(ads.IsAdCached(k_interstitial));
		Assert.False(ads.IsVideoIncentiveAvailable(k_interstitial));
		Assert.Equal(-1, ads.VideoIncentiveAmount());
		Assert.False(ads.ShowVideoIncentive());
		Assert.False(ads.IsVideoIncentiveAvailable(k_offers));
	}

	[Fact]
	public void InterstitialsShowOneAtATimeAndReloadsWaitTheirTurn()
	{
		StartWithAds("Interstitial", "Offers");
		ZalnoviaAds ads = ZalnoviaAds.Get;
		int closed = 0;
		ZalnoviaAds.AdClosed = delegate () { closed++; };
		PlayerLoop.Frame();

		ads.CacheAd(k_interstitial);
		ads.CacheAd(k_offers);
		// Loads run one at a time: the Offers request waits a frame until the interstitial load
		// finishes.
		PlayerLoop.Frame();
		Assert.True(ads.IsAdCached(k_interstitial));
		Assert.False(ads.IsAdCached(k_offers));
		PlayerLoop.Frame();
		Assert.True(ads.IsAdCached(k_offers));

		ads.ShowAd(k_interstitial);
		ads.ShowAd(k_offers);
		// The second show is refused while one is on screen; the recache asked for during the show
		// starts only after it closes.
		Assert.Equal(k_interstitial, ZalnoviaAds.ShowingAdZone);
		ads.CacheAd(k_interstitial);
		PlayerLoop.Frame();
		Assert.Equal(1, closed);
		Assert.False(ZalnoviaAds.IsShowingAd);
		Assert.False(ads.IsAdCached(k_interstitial));
		Assert.True(ads.IsAdCached(k_offers));
		PlayerLoop.Frame();
		Assert.True(ads.IsAdCached(k_interstitial));
	}

	[Fact]
	public void AFailedPreloadStartsTheQueuedZoneAndZonesOutsideTheListAreNone()
	{
		StartWithAds("Offers");
		ZalnoviaAds ads = ZalnoviaAds.Get;
		PlayerLoop.Frame();
		ads.CacheAd(k_interstitial);
		ads.CacheAd(k_offers);
		// The interstitial zone has no ad, so its load fails and the queued Offers load starts on
		// the next frame.
		PlayerLoop.Frame();
		PlayerLoop.Frame();
		Assert.False(ads.IsAdCached(k_interstitial));
		Assert.True(ads.IsAdCached(k_offers));

		// Index 3 lies past the three zone names, so it caches nothing and has an empty name.
		ads.CacheAd(3);
		PlayerLoop.Frame();
		Assert.False(ads.IsAdCached(3));
		Assert.Equal(string.Empty, ads.FuseZoneName(3));
	}

	[Fact]
	public void AFuseEntryWithTheFuseToggleOffHasNothingCachedAndCachesNothing()
	{
		StartWithAds("Interstitial");
		// This second ad manager never has m_bUseFuse set, unlike the one Game builds, and the
		// test expects it to cache nothing despite Fuse entries in its lists.
		GameObject gameObject = new GameObject("Ads");
		gameObject.SetActive(false);
		ZalnoviaAds ads = gameObject.AddComponent<ZalnoviaAds>();
		ads.m_fuseZoneNames = new string[] { "Interstitial" };
		ads.VideoAdNetworkList = new[] { Video.k_eFuse };
		ads.InterstitialAdNetworkList = new[] { Interstitial.k_eFuse };
		ads.BannerAdNetworkList = new ZalnoviaAds.EBannerAdNetwork[0];
		gameObject.SetActive(true);

		ads.CacheAd(0);
		ads.CacheVideoIncentive(0);
		PlayerLoop.Frame();
		Assert.False(ads.IsAdCached(0));
		Assert.Equal(Video.k_eNone, ads.VideoIncentiveNetworkReady(0));
	}

	[Fact]
	public void OffersShowOnlyWhereTheZoneHoldsOneAndBannersHaveNoNetwork()
	{
		FuseSDK fuse = StartWithAds("Offers");
		fuse.m_iapOfferZones.Add("Offers");
		ZalnoviaAds ads = ZalnoviaAds.Get;
		PlayerLoop.Frame();

		// Only Offers is an IAP offer zone; showing the offer still needs its ad cached first.
		Assert.False(ads.IsIAPOfferAvailable(k_interstitial));
		Assert.True(ads.IsIAPOfferAvailable(k_offers));
		Assert.False(ads.FuseShowIAPOffer());
		ads.CacheAd(k_offers);
		PlayerLoop.Frame();
		Assert.False(ads.FuseShowVirtualOffer());
		Assert.True(ads.FuseShowIAPOffer());
		Assert.True(ZalnoviaAds.IsShowingAd);

		// The empty banner list from Game leaves ShowBanner without a network.
		Assert.False(ads.ShowBanner());
		Assert.False(ads.OfferWallAvailable());
	}
}
