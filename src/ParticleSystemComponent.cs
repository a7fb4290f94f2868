using UnityEngine;

/// <summary>
/// The IParticleSystem over the ParticleSystem on its GameObject.
/// </summary>
[RequireComponent(typeof(ParticleSystem))]
public class ParticleSystemComponent : MonoBehaviour, IParticleSystem
{
	public void Stop()
	{
		GetComponent<ParticleSystem>().Stop();
	}
}
