/*
 * CancelButton destroys this whole object, children included, at the end of the frame.
 */
using UnityEngine;

public class RedeemCode : MonoBehaviour
{
	public void CancelButton()
	{
		Destroy(gameObject);
	}
}
