/// <summary>
/// One shared instance, data, holds settings such as the app version string.
/// </summary>
public class GameConfig
{
	public static readonly GameConfig data = new GameConfig();

	public string APP_VERSION = "1.0.0";
}
