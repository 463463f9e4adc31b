/*
 * Computes squad strength and firepower from soldier rank, upgrade levels and one specialist
 * bonus. The maximum is soldierCount × (10 + top rank + 2 × 5 × upgrade count) plus the largest
 * specialist value: strength counts 4 upgrades, giving 40 per soldier, and firepower counts 3,
 * giving 30. The current value sums 10 + rank + 2 × summed levels over each living active soldier.
 */
using UnityEngine;

public struct CalcMaxProperties
{
	private const float soldierBase = 10f;
	private const float perUpgradeLevel = 2f;
	private const int maxUpgradeLevel = 5;

	private static readonly PlayerUpgrades.Type[] strengthUpgrades = { PlayerUpgrades.Type.Armor, PlayerUpgrades.Type.Helmet, PlayerUpgrades.Type.Boots, PlayerUpgrades.Type.Backpack };
	private static readonly PlayerUpgrades.Type[] firePowerUpgrades = { PlayerUpgrades.Type.Barrel, PlayerUpgrades.Type.Magazine, PlayerUpgrades.Type.Sight };

	private static readonly float[] specialistStrength = { 10f, 15f, 20f, 15f, 15f, 20f, 20f };
	private static readonly float[] specialistFirePower = { 15f, 10f, 5f, 20f, 20f, 20f, 25f };

	public float GetMaxStrength(int soldierCount)
	{
		return MaxSquad(soldierCount, strengthUpgrades) + Mathf.Max(specialistStrength);
	}

	public float GetMaxFirePower(int soldierCount)
	{
		return MaxSquad(soldierCount, firePowerUpgrades) + Mathf.Max(specialistFirePower);
	}

	public float GetCurrentStrength()
	{
		return Squad(strengthUpgrades) + Specialist(specialistStrength, PlayerPurchasedStuff.ItemType.none);
	}

	public float GetCurrentFirePower()
	{
		return Squad(firePowerUpgrades) + Specialist(specialistFirePower, PlayerPurchasedStuff.ItemType.none);
	}

	public float GetPontentialStength(PlayerPurchasedStuff.ItemType item)
	{
		return Squad(strengthUpgrades) + Specialist(specialistStrength, item);
	}

	public float GetPotentialFirePower(PlayerPurchasedStuff.ItemType item)
	{
		return Squad(firePowerUpgrades) + Specialist(specialistFirePower, item);
	}

	private float MaxSquad(int soldierCount, PlayerUpgrades.Type[] upgrades)
	{
		// GetRank(int.MaxValue) is used as the highest rank reachable.
		return soldierCount * (soldierBase + SoldierStorage.GetRank(int.MaxValue) + perUpgradeLevel * maxUpgradeLevel * upgrades.Length);
	}

	private float Squad(PlayerUpgrades.Type[] upgrades)
	{
		// With no active soldiers the squad part is 0.
		if (SoldierStorage.activeSoldiers == null)
			return 0f;
		int levels = 0;
		foreach (PlayerUpgrades.Type upgrade in upgrades)
			levels += PlayerUpgrades.GetLevel(upgrade);
		float sum = 0f;
		foreach (SoldierStorage.SoldierData soldier in SoldierStorage.activeSoldiers) {
			if (!soldier.isDead)
				sum += soldierBase + SoldierStorage.GetRank(soldier.xp) + perUpgradeLevel * levels;
		}
		return sum;
	}

	private float Specialist(float[] values, PlayerPurchasedStuff.ItemType item)
	{
		// If item is not a specialist, takes the first owned specialist from grenadier onward; a
		// specialist passed in is used as is.
		for (PlayerPurchasedStuff.ItemType s = PlayerPurchasedStuff.ItemType.grenadier; s <= PlayerPurchasedStuff.ItemType.gatlingGunner && !IsSpecialist(item); s++) {
			if (PlayerPurchasedStuff.GetItemCount(s) > 0)
				item = s;
		}
		// The value is indexed from grenadier, so grenadier gives 10 strength and 15 firepower.
		return IsSpecialist(item) ? values[item - PlayerPurchasedStuff.ItemType.grenadier] : 0f;
	}

	private static bool IsSpecialist(PlayerPurchasedStuff.ItemType item)
	{
		return PlayerPurchasedStuff.GetItemClass(item) == PlayerPurchasedStuff.ItemClass.specialist;
	}
}
