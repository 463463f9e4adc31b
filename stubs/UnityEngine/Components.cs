// Stand-in for Unity's built-in components and assets: Renderer, Material, Texture, Collider, Physics, Camera,
// AudioSource, AudioClip, Animation, AnimationState, AnimationClip, ParticleSystem. Nothing is drawn or heard:
// they keep their state, and audio and animation time runs with the frames.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Texture : Object
	{
		public int width { get; protected set; }
		public int height { get; protected set; }
	}

	public class Texture2D : Texture
	{
		public Texture2D(int width, int height) { this.width = width; this.height = height; }
	}

	public class Material : Object
	{
		readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();
		readonly Dictionary<string, Texture> textures = new Dictionary<string, Texture>();

		public Material() { name = "Default-Material"; }

		public Material(Material source)
		{
			name = source.name;
			foreach (KeyValuePair<string, Color> c in source.colors) colors[c.Key] = c.Value;
			foreach (KeyValuePair<string, Texture> t in source.textures) textures[t.Key] = t.Value;
		}

		public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }
		public Texture mainTexture { get { return GetTexture("_MainTex"); } set { SetTexture("_MainTex", value); } }
		public Color GetColor(string propertyName) { return colors.TryGetValue(propertyName, out Color c) ? c : Color.white; }
		public void SetColor(string propertyName, Color color) { colors[propertyName] = color; }
		public Texture GetTexture(string propertyName) { return textures.TryGetValue(propertyName, out Texture t) ? t : null; }
		public void SetTexture(string propertyName, Texture texture) { textures[propertyName] = texture; }
	}

	public class Renderer : Component
	{
		Material[] shared = { new Material() };
		Material[] instanced;

		public bool enabled { get; set; } = true;
		public Material[] sharedMaterials { get { return (Material[])shared.Clone(); } set { shared = (Material[])value.Clone(); instanced = null; } }

		public Material[] materials
		{
			get
			{
				if (instanced == null) instanced = System.Array.ConvertAll(shared, m => m == null ? null : new Material(m));
				return (Material[])instanced.Clone();
			}
			set { shared = (Material[])value.Clone(); instanced = (Material[])value.Clone(); }
		}

		public Material material
		{
			get { Material[] m = materials; return m.Length > 0 ? m[0] : null; }
			set { Material[] m = materials; if (m.Length == 0) m = new Material[1]; m[0] = value; materials = m; }
		}

		internal override void CopyTo(Component target)
		{
			Renderer r = (Renderer)target;
			r.shared = (Material[])shared.Clone();
			r.enabled = enabled;
		}
	}

	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;
		public Vector3 center = Vector3.zero;
		public Vector3 size = Vector3.one;

		/// <summary>
		/// This stub treats every collider as an axis-aligned box scaled by lossyScale and ignores
		/// rotation, so a rotated collider gets smaller bounds than in Unity, whose bounds enclose
		/// the rotated shape.
		/// </summary>
		public Bounds bounds { get { return new Bounds(transform.TransformPoint(center), Vector3.Scale(transform.lossyScale, size)); } }

		internal override void CopyTo(Component target)
		{
			Collider c = (Collider)target;
			c.enabled = enabled; c.isTrigger = isTrigger; c.center = center; c.size = size;
		}
	}

	public struct RaycastHit
	{
		public Vector3 point { get; internal set; }
		public float distance { get; internal set; }
		public Collider collider { get; internal set; }
		public Transform transform { get { return collider == null ? null : collider.transform; } }
	}

	public static class Physics
	{
		public const int DefaultRaycastLayers = ~(1 << 2);

		public static bool Raycast(Ray ray, out RaycastHit hitInfo) { return Raycast(ray, out hitInfo, float.PositiveInfinity, DefaultRaycastLayers); }
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance) { return Raycast(ray, out hitInfo, maxDistance, DefaultRaycastLayers); }

		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask)
		{
			hitInfo = new RaycastHit();
			bool hit = false;
			foreach (Collider c in Object.FindObjectsOfType<Collider>())
			{
				if (!c.enabled || (layerMask & (1 << c.gameObject.layer)) == 0) continue;
				// Rays are tested against those boxes only, not against the collider's real shape
				// as in Unity.
				if (c.bounds.IntersectRay(ray, out float d) && d <= maxDistance && (!hit || d < hitInfo.distance))
				{
					hit = true;
					hitInfo = new RaycastHit { point = ray.GetPoint(d), distance = d, collider = c };
				}
			}
			return hit;
		}
	}

	public class Camera : Behaviour
	{
		/// <summary>
		/// A new camera is orthographic here, where a new Unity camera is perspective, and the
		/// conversions below always use orthographic math whatever this flag says.
		/// </summary>
		public bool orthographic = true;
		public float orthographicSize = 5f;
		public float depth;

		public float aspect { get { return Screen.width / (float)Screen.height; } }

		public static Camera main
		{
			get
			{
				foreach (Camera c in FindObjectsOfType<Camera>()) if (c.enabled && c.tag == "MainCamera") return c;
				return null;
			}
		}

		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			float h = orthographicSize, w = h * aspect;
			Vector3 local = new Vector3((position.x / Screen.width * 2f - 1f) * w, (position.y / Screen.height * 2f - 1f) * h, position.z);
			return transform.position + transform.rotation * local;
		}

		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			float h = orthographicSize, w = h * aspect;
			Vector3 local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			return new Vector3((local.x / w + 1f) * 0.5f * Screen.width, (local.y / h + 1f) * 0.5f * Screen.height, local.z);
		}

		public Ray ScreenPointToRay(Vector3 position)
		{
			return new Ray(ScreenToWorldPoint(new Vector3(position.x, position.y, 0f)), transform.forward);
		}

		internal override void CopyTo(Component target)
		{
			Camera c = (Camera)target;
			c.orthographic = orthographic; c.orthographicSize = orthographicSize; c.depth = depth;
		}
	}

	public class AudioClip : Object
	{
		public float length { get; private set; }
		public int samples { get; private set; }
		public int frequency { get; private set; }
		public int channels { get; private set; }

		public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool _3D, bool stream)
		{
			return new AudioClip { name = name, samples = lengthSamples, channels = channels, frequency = frequency, length = lengthSamples / (float)frequency };
		}
	}

	public class AudioSource : Behaviour
	{
		float volumeValue = 1f;

		public AudioClip clip;
		public bool loop;
		public bool mute;
		public bool playOnAwake = true;
		public float pitch = 1f;
		public float time;
		public bool isPlaying { get; private set; }
		public float volume { get { return volumeValue; } set { volumeValue = Mathf.Clamp01(value); } }

		public void Play() { isPlaying = true; engineStarted = true; }
		public void Pause() { isPlaying = false; }
		public void Stop() { isPlaying = false; time = 0f; }

		public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume)
		{
			GameObject go = new GameObject("One shot audio");
			go.transform.position = position;
			AudioSource source = go.AddComponent<AudioSource>();
			source.clip = clip;
			source.volume = volume;
			source.Play();
			Destroy(go, clip == null ? 0f : clip.length);
		}

		/// <summary>
		/// playOnAwake starts playback at the engine's next Step after the object goes live, not
		/// during Awake as in Unity.
		/// </summary>
		internal override void Begin() { if (playOnAwake && clip != null) Play(); }

		internal override void Tick(float dt)
		{
			if (!isPlaying || clip == null) return;
			time += Time.unscaledDeltaTime * pitch;
			if (time < clip.length) return;
			if (loop) time %= clip.length; else Stop();
		}

		internal override void CopyTo(Component target)
		{
			AudioSource a = (AudioSource)target;
			a.clip = clip; a.loop = loop; a.mute = mute; a.playOnAwake = playOnAwake; a.pitch = pitch; a.volume = volume;
		}
	}

	public class AnimationClip : Object
	{
		public float length { get; set; }
		public WrapMode wrapMode { get; set; }
	}

	public class AnimationState
	{
		public string name { get; internal set; }
		public AnimationClip clip { get; internal set; }
		public float speed = 1f;
		public float time;
		public bool enabled;
		public WrapMode wrapMode;
		public float length { get { return clip.length; } }
	}

	public class Animation : Behaviour, IEnumerable
	{
		readonly List<AnimationState> states = new List<AnimationState>();

		public AnimationClip clip;
		public bool playAutomatically = true;

		public AnimationState this[string name] { get { return states.Find(s => s.name == name); } }
		public bool isPlaying { get { return states.Exists(s => s.enabled); } }

		public void AddClip(AnimationClip clip, string newName)
		{
			states.RemoveAll(s => s.name == newName);
			states.Add(new AnimationState { name = newName, clip = clip, wrapMode = clip.wrapMode });
			if (this.clip == null) this.clip = clip;
		}

		public bool Play()
		{
			AnimationState s = states.Find(x => x.clip == clip);
			return s != null && Play(s.name);
		}

		public bool Play(string animation)
		{
			AnimationState s = this[animation];
			if (s == null) return false;
			foreach (AnimationState other in states) other.enabled = false;
			s.time = 0f;
			s.enabled = true;
			engineStarted = true;
			return true;
		}

		public void Stop() { foreach (AnimationState s in states) { s.enabled = false; s.time = 0f; } }

		public IEnumerator GetEnumerator() { return new List<AnimationState>(states).GetEnumerator(); }

		internal override void Begin() { if (playAutomatically && clip != null) Play(); }

		internal override void Tick(float dt)
		{
			foreach (AnimationState s in states)
			{
				if (!s.enabled) continue;
				s.time += dt * s.speed;
				if (s.time < s.length) continue;
				// ClampForever is handled like Once here: the state stops and rewinds, whereas
				// Unity keeps holding the last frame and stays playing. PingPong only wraps
				// forward like Loop instead of playing backwards as in Unity.
				if (s.wrapMode == WrapMode.Loop || s.wrapMode == WrapMode.PingPong) s.time %= s.length;
				else { s.enabled = false; s.time = 0f; }
			}
		}

		internal override void CopyTo(Component target)
		{
			Animation a = (Animation)target;
			a.playAutomatically = playAutomatically;
			foreach (AnimationState s in states) a.AddClip(s.clip, s.name);
			a.clip = clip;
		}
	}

	public class ParticleSystem : Component
	{
		public bool isPlaying { get; private set; } = true;
		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
	}
}
