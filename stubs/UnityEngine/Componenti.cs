// Stand-in for Unity's built-in components and assets (UnityEngine): Camera, Renderer, Material, Texture,
// Collider, Rigidbody, Physics, TextMesh, TextAsset, Resources, Animation, AudioSource, AudioClip, AudioListener.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public float fieldOfView = 60;
		public bool orthographic;
		public float orthographicSize = 5;
		public float nearClipPlane = 0.3f, farClipPlane = 1000;
		public float aspect { get { return Screen.width / (float)Screen.height; } }

		/// <summary>The active camera tagged MainCamera.</summary>
		public static Camera main { get { return Motore.Attivi<Camera>().Find(c => c.enabled && c.tag == "MainCamera"); } }

		float MezzaAltezza(float z) { return orthographic ? orthographicSize : z * (float)Math.Tan(fieldOfView * Math.PI / 360); }

		public Vector3 WorldToScreenPoint(Vector3 p)
		{
			Vector3 l = Quaternion.Inverse(transform.rotation) * (p - transform.position);
			float h = MezzaAltezza(l.z);
			return new Vector3((l.x / (h * aspect) + 1) / 2 * Screen.width, (l.y / h + 1) / 2 * Screen.height, l.z);
		}

		public Ray ScreenPointToRay(Vector3 s)
		{
			float nx = s.x / Screen.width * 2 - 1, ny = s.y / Screen.height * 2 - 1, h = MezzaAltezza(1);
			if (orthographic) return new Ray(transform.position + transform.rotation * new Vector3(nx * h * aspect, ny * h, 0), transform.forward);
			return new Ray(transform.position, transform.rotation * new Vector3(nx * h * aspect, ny * h, 1));
		}

		/// <summary>Whether the point falls inside this camera's view.</summary>
		public bool Vede(Vector3 p)
		{
			Vector3 s = WorldToScreenPoint(p);
			// Half a pixel of slack, so a point on the view's edge counts as seen.
			return s.z >= nearClipPlane && s.z <= farClipPlane && s.x >= -0.5f && s.x <= Screen.width + 0.5f && s.y >= -0.5f && s.y <= Screen.height + 0.5f;
		}
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public Material sharedMaterial;
		[NonSerialized] bool propria;

		/// <summary>Reading it gives this renderer its own copy of a shared material, as in Unity.</summary>
		public Material material
		{
			get { if (!propria && sharedMaterial != null) { sharedMaterial = new Material(sharedMaterial); propria = true; } return sharedMaterial; }
			set { sharedMaterial = value; propria = true; }
		}
		/// <summary>Centred on the object, as large as its scale.</summary>
		public Bounds bounds { get { Vector3 s = transform.localScale; return new Bounds(transform.position, new Vector3(Math.Abs(s.x), Math.Abs(s.y), Math.Abs(s.z))); } }
		/// <summary>Inside the view of an active camera.</summary>
		public bool isVisible { get { return enabled && gameObject.activeInHierarchy && Motore.Attivi<Camera>().Exists(c => c.enabled && c.Vede(bounds.center)); } }
	}

	public class Material : Object
	{
		public Color color = Color.white;
		public Texture mainTexture;
		public Vector2 mainTextureOffset;
		public Material() { }
		public Material(Material m) { name = m.name; color = m.color; mainTexture = m.mainTexture; mainTextureOffset = m.mainTextureOffset; }
	}

	public class Texture : Object
	{
		public int width = 64, height = 64;
	}

	public class Texture2D : Texture
	{
		Color[] pixel;
		public Texture2D(int width, int height) { this.width = width; this.height = height; pixel = new Color[width * height]; }
		public void SetPixels(Color[] colori) { pixel = (Color[])colori.Clone(); }
		public void Apply() { }
	}

	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;
		public Vector3 center;
		public Vector3 size = Vector3.one;

		/// <summary>The box in the world: scaled by the object's scale, not rotated.</summary>
		internal Bounds Scatola { get { Vector3 s = Vector3.Scale(size, transform.localScale); return new Bounds(transform.position + center, new Vector3(Math.Abs(s.x), Math.Abs(s.y), Math.Abs(s.z))); } }

		internal bool Sovrappone(Collider altro)
		{
			Bounds a = Scatola, b = altro.Scatola;
			return a.min.x <= b.max.x && b.min.x <= a.max.x && a.min.y <= b.max.y && b.min.y <= a.max.y && a.min.z <= b.max.z && b.min.z <= a.max.z;
		}

		/// <summary>Distance along the ray to the box, or -1.</summary>
		internal float Interseca(Vector3 o, Vector3 d)
		{
			Bounds b = Scatola;
			double tMin = 0, tMax = double.MaxValue;
			float[] os = { o.x, o.y, o.z }, ds = { d.x, d.y, d.z }, mi = { b.min.x, b.min.y, b.min.z }, ma = { b.max.x, b.max.y, b.max.z };
			for (int i = 0; i < 3; i++)
			{
				if (Math.Abs(ds[i]) < 1e-9) { if (os[i] < mi[i] || os[i] > ma[i]) return -1; continue; }
				double t1 = (mi[i] - os[i]) / ds[i], t2 = (ma[i] - os[i]) / ds[i];
				tMin = Math.Max(tMin, Math.Min(t1, t2));
				tMax = Math.Min(tMax, Math.Max(t1, t2));
			}
			return tMin <= tMax ? (float)tMin : -1;
		}
	}

	public class BoxCollider : Collider { }

	public class Rigidbody : Component
	{
		public bool isKinematic;
	}

	public static class Physics
	{
		/// <summary>The nearest enabled collider of an active object along the ray.</summary>
		public static bool Raycast(Vector3 origine, Vector3 direzione, out RaycastHit hit)
		{
			hit = new RaycastHit();
			Vector3 d = direzione.normalized;
			float migliore = float.MaxValue;
			foreach (Collider c in Motore.Attivi<Collider>())
			{
				float t = c.enabled ? c.Interseca(origine, d) : -1;
				if (t < 0 || t >= migliore) continue;
				migliore = t;
				hit = new RaycastHit { collider = c };
			}
			return hit.collider != null;
		}
	}

	public class TextMesh : Component
	{
		public string text = "";
	}

	public class TextAsset : Object
	{
		public string text;
	}

	public static class Resources
	{
		internal static Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();

		/// <summary>A prefab by name, or a text file from the build's Resources folder.</summary>
		public static Object Load(string percorso, Type tipo = null)
		{
			GameObject prefab;
			if (prefabs.TryGetValue(percorso, out prefab)) return prefab;
			string file = Path.Combine(AppContext.BaseDirectory, "Resources", percorso + ".txt");
			return File.Exists(file) ? new TextAsset { name = percorso, text = File.ReadAllText(file) } : null;
		}
	}

	public class AnimationState
	{
		public string name;
		public float time;
		public float length;
		public bool enabled;
	}

	/// <summary>Clips with the lengths the scene gives; a clip plays once, then stops and rewinds.</summary>
	public class Animation : Behaviour
	{
		public List<AnimationState> clips = new List<AnimationState>();

		public void AddClip(string nome, float durata) { clips.Add(new AnimationState { name = nome, length = durata }); }
		public AnimationState this[string nome] { get { return clips.Find(s => s.name == nome); } }
		public bool isPlaying { get { return clips.Exists(s => s.enabled); } }
		public bool IsPlaying(string nome) { AnimationState s = this[nome]; return s != null && s.enabled; }

		public bool Play(string nome)
		{
			AnimationState s = this[nome];
			if (s == null) return false;
			foreach (AnimationState altro in clips) if (altro != s) { altro.enabled = false; altro.time = 0; }
			s.enabled = true;
			return true;
		}
		public void Stop() { foreach (AnimationState s in clips) { s.enabled = false; s.time = 0; } }
		public void Rewind() { foreach (AnimationState s in clips) s.time = 0; }

		internal void Avanza(float dt)
		{
			if (!enabled) return;
			foreach (AnimationState s in clips)
				if (s.enabled && (s.time += dt) >= s.length) { s.enabled = false; s.time = 0; }
		}
	}

	public class AudioClip : Object
	{
		public float length = 1;
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool isPlaying { get; private set; }
		public void Play() { isPlaying = true; }
		public void Pause() { isPlaying = false; }
		public void Stop() { isPlaying = false; }
	}

	public static class AudioListener
	{
		/// <summary>All sound off while true.</summary>
		public static bool pause;
	}
}
