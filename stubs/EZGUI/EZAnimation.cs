// Stand-in for EZ GUI's EZAnimation (Above and Beyond Software): timed animations advanced each frame by the "EZAnimator" object.
using System;
using System.Collections.Generic;
using UnityEngine;

public abstract class EZAnimation
{
	public enum ANIM_MODE { To, PingPong }
	/// <summary>
	/// This stub has only linear and sinusoidal easing; EZ GUI's own enum lists many more curves.
	/// </summary>
	public enum EASING_TYPE { Linear, Sinusoidal }
	public delegate float Interpolator(float time, float start, float delta, float duration);
	public delegate void CompletionDelegate(EZAnimation anim);

	class Runner : MonoBehaviour
	{
		public List<EZAnimation> anims = new List<EZAnimation>();

		void Update()
		{
			foreach (EZAnimation a in anims.ToArray())
				if (!a.running || !a.Step(Time.deltaTime))
				{
					a.running = false;
					anims.Remove(a);
				}
		}
	}

	static Runner runner;
	Interpolator interp;
	CompletionDelegate startDel, endDel;
	float duration, delay, elapsed;
	bool pingPong, running;

	protected abstract bool Alive { get; }
	protected abstract void Apply(float f);

	protected void Begin(ANIM_MODE mode, Interpolator interp, float dur, float delay, CompletionDelegate startDel, CompletionDelegate del)
	{
		pingPong = mode == ANIM_MODE.PingPong;
		this.interp = interp;
		duration = dur;
		this.delay = delay;
		this.startDel = startDel;
		endDel = del;
		running = true;
		if (runner == null) runner = new GameObject("EZAnimator").AddComponent<Runner>();
		runner.anims.Add(this);
	}

	public void Stop() { running = false; }

	bool Step(float dt)
	{
		if (!Alive) return false;
		float t = (elapsed += dt) - delay;
		if (t < 0) return true;
		if (startDel != null) { startDel(this); startDel = null; }
		if (pingPong && duration > 0)
		{
			t %= 2 * duration;
			Apply(interp(t < duration ? t : 2 * duration - t, 0, 1, duration));
			return true;
		}
		if (t < duration) { Apply(interp(t, 0, 1, duration)); return true; }
		Apply(1);
		if (endDel != null) endDel(this);
		return false;
	}

	public static float elasticOut(float t, float b, float c, float d)
	{
		if (t <= 0) return b;
		if ((t /= d) >= 1) return b + c;
		float p = d * 0.3f;
		return c * MathF.Pow(2, -10 * t) * MathF.Sin((t * d - p / 4) * 2 * MathF.PI / p) + c + b;
	}

	static float linear(float t, float b, float c, float d) { return c * t / d + b; }

	static float sinusoidal(float t, float b, float c, float d) { return -c / 2 * (MathF.Cos(MathF.PI * t / d) - 1) + b; }

	public static Interpolator GetInterpolator(EASING_TYPE type)
	{
		if (type == EASING_TYPE.Sinusoidal) return sinusoidal;
		return linear;
	}
}
