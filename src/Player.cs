/// <summary>
/// A player's id, balance and days played, set at construction; addBalance is the only change it
/// allows, adding to the balance, so a negative amount subtracts.
/// </summary>
public class Player : IPlayer
{
	private string playerId;
	private long balance;
	private int concurrentDaysPlayed;

	public Player(string playerId, long balance, int concurrentDaysPlayed)
	{
		this.playerId = playerId;
		this.balance = balance;
		this.concurrentDaysPlayed = concurrentDaysPlayed;
	}

	public string getPlayerId()
	{
		return playerId;
	}

	public int getConcurrentDaysPlayed()
	{
		return concurrentDaysPlayed;
	}

	public long getBalance()
	{
		return balance;
	}

	public void addBalance(long amount)
	{
		balance += amount;
	}
}
