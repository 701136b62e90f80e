// Plain stand-in for the Unity engine's object model: Object, GameObject, Component, Behaviour,
// MonoBehaviour, coroutines and the script messages sent by name.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	public class Object {
		static int nextId;
		int id = ++nextId;
		internal bool destroyed;
		string objName = "";

		public virtual string name { get { return objName; } set { objName = value; } }
		public int GetInstanceID () { return id; }
		internal Object Copy () { var o = (Object)MemberwiseClone(); o.id = ++nextId; return o; }
		public override string ToString () { return name + " (" + GetType().Name + ")"; }
		public override bool Equals (object o) { return o is Object ob ? this == ob : o == null && destroyed; }
		public override int GetHashCode () { return id; }

		// Unity's == treats a destroyed object as null
		public static bool operator == (Object a, Object b) {
			bool an = (object)a == null || a.destroyed, bn = (object)b == null || b.destroyed;
			return an || bn ? an && bn : ReferenceEquals(a, b);
		}
		public static bool operator != (Object a, Object b) { return !(a == b); }
		public static implicit operator bool (Object o) { return o != null; }

		public static Object Instantiate (Object original) { return Clone.Make(original, null, null); }
		public static Object Instantiate (Object original, Vector3 position, Quaternion rotation) { return Clone.Make(original, position, rotation); }

		public static void Destroy (Object obj) { Destroy(obj, 0f); }
		public static void Destroy (Object obj, float t) { if (obj != null) Host.destroyQueue.Add((obj, Time.time + t)); }
		public static void DontDestroyOnLoad (Object obj) {
			GameObject go = obj as GameObject ?? (obj as Component)?.gameObject;
			if (go != null) go.transform.root.gameObject.keep = true;
		}

		public static Object FindObjectOfType (Type type) { return FindObjectsOfType(type).FirstOrDefault(); }
		public static T FindObjectOfType<T> () where T : Object { return (T)FindObjectOfType(typeof(T)); }
		public static Object[] FindObjectsOfType (Type type) {
			var list = new List<Object>();
			foreach (GameObject go in GameObject.Live()) {
				if (!go.activeInHierarchy) continue;
				if (type.IsInstanceOfType(go)) list.Add(go);
				foreach (Component c in go.components) if (type.IsInstanceOfType(c)) list.Add(c);
			}
			return list.ToArray();
		}
		public static T[] FindObjectsOfType<T> () where T : Object { return FindObjectsOfType(typeof(T)).Cast<T>().ToArray(); }
	}

	public sealed class GameObject : Object {
		internal static readonly List<GameObject> all = new List<GameObject>();
		internal readonly List<Component> components = new List<Component>();
		internal bool self = true, keep, asset;
		Transform trans;

		public GameObject () : this("New Game Object") { }
		public GameObject (string name) {
			this.name = name;
			trans = (Transform)Attach(typeof(Transform));
			all.Add(this);
		}

		public string tag = "Untagged";
		public int layer;
		public Transform transform { get { return trans; } }
		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return self; } }
		public bool activeInHierarchy { get { return self && (trans.parent == null || trans.parent.gameObject.activeInHierarchy); } }
		// an asset (prefab) is not in the scene: no messages, never found or updated
		internal bool isAsset { get { return trans.root.gameObject.asset; } }
		internal bool live { get { return !destroyed && !isAsset; } }
		internal static IEnumerable<GameObject> Live () { return all.Where(g => g.live).ToList(); }

		/// <summary>
		/// A tag that is not defined just compares false here, unlike Unity, which reports an
		/// undefined tag as an error.
		/// </summary>
		public bool CompareTag (string t) { return tag == t; }

		public void SetActive (bool value) {
			if (value == self) return;
			var before = Subtree().Where(g => g.activeInHierarchy).ToList();
			self = value;
			Host.ActivationChanged(this, before);
		}

		internal IEnumerable<GameObject> Subtree () {
			yield return this;
			foreach (Transform c in trans.children.ToList())
				foreach (GameObject g in c.gameObject.Subtree()) yield return g;
		}

		// makes the component without any message; Host.Added sends Awake/OnEnable
		internal Component Attach (Type type) {
			var c = (Component)Activator.CreateInstance(type, true);
			c.go = this;
			components.Add(c);
			return c;
		}

		public Component AddComponent (Type type) {
			foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
				if (GetComponent(r.type) == null) AddComponent(r.type);
			Component c = Attach(type);
			Host.Added(c);
			return c;
		}
		public T AddComponent<T> () where T : Component { return (T)AddComponent(typeof(T)); }

		public Component GetComponent (Type type) { return components.FirstOrDefault(c => !c.destroyed && type.IsInstanceOfType(c)); }
		public T GetComponent<T> () { return (T)(object)GetComponent(typeof(T)); }
		public T[] GetComponents<T> () { return components.Where(c => !c.destroyed && c is T).Cast<T>().ToArray(); }
		public T GetComponentInChildren<T> () { return GetComponentsInChildren<T>().FirstOrDefault(); }
		public T[] GetComponentsInChildren<T> () { return GetComponentsInChildren<T>(false); }
		public T[] GetComponentsInChildren<T> (bool includeInactive) {
			return Subtree().Where(g => includeInactive || g.activeInHierarchy).SelectMany(g => g.GetComponents<T>()).ToArray();
		}

		public void SendMessage (string method) { SendMessage(method, null, SendMessageOptions.RequireReceiver); }
		public void SendMessage (string method, object value) { SendMessage(method, value, SendMessageOptions.RequireReceiver); }
		public void SendMessage (string method, object value, SendMessageOptions options) {
			if (!live || !activeInHierarchy) return;
			bool got = false;
			foreach (Component c in components.ToList())
				if (c is MonoBehaviour mb && !mb.destroyed) got |= Messages.Call(mb, method, value);
			if (!got && options == SendMessageOptions.RequireReceiver) Debug.LogError("SendMessage " + method + " has no receiver!");
		}

		public static GameObject Find (string name) {
			foreach (GameObject g in Live())
				if (g.activeInHierarchy && Transform.PathMatches(g.trans, name)) return g;
			return null;
		}

		// legacy shortcuts
		public Collider collider { get { return GetComponent<Collider>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }
		public Light light { get { return GetComponent<Light>(); } }
	}

	public class Component : Object {
		internal GameObject go;
		public GameObject gameObject { get { return go; } }
		public Transform transform { get { return go.transform; } }
		public override string name { get { return go.name; } set { go.name = value; } }
		public string tag { get { return go.tag; } set { go.tag = value; } }
		public bool CompareTag (string t) { return go.tag == t; }

		public T GetComponent<T> () { return go.GetComponent<T>(); }
		public T[] GetComponents<T> () { return go.GetComponents<T>(); }
		public T GetComponentInChildren<T> () { return go.GetComponentInChildren<T>(); }
		public T GetComponentInChildren<T> (bool includeInactive) { return go.GetComponentsInChildren<T>(includeInactive).FirstOrDefault(); }
		public T[] GetComponentsInChildren<T> () { return go.GetComponentsInChildren<T>(); }
		public T[] GetComponentsInChildren<T> (bool includeInactive) { return go.GetComponentsInChildren<T>(includeInactive); }

		public Collider collider { get { return go.collider; } }
		public Renderer renderer { get { return go.renderer; } }
		public Rigidbody rigidbody { get { return go.rigidbody; } }
		public Animation animation { get { return go.animation; } }
		public Light light { get { return go.light; } }
	}

	public class Behaviour : Component {
		bool on = true;
		public bool enabled {
			get { return on; }
			set {
				if (on == value) return;
				on = value;
				if (this is MonoBehaviour mb && mb.awoken && go.live && go.activeInHierarchy)
					Messages.Call(mb, value ? "OnEnable" : "OnDisable", null);
			}
		}
	}

	public class YieldInstruction { }
	public sealed class WaitForSeconds : YieldInstruction {
		internal float seconds;
		public WaitForSeconds (float seconds) { this.seconds = seconds; }
	}
	public sealed class WaitForEndOfFrame : YieldInstruction { }

	public sealed class Coroutine : YieldInstruction {
		internal IEnumerator routine;   // null once it ended or was stopped
		internal MonoBehaviour owner;
		internal object wait;     // what the coroutine waits for now
		internal float until;     // scaled time for WaitForSeconds
		internal int frame;       // the frame it yielded in
	}

	public class MonoBehaviour : Behaviour {
		internal bool awoken, started;
		internal readonly List<Coroutine> routines = new List<Coroutine>();

		public void Invoke (string method, float time) { Host.invokes.Add(new Host.Invocation { target = this, method = method, at = Time.time + time, rate = -1 }); }
		/// <summary>
		/// A repeatRate of zero or less gives a single call here, because RunInvokes repeats only
		/// for a positive rate; Unity throws for such a rate instead.
		/// </summary>
		public void InvokeRepeating (string method, float time, float repeatRate) { Host.invokes.Add(new Host.Invocation { target = this, method = method, at = Time.time + time, rate = repeatRate }); }
		public void CancelInvoke () { Host.invokes.RemoveAll(i => i.target == (object)this); }
		public void CancelInvoke (string method) { Host.invokes.RemoveAll(i => i.target == (object)this && i.method == method); }

		public Coroutine StartCoroutine (IEnumerator routine) { return Host.StartRoutine(this, routine); }
		public Coroutine StartCoroutine (string method) { return StartCoroutine(method, null); }
		public Coroutine StartCoroutine (string method, object value) {
			return Host.StartRoutine(this, (IEnumerator)Messages.Invoke(this, method, value));
		}
		public void StopAllCoroutines () { foreach (Coroutine c in routines.ToList()) Host.EndRoutine(c); }
	}

	// Calls script methods by name on the most derived declaration, public or private, as Unity does
	internal static class Messages {
		static readonly Dictionary<(Type, string), MethodInfo[]> cache = new Dictionary<(Type, string), MethodInfo[]>();

		static MethodInfo[] Find (Type type, string name) {
			if (cache.TryGetValue((type, name), out var found)) return found;
			found = new MethodInfo[0];
			for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType) {
				found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.Where(m => m.Name == name && m.GetParameters().Length <= 1).ToArray();
				if (found.Length > 0) break;
			}
			return cache[(type, name)] = found;
		}

		internal static bool Has (MonoBehaviour mb, string name) { return Find(mb.GetType(), name).Length > 0; }

		// true when the behaviour has such a method
		internal static bool Call (MonoBehaviour mb, string name, object value) {
			if (!Has(mb, name)) return false;
			object r = Invoke(mb, name, value);
			if (r is IEnumerator e) Host.StartRoutine(mb, e);
			return true;
		}

		internal static object Invoke (MonoBehaviour mb, string name, object value) {
			MethodInfo[] ms = Find(mb.GetType(), name);
			MethodInfo m = ms.FirstOrDefault(x => x.GetParameters().Length == (value == null ? 0 : 1)) ?? ms.FirstOrDefault();
			if (m == null) { Debug.LogError("No method " + name + " on " + mb); return null; }
			// as in Unity, an exception in a script is logged and the frame goes on
			try {
				return m.Invoke(mb, m.GetParameters().Length == 0 ? null : new[] { value });
			} catch (TargetInvocationException ex) {
				Debug.LogException(ex.InnerException);
				return null;
			}
		}
	}

	// Instantiate: copies an object or a whole hierarchy; references inside it point at the copies.
	// Script fields are copied as Unity serializes them (public or [SerializeField], serializable types);
	// engine components copy all their fields but [NonSerialized] ones.
	internal static class Clone {
		internal static Object Make (Object original, Vector3? pos, Quaternion? rot) {
			var map = new Dictionary<Object, Object>();
			GameObject src = original as GameObject ?? (original as Component)?.gameObject;
			if (src == null) {
				// The memberwise copy also keeps a script object's unserialized fields, and
				// CopyFields then overwrites only the serialized ones; Unity's Instantiate leaves
				// unserialized fields at their defaults.
				Object o = original.Copy();
				CopyFields(original, o, map);
				o.name = original.name + "(Clone)";
				return o;
			}
			GameObject copy = Copy(src, null, map);
			copy.name = src.name + "(Clone)";
			foreach (var pair in map)
				if (pair.Key is Component c && !(c is Transform)) CopyFields(c, pair.Value, map);
			copy.transform.position = pos ?? src.transform.position;
			copy.transform.rotation = rot ?? src.transform.rotation;
			Host.ActivationChanged(copy, new List<GameObject>());
			return map[original];
		}

		static GameObject Copy (GameObject src, Transform parent, Dictionary<Object, Object> map) {
			var g = new GameObject(src.name) { tag = src.tag, layer = src.layer, self = src.self };
			map[src] = g;
			map[src.transform] = g.transform;
			g.transform.parentT = parent;
			parent?.children.Add(g.transform);
			g.transform.localPosition = src.transform.localPosition;
			g.transform.localRotation = src.transform.localRotation;
			g.transform.localScale = src.transform.localScale;
			foreach (Component c in src.components)
				if (!(c is Transform) && !c.destroyed) map[c] = g.Attach(c.GetType());
			foreach (Transform child in src.transform.children) Copy(child.gameObject, g.transform, map);
			return g;
		}

		static readonly Type[] core = { typeof(object), typeof(Object), typeof(Component), typeof(MonoBehaviour), typeof(Transform), typeof(GameObject) };

		static void CopyFields (object from, object to, Dictionary<Object, Object> map) {
			for (Type t = from.GetType(); t != null; t = t.BaseType) {
				if (core.Contains(t)) continue;
				bool engine = t.Assembly == typeof(Object).Assembly;
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (!f.IsDefined(typeof(NonSerializedAttribute), false) && (engine || (f.IsPublic || f.IsDefined(typeof(SerializeField))) && !f.IsInitOnly && Serializable(f.FieldType)))
						f.SetValue(to, CopyValue(f.GetValue(from), map));
			}
		}

		static bool Serializable (Type t) {
			// Element types are checked recursively, so nested arrays and nested lists such as
			// List<List<int>> count as serializable here and get copied, though Unity's serializer
			// skips such fields.
			if (t.IsArray) return Serializable(t.GetElementType());
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return Serializable(t.GetGenericArguments()[0]);
			return t.IsPrimitive || t.IsEnum || t == typeof(string) || t.Assembly == typeof(Object).Assembly || typeof(Object).IsAssignableFrom(t)
				|| t.Assembly != typeof(object).Assembly && !typeof(Delegate).IsAssignableFrom(t) && t.IsDefined(typeof(SerializableAttribute), false);
		}

		static object CopyValue (object v, Dictionary<Object, Object> map) {
			// A null list, array or serializable-class field stays null in the copy; Unity's
			// serializer gives an empty list or array, or a new instance, instead.
			if (v == null) return null;
			if (v is Object o) return map.TryGetValue(o, out Object c) ? c : o;
			Type t = v.GetType();
			if (t.IsValueType || v is string || v is Delegate) return v;
			if (v is Array a) {
				Array n = Array.CreateInstance(t.GetElementType(), a.Length);
				for (int i = 0; i < a.Length; i++) n.SetValue(CopyValue(a.GetValue(i), map), i);
				return n;
			}
			if (v is IList l && t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) {
				var n = (IList)Activator.CreateInstance(t);
				foreach (object x in l) n.Add(CopyValue(x, map));
				return n;
			}
			if (t.Assembly == typeof(object).Assembly) return v is ICollection ? Activator.CreateInstance(t, v) : v;   // e.g. a Dictionary: a shallow copy
			// The copy takes the value's runtime type, so a subclass instance stays a subclass;
			// Unity's default serializer stores such a field as its declared type.
			object copy = t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes) != null
				? Activator.CreateInstance(t, true) : System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(t);
			CopyFields(v, copy, map);
			return copy;
		}
	}
}
