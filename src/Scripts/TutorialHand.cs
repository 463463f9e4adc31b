/*
 * Pulses its scale up to 10% above and below the scale it had at Awake, with a period of
 * 2π/pulseSpeed (about 1.57 s at 4). Pause snaps back to that base scale, and Unpause resumes at
 * the same phase because pulseTime is kept.
 */
using UnityEngine;

public class TutorialHand : MonoBehaviour
{
	public float pulseSpeed = 4f;
	private bool paused;
	private float pulseTime;
	private Vector3 baseScale;

	void Awake()
	{
		baseScale = transform.localScale;
	}

	void Update()
	{
		if (paused)
			return;
		pulseTime += Time.deltaTime;
		transform.localScale = baseScale * (1f + 0.1f * Mathf.Sin(pulseTime * pulseSpeed));
	}

	public void Pause()
	{
		paused = true;
		transform.localScale = baseScale;
	}

	public void Unpause()
	{
		paused = false;
	}
}
