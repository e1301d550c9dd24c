/// <summary>
/// Defines the leaderboard entry, which stores only the name, user id and lock flag it is given.
/// </summary>
public static class Leaderboard
{
	/// <summary>
	/// Two entries are equal when their user ids are.
	/// </summary>
	public class LeaderboardEntry
	{
		public string m_name;
		public string m_userId;
		public bool m_isLocked;

		public LeaderboardEntry(int rank, string name, float timeTaken, int distanceCovered, bool isPlayer, int position, bool isCompleted, string socialId, Dealer.Item vehicle, bool isFriend, int prestigeLevel, string userId, int separator, bool isLocked, bool isVip)
		{
			m_name = name;
			m_userId = userId;
			m_isLocked = isLocked;
		}

		public override bool Equals(object other)
		{
			LeaderboardEntry entry = other as LeaderboardEntry;
			return entry != null && entry.m_userId == m_userId;
		}

		public override int GetHashCode()
		{
			// Hashing the same user id that Equals compares keeps equal entries in one bucket, as
			// sets and dictionaries need.
			return m_userId.GetHashCode();
		}
	}
}
