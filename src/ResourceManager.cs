using UnityEngine;

/// <summary>
/// Loads the game's assets from Resources. The request tag names the screen or game that asked.
/// </summary>
public class ResourceManager
{
	private static readonly ResourceManager manager = new ResourceManager();

	public static ResourceManager sharedManager
	{
		get { return manager; }
	}

	public GameObject LoadPrefab(string name)
	{
		return (GameObject)Resources.Load(name);
	}

	public GameObject LoadPrefab(string name, string resourceRequestTag)
	{
		return LoadPrefab(name);
	}

	public AudioClip LoadSound(string name, string resourceRequestTag)
	{
		return (AudioClip)Resources.Load(name);
	}
}
