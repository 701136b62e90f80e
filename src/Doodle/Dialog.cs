/*
 * Dismiss hides the dialog, or destroys it when its window data asks so.
 */
using UnityEngine;

namespace Doodle {
	public class Dialog : UIWindowBase {

		public virtual int Key () {
			return 0;
		}

		public void Dismiss () {
			if (windowData.destroyAfterHide) {
				Destroy(gameObject);
			} else {
				NGUITools.SetActive(gameObject, false);
			}
		}
	}
}
