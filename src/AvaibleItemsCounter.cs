/*
 * Counts the shop entries the player could buy right now with the current command points and dog
 * tags, one method per category: specialists, uniforms and upgrades. Each method recomputes its
 * count on every call and keeps no state between calls.
 */
using UnityEngine;

public class AvaibleItemsCounter : MonoBehaviour {

	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}

    /// <summary>
    /// These are the specialist types CalculateSpecialists checks. A type counts only if
    /// SpecialistsLogic reports it available and its shop item is affordable.
    /// </summary>
    private static PlayerPurchasedStuff.ItemType[] specialistList =
    {
		PlayerPurchasedStuff.ItemType.grenadier, 
        PlayerPurchasedStuff.ItemType.airborne, 
        PlayerPurchasedStuff.ItemType.medic, 
        PlayerPurchasedStuff.ItemType.machineGunner, 
        PlayerPurchasedStuff.ItemType.flamer,
		PlayerPurchasedStuff.ItemType.deltaForce,
		PlayerPurchasedStuff.ItemType.gatlingGunner
	};
    
    //获得specialist的数量，用来决定light是否开启
    public int CalculateSpecialists()
    {
        int specialistCount = 0;

        for (int i = 0; i < specialistList.Length; i++)
        {
            if (SpecialistsLogic.IsSpecialistAvailable(specialistList[i]))
            {
                ShopItem specialist = ShopInventory.GetItem(SpecialistsLogic.GetShopItem(specialistList[i]));
                if (specialist.CanPlayerAfford(CommandPoints.GetCommandPoints(), DogTags.GetDogTags()))
                {
                    specialistCount++;
                }
            }
        }
        return specialistCount;
    }
    
    public int CalculateUniforms()
    {
        int uniformCount = 0;

        foreach(ShopItem uniform in ShopInventory.GetItemsOfCategory(ItemBase.ItemCategory.Uniforms))
        {
            if (!ShopInventory.IsItemBought(uniform.GetItemName()) && uniform.CanPlayerAfford(CommandPoints.GetCommandPoints(), DogTags.GetDogTags()))
            {
                uniformCount++;
            }
        }
        return uniformCount;
    }
		
    public int CalculateUpgrades()
    {
        int upgradeCount = 0;

        // Walks upgrade types 1 through 7 by casting the index and looks up the shop item for each
        // type's current level. The item counts if it is not yet bought, the level is below 5 and
        // it is affordable.
        for (int j = 7, i = 1; i < j+1; i++)
		{
			PlayerUpgrades.Type upgradeType = (PlayerUpgrades.Type)i;
			int currentLevel = PlayerUpgrades.GetLevel(upgradeType);
			ShopItem upgrade = ShopInventory.GetItem(PlayerUpgrades.GetItemBase(upgradeType, currentLevel));

            if (!ShopInventory.IsItemBought(upgrade.GetItemName()) && currentLevel < 5 && upgrade.CanPlayerAfford(CommandPoints.GetCommandPoints(), DogTags.GetDogTags()))
            {
                upgradeCount++;
            }


		}
        return upgradeCount;
    }
    
    
}
