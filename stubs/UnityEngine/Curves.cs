// Stand-in for Unity's Keyframe and AnimationCurve (linear between keys).
using System.Collections.Generic;

namespace UnityEngine
{
	public struct Keyframe
	{
		public float time { get; set; }
		public float value { get; set; }

		public Keyframe(float time, float value) { this.time = time; this.value = value; }
	}

	public class AnimationCurve
	{
		List<Keyframe> list = new List<Keyframe>();

		public WrapMode preWrapMode = WrapMode.ClampForever;
		public WrapMode postWrapMode = WrapMode.ClampForever;

		public AnimationCurve(params Keyframe[] keys) { this.keys = keys; }

		public Keyframe[] keys
		{
			get { return list.ToArray(); }
			set { list = new List<Keyframe>(value ?? new Keyframe[0]); list.Sort((p, q) => p.time.CompareTo(q.time)); }
		}

		public int length { get { return list.Count; } }

		public float Evaluate(float time)
		{
			if (list.Count == 0) return 0f;
			float start = list[0].time, end = list[list.Count - 1].time, span = end - start;
			WrapMode mode = time < start ? preWrapMode : time > end ? postWrapMode : WrapMode.Clamp;
			if (span > 0f && mode == WrapMode.Loop) time = start + Mathf.Repeat(time - start, span);
			else if (span > 0f && mode == WrapMode.PingPong) time = start + Mathf.PingPong(time - start, span);
			if (time <= start) return list[0].value;
			if (time >= end) return list[list.Count - 1].value;
			int k = 1;
			while (list[k].time < time) k++;
			Keyframe a = list[k - 1], b = list[k];
			// This stub draws straight lines between neighbouring keys; Unity's curve follows each
			// key's tangents, so values between keys can differ.
			return a.value + (b.value - a.value) * (time - a.time) / (b.time - a.time);
		}
	}
}
