/*
 * Registers its camera as LevelStatics.myMainCamera on Awake, then keeps the offset to the target
 * measured on the first LateUpdate that has a target.
 */
using UnityEngine;

public class CameraFollowTarget : MonoBehaviour
{
	public Transform target;
	private Vector3 offset;
	private bool hasOffset;

	void Awake()
	{
		LevelStatics.myMainCamera = GetComponent<Camera>();
	}

	void LateUpdate()
	{
		if (target == null)
			return;
		if (!hasOffset) {
			offset = transform.position - target.position;
			hasOffset = true;
		}
		transform.position = target.position + offset;
	}
}
