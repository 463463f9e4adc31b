/*
 * Item enumerations shared by shop, inventory and upgrade code; ItemName values double as array
 * indices in PlayerInventory and MenuProperties.isItemNew.
 */
using UnityEngine;

public class ItemBase
{
	public enum ItemCategory
	{
		RealMoney,
		Items,
		Specialist,
		Uniforms,
		Upgrades
	}

	/// <summary>
	/// Order matters: UniformsScript adds a uniform type to Uniform01, and PlayerUpgrades computes
	/// Armor1 plus (type-1)*5 plus (level-1), so the five-per-kind blocks must stay contiguous in
	/// Armor, Boots, Barrel, Magazine, Helmet, Sight, Backpack order; e.g. Helmet level 2 is
	/// Armor1+21, which is Helmet2.
	/// </summary>
	public enum ItemName
	{
		/// <summary>
		/// Zero means no item; PlayerUpgrades.GetItemBase returns it for an invalid upgrade type.
		/// </summary>
		None = 0,
		// CpPackage1 .. LegendPackage in the order of MM.chargeCodeName
		CpPackage1, CpPackage2, CpPackage3, CpPackage4, CpPackage5,
		MedalsPackage1, MedalsPackage2, MedalsPackage3, MedalsPackage4, MedalsPackage5,
		RookiePack, ValuePack, UnlockSpecialists, Vip, ZombieUnlock, SpecialPresent, ReliveInGame, ItemPack,
		SpecialistPack_Flamer, SpecialistPack_MachineGunner, Grenades_Sdk, Bazooka_Sdk, AirStrike_Sdk, LegendPackage,
		CPx2, XPx2, FuliPack, NewYearPack,
		Grenade, Bazooka, AirStrike, Grenade_Temp, Bazooka_Temp, AirStrike_Temp, Paratrooper, Medipack, SpeedBoost,
		ZombieLevel1, ZombieLevel2, ZombieLevel3, ZombieLevel4,
		GrenadierSoldier, AirborneSoldier, MedicSoldier, MachineGunnerSoldier, FlamerSoldier, DeltaForceSoldier, GatlingGunnerSoldier,
		Uniform01, Uniform02, Uniform03, Uniform04, Uniform05, Uniform06, Uniform07, Uniform08, Uniform09,
		Uniform10, Uniform11, Uniform12, Uniform13, Uniform14, Uniform15, Uniform16, Uniform17,
		Armor1, Armor2, Armor3, Armor4, Armor5,
		Boots1, Boots2, Boots3, Boots4, Boots5,
		Barrel1, Barrel2, Barrel3, Barrel4, Barrel5,
		Magazine1, Magazine2, Magazine3, Magazine4, Magazine5,
		Helmet1, Helmet2, Helmet3, Helmet4, Helmet5,
		Sight1, Sight2, Sight3, Sight4, Sight5,
		Backpack1, Backpack2, Backpack3, Backpack4, Backpack5
	}
}
