/*
 * Health holder for soldiers and others: damage lowers health, and when it runs out health is
 * clamped to 0, the character is marked dead and the attacker or damage type is logged; hits on
 * the dead are ignored.
 */
using UnityEngine;

public class CharacterBase : MonoBehaviour
{
	public float maxHealth = 100f;
	public float health = 100f;
	public bool isDead;

	public void HitCharacter(float damage, Transform attacker, bool showHit, Vector3 hitPoint, float force, float upForce, bool headShot, CountAreaDamage.DamageType type)
	{
		if (isDead)
			return;
		health -= damage;
		if (health <= 0f) {
			health = 0f;
			isDead = true;
			Debug.Log(name + " killed by " + (attacker != null ? attacker.name : type.ToString()));
		}
	}
}
