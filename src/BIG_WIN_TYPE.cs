/// <summary>
/// The two big-win tiers, each shown by its own screen.
/// </summary>
public enum BIG_WIN_TYPE
{
	BIG_WIN,
	MEGA_WIN
}
