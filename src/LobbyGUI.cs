/// <summary>
/// The lobby's GUI: shows the player's balance.
/// </summary>
public class LobbyGUI : AbstractLobbyGUI
{
	public tk2dTextMesh balanceText;

	public override void setBalance(long balance)
	{
		balanceText.text = Tools.getNumericFormatString(balance);
	}
}
