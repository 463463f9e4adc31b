/*
 * Static dog-tag balance like CommandPoints: adding and reducing both clamp at zero, so reducing 2
 * by 3 leaves 0, while the permanent total is unclamped.
 */
using UnityEngine;

public static class DogTags
{
	internal static int current;
	internal static int permanent;

	public static int GetDogTags()
	{
		return current;
	}

	public static void AddDogTags(int amount)
	{
		current = Mathf.Max(0, current + amount);
	}

	public static void AddPermanentDogTags(int amount)
	{
		permanent += amount;
	}

	public static void ReduceDogTags(int amount)
	{
		current = Mathf.Max(0, current - amount);
	}
}
