/*
 * Activates or deactivates all direct children of this object at once, while the object itself
 * keeps its own active state.
 */
using UnityEngine;

public class ZombiePauseMenuNew : MonoBehaviour
{
	public void ShowAllElements(bool useAnimation)
	{
		foreach (Transform element in transform)
			element.gameObject.SetActive(true);
	}

	public void HideAllElements(bool useAnimation)
	{
		foreach (Transform element in transform)
			element.gameObject.SetActive(false);
	}
}
