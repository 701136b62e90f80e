// Plain stand-in for the engine's sound side: nothing is heard; an AudioSource prints what it plays.
namespace UnityEngine {
	public class AudioClip : Object { }

	public class AudioSource : Behaviour {
		public AudioClip clip;
		public bool loop;
		public bool isPlaying { get; private set; }

		public void Play () {
			isPlaying = true;
			Debug.Log("Sound: play " + clip?.name + (loop ? " (loop)" : ""));
		}
		public void PlayOneShot (AudioClip one) { Debug.Log("Sound: one shot " + one?.name); }
	}
}
