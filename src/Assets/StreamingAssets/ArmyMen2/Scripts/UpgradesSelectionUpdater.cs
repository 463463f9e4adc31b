/*
 * Slides child elements in from above and back out, then destroys the panel.
 */
using UnityEngine;

public class UpgradesSelectionUpdater : MonoBehaviour
{
	public SquadLogic squadLogic;

	private readonly Vector3 slideOffset = new Vector3(0f, 200f, 0f);
	private readonly float slideTime = 0.5f;
	private readonly float destroyDelay = 1.0f;

	public void AnimateIn(float delay)
	{
		for (int i = 0; i < transform.GetChildCount(); i++) {
			Transform element = transform.GetChild(i);
			// The current position is taken as the resting spot, so the children must be at rest
			// when this is called.
			Vector3 shownPosition = element.localPosition;
			element.localPosition = shownPosition + slideOffset;
			// A negative delay is treated as zero.
			iTween.MoveTo(element.gameObject, iTween.Hash("position", shownPosition, "time", slideTime, "delay", Mathf.Max(0f, delay), "islocal", true));
		}
	}

	public void AnimateOut()
	{
		for (int i = 0; i < transform.GetChildCount(); i++) {
			Transform element = transform.GetChild(i);
			iTween.MoveTo(element.gameObject, iTween.Hash("position", element.localPosition + slideOffset, "time", slideTime, "islocal", true));
		}
		// Destroys after 1 s, longer than the 0.5 s slide, so the slide can finish.
		Destroy(gameObject, destroyDelay);
	}

	private void CloseButton()
	{
		if (squadLogic != null)
			squadLogic.GunButton();
	}
}
