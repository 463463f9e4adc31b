/*
 * Prepares spawned soldiers and aims enemies. Soldiers are placed 2 units apart along x by index,
 * tagged and given a CharacterBase; base health comes from the soldier type and the level's stars,
 * and armor plus helmet upgrades raise it further. EmemyResetTarget turns each Enemy-tagged object
 * toward its nearest living soldier.
 */
using UnityEngine;

public static class SpawnSoldiersToStart
{
	public static void SetSpecialistSoldierData(Transform soldier, int index, Vector3 position, Quaternion rotation)
	{
		soldier.position = position + new Vector3(2f * index, 0f, 0f);
		soldier.rotation = rotation;
		soldier.gameObject.tag = "Soldier";
		if (soldier.GetComponent<CharacterBase>() == null)
			soldier.gameObject.AddComponent<CharacterBase>();
	}

	public static void SetStarsRelatedSettingsToSoldier(Transform soldier, string soldierType)
	{
		CharacterBase character = soldier.GetComponent<CharacterBase>();
		if (character == null)
			return;
		// machine_gunner gets 150, flamer 130 and any other type 100; each star up to three
		// removes 10%, e.g. a flamer on a 2-star level gets 130 * 0.8 = 104.
		float baseHealth = soldierType == "machine_gunner" ? 150f : (soldierType == "flamer" ? 130f : 100f);
		character.maxHealth = baseHealth * (1f - 0.1f * Mathf.Clamp(LevelStatics.GetLevelStars(), 0, 3));
		character.health = character.maxHealth;
		soldier.name = soldierType;
	}

	public static void SetUpgradesToSoldier(Transform soldier)
	{
		CharacterBase character = soldier.GetComponent<CharacterBase>();
		if (character == null)
			return;
		int armorLevels = PlayerUpgrades.GetLevel(PlayerUpgrades.Type.Armor) + PlayerUpgrades.GetLevel(PlayerUpgrades.Type.Helmet);
		// Each armor or helmet level adds 10% to the current maximum, e.g. armor 3 and helmet 2
		// turn 104 into 104 * 1.5 = 156. It must run after SetStarsRelatedSettingsToSoldier, which
		// overwrites maxHealth, and calling it twice compounds.
		character.maxHealth *= 1f + 0.1f * armorLevels;
		character.health = character.maxHealth;
	}

	public static void EmemyResetTarget()
	{
		GameObject[] soldiers = GameObject.FindGameObjectsWithTag("Soldier");
		foreach (GameObject enemy in GameObject.FindGameObjectsWithTag("Enemy")) {
			Transform target = null;
			foreach (GameObject soldier in soldiers) {
				CharacterBase character = soldier.GetComponent<CharacterBase>();
				if (character != null && character.isDead)
					continue;
				// Objects without a CharacterBase count as alive; on a tie the earlier soldier
				// stays, since only a strictly closer one replaces it.
				if (target == null || Vector3.Distance(enemy.transform.position, soldier.transform.position) < Vector3.Distance(enemy.transform.position, target.position))
					target = soldier.transform;
			}
			// With no living soldier the enemy keeps its rotation.
			if (target != null)
				enemy.transform.LookAt(target.position);
		}
	}
}
