// Stand-in for Unity's built-in components and drawing: camera, light, renderer, colliders, audio, animation, particles, GUI.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Texture : Object {}
	public class Font : Object {}
	public class AudioClip : Object {}
	public class Rigidbody : Component {}
	public class GUIStyle {}

	public class Material : Object
	{
		internal Dictionary<string, Color> colors = new Dictionary<string, Color>();
		internal Dictionary<string, Vector2> offsets = new Dictionary<string, Vector2>();
		public void SetColor(string propertyName, Color color) { colors[propertyName] = color; }

		public Color GetColor(string propertyName)
		{
			Color c;
			return colors.TryGetValue(propertyName, out c) ? c : Color.white;
		}

		public void SetTextureOffset(string propertyName, Vector2 offset) { offsets[propertyName] = offset; }

		internal Material Clone()
		{
			Material m = new Material { name = name };
			m.colors = new Dictionary<string, Color>(colors);
			m.offsets = new Dictionary<string, Vector2>(offsets);
			return m;
		}
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public Material material = new Material();
		internal bool visible;
		internal override void Copied() { material = material.Clone(); visible = false; }
	}

	public class Light : Behaviour
	{
		public float intensity = 1;
	}

	public class Collider : Component
	{
		public bool enabled = true;
	}

	/// <summary>An axis-aligned box at the object's position, size times its scale.</summary>
	public class BoxCollider : Collider
	{
		public Vector3 size = Vector3.one;

		/// <summary>
		/// This box ignores the transform's rotation and has no center offset, unlike Unity's
		/// BoxCollider, whose box turns with the object and is shifted by its center.
		/// </summary>
		internal void Bounds(out Vector3 min, out Vector3 max)
		{
			Vector3 half = Vector3.Scale(size, transform.lossyScale) * 0.5f;
			half = new Vector3(Math.Abs(half.x), Math.Abs(half.y), Math.Abs(half.z));
			min = transform.position - half;
			max = transform.position + half;
		}
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop;
		public float volume = 1;
		public bool isPlaying;
		/// <summary>
		/// In this stub isPlaying stays true until Stop, whereas in Unity it turns false when a
		/// clip that does not loop ends.
		/// </summary>
		public void Play() { isPlaying = true; }
		/// <summary>
		/// This stub plays nothing, while Unity's PlayOneShot plays the clip once.
		/// </summary>
		public void PlayOneShot(AudioClip clip) {}
		public void Stop() { isPlaying = false; }
	}

	public class ParticleEmitter : Component
	{
		public bool emit;
		public int emitted;
		public void Emit() { emitted++; }
	}

	public class GUIText : Behaviour
	{
		public string text = "";
		public Font font;
		public Material material;
	}

	public class GUITexture : Behaviour
	{
		public Texture texture;
		public Color color = new Color(0.5f, 0.5f, 0.5f, 0.5f);
		public Rect pixelInset;

		/// <summary>Its position in screen fractions times the screen size, plus pixelInset.</summary>
		public Rect screenRect
		{
			get
			{
				Vector3 p = transform.position;
				return new Rect(p.x * Screen.width + pixelInset.x, p.y * Screen.height + pixelInset.y, pixelInset.width, pixelInset.height);
			}
		}

		public bool HitTest(Vector3 screenPosition) { return screenRect.Contains(new Vector2(screenPosition.x, screenPosition.y)); }
	}

	public class AnimationEvent
	{
		public float time;
		public string functionName;
	}

	/// <summary>A clip the host registers: a length, events and, where a script reads it, where it moves its object.</summary>
	public class AnimationClip : Object
	{
		public float length = 1;
		public List<AnimationEvent> events = new List<AnimationEvent>();
		public Vector3? movesTo;
		public void AddEvent(AnimationEvent evt) { events.Add(evt); }
	}

	public class AnimationState
	{
		public string name;
		public AnimationClip clip;
		public float speed = 1;
		public float time;
		public float length { get { return clip.length; } }
	}

	public class Animation : Behaviour
	{
		public AnimationClip clip;
		public bool playAutomatically = true;
		public WrapMode wrapMode;
		internal Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
		internal AnimationState current;
		internal float last;

		public void AddClip(AnimationClip clip, string newName)
		{
			clip.name = newName;
			states[newName] = new AnimationState { name = newName, clip = clip };
		}

		public AnimationState this[string name]
		{
			get
			{
				AnimationState s;
				// An unknown name makes a new state with an empty one-second clip here, whereas
				// Unity's indexer returns null for a name with no clip.
				if (!states.TryGetValue(name, out s)) states[name] = s = new AnimationState { name = name, clip = new AnimationClip { name = name } };
				return s;
			}
		}

		public bool isPlaying { get { return current != null; } }

		public void Play() { Play(clip == null ? "" : clip.name); }

		public void Play(string name)
		{
			current = this[name];
			current.time = 0;
			last = -1e-4f;
		}

		public void Stop() { current = null; }

		internal override void Copied()
		{
			Dictionary<string, AnimationState> copy = new Dictionary<string, AnimationState>();
			foreach (KeyValuePair<string, AnimationState> kv in states) copy[kv.Key] = new AnimationState { name = kv.Key, clip = kv.Value.clip, speed = kv.Value.speed };
			states = copy;
			current = null;
		}

		/// <summary>Advances playback and sends the events it passes; a Once clip ends after its length.</summary>
		internal void Step(float dt)
		{
			AnimationState s = current;
			if (s == null) return;
			s.time += dt * s.speed;
			bool loops = wrapMode == WrapMode.Loop || wrapMode == WrapMode.PingPong;
			while (current == s)
			{
				float end = Math.Min(s.time, s.length);
				foreach (AnimationEvent e in s.clip.events.ToArray())
				{
					if (e.time > last && e.time <= end) gameObject.SendMessage(e.functionName);
					if (current != s) return;
				}
				if (s.time < s.length) { last = s.time; return; }
				if (!loops)
				{
					// The object jumps to movesTo only when the clip ends, with no motion in
					// between.
					if (s.clip.movesTo.HasValue) transform.localPosition = s.clip.movesTo.Value;
					current = null;
					return;
				}
				s.time -= s.length;
				last = -1e-4f;
				if (s.length <= 0) return;
			}
		}
	}

	public class Camera : Behaviour
	{
		public float fieldOfView = 60;
		public float orthographicSize = 5;

		public static Camera main
		{
			get
			{
				// The camera is found by the object name MainCamera, whereas Unity's Camera.main
				// looks for the MainCamera tag.
				GameObject go = GameObject.Find("MainCamera");
				Camera c = go == null ? null : go.GetComponent<Camera>();
				return c != null && c.enabled ? c : null;
			}
		}

		public static Camera mainCamera { get { return main; } }

		float Tan { get { return (float)Math.Tan(fieldOfView * Mathf.Deg2Rad / 2); } }
		float Aspect { get { return (float)Screen.width / Screen.height; } }

		public Ray ScreenPointToRay(Vector3 position)
		{
			float nx = position.x / Screen.width * 2 - 1, ny = position.y / Screen.height * 2 - 1;
			Vector3 dir = new Vector3(nx * Tan * Aspect, ny * Tan, 1);
			return new Ray(transform.position, transform.rotation * dir);
		}

		/// <summary>z is the depth in front of the camera; negative behind it.</summary>
		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 p = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			if (Math.Abs(p.z) < 1e-6f) p.z = 1e-6f;
			return new Vector3((p.x / (p.z * Tan * Aspect) + 1) / 2 * Screen.width, (p.y / (p.z * Tan) + 1) / 2 * Screen.height, p.z);
		}
	}

	public struct Ray
	{
		public Vector3 origin, direction;
		public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
	}

	public struct RaycastHit
	{
		public Vector3 point;
		public float distance;
		public Collider collider;
	}

	public static class Physics
	{
		/// <summary>Hits the nearest enabled BoxCollider of an active scene object.</summary>
		public static bool Raycast(Ray ray, out RaycastHit hit, float distance)
		{
			hit = new RaycastHit();
			float best = distance;
			foreach (GameObject go in Engine.objects)
			{
				// Only BoxColliders are hit, and there is no layer mask, unlike Unity's Raycast,
				// which tests every collider type.
				BoxCollider box = go.active ? go.GetComponent<BoxCollider>() : null;
				if (box == null || !box.enabled) continue;
				Vector3 min, max;
				box.Bounds(out min, out max);
				float t0 = 0, t1 = best;
				if (!Slab(ray.origin.x, ray.direction.x, min.x, max.x, ref t0, ref t1) ||
					!Slab(ray.origin.y, ray.direction.y, min.y, max.y, ref t0, ref t1) ||
					!Slab(ray.origin.z, ray.direction.z, min.z, max.z, ref t0, ref t1)) continue;
				best = t0;
				hit.distance = t0;
				hit.point = ray.origin + ray.direction * t0;
				hit.collider = box;
			}
			return hit.collider != null;
		}

		static bool Slab(float o, float d, float min, float max, ref float t0, ref float t1)
		{
			if (Math.Abs(d) < 1e-8f) return o >= min && o <= max;
			float a = (min - o) / d, b = (max - o) / d;
			if (a > b) { float t = a; a = b; b = t; }
			t0 = Math.Max(t0, a);
			t1 = Math.Min(t1, b);
			return t0 <= t1;
		}
	}

	/// <summary>Records what OnGUI draws in a frame; a button returns true when the host's pending click falls in it.</summary>
	public static class GUI
	{
		public static bool enabled = true;

		public class Drawn
		{
			public string kind, text;
			public Rect rect;
			public bool enabled;
		}

		internal static List<Drawn> drawn = new List<Drawn>();
		public static List<Drawn> lastFrame = new List<Drawn>();
		public static Vector2? click;

		static void Record(string kind, Rect rect, string text)
		{
			drawn.Add(new Drawn { kind = kind, text = text, rect = rect, enabled = enabled });
		}

		public static void Label(Rect position, string text) { Record("label", position, text); }
		/// <summary>
		/// This stub ignores the style, as the TextArea and Button overloads do, whereas Unity
		/// draws with it.
		/// </summary>
		public static void Label(Rect position, string text, GUIStyle style) { Label(position, text); }
		public static string TextArea(Rect position, string text) { Record("textarea", position, text); return text; }
		public static string TextArea(Rect position, string text, GUIStyle style) { return TextArea(position, text); }
		public static bool Button(Rect position, string text, GUIStyle style) { return Button(position, text); }

		public static bool Button(Rect position, string text)
		{
			Record("button", position, text);
			if (!enabled || click == null || !position.Contains(click.Value)) return false;
			click = null;
			return true;
		}
	}
}
