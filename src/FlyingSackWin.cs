/// <summary>
/// Holds one flying-sack result behind IWin; no kind field is kept, as getWinType returns the
/// FLYING_SACK constant, while amount and sack type come from the constructor.
/// </summary>
public class FlyingSackWin : IWin
{
    SackWinType sackWinType;
    private long winAmount;

    public FlyingSackWin(long winAmount, SackWinType sackWinType)
    {
        this.sackWinType = sackWinType;
        this.winAmount = winAmount;
    }

    public WIN_TYPE getWinType()
    {
        return WIN_TYPE.FLYING_SACK;
    }

    public SackWinType getSackWinType()
    {
        return this.sackWinType;
    }

    public long getWinAmount()
    {
        return this.winAmount;
    }
}
