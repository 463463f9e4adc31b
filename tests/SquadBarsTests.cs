// Shop counters (AvaibleItemsCounter) and squad bars (Groupstats with BarSize).
using System;
using UnityEngine;
using Xunit;
using T = PlayerPurchasedStuff.ItemType;

public class SquadBarsTests : GameTest
{
	[Fact]
	public void CountersCountWhatThePlayerCanAffordAndHasNotGot()
	{
		AvaibleItemsCounter counter = new GameObject("Counter").AddComponent<AvaibleItemsCounter>();
		Assert.Equal(0, counter.CalculateSpecialists());
		// Grenadier is bought for one day and the gatling gunner forever.
		SpecialData.GetInstance().BuySpecialDays(T.grenadier, 1);
		SpecialData.GetInstance().BuySpecialForever(T.gatlingGunner);
		SpecialData.GetInstance().spDic[T.medic].isBuy = true;
		// The medic is marked bought, but its end time lies two days in the past.
		SpecialData.GetInstance().spDic[T.medic].abortTime = DateTime.Today.AddDays(-2);
		DogTags.AddDogTags(60);
		// With those purchases and 60 dog tags, exactly one specialist is counted.
		Assert.Equal(1, counter.CalculateSpecialists());

		// With 4000 command points four uniforms are counted, and buying Uniform03 drops it to
		// three.
		CommandPoints.AddCommandPoints(4000);
		Assert.Equal(4, counter.CalculateUniforms());
		ShopInventory.BuyItem(ItemBase.ItemName.Uniform03);
		Assert.Equal(3, counter.CalculateUniforms());

		// Buying Armor1 leaves the upgrade count at seven, while Armor2 and Boots5 together lower
		// it to five.
		Assert.Equal(7, counter.CalculateUpgrades());
		ShopInventory.BuyItem(ItemBase.ItemName.Armor1);
		Assert.Equal(7, counter.CalculateUpgrades());
		ShopInventory.BuyItem(ItemBase.ItemName.Armor2);
		ShopInventory.BuyItem(ItemBase.ItemName.Boots5);
		Assert.Equal(5, counter.CalculateUpgrades());
	}

	[Fact]
	public void SelectingASpecialistSizesTheSquadBars()
	{
		GameObject root = new GameObject("Groupstats");
		Groupstats stats = root.AddComponent<Groupstats>();
		stats.potentialColor = Color.green;
		// Each bar gets Total, Current and Potential children carrying a Renderer and a BarSize;
		// the Bar helper below finds them by these same paths.
		foreach (string bar in new[] { "Toughness", "FirePower" })
			foreach (string part in new[] { "Total", "Current", "Potential" })
				Add<Renderer>(root, bar + "/" + part).gameObject.AddComponent<BarSize>();
		// The asserted sizes follow from these two soldiers (the second with 250 xp), the Armor2
		// purchase and the grenadier selection.
		SoldierStorage.activeSoldiers = new[] { new SoldierStorage.SoldierData { name = "A" }, new SoldierStorage.SoldierData { name = "B", xp = 250 } };
		ShopInventory.BuyItem(ItemBase.ItemName.Armor2);
		SpecialistsLogic logic = new GameObject("Specialists").AddComponent<SpecialistsLogic>();
		logic.groupstats = stats;
		logic.SelectItem(T.grenadier, true);
		Engine.Step();

		Func<string, BarSize> Bar = path => root.transform.Find(path).GetComponent<BarSize>();
		// Total fills its bar at 1, while Current and Potential are fractions of 138 for toughness
		// and 123 for firepower.
		Assert.Equal(1f, Bar("Toughness/Total").size);
		Assert.Equal(30f / 138f, Bar("Toughness/Current").size, 5);
		Assert.Equal(40f / 138f, Bar("Toughness/Potential").size, 5);
		Assert.Equal(22f / 123f, Bar("FirePower/Current").size, 5);
		Assert.Equal(37f / 123f, Bar("FirePower/Potential").size, 5);
		Transform potential = Bar("FirePower/Potential").transform;
		// The Potential transform is scaled to size times 6.1 and placed at five times that minus
		// 4: 37/123*6.1 ≈ 1.835, so x ≈ 5.175.
		Assert.Equal(37f / 123f * 6.1f, potential.localScale.x, 4);
		Assert.Equal(5 * 37f / 123f * 6.1f - 4, potential.localPosition.x, 4);
		Assert.Equal(Color.green, potential.renderer.material.GetColor("_Color"));

		PlayerPurchasedStuff.AddItem(T.medic);
		// Once the medic is owned, selecting the grenadier again leaves nothing selected, and
		// Potential shrinks to match Current at 50/138.
		logic.SelectItem(T.grenadier, true);
		Assert.Equal(T.empty, stats.selectedItem);
		Assert.Equal(50f / 138f, Bar("Toughness/Current").size, 5);
		Assert.Equal(50f / 138f, Bar("Toughness/Potential").size, 5);
	}
}
