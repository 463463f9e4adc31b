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
        int specialistTemp = 0;

        for (int i = 0; i < specialistList.Length; i++)
        {
            if (SpecialistsLogic.IsSpecialistAvailable(specialistList[i]))
            {
                ShopItem temp = ShopInventory.GetItem(SpecialistsLogic.GetShopItem(specialistList[i]));
                if (temp.CanPlayerAfford(CommandPoints.GetCommandPoints(), DogTags.GetDogTags()))
                {
                    specialistTemp++;
                }
            }
        }
        return specialistTemp;
    }
    
    public int CalculateUniforms()
    {
        int uniformTemp = 0;

        foreach(ShopItem uniform in ShopInventory.GetItemsOfCategory(ItemBase.ItemCategory.Uniforms))
        {
            if (!ShopInventory.IsItemBought(uniform.GetItemName()) && uniform.CanPlayerAfford(CommandPoints.GetCommandPoints(), DogTags.GetDogTags()))
            {
                uniformTemp++;
            }
        }
        return uniformTemp;
    }
		
    public int CalculateUpgrades()
    {
        int upgradeTemp = 0;

        for (int j = 7, i = 1; i < j+1; i++)
		{
			PlayerUpgrades.Type upgradeType = (PlayerUpgrades.Type)i;
			int currentlevelList = PlayerUpgrades.GetLevel(upgradeType);
			ShopItem temp = ShopInventory.GetItem(PlayerUpgrades.GetItemBase(upgradeType, currentlevelList));

            if (!ShopInventory.IsItemBought(temp.GetItemName()) && currentlevelList < 5 && temp.CanPlayerAfford(CommandPoints.GetCommandPoints(), DogTags.GetDogTags()))
            {
                upgradeTemp++;
            }


		}
        return upgradeTemp;
    }
    
    
}
