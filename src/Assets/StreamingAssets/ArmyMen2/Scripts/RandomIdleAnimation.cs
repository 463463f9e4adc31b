/*
 * Gives tracked soldiers random animation speeds, then restores them.
 */
using UnityEngine;
using System.Collections.Generic;

public class RandomIdleAnimation : MonoBehaviour
{
	public float minSpeed = 0.4f;
	public float maxSpeed = 1.2f;
	private List<Transform> soldiers = new List<Transform>();

	public void AddSoldier(Transform soldier)
	{
		// Null and already-tracked soldiers are ignored.
		if (soldier != null && !soldiers.Contains(soldier))
			soldiers.Add(soldier);
	}

	public void SetRandomIdles()
	{
		foreach (Transform soldier in soldiers) {
			if (soldier == null || soldier.animation == null)
				continue;
			foreach (AnimationState state in soldier.animation)
				state.speed = Random.Range(minSpeed, maxSpeed);
			soldier.animation.Play();
		}
	}

	public void ResetRandomIdles()
	{
		foreach (Transform soldier in soldiers) {
			if (soldier == null || soldier.animation == null)
				continue;
			foreach (AnimationState state in soldier.animation)
				state.speed = 1f;
		}
		// The list is emptied, so soldiers must be added again before the next SetRandomIdles.
		soldiers.Clear();
	}
}
