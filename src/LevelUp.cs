/// <summary>
/// Represents a level-up win as an IWin, with its type fixed to LEVEL_UP and the int amount widened
/// to long.
/// </summary>
public class LevelUp : IWin
{
    WIN_TYPE type;
    long winAmount;

    public LevelUp(int winAmount)
    {
        this.type = WIN_TYPE.LEVEL_UP;
        this.winAmount = winAmount;
    }

    public WIN_TYPE getWinType()
    {
        return type;
    }

    public long getWinAmount()
    {
        return winAmount;
    }
}
