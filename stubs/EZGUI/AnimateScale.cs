// Stand-in for EZ GUI's AnimateScale (Above and Beyond Software): scales a GameObject from its current scale to a destination.
using UnityEngine;

public class AnimateScale : EZAnimation
{
	GameObject sub;
	Vector3 start, dest;

	public static AnimateScale Do(GameObject sub, ANIM_MODE mode, Vector3 dest, Interpolator interp, float dur, float delay, CompletionDelegate startDel, CompletionDelegate del)
	{
		AnimateScale a = new AnimateScale { sub = sub, start = sub.transform.localScale, dest = dest };
		a.Begin(mode, interp, dur, delay, startDel, del);
		return a;
	}

	protected override bool Alive { get { return sub != null; } }

	protected override void Apply(float f) { sub.transform.localScale = start + (dest - start) * f; }
}
