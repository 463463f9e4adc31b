/*
 * Moves every living Soldier-tagged object toward the last clicked ground point at speed units per
 * second, ignoring everything while paused. A click sets the target only while normal ammunition
 * is active, so clicks that fire special weapons leave the squad in place; DoNotTakeNextTouch
 * swallows a single click.
 */
using UnityEngine;

public class SoldierMove : MonoBehaviour
{
	public float speed = 10f;
	private bool ignoreNextTouch;
	private bool hasTarget;
	private Vector3 target;

	public void DoNotTakeNextTouch()
	{
		ignoreNextTouch = true;
	}

	void Update()
	{
		if (PauseGame.IsPaused())
			return;
		if (Input.GetMouseButtonDown(0)) {
			SoldierShoot shoot = GetComponent<SoldierShoot>();
			if (ignoreNextTouch) {
				ignoreNextTouch = false;
			} else if (Camera.main != null && (shoot == null || shoot.activeAmmunition == Ammunition.AmmunitionType.Normal)) {
				// The mouse position has z 0, so the point is taken at the camera's own depth,
				// then its height is flattened to 0.
				target = Camera.main.ScreenToWorldPoint(Input.mousePosition);
				target.y = 0f;
				hasTarget = true;
			}
		}
		if (!hasTarget)
			return;
		float step = speed * Time.deltaTime;
		// Dead soldiers stay put; objects without a CharacterBase still move.
		foreach (GameObject soldier in GameObject.FindGameObjectsWithTag("Soldier")) {
			CharacterBase character = soldier.GetComponent<CharacterBase>();
			if (character != null && character.isDead)
				continue;
			Vector3 toTarget = target - soldier.transform.position;
			toTarget.y = 0f;
			// The last step lands exactly on the target instead of overshooting, e.g. 0.3 units
			// left with a 0.5 step moves 0.3.
			soldier.transform.position += toTarget.magnitude <= step ? toTarget : toTarget.normalized * step;
		}
	}
}
