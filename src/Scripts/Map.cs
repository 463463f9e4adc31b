/*
 * Switches every direct child of this object on or off together, while the object itself keeps its
 * own active state.
 */
using UnityEngine;

public class Map : MonoBehaviour
{
	public void SetMapActive()
	{
		SetFeaturesActive(true);
	}

	public void SetMapInactive()
	{
		SetFeaturesActive(false);
	}

	void SetFeaturesActive(bool active)
	{
		for (int i = 0; i < transform.GetChildCount(); i++)
			transform.GetChild(i).gameObject.SetActive(active);
	}
}
