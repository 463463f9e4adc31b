/*
 * Spawns count paratrooper prefabs in a row along world X starting here; spacing 3 and count 3
 * give offsets 0, 3 and 6.
 */
using UnityEngine;

public class SwapPoint : MonoBehaviour
{
	public Transform paratrooperPrefab;
	public float spacing = 3f;

	public void CreateParatrooper(int count)
	{
		for (int i = 0; i < count; i++)
			Paratroopers.Spawn(paratrooperPrefab, transform.position + new Vector3(spacing * i, 0f, 0f));
	}
}
