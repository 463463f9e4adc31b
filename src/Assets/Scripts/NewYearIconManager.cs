/*
 * Hides the New Year icon once the player has NewYearPack or Uniform17; reset works through the
 * most recently started instance and does nothing before any Start.
 */
using UnityEngine;

public class NewYearIconManager : MonoBehaviour
{
	private static NewYearIconManager instance;

	void Start()
	{
		instance = this;
		reset();
	}

	public static void reset()
	{
		if (instance != null)
		{
			bool bought = PlayerInventory.DoesPlayerHave(ItemBase.ItemName.NewYearPack) || PlayerInventory.DoesPlayerHave(ItemBase.ItemName.Uniform17);
			instance.gameObject.SetActive(!bought);
		}
	}
}
