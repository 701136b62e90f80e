// Plain stand-in for the engine's rendering side. Nothing is drawn: materials, renderers, particles,
// lights and meshes only hold their values; a camera maps points with a plain projection.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
	public class Shader : Object {
		public static Shader Find (string name) => new Shader { name = name };
	}

	// A property bag keyed by shader property name.
	public class Material : Object {
		readonly Dictionary<string, object> props = new Dictionary<string, object>();
		internal Renderer owner;   // the renderer this copy was made for by Renderer.material

		public Shader shader;
		public int renderQueue = 2000;

		public Material (Shader shader) { this.shader = shader; name = shader.name; }
		public Material (Material source) {
			shader = source.shader;
			renderQueue = source.renderQueue;
			props = new Dictionary<string, object>(source.props);
			name = source.name;
		}

		T Get<T> (string key) => props.TryGetValue(key, out object v) ? (T)v : default(T);

		public Color color { get => GetColor("_Color"); set => SetColor("_Color", value); }
		public void SetColor (string key, Color c) { props[key] = c; }
		public Color GetColor (string key) => Get<Color>(key);
		public void SetFloat (string key, float f) { props[key] = f; }
		public float GetFloat (string key) => Get<float>(key);
		public void SetVector (string key, Vector4 v) { props[key] = v; }
		public Vector4 GetVector (string key) => Get<Vector4>(key);
		public void SetTexture (string key, Texture t) { props[key] = t; }
		public Texture GetTexture (string key) => Get<Texture>(key);
		public void SetTextureOffset (string key, Vector2 offset) { props[key + "_ST"] = offset; }
	}

	public class Texture : Object {
		public int width, height;
	}

	public enum TextureFormat { RGB24 = 3 }

	public class Texture2D : Texture {
		readonly byte[] rgb;

		public Texture2D (int width, int height, TextureFormat format, bool mipmap) {
			this.width = width; this.height = height;
			rgb = new byte[width * height * 3];
		}

		// Nothing is drawn, so the frame read back is black.
		public void ReadPixels (Rect source, int destX, int destY) {
			for (int y = 0; y < (int)source.height && destY + y < height; y++)
				Array.Clear(rgb, ((destY + y) * width + destX) * 3, Math.Min((int)source.width, width - destX) * 3);
		}

		public void Apply () { }

		// A real PNG: 8-bit RGB, rows top first (texture row 0 is the bottom), zlib-packed.
		public byte[] EncodeToPNG () {
			int stride = width * 3;
			var raw = new byte[(stride + 1) * height];
			for (int r = 0; r < height; r++)
				Buffer.BlockCopy(rgb, (height - 1 - r) * stride, raw, r * (stride + 1) + 1, stride);
			var packed = new System.IO.MemoryStream();
			using (var z = new System.IO.Compression.ZLibStream(packed, System.IO.Compression.CompressionLevel.Optimal, true))
				z.Write(raw, 0, raw.Length);
			var ihdr = new byte[13];
			BigEndian(ihdr, 0, (uint)width);
			BigEndian(ihdr, 4, (uint)height);
			ihdr[8] = 8; ihdr[9] = 2;   // bit depth 8, colour type RGB
			var png = new System.IO.MemoryStream();
			png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 }, 0, 8);
			Chunk(png, "IHDR", ihdr);
			Chunk(png, "IDAT", packed.ToArray());
			Chunk(png, "IEND", new byte[0]);
			return png.ToArray();
		}

		static void BigEndian (byte[] b, int at, uint v) {
			b[at] = (byte)(v >> 24); b[at + 1] = (byte)(v >> 16); b[at + 2] = (byte)(v >> 8); b[at + 3] = (byte)v;
		}

		static void Chunk (System.IO.Stream s, string type, byte[] data) {
			var body = new byte[4 + data.Length];
			for (int i = 0; i < 4; i++) body[i] = (byte)type[i];
			Buffer.BlockCopy(data, 0, body, 4, data.Length);
			var head = new byte[4];
			BigEndian(head, 0, (uint)data.Length);
			s.Write(head, 0, 4);
			s.Write(body, 0, body.Length);
			BigEndian(head, 0, Crc32(body));
			s.Write(head, 0, 4);
		}

		static uint Crc32 (byte[] data) {
			uint c = 0xFFFFFFFF;
			foreach (byte b in data) {
				c ^= b;
				for (int k = 0; k < 8; k++) c = (c & 1) != 0 ? 0xEDB88320 ^ (c >> 1) : c >> 1;
			}
			return ~c;
		}
	}

	// material gives this renderer its own copy of the shared material on first use, as the engine does.
	public class Renderer : Component {
		Material[] mats = new Material[1];

		public bool enabled { get; set; } = true;
		public int sortingOrder { get; set; }

		public Material sharedMaterial {
			get => mats[0];
			set { var m = (Material[])mats.Clone(); m[0] = value; mats = m; }
		}
		public Material material {
			get { Own(); return mats[0]; }
			set => sharedMaterial = value;
		}
		public Material[] materials {
			get { Own(); return (Material[])mats.Clone(); }
			set => mats = (Material[])value.Clone();
		}

		void Own () {
			if (mats.All(m => m == null || m.owner == this)) return;
			mats = mats.Select(m => m == null || m.owner == this ? m
				: new Material(m) { name = m.name + " (Instance)", owner = this }).ToArray();
		}
	}

	public class MeshRenderer : Renderer { }
	public class SpriteRenderer : Renderer { }
	public class TrailRenderer : Renderer { }

	public class ParticleSystemRenderer : Renderer {
		public Mesh mesh { get; set; }
	}

	public class ParticleSystem : Component {
		public Color startColor { get; set; } = Color.white;
		public float startLifetime { get; set; } = 5f;
		public float emissionRate { get; set; } = 10f;
	}

	public class Light : Behaviour { }

	public static class StaticBatchingUtility {
		public static void Combine (GameObject root) { }   // draw-call batching only: nothing to do
	}

	public class Mesh : Object {
		Vector3[] verts = new Vector3[0];
		public Vector3[] vertices { get => (Vector3[])verts.Clone(); set => verts = (Vector3[])value.Clone(); }
	}

	// A plain perspective (or orthographic) projection over Screen.width x Screen.height.
	public class Camera : Behaviour {
		public float fieldOfView = 60f;
		public bool orthographic;
		public float orthographicSize = 5f;
		public float nearClipPlane = 0.3f;
		public int cullingMask = -1;

		// the first enabled camera tagged MainCamera
		public static Camera main => FindObjectsOfType<Camera>().FirstOrDefault(c => c.enabled && c.CompareTag("MainCamera"));
		// Nothing renders, so the camera being drawn for is taken to be the main one.
		public static Camera current => main;

		float aspect => (float)Screen.width / Screen.height;
		// half the view's height at distance z
		float HalfHeight (float z) => orthographic ? orthographicSize : z * (float)Math.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);

		public Vector3 WorldToScreenPoint (Vector3 p) {
			Vector3 v = Quaternion.Inverse(transform.rotation) * (p - transform.position);
			float h = HalfHeight(v.z);
			return new Vector3((v.x / (h * aspect) + 1f) * 0.5f * Screen.width, (v.y / h + 1f) * 0.5f * Screen.height, v.z);
		}

		public Vector3 ViewportToWorldPoint (Vector3 p) {
			float h = HalfHeight(p.z);
			var v = new Vector3((p.x * 2f - 1f) * h * aspect, (p.y * 2f - 1f) * h, p.z);
			return transform.position + transform.rotation * v;
		}

		public Ray ScreenPointToRay (Vector3 p) {
			var vp = new Vector3(p.x / Screen.width, p.y / Screen.height, nearClipPlane);
			Vector3 start = ViewportToWorldPoint(vp);
			return new Ray(start, orthographic ? transform.forward : start - transform.position);
		}
	}
}
