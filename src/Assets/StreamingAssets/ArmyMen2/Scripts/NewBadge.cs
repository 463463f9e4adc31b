/*
 * The badge renderer is visible only while this component is enabled.
 */
using UnityEngine;

public class NewBadge : MonoBehaviour
{
	public Renderer badge;

	void OnEnable()
	{
		ShowBadge(true);
	}

	void OnDisable()
	{
		ShowBadge(false);
	}

	private void ShowBadge(bool show)
	{
		if (badge != null)
			badge.enabled = show;
	}
}
