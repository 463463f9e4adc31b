/*
 * onBuySuc hides the direct child named BuyButton and does nothing when no such child exists.
 */
using UnityEngine;

public class InGameDebrief : MonoBehaviour
{
	public void onBuySuc()
	{
		Transform buyButton = transform.Find("BuyButton");
		if (buyButton != null)
			buyButton.gameObject.SetActive(false);
	}
}
