// Plain stand-in for the Unity engine's player loop: the host steps frames, registers assets and
// scenes and gives the input. Also Time, which the loop keeps.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine {
	public static class Time {
		public static float time { get; internal set; }
		public static float deltaTime { get; internal set; }
		public static float unscaledDeltaTime { get; internal set; }
		public static float realtimeSinceStartup { get; internal set; }
		public static int frameCount { get; internal set; }
		public static float timeScale { get; set; } = 1f;
	}

	public static class Host {
		internal class Invocation { public MonoBehaviour target; public string method; public float at, rate; }
		internal static readonly List<Invocation> invokes = new List<Invocation>();
		internal static readonly List<(Object obj, float at)> destroyQueue = new List<(Object, float)>();
		static readonly List<Coroutine> routines = new List<Coroutine>();
		static readonly HashSet<string> guiClicks = new HashSet<string>();
		static readonly HashSet<string> guiPending = new HashSet<string>();
		internal static readonly Dictionary<string, List<Object>> resources = new Dictionary<string, List<Object>>(StringComparer.OrdinalIgnoreCase);
		internal static readonly Dictionary<int, Action> scenes = new Dictionary<int, Action>();
		internal static bool inStep;
		internal static int pendingLevel = -1;
		static string dataPath;

		public static string PersistentDataPath {
			get { return dataPath ?? Path.Combine(AppContext.BaseDirectory, "persistent"); }
			set { dataPath = value; PlayerPrefs.loaded = null; }
		}

		public static void Step (float dt) {
			inStep = true;
			Time.frameCount++;
			Time.unscaledDeltaTime = dt;
			// Adds the stepped time rather than reading a real clock, so it can run ahead of or
			// behind wall time, unlike Unity's realtimeSinceStartup.
			Time.realtimeSinceStartup += dt;
			// No cap applies here, unlike Unity, which limits deltaTime to Time.maximumDeltaTime;
			// for example, a 1-second step at timeScale 0.5 gives 0.5 however long the step.
			Time.deltaTime = dt * Time.timeScale;
			Time.time += Time.deltaTime;
			guiClicks.UnionWith(guiPending);
			guiPending.Clear();

			RunStarts();
			if (Input.down[0]) Physics.MouseDown();
			Send("Update");
			Physics.Step(Time.deltaTime);
			RunInvokes();
			Resume(false);
			Send("LateUpdate");
			// OnGUI runs once a frame here; Unity calls it several times a frame, once for each
			// GUI event such as layout and repaint.
			Send("OnGUI");
			guiClicks.Clear();
			Resume(true);
			foreach (var d in destroyQueue.Where(d => d.at <= Time.time).ToList()) {
				destroyQueue.Remove(d);
				DestroyNow(d.obj);
			}
			if (pendingLevel >= 0) { int l = pendingLevel; pendingLevel = -1; Application.Load(l); }
			Input.EndFrame();
			inStep = false;
		}

		public static GameObject CreatePrefab (string path, string name) {
			var go = new GameObject(name);
			go.asset = true;
			if (path != null) RegisterResource(path, go);
			return go;
		}

		public static void RegisterResource (string path, Object asset) {
			if (!resources.TryGetValue(path, out var list)) resources[path] = list = new List<Object>();
			list.Add(asset);
		}

		public static void AddScene (int index, Action build) { scenes[index] = build; }

		public static void SetMouse (Vector3 position, bool held) {
			Input.mousePosition = position;
			if (held && !Input.held[0]) Input.down[0] = true;
			Input.held[0] = held;
		}
		public static void SetTouches (params Touch[] touches) { Input.touchList = touches.ToList(); }
		public static void PressKey (KeyCode key) { Input.keysUp.Add(key); }
		public static void SetAxis (string name, float value) { Input.axes[name] = value; }
		public static void ClickGUI (string label) { guiPending.Add(label); }
		public static void SetScreen (int width, int height) { Screen.width = width; Screen.height = height; }

		internal static bool ConsumeGuiClick (string label) { return guiClicks.Remove(label); }

		// --- lifecycle ---

		static List<MonoBehaviour> Behaviours () {
			var list = new List<MonoBehaviour>();
			foreach (GameObject go in GameObject.all.ToList())
				if (go.live && go.activeInHierarchy)
					foreach (Component c in go.components) if (c is MonoBehaviour mb) list.Add(mb);
			return list;
		}

		static void Send (string message) {
			foreach (MonoBehaviour mb in Behaviours())
				if (mb.started && mb.enabled && !mb.destroyed && mb.go.activeInHierarchy) Messages.Call(mb, message, null);
		}

		static void RunStarts () {
			List<MonoBehaviour> todo;
			while ((todo = Behaviours().Where(b => b.awoken && !b.started && b.enabled).ToList()).Count > 0)
				foreach (MonoBehaviour mb in todo) {
					mb.started = true;
					if (!mb.destroyed && mb.enabled && mb.go.activeInHierarchy) Messages.Call(mb, "Start", null);
				}
		}

		internal static void Added (Component c) {
			if (c is MonoBehaviour mb && c.go.live && c.go.activeInHierarchy) Wake(mb);
		}

		static void Wake (MonoBehaviour mb) {
			if (!mb.awoken) { mb.awoken = true; Messages.Call(mb, "Awake", null); }
			if (mb.enabled && !mb.destroyed && mb.go.activeInHierarchy) Messages.Call(mb, "OnEnable", null);
		}

		// sends Awake/OnEnable/OnDisable to what became active or inactive under root
		internal static void ActivationChanged (GameObject root, List<GameObject> before) {
			if (!root.live) return;
			var after = root.Subtree().Where(g => g.activeInHierarchy).ToList();
			foreach (GameObject g in before.Except(after))
				foreach (MonoBehaviour mb in g.components.OfType<MonoBehaviour>().ToList()) {
					if (mb.awoken && mb.enabled) Messages.Call(mb, "OnDisable", null);
					foreach (Coroutine c in mb.routines.ToList()) EndRoutine(c);
				}
			foreach (GameObject g in after.Except(before))
				foreach (MonoBehaviour mb in g.components.OfType<MonoBehaviour>().ToList())
					if (g.activeInHierarchy && !mb.destroyed) Wake(mb);
		}

		internal static void DestroyNow (Object obj) {
			// A Transform is skipped without a word here; Unity also refuses to destroy one, but
			// logs an error.
			if (obj.destroyed || obj is Transform) return;
			var gone = new List<Component>();
			if (obj is GameObject go) {
				List<GameObject> tree = go.Subtree().ToList();
				foreach (GameObject g in tree) gone.AddRange(g.components);
				Farewell(gone);
				foreach (GameObject g in tree) { g.destroyed = true; GameObject.all.Remove(g); }
				go.transform.parentT?.children.Remove(go.transform);
				go.transform.parentT = null;
			} else if (obj is Component c) {
				gone.Add(c);
				Farewell(gone);
				c.go.components.Remove(c);
			}
			obj.destroyed = true;
			foreach (Component c in gone) c.destroyed = true;
		}

		static void Farewell (List<Component> gone) {
			foreach (MonoBehaviour mb in gone.OfType<MonoBehaviour>()) {
				invokes.RemoveAll(i => i.target == mb);
				foreach (Coroutine c in mb.routines.ToList()) EndRoutine(c);
				if (!mb.go.live || !mb.awoken) continue;
				if (mb.enabled && mb.go.activeInHierarchy) Messages.Call(mb, "OnDisable", null);
				Messages.Call(mb, "OnDestroy", null);
			}
		}

		// --- Invoke and coroutines ---

		static void RunInvokes () {
			foreach (Invocation inv in invokes.ToList())
				while (invokes.Contains(inv) && inv.at <= Time.time) {
					if (inv.rate > 0) inv.at += inv.rate; else invokes.Remove(inv);
					Messages.Invoke(inv.target, inv.method, null);
				}
		}

		internal static Coroutine StartRoutine (MonoBehaviour mb, IEnumerator routine) {
			if (routine == null) return null;
			if (!mb.go.live || !mb.go.activeInHierarchy) {
				Debug.LogError("Coroutine couldn't be started because the game object '" + mb.name + "' is inactive!");
				return null;
			}
			var c = new Coroutine { owner = mb, routine = routine };
			mb.routines.Add(c);
			routines.Add(c);
			Advance(c);
			return c;
		}

		internal static void EndRoutine (Coroutine c) {
			c.routine = null;
			c.owner.routines.Remove(c);
			routines.Remove(c);
		}

		// runs the coroutine to its next yield
		static void Advance (Coroutine c) {
			IEnumerator e = c.routine;
			bool more;
			try { more = e.MoveNext(); } catch (Exception ex) { Debug.LogException(ex); more = false; }
			if (c.routine == null) return;
			if (!more) { EndRoutine(c); return; }
			c.wait = e.Current;
			c.frame = Time.frameCount;
			if (c.wait is WaitForSeconds w) c.until = Time.time + w.seconds;
		}

		// null and WaitForSeconds go on after Update; WaitForEndOfFrame at the frame's end
		static void Resume (bool endOfFrame) {
			// Any yielded value other than WaitForSeconds and WaitForEndOfFrame, a Coroutine
			// included, just waits one frame here, whereas Unity waits for a yielded Coroutine to
			// finish.
			foreach (Coroutine c in routines.ToList())
				if (c.routine != null && (c.wait is WaitForEndOfFrame) == endOfFrame
					&& (endOfFrame || Time.frameCount > c.frame && (!(c.wait is WaitForSeconds) || Time.time >= c.until)))
					Advance(c);
		}
	}
}
