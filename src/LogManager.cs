/*
 * Passes messages to Unity's Debug log, plain or as errors, through one shared instance.
 */
using UnityEngine;

public class LogManager
{
	private static readonly LogManager manager = new LogManager();

	public static LogManager sharedManager
	{
		get { return manager; }
	}

	public void Log(string message)
	{
		Debug.Log(message);
	}

	public void LogError(string message)
	{
		Debug.LogError(message);
	}
}
