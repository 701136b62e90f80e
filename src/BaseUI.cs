using UnityEngine;

namespace UIFrame
{
	/// <summary>
	/// A screen that UIManager opens with Init and closes with Hide.
	/// </summary>
	public class BaseUI : MonoBehaviour
	{
		// FullScreen replaces the other screens shown, Window opens over them, Queue waits for
		// Messenger_HideQueue to close.
		public UIType uiType;

		// The dark background behind the screen, a UISprite.
		public GameObject bgMask;

		public virtual void Init () {
			NGUITools.SetActive(gameObject, true);
		}

		public virtual void Hide () {
			NGUITools.SetActive(gameObject, false);
		}
	}
}
