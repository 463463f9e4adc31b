/*
 * Drives the object through its waypoints in order at speed units per second, snapping onto each
 * one when within a single step; after the last one it stops and clears isMoving.
 */
using UnityEngine;

public class SoldierTechnical : MonoBehaviour
{
	public Transform[] waypoints;
	public float speed = 8f;
	public bool isMoving;
	private int nextWaypoint;

	void Update()
	{
		if (waypoints == null || waypoints.Length == 0)
			return;
		if (nextWaypoint >= waypoints.Length) {
			isMoving = false;
			return;
		}
		Vector3 toTarget = waypoints[nextWaypoint].position - transform.position;
		float step = speed * Time.deltaTime;
		if (toTarget.magnitude <= step) {
			transform.position = waypoints[nextWaypoint].position;
			nextWaypoint++;
		} else {
			transform.position += toTarget.normalized * step;
		}
		// Stays false while Time.deltaTime is 0, as when PauseGame sets timeScale to 0.
		isMoving = step > 0f;
	}
}
