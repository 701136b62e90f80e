using System;
using UnityEngine;

namespace Doodle {
	public class WindowCoreData {
		// Dismiss destroys the window instead of hiding it.
		public bool destroyAfterHide;
	}

	/// <summary>
	/// A window opened from a prefab under Resources, over a dark background that takes the
	/// touches meant for what lies below.
	/// </summary>
	public class UIWindowBase : MonoBehaviour {

		public WindowCoreData windowData = new WindowCoreData();

		private Action onDestroyAction;

		public static UIWindowBase ShowStatic (string path) {
			GameObject go = Instantiate(Resources.Load(path)) as GameObject;
			UIWindowBase window = go.GetComponent<UIWindowBase>();
			window.OnAwakeInit();

			GameObject bg = new GameObject("ColliderBg");
			bg.transform.parent = go.transform;
			bg.AddComponent<UISprite>().color = new Color(0, 0, 0, 0.6f);
			bg.AddComponent<BoxCollider>();
			window.OnAddColliderBg(bg);

			window.OnShowWindow(null);
			return window;
		}

		public virtual void OnAwakeInit () {
		}

		public virtual void OnAddColliderBg (GameObject obj) {
		}

		public virtual void OnShowWindow (WindowCoreData data = null) {
			NGUITools.SetActive(gameObject, true);
		}

		public void SetOnDestroyAction (Action action) {
			onDestroyAction = action;
		}

		void OnDestroy () {
			if (onDestroyAction != null) onDestroyAction();
		}
	}
}
