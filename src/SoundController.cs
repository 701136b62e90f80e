using UnityEngine;

/// <summary>
/// Plays music and sound effects; each clip loads from Resources/Sounds/ by its SoundsType name,
/// e.g. "Sounds/piano_01". DoodlePref's switches keep music or sounds silent.
/// </summary>
public class SoundController : MSingleton<SoundController> {

	public AudioSource bgSource;
	public AudioSource effectSource;

	public void PlayBg (SoundsType type)
	{
		if (!DoodlePref.Instance.IsMusicOn) {
			return;
		}
		bgSource.clip = Resources.Load<AudioClip> ("Sounds/" + type);
		bgSource.loop = true;
		bgSource.Play ();
	}

	public void PlayEffect (SoundsType type)
	{
		if (!DoodlePref.Instance.IsSoundOn) {
			return;
		}
		effectSource.PlayOneShot (Resources.Load<AudioClip> ("Sounds/" + type));
	}

	// PianoType counts from piano_01 = 1, SoundsType's piano entries from piano_01 = 8.
	public void PlayPianoKey (PianoType type)
	{
		PlayEffect (SoundsType.piano_01 + ((int)type - 1));
	}
}
