/*
 * Keeps item counts in a 256-slot array indexed by ItemName value; out-of-range names read as 0
 * and their writes are dropped. AddAmount clamps at zero, so decreasing an empty item leaves 0.
 * Ownership checks treat Vip separately and also fall back on the shop's bought state.
 */
using System;
using UnityEngine;

public static class PlayerInventory
{
	internal static int[] amounts = new int[256];

	public static int GetAmount(ItemBase.ItemName name)
	{
		int index = (int)name;
		return index >= 0 && index < amounts.Length ? amounts[index] : 0;
	}

	public static void AddAmount(ItemBase.ItemName name, int amount)
	{
		int index = (int)name;
		if (index >= 0 && index < amounts.Length)
		{
			amounts[index] = Mathf.Max(0, amounts[index] + amount);
		}
	}

	public static void IncreaseAmountByOne(ItemBase.ItemName name)
	{
		AddAmount(name, 1);
	}

	public static void DecreaseAmountByOne(ItemBase.ItemName name)
	{
		AddAmount(name, -1);
	}

	public static int getGrenadeAmount()
	{
		return GetAmount(ItemBase.ItemName.Grenade);
	}

	public static int getBazookaAmount()
	{
		return GetAmount(ItemBase.ItemName.Bazooka);
	}

	public static int getAirStrikeAmount()
	{
		return GetAmount(ItemBase.ItemName.AirStrike);
	}

	public static bool DoesPlayerHaveItem(ItemBase.ItemName name)
	{
		// Vip is refused when its end date is not later than now in ticks or no VipEndDate key is
		// saved, before its count is looked at.
		if (name == ItemBase.ItemName.Vip && (MenuProperties.VipEndDate <= DateTime.Now.Ticks || !PlayerPrefs.HasKey("VipEndDate")))
		{
			return false;
		}
		return GetAmount(name) > 0;
	}

	public static bool DoesPlayerHave(ItemBase.ItemName name)
	{
		// Vip never takes the shop fallback, so an expired or unsaved end date makes it false even
		// if the shop marks it bought.
		return DoesPlayerHaveItem(name) || (name != ItemBase.ItemName.Vip && ShopInventory.IsItemBought(name));
	}
}
