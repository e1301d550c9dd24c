public static class ZalnoviaAdZone
{
	/// <summary>
	/// The zone used when none is named. Zone n keeps its flags at index n + 1, so this one at 0.
	/// </summary>
	public const int k_nDefaultAdZone = -1;
}
