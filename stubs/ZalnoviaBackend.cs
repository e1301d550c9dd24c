// Stand-in for the game's server and sign-in: it keeps what a run gives it (each track's elite
// entries, the opponents the player unlocked, the free purchases left, the season's end, replays)
// and answers the game's commands from it, inside the call.
using System;
using System.Collections.Generic;
using System.Linq;

public class ZalnoviaBackend : ZalnoviaSingleton<ZalnoviaBackend>
{
	public bool IsLoggedIn = true;
	public bool IsConnected = true;

	public Dictionary<string, List<Dictionary<string, object>>> m_eliteEntries = new Dictionary<string, List<Dictionary<string, object>>>();
	public HashSet<string> m_unlockedOpponents = new HashSet<string>();
	public int m_purchasesRemaining = VIPManager.k_dailyFreePurchases;
	public DateTime m_seasonEnd;
	/// <summary>
	/// Keyed by opponent id and track, as "opponentId/track".
	/// </summary>
	public Dictionary<string, string> m_replays = new Dictionary<string, string>();

	public void Execute(string command, Dictionary<string, object> args, Action<IDictionary<string, object>> onSuccess, Action<int, string> onError)
	{
		Dictionary<string, object> response = new Dictionary<string, object>();
		if (command == "GetEliteLeaderboard")
		{
			List<Dictionary<string, object>> entries;
			m_eliteEntries.TryGetValue((string)args["track"], out entries);
			entries = entries ?? new List<Dictionary<string, object>>();
			// Each board gets its own copies, as a response read off the wire would.
			response["mainBoard"] = entries.Select(entry => new Dictionary<string, object>(entry)).ToList();
			response["opponentBoard"] = entries.Where(entry => m_unlockedOpponents.Contains((string)entry["userId"])).Select(entry => new Dictionary<string, object>(entry)).ToList();
			response["purchasesRemaining"] = m_purchasesRemaining;
			response["EliteSeasonEnd"] = m_seasonEnd.ToString("yyyy-MM-ddTHH:mm:ss.fff") + "Z";
		}
		else if (command == "BuyEliteOpponent")
		{
			if ((int)args["isFree"] == 1)
			{
				if (m_purchasesRemaining <= 0)
				{
					onError(403, "No free purchases left");
					return;
				}
				m_purchasesRemaining--;
			}
			m_unlockedOpponents.Add((string)args["opponentId"]);
			response["purchasesRemaining"] = m_purchasesRemaining;
		}
		else if (command == "GetEliteReplay")
		{
			string replay;
			if (m_replays.TryGetValue(args["opponentId"] + "/" + args["track"], out replay))
				response["replay"] = replay;
		}
		else
		{
			onError(404, "Unknown command " + command);
			return;
		}
		onSuccess(response);
	}
}
