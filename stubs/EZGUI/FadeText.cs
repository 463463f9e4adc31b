// Stand-in for EZ GUI's FadeText (Above and Beyond Software): changes a SpriteText's colour from one colour to another.
using UnityEngine;

public class FadeText : EZAnimation
{
	SpriteText sub;
	Color begin, dest;

	public static FadeText Do(SpriteText sub, ANIM_MODE mode, Color begin, Color dest, Interpolator interp, float dur, float delay, CompletionDelegate startDel, CompletionDelegate del)
	{
		FadeText a = new FadeText { sub = sub, begin = begin, dest = dest };
		a.Begin(mode, interp, dur, delay, startDel, del);
		return a;
	}

	protected override bool Alive { get { return sub != null; } }

	protected override void Apply(float f) { sub.SetColor(begin + (dest - begin) * f); }
}
