/*
 * AnimateOut slides the panel up 200 local units over 0.5 s and destroys it as the slide ends.
 */
using UnityEngine;

public class ItemShopScript : MonoBehaviour
{
	private readonly Vector3 slideOffset = new Vector3(0f, 200f, 0f);
	private readonly float slideTime = 0.5f;

	public void AnimateOut()
	{
		iTween.MoveTo(gameObject, iTween.Hash("position", transform.localPosition + slideOffset, "time", slideTime, "islocal", true));
		Destroy(gameObject, slideTime);
	}

	private void CloseButton()
	{
		if (SquadLogic.GetInstance() != null)
			SquadLogic.GetInstance().ItemButton();
	}
}
