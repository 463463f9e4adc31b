/*
 * Writes player progress to PlayerPrefs under fixed keys and reads it back. Save stores
 * currencies, per-item amounts and bought flags, purchase counts, menu flags and int arrays joined
 * with commas, then calls SaveSoldiers. Load first resets the static game, menu, shop and
 * inventory state and then reads the same keys, each with a default, so a missing key gives a
 * fresh-game value. Load does not read soldiers; LoadSoldiers does that as a separate call.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public static class SaveSystem
{
	public static void Save()
	{
		PlayerPrefs.SetInt("CommandPoints", CommandPoints.current);
		PlayerPrefs.SetInt("CommandPointsPermanent", CommandPoints.permanent);
		PlayerPrefs.SetInt("DogTags", DogTags.current);
		PlayerPrefs.SetInt("DogTagsPermanent", DogTags.permanent);
		// Collects the indices of items flagged as new, so flags set at 3 and 7 are stored as
		// "3,7".
		List<int> newItems = new List<int>();
		// Keys are built from the enum value's name, such as "Item_" plus the name, so renaming an
		// enum value leaves its saved data under a key nothing reads.
		foreach (ItemBase.ItemName name in Enum.GetValues(typeof(ItemBase.ItemName)))
		{
			PlayerPrefs.SetInt("Item_" + name, PlayerInventory.GetAmount(name));
			PlayerPrefs.SetInt("Bought_" + name, ShopInventory.IsItemBought(name) ? 1 : 0);
		}
		for (int i = 0; i < MenuProperties.isItemNew.Length; i++)
		{
			if (MenuProperties.isItemNew[i])
			{
				newItems.Add(i);
			}
		}
		foreach (PlayerPurchasedStuff.ItemType type in Enum.GetValues(typeof(PlayerPurchasedStuff.ItemType)))
		{
			PlayerPrefs.SetInt("Purchased_" + type, PlayerPurchasedStuff.GetItemCount(type));
		}
		PlayerPrefs.SetInt("Uniform", (int)Uniforms.worn);
		// PlayerPrefs has no long setter, so the end date is stored as text; a value of zero or
		// less removes the key, and Load then parses it back as 0.
		if (MenuProperties.VipEndDate > 0)
		{
			PlayerPrefs.SetString("VipEndDate", MenuProperties.VipEndDate.ToString());
		}
		else
		{
			PlayerPrefs.DeleteKey("VipEndDate");
		}
		PlayerPrefs.SetInt("ShowFuli", MenuProperties.bShowFuli ? 1 : 0);
		PlayerPrefs.SetInt("AutoPayMoney", MenuProperties.AutoPayMoney);
		PlayerPrefs.SetInt("FirstTimeRealMenuShown", MenuProperties.isFirstTimeRealMenuShown ? 1 : 0);
		PlayerPrefs.SetInt("FirstTimeRealMenuPurchased", MenuProperties.isFirstTimeRealMenuPurchased ? 1 : 0);
		PlayerPrefs.SetString("NewItems", Join(newItems.ToArray()));
		PlayerPrefs.SetString("LevelStars", Join(MenuProperties.levelStars));
		PlayerPrefs.SetString("LevelPlayCount", Join(MenuProperties.levelPlayCount));
		PlayerPrefs.SetInt("LoginCount", MenuProperties.LoginCount);
		PlayerPrefs.SetInt("TrialType", MenuProperties.TrialType);
		PlayerPrefs.SetInt("BuySpecial", MenuProperties.isBuySpecial);
		PlayerPrefs.SetInt("BuySpecialFlamer", MenuProperties.isBuySpecialFlamer);
		PlayerPrefs.SetInt("BuySpecialMachine", MenuProperties.isBuySpecialMachine);
		PlayerPrefs.SetInt("BuySpecialLegend", MenuProperties.isBuySpecialLegend);
		PlayerPrefs.SetString("HpRelatedToLevel", GameSettings.hpRelatedToLevel);
		PlayerPrefs.SetInt(NewButtonAgent.versionKey, NewButtonAgent.contentVersion);
		PlayerPrefs.SetInt("BonusMaxNum", BonusLevelManager.bonusLevelData.MaxNum);
		PlayerPrefs.SetInt("BonusRemainNum", BonusLevelManager.bonusLevelData.RemainNum);
		SaveSoldiers();
	}

	public static void Load()
	{
		// Resetting comes before any read so values absent from PlayerPrefs keep their reset
		// defaults; Build also recreates the shop items, which clears bought flags from any
		// earlier load.
		GameSettings.Reset();
		MenuProperties.Reset();
		ShopInventory.Build();
		ShopInventory.resetRebuy();
		// The size 256 matches the shop's item array, and each item's enum value is used directly
		// as its index.
		PlayerInventory.amounts = new int[256];
		PlayerPurchasedStuff.Start();
		LevelEnd.gotoEquip = LevelEnd.gotoSpecial = -1;
		LevelStatics.myMainCamera = null;
		LevelStatics.MissionStartItem = string.Empty;
		// The default holds seven zero fields, and its trailing '#' makes Split return an eighth,
		// empty element.
		Sevendaybuy.sevendaybuytag = PlayerPrefs.GetString("lingqutag", "0#0#0#0#0#0#0#").Split('#');
		ChargeRankAward.getServerRank = ChargeRankAward.NewRanks();

		CommandPoints.current = PlayerPrefs.GetInt("CommandPoints", 0);
		CommandPoints.permanent = PlayerPrefs.GetInt("CommandPointsPermanent", 0);
		DogTags.current = PlayerPrefs.GetInt("DogTags", 0);
		DogTags.permanent = PlayerPrefs.GetInt("DogTagsPermanent", 0);
		foreach (ItemBase.ItemName name in Enum.GetValues(typeof(ItemBase.ItemName)))
		{
			// Uniform01 defaults to an amount of 1 and to bought, so a new player already owns the
			// first uniform.
			int starting = name == ItemBase.ItemName.Uniform01 ? 1 : 0;
			PlayerInventory.amounts[(int)name] = PlayerPrefs.GetInt("Item_" + name, starting);
			if (PlayerPrefs.GetInt("Bought_" + name, starting) == 1)
			{
				ShopInventory.SetToSoldOut(name);
			}
		}
		// Saved indices outside isItemNew, or with no shop item behind them, are dropped.
		foreach (int index in Split(PlayerPrefs.GetString("NewItems")))
		{
			if (index >= 0 && index < MenuProperties.isItemNew.Length && ShopInventory.GetItem((ItemBase.ItemName)index) != null)
			{
				MenuProperties.isItemNew[index] = true;
			}
		}
		foreach (PlayerPurchasedStuff.ItemType type in Enum.GetValues(typeof(PlayerPurchasedStuff.ItemType)))
		{
			PlayerPurchasedStuff.counts[(int)type] = PlayerPrefs.GetInt("Purchased_" + type, 0);
		}
		Uniforms.worn = (Uniforms.UniformTypes)PlayerPrefs.GetInt("Uniform", 0);
		// TryParse sets the out value to 0 when the key is missing or the text is not a number.
		long.TryParse(PlayerPrefs.GetString("VipEndDate"), out MenuProperties.VipEndDate);
		MenuProperties.bShowFuli = PlayerPrefs.GetInt("ShowFuli", 0) == 1;
		MenuProperties.AutoPayMoney = PlayerPrefs.GetInt("AutoPayMoney", 0);
		MenuProperties.isFirstTimeRealMenuShown = PlayerPrefs.GetInt("FirstTimeRealMenuShown", 0) == 1;
		MenuProperties.isFirstTimeRealMenuPurchased = PlayerPrefs.GetInt("FirstTimeRealMenuPurchased", 0) == 1;
		// Only the overlapping prefix is copied: a saved "3,2" sets the first two entries and
		// leaves the rest at their reset values, and a longer saved list is cut to the array's
		// length.
		Copy(Split(PlayerPrefs.GetString("LevelStars")), MenuProperties.levelStars);
		Copy(Split(PlayerPrefs.GetString("LevelPlayCount")), MenuProperties.levelPlayCount);
		MenuProperties.LoginCount = PlayerPrefs.GetInt("LoginCount", 0);
		MenuProperties.TrialType = PlayerPrefs.GetInt("TrialType", 0);
		// The -1 default tells a never-saved special purchase flag apart from a saved 0.
		MenuProperties.isBuySpecial = PlayerPrefs.GetInt("BuySpecial", -1);
		MenuProperties.isBuySpecialFlamer = PlayerPrefs.GetInt("BuySpecialFlamer", -1);
		MenuProperties.isBuySpecialMachine = PlayerPrefs.GetInt("BuySpecialMachine", -1);
		MenuProperties.isBuySpecialLegend = PlayerPrefs.GetInt("BuySpecialLegend", -1);
		GameSettings.hpRelatedToLevel = PlayerPrefs.GetString("HpRelatedToLevel", GameSettings.defaultHpRelatedToLevel);
		// Called after hpRelatedToLevel is read so SoldierStorage works from the loaded string.
		SoldierStorage.resetHpRelatedToLevel();
		NewButtonAgent.Init();
		// A fresh BonusLevelData supplies the fallback values used when the bonus keys are
		// missing.
		BonusLevelManager.bonusLevelData = new BonusLevelManager.BonusLevelData();
		BonusLevelManager.bonusLevelData.MaxNum = PlayerPrefs.GetInt("BonusMaxNum", BonusLevelManager.bonusLevelData.MaxNum);
		BonusLevelManager.bonusLevelData.RemainNum = PlayerPrefs.GetInt("BonusRemainNum", BonusLevelManager.bonusLevelData.RemainNum);
		PlayerUpgrades.LoadUpgrades();
	}

	public static void SaveSoldiers()
	{
		PlayerPrefs.SetString("SoldiersLiving", SoldierStorage.Serialize(false));
		PlayerPrefs.SetString("SoldiersActive", SoldierStorage.Serialize(true));
		PlayerPrefs.SetInt("SoldiersRecruited", SoldierStorage.GetRectruitedSoldierCount());
	}

	public static void LoadSoldiers()
	{
		SoldierStorage.Deserialize(PlayerPrefs.GetString("SoldiersLiving"), PlayerPrefs.GetString("SoldiersActive"), PlayerPrefs.GetInt("SoldiersRecruited", 0));
	}

	private static string Join(int[] values)
	{
		return string.Join(",", Array.ConvertAll(values, v => v.ToString()));
	}

	/// <summary>
	/// Parts that do not parse are skipped, so an empty string gives an empty array and "1,,x,2"
	/// gives [1, 2].
	/// </summary>
	private static int[] Split(string text)
	{
		List<int> values = new List<int>();
		foreach (string part in text.Split(','))
		{
			int value;
			if (int.TryParse(part, out value))
			{
				values.Add(value);
			}
		}
		return values.ToArray();
	}

	private static void Copy(int[] from, int[] to)
	{
		Array.Copy(from, to, Mathf.Min(from.Length, to.Length));
	}
}
