// The start: does the host's part that the Unity player and the scene files would do. It builds the scenes Menu and
// Level1 and their prefabs from the game's components, runs frames and reads commands from standard input.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Stands in for the Unity player. Setup must run first: it stores the two map panels as Resources
/// under Mission/Map1 and Mission/Map2, builds four prefabs, registers the Menu and Level1 builders
/// in Host.Scenes and loads one of them. Main then hands each line of standard input to Run, which
/// turns it into Host input, frames, a message to an object or printed output. Run reports any
/// failure as an error line, so the loop goes on. The builders only create objects and wire
/// components' public fields together; Awake and Start run on the next frame Host plays.
/// </summary>
public static class Program {
	static GameObject blood, wound, particle, bullet;

	public static void Main(string[] args) {
		Setup(args.Length > 0 ? args[0] : "Menu");
		string line;
		while ((line = Console.ReadLine()) != null) Run(line);
	}

	public static void Setup(string scene) {
		// Each panel gets LoadOnClick, and Host.Resource takes it out of the scene, so it only
		// ever appears as a clone. Calling Setup again replaces the entries under the same paths.
		foreach (var map in new[] { "Map1", "Map2" }) Host.Resource("Mission/" + map, Obj(map).AddComponent<LoadOnClick>().gameObject);
		// The number is stored in AutoDestroy.t on the prefab, and each clone inherits it because
		// Clone copies components member by member.
		blood = Prefab("Blood", 3);
		wound = Prefab("Wound", 10);
		particle = Prefab("Particle", 2);
		bullet = Prefab("Bullet", 2);
		bullet.AddComponent<BulletController>();
		bullet.AddComponent<SphereCollider>().radius = 0.2f;
		// Scenes are kept as builder methods: Host.Load clears every object and calls the builder
		// again, so each load starts from fresh objects.
		Host.Scenes["Menu"] = Menu;
		Host.Scenes["Level1"] = Level1;
		Host.Load(scene);
	}

	// One command a line: wait S, key NAME, mouse N, touch [PHASE DX DY], click OBJECT METHOD [ARG], show, gizmos.
	public static void Run(string line) {
		// Empty entries are dropped, so extra spaces do no harm. A blank line gives an empty
		// array, whose FirstOrDefault is null and hits the do-nothing case.
		var w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		try {
			switch (w.FirstOrDefault()) {
				// Host.Wait plays Math.Round(S / deltaTime) frames: at 1/60 s a frame, wait 0.5
				// plays 30 frames and wait 0.005 plays none.
				case "wait": Host.Wait(Number(w[1])); break;
				case "key": Host.Key(Enum.Parse<KeyCode>(w[1])); break;
				case "mouse": Host.Mouse(int.Parse(w[1])); break;
				// A touch with a phase stays set for every later frame until a bare touch command
				// clears it. A phase without both deltas throws IndexOutOfRangeException, which
				// the catch below prints.
				case "touch": Host.Touch(w.Length > 1 ? new Touch { phase = Enum.Parse<TouchPhase>(w[1]), deltaPosition = new Vector2(Number(w[2]), Number(w[3])) } : null); break;
				// Only an active object can be found, and the first one with that name wins. The
				// method goes to every component on it, with each remaining word converted by Arg.
				case "click": Host.Send(Host.Find(w[1]) ?? throw new Exception("no active object " + w[1]), w[2], w.Skip(3).Select(Arg).ToArray()); break;
				case "show": Host.Out.Write(Host.Screen()); break;
				case "gizmos": Host.Gizmos(); break;
				case null: break;
				default: Host.Out.WriteLine("unknown command: " + w[0]); break;
			}
		} catch (Exception e) {
			Host.Out.WriteLine("error: " + e.Message);
		}
	}

	static float Number(string s) => float.Parse(s, CultureInfo.InvariantCulture);
	/// <summary>
	/// Each word is tried as a bool, then as a float, and is otherwise kept as a string: true stays
	/// a bool, 3 becomes 3f and Map1 stays text. Host.Call later converts each one to the
	/// parameter's type.
	/// </summary>
	static object Arg(string s) => bool.TryParse(s, out var b) ? b : float.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out var f) ? f : s;

	static GameObject Obj(string name, float x = 0, float y = 0, float z = 0, GameObject parent = null) {
		var g = new GameObject(name);
		// The parent is set before localPosition, so x, y and z end up relative to the parent. A
		// null parent gives a root object.
		g.transform.parent = parent?.transform;
		g.transform.localPosition = new Vector3(x, y, z);
		return g;
	}

	static GameObject Prefab(string name, float life) {
		var g = Obj(name);
		g.AddComponent<AutoDestroy>().t = life;
		// Host.Asset drops the object and its children from Host.all, so a prefab gets no frames,
		// can't be found and isn't shown. Only its Instantiate clones join the scene.
		return Host.Asset(g);
	}

	static GameObject Inactive(GameObject g) {
		g.SetActive(false);
		return g;
	}

	static void Menu() {
		var choose = Obj("ChooseMap").AddComponent<ChooseMapController>();
		choose.mission = Obj("Mission", parent: choose.gameObject).transform;
	}

	// A body that can be shot: tagged, with a collider, a rigidbody, Biban and an animator.
	static GameObject Body(string name, string tag, float x, float z, float radius) {
		var g = Obj(name, x, 1.5f, z);
		g.tag = tag;
		g.AddComponent<SphereCollider>().radius = radius;
		g.AddComponent<Rigidbody>();
		var biban = g.AddComponent<Biban>();
		biban.Blood = blood;
		biban.Wound = wound;
		g.AddComponent<Animator>();
		return g;
	}

	// A PathScript whose children are the waypoints; a waypoint given with routes branches into them.
	static Transform Path(string name, params (float x, float y, float z, float[][] routes)[] points) {
		var path = Obj(name);
		path.AddComponent<PathScript>();
		for (int i = 0; i < points.Length; i++) {
			var p = points[i];
			var point = Obj("Point" + (i + 1), p.x, p.y, p.z, path);
			for (int r = 0; p.routes != null && r < p.routes.Length; r++) {
				var route = Obj("Route" + (char)('A' + r), parent: point);
				// Route coordinates come as flat x, y, z triples in world space and are made local
				// to their waypoint. For example, Point2 at (-12, 1.5, 36) with (-14, 1.5, 38)
				// gives RouteA1 at local (-2, 0, 2). A length not divisible by three throws.
				for (int k = 0; k < p.routes[r].Length; k += 3) Obj(route.name + (k / 3 + 1), p.routes[r][k] - p.x, p.routes[r][k + 1] - p.y, p.routes[r][k + 2] - p.z, route);
			}
		}
		return path.transform;
	}

	static void Level1() {
		var player = Obj("Player", 0, 1.5f, 0);
		var pc = player.AddComponent<PlayerController>();
		player.AddComponent<rotate>();
		player.AddComponent<DragMouseOrbit>();
		pc.CameraNormal = Obj("CameraNormal", parent: player);
		pc.CameraNormal.AddComponent<Camera>();
		pc.CameraZoom = Inactive(Obj("CameraZoom", parent: player));
		pc.CameraZoom.AddComponent<Camera>().fieldOfView = 30;
		pc.BulletSpawner = Obj("BulletSpawner", 0, 0, 0.5f, player).transform;
		pc.Bullet = bullet;

		pc.UINormal = Obj("UINormal");
		pc.UIZoom = Inactive(Obj("UIZoom"));
		var fill = Obj("ZoomFill", parent: pc.UIZoom);
		fill.AddComponent<Image>();
		fill.AddComponent<AutoFillAndDisable>();
		var text = Obj("Targettxt").AddComponent<Text>();
		text.text = "Target : 0/2";
		var clock = Obj("Clock");
		clock.AddComponent<TimerController>().timerClock = clock.AddComponent<Image>();
		var hit = Obj("HitEffect");
		hit.AddComponent<RandomEffect>();
		hit.AddComponent<AudioSource>();
		Inactive(Obj("Effect1", parent: hit)).AddComponent<ScaleEffect>();
		Inactive(Obj("Effect2", parent: hit)).AddComponent<ScaleEffect>();
		var rank = Obj("Rank").AddComponent<ShowRankController>();
		rank.gameObject.AddComponent<AudioSource>();
		rank.transform.localScale = Vector3.zero;
		rank.Listrank = Enumerable.Range(1, 3).Select(i => Obj("Star" + i, parent: rank.gameObject).AddComponent<Image>().gameObject).ToList();
		rank.BackButton = Inactive(Obj("BackButton", parent: rank.gameObject));
		rank.particle = particle;
		var lose = Obj("Lose").AddComponent<LoseController>();
		lose.gameObject.AddComponent<AudioSource>();
		lose.transform.localScale = Vector3.zero;

		var game = Obj("GameController").AddComponent<GameController>();
		game.time = 60;
		game.Targettxt = text;
		game.randomEffectHit = hit;
		game.Target = new List<GameObject> { Body("Target1", "Target", 0, 30, 1.5f), Body("Target2", "Target", 5, 30, 1.5f) };

		var victim = Body("Victim", "Victim", -4, 24, 1);
		victim.AddComponent<AIPanic>();
		var walker = victim.AddComponent<AIMoving>();
		walker.NotCar = true;
		walker.Minspeed = 1;
		walker.Maxspeed = 1.5f;
		walker.Listpath = Path("WalkPath", (-4, 1.5f, 24, null), (-12, 1.5f, 36, new[] { new[] { -14, 1.5f, 38, -14, 1.5f, 41 }, new[] { -10, 1.5f, 38, -10, 1.5f, 41 } }), (-7, 1.5f, 44, null), (-3, 1.5f, 36, null));

		var car = Obj("Car", 15, 0.5f, 60);
		car.AddComponent<AudioSource>();
		car.AddComponent<SphereCollider>().radius = 1.5f;
		car.AddComponent<Rigidbody>();
		Obj("CarA", parent: car);
		Inactive(Obj("CarB", parent: car));
		car.AddComponent<AIMoving>().Listpath = Path("RoadPath", (20, 0.5f, 60, null), (20, 0.5f, 80, null), (10, 0.5f, 80, null), (10, 0.5f, 60, null));
		var stair = Obj("Stair", 20, 0.5f, 70);
		stair.tag = "Stair";
		stair.AddComponent<SphereCollider>().radius = 2;
		Obj("FollowCam", 15, 5, 50).AddComponent<smoothFollow>().target = car.transform;
		Obj("Bird", -10, 8, 40).AddComponent<Sway>();
	}
}
