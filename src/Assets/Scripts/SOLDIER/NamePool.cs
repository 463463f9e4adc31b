/*
 * Maps an integer to one of 24 fixed surnames by taking its absolute value modulo the list length,
 * e.g. 25 and -1 both pick the second name.
 */
using UnityEngine;

public static class NamePool
{
	private static readonly string[] names =
	{
		"Smith", "Johnson", "Miller", "Brown", "Davis", "Wilson", "Taylor", "Clark",
		"Walker", "Young", "King", "Wright", "Hill", "Scott", "Green", "Baker",
		"Adams", "Nelson", "Carter", "Mitchell", "Turner", "Parker", "Collins", "Evans"
	};

	public static string getName(int index)
	{
		return names[Mathf.Abs(index) % names.Length];
	}
}
