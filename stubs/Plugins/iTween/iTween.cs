// Stand-in for the iTween plug-in: each tween is an iTween component on the tweened object that
// moves its position, rotation, scale, audio volume or a plain value over game time (after its
// delay, looping as its LoopType says), eased by its EaseType, and sends its onstart / onupdate /
// oncomplete methods by name to their target (the tweened object by default). Hash keys are read
// without regard to case.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum EaseType { linear, spring, easeInOutQuad, easeOutCubic, easeInBack, easeOutBack }
	public enum LoopType { none, loop, pingPong }

	/// <summary>True while the tween advances; disabling the object pauses it.</summary>
	public bool isRunning;

	Hashtable args;
	string kind;
	bool isFrom, started, completed, local;
	float time, delay, elapsed;
	EaseType ease;
	LoopType loop;
	Vector4 from, to;
	AudioSource source;

	public static Hashtable Hash(params object[] args)
	{
		var table = new Hashtable(StringComparer.OrdinalIgnoreCase);
		for (int i = 0; i + 1 < args.Length; i += 2) table[args[i]] = args[i + 1];
		return table;
	}

	public static void MoveTo(GameObject target, Hashtable args) => Launch(target, args, "move", false);
	public static void MoveFrom(GameObject target, Hashtable args) => Launch(target, args, "move", true);
	public static void RotateTo(GameObject target, Hashtable args) => Launch(target, args, "rotate", false);
	public static void RotateAdd(GameObject target, Hashtable args) => Launch(target, args, "rotateadd", false);
	public static void ScaleTo(GameObject target, Hashtable args) => Launch(target, args, "scale", false);
	public static void ScaleFrom(GameObject target, Hashtable args) => Launch(target, args, "scale", true);
	public static void LookTo(GameObject target, Hashtable args) => Launch(target, args, "look", false);
	public static void ValueTo(GameObject target, Hashtable args) => Launch(target, args, "value", false);
	public static void AudioTo(GameObject target, Hashtable args) => Launch(target, args, "audio", false);

	/// <summary>Stops every tween of the object where it stands.</summary>
	public static void Stop(GameObject target)
	{
		if (target == null) return;
		foreach (iTween tween in target.GetComponents<iTween>()) { tween.isRunning = false; tween.completed = true; Destroy(tween); }
	}

	/// <summary>True for a tween that was started and hasn't reached its end (a looping one never does).</summary>
	public bool NeedToRestart() => started && !completed;

	static void Launch(GameObject target, Hashtable args, string kind, bool isFrom)
	{
		if (target == null) return;
		iTween tween = target.AddComponent<iTween>();
		tween.args = args;
		tween.kind = kind;
		tween.isFrom = isFrom;
		tween.time = Mathf.Max(Number("time", 1f, args), 0.0001f);
		tween.delay = Number("delay", 0f, args);
		tween.local = args["islocal"] is bool b && b;
		object e = args["easetype"];
		tween.ease = e is EaseType et ? et : e is string s && Enum.TryParse(s, true, out EaseType parsed) ? parsed : EaseType.linear;
		tween.loop = args["looptype"] is LoopType lt ? lt : LoopType.none;
		tween.isRunning = true;
		// A "from" tween puts the object at its starting point at once.
		if (isFrom) tween.Begin();
	}

	static float Number(string key, float fallback, Hashtable args) => F(args[key], fallback);
	static float F(object v, float fallback) => v is IConvertible c && !(v is string) ? Convert.ToSingle(c) : fallback;
	// The angle nearest to a that points as b does, so a rotation takes the short way round.
	static float Near(float a, float b) => a + ((b - a) % 360f + 540f) % 360f - 180f;

	static Vector4 V(Vector3 v) => new Vector4(v.x, v.y, v.z, 0f);
	static Vector3 V3(Vector4 v) => new Vector3(v.x, v.y, v.z);

	// The current value and the target of this kind of tween; x, y and z replace single axes.
	Vector4 Current()
	{
		Transform t = transform;
		switch (kind)
		{
			case "move": return V(local ? t.localPosition : t.position);
			case "scale": return V(t.localScale);
			case "audio": return new Vector4(source ? source.volume : 0f, source ? source.pitch : 1f, 0f, 0f);
			case "value": return Value(args["from"]);
			default: return V(t.eulerAngles);
		}
	}

	static Vector4 Value(object v) =>
		v is Color c ? (Vector4)c : v is Vector3 v3 ? V(v3) : v is Vector2 v2 ? new Vector4(v2.x, v2.y, 0f, 0f) : new Vector4(F(v, 0f), 0f, 0f, 0f);

	Vector4 Target(Vector4 current)
	{
		object whole = args[kind == "move" ? "position" : kind == "scale" ? "scale" : kind == "rotateadd" ? "amount" : kind == "look" ? "looktarget" : "rotation"];
		if (kind == "value") return Value(args["to"]);
		if (kind == "audio") return new Vector4(Number("volume", current.x, args), Number("pitch", current.y, args), 0f, 0f);
		Vector3 v = kind == "rotateadd" ? Vector3.zero : V3(current);
		if (whole is Transform tr) v = kind == "move" ? (local ? tr.localPosition : tr.position) : kind == "scale" ? tr.localScale : kind == "look" ? tr.position : tr.eulerAngles;
		else if (whole is Vector3 w) v = w;
		v = new Vector3(Number("x", v.x, args), Number("y", v.y, args), Number("z", v.z, args));
		if (kind == "rotateadd") return current + V(v);
		if (kind == "look") v = Quaternion.LookRotation(v - transform.position).eulerAngles;
		if (kind == "rotate" || kind == "look") v = new Vector3(Near(current.x, v.x), Near(current.y, v.y), Near(current.z, v.z));
		return V(v);
	}

	void Begin()
	{
		if (started) return;
		started = true;
		if (kind == "audio") source = GetComponent<AudioSource>();
		from = Current();
		to = Target(from);
		if (isFrom) { Vector4 swap = from; from = to; to = swap; Apply(from); }
		Send("onstart", null);
	}

	void Apply(Vector4 v)
	{
		Transform t = transform;
		switch (kind)
		{
			case "move": if (local) t.localPosition = V3(v); else t.position = V3(v); break;
			case "scale": t.localScale = V3(v); break;
			case "audio": if (source) { source.volume = v.x; source.pitch = v.y; } break;
			case "value":
				object f = args["from"];
				Send("onupdate", f is Color ? (Color)v : f is Vector3 ? V3(v) : f is Vector2 ? (object)new Vector2(v.x, v.y) : v.x);
				return;
			default: t.eulerAngles = V3(v); break;
		}
		Send("onupdate", null);
	}

	void Send(string callback, object value)
	{
		if (!(args[callback] is string method)) return;
		GameObject target = args[callback + "target"] as GameObject ?? gameObject;
		target.SendMessage(method, value ?? args[callback + "params"], SendMessageOptions.DontRequireReceiver);
	}

	void OnDisable() => isRunning = false;

	void Update()
	{
		if (!isRunning || completed) return;
		if (delay > 0f) { delay -= Time.deltaTime; return; }
		Begin();
		elapsed += Time.deltaTime;
		float p = Mathf.Clamp01(elapsed / time);
		Apply(from + (to - from) * Ease(ease, p));
		if (p < 1f) return;
		if (loop == LoopType.none)
		{
			completed = true;
			isRunning = false;
			Send("oncomplete", null);
			Destroy(this);
			return;
		}
		elapsed = 0f;
		if (loop == LoopType.pingPong) { Vector4 swap = from; from = to; to = swap; }
	}

	static float Ease(EaseType type, float t)
	{
		const float c1 = 1.70158f, c3 = c1 + 1f;
		switch (type)
		{
			case EaseType.easeInOutQuad: return t < 0.5f ? 2f * t * t : 1f - (2f - 2f * t) * (2f - 2f * t) / 2f;
			case EaseType.easeOutCubic: return 1f - (1f - t) * (1f - t) * (1f - t);
			case EaseType.easeInBack: return c3 * t * t * t - c1 * t * t;
			case EaseType.easeOutBack: return 1f + c3 * (t - 1f) * (t - 1f) * (t - 1f) + c1 * (t - 1f) * (t - 1f);
			case EaseType.spring: return 1f - Mathf.Cos(t * Mathf.PI * 2.5f) * (1f - t) * (1f - t);
			default: return t;
		}
	}
}
