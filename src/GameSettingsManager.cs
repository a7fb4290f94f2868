/// <summary>
/// The player's game settings, kept in the player's preferences.
/// </summary>
public class GameSettingsManager
{
	private const string MUTE_KEY = "Mute";
	private static readonly GameSettingsManager manager = new GameSettingsManager();

	public static GameSettingsManager sharedManager()
	{
		return manager;
	}

	public bool getMuteSetting()
	{
		// A missing key means not muted, and so does any stored value other than "true".
		return PlayerPreferencesWriter.HasKey(MUTE_KEY) && PlayerPreferencesWriter.GetString(MUTE_KEY) == "true";
	}

	public void toggleMute()
	{
		// Flips the stored value and saves at once, so the setting persists.
		PlayerPreferencesWriter.SetString(MUTE_KEY, getMuteSetting() ? "false" : "true");
		PlayerPreferencesWriter.Save();
	}
}
