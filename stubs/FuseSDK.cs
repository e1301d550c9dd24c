// Stand-in for the Fuse ad and analytics SDK: only the members the game calls. What it serves is
// what a run puts in its tables; empty, nothing is served. It answers on a later frame, never inside
// the call, and keeps each event the game sends.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class FuseSDK : ZalnoviaSingleton<FuseSDK>
{
	public static Action SessionStartReceived;
	public static Action GameConfigurationReceived;
	public static Action<bool, FuseMisc.FuseError> AdAvailabilityResponse;
	public static Action<FuseMisc.RewardedInfo> RewardedAdCompletedWithObject;
	public static Action AdWillClose;

	public HashSet<string> m_zonesWithAd = new HashSet<string>();
	public Dictionary<string, FuseMisc.RewardedInfo> m_rewardedZones = new Dictionary<string, FuseMisc.RewardedInfo>();
	public HashSet<string> m_iapOfferZones = new HashSet<string>();
	public HashSet<string> m_virtualGoodsOfferZones = new HashSet<string>();
	public Dictionary<string, string> m_gameConfiguration = new Dictionary<string, string>();
	public List<string> m_events = new List<string>();

	/// <summary>
	/// Answers with the session's start, then the arrival of the configuration.
	/// </summary>
	public static void StartSession()
	{
		Later(delegate ()
		{
			Raise(SessionStartReceived);
			Raise(GameConfigurationReceived);
		});
	}

	public static string GetGameConfigurationValue(string key)
	{
		string value;
		return Get.m_gameConfiguration.TryGetValue(key, out value) ? value : null;
	}

	public static void RegisterEvent(string name, Dictionary<string, string> parameters)
	{
		Get.m_events.Add(parameters == null ? name : name + " " + string.Join(", ", parameters));
	}

	public static void PreloadAdForZoneID(string zoneId)
	{
		Later(delegate ()
		{
			bool available = Get.m_zonesWithAd.Contains(zoneId);
			if (AdAvailabilityResponse != null)
				AdAvailabilityResponse(available, available ? FuseMisc.FuseError.None : FuseMisc.FuseError.NoAdAvailable);
		});
	}

	/// <summary>
	/// A rewarded zone's reward comes first, then the close.
	/// </summary>
	public static void ShowAdForZoneID(string zoneId, Dictionary<string, string> options)
	{
		Later(delegate ()
		{
			if (ZoneHasRewarded(zoneId) && RewardedAdCompletedWithObject != null)
				RewardedAdCompletedWithObject(GetRewardedInfoForZone(zoneId));
			Raise(AdWillClose);
		});
	}

	public static bool ZoneHasRewarded(string zoneId)
	{
		return Get.m_rewardedZones.ContainsKey(zoneId);
	}

	public static FuseMisc.RewardedInfo GetRewardedInfoForZone(string zoneId)
	{
		return Get.m_rewardedZones[zoneId];
	}

	public static bool ZoneHasIAPOffer(string zoneId)
	{
		return Get.m_iapOfferZones.Contains(zoneId);
	}

	public static bool ZoneHasVirtualGoodsOffer(string zoneId)
	{
		return Get.m_virtualGoodsOfferZones.Contains(zoneId);
	}

	static void Raise(Action action)
	{
		if (action != null)
			action();
	}

	static void Later(Action answer)
	{
		Get.StartCoroutine(Answer(answer));
	}

	static IEnumerator Answer(Action answer)
	{
		yield return null;
		answer();
	}
}

namespace FuseMisc
{
	public enum FuseError
	{
		None,
		NoAdAvailable
	}

	public struct RewardedInfo
	{
		public string RewardItem;
		public int RewardAmount;

		public RewardedInfo(string rewardItem, int rewardAmount)
		{
			RewardItem = rewardItem;
			RewardAmount = rewardAmount;
		}
	}

	public static class Constants
	{
		public const string RewardedAdOptionKey_ShowPreRoll = "ShowPreRoll";
		public const string RewardedAdOptionKey_ShowPostRoll = "ShowPostRoll";
	}
}
