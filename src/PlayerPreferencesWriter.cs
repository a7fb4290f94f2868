/*
 * Forwards key checks and string reads and writes to Unity's PlayerPrefs; Save writes pending
 * changes to disk.
 */
using UnityEngine;

public static class PlayerPreferencesWriter
{
	public static bool HasKey(string key)
	{
		return PlayerPrefs.HasKey(key);
	}

	public static string GetString(string key)
	{
		return PlayerPrefs.GetString(key);
	}

	public static void SetString(string key, string value)
	{
		PlayerPrefs.SetString(key, value);
	}

	public static void Save()
	{
		PlayerPrefs.Save();
	}
}
