/*
 * Counts purchased specialists, doublers and packs in an array indexed by ItemType value.
 * IsSpecialistsFull reports full as soon as one specialist is held, so isAvailable for a
 * specialist needs it marked bought in SpecialData and none held; other types are available only
 * while their count is zero. Start replaces the array with zeros.
 */
using UnityEngine;

public static class PlayerPurchasedStuff
{
	public enum ItemClass
	{
		none,
		specialist,
		doubler,
		pack
	}

	public enum ItemType
	{
		none = 0,
		empty,
		grenadier,
		airborne,
		medic,
		machineGunner,
		flamer,
		deltaForce,
		gatlingGunner,
		xp2,
		cp2,
		SpecialPresent,
		FuliPack
	}

	private const int maxSpecialists = 1;

	/// <summary>
	/// Sized FuliPack+1 so each value from none through FuliPack is a valid index; a value added
	/// after FuliPack needs this size changed in both places.
	/// </summary>
	internal static int[] counts = new int[(int)ItemType.FuliPack + 1];

	public static void Start()
	{
		counts = new int[(int)ItemType.FuliPack + 1];
	}

	public static ItemClass GetItemClass(ItemType item)
	{
		// Relies on grenadier through gatlingGunner being contiguous in the enum.
		if (item >= ItemType.grenadier && item <= ItemType.gatlingGunner)
		{
			return ItemClass.specialist;
		}
		if (item == ItemType.xp2 || item == ItemType.cp2)
		{
			return ItemClass.doubler;
		}
		if (item == ItemType.SpecialPresent || item == ItemType.FuliPack)
		{
			return ItemClass.pack;
		}
		return ItemClass.none;
	}

	public static int GetItemCount(ItemType item)
	{
		return counts[(int)item];
	}

	public static void AddItem(ItemType item)
	{
		counts[(int)item]++;
	}

	public static void UseItem(ItemType item)
	{
		// Using an item whose count is already 0 does nothing, so counts never go negative here.
		if (counts[(int)item] > 0)
		{
			counts[(int)item]--;
		}
	}

	public static bool IsSpecialistsFull()
	{
		int total = 0;
		for (ItemType item = ItemType.grenadier; item <= ItemType.gatlingGunner; item++)
		{
			total += counts[(int)item];
		}
		// With maxSpecialists at 1, holding any single specialist makes this true.
		return total >= maxSpecialists;
	}

	public static bool isAvailable(ItemType item)
	{
		if (GetItemClass(item) == ItemClass.specialist)
		{
			return SpecialData.GetInstance().spDic[item].isBuy && !IsSpecialistsFull();
		}
		// none and empty are never available.
		return item != ItemType.none && item != ItemType.empty && counts[(int)item] == 0;
	}

	public static void clearSpecialsts()
	{
		for (ItemType item = ItemType.grenadier; item <= ItemType.gatlingGunner; item++)
		{
			counts[(int)item] = 0;
		}
	}

	public static int GetRecruitLevel()
	{
		// Only xp2 matters here: 1 while any is held, otherwise 0.
		return counts[(int)ItemType.xp2] > 0 ? 1 : 0;
	}
}
