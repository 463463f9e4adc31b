/*
 * Pulses its object to 1.2 times its scale, ignoring time scale, until CheckAndDestroyHightlight
 * destroys it while active.
 */
using UnityEngine;

public class HQReminder : MonoBehaviour
{
	void Start()
	{
		iTween.ScaleTo(gameObject, iTween.Hash("scale", transform.localScale * 1.2f, "time", 0.5f, "looptype", "pingPong", "ignoretimescale", true));
	}

	public void CheckAndDestroyHightlight()
	{
		if (gameObject.active)
			Destroy(gameObject);
	}
}
