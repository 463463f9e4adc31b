/*
 * Buys a uniform by type, and slides this menu object up by 200 units over half a second before
 * destroying it.
 */
using UnityEngine;

public class UniformsScript : MonoBehaviour
{
	private readonly Vector3 hideOffset = new Vector3(0f, 200f, 0f);
	private readonly float hideDuration = 0.5f;

	public static void GetSpecifiedUniforms(Uniforms.UniformTypes type)
	{
		// Relies on Uniforms.UniformTypes counting from 0 in Uniform01 order, e.g. type value 3
		// buys Uniform04.
		ShopInventory.BuyItem(ItemBase.ItemName.Uniform01 + (int)type);
	}

	public void AnimateOut()
	{
		// iTween calls the completion method by name on the target object, so RemoveAfterAnimation
		// must keep that name even though it is private.
		iTween.MoveTo(gameObject, iTween.Hash("position", transform.position + hideOffset, "time", hideDuration, "oncomplete", "RemoveAfterAnimation", "oncompletetarget", gameObject));
	}

	private void RemoveAfterAnimation()
	{
		Destroy(gameObject);
	}
}
