/// <summary>
/// Lets code stop a particle effect without holding the engine's ParticleSystem.
/// </summary>
public interface IParticleSystem
{
	void Stop();
}
