/*
 * Picks and drives ad networks for video incentives, interstitials and banners from three
 * priority-ordered arrays, which A/B test attributes can reorder at Awake and again whenever new
 * test data arrives. Every public call takes an optional zone; any value other than
 * k_nCurrentAdZone overwrites the stored current zone, and later calls and the Fuse helpers read
 * it from there. Of the listed networks, only k_eFuse entries reach an SDK call; the others are
 * passed over during each scan. Fuse ads are tracked per zone with queued and cached flag arrays
 * and a single in-flight preload. FuseCacheAd starts or queues a preload,
 * OnFuseAdAvailabilityResponse records the result and starts the next queued zone, and
 * OnFuseAdWillClose empties the shown zone and preloads it again if it was queued. A completed
 * rewarded ad goes through VideoWatched to analytics and the static IncentivePerformed and
 * UpdateVideoDetails callbacks.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Diagnostics;
using Debug = UnityEngine.Debug;


/// <summary>
/// One instance is reached through Get. The static IsShowingAd and ShowingAdZone read its fields.
/// The Fuse handlers are attached only once a Fuse analytics session is running.
/// </summary>
public class ZalnoviaAds : ZalnoviaSingleton<ZalnoviaAds>
{
	public const int k_nDefaultAdZone = ZalnoviaAdZone.k_nDefaultAdZone;
	/// <summary>
	/// Sentinel for the zone parameters: passing it keeps the stored CurrentAdZone, while any other
	/// value replaces it. Internal calls pass it so that they reuse the zone their caller has just
	/// set.
	/// </summary>
	public const int k_nCurrentAdZone = -2;
	
	const string k_sVideoWatchedKey = "VideoWatched";
	const string k_sFuseDefaultZoneName = "";
	
	public static System.Action InterstitialClosed;
	/// <summary>
	/// Raised from VideoWatched with the reward name and quantity after a rewarded ad completes. It
	/// is null-checked before the call, so having no subscriber is allowed.
	/// </summary>
	public static System.Action<string, int> IncentivePerformed;
	public static System.Action UpdateVideoDetails;
	public static System.Action VideoCacheStateChanged;
	/// <summary>
	/// Raised last in OnFuseAdWillClose, after the showing flag and the cached flag have been
	/// reset, so handlers already see the closed state and may start another ad.
	/// </summary>
	public static System.Action AdClosed;
	
	/// <summary>
	/// Priority order: scans run from index 0 and stop at the first network that answers, so
	/// earlier entries win. k_eNone entries, including holes left by ApplyLatestABTestData, are
	/// skipped.
	/// </summary>
	public EVideoAdNetwork[] VideoAdNetworkList;
	
	public EInterstitialAdNetwork[] InterstitialAdNetworkList;
	
	public EBannerAdNetwork[] BannerAdNetworkList;
	
	/// <summary>
	/// Shared by the interstitial, banner and every Fuse show path. ShowAd and ShowBanner refuse to
	/// start while it is set. It is cleared by OnFuseAdWillClose, by HideBanner, or by a show
	/// attempt that found no network.
	/// </summary>
	bool m_bShowingAd = false;
	
	public static bool IsShowingAd
	{
		get { return Get.m_bShowingAd; }
	}
	
	public static int ShowingAdZone
	{
		get { return Get.m_nShowingAdZone; }
	}
	
	[Serializable]
	public enum ZalnoviaMetroAdHorizontalAlignment
	{
		Center,
		Left,
		Right,
		Stretch
	}
	
	[Serializable]
	public class ZalnoviaMetroAdConfig
	{
		public double height;
		public double width;
		public bool isAutoRefreshEnabled;
		public RectOffset margins;
		public string adUnitId;
		public string applicationId;
		public ZalnoviaMetroAdHorizontalAlignment verticalAlignment;
		public ZalnoviaMetroAdHorizontalAlignment horizontalAlignment;
	}
	
	/// <summary>
	/// -2 until ShowAd, ShowBanner or a Fuse show records a zone. OnFuseAdWillClose clears the
	/// cached flag of this zone.
	/// </summary>
	private int m_nShowingAdZone = -2;
	/// <summary>
	/// Starts at the default zone and changes whenever a public method receives an explicit zone.
	/// </summary>
	private int m_nCurrentAdZone = k_nDefaultAdZone;
	
	[Header("AdColony")]
	public bool	m_bUseAdColony = false;
    
	public string	m_sAdColonyAppVersion = "1.0";
	public string	m_sAdColonyAppID = string.Empty;	
	public string	m_sAdColonyZoneID = string.Empty;
	public string	m_sAdColonyZone2ID = string.Empty;
	public string	m_sAdColonyZone3ID = string.Empty;
	public string	m_sAdColonyZone4ID = string.Empty;
 
	public bool	m_bUseAdMobBanners = false;
 	public bool	m_bUseAdMobInterstitials = false;	
	[Header("AdMob")]
	public string k_sAdMobBannerAdUnitId = string.Empty;
	public string k_sAdMobInterstitialAdUnitId = string.Empty;

	[Header("AdWhirl")]
	public bool	m_bUseAdWhirl = false;
	public string m_sAdWhirlAppID = string.Empty;

	[Header("AppLovin")]
	public bool m_bUseAppLovin = false;
	public string m_sAppLovinKey;
	bool m_bAppLovinBannerLoaded = false;
	bool m_bAppLovinInterstitialLoaded = false;
	bool m_bAppLovinVideoLoaded = false;

	[Header("ChartBoost")]
	public bool m_bUseChartBoost = false;
	public string m_sChartBoostAppID = string.Empty;
	public string m_sChartBoostAppSig = string.Empty;

	[Header("ColorTV")]
	public string		m_sColorTvAppId = string.Empty;
	public string[]		m_sColorTvZoneNames = new string[0];
	public bool			m_bColorTvDebugMode = false;
	private bool[]		m_bColorTvPlacementAdCached = null;
	/// <summary>
	/// -2 means no Fuse preload is in flight. FuseCacheAd treats anything below
	/// ZalnoviaAdZone.k_nDefaultAdZone as none, while OnFuseAdWillClose compares with -2 exactly, so
	/// the marker must stay -2.
	/// </summary>
	int m_pendingPreloadedZone = -2;

	[Header("Fuse")]
	public bool			m_bUseFuse = false;
	/// <summary>
	/// Indexed by zone number: FuseZoneName maps zone n to element n, and its length sets the size
	/// of the queued and cached flag arrays.
	/// </summary>
	public string[]		m_fuseZoneNames = null;
	public string[]		m_fuseSandboxZoneNames = null;
	/// <summary>
	/// Allocated in Awake_Fuse only when m_bUseFuse is set, with one slot more than FuseZoneNames;
	/// zone n lives at slot n+1. A zone is queued when a cache request for it could not start at
	/// once.
	/// </summary>
	private bool[]		m_isZoneQueued = null;
	private bool[]		m_isZoneCached = null;

	[Header("HeyZap")]
	public bool m_bUseHeyZap = false;
	public int m_nHeyZapId = 0;
	
	[Header("Iddiction")]
	public bool	m_bUseIddiction = true;
	public string m_sIddictionAppHandle = string.Empty;
	public string m_sIddictionAppSecret = string.Empty;
	
	[Header("iAd")]
	public bool	m_bUseIAdInterstitials = false;
	public bool	m_bUseIAdBanners = false;
	
	[Header("Microsoft")]
	public bool m_bUseMicrosoft = false;
	public ZalnoviaMetroAdConfig[] m_microsoftAdZones;

	public bool m_bLogAnalytics = true;
	
	[Header("MoPub")]
	public bool m_bUseMoPub = false;
	public string m_bMoPubITunesAppID		= @"YOUR_ITUNES_APP_ID";
	public string m_sMoPubAdUnitId = string.Empty;
	public string m_sMoPubAdUnitIdTablet = string.Empty;

	[Header("MobileAppTracking")]
	public bool m_bUseHasOffers = false;
	public string m_sHasOffersAdvertiserId = string.Empty;
	public string m_sHasOffersAdvertiserKey = string.Empty;
	private GameObject m_tuneDelegate;

	[Header("SponsorPay")]
	public bool m_bUseSponsorPay = false;
	public bool m_bUseSponsorPayVideos = false;
	public string m_sSponsorPayAppId = String.Empty;
	public string m_sSponsorPaySecurityToken = String.Empty;
	public string m_sSponsorPayCurrencyId = String.Empty;

	public short m_nDelayValue = 0;
	
	const string k_sSponsorPayCoinsReceived = "SponsorPayCoinsReceieved";
	
	[Header("Supersonic")]
	public bool m_bUseSupersonicVideos = false;
	public bool m_bUseSupersonicOfferwall = false;
	public string m_sSupersonicAppKey = string.Empty;
	public int m_nSupersonicAdZone = ZalnoviaAds.k_nDefaultAdZone;
	public string m_sSupersonicRewardCurrency = String.Empty;
	public bool m_bSupersonicGetLocation = false;
	
	
	/// <summary>
	/// Applies A/B test priorities before the Fuse setup runs, then subscribes so that every later
	/// ABTestDataReceived reorders the lists again while the game runs.
	/// </summary>
	void Awake()
	{
		ApplyLatestABTestData();
		ZalnoviaAnalytics.Get.ABTestDataReceived += ApplyLatestABTestData;
		
		Awake_Fuse();
	}

	// Use this for initialization
	void Start () {
		
	}
	
	void OnDestroy()
	{
		// The handler is removed only while the analytics singleton still exists; OnDestroy_Fuse
		// then detaches the Fuse handlers.
		if (ZalnoviaSingleton<ZalnoviaAnalytics>.Exists)
			ZalnoviaAnalytics.Get.ABTestDataReceived -= ApplyLatestABTestData;
		OnDestroy_Fuse();
	}

	/// <summary>
	/// Rebuilds all three network lists from attributes named
	/// &lt;List&gt;AdNetwork.&lt;Name&gt;.Priority. Zero leaves a network where it is, a negative
	/// value removes it, and a value p of 1 or more moves it to index p-1.
	/// </summary>
	public void ApplyLatestABTestData()
	{
		// Video ad network lists
		foreach (EVideoAdNetwork eAdNetwork in Enum.GetValues(typeof(EVideoAdNetwork)))
		{
			// Keys use the enum member name without its three-character prefix, so every member
			// must keep the k_e prefix; for example k_eAdColony reads
			// VideoAdNetwork.AdColony.Priority.
			string sAdNetworkName = eAdNetwork.ToString().Substring("k_e".Length);
			int nPriority = ZalnoviaAnalytics.GetABTestAttributeInt(
				"VideoAdNetwork."+sAdNetworkName+".Priority",
				0);
			// A nonzero priority first turns every existing entry of this network into k_eNone, so
			// a moved network leaves a hole behind instead of appearing twice.
			if (nPriority != 0)
			{
				for (int n = 0; n < VideoAdNetworkList.Length; n++)
				{
					if (VideoAdNetworkList[n] == eAdNetwork)
						VideoAdNetworkList[n] = EVideoAdNetwork.k_eNone;
				}
			}
			// Priorities are 1-based. The network overwrites whatever sat at index p-1, and that
			// displaced network drops out of the list.
			if (nPriority >= 1)
			{
				int nIndex = nPriority - 1;
				// The list grows when the index is past its end and is padded with k_eNone.
				// Example: [Fuse, AdColony] with AdColony at priority 4 first becomes [Fuse,
				// None], then [Fuse, None, None, AdColony].
				if(nIndex >= VideoAdNetworkList.Length)
				{
					EVideoAdNetwork[] newVideoAdNetworkList = new EVideoAdNetwork[nIndex+1];
					for (int n = 0; n < nIndex; n++)
						newVideoAdNetworkList[n] = (n < VideoAdNetworkList.Length) ? VideoAdNetworkList[n] : EVideoAdNetwork.k_eNone;
					VideoAdNetworkList = newVideoAdNetworkList;
				}
				VideoAdNetworkList[nIndex] = eAdNetwork;
			}
		}
		
		// Interstitial ad network lists
		foreach (EInterstitialAdNetwork eAdNetwork in Enum.GetValues(typeof(EInterstitialAdNetwork)))
		{
			string sAdNetworkName = eAdNetwork.ToString().Substring("k_e".Length);
			int nPriority = ZalnoviaAnalytics.GetABTestAttributeInt(
				"InterstitialAdNetwork."+sAdNetworkName+".Priority",
				0);
			// Same removal and placement as the video list, keyed
			// InterstitialAdNetwork.<Name>.Priority.
			if (nPriority != 0)
			{
				for (int n = 0; n < InterstitialAdNetworkList.Length; n++)
				{
					if (InterstitialAdNetworkList[n] == eAdNetwork)
						InterstitialAdNetworkList[n] = EInterstitialAdNetwork.k_eNone;
				}
			}
			if (nPriority >= 1)
			{
				int nIndex = nPriority - 1;
				if(nIndex >= InterstitialAdNetworkList.Length)
				{
					EInterstitialAdNetwork[] newInterstitialAdNetworkList = new EInterstitialAdNetwork[nIndex+1];
					for (int n = 0; n < nIndex; n++)
						newInterstitialAdNetworkList[n] = (n < InterstitialAdNetworkList.Length) ? InterstitialAdNetworkList[n] : EInterstitialAdNetwork.k_eNone;
					InterstitialAdNetworkList = newInterstitialAdNetworkList;
				}
				InterstitialAdNetworkList[nIndex] = eAdNetwork;
			}
		}
		
		// Banner ad network lists
		foreach (EBannerAdNetwork eAdNetwork in Enum.GetValues(typeof(EBannerAdNetwork)))
		{
			string sAdNetworkName = eAdNetwork.ToString().Substring("k_e".Length);
			int nPriority = ZalnoviaAnalytics.GetABTestAttributeInt(
				"BannerAdNetwork."+sAdNetworkName+".Priority",
				0);
			// Same removal and placement again, keyed BannerAdNetwork.<Name>.Priority.
			if (nPriority != 0)
			{
				for (int n = 0; n < BannerAdNetworkList.Length; n++)
				{
					if (BannerAdNetworkList[n] == eAdNetwork)
						BannerAdNetworkList[n] = EBannerAdNetwork.k_eNone;
				}
			}
			if (nPriority >= 1)
			{
				int nIndex = nPriority - 1;
				if(nIndex >= BannerAdNetworkList.Length)
				{
					EBannerAdNetwork[] newBannerAdNetworkList = new EBannerAdNetwork[nIndex+1];
					for (int n = 0; n < nIndex; n++)
						newBannerAdNetworkList[n] = (n < BannerAdNetworkList.Length) ? BannerAdNetworkList[n] : EBannerAdNetwork.k_eNone;
					BannerAdNetworkList = newBannerAdNetworkList;
				}
				BannerAdNetworkList[nIndex] = eAdNetwork;
			}
		}
	}
	
	/// <summary>
	/// This state is shared by every public call and the Fuse helpers. The Fuse callbacks save and
	/// restore it around FuseCacheAd so that the caller's zone survives.
	/// </summary>
	public int CurrentAdZone
	{
		get { return m_nCurrentAdZone; }
		set { m_nCurrentAdZone = value; }
	}

	/// <summary>
	/// Reached from OnFuseRewardAdCompleted. It logs analytics only when m_bLogAnalytics is set and
	/// then always notifies both static callbacks.
	/// </summary>
	void VideoWatched(string sRewardName, int nQuantity)
	{
		ZalnoviaCore.Log("ZalnoviaAds: VideoWatched "+sRewardName+"x"+nQuantity);
		if (m_bLogAnalytics)
		{
			// A null or empty reward name logs the bare event with no Reward or Quantity fields.
			if (string.IsNullOrEmpty(sRewardName))
			{
				ZalnoviaAnalytics.Log(k_sVideoWatchedKey);
			}
			else
			{		
				Dictionary<string, string> dictEvent = new Dictionary<string, string>();
				dictEvent.Add("Reward",sRewardName);
				dictEvent.Add("Quantity",nQuantity.ToString());
				ZalnoviaAnalytics.Log(k_sVideoWatchedKey, dictEvent);
			}
		}

		if (IncentivePerformed != null)
			IncentivePerformed(sRewardName, nQuantity);
		if (UpdateVideoDetails != null)
			UpdateVideoDetails();
	}

	/// <summary>
	/// Returns the first positive amount a k_eFuse entry reports, in list order. If none is
	/// positive, the last Fuse answer is returned, and -1 if the list holds no k_eFuse entry.
	/// </summary>
	public int VideoIncentiveAmount(int nAdZone = k_nCurrentAdZone)
	{
		int nRewardAmount = -1;
		// As in every public method here, an explicit zone is stored and stays current for later
		// calls.
		CurrentAdZone = (nAdZone == k_nCurrentAdZone) ? CurrentAdZone : nAdZone;
		
		for (int i = 0; i < VideoAdNetworkList.Length; i++)
		{
			if (VideoAdNetworkList[i] == EVideoAdNetwork.k_eFuse)
			{
				nRewardAmount = FuseGetVideoRewardAmount();
				if (nRewardAmount > 0)
					return nRewardAmount;
			}
			else if (VideoAdNetworkList[i] == EVideoAdNetwork.k_eNone)
			{
				continue;
			}
			else if (VideoAdNetworkList[i] == EVideoAdNetwork.k_eSponsorPay)
			{
				continue;
			}
			else if (VideoAdNetworkList[i] == EVideoAdNetwork.k_eSupersonic)
			{
				continue;
			}
			else if (VideoAdNetworkList[i] == EVideoAdNetwork.k_eColorTV)
			{
				// No information about videos watched is known
			}
		}

		return nRewardAmount;
	}
	
	/// <summary>
	/// Returns the first non-empty Fuse reward name, and an empty string when no entry supplies
	/// one.
	/// </summary>
	public string VideoIncentiveName(int nAdZone = k_nCurrentAdZone)
	{
		string incentiveName = string.Empty;
		CurrentAdZone = (nAdZone == k_nCurrentAdZone) ? CurrentAdZone : nAdZone;
		
		for (int i = 0; i < VideoAdNetworkList.Length; i++)
		{
			if (VideoAdNetworkList[i] == EVideoAdNetwork.k_eFuse)
			{		
				incentiveName = FuseVideoIncentiveName();
				if (!string.IsNullOrEmpty(incentiveName))
					return incentiveName;
			}
			else if (VideoAdNetworkList[i] == EVideoAdNetwork.k_eNone)
			{
				continue;
			}
			else if (VideoAdNetworkList[i] == EVideoAdNetwork.k_eSponsorPay)
			{
				continue;
			}
			else if (VideoAdNetworkList[i] == EVideoAdNetwork.k_eSupersonic)
			{	
				
			}
			 
		}
		
		return incentiveName;
	}
	
	public bool IsIAPOfferAvailable(int nAdZone = k_nCurrentAdZone)
	{
		CurrentAdZone = (nAdZone == k_nCurrentAdZone) ? CurrentAdZone : nAdZone;
		
		return IsFuseIAPOfferAvailable();
	}
	
	public bool IsVideoIncentiveAvailable(int nAdZone = k_nCurrentAdZone)
	{
		// True only when a network is ready and the reward amount is positive. For example, a
		// cached Fuse zone whose reward lookup gives -1 still yields false.
		CurrentAdZone = (nAdZone == k_nCurrentAdZone) ? CurrentAdZone : nAdZone;
		
		// Both checks get k_nCurrentAdZone, so they use the zone stored one line above.
		return ((VideoIncentiveNetworkReady(k_nCurrentAdZone) != EVideoAdNetwork.k_eNone) && (VideoIncentiveAmount(k_nCurrentAdZone) > 0));
	}
	
	/// <summary>
	/// Check if a video incentive is available. Return the network that is ready to serve a video ad
	/// </summary>
	public EVideoAdNetwork VideoIncentiveNetworkReady(int nAdZone = k_nCurrentAdZone)
	{
		// Only a k_eFuse entry whose zone has its cached flag set can be returned; otherwise the
		// scan ends with k_eNone.
		CurrentAdZone = (nAdZone == k_nCurrentAdZone) ? CurrentAdZone : nAdZone;

		for (int i = 0; i < VideoAdNetworkList.Length; i++)
		{
			if (VideoAdNetworkList[i] == EVideoAdNetwork.k_eFuse)
			{
				if (IsFuseAdCached())
					return VideoAdNetworkList[i];
			}
			else if (VideoAdNetworkList[i] == EVideoAdNetwork.k_eNone)
			{
				continue;
			}
			else if (VideoAdNetworkList[i] == EVideoAdNetwork.k_eSponsorPay)
			{
				continue;
			}
			else if (VideoAdNetworkList[i] == EVideoAdNetwork.k_eSupersonic)
			{
				continue;
			}
			else if (VideoAdNetworkList[i] == EVideoAdNetwork.k_eAppLovin)
			{
				continue;
			}
			else if (VideoAdNetworkList[i] == EVideoAdNetwork.k_eColorTV)
			{
				
			}
		}

		return EVideoAdNetwork.k_eNone;
	}
	
	/// <summary>
	/// Shows a video ad to initiate a video incentive. This can return false if no video is available or it 
	/// is unable to display one
	/// </summary>
	public bool ShowVideoIncentive(int nAdZone = k_nCurrentAdZone)
	{
		
		// ShowUncached lets Fuse show even when the cached flag is clear. FuseShowRewardAd still
		// needs the zone to report a reward, and the method returns false if no entry succeeds.
		CurrentAdZone = (nAdZone == k_nCurrentAdZone) ? CurrentAdZone : nAdZone;
		
		for (int i = 0; i < VideoAdNetworkList.Length; i++)
		{
			if (VideoAdNetworkList[i] == EVideoAdNetwork.k_eFuse)
			{
				if (FuseShowRewardAd(ZalnoviaAds.AdShowOptions.ShowUncached))
					return true;
			}
			else if (VideoAdNetworkList[i] == EVideoAdNetwork.k_eNone)
			{
				continue;
			}
			else if (VideoAdNetworkList[i] == EVideoAdNetwork.k_eSponsorPay)
			{
				continue;
			}
			else if (VideoAdNetworkList[i] == EVideoAdNetwork.k_eSupersonic)
			{
				continue;
			}
			else if (VideoAdNetworkList[i] == EVideoAdNetwork.k_eAppLovin)
			{
				continue;
			}
			else if (VideoAdNetworkList[i] == EVideoAdNetwork.k_eColorTV)
			{

			}
		}

		return false;
	}
	
	/// <summary>
	/// Caches a video ad to initiate a video incentive
	/// </summary>
	public void CacheVideoIncentive(int nAdZone = k_nCurrentAdZone)
	{
		
		CurrentAdZone = (nAdZone == k_nCurrentAdZone) ? CurrentAdZone : nAdZone;
		
		for (int i = 0; i < VideoAdNetworkList.Length; i++)
		{
			if (VideoAdNetworkList[i] == EVideoAdNetwork.k_eFuse)
			{
				// Runs once per k_eFuse entry. A second entry, reached while the first preload is
				// pending, only marks the zone as queued.
				FuseCacheAd();
			}
			
			if (VideoAdNetworkList[i] == EVideoAdNetwork.k_eColorTV)
			{
			}
		}
	}
	
	public void CacheAd(int nAdZone = k_nCurrentAdZone)
	{
		CurrentAdZone = (nAdZone == k_nCurrentAdZone) ? CurrentAdZone : nAdZone;
		
		for (int i = 0; i < InterstitialAdNetworkList.Length; i++)
		{
			if (InterstitialAdNetworkList[i] == EInterstitialAdNetwork.k_eFuse)
			{
				// Interstitials share the same Fuse zone cache as videos, so this and
				// CacheVideoIncentive drive the same preload state.
				FuseCacheAd();
			}
		}
	}
	
	public void ShowAd (int nAdZone = k_nCurrentAdZone)
	{
		ZalnoviaCore.Log("ZalnoviaAds: show interstitial. Already showing ad=" + m_bShowingAd);
		// Nothing is attempted while another ad is showing, or when the interstitial list is null
		// or empty.
		if (m_bShowingAd == true || InterstitialAdNetworkList == null || InterstitialAdNetworkList.Length == 0)
			return;

		CurrentAdZone = (nAdZone == k_nCurrentAdZone) ? CurrentAdZone : nAdZone;
		
		// The flag and the zone are recorded before any network is tried, so FuseShowAd and the
		// later close callback refer to this zone.
		m_bShowingAd = true;
		m_nShowingAdZone = CurrentAdZone;
		
		for (int i = 0; i < InterstitialAdNetworkList.Length; i++)
		{
			if (InterstitialAdNetworkList[i] == EInterstitialAdNetwork.k_eHeyZap)
			{
				continue;
			}
			else if (InterstitialAdNetworkList[i] == EInterstitialAdNetwork.k_eFuse)
			{
				// On success, the flag stays set until OnFuseAdWillClose clears it.
				if (FuseShowAd(ZalnoviaAds.AdShowOptions.ShowUncached))
					return;
			}
			else if (InterstitialAdNetworkList[i] == EInterstitialAdNetwork.k_eChartBoost)
			{
				continue;
			}
			else if (InterstitialAdNetworkList[i] == EInterstitialAdNetwork.k_eNone)
			{
				continue;
			}
			else if (InterstitialAdNetworkList[i] == EInterstitialAdNetwork.k_eMoPub)
			{
				continue;
			}
			else if (InterstitialAdNetworkList[i] == EInterstitialAdNetwork.k_eIAd)
			{
				continue;
			}
			else if (InterstitialAdNetworkList[i] == EInterstitialAdNetwork.k_eAppLovin)
			{
				continue;
			}
			else if (InterstitialAdNetworkList[i] == EInterstitialAdNetwork.k_eIddiction)
			{
				continue;
			}
			else if (InterstitialAdNetworkList[i] == EInterstitialAdNetwork.k_eAdMob)
			{
				continue;
			}
		}

		// Reached only when no entry showed an ad. m_nShowingAdZone keeps the zone that was just
		// tried.
		m_bShowingAd = false;
	}

	public bool IsAdCached(int nAdZone = k_nCurrentAdZone)
	{
		CurrentAdZone = (nAdZone == k_nCurrentAdZone) ? CurrentAdZone : nAdZone;
		// Passes k_nCurrentAdZone so the lookup uses the zone set on the line above.
		return (AdNetworkCached(ZalnoviaAds.k_nCurrentAdZone) != EInterstitialAdNetwork.k_eNone);
	}
	
	/// <summary>
	/// Only a k_eFuse entry with a cached zone can be returned; every other network is skipped.
	/// </summary>
	public EInterstitialAdNetwork AdNetworkCached(int nAdZone = k_nCurrentAdZone)
	{
		CurrentAdZone = (nAdZone == k_nCurrentAdZone) ? CurrentAdZone : nAdZone;
		
		for (int i = 0; i < InterstitialAdNetworkList.Length; i++)
		{
			if (InterstitialAdNetworkList[i] == EInterstitialAdNetwork.k_eChartBoost)
			{
				continue;
			}
			else if (InterstitialAdNetworkList[i] == EInterstitialAdNetwork.k_eNone)
			{
				continue;
			}
			else if (InterstitialAdNetworkList[i] == EInterstitialAdNetwork.k_eMoPub)
			{
				continue;
			}
			else if (InterstitialAdNetworkList[i] == EInterstitialAdNetwork.k_eHeyZap)
			{
				continue;
			}
			else if (InterstitialAdNetworkList[i] == EInterstitialAdNetwork.k_eFuse)
			{
				if (IsFuseAdCached())
					return InterstitialAdNetworkList[i];
			}
			else if (InterstitialAdNetworkList[i] == EInterstitialAdNetwork.k_eIAd)
			{
				continue;
			}
			else if (InterstitialAdNetworkList[i] == EInterstitialAdNetwork.k_eAppLovin)
			{
				continue;
			}
			else if (InterstitialAdNetworkList[i] == EInterstitialAdNetwork.k_eIddiction)
			{
				continue;
			}
			else if (InterstitialAdNetworkList[i] == EInterstitialAdNetwork.k_eAdMob)
			{
				continue;
			}
		}

		return EInterstitialAdNetwork.k_eNone;
	}
	
	public bool ShowBanner (float fScreenHeight = 0f, int nAdZone = k_nCurrentAdZone)
	{
		ZalnoviaCore.Log("ZalnoviaAds: show banner " + fScreenHeight + " showingad=" + m_bShowingAd);
		// Returns false at once while any ad, including an interstitial, holds the shared showing
		// flag.
		if (m_bShowingAd == true)
			return false;
		
		CurrentAdZone = (nAdZone == k_nCurrentAdZone) ? CurrentAdZone : nAdZone;		
		// Every path returns false. The flag is raised during the scan and dropped before
		// returning, but m_nShowingAdZone keeps the requested zone.
		m_bShowingAd = true;
		m_nShowingAdZone = CurrentAdZone;
	
		for (int i = 0; i < BannerAdNetworkList.Length; i++)
		{	
			if (BannerAdNetworkList[i] == EBannerAdNetwork.k_eNone)
			{
				continue;
			}
			else if (BannerAdNetworkList[i] == EBannerAdNetwork.k_eAdMob)
			{
				continue;
			}
			else if (BannerAdNetworkList[i] == EBannerAdNetwork.k_eAppLovin)
			{
				continue;
			}
			else if (BannerAdNetworkList[i] == EBannerAdNetwork.k_eMicrosoft)
			{
			}

		}

		m_bShowingAd = false;
		return false;
	}
	
	public void HideBanner(int nAdZone = k_nCurrentAdZone)
	{
		CurrentAdZone = (nAdZone == k_nCurrentAdZone) ? CurrentAdZone : nAdZone;

		// Clears the shared showing flag no matter which path set it, including a Fuse show.
		m_bShowingAd = false;
	}
	
	public bool IsBannerCached (int nAdZone = k_nCurrentAdZone)
	{
		CurrentAdZone = (nAdZone == k_nCurrentAdZone) ? CurrentAdZone : nAdZone;
		// BannerNetworkCached returns k_eNone on every path, so this is false.
		return (BannerNetworkCached(ZalnoviaAds.k_nCurrentAdZone) != EBannerAdNetwork.k_eNone);
	}
	
	public EBannerAdNetwork BannerNetworkCached(int nAdZone = k_nCurrentAdZone)
	{
		CurrentAdZone = (nAdZone == k_nCurrentAdZone) ? CurrentAdZone : nAdZone;
		
		for (int i = 0; i < BannerAdNetworkList.Length; i++)
		{	
			if (BannerAdNetworkList[i] == EBannerAdNetwork.k_eNone)
			{
				continue;
			}
			else if (BannerAdNetworkList[i] == EBannerAdNetwork.k_eAdMob)
			{
				continue;
			}
			else if (BannerAdNetworkList[i] == EBannerAdNetwork.k_eAppLovin)
			{
				continue;
			}
			else if (BannerAdNetworkList[i] == EBannerAdNetwork.k_eMicrosoft)
			{
			}
		}
		
		return EBannerAdNetwork.k_eNone;
	}
	
	public void LaunchOfferWall(int nAdZone = k_nCurrentAdZone)
	{
		CurrentAdZone = (nAdZone == k_nCurrentAdZone) ? CurrentAdZone : nAdZone;
		
	}
	
	public bool OfferWallAvailable(int nAdZone = k_nCurrentAdZone)
	{
		CurrentAdZone = (nAdZone == k_nCurrentAdZone) ? CurrentAdZone : nAdZone;
		
		return false;
	}
	
	public void RequestRewards(int nAdZone = k_nCurrentAdZone)
	{
		CurrentAdZone = (nAdZone == k_nCurrentAdZone) ? CurrentAdZone : nAdZone;
		
	}
	
#region Fuse
	public string[] FuseZoneNames { get { return m_fuseZoneNames; } }

	public string FuseZoneName (int index)
	{
		// Out-of-range indexes, negative zones included, give an empty string instead of throwing,
		// and callers pass that name on to the SDK.
		if (index < 0 || index >= FuseZoneNames.Length)
			return string.Empty;
		
		return FuseZoneNames[index];

	}
	
	//we MUST keep track of the zone a request occured on because Fuse doesn't store it.
	private bool IsZoneQueued (int nZone)
	{
		// Accepts zones from ZalnoviaAdZone.k_nDefaultAdZone up to FuseZoneNames.Length-1 and
		// reads slot nZone+1. With 3 names the array has 4 slots: zone 2 reads slot 3, and zone 3
		// is rejected as false.
		if (nZone < ZalnoviaAdZone.k_nDefaultAdZone || nZone >= m_isZoneQueued.Length - 1)
			return false;
		
		return m_isZoneQueued[nZone + 1];
	}
	
	private void SetZoneQueued (int nZone, bool status)
	{
		// Same bounds as IsZoneQueued; an out-of-range zone is ignored without any error.
		if (nZone < ZalnoviaAdZone.k_nDefaultAdZone || nZone >= m_isZoneQueued.Length - 1)
			return;
		m_isZoneQueued[nZone + 1] = status;
	}
	
	private bool IsZoneCached (int nZone)
	{
		// Same bounds and slot offset as the queued array, applied to the cached flags.
		if (nZone < ZalnoviaAdZone.k_nDefaultAdZone || nZone >= m_isZoneCached.Length - 1)
			return false;
		
		return m_isZoneCached[nZone + 1];
	}
	
	private void SetZoneCached (int nZone, bool status)
	{
		// Out-of-range zones are ignored, so a bad zone can never mark a slot as cached.
		if (nZone < ZalnoviaAdZone.k_nDefaultAdZone || nZone >= m_isZoneCached.Length - 1)
			return;
		
		m_isZoneCached[nZone + 1] = status;
	}
	
	void Awake_Fuse ()
	{
		// Skipped entirely when Fuse is off, which leaves both flag arrays null.
		if (m_bUseFuse)
		{
			ZalnoviaAnalytics.SessionStarted += AnalyticsSessionStarted;
			// If the Fuse session is already running, the handlers are attached now; otherwise
			// AnalyticsSessionStarted attaches them when the session begins.
			if (ZalnoviaAnalytics.IsSessionStarted(ZalnoviaAnalytics.EAnalyticsProvider.k_eFuse))
			{
				FuseStartAds();
			}
			else
			{
				ZalnoviaCore.Log("ZalnoviaAds[Fuse]: waiting for Fuse session to start...");
			}
			
			// Sized from FuseZoneNames, so the zone names must be assigned before Awake runs.
			m_isZoneQueued = new bool[FuseZoneNames.Length + 1];
			m_isZoneCached = new bool[FuseZoneNames.Length + 1];
		}
	}
	
	void OnDestroy_Fuse()
	{
		if (m_bUseFuse)
		{
			ZalnoviaAnalytics.SessionStarted -= AnalyticsSessionStarted;
			
			// Removing a handler that was never attached is a no-op for C# events, so this is
			// harmless when the session never started.
			FuseSDK.AdAvailabilityResponse -= OnFuseAdAvailabilityResponse;
			FuseSDK.AdWillClose -= OnFuseAdWillClose;
			FuseSDK.RewardedAdCompletedWithObject -= OnFuseRewardAdCompleted;
		}
	}

	void AnalyticsSessionStarted(ZalnoviaAnalytics.EAnalyticsProvider eProvider)
	{
		// Other analytics providers are ignored; only a Fuse session starts the Fuse ads.
		if (eProvider == ZalnoviaAnalytics.EAnalyticsProvider.k_eFuse)
		{
			FuseStartAds();
		}
	}
	
	void FuseStartAds ()
	{
		if (m_bUseFuse)
		{
			// These three handlers carry the availability, close and reward results that the zone
			// flags depend on.
			FuseSDK.AdAvailabilityResponse += OnFuseAdAvailabilityResponse;
			FuseSDK.AdWillClose += OnFuseAdWillClose;

			FuseSDK.RewardedAdCompletedWithObject += OnFuseRewardAdCompleted;
		}
		
	}
	
	public void FuseCacheAd ()
	{
		// Returns before the flag arrays are touched when Fuse is off, since they exist only with
		// m_bUseFuse set.
		if (!m_bUseFuse)
			return;

		// We only let one cache be pending at one time so we don't f- up the
		// expectation arrays m_isZoneQueued and m_isZoneCached

		if (!IsZoneCached(CurrentAdZone)) // If we don't have anything cached...
		{
			// Example: while zone 1 is preloading, a request for zone 2 only queues zone 2. The
			// availability response then caches zone 1, frees the pending slot and preloads zone
			// 2.
			if (m_pendingPreloadedZone >= ZalnoviaAdZone.k_nDefaultAdZone) // ...but there is an existing pending cache...
				SetZoneQueued(CurrentAdZone, true); // ...queue up the request
			else
			{
				// ...otherwise start a new cache operation
				FuseSDK.PreloadAdForZoneID(FuseZoneName(CurrentAdZone));
				// Recording the zone here is what lets OnFuseAdAvailabilityResponse know which
				// zone the single pending preload belongs to.
				m_pendingPreloadedZone = CurrentAdZone;
			}
		}
		else
		{
			// An already cached zone is queued only while it is the zone on screen.
			// OnFuseAdWillClose then clears it and preloads it again.
			if (m_bShowingAd && (m_nShowingAdZone == CurrentAdZone))
			{
				SetZoneQueued(CurrentAdZone, true);	// ...queue up the request
			}
		}
	}
	
	public bool IsFuseAdCached ()
	{
		// m_bUseFuse is tested first, so the possibly null arrays are read only when Fuse is on.
		return m_bUseFuse && IsZoneCached(CurrentAdZone);
		
	}
	
	public bool IsFuseRewardAvailable ()
	{
		bool bRewarded = FuseSDK.ZoneHasRewarded(FuseZoneName(CurrentAdZone));
		// True only when Fuse is on and the SDK reports a reward for the current zone's name.
		return (m_bUseFuse && bRewarded);
		
	}
	
	public bool IsFuseIAPOfferAvailable ()
	{
		bool bIAPOffer = FuseSDK.ZoneHasIAPOffer(FuseZoneName(CurrentAdZone));
		// True only when Fuse is on and the SDK reports an IAP offer for the current zone's name.
		return (m_bUseFuse && bIAPOffer);
	}
	
	public bool IsFuseVirtualOfferAvailable ()
	{
		bool bVirtualOffer = FuseSDK.ZoneHasVirtualGoodsOffer(FuseZoneName(CurrentAdZone));
		// True only when Fuse is on and the SDK reports a virtual goods offer for the current
		// zone's name.
		return (m_bUseFuse && bVirtualOffer);
	}
	
	public bool FuseShowAd (AdShowOptions adOptions = AdShowOptions.OnlyIfCached)
	{
		if (!m_bUseFuse) 
			return false;
		
		// OnlyIfCached is the default, so direct callers need a cached zone unless they ask for
		// ShowUncached.
		if (adOptions == AdShowOptions.OnlyIfCached && !IsFuseAdCached())
			return false;
		
		FuseSDK.ShowAdForZoneID(FuseZoneName(CurrentAdZone), null);
		m_bShowingAd = true;
		// The shown zone is recorded for OnFuseAdWillClose, which clears this zone's cached flag
		// when the ad closes.
		m_nShowingAdZone = CurrentAdZone;
		return true;
	}
	
	public bool FuseShowRewardAd (AdShowOptions adOptions = AdShowOptions.OnlyIfCached)
	{
		if (!m_bUseFuse) 
			return false;
		
		if (adOptions == AdShowOptions.OnlyIfCached && !IsFuseAdCached())
			return false;
		
		// This check applies even with ShowUncached, so a zone without a reward is never shown
		// through this path.
		if (!IsFuseRewardAvailable())
			return false;
		
		// Both option values are the string form of false, turning off the pre-roll and post-roll
		// steps for this show.
		Dictionary<string,string> customInfo = new Dictionary<string,string>()
		{
			{ FuseMisc.Constants.RewardedAdOptionKey_ShowPreRoll, false.ToString() },
			{ FuseMisc.Constants.RewardedAdOptionKey_ShowPostRoll, false.ToString() }
		};
		FuseSDK.ShowAdForZoneID(FuseZoneName(CurrentAdZone), customInfo);
		m_bShowingAd = true;
		m_nShowingAdZone = CurrentAdZone;
		return true;
	}
	
	public bool FuseShowIAPOffer (AdShowOptions adOptions = AdShowOptions.OnlyIfCached)
	{
		if (!m_bUseFuse) 
			return false;
		if (adOptions == AdShowOptions.OnlyIfCached && !IsFuseAdCached())
			return false;
		
		// Needs an IAP offer on the current zone in addition to the cache check.
		if (!IsFuseIAPOfferAvailable())
			return false;
		FuseSDK.ShowAdForZoneID(FuseZoneName(CurrentAdZone), null);
		m_bShowingAd = true;
		m_nShowingAdZone = CurrentAdZone;
		return true;
	}
	
	public bool FuseShowVirtualOffer (AdShowOptions adOptions = AdShowOptions.OnlyIfCached)
	{
		if (!m_bUseFuse) 
			return false;
		
		if (adOptions == AdShowOptions.OnlyIfCached && !IsFuseAdCached())
			return false;
		
		// Needs a virtual goods offer on the current zone in addition to the cache check.
		if (!IsFuseVirtualOfferAvailable())
			return false;
		
		FuseSDK.ShowAdForZoneID(FuseZoneName(CurrentAdZone), null);
		m_bShowingAd = true;
		m_nShowingAdZone = CurrentAdZone;
		return true;
	}
	
	void OnFuseAdAvailabilityResponse(bool available, FuseMisc.FuseError error)
	{
		// NOTE: We only ever have ONE preload active at any time because we cache a raw
		// value before calling FuseSDK.PreloadAdForZoneID - and check cache status before setting that value,
		// m_pendingPreloadedZone.

		if (available)
		{
			// Queued is cleared only on success. A failed preload leaves its zone neither cached
			// nor newly queued.
			SetZoneQueued(m_pendingPreloadedZone, false);
			SetZoneCached(m_pendingPreloadedZone, true);
		}
		
		// Reset whether or not the preload succeeded, which frees the single pending slot for the
		// next request.
		m_pendingPreloadedZone = -2;

		// For any unsatisfied requests...
		for (int n = ZalnoviaAdZone.k_nDefaultAdZone; n < FuseZoneNames.Length; n++)
		{
			// The first zone in ascending order that is queued but not cached is preloaded, and
			// the loop stops there to keep one preload in flight.
			if (IsZoneQueued(n) && !IsZoneCached(n))
			{
				// FuseCacheAd reads CurrentAdZone, so the zone is switched for the call and
				// restored afterwards, leaving the game's current zone unchanged.
				int nSavedAdZone = CurrentAdZone;
				CurrentAdZone = n;
				FuseCacheAd();
				CurrentAdZone = nSavedAdZone;
				break; // only preload one at a time.
			} 
		}
	}
	
	void OnFuseAdWillClose ()
	{
		ZalnoviaCore.Log("ZalnoviaAds[Fuse] - Ad closing.");
		// Try to preload a queued zone if we can.
		SetZoneCached(m_nShowingAdZone, false);
		// The zone just shown now reads as empty, so the FuseCacheAd below starts a real preload
		// instead of seeing the zone as still cached.
		m_bShowingAd = false;

		// For any unsatisfied requests...
		if (IsZoneQueued(m_nShowingAdZone) && m_pendingPreloadedZone == -2)
		{
			// Runs only if the zone was queued while on screen and no other preload is pending.
			// CurrentAdZone is restored afterwards so the caller's zone is kept.
			int nSavedAdZone = CurrentAdZone;
			CurrentAdZone = m_nShowingAdZone;
			FuseCacheAd();
			CurrentAdZone = nSavedAdZone;
		}
		if (AdClosed != null)
			AdClosed();
		
	}
	
	/// <summary>
	/// Returns -1 when the zone reports no reward or when an SDK call throws. The exception is
	/// logged and not rethrown.
	/// </summary>
	public int FuseGetVideoRewardAmount ()
	{
		ZalnoviaCore.Log(string.Format("ZalnoviaAds[Fuse]: Getting reward for zone {0} : 0x{1:x}", CurrentAdZone, FuseZoneName(CurrentAdZone)));
		try
		{
			if (FuseSDK.ZoneHasRewarded(FuseZoneName(CurrentAdZone)))
			{
				FuseMisc.RewardedInfo info = FuseSDK.GetRewardedInfoForZone(FuseZoneName(CurrentAdZone));
				return info.RewardAmount;
			}
		}
		catch (Exception e)
		{
			Debug.LogException(e);
		}
		return -1;
	}

	/// <summary>
	/// Returns an empty string in the same cases in which FuseGetVideoRewardAmount returns -1.
	/// </summary>
	string FuseVideoIncentiveName ()
	{
		ZalnoviaCore.Log(string.Format("ZalnoviaAds[Fuse]: Getting reward for zone {0} : 0x{1:x}", CurrentAdZone, FuseZoneName(CurrentAdZone)));
		try
		{
			if (FuseSDK.ZoneHasRewarded(FuseZoneName(CurrentAdZone)))
			{
				FuseMisc.RewardedInfo info = FuseSDK.GetRewardedInfoForZone(FuseZoneName(CurrentAdZone));
				return info.RewardItem;
			}
		}
		catch (Exception e)
		{
			Debug.LogException(e);
		}
		
		return string.Empty;
	}

    void OnFuseRewardAdCompleted(FuseMisc.RewardedInfo reward)
    {
        // Passes the reward item and amount straight to VideoWatched, which handles analytics and
        // the static callbacks.
        VideoWatched(reward.RewardItem, reward.RewardAmount);
    }
	
/// <summary>
/// Because of Conditional, calls to this method are dropped unless the DEBUGFUSE symbol is defined
/// where the calling code is built.
/// </summary>
[Conditional("DEBUGFUSE")]
	public static void DebugFuseLog(string format, params object[] parameters)
	{
		ZalnoviaCore.Log(String.Format("DEBUGFUSE: " + format, parameters), "DEBUG FUSE LOG'");
	}
	
#endregion
	
	void OnDestroy_MobileAppTracking()
	{
		
	}

	/// <summary>
	/// Member names minus the k_e prefix form the BannerAdNetwork.&lt;Name&gt;.Priority keys, and
	/// k_eNone fills the holes in BannerAdNetworkList.
	/// </summary>
	public enum EBannerAdNetwork
	{
		k_eNone			= -1,
		k_eIAd			= 0,
		k_eAdMob		= 1,
		k_eAppLovin		= 2,
		k_eMicrosoft	= 3,		
	}

	/// <summary>
	/// Member names minus the k_e prefix form the InterstitialAdNetwork.&lt;Name&gt;.Priority keys,
	/// so renaming a member changes which attribute it reads.
	/// </summary>
	public enum EInterstitialAdNetwork
	{
		k_eNone			= -1,
		k_eAdWhirl		= 0,
		k_eChartBoost	= 1,
		k_eMoPub		= 2,
		k_eFuse			= 3,
		k_eHeyZap		= 4,
		k_eIAd			= 5,
		k_eAppLovin		= 6,
		k_eIddiction	= 7,
		k_eAdMob		= 8,	
	}
	
	/// <summary>
	/// OnlyIfCached makes the Fuse show methods require the zone's cached flag. ShowUncached skips
	/// only that check, not the reward or offer checks.
	/// </summary>
	public enum AdShowOptions
	{
		OnlyIfCached,
		ShowUncached
	}

	/// <summary>
	/// Member names minus the k_e prefix form the VideoAdNetwork.&lt;Name&gt;.Priority keys, and
	/// k_eNone marks skipped slots in VideoAdNetworkList.
	/// </summary>
	public enum EVideoAdNetwork
	{
		k_eNone				= -1,
		k_eAdColony			= 0,
		k_eSponsorPay		= 1,
		k_eSupersonic		= 2,
		k_eAppLovin			= 3,
		k_eFuse				= 4,
		k_eColorTV			= 5,
	}
}
