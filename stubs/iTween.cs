// Stand-in for the iTween tweening library: MoveTo and ScaleTo with time or speed, a few ease types and an on-complete message.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class iTween : MonoBehaviour {

	public enum EaseType {
		linear,
		easeInElastic,
		easeOutElastic
	}

	enum Kind { Move, Scale }

	// Running tweens, so a new tween can stop an older one of the same kind on the same object.
	static readonly List<iTween> running = new List<iTween>();

	Kind kind;
	object endSource;          // Vector3, or a Transform read when the tween starts
	float time = -1f;          // seconds; negative when speed is used instead
	float speed = -1f;         // units per second
	EaseType ease = EaseType.linear;
	GameObject completeTarget;
	string completeMethod;
	object completeParams;

	bool started;
	bool stopped;
	float duration;
	float elapsed;
	Vector3 startValue;
	Vector3 endValue;

	// args: "position" (Transform or Vector3), "time" or "speed", "easetype", "oncomplete",
	// "oncompletetarget", "oncompleteparams"; keys in any case.
	public static void MoveTo (GameObject target, Hashtable args) {
		Launch(target, args, Kind.Move, "position");
	}

	// args: "scale" (Vector3), "time", "easetype", "oncomplete", "oncompletetarget",
	// "oncompleteparams"; keys in any case.
	public static void ScaleTo (GameObject target, Hashtable args) {
		Launch(target, args, Kind.Scale, "scale");
	}

	static void Launch (GameObject target, Hashtable args, Kind kind, string endKey) {
		Dictionary<string, object> a = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
		foreach (DictionaryEntry entry in args) {
			a[entry.Key.ToString()] = entry.Value;
		}

		for (int i = running.Count - 1; i >= 0; i--) {
			iTween other = running[i];
			if (other.kind == kind && ReferenceEquals(other.gameObject, target)) {
				other.Stop();
				Destroy(other);
			}
		}

		iTween tween = (iTween)target.AddComponent(typeof(iTween));
		tween.kind = kind;
		tween.endSource = Get(a, endKey);
		tween.completeTarget = Get(a, "oncompletetarget") as GameObject;
		if (tween.completeTarget == null) {
			tween.completeTarget = target;
		}
		tween.completeMethod = Get(a, "oncomplete") as string;
		tween.completeParams = Get(a, "oncompleteparams");

		object t = Get(a, "time");
		object s = Get(a, "speed");
		if (t != null) {
			tween.time = Convert.ToSingle(t);
		} else if (s != null) {
			tween.speed = Convert.ToSingle(s);
		} else {
			tween.time = 1f;
		}

		object e = Get(a, "easetype");
		if (e is EaseType) {
			tween.ease = (EaseType)e;
		} else if (e != null) {
			EaseType parsed;
			if (Enum.TryParse(e.ToString(), true, out parsed)) {
				tween.ease = parsed;
			}
		}

		running.Add(tween);
	}

	static object Get (Dictionary<string, object> a, string key) {
		object value;
		return a.TryGetValue(key, out value) ? value : null;
	}

	void Stop () {
		stopped = true;
		running.Remove(this);
	}

	void OnDestroy () {
		Stop();
	}

	void Update () {
		if (stopped) {
			return;
		}

		if (!started) {
			started = true;
			startValue = kind == Kind.Move ? transform.position : transform.localScale;
			Transform endTransform = endSource as Transform;
			if (endTransform != null) {
				endValue = endTransform.position;
			} else if (endSource is Vector3) {
				endValue = (Vector3)endSource;
			} else {
				endValue = startValue;
			}
			if (time >= 0f) {
				duration = time;
			} else {
				duration = speed > 0f ? Vector3.Distance(startValue, endValue) / speed : 0f;
			}
		}

		// The small allowance stops summed frame times that fall just short from costing an extra frame.
		elapsed += Time.deltaTime;
		if (duration <= 0f || elapsed >= duration - 1e-5f) {
			Apply(endValue);
			Finish();
			return;
		}

		float k = Ease(ease, elapsed / duration);
		Apply(startValue + (endValue - startValue) * k);
	}

	void Apply (Vector3 value) {
		if (kind == Kind.Move) {
			transform.position = value;
		} else {
			transform.localScale = value;
		}
	}

	void Finish () {
		Stop();
		Destroy(this);
		if (completeTarget != null && !string.IsNullOrEmpty(completeMethod)) {
			if (completeParams != null) {
				completeTarget.SendMessage(completeMethod, completeParams, SendMessageOptions.DontRequireReceiver);
			} else {
				completeTarget.SendMessage(completeMethod, SendMessageOptions.DontRequireReceiver);
			}
		}
	}

	// Maps progress 0..1 to eased progress (0 at 0, 1 at 1; elastic curves overshoot in between).
	static float Ease (EaseType type, float t) {
		switch (type) {
			case EaseType.easeOutElastic:
				return ElasticOut(t);
			case EaseType.easeInElastic:
				return 1f - ElasticOut(1f - t);
			default:
				return t;
		}
	}

	// A decaying sine that settles on 1: period 0.3, amplitude halving every 0.1.
	static float ElasticOut (float t) {
		if (t <= 0f) {
			return 0f;
		}
		if (t >= 1f) {
			return 1f;
		}
		const float period = 0.3f;
		return (float)(Math.Pow(2.0, -10.0 * t) * Math.Sin((t - period / 4f) * (2.0 * Math.PI) / period)) + 1f;
	}
}
