// Stand-in for the Unity engine, which cannot run here: time, input (set by the host, as a device
// would), settings, levels, the camera, sound, on-screen GUI and a plain sphere physics.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public static class Time
	{
		public static float timeScale = 1f;
		/// <summary>
		/// Every frame counts as a fixed 0.02 s times timeScale, so 50 frames make one second,
		/// whereas Unity measures the real frame time.
		/// </summary>
		public static float deltaTime => 0.02f * timeScale;
	}

	public enum KeyCode { Q, E, Escape, Mouse0 }

	public static class Input
	{
		/// <summary>Set by the host each frame: the keys and buttons held, the pointer and the wheel.</summary>
		public static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();
		public static Vector3 mousePosition;
		public static float scrollWheel;
		static HashSet<KeyCode> _before = new HashSet<KeyCode>();

		public static bool GetKey(KeyCode key) => held.Contains(key);
		public static bool GetKeyDown(KeyCode key) => held.Contains(key) && !_before.Contains(key);
		public static bool GetMouseButton(int button) => GetKey(KeyCode.Mouse0 + button);
		public static bool GetMouseButtonDown(int button) => GetKeyDown(KeyCode.Mouse0 + button);
		/// <summary>
		/// Any axis but the scroll wheel reads 0 here, while Unity reads its other configured axes
		/// and throws ArgumentException for an unknown name.
		/// </summary>
		public static float GetAxis(string axisName) => axisName == "Mouse ScrollWheel" ? scrollWheel : 0f;
		internal static void EndFrame() => _before = new HashSet<KeyCode>(held);
	}

	public static class Screen
	{
		public static int width, height;
	}

	public static class PlayerPrefs
	{
		static readonly Dictionary<string, int> _ints = new Dictionary<string, int>();
		public static int GetInt(string key) => _ints.TryGetValue(key, out int v) ? v : 0;
		public static void SetInt(string key, int value) => _ints[key] = value;
	}

	public static class Application
	{
		public static string loadedLevelName;
		public static void LoadLevel(string name) => Engine.levelToLoad = Engine.Levels.FindIndex(l => l.name == name);
		public static void LoadLevel(int index) => Engine.levelToLoad = index;
	}

	public class Camera : Behaviour
	{
		public static Camera main => GameObject.FindGameObjectWithTag("MainCamera")?.GetComponent<Camera>();
	}

	public class AudioClip : Object
	{
		public float length;
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float pitch = 1f, volume = 1f;
		float _end;
		/// <summary>
		/// Playback lasts the clip's length alone here, with pitch ignored, while Unity's playback
		/// speed follows pitch.
		/// </summary>
		public void Play() => _end = Engine.time + (clip == null ? 0 : clip.length);
		public bool isPlaying => Engine.time < _end;
	}

	public class Texture : Object
	{
	}

	public class GUIText : Behaviour
	{
		public string text = string.Empty;
		public Color color = new Color(1, 1, 1, 1);
		public Vector2 pixelOffset;
	}

	public class GUITexture : Behaviour
	{
		public Rect pixelInset;
		public Texture texture;
	}

	public class ParticleSystem : Component
	{
		public bool isPlaying { get; private set; }
		public void Play() => isPlaying = true;
	}

	public class TextAreaAttribute : Attribute
	{
		public TextAreaAttribute(int minLines, int maxLines) { }
	}

	public class AddComponentMenu : Attribute
	{
		public AddComponentMenu(string menuName) { }
	}

	/// <summary>A sphere of the given radius about its object's position.</summary>
	public class Collider : Component
	{
		public float radius = 0.5f;
		public bool isTrigger;
	}

	public struct RaycastHit
	{
		public Collider collider;
		public Vector3 point;
	}

	public class Collision
	{
		public GameObject gameObject { get; internal set; }
	}

	public static class Physics
	{
		static HashSet<(Collider, Collider)> _touching = new HashSet<(Collider, Collider)>();

		static List<Collider> Colliders() => Engine.objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<Collider>()).ToList();

		// Hits the nearest collider on the ray within the distance, leaving out one that holds the origin.
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
		{
			hitInfo = default;
			direction = direction.normalized;
			foreach (Collider c in Colliders())
			{
				Vector3 to = c.transform.position - origin;
				float along = Vector3.Dot(to, direction), r2 = c.radius * c.radius, off = to.sqrMagnitude - along * along;
				if (to.sqrMagnitude <= r2 || off > r2) continue;
				float t = along - MathF.Sqrt(r2 - off);
				if (t >= 0 && t <= maxDistance)
				{
					maxDistance = t;
					hitInfo = new RaycastHit { collider = c, point = origin + direction * t };
				}
			}
			return hitInfo.collider != null;
		}

		// Colliders that meet this step and did not before: a trigger on either side sends OnTriggerEnter
		// to both, else both get OnCollisionEnter.
		internal static void Step()
		{
			// Any two overlapping spheres get these messages here, while Unity sends them only
			// when at least one side has a Rigidbody.
			List<Collider> all = Colliders();
			var now = new HashSet<(Collider, Collider)>();
			for (int i = 0; i < all.Count; i++)
				for (int j = i + 1; j < all.Count; j++)
				{
					Collider a = all[i], b = all[j];
					if (a.gameObject == b.gameObject || (a.transform.position - b.transform.position).magnitude > a.radius + b.radius) continue;
					now.Add((a, b));
					if (_touching.Contains((a, b))) continue;
					if (a.isTrigger || b.isTrigger)
					{
						a.SendMessage("OnTriggerEnter", b);
						b.SendMessage("OnTriggerEnter", a);
					}
					else
					{
						a.SendMessage("OnCollisionEnter", new Collision { gameObject = b.gameObject });
						b.SendMessage("OnCollisionEnter", new Collision { gameObject = a.gameObject });
					}
				}
			_touching = now;
		}
	}
}

namespace UnityEngine.UI
{
	public class Text : Behaviour
	{
		public string text = string.Empty;
	}
}
