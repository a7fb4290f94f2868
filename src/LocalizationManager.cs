/*
 * Looks up display text by key in one shared English table.
 */
using System.Collections.Generic;

public class LocalizationManager
{
	private static readonly LocalizationManager manager = new LocalizationManager();

	// The English texts, by key.
	private readonly Dictionary<string, string> texts = new Dictionary<string, string>
	{
		{ "SETTINGS_LABEL_VERSION", "Version" }
	};

	public static LocalizationManager sharedManager
	{
		get { return manager; }
	}

	public string GetTextValue(string key)
	{
		// A key that is not in the table throws KeyNotFoundException; only SETTINGS_LABEL_VERSION
		// is defined.
		return texts[key];
	}
}
