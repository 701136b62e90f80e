using UnityEngine;

namespace Doodle {
	/// <summary>
	/// The dialogs' way to sound: hands on to SoundController.
	/// </summary>
	public class SoundManager {

		public const SoundsType SOUND_BUTTON = SoundsType.Button;

		// An effect plays once; otherwise it is music, which SoundController always loops.
		public static void PlaySound (SoundsType type, bool isEffect, bool loop) {
			if (isEffect) {
				SoundController.Instance.PlayEffect (type);
			} else {
				SoundController.Instance.PlayBg (type);
			}
		}
	}
}
