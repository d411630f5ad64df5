// Stand-in for iTween, the outside animation library (no package registry serves it): only Hash and the
// MoveTo tween, run as a component of the moved object that the frame step updates.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour {
	Hashtable args;
	float begin;
	bool moving;
	Vector3 from, to;

	public static Hashtable Hash(params object[] args) {
		var hash = new Hashtable();
		for (int i = 0; i < args.Length; i += 2) hash[args[i]] = args[i + 1];
		return hash;
	}

	// Moves the object's position to x, y and z (a key left out keeps its value) over time seconds after delay.
	public static void MoveTo(GameObject target, Hashtable args) {
		var tween = target.AddComponent<iTween>();
		tween.args = args;
		tween.begin = Time.time + Value(args, "delay", 0);
	}

	static float Value(Hashtable args, string key, float otherwise) => args.ContainsKey(key) ? Convert.ToSingle(args[key]) : otherwise;

	void Update() {
		if (Time.time < begin) return;
		if (!moving) {
			from = transform.position;
			to = new Vector3(Value(args, "x", from.x), Value(args, "y", from.y), Value(args, "z", from.z));
			moving = true;
		}
		float t = Math.Min((Time.time - begin) / Value(args, "time", 1), 1);
		// easeOutQuint, else linear
		float eased = args["easetype"] as string == "easeOutQuint" ? 1 - MathF.Pow(1 - t, 5) : t;
		transform.position = from + (to - from) * eased;
		if (t >= 1) gameObject.components.Remove(this);
	}
}
