// Plain stand-in for the engine's animation side: clips are not sampled, states only hold their
// values; AnimationCurve is evaluated for real.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
	public class AnimationClip : Object { }

	public class AnimationState {
		public string name;
		public AnimationClip clip;
		public float speed = 1f;
		public int layer;
		public bool enabled;   // playing
	}

	public class Animation : Behaviour {
		readonly List<AnimationState> states = new List<AnimationState>();
		public AnimationClip clip;   // the default clip

		public AnimationState this[string name] => states.FirstOrDefault(s => s.name == name);
		public void AddClip (AnimationClip clip, string newName) { states.Add(new AnimationState { clip = clip, name = newName }); }

		public bool isPlaying => states.Any(s => s.enabled);
		public bool IsPlaying (string name) => this[name]?.enabled == true;

		public bool Play () => clip != null && Play(clip.name);
		// Plays the state and stops the others on its layer.
		public bool Play (string name) {
			AnimationState st = this[name];
			if (st == null) return false;
			foreach (AnimationState s in states) if (s.layer == st.layer) s.enabled = false;
			st.enabled = true;
			return true;
		}
		public void CrossFade (string name, float fadeLength) { Play(name); }
		public void Stop () { foreach (AnimationState s in states) s.enabled = false; }
	}

	public class Animator : Behaviour {
		public void Play (string stateName) { }
	}

	public struct Keyframe {
		public float time, value, inTangent, outTangent;

		public Keyframe (float time, float value) : this(time, value, 0f, 0f) { }
		public Keyframe (float time, float value, float inTangent, float outTangent) {
			this.time = time; this.value = value; this.inTangent = inTangent; this.outTangent = outTangent;
		}
	}

	// Cubic Hermite between keys using their tangents; clamped outside the first and last key.
	public class AnimationCurve {
		public Keyframe[] keys;

		public AnimationCurve (params Keyframe[] keys) { this.keys = keys; }

		public float Evaluate (float t) {
			if (keys.Length == 0) return 0f;
			if (t <= keys[0].time) return keys[0].value;
			for (int i = 1; i < keys.Length; i++) {
				Keyframe a = keys[i - 1], b = keys[i];
				if (t > b.time) continue;
				float dt = b.time - a.time, s = (t - a.time) / dt, s2 = s * s, s3 = s2 * s;
				if (float.IsInfinity(a.outTangent) || float.IsInfinity(b.inTangent)) return a.value;
				return (2f * s3 - 3f * s2 + 1f) * a.value + (s3 - 2f * s2 + s) * dt * a.outTangent
					+ (-2f * s3 + 3f * s2) * b.value + (s3 - s2) * dt * b.inTangent;
			}
			return keys[keys.Length - 1].value;
		}
	}
}
