using UnityEngine;

/// <summary>
/// Counts the frames drawn each second.
/// </summary>
public class FPSCounter : MonoBehaviour
{
	public float fps;
	private int frames;
	private float elapsed;

	void Update()
	{
		frames++;
		elapsed += Time.deltaTime;
		if (elapsed >= 1f)
		{
			fps = frames / elapsed;
			frames = 0;
			elapsed = 0;
		}
	}
}
