/*
 * Switches this object's AudioSource to the action clip and starts it at most once per component;
 * a missing clip or source does nothing.
 */
using UnityEngine;

public class LevelMusic : MonoBehaviour
{
	public AudioClip actionMusic;
	private bool actionStarted;

	public void TriggerAction()
	{
		if (actionStarted || actionMusic == null || audio == null)
			return;
		actionStarted = true;
		audio.clip = actionMusic;
		audio.Play();
	}
}
