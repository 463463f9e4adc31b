/*
 * Derives upgrade levels and prices from shop items: each of the seven upgrade types maps to five
 * consecutive ItemName values starting at Armor1, and a type's level is the highest one the shop
 * marks as bought. Prices arrive as a string that ApplyPrices writes onto shop items;
 * ParseSeverEquipmentPrice saves the string under AllEquipmentPrice only when an entry was
 * applied.
 */
using UnityEngine;

public static class PlayerUpgrades
{
	public enum Type
	{
		None = 0,
		Armor = 1,
		Boots = 2,
		Barrel = 3,
		Magazine = 4,
		Helmet = 5,
		Sight = 6,
		Backpack = 7
	}

	private const int maxLevel = 5;
	private const string pricesKey = "AllEquipmentPrice";

	public static void LoadUpgrades()
	{
		ApplyPrices(PlayerPrefs.GetString(pricesKey));
	}

	public static int GetLevel(Type type)
	{
		if (type <= Type.None || type > Type.Backpack)
		{
			return 0;
		}
		// Scans downward so the first bought level found is the highest, e.g. levels 1 and 3
		// bought give 3; nothing bought gives 0.
		for (int level = maxLevel; level > 0; level--)
		{
			if (ShopInventory.IsItemBought(GetItem(type, level)))
			{
				return level;
			}
		}
		return 0;
	}

	public static ItemBase.ItemName GetItemBase(Type type, int level)
	{
		if (type <= Type.None || type > Type.Backpack)
		{
			return ItemBase.ItemName.None;
		}
		// Gives the item for the next level, clamped to 1 through 5: level 0 gives the level-1
		// item and level 5 stays at 5.
		return GetItem(type, Mathf.Clamp(level + 1, 1, maxLevel));
	}

	public static int getMaxCount()
	{
		int count = 0;
		for (Type type = Type.Armor; type <= Type.Backpack; type++)
		{
			// Counts the types whose bought level has reached 5.
			if (GetLevel(type) == maxLevel)
			{
				count++;
			}
		}
		return count;
	}

	public static void ParseSeverEquipmentPrice(string prices)
	{
		// A string with no valid entry is not saved, and the previously saved prices are applied
		// again.
		if (ApplyPrices(prices))
		{
			PlayerPrefs.SetString(pricesKey, prices);
		}
		else
		{
			LoadUpgrades();
		}
	}

	private static ItemBase.ItemName GetItem(Type type, int level)
	{
		// E.g. Barrel (3) level 2 gives Armor1 + 10 + 1, which is Barrel2.
		return ItemBase.ItemName.Armor1 + ((int)type - 1) * maxLevel + (level - 1);
	}

	// "type,level,cpPrice,medalPrice|..."
	private static bool ApplyPrices(string prices)
	{
		bool applied = false;
		if (string.IsNullOrEmpty(prices))
		{
			return false;
		}
		foreach (string entry in prices.Split('|'))
		{
			string[] values = entry.Split(',');
			int type, level, cp, medals;
			// Bad or out-of-range entries are skipped one by one, including negative prices, so
			// "3,2,500,5|bad" still applies the first entry and returns true.
			if (values.Length == 4 && int.TryParse(values[0], out type) && int.TryParse(values[1], out level)
				&& int.TryParse(values[2], out cp) && int.TryParse(values[3], out medals)
				&& type >= (int)Type.Armor && type <= (int)Type.Backpack && level >= 1 && level <= maxLevel && cp >= 0 && medals >= 0)
			{
				ShopInventory.GetItem(GetItem((Type)type, level)).SetPrice(cp, medals);
				applied = true;
			}
		}
		return applied;
	}
}
