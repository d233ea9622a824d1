// Stand-in for the tweening library: a tween component moves, turns or punches its object
// over `time` seconds of game time, then sends `oncomplete` and removes itself.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour {

	public enum EaseType {
		linear
	}

	string kind;
	float duration;
	float elapsed;
	Vector3 from;
	Vector3 to;
	string onComplete;
	GameObject onCompleteTarget;
	bool stopped;

	public static void MoveTo(GameObject target, Hashtable args) {
		Begin(target, "move", args, target.transform.position, (Vector3)args["position"]);
	}

	public static void RotateTo(GameObject target, Hashtable args) {
		Vector3 from = target.transform.eulerAngles;
		Vector3 to = (Vector3)args["rotation"];
		// Each angle turns the short way round, as the library does.
		to = new Vector3(from.x + ShortAngle(from.x, to.x), from.y + ShortAngle(from.y, to.y), from.z + ShortAngle(from.z, to.z));
		Begin(target, "rotate", args, from, to);
	}

	public static void PunchScale(GameObject target, Vector3 amount, float time) {
		Hashtable args = new Hashtable();
		args.Add("time", time);
		Begin(target, "punch", args, target.transform.localScale, amount);
	}

	static void Begin(GameObject target, string kind, Hashtable args, Vector3 from, Vector3 to) {
		// A new tween replaces the object's running one of the same kind.
		foreach (iTween old in target.GetComponents<iTween>()) {
			if (!old.stopped && old.kind == kind) {
				old.Stop();
			}
		}
		iTween tween = target.AddComponent<iTween>();
		tween.kind = kind;
		tween.duration = args.ContainsKey("time") ? Convert.ToSingle(args["time"]) : 1f;
		tween.from = from;
		tween.to = to;
		tween.onComplete = args["oncomplete"] as string;
		tween.onCompleteTarget = args["oncompletetarget"] as GameObject;
	}

	static float ShortAngle(float from, float to) {
		float delta = (to - from) % 360f;
		if (delta > 180f) {
			delta -= 360f;
		} else if (delta < -180f) {
			delta += 360f;
		}
		return delta;
	}

	// A replaced punch puts the scale back before the new one measures it.
	void Stop() {
		if (kind == "punch") {
			transform.localScale = from;
		}
		stopped = true;
		Destroy(this);
	}

	void Update() {
		if (stopped) {
			return;
		}
		elapsed += Time.deltaTime;
		float t = duration > 0f ? Math.Min(elapsed / duration, 1f) : 1f;
		Apply(t);
		if (t < 1f) {
			return;
		}
		stopped = true;
		if (!string.IsNullOrEmpty(onComplete)) {
			GameObject receiver = onCompleteTarget != null ? onCompleteTarget : gameObject;
			receiver.SendMessage(onComplete);
		}
		Destroy(this);
	}

	void Apply(float t) {
		if (kind == "move") {
			transform.position = from + (to - from) * t;
		} else if (kind == "rotate") {
			transform.eulerAngles = from + (to - from) * t;
		} else {
			// Out by the amount at half time, back to the original scale at the end.
			transform.localScale = from + to * (float)Math.Sin(t * Math.PI);
		}
	}
}
