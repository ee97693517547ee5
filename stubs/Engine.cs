// Stand-in for the Unity engine's core (UnityEngine): objects, components, transforms, and the frame loop,
// with the small surface a host needs (scenes, assets, frames, input, the screen).
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public class Object {
		internal bool dead;
		public virtual string name { get; set; }
		internal virtual bool Dead => dead;
		static bool Alive(Object o) => o is not null && !o.Dead;
		public static bool operator ==(Object a, Object b) => Alive(a) ? ReferenceEquals(a, b) : !Alive(b);
		public static bool operator !=(Object a, Object b) => !(a == b);
		public static implicit operator bool(Object o) => Alive(o);
		public override bool Equals(object o) => base.Equals(o);
		public override int GetHashCode() => base.GetHashCode();
		/// <summary>
		/// Only a GameObject can be cloned in this stub; Unity also accepts a component and returns
		/// the matching component of the copy.
		/// </summary>
		public static T Instantiate<T>(T original) where T : Object => (T)(Object)((GameObject)(Object)original).Clone(null);
		public static void Destroy(Object o) => Host.doomed.Add(o);
		public static void DestroyImmediate(Object o) => o.Kill();
		internal virtual void Kill() => dead = true;
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public string tag => gameObject.tag;
		public override string name { get => gameObject.name; set => gameObject.name = value; }
		internal override bool Dead => dead || gameObject.Dead;
		public T GetComponent<T>() => gameObject.GetComponent<T>();
		public T GetComponentInChildren<T>() => gameObject.GetComponentInChildren<T>();
		public T GetComponentInParent<T>() => gameObject.GetComponentInParent<T>();
		internal Component Copy() => (Component)MemberwiseClone();
		internal override void Kill() { dead = true; gameObject.components.Remove(this); }
		// What the screen shows of this component, or null.
		internal virtual string Shows() => null;
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		internal bool awake, started;
		public void StartCoroutine(IEnumerator routine) => Host.Run(this, routine);
		public void InvokeRepeating(string methodName, float time, float repeatRate) => StartCoroutine(Repeat(methodName, time, repeatRate));
		IEnumerator Repeat(string m, float time, float rate) {
			yield return new WaitForSeconds(time);
			while (true) {
				Host.Call(this, m);
				yield return new WaitForSeconds(rate);
			}
		}
	}

	public class GameObject : Object {
		public string tag = "Untagged";
		public Transform transform;
		internal List<Component> components = new List<Component>();
		internal bool activeSelf = true;
		public GameObject(string name = "GameObject") {
			this.name = name;
			transform = AddComponent<Transform>();
			Host.all.Add(this);
		}
		internal bool activeInHierarchy => activeSelf && (!transform.parent || transform.parent.gameObject.activeInHierarchy);
		public T AddComponent<T>() where T : Component, new() {
			// Awake and OnEnable wait for the next Host.Frame in this stub, whereas Unity calls
			// them during AddComponent on an active object.
			var c = new T { gameObject = this };
			components.Add(c);
			return c;
		}
		public void SetActive(bool value) {
			bool was = activeInHierarchy;
			activeSelf = value;
			// Deactivating sends no OnDisable here, unlike Unity, which calls it on each enabled
			// behaviour of an object that goes inactive.
			if (!was && activeInHierarchy) Host.Enable(this);
		}
		public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
		public T GetComponentInChildren<T>() => Tree().Where(g => g == this || g.activeInHierarchy).Select(g => g.GetComponent<T>()).FirstOrDefault(c => c != null);
		public T GetComponentInParent<T>() { T c = GetComponent<T>(); return c != null || !transform.parent ? c : transform.parent.gameObject.GetComponentInParent<T>(); }
		/// <summary>
		/// A tag that was never defined just gives an empty array here; Unity throws.
		/// </summary>
		public static GameObject[] FindGameObjectsWithTag(string tag) => Host.all.Where(g => g.tag == tag && g.activeInHierarchy).ToArray();
		internal IEnumerable<GameObject> Tree() => transform.children.SelectMany(c => c.gameObject.Tree()).Prepend(this);
		internal override void Kill() {
			foreach (var g in Tree().ToList()) { g.dead = true; Host.all.Remove(g); }
			transform.parent?.children.Remove(transform);
		}
		internal GameObject Clone(Transform parent) {
			var g = new GameObject(parent ? name : name + "(Clone)") { tag = tag, activeSelf = activeSelf };
			g.components = components.Select(c => c.Copy()).ToList();
			foreach (var c in g.components) {
				c.gameObject = g;
				if (c is MonoBehaviour b) b.awake = b.started = false;
			}
			g.transform = g.GetComponent<Transform>();
			g.transform.children = new List<Transform>();
			g.transform.p = parent;
			parent?.children.Add(g.transform);
			foreach (var c in transform.children) c.gameObject.Clone(g.transform);
			return g;
		}
	}

	public class Transform : Component, IEnumerable {
		internal Transform p;
		internal List<Transform> children = new List<Transform>();
		public Vector3 localPosition, localScale = Vector3.one;
		public Quaternion localRotation = Quaternion.identity;
		public Transform parent { get => p; set => SetParent(value); }
		public void SetParent(Transform parent) {
			Vector3 pos = position;
			Quaternion rot = rotation;
			p?.children.Remove(this);
			p = parent;
			p?.children.Add(this);
			position = pos;
			rotation = rot;
		}
		public Vector3 position {
			// The parent's localScale is ignored here, whereas Unity's world position includes it.
			get => p ? p.rotation * localPosition + p.position : localPosition;
			set => localPosition = p ? Quaternion.Inverse(p.rotation) * (value - p.position) : value;
		}
		public Quaternion rotation {
			get => p ? p.rotation * localRotation : localRotation;
			set => localRotation = p ? Quaternion.Inverse(p.rotation) * value : value;
		}
		public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }
		public Vector3 forward => rotation * Vector3.forward;
		public Transform root => p ? p.root : this;
		public int childCount => children.Count;
		public Transform GetChild(int index) => children[index];
		public IEnumerator GetEnumerator() => children.ToList().GetEnumerator();
		public void Translate(Vector3 translation) => position += rotation * translation;
		public void LookAt(Transform target) => rotation = Quaternion.LookRotation(target.position - position, Vector3.up);
		internal override string Shows() => localScale.Equals(Vector3.one) ? null : "scale " + localScale;
	}

	// The host's side: what a scene file, the player loop and the renderer do in the engine.
	public static class Host {
		class Routine { public MonoBehaviour owner; public IEnumerator e; public double due; }
		public static TextWriter Out = Console.Out;
		public static readonly Dictionary<string, Action> Scenes = new Dictionary<string, Action>();
		internal static readonly Dictionary<string, Object> resources = new Dictionary<string, Object>();
		internal static readonly List<GameObject> all = new List<GameObject>();
		internal static readonly List<Object> doomed = new List<Object>();
		static readonly List<Routine> routines = new List<Routine>();
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
		internal static string scene, pending;
		internal static double now;

		// Takes the object and its children out of the scene: a prefab, or a Resources asset.
		public static GameObject Asset(GameObject g) {
			foreach (var o in g.Tree()) all.Remove(o);
			return g;
		}
		public static void Resource(string path, GameObject g) => resources[path] = Asset(g);

		public static void Load(string name) {
			foreach (var g in all) g.dead = true;
			all.Clear();
			routines.Clear();
			Physics.touching.Clear();
			scene = name;
			Scenes[name]();
		}

		public static void Key(KeyCode key) => Input.key = key;
		public static void Mouse(int button) => Input.mouse = button;
		public static void Touch(Touch? touch) => Input.touch = touch;

		public static void Wait(float seconds) {
			for (int i = 0; i < Math.Round(seconds / Time.deltaTime); i++) Frame();
		}

		public static void Frame() {
			now += Time.deltaTime;
			foreach (var b in Live<MonoBehaviour>().Where(b => !b.awake)) {
				b.awake = true;
				Call(b, "Awake");
				Call(b, "OnEnable");
			}
			foreach (var b in Live<MonoBehaviour>().Where(b => b.awake && !b.started)) {
				b.started = true;
				Call(b, "Start");
			}
			foreach (var b in Live<MonoBehaviour>().Where(b => b.started)) Call(b, "Update");
			foreach (var r in routines.ToList()) {
				if (!r.owner || !r.owner.gameObject.activeInHierarchy) routines.Remove(r);
				else if (r.due <= now && !Step(r)) routines.Remove(r);
			}
			foreach (var b in Live<MonoBehaviour>().Where(b => b.started)) Call(b, "LateUpdate");
			// Physics moves once a frame, after LateUpdate, in this stub; Unity steps physics at a
			// fixed rate before Update.
			Physics.Step();
			foreach (var o in doomed) o.Kill();
			doomed.Clear();
			Input.key = null;
			Input.mouse = null;
			if (pending != null) {
				string name = pending;
				pending = null;
				Load(name);
			}
		}

		internal static List<T> Live<T>() => all.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<T>()).ToList();

		internal static void Run(MonoBehaviour owner, IEnumerator e) {
			var r = new Routine { owner = owner, e = e };
			if (Step(r)) routines.Add(r);
		}
		static bool Step(Routine r) {
			try {
				if (!r.e.MoveNext()) return false;
			} catch (Exception x) {
				Report(x);
				return false;
			}
			r.due = now + (r.e.Current is WaitForSeconds w ? w.seconds : 0) + 1e-6;
			return true;
		}

		// A message, found by name as the engine does, to an enabled behaviour on an active object.
		internal static void Call(Component c, string method, params object[] args) {
			// A disabled behaviour gets no message at all here; Unity still calls Awake on it and
			// sends it collision messages.
			if (!(c is MonoBehaviour b) || !b || !b.enabled || !b.gameObject.activeInHierarchy) return;
			var key = (b.GetType(), method);
			if (!methods.TryGetValue(key, out var m))
				methods[key] = m = b.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (m == null) return;
			try {
				m.Invoke(b, m.GetParameters().Select((p, i) => Convert.ChangeType(args[i], p.ParameterType)).ToArray());
			} catch (TargetInvocationException x) {
				Report(x.InnerException);
			}
		}
		static void Report(Exception x) => Out.WriteLine($"{x.GetType().Name}: {x.Message}");

		public static void Send(GameObject g, string method, params object[] args) {
			foreach (var c in g.components.ToList()) Call(c, method, args);
		}
		internal static void Enable(GameObject g) {
			foreach (var b in g.Tree().SelectMany(o => o.components.OfType<MonoBehaviour>()).Where(b => b.awake).ToList()) Call(b, "OnEnable");
		}

		public static GameObject Find(string name) => all.FirstOrDefault(g => g.name == name && g.activeInHierarchy);

		public static void Gizmos() {
			foreach (var b in Live<MonoBehaviour>()) Call(b, "OnDrawGizmos");
		}

		// The renderer's stand-in: each active object under its parent, with what its components show.
		public static string Screen() {
			var s = new StringWriter();
			s.WriteLine(FormattableString.Invariant($"{scene} t={now:0.00}s prefs: {string.Join(", ", PlayerPrefs.ints.Select(p => p.Key + "=" + p.Value))}"));
			foreach (var g in all.Where(g => !g.transform.parent)) Print(s, g, "");
			return s.ToString();
		}
		static void Print(StringWriter s, GameObject g, string indent) {
			if (!g.activeSelf) return;
			var shows = g.components.Select(c => c.Shows()).Where(x => x != null).Prepend(g.transform.eulerAngles.ToString()).Prepend(g.transform.position.ToString());
			s.WriteLine(indent + g.name + " " + string.Join(" ", shows));
			foreach (var c in g.transform.children) Print(s, c.gameObject, indent + "  ");
		}
	}
}
