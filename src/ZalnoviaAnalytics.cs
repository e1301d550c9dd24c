using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Events and A/B configuration through Fuse. Starts the Fuse session when it wakes, then relays the
/// session's start and each arrival of Fuse's configuration.
/// </summary>
public class ZalnoviaAnalytics : ZalnoviaSingleton<ZalnoviaAnalytics>
{
	public enum EAnalyticsProvider
	{
		k_eFuse
	}

	public static event Action<EAnalyticsProvider> SessionStarted;
	public event Action ABTestDataReceived;

	bool m_bFuseSessionStarted = false;

	void Awake()
	{
		FuseSDK.SessionStartReceived += OnFuseSessionStarted;
		FuseSDK.GameConfigurationReceived += OnFuseGameConfigurationReceived;
		FuseSDK.StartSession();
	}

	void OnDestroy()
	{
		FuseSDK.SessionStartReceived -= OnFuseSessionStarted;
		FuseSDK.GameConfigurationReceived -= OnFuseGameConfigurationReceived;
	}

	void OnFuseSessionStarted()
	{
		m_bFuseSessionStarted = true;
		if (SessionStarted != null)
			SessionStarted(EAnalyticsProvider.k_eFuse);
	}

	void OnFuseGameConfigurationReceived()
	{
		if (ABTestDataReceived != null)
			ABTestDataReceived();
	}

	public static bool IsSessionStarted(EAnalyticsProvider eProvider)
	{
		return Get.m_bFuseSessionStarted;
	}

	/// <summary>
	/// The provider's configuration value for the key as an int, or nDefault when it has none or it
	/// is no number.
	/// </summary>
	public static int GetABTestAttributeInt(string sKey, int nDefault, EAnalyticsProvider eProvider = EAnalyticsProvider.k_eFuse)
	{
		int nValue;
		return int.TryParse(FuseSDK.GetGameConfigurationValue(sKey), out nValue) ? nValue : nDefault;
	}

	public static void Log(string sEventName)
	{
		Log(sEventName, null);
	}

	public static void Log(string sEventName, Dictionary<string, string> parameters)
	{
		FuseSDK.RegisterEvent(sEventName, parameters);
	}
}
