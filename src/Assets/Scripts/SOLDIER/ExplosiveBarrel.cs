/*
 * Barrel that, once damage brings health to zero or below, spawns the optional explosion prefab at
 * its position and destroys itself; the exploded flag ignores later hits.
 */
using UnityEngine;

public class ExplosiveBarrel : MonoBehaviour
{
	public float health = 1f;
	public GameObject explosionPrefab;
	private bool exploded;

	public void HitBarrel(float damage, CountAreaDamage.DamageType type)
	{
		if (exploded)
			return;
		health -= damage;
		if (health > 0f)
			return;
		exploded = true;
		if (explosionPrefab != null)
			Instantiate(explosionPrefab, transform.position, Quaternion.identity);
		Destroy(gameObject);
	}
}
