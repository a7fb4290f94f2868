/// <summary>
/// The player's id, which the support form shows.
/// </summary>
public interface IPlayer
{
	string getPlayerId();
}
