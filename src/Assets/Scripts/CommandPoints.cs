/*
 * Static command-point store: AddCommandPoints clamps the balance at zero, e.g. 5 plus -8 gives 0,
 * while the permanent total is added unclamped.
 */
using UnityEngine;

public static class CommandPoints
{
	internal static int current;
	internal static int permanent;

	public static int GetCommandPoints()
	{
		return current;
	}

	public static void AddCommandPoints(int amount)
	{
		current = Mathf.Max(0, current + amount);
	}

	public static void AddPermanentCommandPoints(int amount)
	{
		permanent += amount;
	}
}
