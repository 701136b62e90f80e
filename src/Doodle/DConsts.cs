/*
 * Shared preference key names for sound and music, an orientation flag and a 480 by 800 reference
 * screen size.
 */
using UnityEngine;

namespace Doodle {
	public class DConsts {

		public static bool isPortrait = false;

		public const string IsSoundOnKey = "IsSoundOn";
		public const string IsMusicOnKey = "IsMusicOn";
		
		public const float STANDARD_SCREEN_WIDTH = 480;
		public const float STANDARD_SCREEN_HEIGHT = 800;
	}
}
