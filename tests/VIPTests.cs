/*
 * Drives the VIP manager against the backend, store and SDK objects started with the scene,
 * recording each routed update as two list items: the update, then its data. Frames are advanced
 * so replies and popups arrive, and results are read from callbacks, the recorded pairs and the
 * drawn screen.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;
using Entry = Leaderboard.LeaderboardEntry;

public class VIPTests
{
	/// <summary>
	/// Countryside is the first stage Game adds to the library.
	/// </summary>
	static StageInfo Countryside { get { return Game.StageLibrary.Stages[0]; } }

	static Dictionary<string, object> Row(string userId, long distance, bool isPlayer = false)
	{
		// Builds one backend row for the elite board, with a long distance and a double time.
		return new Dictionary<string, object> { { "userId", userId }, { "userName", userId + " Name" }, { "distanceCovered", distance }, { "timeTaken", 61.5 }, { "isPlayer", isPlayer }, { "vehicleId", 1 } };
	}

	static Entry Entry(string userId)
	{
		// Only the id matters here; it is passed as both name and user id.
		return new Entry(0, userId, 0, 0, false, -1, false, "NONE", null, false, 0, userId, 0, false, false);
	}

	/// <summary>
	/// Starts the game; each routed VIP update is recorded with its data.
	/// </summary>
	static List<object> StartAndListen(out VIPManager vip)
	{
		Scene.Start();
		vip = Scene.Find<VIPManager>();
		List<object> routed = new List<object>();
		// Each listener is named after its update's enum name, so routed[0] is an update and
		// routed[1] its data.
		foreach (VIPManager.VIPUpdates update in Enum.GetValues(typeof(VIPManager.VIPUpdates)))
			EventRouter.Global.gameObject.GetEventDispatcher().AddEventListener(update.ToString(), delegate (object data) { routed.Add(update); routed.Add(data); });
		return routed;
	}

	static bool Refresh(VIPManager vip, out List<Entry> main, out List<Entry> opponents)
	{
		bool result = false;
		List<Entry> mainBoard = null, opponentBoard = null;
		// The lists are read after one frame, so replies given at once or on the next frame are
		// both caught.
		vip.RefreshEliteLeaderboard(Countryside, delegate (bool success, List<Entry> mainEntries, List<Entry> opponentEntries)
		{
			result = success;
			mainBoard = mainEntries;
			opponentBoard = opponentEntries;
		});
		PlayerLoop.Frame();
		main = mainBoard;
		opponents = opponentBoard;
		return result;
	}

	[Fact]
	public void RefreshReadsBothBoardsLocksPurchasesAndTheSeasonEnd()
	{
		VIPManager vip;
		List<object> routed = StartAndListen(out vip);
		ZalnoviaBackend backend = ZalnoviaBackend.Get;
		// The zero-distance row is left out, rows keep the order given, and the player's row is
		// named You; every entry outside the unlocked set is locked, and the opponents board holds
		// only the unlocked ones.
		backend.m_eliteEntries["Countryside"] = new List<Dictionary<string, object>> { Row("me", 800, true), Row("ann", 1200), Row("bob", 0), Row("cat", 950) };
		backend.m_unlockedOpponents.Add("cat");
		backend.m_purchasesRemaining = 2;
		backend.m_seasonEnd = new DateTime(2030, 5, 1, 12, 30, 15, 250, DateTimeKind.Utc);
		List<Entry> main, opponents;

		Assert.True(Refresh(vip, out main, out opponents));
		Assert.Equal(new[] { "me", "ann", "cat" }, main.Select(entry => entry.m_userId));
		Assert.Equal(new[] { "You", "ann Name", "cat Name" }, main.Select(entry => entry.m_name));
		Assert.Equal("NO_SUCH_KEY", ZalnoviaCore.Localise("NO_SUCH_KEY"));
		Assert.Equal(new[] { true, true, false }, main.Select(entry => entry.m_isLocked));
		Assert.Equal(new[] { "cat" }, opponents.Select(entry => entry.m_userId));
		Assert.Equal(2, vip.PurchasesRemaining);
		Assert.Equal(backend.m_seasonEnd, vip.Timer);
		Assert.True(vip.HasTimeRemaining);
		Assert.Equal(VIPManager.VIPUpdates.Loading, routed[0]);

		// Without reachability or a login the refresh fails and hands back empty lists, not null.
		Application.internetReachability = NetworkReachability.NotReachable;
		Assert.False(Refresh(vip, out main, out opponents));
		Assert.Empty(main);
		Assert.Empty(opponents);
		Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
		backend.IsLoggedIn = false;
		Assert.False(Refresh(vip, out main, out opponents));
		Assert.Empty(main);
	}

	[Fact]
	public void ASeasonThatHasEndedOrIsUnknownHasNoTimeRemaining()
	{
		VIPManager vip;
		StartAndListen(out vip);
		// With no season end known no time remains; an end a minute past gives none either.
		Assert.False(vip.HasTimeRemaining);
		ZalnoviaBackend.Get.m_seasonEnd = DateTime.UtcNow.AddMinutes(-1);
		List<Entry> main, opponents;
		Refresh(vip, out main, out opponents);
		Assert.False(vip.HasTimeRemaining);
	}

	[Fact]
	public void FreeAndPaidUnlocksTakePremiumOnlyOnceTheServerAgrees()
	{
		VIPManager vip;
		List<object> routed = StartAndListen(out vip);
		ZalnoviaBackend backend = ZalnoviaBackend.Get;
		// One unlock uses the single free purchase and the other pays the default cost of 500,
		// taking 600 premium to 100; the first unlock's loading and close callbacks each run once.
		backend.m_purchasesRemaining = 1;
		ZalnoviaPlayerPrefs.SetInt("Premium", 600, true);
		int loading = 0, closed = 0;

		vip.UnlockOpponent("ann", true, delegate () { loading++; }, delegate () { closed++; });
		PlayerLoop.Frame();
		vip.UnlockOpponent("bob", false, null, null);
		PlayerLoop.Frame();
		Assert.Equal(1, loading);
		Assert.Equal(1, closed);
		Assert.Equal(0, vip.PurchasesRemaining);
		Assert.Equal(100, Game.Currency.GetBalance("Premium"));
		// Each unlock routes Loading with null data, then OpponentUnlocked with the user id.
		Assert.Equal(new object[] { VIPManager.VIPUpdates.Loading, null, VIPManager.VIPUpdates.OpponentUnlocked, "ann", VIPManager.VIPUpdates.Loading, null, VIPManager.VIPUpdates.OpponentUnlocked, "bob" }, routed);
		Assert.Equal(new[] { "ann", "bob" }, backend.m_unlockedOpponents);
	}

	[Fact]
	public void AFailedUnlockCostsNothingAndShowsTheConnectionPopup()
	{
		VIPManager vip;
		List<object> routed = StartAndListen(out vip);
		// Neither unlock charges premium; the second routed update carries LoadingData reporting
		// failure with reset position, and the third is LoadingComplete.
		ZalnoviaBackend.Get.m_purchasesRemaining = 0;
		ZalnoviaPlayerPrefs.SetInt("Premium", 600, true);

		vip.UnlockOpponent("ann", true, null, null);
		ZalnoviaBackend.Get.IsConnected = false;
		vip.UnlockOpponent("bob", false, null, null);
		Assert.Equal(600, Game.Currency.GetBalance("Premium"));
		VIPManager.LoadingData data = (VIPManager.LoadingData)routed[3];
		Assert.False(data.m_success);
		Assert.True(data.m_resetPosition);
		Assert.Equal(VIPManager.VIPUpdates.LoadingComplete, routed[4]);
		string screen = PlayerLoop.Frame();
		// The connection error popup has OK only, and clicking it closes the popup.
		Assert.Contains("Connection Error\nThe connection to the server failed. Please try again later.\n[OK]\n", screen);
		Assert.DoesNotContain("[Cancel]", screen);
		PlayerLoop.Click("OK");
		PlayerLoop.Frame();
		Assert.DoesNotContain("Connection Error", PlayerLoop.Frame());
	}

	/// <summary>
	/// Counts runs of the loading action passed to the unlock; reset at the start of each popup
	/// run.
	/// </summary>
	static int s_loading;

	static void Loading()
	{
		s_loading++;
	}

	/// <summary>
	/// Too little premium: the popup offers the shortfall, and the caption is clicked on it.
	/// </summary>
	static string ClickOnTheNotEnoughPopup(string caption, Action setup)
	{
		VIPManager vip;
		StartAndListen(out vip);
		if (setup != null)
			setup();
		// 320 premium against the default cost of 500 leaves a shortfall of 180, which the popup
		// shows.
		ZalnoviaPlayerPrefs.SetInt("Premium", 320, true);
		s_loading = 0;
		vip.UnlockOpponent("ann", false, Loading, null);
		Assert.Contains("You need more Premium: 180\n[Buy]\n[Close]", PlayerLoop.Frame());
		// The loading action waits for the popup's answer.
		Assert.Equal(0, s_loading);
		PlayerLoop.Click(caption);
		PlayerLoop.Frame();
		return PlayerLoop.Frame();
	}

	[Fact]
	public void TooLittlePremiumOffersTheShortfallAndCloseRunsTheLoadingAction()
	{
		Assert.DoesNotContain("[Buy]", ClickOnTheNotEnoughPopup("Close", null));
		Assert.Equal(1, s_loading);
		Assert.Empty(ZalnoviaBackend.Get.m_unlockedOpponents);
	}

	[Fact]
	public void BuyingWhenOfflineOrWithoutAStoreShowsTheSorryPopup()
	{
		// Offline, Buy brings the Sorry popup even with a pack on offer, and its OK then runs the
		// loading action; with no products the store also stays not set up.
		string screen = ClickOnTheNotEnoughPopup("Buy", delegate ()
		{
			Application.internetReachability = NetworkReachability.NotReachable;
			ZalnoviaStore.Get.m_products["premium_pack_large"] = new ZalnoviaStore.Product("premium_pack_large", 1000);
		});
		Assert.Contains("Sorry\nThe store is not available right now.\n[OK]", screen);
		Assert.Equal(0, s_loading);
		PlayerLoop.Click("OK");
		PlayerLoop.Frame();
		Assert.Equal(1, s_loading);

		Assert.Contains("Sorry\nThe store is not available right now.", ClickOnTheNotEnoughPopup("Buy", null));
		Assert.False(ZalnoviaStore.Get.IsStoreSetup);
	}

	[Fact]
	public void BuyingPurchasesTheFirstPackCoveringTheCostWhichAnswersUnpaid()
	{
		string bought = null;
		string screen = ClickOnTheNotEnoughPopup("Buy", delegate ()
		{
			ZalnoviaStore store = ZalnoviaStore.Get;
			// The coins pack is skipped and the 100 pack falls short, so the 500 pack is bought;
			// the purchase goes unpaid, leaving 320 premium and a connection error popup.
			foreach (ZalnoviaStore.Product product in new[] { new ZalnoviaStore.Product("coins_pack_big", 5000), new ZalnoviaStore.Product("premium_pack_small", 100), new ZalnoviaStore.Product("premium_pack_medium", 500), new ZalnoviaStore.Product("premium_pack_large", 1000) })
				store.m_products[product.m_sProductIdentifier] = product;
			store.PurchaseStart += delegate (string productId) { bought = productId; };
		});
		Assert.Equal("premium_pack_medium", bought);
		Assert.Equal(1, s_loading);
		Assert.Contains("Connection Error\nThe connection to the server failed. Please try again later.\n[OK]", screen);
		Assert.Equal(320, Game.Currency.GetBalance("Premium"));
	}

	[Fact]
	public void TheSelectedOpponentIsKeptPerStage()
	{
		VIPManager vip;
		StartAndListen(out vip);
		StageInfo desert = Game.StageLibrary.Stages[1];
		StageInfo other = new StageInfo("Moon", 300);

		// Selections are kept per stage: a second set replaces the first, null clears it, and an
		// empty id never matches.
		vip.SetSelectedEntry(Countryside, Entry("ann"));
		vip.SetSelectedEntry(Countryside, Entry("bob"));
		vip.SetSelectedEntry(desert, Entry("cat"));
		vip.SetSelectedEntry(other, Entry("dan"));
		Assert.True(vip.IsSelectedEntry(Countryside, "bob"));
		Assert.False(vip.IsSelectedEntry(Countryside, "ann"));
		Assert.False(vip.IsSelectedEntry(Countryside, ""));
		Assert.Equal("cat", vip.GetEntry(desert).m_userId);

		vip.SetSelectedEntry(desert, null);
		Assert.False(vip.HasEntry(desert));
		Assert.Null(vip.GetEntry(desert));
		// Clearing removes the Countryside selection yet keeps the one for the stage built outside
		// the library.
		vip.ClearAllSelectedEntries();
		Assert.False(vip.HasEntry(Countryside));
		Assert.True(vip.HasEntry(other));
	}

	[Fact]
	public void DownloadingAnEliteGhostKeepsTheReplayThroughTheReplayManager()
	{
		VIPManager vip;
		List<object> routed = StartAndListen(out vip);
		ZalnoviaBackend.Get.m_replays["ann/Countryside"] = "ann's run";
		List<bool> results = new List<bool>();

		// Downloads answer before any frame; replays are found by user id and stage name, and the
		// one found is read back from the replay manager by stage name.
		vip.DownloadEliteGhost(Countryside, Entry("ann"), results.Add);
		vip.DownloadEliteGhost(Countryside, Entry("bob"), results.Add);
		Assert.Equal(new[] { true, false }, results);
		Assert.Equal("ann's run", Game.ReplayManager.GetEliteReplay("Countryside"));
		Assert.Equal(VIPManager.VIPUpdates.Loading, routed[0]);
		Assert.Equal(VIPManager.VIPUpdates.LoadingComplete, routed[2]);
		Assert.True(((VIPManager.LoadingData)routed[7]).m_success);

		routed.Clear();
		// A null stage or entry fails at once and routes no update.
		vip.DownloadEliteGhost(null, Entry("ann"), results.Add);
		vip.DownloadEliteGhost(Countryside, null, results.Add);
		Assert.Equal(new[] { true, false, false, false }, results);
		Assert.Empty(routed);
	}

	[Fact]
	public void TheGhostCostComesFromTheConfiguration()
	{
		VIPManager vip;
		StartAndListen(out vip);
		// The configured cost applies only after a frame; until then the default of 500 holds.
		FuseSDK.Get.m_gameConfiguration["VIPPurchaseGhostCost"] = "250";
		Assert.Equal(500, vip.PurchaseGhostCost);
		PlayerLoop.Frame();
		Assert.Equal(250, vip.PurchaseGhostCost);
	}
}
