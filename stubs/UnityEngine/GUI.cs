// Plain stand-in for the engine's immediate-mode GUI: nothing is drawn; a button reports the click
// the host gave for its label this frame.
namespace UnityEngine {
	public class GUIStyle {
		public int fontSize;
	}

	public class GUISkin {
		public GUIStyle button = new GUIStyle();
	}

	public static class GUI {
		public static GUISkin skin { get; } = new GUISkin();

		public static bool Button (Rect position, string text) => Host.ConsumeGuiClick(text);
	}
}
