/*
 * Close destroys the whole GameObject this component sits on.
 */
using UnityEngine;

public class SpecialTuisong : MonoBehaviour
{
	public void Close()
	{
		Destroy(gameObject);
	}
}
