/*
 * Fills two stat bars, Toughness and FirePower, each with Total, Current and Potential BarSize
 * children. Values from calc are divided by the squad maximum so that 1 fills a bar, and the
 * potential shows what selectedItem would add. The maximums are computed once and reused while
 * they stay positive.
 */
using UnityEngine;

public class Groupstats : MonoBehaviour
{
	public Color totalColor;
	public Color currentColor;
	public Color potentialColor;
	
	private float maxStrength = 0;
	private float maxFirePower = 0;
	
	private float currentStrength = 0;
	private float currentFirePower = 0;
	
	private float potentialStength = 0;
	private float potentialFirePower = 0;
	
	private CalcMaxProperties calc;
	
	public PlayerPurchasedStuff.ItemType selectedItem = PlayerPurchasedStuff.ItemType.none;
	
	// Use this for initialization
	void Start () 
	{
		
	}
	
	private void EditBarValue(Transform t, string name, Color c, float size)
	{
		BarSize Bar = t.FindChild(name).GetComponent<BarSize>();
		Bar.SetColor(c);
		Bar.size = size;
	}
	
	private void EditValues(Transform t, float current, float potential)
	{
		EditBarValue(t, "Total", totalColor, 1);
		
		// Raises potential to at least current, so the potential bar is never shorter than the
		// current bar.
		if (potential < current)
			potential = current;
		
		EditBarValue(t, "Potential", potentialColor, potential);
		EditBarValue(t, "Current", currentColor, current);
	}
	
	public void UpdateBars()
	{
		if (SoldierStorage.activeSoldiers == null)
			return;
		if (SoldierStorage.activeSoldiers.Length <= 0)
			return;
		
		if (maxStrength <= 0)
			maxStrength = calc.GetMaxStrength(SoldierStorage.activeSoldiers.Length);
		
		if (maxFirePower <= 0)
			maxFirePower = calc.GetMaxFirePower(SoldierStorage.activeSoldiers.Length);

		
		if (maxStrength == 0 || maxFirePower == 0)
			return;
		
		if (PlayerPurchasedStuff.GetItemClass(selectedItem) == PlayerPurchasedStuff.ItemClass.specialist)
		{
			// When specialist slots are full, a selected specialist is swapped for empty, so the
			// potential shows no gain.
			if (PlayerPurchasedStuff.IsSpecialistsFull())
				selectedItem = PlayerPurchasedStuff.ItemType.empty;
		}
		
		currentStrength = calc.GetCurrentStrength();
		potentialStength = calc.GetPontentialStength(selectedItem);
		
		currentFirePower = calc.GetCurrentFirePower();
		potentialFirePower = calc.GetPotentialFirePower(selectedItem);
		
		// For example, a current strength of 30 against a maximum of 120 sets the Current bar size
		// to 0.25.
		EditValues(transform.FindChild("Toughness"), currentStrength / maxStrength, potentialStength / maxStrength);
		EditValues(transform.FindChild("FirePower"), currentFirePower / maxFirePower, potentialFirePower / maxFirePower);
	}
	
	// Update is called once per frame
	void Update()
	{
	}
}
