using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Keeps each stage's elite ghost: the replay of the opponent chosen for it, from the game server.
/// </summary>
public class ReplayManager : MonoBehaviour
{
	Dictionary<string, string> m_eliteReplays = new Dictionary<string, string>();

	/// <summary>
	/// success: the server answered. replayUpdated: a replay came back and is now the stage's ghost.
	/// </summary>
	public void UpdateEliteReplay(string opponentId, string stageName, Action<bool, bool> onComplete)
	{
		Dictionary<string, object> args = new Dictionary<string, object>();
		args.Add("opponentId", opponentId);
		args.Add("track", stageName);

		ZalnoviaBackend.Get.Execute("GetEliteReplay", args,
			delegate (IDictionary<string, object> response)
			{
				string replay = new ResponseHelper(response).GetString("replay", null);
				if (replay != null)
					m_eliteReplays[stageName] = replay;
				onComplete(true, replay != null);
			},
			delegate (int error, string response)
			{
				onComplete(false, false);
			}
		);
	}

	public string GetEliteReplay(string stageName)
	{
		string replay;
		return m_eliteReplays.TryGetValue(stageName, out replay) ? replay : null;
	}
}
