public static class LevelComponent
{
	// The levels that raise the maximum bet, with the new maximum, in rising order.
	private static readonly int[] betUnlockLevels = { 1, 5, 10, 20, 35, 50 };
	private static readonly long[] maxBets = { 50, 100, 250, 500, 1000, 2500 };

	public static bool hasBetUnlock(int level)
	{
		return System.Array.IndexOf(betUnlockLevels, level) >= 0;
	}

	public static long getMaxBetForLevel(int level)
	{
		long maxBet = maxBets[0];
		for (int i = 0; i < betUnlockLevels.Length && betUnlockLevels[i] <= level; i++)
		{
			maxBet = maxBets[i];
		}
		return maxBet;
	}
}
