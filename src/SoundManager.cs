/*
 * Plays clips through AudioSources added to one lazily made SoundManager object. Before each play,
 * the current mute setting is copied onto the source, and the source plays only when it is not
 * muted. Each effect gets a new source, while the spin sound reuses a single looping source.
 */
using UnityEngine;

/// <summary>
/// Plays the game's sound effects and the reels' looping spin sound; nothing plays while muted.
/// </summary>
public class SoundManager : MonoBehaviour
{
	private static SoundManager manager;
	private AudioSource spinSource;

	public static SoundManager sharedManager()
	{
		if (manager == null)
		{
			manager = new GameObject("SoundManager").AddComponent<SoundManager>();
		}
		return manager;
	}

	public AudioSource playEffectFromClip(AudioClip clip)
	{
		// A new AudioSource for each effect, so an effect does not cut off one that is still
		// playing.
		AudioSource source = gameObject.AddComponent<AudioSource>();
		source.clip = clip;
		play(source);
		return source;
	}

	public void playEffect(AudioClip clip)
	{
		playEffectFromClip(clip);
	}

	public void playEffect(string clipName)
	{
		playEffectFromClip(ResourceManager.sharedManager.LoadSound(clipName, null));
	}

	public void playSpinSound()
	{
		if (spinSource == null)
		{
			spinSource = gameObject.AddComponent<AudioSource>();
			// Loaded only once, from the path that Prefabs.Install fills.
			spinSource.clip = ResourceManager.sharedManager.LoadSound("Sounds/spin", null);
			spinSource.loop = true;
		}
		play(spinSource);
	}

	public void stopSpinSound()
	{
		if (spinSource != null)
		{
			spinSource.Stop();
		}
	}

	private void play(AudioSource source)
	{
		source.mute = GameSettingsManager.sharedManager().getMuteSetting();
		if (!source.mute)
		{
			source.Play();
		}
	}
}
