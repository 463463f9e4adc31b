/*
 * Checks the recommend dialog's medal-priced offers. Dialog builds a RecommendLogic child under a
 * "RecommendDlg" object it can close. A purchase is started through IAPagent when medals are
 * short. Ammo returns the three ammo counts in a fixed order for array comparisons.
 */
using UnityEngine;
using Xunit;

public class RecommendTests : GameTest
{
	static int[] Ammo()
	{
		return new[] { PlayerInventory.GetAmount(ItemBase.ItemName.Grenade), PlayerInventory.GetAmount(ItemBase.ItemName.Bazooka), PlayerInventory.GetAmount(ItemBase.ItemName.AirStrike) };
	}

	static RecommendLogic Dialog()
	{
		GameObject dlg = new GameObject("RecommendDlg");
		RecommendLogic logic = Add<RecommendLogic>(dlg, "Logic");
		logic.RecommendDlg = dlg.transform;
		return logic;
	}

	[Fact]
	public void SuperPropForMedalsGivesEightOfEachAmmo()
	{
		// The super prop costs 50 medals: 60 - 50 = 10. It gives 8 of each ammo type.
		DogTags.AddDogTags(60);
		Dialog().gameObject.SendMessage("BuySuperProp");
		Engine.Step();
		Assert.Equal(10, DogTags.GetDogTags());
		Assert.Equal(new[] { 8, 8, 8 }, Ammo());
		Assert.Equal(10, PlayerPrefs.GetInt("DogTags"));
		Assert.Null(GameObject.Find("RecommendDlg"));
		Assert.False(IAPagent.IsPurchaseHappening());
	}

	[Fact]
	public void SuperPropWithTooFewMedalsOffersMedalsAndBuysWhenPaid()
	{
		RecommendLogic logic = Dialog();
		// With no dialog to close, the logic keeps working after each send.
		logic.RecommendDlg = null;
		logic.gameObject.SendMessage("BuySuperProp");
		// Short of medals, it starts the medal1 purchase instead of spending.
		Assert.Equal("com.zalrizo.tinytroopers2.medal1", IAPagent.GetPurchaseProduct());
		Engine.Run(1.1f);
		Assert.Equal(new[] { 0, 0, 0 }, Ammo());
		AndroidJavaObject.SetBillingAnswer("0");
		IAPagent.StartPurchase("com.zalrizo.tinytroopers2.medal1", "");
		// A purchase made directly, not by the dialog, only adds the 60 medals. No super prop is
		// bought.
		Engine.Run(1.1f);
		Assert.Equal(60, DogTags.GetDogTags());
		Assert.Equal(new[] { 0, 0, 0 }, Ammo());
		DogTags.ReduceDogTags(60);
		logic.gameObject.SendMessage("BuySuperProp");
		Engine.Run(1.1f);
		// With 0 medals and answer "0" still set, the dialog's own medal purchase adds 60, and the
		// pending super prop then spends 50, leaving 10.
		Assert.Equal(10, DogTags.GetDogTags());
		Assert.Equal(new[] { 8, 8, 8 }, Ammo());
	}

	[Fact]
	public void NewYearPackIsBoughtOnceAndCloseReportsCancel()
	{
		PopupResult heard = PopupResult.OK;
		// The handler keeps the last result reported through BuySDKEvent. It is cleared afterwards
		// so other tests are not affected.
		MMSDK.BuySDKEvent = (r, p) => heard = r;
		DogTags.AddDogTags(400);
		RecommendLogic logic = Dialog();
		logic.BuyNewYear();
		logic.BuyNewYear();
		MMSDK.BuySDKEvent = null;
		Assert.Equal(PopupResult.Cancel, heard);
		// The pack costs 200 of the 400 medals, and the second call buys nothing more.
		Assert.Equal(200, DogTags.GetDogTags());
		Assert.Equal(GameSettings.NewYear_Cp, CommandPoints.GetCommandPoints());
		Assert.Equal(new[] { GameSettings.NewYear_GrenadeNum, GameSettings.NewYear_BazookaNum, GameSettings.NewYear_AirstrikeNum }, Ammo());
		Assert.True(PlayerInventory.DoesPlayerHave(ItemBase.ItemName.Uniform17));
		Assert.Equal(Uniforms.UniformTypes.UNIFORM17, (Uniforms.UniformTypes)PlayerPrefs.GetInt("Uniform"));
	}
}
