/*
 * Keeps medal prices for the equipment upgrade types and shows one type's button and price.
 */
using UnityEngine;

public class EquipmentTopBuy : MonoBehaviour
{
	/// <summary>
	/// Index 0 is unused; indices 1 to 7 hold the upgrade prices.
	/// </summary>
	private static readonly int[] defaultPrices = { 0, 100, 100, 120, 120, 100, 100, 100 };
	private static int[] prices = (int[])defaultPrices.Clone();

	public static void AnalyPriceString(string priceString)
	{
		prices = (int[])defaultPrices.Clone();
		// Defaults are restored first, and a string of 10 characters or fewer is ignored.
		if (priceString == null || priceString.Length <= 10)
			return;

		// Part i sets prices[i + 1], so "150|200" sets entries 1 and 2; unparsable or non-positive
		// parts keep their default.
		string[] parts = priceString.Split('|');
		for (int i = 0; i < parts.Length && i + 1 < prices.Length; i++)
		{
			int price;
			if (int.TryParse(parts[i], out price) && price > 0)
				prices[i + 1] = price;
		}
	}

	public void ShowEquipmentTopbuyItem(PlayerUpgrades.Type type)
	{
		for (int i = 1; i < prices.Length; i++)
		{
			Transform item = transform.Find(((PlayerUpgrades.Type)i).ToString());
			if (item != null)
				item.gameObject.SetActive(i == (int)type);
		}

		Transform price = transform.Find("Price");
		if (price != null)
			price.GetComponent<SpriteText>().Text = prices[(int)type].ToString();
	}
}
