// Stand-in for the Unity engine's modules (UnityEngine, UnityEngine.SceneManagement, UnityEngine.UI) and Unity's
// ads (UnityEngine.Advertisements, no ad network): time, input, physics, rendering, audio, animation, scenes, prefs.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
	public static class Time {
		/// <summary>
		/// Every frame is a fixed 1/60 s here; Unity's deltaTime is the measured length of the last
		/// frame.
		/// </summary>
		public static float deltaTime => 1 / 60f;
		public static float time => (float)Host.now;
	}

	public enum KeyCode { Space }
	public enum TouchPhase { Began, Moved, Stationary, Ended }
	public struct Touch {
		public TouchPhase phase;
		public Vector2 deltaPosition;
	}

	public static class Input {
		internal static KeyCode? key;
		internal static int? mouse;
		internal static Touch? touch;
		public static bool GetKeyDown(KeyCode k) => key == k;
		public static bool GetMouseButtonDown(int button) => mouse == button;
		public static Touch[] touches => touch is Touch t ? new[] { t } : new Touch[0];
		public static int touchCount => touches.Length;
	}

	public class WaitForSeconds {
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	[AttributeUsage(AttributeTargets.All)]
	public class AddComponentMenu : Attribute {
		public AddComponentMenu(string menuName) { }
	}

	public class Sprite : Object { }

	public class SphereCollider : Component {
		public float radius = 0.5f;
	}

	public class Rigidbody : Component {
		public bool freezeRotation;
		internal Vector3 velocity;
		/// <summary>
		/// The force goes straight into velocity here, ignoring mass, position and torque, and no
		/// gravity acts; Unity's rigidbody applies all of these.
		/// </summary>
		public void AddForceAtPosition(Vector3 force, Vector3 position) => velocity += force;
	}

	public class Collision {
		public Transform transform;
	}

	public struct RaycastHit {
		public Vector3 point, normal;
		public Transform transform;
	}

	public static class Physics {
		internal static HashSet<(SphereCollider, SphereCollider)> touching = new HashSet<(SphereCollider, SphereCollider)>();

		// The nearest active collider that the ray enters within maxDistance.
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float maxDistance) {
			hit = default;
			direction /= MathF.Sqrt(Vector3.Dot(direction, direction));
			foreach (var c in Host.Live<SphereCollider>()) {
				Vector3 m = origin - c.transform.position;
				float b = Vector3.Dot(m, direction), q = Vector3.Dot(m, m) - c.radius * c.radius, d = b * b - q;
				if (q <= 0 || b >= 0 || d < 0) continue;
				float t = -b - MathF.Sqrt(d);
				if (t > maxDistance) continue;
				Vector3 point = origin + direction * t;
				hit = new RaycastHit { point = point, normal = (point - c.transform.position) / c.radius, transform = c.transform };
				maxDistance = t;
			}
			return hit.transform;
		}

		// Moves the rigidbodies, then sends OnCollisionEnter once and OnCollisionStay after it to both of each overlapping pair.
		internal static void Step() {
			foreach (var r in Host.Live<Rigidbody>()) r.transform.position += r.velocity * Time.deltaTime;
			var cs = Host.Live<SphereCollider>();
			var now = new HashSet<(SphereCollider, SphereCollider)>();
			for (int i = 0; i < cs.Count; i++)
				for (int j = i + 1; j < cs.Count; j++) {
					var (a, b) = (cs[i], cs[j]);
					if (Vector3.Distance(a.transform.position, b.transform.position) >= a.radius + b.radius) continue;
					now.Add((a, b));
					string m = touching.Contains((a, b)) ? "OnCollisionStay" : "OnCollisionEnter";
					// Pairs collide here even when neither has a Rigidbody; Unity needs one on at
					// least one of them.
					Host.Send(a.gameObject, m, new Collision { transform = b.transform });
					Host.Send(b.gameObject, m, new Collision { transform = a.transform });
				}
			touching = now;
		}
	}

	public class Camera : Behaviour {
		public float fieldOfView = 60;
		internal override string Shows() => "fov " + fieldOfView;
	}

	public class AudioSource : Behaviour {
		int plays;
		public void Play() => plays++;
		internal override string Shows() => plays > 0 ? "sound played " + plays : null;
	}

	public class Animator : Behaviour {
		readonly List<string> states = new List<string>();
		public void Play(string stateName) => states.Add(stateName);
		internal override string Shows() => "animator " + string.Join(",", states.DefaultIfEmpty("idle")) + (enabled ? "" : " stopped");
	}

	public static class Gizmos {
		public static Color color;
		public static void DrawLine(Vector3 from, Vector3 to) => Host.Out.WriteLine($"gizmo line {from} {to}");
		public static void DrawWireSphere(Vector3 center, float radius) => Host.Out.WriteLine(FormattableString.Invariant($"gizmo sphere {center} {radius}"));
	}

	public static class Debug {
		public static void DrawRay(Vector3 start, Vector3 dir, Color color, float duration) { }
	}

	public static class Application {
		public static void LoadLevel(string name) => Host.pending = name;
		public static string loadedLevelName => Host.scene;
	}

	public static class Resources {
		/// <summary>
		/// The type argument is ignored here; Unity returns null when the asset is not of that
		/// type.
		/// </summary>
		public static Object Load(string path, Type systemTypeInstance) => Host.resources.GetValueOrDefault(path);
	}

	public static class PlayerPrefs {
		internal static readonly SortedDictionary<string, int> ints = new SortedDictionary<string, int>();
		/// <summary>
		/// Values stay in memory for the run here; Unity writes them to storage.
		/// </summary>
		public static void SetInt(string key, int value) => ints[key] = value;
	}
}

namespace UnityEngine.SceneManagement {
	public static class SceneManager {
		public static void LoadScene(string sceneName) => Host.pending = sceneName;
	}
}

namespace UnityEngine.UI {
	public class Image : Behaviour {
		float fill = 1;
		public Color color = Color.white;
		public float fillAmount { get => fill; set => fill = Mathf.Clamp(value, 0, 1); }
		internal override string Shows() => FormattableString.Invariant($"fill {fill:0.00} {color}");
	}

	public class Text : Behaviour {
		public string text;
		internal override string Shows() => "\"" + text + "\"";
	}
}

namespace UnityEngine.Advertisements {
	public static class Advertisement {
		public static void Show() => Host.Out.WriteLine("ad shown (stand-in: no ad network)");
	}
}
