/// <summary>
/// A daily bonus is set up with the player and lobby, then shown; the action runs on close.
/// </summary>
public interface IDailyBonus
{
	void Construct(Player player, AbstractLobbyGUI lobbyGui);
	void Show(System.Action onScreenClose);
}
