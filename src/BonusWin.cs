/// <summary>
/// Holds one bonus result behind IWin: the constructor fixes the kind to BONUS and stores amount,
/// score and multiplier separately, so the amount is not computed from the other two.
/// </summary>
public class BonusWin : IWin
{
	private WIN_TYPE winType;
	private long winAmount;
	private int bonusScore;
	private int bonusMultiplyer;

	public BonusWin (long winAmount, int score, int multiplyer)
	{
		this.winType = WIN_TYPE.BONUS;
		this.winAmount = winAmount;
		this.bonusScore = score;
		this.bonusMultiplyer = multiplyer;
	}

	public int getBonusScore ()
	{
		return this.bonusScore;
	}

	public int getBonusMultiplyer()
	{
		return this.bonusMultiplyer;
	}

	public WIN_TYPE getWinType ()
	{
		return this.winType;
	}

	public long getWinAmount ()
	{
		return this.winAmount;
	}
}
