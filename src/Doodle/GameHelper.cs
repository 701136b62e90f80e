using UnityEngine;

namespace Doodle {
	public class GameHelper {

		// A click on the button calls listener.OnButtonClick with the button's name and this id.
		public static void InitButtonClickListener (GameObject button, int id, OnButtonClickListener listener) {
			UIEventListener.Get(button).onClick = delegate { listener.OnButtonClick(button.name, id); };
		}

		public static void InitButtonClickListener (Component button, int id, OnButtonClickListener listener) {
			InitButtonClickListener(button.gameObject, id, listener);
		}
	}
}
