/// <summary>
/// Holds one win result behind IWin: the constructor fixes its kind to BIG_WIN and stores the
/// amount and big-win tier, which are only read afterward.
/// </summary>
public class BigWin : IWin
{
	private WIN_TYPE winType;
	private long winAmount;
	private BIG_WIN_TYPE bigWinType;

	public BigWin(long winAmount, BIG_WIN_TYPE bigWinType){
		this.winType = WIN_TYPE.BIG_WIN;
		this.winAmount = winAmount;
		this.bigWinType = bigWinType;
	}

	public BIG_WIN_TYPE getBigWinType(){
		return this.bigWinType;
	}

	public WIN_TYPE getWinType ()
	{
		return winType;
	}

	public long getWinAmount ()
	{
		return this.winAmount;
	}
}
