/*
 * Drives in-app purchases through IAPagent and checks what each paid, unpaid or cancelled pack
 * grants. A purchase pauses the game, shows the pay call on the recorded AndroidJavaObject calls,
 * and settles about one second later according to the billing answer set beforehand. Pay wraps
 * that cycle for one item looked up in ShopInventory. The tests then read command points, medals,
 * inventory, specialist data and PlayerPrefs, and reload the save to check persistence.
 */
using System;
using UnityEngine;
using Xunit;

public class PurchaseTests : GameTest
{
	/// <summary>
	/// Product ids passed straight to StartPurchase are built from this prefix.
	/// </summary>
	const string Link = "com.zalrizo.tinytroopers2.";

	static void Pay(ItemBase.ItemName item)
	{
		// Answer "0" is the one these tests pair with a granted purchase. The cancel test uses
		// "2".
		AndroidJavaObject.SetBillingAnswer("0");
		IAPagent.StartPurchase(ShopInventory.GetItem(item).GetDLClink(), "");
		// 1.1 seconds covers the roughly one-second settle. The assertion confirms the purchase
		// has ended before the caller reads the grants.
		Engine.Run(1.1f);
		Assert.False(IAPagent.IsPurchaseHappening());
	}

	static int Has(ItemBase.ItemName item) { return PlayerInventory.GetAmount(item); }

	[Fact]
	public void RookieFromTheRecommendDialogIsUnpaidAndFails()
	{
		GameObject dlg = new GameObject("RecommendDlg");
		RecommendLogic logic = Add<RecommendLogic>(dlg, "Logic");
		logic.RecommendDlg = dlg.transform;
		// No billing answer is set here, so the pay call is made but the purchase grants nothing
		// when it settles.
		logic.gameObject.SendMessage("BuyRookie");
		Assert.True(IAPagent.IsPurchaseHappening());
		// A time scale of 0 means the game is paused for as long as the purchase runs.
		Assert.Equal(0f, Time.timeScale);
		Assert.NotNull(GameObject.Find("MMSDK"));
		Assert.NotNull(GameObject.Find("PurchaseProducting"));
		// The recommend dialog is removed one frame later, not in the same call.
		Engine.Step();
		Assert.Null(GameObject.Find("RecommendDlg"));
		Assert.NotNull(GameObject.Find("WaitIndicator"));
		Assert.Contains(AndroidJavaObject.calls, c => c.StartsWith("showPaySDK(MMSDK,paycode,,600,rookie,"));
		// At 0.9 seconds the purchase is still pending. By 1.1 seconds it has settled, the pause
		// is lifted and the helper objects are gone.
		Engine.Run(0.9f);
		Assert.True(IAPagent.IsPurchaseHappening());
		Engine.Run(0.2f);
		Assert.False(IAPagent.IsPurchaseHappening());
		Assert.Equal(1f, Time.timeScale);
		Assert.Null(GameObject.Find("PurchaseProducting"));
		Assert.Null(GameObject.Find("WaitIndicator"));
		Assert.Equal(0, CommandPoints.GetCommandPoints());
		Assert.Equal(0, DogTags.GetDogTags());
		Assert.Contains(AndroidJavaObject.calls, c => c.StartsWith("onEvent(Pay,RookiePack,600,1,"));
		Assert.DoesNotContain(Debug.history, l => l.StartsWith("Exception"));
	}

	[Fact]
	public void PaidCurrencyPacksGrantCpAndMedalsRaiseTheTopUpAndSave()
	{
		// The three packs add up to 130000 command points, 550 medals and 78 on the top-up
		// counter. Each value is also written to its permanent PlayerPrefs key.
		Pay(ItemBase.ItemName.CpPackage3);
		Pay(ItemBase.ItemName.MedalsPackage2);
		Pay(ItemBase.ItemName.ValuePack);
		Assert.Equal(130000, CommandPoints.GetCommandPoints());
		Assert.Equal(130000, PlayerPrefs.GetInt("CommandPointsPermanent"));
		Assert.Equal(550, DogTags.GetDogTags());
		Assert.Equal(550, PlayerPrefs.GetInt("DogTagsPermanent"));
		Assert.Equal(78, PlayerPrefs.GetInt("All_top_up"));
		// Reloading the save must give back the same totals.
		SaveSystem.Load();
		Assert.Equal(130000, CommandPoints.GetCommandPoints());
		Assert.Equal(550, DogTags.GetDogTags());
		Assert.Contains(AndroidJavaObject.calls, c => c.StartsWith("onEvent(Pay,ValuePack,3000,0,"));
	}

	[Fact]
	public void PaidVipGivesDaysAndDoublersThenExtends()
	{
		Pay(ItemBase.ItemName.Vip);
		// The end date is stored as a tick count in string form. A fresh purchase ends VIP_Days
		// from now, within a 0.01-day margin.
		DateTime end = new DateTime(long.Parse(PlayerPrefs.GetString("VipEndDate")));
		Assert.InRange((end - DateTime.Now).TotalDays, GameSettings.VIP_Days - 0.01, GameSettings.VIP_Days);
		Assert.True(PlayerInventory.DoesPlayerHave(ItemBase.ItemName.Vip));
		Assert.True(ShopInventory.IsItemBought(ItemBase.ItemName.XPx2) && ShopInventory.IsItemBought(ItemBase.ItemName.CPx2));
		Pay(ItemBase.ItemName.Vip);
		// A second purchase extends from the stored end date, not from now. The bundled CPx2
		// doubler stays at one.
		Assert.Equal(end.AddDays(GameSettings.VIP_Days).Ticks, long.Parse(PlayerPrefs.GetString("VipEndDate")));
		Assert.Equal(1, Has(ItemBase.ItemName.CPx2));
	}

	[Fact]
	public void PaidUnlocksAreBoughtAndSoldOut()
	{
		// Each unlock is a one-off: after payment the inventory holds exactly one and the shop
		// marks it bought.
		foreach (ItemBase.ItemName item in new[] { ItemBase.ItemName.CPx2, ItemBase.ItemName.XPx2, ItemBase.ItemName.UnlockSpecialists, ItemBase.ItemName.ZombieUnlock })
		{
			Pay(item);
			Assert.Equal(1, Has(item));
			Assert.True(ShopInventory.IsItemBought(item), item.ToString());
		}
		Assert.Equal(1, PlayerPurchasedStuff.GetItemCount(PlayerPurchasedStuff.ItemType.cp2));
	}

	[Fact]
	public void PaidAmmoAndSpecialistPacksGrantTheirContents()
	{
		Pay(ItemBase.ItemName.ItemPack);
		// ItemPack gives 30 of each ammo type.
		Assert.Equal(new[] { 30, 30, 30 }, new[] { Has(ItemBase.ItemName.Grenade), Has(ItemBase.ItemName.Bazooka), Has(ItemBase.ItemName.AirStrike) });
		Pay(ItemBase.ItemName.Grenades_Sdk);
		Pay(ItemBase.ItemName.Bazooka_Sdk);
		Pay(ItemBase.ItemName.AirStrike_Sdk);
		// The three single-ammo packs add 12, 8 and 5: 30 + 12 = 42, 30 + 8 = 38, 30 + 5 = 35.
		Assert.Equal(new[] { 42, 38, 35 }, new[] { Has(ItemBase.ItemName.Grenade), Has(ItemBase.ItemName.Bazooka), Has(ItemBase.ItemName.AirStrike) });
		Pay(ItemBase.ItemName.SpecialistPack_Flamer);
		Assert.True(SpecialData.GetInstance().spDic[PlayerPurchasedStuff.ItemType.flamer].isForver);
		Pay(ItemBase.ItemName.LegendPackage);
		// LegendPackage adds 68 of each (42 + 68 = 110), makes two specialists permanent, buys two
		// uniforms and equips the second.
		Assert.Equal(new[] { 110, 106, 103 }, new[] { Has(ItemBase.ItemName.Grenade), Has(ItemBase.ItemName.Bazooka), Has(ItemBase.ItemName.AirStrike) });
		Assert.True(SpecialData.GetInstance().spDic[PlayerPurchasedStuff.ItemType.deltaForce].isForver);
		Assert.True(SpecialData.GetInstance().spDic[PlayerPurchasedStuff.ItemType.gatlingGunner].isForver);
		Assert.True(ShopInventory.IsItemBought(ItemBase.ItemName.Uniform07) && ShopInventory.IsItemBought(ItemBase.ItemName.Uniform17));
		Assert.Equal(Uniforms.UniformTypes.UNIFORM17, (Uniforms.UniformTypes)PlayerPrefs.GetInt("Uniform"));
		Assert.Equal(1f, Time.timeScale);
	}

	[Fact]
	public void CancelGrantsNothingAndASecondPurchaseMeanwhileIsIgnored()
	{
		// Answer "2" makes the purchase end as cancelled.
		AndroidJavaObject.SetBillingAnswer("2");
		IAPagent.StartPurchase(Link + "rookie", "");
		// A second purchase started while one is pending is dropped. Only one pay call is made and
		// the product stays the first one.
		IAPagent.StartPurchase(Link + "value", "");
		Assert.Equal(Link + "rookie", IAPagent.GetPurchaseProduct());
		Engine.Run(1.1f);
		Assert.False(IAPagent.IsPurchaseHappening());
		Assert.Equal(1f, Time.timeScale);
		Assert.Equal(0, CommandPoints.GetCommandPoints());
		Assert.Single(AndroidJavaObject.calls.FindAll(c => c.StartsWith("showPaySDK")));
		Assert.Contains(AndroidJavaObject.calls, c => c.StartsWith("onEvent(PayCancel,RookiePack,"));
	}
}
