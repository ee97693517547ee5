// Stand-in for the iTween tweening library: the tweens the game starts, each a component on its object, removed when done.
using System;
using System.Collections;
using UnityEngine;
using Random = UnityEngine.Random;

public class iTween : MonoBehaviour {
	public enum EaseType { easeInBounce, spring }
	Hashtable args;
	string kind;
	float time, elapsed;
	Vector3 offset;

	public static Hashtable Hash(params object[] args) {
		var h = new Hashtable();
		for (int i = 0; i < args.Length; i += 2) h[args[i]] = args[i + 1];
		return h;
	}

	static void Add(GameObject target, string kind, Hashtable args) {
		var t = target.AddComponent<iTween>();
		t.kind = kind;
		t.args = args;
		t.time = Convert.ToSingle(args["time"]);
	}
	// Sends onupdate with the eased value every frame from "from" to "to", then oncomplete.
	public static void ValueTo(GameObject target, Hashtable args) => Add(target, "value", args);
	public static void ShakeRotation(GameObject target, Vector3 amount, float time) => Add(target, "shake", Hash("amount", amount, "time", time));
	public static void PunchPosition(GameObject target, Vector3 amount, float time) => Add(target, "position", Hash("amount", amount, "time", time));
	public static void PunchScale(GameObject target, Vector3 amount, float time) => Add(target, "scale", Hash("amount", amount, "time", time));
	public static void PunchRotation(GameObject target, Vector3 amount, float time) => Add(target, "rotation", Hash("amount", amount, "time", time));

	static float Ease(object type, float k) =>
		type is EaseType.easeInBounce ? k * k * MathF.Abs(MathF.Cos(k * MathF.PI * 3)) :
		type is EaseType.spring ? 1 - MathF.Cos(k * MathF.PI * 2.5f) * (1 - k) * (1 - k) : k;

	void Update() {
		elapsed += Time.deltaTime;
		float k = Mathf.Clamp(elapsed / time, 0, 1);
		if (kind == "value") {
			float from = Convert.ToSingle(args["from"]), to = Convert.ToSingle(args["to"]);
			Host.Send(gameObject, (string)args["onupdate"], from + (to - from) * Ease(args["easetype"], k));
		} else {
			// A shrinking offset, shaken at random or punched back and forth; the last one is taken off first.
			Vector3 a = (Vector3)args["amount"];
			Vector3 next = kind == "shake" ? new Vector3(a.x * Random.Range(-1f, 1f), a.y * Random.Range(-1f, 1f), a.z * Random.Range(-1f, 1f)) * (1 - k) : a * (MathF.Sin(k * MathF.PI * 4) * (1 - k));
			if (kind == "position") transform.localPosition += next - offset;
			else if (kind == "scale") transform.localScale += next - offset;
			else transform.localRotation = transform.localRotation * Quaternion.Inverse(Quaternion.Euler(offset)) * Quaternion.Euler(next);
			offset = next;
		}
		if (k < 1) return;
		if (args["oncomplete"] is string complete) Host.Send(gameObject, complete);
		Destroy(this);
	}
}
