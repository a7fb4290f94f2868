using UnityEngine;

/// <summary>
/// The machine's reels; remembers where each reel stood when the system was made.
/// </summary>
public class ReelSystem
{
	private Transform[] reels;
	private Vector3[] startPositions;

	public ReelSystem(Transform[] reels)
	{
		this.reels = reels;
		startPositions = new Vector3[reels.Length];
		for (int i = 0; i < reels.Length; i++)
		{
			startPositions[i] = reels[i].localPosition;
		}
	}

	public void ResetReelsPosition()
	{
		for (int i = 0; i < reels.Length; i++)
		{
			reels[i].localPosition = startPositions[i];
		}
	}
}
