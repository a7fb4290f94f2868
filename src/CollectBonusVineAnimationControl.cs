/*
 * Each frame, feeds the renderer's material a float that sweeps back and forth in a repeating
 * triangle wave.
 */
using UnityEngine;

public class CollectBonusVineAnimationControl : MonoBehaviour {

	private const string fadeOutProperty = "_FadeOut";

	private Renderer vineRenderer;

	public float speedMult = 1f;

	public float animationTime = 6f;

	void Start()
	{
		vineRenderer = GetComponent<Renderer>();
	}

	void Update()
	{
		// The value falls from animationTime to 0, then climbs back; with 6, a scaled time of 1.5
		// gives |3-6|=3, and 3 gives 0.
		vineRenderer.material.SetFloat(A.j.wg(45450), Mathf.Abs(Time.time * speedMult % animationTime * 2f - animationTime));
	}
}
