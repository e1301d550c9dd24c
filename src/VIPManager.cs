/*
 * Handles the elite leaderboard: a coroutine fetches the main and opponent boards from the
 * backend, per-stage selected opponents are kept by stage name, and a chosen opponent's ghost
 * replay is downloaded through the replay manager. Unlocking an opponent either spends premium
 * currency, at a cost taken from A/B test data, or opens a not-enough popup whose buy button can
 * start a store purchase of a premium pack. The callback passed to UnlockOpponent is stored in
 * m_unlockOpponentLoadingAction and run at most once, by whichever path finishes first, and is
 * then cleared. Progress is broadcast on the global event router using VIPUpdates values.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using UnityEngine;

public class VIPManager : MonoBehaviour
{
	/// <summary>
	/// Starting value, kept until a server response supplies purchasesRemaining.
	/// </summary>
	public const int k_dailyFreePurchases = 3;
	/// <summary>
	/// Fallback unlock cost when the A/B data has no value for k_purchaseGhostCostFuseKey.
	/// </summary>
	public const int k_defaultPurchaseGhostUnlockCost = 500;
	/// <summary>
	/// Matched as a substring of store product ids when choosing a pack to buy.
	/// </summary>
	public const string k_premiumPackKey = "premium_pack_";

	public const string k_connectionErrorTitleKey = "CONNECTION_ERROR_TITLE";
	public const string k_connectionToServerFailedKey = "CONNECTION_TO_SERVER_FAILED";

	/// <summary>
	/// Response key holding the season end time, parsed into Timer.
	/// </summary>
	public const string k_vipTimeKey = "EliteSeasonEnd";
	public const string k_purchaseGhostCostFuseKey = "VIPPurchaseGhostCost";

	public const string k_vipTabSelectEvent = "VIPTabSelect";

	/// <summary>
	/// Loading is sent when a backend call or ghost download starts, LoadingComplete when a
	/// download ends or an unlock fails, and OpponentUnlocked, carrying the opponent id, after a
	/// successful unlock.
	/// </summary>
	public enum VIPUpdates
	{
		Loading,
		LoadingComplete,
		OpponentUnlocked
	}

	/// <summary>
	/// Payload sent with Loading and LoadingComplete events, where m_resetPosition is set only for
	/// failed unlocks.
	/// </summary>
	public class LoadingData
	{
		public bool m_success;
		public bool m_showLoading;
		public bool m_resetPosition;

		public LoadingData(bool success, bool showLoading, bool resetPosition)
		{
			m_success = success;
			m_showLoading = showLoading;
			m_resetPosition = resetPosition;
		}
	}

	/// <summary>
	/// Season end in UTC, null until a leaderboard response contains k_vipTimeKey.
	/// </summary>
	DateTime? m_timer = null;
	int m_purchasesRemaining = k_dailyFreePurchases;

	/// <summary>
	/// Keyed by user id and filled during a refresh so that opponent-board rows can update the
	/// matching main-board entry; it is cleared at the end of every refresh.
	/// </summary>
	SortedList<string, Leaderboard.LeaderboardEntry> m_mainEntries = new SortedList<string, Leaderboard.LeaderboardEntry>();
	/// <summary>
	/// Keeps the first entry seen for each user id, because adds are skipped when the key already
	/// exists.
	/// </summary>
	SortedList<string, Leaderboard.LeaderboardEntry> m_opponentEntries = new SortedList<string, Leaderboard.LeaderboardEntry>();
	/// <summary>
	/// The opponent selected for each stage, keyed by stage name.
	/// </summary>
	SortedList<string, Leaderboard.LeaderboardEntry> m_selectedEntries = new SortedList<string, Leaderboard.LeaderboardEntry>();

	/// <summary>
	/// Pending loading callback from UnlockOpponent, shared by the purchase, store-failure and
	/// popup paths.
	/// </summary>
	System.Action m_unlockOpponentLoadingAction = null;

	int m_purchaseGhostCost = k_defaultPurchaseGhostUnlockCost;

	void Awake()
	{
		// Reads the cost once now and again whenever new A/B data arrives.
		ApplyLatestABTestData();
		ZalnoviaAnalytics.Get.ABTestDataReceived += ApplyLatestABTestData;
	}

	void OnDestroy()
	{
		if (ZalnoviaSingleton<ZalnoviaAnalytics>.Exists)
			ZalnoviaAnalytics.Get.ABTestDataReceived -= ApplyLatestABTestData;
	}

	void Start()
	{

	}

	void UpdateReplay(string track)
	{

	}

	void OnReplayUpdated(bool success)
	{

	}

	/// <summary>
	/// The callback receives the success flag and the main and opponent lists, which are empty if
	/// the request was not made or failed.
	/// </summary>
	public void RefreshEliteLeaderboard(StageInfo stage, Action<bool, List<Leaderboard.LeaderboardEntry>, List<Leaderboard.LeaderboardEntry>> onComplete)
	{
		StartCoroutine(OnRefreshEliteLeaderboard(stage, onComplete));
	}

	/// <summary>
	/// A free unlock skips the affordability check, and a paid one needs the premium balance to
	/// cover m_purchaseGhostCost.
	/// </summary>
	public void UnlockOpponent(string opponentId, bool isFree, System.Action onLoadingComplete, System.Action onClose)
	{
		Currency currency = Game.Currency;

		bool canAfford = isFree;
		if (!isFree)
		{
			canAfford = currency.CanAfford(new Currency.Amount("Premium", m_purchaseGhostCost));
		}

		m_unlockOpponentLoadingAction = onLoadingComplete;

		if (canAfford)
		{
			// The loading callback and onClose run before the server call starts, not after it
			// answers.
			if (m_unlockOpponentLoadingAction != null)
			{
				m_unlockOpponentLoadingAction();
				m_unlockOpponentLoadingAction = null;
			}

			if (onClose != null)
			{
				onClose();
			}

			StartCoroutine(OnUnlockOpponent(opponentId, isFree,
				delegate (bool success)
				{
					if (success)
					{
						if (!isFree)
						{
							// Currency is deducted only after the server confirms, using the cost
							// current at that moment.
							currency.RemoveFromBalance(new Currency.Amount("Premium", m_purchaseGhostCost), "EliteOpponent", "EliteOpponent", false, true);
						}

						EventRouter.Global.RouteEvent(VIPUpdates.OpponentUnlocked, opponentId);
					}
					else
					{
						LoadingData data = new LoadingData(success, false, true);
						EventRouter.Global.RouteEvent(VIPUpdates.LoadingComplete, data);

						string title = k_connectionErrorTitleKey;
						string message = k_connectionToServerFailedKey;
						string popupKey = "ConfirmationPopup";

						// On failure, listeners get LoadingComplete with resetPosition set before
						// the localised error popup opens.
						title = "~" + ZalnoviaCore.Localise(title);
						message = "~" + ZalnoviaCore.Localise(message);

						UIConfirmationPopup.ConfirmationPopupData popupData = new UIConfirmationPopup.ConfirmationPopupData(title, message);
						popupData.SetOneButton();

						Game.ScreenManager.OpenPopup(popupKey, popupData);
					}
				}
			));
		}
		else
		{
			string message = "POPUP_YOU_NEED";
			message = "~" + ZalnoviaCore.Localise(message);

			int premiumBalance = currency.GetBalance("Premium");
			// Asks for the shortfall, e.g. cost 500 with balance 320 passes 180 as both
			// quantities; the buy button starts a store purchase and the other delegate releases
			// the pending callback.
			int quantityToPurchase = m_purchaseGhostCost - premiumBalance;

			UINotEnoughPopup.NotEnoughPopupData popupData = new UINotEnoughPopup.NotEnoughPopupData(
				message,
				string.Empty,
				quantityToPurchase,
				quantityToPurchase,
				string.Empty,
				OnPurchaseMostRelevantPremiumPack,
				delegate()
				{
					if (m_unlockOpponentLoadingAction != null)
					{
						m_unlockOpponentLoadingAction();
						m_unlockOpponentLoadingAction = null;
					}
				}
			);

			popupData.SetConfirmationText("BUTTON_BUY");

			Game.ScreenManager.OpenPopup("NotenoughPopupPremium", popupData);
		}
	}

	/// <summary>
	/// A null stage is ignored, a non-null entry adds or replaces the stage's selection, and a null
	/// entry removes it, which does nothing if none was set.
	/// </summary>
	public void SetSelectedEntry(StageInfo stage, Leaderboard.LeaderboardEntry entry)
	{
		if (stage != null)
		{
			string stageName = stage.m_name;

			if (!m_selectedEntries.ContainsKey(stageName) && entry != null)
			{
				m_selectedEntries.Add(stageName, entry);
			}
			else if (entry != null)
			{
				m_selectedEntries[stageName] = entry;
			}
			else
			{
				m_selectedEntries.Remove(stageName);
			}
		}
	}

	/// <summary>
	/// False for a null stage, an empty userId or a stage with no selection; otherwise the selected
	/// entry's user id is compared.
	/// </summary>
	public bool IsSelectedEntry(StageInfo stage, string userId)
	{
		if (stage != null)
		{
			string stageName = stage.m_name;
			if (!string.IsNullOrEmpty(userId) && m_selectedEntries.ContainsKey(stageName))
			{
				return userId == m_selectedEntries[stageName].m_userId;
			}
		}

		return false;
	}

	/// <summary>
	/// Also false when the stage name is empty or the stored entry is null.
	/// </summary>
	public bool HasEntry(StageInfo stage)
	{
		bool hasEntry = false;

		if (stage != null && !string.IsNullOrEmpty(stage.m_name))
		{
			if (m_selectedEntries.ContainsKey(stage.m_name))
			{
				hasEntry = m_selectedEntries[stage.m_name] != null;
			}
		}

		return hasEntry;
	}

	/// <summary>
	/// Returns null under the same conditions in which HasEntry returns false.
	/// </summary>
	public Leaderboard.LeaderboardEntry GetEntry(StageInfo stage)
	{
		if (stage != null && !string.IsNullOrEmpty(stage.m_name))
		{
			if (m_selectedEntries.ContainsKey(stage.m_name))
			{
				return m_selectedEntries[stage.m_name];
			}
		}

		return null;
	}

	/// <summary>
	/// Only stages listed in the stage library are cleared, so selections keyed by other names
	/// stay.
	/// </summary>
	public void ClearAllSelectedEntries()
	{
		StageLibrary stageLibrary = Game.StageLibrary;

		List<StageInfo> stages = stageLibrary.Stages;
		for(int i = 0; i < stages.Count; ++i)
		{
			StageInfo stage = stages[i];
			if(HasEntry(stage))
			{
				SetSelectedEntry(stage, null);
			}
		}
	}

	/// <summary>
	/// With a null stage or entry, onComplete(false) runs at once and no loading events are sent.
	/// </summary>
	public void DownloadEliteGhost(StageInfo stage, Leaderboard.LeaderboardEntry entry, System.Action<bool> onComplete)
	{
		if (stage != null && entry != null)
		{
			string stageName = stage.m_name;
			string opponentId = entry.m_userId;

			// Show the loading screen.
			LoadingData loadingData = new LoadingData(true, false, false);
			EventRouter.Global.RouteEvent(VIPUpdates.Loading, loadingData);

			ReplayManager replayManager = Game.ReplayManager;

			replayManager.UpdateEliteReplay(opponentId, stageName,
				delegate(bool success, bool replayUpdated)
				{
					if (onComplete != null)
					{
						// Reports true only when the download succeeded and the replay was
						// actually updated.
						bool result = success && replayUpdated;

						onComplete(result);
					}

					// Hide the loading screen.
					LoadingData data = new LoadingData(success, false, false);
					// LoadingComplete is sent after onComplete on every path through the callback.
					EventRouter.Global.RouteEvent(VIPUpdates.LoadingComplete, data);
				}
			);

			return;
		}

		if (onComplete != null)
		{
			onComplete(false);
		}
	}

	/// <summary>
	/// With no internet, only the failure popup opens, and its button releases the pending
	/// callback.
	/// </summary>
	void OnPurchaseMostRelevantPremiumPack()
	{
		if (ZalnoviaCore.IsInternetAvailable())
		{
			// Purchase the most relevant premium pack.
			if (!ZalnoviaStore.Get.IsStoreSetup)
			{
				// Both handlers are added before the request, and each one removes both when it
				// runs, so a later setup does not fire them again.
				ZalnoviaStore.Get.StoreSetup += OnStoreSetup;
				ZalnoviaStore.Get.StoreSetupFailed += OnStoreSetupFailed;
				
				ZalnoviaStore.Get.RequestProductList();
			}
			else
			{
				OnStoreSetup();
			}
		}
		else
		{
			ShowStoreFailedPopup();
		}
	}

	/// <summary>
	/// Chooses the first product, in dictionary enumeration order, whose id contains
	/// k_premiumPackKey and whose quantity covers the full unlock cost rather than the shortfall.
	/// For example, with cost 500 and packs of 100, 550 and 1200 enumerated in that order, the 550
	/// pack is chosen.
	/// </summary>
	void OnStoreSetup()
	{
		ZalnoviaStore.Get.StoreSetup -= OnStoreSetup;
		ZalnoviaStore.Get.StoreSetupFailed -= OnStoreSetupFailed;

		Currency currency = Game.Currency;
		Currency.Amount premiumAmountNeeded = new Currency.Amount("Premium", m_purchaseGhostCost);

		ZalnoviaStore.Product mostRelevantPack = null;

		Dictionary<string, ZalnoviaStore.Product> productList = ZalnoviaStore.Get.GetProductList();
		foreach (KeyValuePair<string, ZalnoviaStore.Product> pair in productList)
		{
			string product = pair.Key;

			if (product.Contains(k_premiumPackKey))
			{
				int amount = pair.Value.m_nQuantity;
				if (amount >= premiumAmountNeeded.Quantity)
				{
					mostRelevantPack = pair.Value;
					break;
				}
			}
		}

		string productName = mostRelevantPack != null ? mostRelevantPack.m_sProductIdentifier : string.Empty;

		// Purchase handlers are added before StartPurchase so that no outcome is missed, and
		// PurchaseComplete removes them.
		ZalnoviaStore.Get.PurchaseStart += OnPurchaseStarted;
		ZalnoviaStore.Get.PurchaseComplete += OnPurchaseSucceeded;
		ZalnoviaStore.Get.PurchaseHasFailed += OnPurchaseFailed;
		ZalnoviaStore.Get.PurchaseIsCancelled += OnPurchaseCancelled;

		if (!string.IsNullOrEmpty(productName))
		{
			currency.StartPurchase(productName);
		}
		else
		{
			// With no suitable pack, this removes the handlers again and releases the pending
			// callback.
			PurchaseComplete(false);
		}
	}

	void OnStoreSetupFailed()
	{
		ZalnoviaStore.Get.StoreSetup -= OnStoreSetup;
		ZalnoviaStore.Get.StoreSetupFailed -= OnStoreSetupFailed;

		ShowStoreFailedPopup();
	}

	/// <summary>
	/// Confirming the popup runs the pending loading callback.
	/// </summary>
	void ShowStoreFailedPopup()
	{
		string title = "POPUP_SORRY";
		string body = "PLAY_STORE_UNAVAILABLE_BODY";
		string key = "ConfirmationPopup";

		title = "~" + ZalnoviaCore.Localise(title);
		body = "~" + ZalnoviaCore.Localise(body);

		UIConfirmationPopup.ConfirmationPopupData popupData = new UIConfirmationPopup.ConfirmationPopupData(title, body,
		delegate ()
		{
			if (m_unlockOpponentLoadingAction != null)
			{
				m_unlockOpponentLoadingAction();
				m_unlockOpponentLoadingAction = null;
			}
		});
		popupData.SetOneButton();

		Game.ScreenManager.OpenPopup(key, popupData);
	}

	void OnPurchaseStarted(string purchaseId)
	{

	}

	void OnPurchaseSucceeded(string purchaseId, bool isSale)
	{
		PurchaseComplete(true);
	}

	void OnPurchaseCancelled()
	{
		PurchaseComplete(false);
	}

	void OnPurchaseFailed()
	{
		// Handlers are removed and the callback released before the error popup opens.
		PurchaseComplete(false);

		UIConfirmationPopup.ConfirmationPopupData popupData = new UIConfirmationPopup.ConfirmationPopupData(k_connectionErrorTitleKey, k_connectionToServerFailedKey);
		popupData.SetOneButton();

		Game.ScreenManager.OpenPopup("ConfirmationPopup", popupData);
	}

	/// <summary>
	/// Removes all four purchase handlers and runs the pending callback on every outcome, whatever
	/// the success value.
	/// </summary>
	void PurchaseComplete(bool success)
	{
		ZalnoviaStore.Get.PurchaseStart -= OnPurchaseStarted;
		ZalnoviaStore.Get.PurchaseComplete -= OnPurchaseSucceeded;
		ZalnoviaStore.Get.PurchaseHasFailed -= OnPurchaseFailed;
		ZalnoviaStore.Get.PurchaseIsCancelled -= OnPurchaseCancelled;

		if (m_unlockOpponentLoadingAction != null)
		{
			m_unlockOpponentLoadingAction();
			m_unlockOpponentLoadingAction = null;
		}
	}

	/// <summary>
	/// If the device is offline, not logged in or not connected, no request is made and the
	/// callback receives false and empty lists. Otherwise the coroutine waits each frame until
	/// either backend callback clears submitting.
	/// </summary>
	IEnumerator OnRefreshEliteLeaderboard(StageInfo stage, Action<bool, List<Leaderboard.LeaderboardEntry>, List<Leaderboard.LeaderboardEntry>> OnComplete)
	{
		bool success = false;

		List<Leaderboard.LeaderboardEntry> mainboardEntries = new List<Leaderboard.LeaderboardEntry>();
		List<Leaderboard.LeaderboardEntry> opponentboardEntries = new List<Leaderboard.LeaderboardEntry>();

		ZalnoviaBackend backend = ZalnoviaBackend.Get;

		if (ZalnoviaCore.IsInternetAvailable() && backend.IsLoggedIn && backend.IsConnected)
		{
			Debug.Log("[VIPManager] - Refresh VIP Leaderboard");

			EventRouter.Global.RouteEvent(VIPUpdates.Loading);

			Dictionary<string, object> args = new Dictionary<string, object>();

			args.Add("track", stage.m_name);

			bool submitting = true;

			backend.Execute("GetEliteLeaderboard", args,
				delegate (IDictionary<string, object> response)
				{
					submitting = false;

					success = true;

					ResponseHelper responseDictionary = new ResponseHelper(response);
					List<object> mainEntries = responseDictionary.GetList<object>("mainBoard");
					List<object> opponentEntries = responseDictionary.GetList<object>("opponentBoard");

					int stageDistance = stage.m_distance;

					List<object> combinedList = new List<object>();
					// Main rows come first, so m_mainEntries is filled before any opponent row
					// looks up its user there.
					combinedList.AddRange(mainEntries);
					combinedList.AddRange(opponentEntries);

					for (int i = 0; i < combinedList.Count; ++i)
					{
						object obj = combinedList[i];

						ResponseHelper entryDictionary = new ResponseHelper(obj as IDictionary<string, object>);

						bool isPlayer = entryDictionary.GetBool("isPlayer", false);
						int distanceCovered = entryDictionary.GetInt("distanceCovered", 0);
						float timeTaken = entryDictionary.GetFloat("timeTaken", 0);
						string name = isPlayer ? ZalnoviaCore.Localise("LEADERBOARD_YOU") : entryDictionary.GetString("userName", string.Empty);
						string userId = entryDictionary.GetString("userId", string.Empty);
						int vehicleId = entryDictionary.GetInt("vehicleId", 0);
						int rank = entryDictionary.GetInt("rank", 0);

						string socialID = "NONE";
						if (entryDictionary.ContainsKey("fbid"))
						{
							socialID = "FB:" + entryDictionary.GetString("fbid", string.Empty);
						}

						int prestigeLevel = 0;
						if (entryDictionary.ContainsKey("prestigeValue"))
						{
							prestigeLevel = entryDictionary.GetInt("prestigeValue", 0);
						}

						int separator = entryDictionary.GetInt("separator", 0);

						bool isVip = entryDictionary.GetBool("isVip", false);

						// For example, with a stage distance of 3000, a row covering 3000 or more
						// counts as completed.
						bool isCompleted = distanceCovered >= stageDistance;

						bool isMainEntry = mainEntries.Contains(obj);
						// Main-board rows are final unless the same object is also in the opponent
						// list, and opponent-board rows are never final.
						bool isFinalEntry = !opponentEntries.Contains(obj);


						// Rows with no distance covered are dropped from both boards.
						if (distanceCovered > 0)
						{
							Leaderboard.LeaderboardEntry entry = new Leaderboard.LeaderboardEntry(rank, name, timeTaken, distanceCovered, isPlayer, -1, isCompleted, socialID, Game.Dealer.GetItemById(vehicleId), false, prestigeLevel, userId, separator, isFinalEntry, isVip);
							if (isMainEntry)
							{
								if (!mainboardEntries.Contains(entry))
								{
									mainboardEntries.Add(entry);
								}
								else
								{
									Debug.LogError("[VIPManager] - Leaderboard entry with user id '" + userId + "' is trying to be added to the main board more than once!");
								}

								if (!m_mainEntries.ContainsKey(userId))
								{
									m_mainEntries.Add(entry.m_userId, entry);
								}
							}
							else
							{
								// This branch handles rows only on the opponent board, so
								// isFinalEntry is false here and the same user's main-board entry
								// is marked as not locked.
								if (m_mainEntries.ContainsKey(userId))
								{
									m_mainEntries[userId].m_isLocked = isFinalEntry;
								}

								if (!opponentboardEntries.Contains(entry))
								{
									opponentboardEntries.Add(entry);
								}
								else
								{
									Debug.LogError("[VIPManager] - Leaderboard entry with user id '" + userId + "' is trying to be added to the opponent board more than once!");
								}

								if (!m_opponentEntries.ContainsKey(userId))
								{
									m_opponentEntries.Add(entry.m_userId, entry);
								}
							}
						}
					}

					if (responseDictionary.ContainsKey("purchasesRemaining"))
					{
						m_purchasesRemaining = responseDictionary.GetInt("purchasesRemaining", 0);
					}

					if (responseDictionary.ContainsKey(k_vipTimeKey))
					{
						string seasonEnd = responseDictionary.GetString(k_vipTimeKey, string.Empty);
						try
						{
							// Expects a UTC timestamp with milliseconds and a trailing Z; a parse
							// failure is logged and Timer keeps its old value.
							Timer = DateTime.ParseExact(seasonEnd, "yyyy-MM-ddTHH:mm:ss.fff\\Z", System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.AdjustToUniversal | System.Globalization.DateTimeStyles.AssumeUniversal);
						}
						catch (Exception exception)
						{
							Debug.LogException(exception);
						}
					}
				},
				delegate (int error, string response)
				{
					submitting = false;
				}
			);

			while (submitting)
			{
				yield return null;
			}
		}

		// Runs on every path, including offline, so main-board lookups never carry over to the
		// next refresh.
		m_mainEntries.Clear();

		if (OnComplete != null)
		{
			OnComplete(success, mainboardEntries, opponentboardEntries);
		}

		yield return null;
	}

	/// <summary>
	/// Sends isFree as 1 or 0, and any response counts as success, updating purchasesRemaining when
	/// present; the error callback leaves success false.
	/// </summary>
	IEnumerator OnUnlockOpponent(string opponentId, bool isFree, Action<bool> OnComplete)
	{
		bool success = false;

		ZalnoviaBackend backend = ZalnoviaBackend.Get;

		if (ZalnoviaCore.IsInternetAvailable() && backend.IsLoggedIn && backend.IsConnected)
		{
			Debug.Log("[VIPManager] - Unlock Opponent");

			EventRouter.Global.RouteEvent(VIPUpdates.Loading);

			Dictionary<string, object> args = new Dictionary<string, object>();

			args.Add("opponentId", opponentId);
			args.Add("isFree", isFree ? 1 : 0);

			bool submitting = true;

			backend.Execute("BuyEliteOpponent", args,
				delegate (IDictionary<string, object> response)
				{
					submitting = false;

					success = true;

					if (response != null)
					{
						ResponseHelper responseDictionary = new ResponseHelper(response);

						if (responseDictionary.ContainsKey("purchasesRemaining"))
						{
							m_purchasesRemaining = responseDictionary.GetInt("purchasesRemaining", 0);
						}
					}
				},
				delegate (int error, string response)
				{
					submitting = false;
				}
			);

			while (submitting)
			{
				yield return null;
			}
		}

		if (OnComplete != null)
		{
			OnComplete(success);
		}

		yield return null;
	}

	public void ApplyLatestABTestData()
	{
		// Falls back to k_defaultPurchaseGhostUnlockCost when the test supplies no value.
		m_purchaseGhostCost = ZalnoviaAnalytics.GetABTestAttributeInt(k_purchaseGhostCostFuseKey, k_defaultPurchaseGhostUnlockCost, ZalnoviaAnalytics.EAnalyticsProvider.k_eFuse);
	}

	//Getters
	public int PurchasesRemaining
	{
		get { return m_purchasesRemaining; }
	}

	public DateTime? Timer
	{
		get { return m_timer; }
		set { m_timer = value; } 
	}

	/// <summary>
	/// False when no season end is known; otherwise true only while the end lies after the current
	/// UTC time.
	/// </summary>
	public bool HasTimeRemaining
	{
		get
		{
			if (m_timer != null)
			{
				System.TimeSpan remainingTimeSpan = m_timer.Value - DateTime.UtcNow;
				return remainingTimeSpan.TotalSeconds > 0;
			}

			return false;
		}
	}

	public int PurchaseGhostCost
	{
		get { return m_purchaseGhostCost; }
	}
}
