/// <summary>
/// The kinds of sack win; COINS is the only one.
/// </summary>
public enum SackWinType
{
	COINS
}
