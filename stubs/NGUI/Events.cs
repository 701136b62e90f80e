// Stands in for NGUI's input side: NGUITools.SetActive, UICamera's touch id, UIEventListener,
// UIButton and EventDelegate. The host plays UICamera's part: it sends "OnPress"(bool), "OnDrag"
// (Vector2) and "OnClick" to the touched object with SendMessage, with currentTouchID set.
using System.Collections.Generic;
using UnityEngine;

public static class NGUITools
{
	public static void SetActive (GameObject go, bool state) {
		if (go != null) go.SetActive(state);
	}
}

public class UICamera : MonoBehaviour
{
	// Id of the touch being handled (-1: left mouse button).
	public static int currentTouchID = -1;
}

public class EventDelegate
{
	public delegate void Callback ();

	readonly Callback callback;

	public EventDelegate (Callback call) { callback = call; }

	public void Execute () { callback(); }

	// Each in list order; a callback may change the list.
	public static void Execute (List<EventDelegate> list) {
		for (int i = 0; i < list.Count; i++) list[i].Execute();
	}

	public static void Add (List<EventDelegate> list, Callback call) { list.Add(new EventDelegate(call)); }

	public static void Set (List<EventDelegate> list, Callback call) {
		list.Clear();
		Add(list, call);
	}
}

public class UIEventListener : MonoBehaviour
{
	public delegate void VoidDelegate (GameObject go);
	public delegate void BoolDelegate (GameObject go, bool state);

	public VoidDelegate onClick;
	public BoolDelegate onPress;

	public static UIEventListener Get (GameObject go) {
		UIEventListener listener = go.GetComponent<UIEventListener>();
		if (listener == null) listener = go.AddComponent<UIEventListener>();
		return listener;
	}

	void OnClick () { if (onClick != null) onClick(gameObject); }
	void OnPress (bool isPressed) { if (onPress != null) onPress(gameObject, isPressed); }
}

public class UIButton : MonoBehaviour
{
	public List<EventDelegate> onClick = new List<EventDelegate>();
	public string normalSprite, hoverSprite, pressedSprite, disabledSprite;

	// A disabled button ignores clicks.
	void OnClick () { if (enabled) EventDelegate.Execute(onClick); }
}
