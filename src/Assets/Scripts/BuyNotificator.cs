/*
 * Sets the shop's new-item flags for specialist items in MenuProperties.isItemNew, indexed by each
 * item's ItemName value.
 */
using UnityEngine;

public static class BuyNotificator
{
	/// <summary>
	/// When specialists have been shown, every specialist flag is cleared; otherwise a flag is
	/// raised only for an item not yet bought that the player can afford with current command
	/// points and dog tags, and flags already true stay true.
	/// </summary>
	public static void CheckForPush(bool specialistsShown)
	{
		foreach (ShopItem item in ShopInventory.GetItemsOfCategory(ItemBase.ItemCategory.Specialist))
		{
			int index = (int)item.GetItemName();
			if (specialistsShown)
			{
				MenuProperties.isItemNew[index] = false;
			}
			else if (!ShopInventory.IsItemBought(item.GetItemName()) && item.CanPlayerAfford(CommandPoints.GetCommandPoints(), DogTags.GetDogTags()))
			{
				MenuProperties.isItemNew[index] = true;
			}
		}
	}

	/// <summary>
	/// Flags every specialist as new regardless of ownership or price.
	/// </summary>
	public static void UnlockSpecialists()
	{
		foreach (ShopItem item in ShopInventory.GetItemsOfCategory(ItemBase.ItemCategory.Specialist))
		{
			MenuProperties.isItemNew[(int)item.GetItemName()] = true;
		}
	}
}
