// Stands in for the Messenger event bus (a plug-in script the game was built with): listeners are kept
// by message name and called in the order they were added, with 0, 1 or 2 arguments.
using System;
using System.Collections.Generic;

public static class Messenger
{
	static readonly Dictionary<string, List<Delegate>> table = new Dictionary<string, List<Delegate>>();

	public static void AddListener (string name, Callback handler) { Add(name, handler); }
	public static void AddListener<T> (string name, Callback<T> handler) { Add(name, handler); }
	public static void AddListener<T, U> (string name, Callback<T, U> handler) { Add(name, handler); }

	public static void RemoveListener (string name, Callback handler) { Remove(name, handler); }
	public static void RemoveListener<T> (string name, Callback<T> handler) { Remove(name, handler); }
	public static void RemoveListener<T, U> (string name, Callback<T, U> handler) { Remove(name, handler); }

	public static void Broadcast (string name) {
		foreach (Delegate d in Listeners(name)) ((Callback)d)();
	}
	public static void Broadcast<T> (string name, T arg1) {
		foreach (Delegate d in Listeners(name)) ((Callback<T>)d)(arg1);
	}
	public static void Broadcast<T, U> (string name, T arg1, U arg2) {
		foreach (Delegate d in Listeners(name)) ((Callback<T, U>)d)(arg1, arg2);
	}

	static void Add (string name, Delegate handler) {
		List<Delegate> list;
		if (!table.TryGetValue(name, out list)) table[name] = list = new List<Delegate>();
		list.Add(handler);
	}

	static void Remove (string name, Delegate handler) {
		List<Delegate> list;
		if (table.TryGetValue(name, out list)) {
			int i = list.LastIndexOf(handler);
			if (i >= 0) list.RemoveAt(i);
		}
	}

	// A copy, so listeners may add or remove during a broadcast. Listeners whose object was destroyed
	// are dropped, as the original cleared its table when a level was loaded.
	static Delegate[] Listeners (string name) {
		List<Delegate> list;
		if (!table.TryGetValue(name, out list)) return new Delegate[0];
		list.RemoveAll(d => d.Target is UnityEngine.Object o && o == null);
		return list.ToArray();
	}
}
