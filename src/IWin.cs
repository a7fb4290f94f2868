/// <summary>
/// A win, reported as its type and its amount.
/// </summary>
public interface IWin
{
	WIN_TYPE getWinType();
	long getWinAmount();
}
