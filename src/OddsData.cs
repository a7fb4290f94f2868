/// <summary>
/// Holds the SYMBOLS enum, which has no members.
/// </summary>
public class OddsData
{
	public enum SYMBOLS
	{
	}
}
