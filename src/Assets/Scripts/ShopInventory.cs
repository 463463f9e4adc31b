/*
 * Keeps the shop catalogue in a 256-slot array indexed by item enum value, and runs the medal
 * auto-pay flow. Build fills the slots with categories, command-point and medal prices and charge
 * codes, and the lookups find items by name, store link or category and set or clear their bought
 * flag. When the player lacks medals, setRebuyItem keeps the pending item, callback target and
 * store link in static fields and starts a purchase; doRebuyItem, StatisticsAutoPay and
 * onAutoPayCancel read that state, and resetRebuy clears it.
 */
using System.Collections.Generic;
using UnityEngine;

public static class ShopInventory
{
	private static ShopItem[] items;

	/// <summary>
	/// Only one pending auto-pay is held at a time; each accepted setRebuyItem call overwrites
	/// these fields.
	/// </summary>
	private static ItemBase.ItemName rebuyItem;
	private static MonoBehaviour rebuyTarget;
	private static string rebuyCallback;
	private static string rebuyRemarks;
	private static string autoPayLink;

	/// <summary>
	/// Builds the catalogue on first use; SaveSystem.Load calls Build again, which discards every
	/// bought flag.
	/// </summary>
	static ShopInventory()
	{
		Build();
	}

	internal static void Build()
	{
		items = new ShopItem[256];
		string[] codes = MM.chargeCodeName;
		// Each charge code becomes a RealMoney item at consecutive enum values from CpPackage1,
		// and the SetPrice calls below need the packages and packs to fall inside that range,
		// because GetItem returns null for a slot that was never filled.
		for (int i = 0; i < codes.Length; i++)
		{
			Add(ItemBase.ItemName.CpPackage1 + i, ItemBase.ItemCategory.RealMoney, 0, 0, codes[i]);
		}
		int[] cps = { GameSettings.realMoneyMenuCommandPoints1, GameSettings.realMoneyMenuCommandPoints2, GameSettings.realMoneyMenuCommandPoints3, GameSettings.realMoneyMenuCommandPoints4, GameSettings.realMoneyMenuCommandPoints5 };
		int[] medals = { GameSettings.realMoneyMenuMedals1, GameSettings.realMoneyMenuMedals2, GameSettings.realMoneyMenuMedals3, GameSettings.realMoneyMenuMedals4, GameSettings.realMoneyMenuMedals5 };
		// The five CP packages give only command points and the five medal packages give only
		// medals, with amounts taken from GameSettings.
		for (int i = 0; i < 5; i++)
		{
			GetItem(ItemBase.ItemName.CpPackage1 + i).SetPrice(cps[i], 0);
			GetItem(ItemBase.ItemName.MedalsPackage1 + i).SetPrice(0, medals[i]);
		}
		GetItem(ItemBase.ItemName.RookiePack).SetPrice(10000, 60);
		GetItem(ItemBase.ItemName.ValuePack).SetPrice(60000, 350);
		GetItem(ItemBase.ItemName.SpecialPresent).SetPrice(5000, 0);
		GetItem(ItemBase.ItemName.ItemPack).SetPrice(0, 50);
		Add(ItemBase.ItemName.CPx2, ItemBase.ItemCategory.RealMoney, 0, 0, "CPx2");
		Add(ItemBase.ItemName.XPx2, ItemBase.ItemCategory.RealMoney, 0, 0, "XPx2");
		Add(ItemBase.ItemName.FuliPack, ItemBase.ItemCategory.RealMoney, 3000, 0, "FuliPack");
		Add(ItemBase.ItemName.NewYearPack, ItemBase.ItemCategory.Items, 0, 200, null);
		Add(ItemBase.ItemName.Grenade, ItemBase.ItemCategory.Items, 0, 2, null);
		Add(ItemBase.ItemName.Bazooka, ItemBase.ItemCategory.Items, 0, 3, null);
		Add(ItemBase.ItemName.AirStrike, ItemBase.ItemCategory.Items, 0, 4, null);
		Add(ItemBase.ItemName.Grenade_Temp, ItemBase.ItemCategory.Items, 0, 0, null);
		Add(ItemBase.ItemName.Bazooka_Temp, ItemBase.ItemCategory.Items, 0, 0, null);
		Add(ItemBase.ItemName.AirStrike_Temp, ItemBase.ItemCategory.Items, 0, 0, null);
		Add(ItemBase.ItemName.Paratrooper, ItemBase.ItemCategory.Items, 0, 10, null);
		Add(ItemBase.ItemName.Medipack, ItemBase.ItemCategory.Items, 500, 0, null);
		Add(ItemBase.ItemName.SpeedBoost, ItemBase.ItemCategory.Items, 500, 0, null);
		for (int i = 0; i < 4; i++)
		{
			Add(ItemBase.ItemName.ZombieLevel1 + i, ItemBase.ItemCategory.Items, 0, 30, null);
		}
		int[] specialists = { 50, 50, 60, 60, 60, 100, 200 };
		for (int i = 0; i < specialists.Length; i++)
		{
			Add(ItemBase.ItemName.GrenadierSoldier + i, ItemBase.ItemCategory.Specialist, 0, specialists[i], null);
		}
		for (int i = 0; i < 17; i++)
		{
			// The price rises by 1000 per uniform: Uniform01 is free, Uniform02 costs 1000 and
			// Uniform17 costs 16000.
			Add(ItemBase.ItemName.Uniform01 + i, ItemBase.ItemCategory.Uniforms, i * 1000, 0, null);
		}
		for (int i = 0; i < 35; i++)
		{
			// The level cycles 1 to 5 every five entries and the price is level squared times
			// 1000: i=0 gives 1000, i=2 gives 9000, i=4 gives 25000, and i=5 starts again at 1000.
			int level = i % 5 + 1;
			Add(ItemBase.ItemName.Armor1 + i, ItemBase.ItemCategory.Upgrades, level * level * 1000, 0, null);
		}
	}

	private static void Add(ItemBase.ItemName name, ItemBase.ItemCategory category, int cpPrice, int medalPrice, string chargeCode)
	{
		// Writing to the slot replaces any earlier entry with the same name.
		items[(int)name] = new ShopItem(name, category, cpPrice, medalPrice, chargeCode);
	}

	public static ShopItem GetItem(ItemBase.ItemName name)
	{
		int index = (int)name;
		// Returns null both for an index outside the array and for a slot Build never filled.
		return index >= 0 && index < items.Length ? items[index] : null;
	}

	public static ShopItem GetItemViaDLC(string dlcLink)
	{
		foreach (ShopItem item in items)
		{
			// Items made without a charge code have an empty link, and the empty-link check keeps
			// a blank query from matching them.
			if (item != null && !string.IsNullOrEmpty(dlcLink) && item.GetDLClink() == dlcLink)
			{
				return item;
			}
		}
		return null;
	}

	public static List<ShopItem> GetItemsOfCategory(ItemBase.ItemCategory category)
	{
		List<ShopItem> list = new List<ShopItem>();
		foreach (ShopItem item in items)
		{
			if (item != null && item.GetItemCategory() == category)
			{
				list.Add(item);
			}
		}
		return list;
	}

	public static bool IsItemBought(ItemBase.ItemName name)
	{
		ShopItem item = GetItem(name);
		return item != null && item.bought;
	}

	public static void BuyItem(ItemBase.ItemName name)
	{
		ShopItem item = GetItem(name);
		if (item != null)
		{
			// Unlike SetToSoldOut, this also adds one to the player's inventory.
			item.bought = true;
			PlayerInventory.IncreaseAmountByOne(name);
		}
	}

	public static void SetToSoldOut(ItemBase.ItemName name)
	{
		ShopItem item = GetItem(name);
		if (item != null)
		{
			item.bought = true;
		}
	}

	public static void SetToMax(ItemBase.ItemName name)
	{
		ShopItem item = GetItem(name);
		if (item != null)
		{
			item.bought = false;
		}
	}

	public static string getPayTips(ItemBase.ItemName name)
	{
		ShopItem item = GetItem(name);
		if (item == null)
		{
			return string.Empty;
		}
		ShopItem.ShopPrice price = item.GetPrice();
		string what = name.ToString();
		// CP and medal packages are described by the amount they give; any other item by its enum
		// name.
		if (name >= ItemBase.ItemName.CpPackage1 && name <= ItemBase.ItemName.CpPackage5)
		{
			what = price.cpPrice + "金币";
		}
		else if (name >= ItemBase.ItemName.MedalsPackage1 && name <= ItemBase.ItemName.MedalsPackage5)
		{
			what = price.medalPrice + "奖牌";
		}
		return "购买" + what + "，需支付" + price.RMBPrice + "元";
	}

	public static void setRebuyItem(ItemBase.ItemName name, MonoBehaviour target, string callback, string remarks = null, params object[] extra)
	{
		ShopItem item = GetItem(name);
		// Does nothing if there is no item or target or a purchase is already running, and leaves
		// any earlier rebuy state in place.
		if (item == null || target == null || IAPagent.IsPurchaseHappening())
		{
			return;
		}
		// An int in extra[0] replaces the item's medal price; SpecialistsLogic passes the rental
		// price this way.
		int price = extra != null && extra.Length > 0 && extra[0] is int ? (int)extra[0] : item.GetPrice().medalPrice;
		// The shortfall is the price minus the dog tags the player holds.
		ShopItem package = GetMedalPackage(price - DogTags.GetDogTags());
		rebuyItem = name;
		rebuyTarget = target;
		rebuyCallback = callback;
		rebuyRemarks = remarks ?? string.Empty;
		autoPayLink = package.GetDLClink();
		IAPagent.StartPurchase(autoPayLink, getPayTips(package.GetItemName()), true);
	}

	private static ShopItem GetMedalPackage(int missingMedals)
	{
		// An AutoPayMoney of 6, 18 or 30 forces a fixed package whatever the shortfall.
		switch (MenuProperties.AutoPayMoney)
		{
			case 6: return GetItem(ItemBase.ItemName.MedalsPackage1);
			case 18: return GetItem(ItemBase.ItemName.MedalsPackage2);
			case 30: return GetItem(ItemBase.ItemName.MedalsPackage3);
		}
		// Returns the first of packages 1 to 4 whose medal amount covers the shortfall, otherwise
		// package 5; if package 1 gives 20 and package 2 gives 60, a shortfall of 45 picks package
		// 2, and a shortfall of 0 or less picks package 1.
		for (ItemBase.ItemName name = ItemBase.ItemName.MedalsPackage1; name < ItemBase.ItemName.MedalsPackage5; name++)
		{
			if (GetItem(name).GetPrice().medalPrice >= missingMedals)
			{
				return GetItem(name);
			}
		}
		return GetItem(ItemBase.ItemName.MedalsPackage5);
	}

	public static void doRebuyItem(bool success)
	{
		// On failure the pending state is kept, so cancel and statistics reporting can still match
		// it.
		if (!success)
		{
			return;
		}
		// Target and callback are copied first because resetRebuy clears the fields before the
		// callback is sent.
		MonoBehaviour target = rebuyTarget;
		string callback = rebuyCallback;
		resetRebuy();
		if (target != null && callback != null)
		{
			target.gameObject.SendMessage(callback, true);
		}
	}

	public static void resetRebuy()
	{
		rebuyItem = ItemBase.ItemName.None;
		rebuyTarget = null;
		rebuyCallback = null;
		rebuyRemarks = null;
		autoPayLink = null;
	}

	public static void StatisticsAutoPay(bool success, ShopItem item)
	{
		// Reports only for the item whose link matches the pending auto-pay; doRebuyItem clears
		// that link on success, so this must run before it.
		if (autoPayLink == null || item == null || item.GetDLClink() != autoPayLink)
		{
			return;
		}
		string remarks = rebuyRemarks + "|" + MenuProperties.AutoPayMoney;
		if (success)
		{
			Statistics.sendSuc(Statistics.Event_MainID_Buy, "AutoPay_" + rebuyItem, remarks);
		}
		else
		{
			Statistics.sendFail(Statistics.Event_MainID_Buy, "AutoPay_" + rebuyItem, remarks);
		}
	}

	public static void onAutoPayCancel(string product)
	{
		// Strips the store prefix and adds it back, so both a bare charge code and a full product
		// id match the stored link.
		if (autoPayLink != null && product != null && autoPayLink == "com.zalrizo.tinytroopers2." + product.Replace("com.zalrizo.tinytroopers2.", string.Empty))
		{
			Statistics.sendFail(Statistics.Event_MainID_PayCancel, "AutoPay_" + rebuyItem, rebuyRemarks + "|" + MenuProperties.AutoPayMoney);
		}
	}
}
