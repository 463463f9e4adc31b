// Stand-in for iTween (Bob Berkebile): moves and scales a GameObject over time, then sends oncomplete.
using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// Animates one transform value per component: Launch adds an iTween and copies the lower-cased
/// args, then Update waits out the delay, captures start and end once, eases between them and sends
/// oncomplete when done.
/// </summary>
public class iTween : MonoBehaviour
{
	public enum EaseType { linear, easeInOutSine, easeOutBack, easeInCirc, easeOutCubic, easeOutExpo, easeInOutQuad }

	public string type;
	Hashtable args;
	bool from, local, realTime, loop, running, reverse;
	float time, delay, elapsed, lastReal;
	Vector3 start, end;
	EaseType ease;

	public static Hashtable Hash(params object[] args)
	{
		if (args.Length % 2 != 0) { Debug.LogError("Tween Error: Hash requires an even number of arguments!"); return null; }
		Hashtable h = new Hashtable(args.Length / 2);
		for (int i = 0; i < args.Length; i += 2) h.Add(args[i], args[i + 1]);
		return h;
	}

	public static void MoveTo(GameObject target, Hashtable args) { Launch(target, args, "move", false); }
	public static void MoveTo(GameObject target, Vector3 position, float time) { MoveTo(target, Hash("position", position, "time", time)); }
	public static void ScaleTo(GameObject target, Hashtable args) { Launch(target, args, "scale", false); }
	public static void ScaleFrom(GameObject target, Hashtable args) { Launch(target, args, "scale", true); }
	public static void PunchScale(GameObject target, Vector3 amount, float time) { Launch(target, Hash("amount", amount, "time", time), "punch", false); }

	static void Launch(GameObject target, Hashtable args, string type, bool from)
	{
		Hashtable a = new Hashtable();
		foreach (DictionaryEntry e in args) a[e.Key.ToString().ToLower()] = e.Value;
		iTween t = target.AddComponent<iTween>();
		t.type = type;
		t.from = from;
		t.args = a;
		t.time = a.Contains("time") ? Convert.ToSingle(a["time"]) : 1f;
		t.delay = a.Contains("delay") ? Convert.ToSingle(a["delay"]) : 0f;
		t.local = object.Equals(a["islocal"], true);
		t.realTime = object.Equals(a["ignoretimescale"], true);
		// Only pingpong repeats here; real iTween also repeats with the loop type, which in this
		// stub plays once.
		t.loop = Convert.ToString(a["looptype"]).ToLower() == "pingpong";
		object ease = a["easetype"];
		t.ease = ease == null ? (type == "punch" ? EaseType.linear : EaseType.easeOutExpo) : ease is EaseType ? (EaseType)ease : (EaseType)Enum.Parse(typeof(EaseType), ease.ToString(), true);
		t.lastReal = Time.realtimeSinceStartup;
	}

	void Update()
	{
		float now = Time.realtimeSinceStartup;
		elapsed += realTime ? now - lastReal : Time.deltaTime;
		lastReal = now;
		if (elapsed < delay) return;
		if (!running) Begin();
		float p = time > 0 ? (elapsed - delay) / time : 1f;
		if (p < 1f) { Apply(reverse ? 1 - p : p); return; }
		Set(type == "punch" || reverse ? start : end);
		if (loop) { reverse = !reverse; elapsed = 0; }
		else { enabled = false; Destroy(this); }
		if (args.Contains("oncomplete")) ((args["oncompletetarget"] as GameObject) ?? gameObject).SendMessage((string)args["oncomplete"]);
	}

	void Begin()
	{
		running = true;
		foreach (iTween t in GetComponents<iTween>())
			if (t != this && t.running && t.type == type) { t.enabled = false; Destroy(t); }
		start = end = type == "move" ? (local ? transform.localPosition : transform.position) : transform.localScale;
		string key = type == "move" ? "position" : type == "punch" ? "amount" : "scale";
		if (args.Contains(key)) end = (Vector3)args[key];
		// Only x overrides the target here; real iTween also reads y and z.
		if (args.Contains("x")) end.x = Convert.ToSingle(args["x"]);
		if (from) { Vector3 s = start; start = end; end = s; Set(start); }
	}

	void Apply(float p)
	{
		if (type == "punch") Set(start + new Vector3(Punch(end.x, p), Punch(end.y, p), Punch(end.z, p)));
		else Set(start + (end - start) * Ease(p));
	}

	void Set(Vector3 v)
	{
		if (type != "move") transform.localScale = v;
		else if (local) transform.localPosition = v;
		else transform.position = v;
	}

	static float Punch(float amplitude, float t)
	{
		if (t <= 0 || t >= 1) return 0;
		return amplitude * MathF.Pow(2, -10 * t) * MathF.Sin(t * 2 * MathF.PI / 0.3f);
	}

	float Ease(float t)
	{
		switch (ease)
		{
			case EaseType.easeInOutSine: return -0.5f * (MathF.Cos(MathF.PI * t) - 1);
			case EaseType.easeOutBack: t--; return t * t * (2.70158f * t + 1.70158f) + 1;
			case EaseType.easeInCirc: return 1 - MathF.Sqrt(1 - t * t);
			case EaseType.easeOutCubic: t--; return t * t * t + 1;
			case EaseType.easeOutExpo: return 1 - MathF.Pow(2, -10 * t);
			case EaseType.easeInOutQuad: return t < 0.5f ? 2 * t * t : 1 - 2 * (1 - t) * (1 - t);
			default: return t;
		}
	}
}
