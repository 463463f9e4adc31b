/*
 * Animal that loses health per hit and destroys its object once health reaches zero or below; the
 * flag ignores further hits before destruction takes effect.
 */
using UnityEngine;

public class AnimalBase : MonoBehaviour
{
	public float health = 10f;
	private bool isDead;

	public void HitAnimal(float damage, Transform attacker, bool showHit, CountAreaDamage.DamageType type)
	{
		if (isDead)
			return;
		health -= damage;
		if (health <= 0f) {
			isDead = true;
			Destroy(gameObject);
		}
	}
}
