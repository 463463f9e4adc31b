/*
 * Describes one shop entry: name, category, command-point and medal prices, an optional real-money
 * price and store link, and a bought flag that ShopInventory sets.
 */
using UnityEngine;

public class ShopItem
{
	public class ShopPrice
	{
		public int cpPrice;
		public int medalPrice;
		public float RMBPrice;
	}

	private ItemBase.ItemName itemName;
	private ItemBase.ItemCategory category;
	private ShopPrice price = new ShopPrice();
	private string dlcLink = string.Empty;
	internal bool bought;

	internal ShopItem(ItemBase.ItemName itemName, ItemBase.ItemCategory category, int cpPrice, int medalPrice, string chargeCode)
	{
		this.itemName = itemName;
		this.category = category;
		SetPrice(cpPrice, medalPrice);
		if (chargeCode != null)
		{
			dlcLink = "com.zalrizo.tinytroopers2." + chargeCode;
			// The charge code's value is divided by 100, so 600 becomes 6.0; items with no charge
			// code keep an empty link and a RMBPrice of 0.
			price.RMBPrice = MM.getBuyRmb(chargeCode) / 100f;
		}
	}

	public ItemBase.ItemName GetItemName()
	{
		return itemName;
	}

	public string GetItemNameAsString()
	{
		return itemName.ToString();
	}

	public ItemBase.ItemCategory GetItemCategory()
	{
		return category;
	}

	public ShopPrice GetPrice()
	{
		return price;
	}

	/// <summary>
	/// Sets only the two in-game prices; RMBPrice is left unchanged.
	/// </summary>
	public void SetPrice(int cpPrice, int medalPrice)
	{
		price.cpPrice = cpPrice;
		price.medalPrice = medalPrice;
	}

	public string GetDLClink()
	{
		return dlcLink;
	}

	public bool CanPlayerAfford(int commandPoints, int dogTags)
	{
		// Both currencies must cover their price; having enough of only one is not enough.
		return commandPoints >= price.cpPrice && dogTags >= price.medalPrice;
	}
}
